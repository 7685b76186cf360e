/*
 * Builds SQL text for the car-model and model tables by splicing caller strings between quotes
 * after EscapeSql, then runs it through SqlHelper. The ID that GetYSJid reads from the model table
 * matches the ModelID key that InsertInfo writes and GetCarInfo joins on.
 */
using System;
using System.Data;
using Tools;
namespace Common
{
    class Car
    {
        /// <summary>
        /// Doubling each apostrophe keeps the value inside its quoted literal, e.g. O'Neil becomes
        /// O''Neil; null stays null and concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 获取车型信息
        /// </summary>
        public DataTable GetCarInfo(string brand, string Model, string Year, string Engine)
        {
            // Each filter sits between % wildcards in the join condition, so a null or empty
            // argument gives '%%' and matches any non-null column; at most 20 rows return, highest
            // ID first.
            string sql =
   @"SELECT  TOP 20
a.Brand AS 车型,
a.Model AS 年份,
a.Engine AS 发动机信息,
b.Model 压缩机型号,
a.Summary 备注,
a.ID

FROM
dbo.T_CarModel a  JOIN dbo.T_Model b ON (a.ModelID=b.ID AND a.Brand LIKE '%" + EscapeSql(brand) + @"%' AND a.Brand LIKE '%" + EscapeSql(Model) + @"%' AND a.Model LIKE '%" + EscapeSql(Year) + @"%' AND a.Engine LIKE '%" + EscapeSql(Engine) + @"%')  ORDER BY a.ID DESC";
            return SqlHelper.ExecuteDt(sql);

        }
        public int InsertInfo(string carmodel, string year, string engine, int YSJid, string summary, string original, int stateid, string fullcarmodel)
        {
            string sql =
@"INSERT INTO dbo.T_CarModel(Brand,Model,Engine,ModelID,Summary,OriginalID,StateID,CarMoDel)
VALUES('" + EscapeSql(carmodel) + @"','" + EscapeSql(year) + @"','" + EscapeSql(engine) + @"','" + YSJid + @"','" + EscapeSql(summary) + @"','" + EscapeSql(original) + @"','" + stateid + @"','" + EscapeSql(fullcarmodel) + @"')";
            return SqlHelper.ExecuteSql(sql);
        }
        public string GetCompressor(string carmodel)
        {
            // Only a leading % is added, so this matches models ending with the given text.
            string sql = @"SELECT a.Model FROM dbo.T_Model a WHERE a.Model LIKE '%"+EscapeSql(carmodel)+@"'";
            return SqlHelper.ExecuteScalar(sql);
        }
        public int GetYSJid(string carmodel)
        {
            string sql = @"SELECT a.ID FROM dbo.T_Model a WHERE a.Model LIKE '%"+EscapeSql(carmodel)+@"'";
            try
            {
                // Any exception, including an unparsable result, yields 0, as does no match.
                return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
            }
            catch (Exception)
            {
                return 0;
            }

        }
        public int GetMAXID()
        {
            string sql = @"SELECT MAX(a.ID)FROM
dbo.T_CarModel a";
            return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
        }
    }
}
