/*
 * Static helpers that prefix each batch with USE on one fixed database, then run a stored
 * procedure or query table-valued functions through SqlHelper. They return a row count, a scalar
 * or a DataTable, and share no state.
 */
using System;
using System.Data;
using Tools;
using System.Security.Cryptography;
namespace Common
{
    class CenterInfo
    {
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        public static  int UpdateKingdeeSales()
        {
            string sql = " USE AIS20190824093911 EXEC  [dbo].[P_UpdateBillPrice]";
            int res =SqlHelper.ExecuteSql(sql);
            return res;
        }
        public static string GetCenterDepotTotal(string stocknumber)
        {
            // The stock number is escaped and passed as a quoted string argument to the function.
            string sqlTotal = " USE AIS20190824093911   SELECT * FROM getStockTotal('" + EscapeSql(stocknumber) + "')";
            return SqlHelper.ExecuteScalar(sqlTotal);
        }
        public static DataTable GetCenterDepot(string stocknumber)
        {
            string sqlDt = @"USE AIS20190824093911 SELECT * FROM [dbo].[getStock]('" + EscapeSql(stocknumber) + "')";
            return SqlHelper.ExecuteDt(sqlDt);
        }
        /// <summary>
        /// 获取会计套账
        /// </summary>
        public static DataTable getCashEntry()
        {
            // Both arguments are fixed literals, so every call runs the same query.
            string sqlDt = @"USE AIS20190824093911 SELECT * FROM [dbo].[getDetailtedAccounts](2019,1004.01)";
            return SqlHelper.ExecuteDt(sqlDt);
        }
    }
}
