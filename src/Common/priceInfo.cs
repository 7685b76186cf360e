/*
 * Keeps one P2018 price per model in two tables: dbo.T_Price in the connection's database, and
 * T_PriceCenterDepot in the database named by a USE statement prefixed to the same batch. For each
 * table a count method returns 1 or 0 depending on whether the trimmed model already has a row, so
 * a caller can choose between the matching insert and update methods. Models are compared by exact
 * equality, unlike the suffix matching in Model, and are trimmed. Prices are stored as given.
 */
using System;

namespace Common
{
    class priceInfo
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 判断型号是否存在
        /// </summary>
        /// <param name="model">型号</param>
        /// <returns></returns>
        public int modelIsNotNull(string model)
        {
            // Trimming here and in every other method keeps lookups matched to what the insert
            // methods store.
            string sql = "SELECT COUNT(a.id) FROM dbo.T_Price a WHERE a.Model='" + Model.EscapeSql(model.Trim()) + "'";
            string result = Tools.SqlHelper.ExecuteScalar(sql);
            // Any result other than "0" returns 1, including a count above one.
            if (result == "0")
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        ///判断型号信息是否存在
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int modelIsNotNullJD(string model)
        {
            string sql;
            // The USE prefix switches database for this batch, so T_PriceCenterDepot is read from
            // that database and not from the connection's default.
            sql = "USE AIS20190511215812 SELECT COUNT(a.ID) FROM T_PriceCenterDepot a WHERE a.Model='" + Model.EscapeSql(model.Trim()) + "'";
            string result = Tools.SqlHelper.ExecuteScalar(sql);
            if (result == "0")
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// 插入2018价格
        /// </summary>
        /// <param name="model"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public int insertModelToData(string model,string price)
        {
            // The price is written as quoted text into P2018, untrimmed, and any exception from
            // ExecuteSql reaches the caller.
            string sql = "INSERT INTO dbo.T_Price (Model,P2018)VALUES('" + Model.EscapeSql(model.Trim()) + "','" + Model.EscapeSql(price) + "')";
            return Tools.SqlHelper.ExecuteSql(sql);
        }
        public int insertModelToDatajd(string model, string price)
        {
            string sql = "USE AIS20190511215812  INSERT INTO dbo.T_PriceCenterDepot  (Model,P2018)VALUES('" + Model.EscapeSql(model.Trim()) + "','" + Model.EscapeSql(price) + "')";
            return Tools.SqlHelper.ExecuteSql(sql);
        }
        /// <summary>
        ///更新2018价格
        /// </summary>
        /// <param name="model"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public int updateModelPrice(string model,string price)
        {
            // Updates every row whose Model equals the trimmed name and returns ExecuteSql's
            // result, with no exception handling here.
            string sql = "UPDATE dbo.T_Price SET P2018='" + Model.EscapeSql(price) + "' WHERE Model='" + Model.EscapeSql(model.Trim()) + "'";
            return Tools.SqlHelper.ExecuteSql(sql);
        }
        /// <summary>
        /// 更新2018价格
        /// </summary>
        /// <param name="model"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public int updateModelPricejd(string model, string price)
        {
            string sql = "USE AIS20190511215812   UPDATE dbo.T_PriceCenterDepot SET P2018='" + Model.EscapeSql(price) + "' WHERE Model= '" + Model.EscapeSql(model.Trim()) + "'";
            return Tools.SqlHelper.ExecuteSql(sql);
        }
    }
}
