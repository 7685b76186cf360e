/*
 * Reads and writes rows of dbo.T_Model, and lists brands and picture types, by building SQL text
 * and running it through Tools.SqlHelper. String values placed into that SQL text pass through
 * EscapeSql before going between single quotes, while integer arguments are concatenated directly.
 * Model lookups use LIKE '%text', so they match any model name ending with the given text, while
 * updates and deletes target one ID. The eight-slot arrays from getModelinfo and the arrays taken
 * by insertModelinfo and updateModelinfo share one column order: Model, Sort, Description,
 * Summary, ProductionBrandID, PK, FeetStyle, ID. insertModelinfo, updateModelinfo and deleteModel
 * log exceptions at debug level and return 0 instead of throwing.
 */
using log4net;
using System;
using System.Data;

namespace Common
{
    public static class Model
    {
        /// <summary>
        /// Logger named after the Model class, used only by the insert, update and delete methods
        /// to record exception messages.
        /// </summary>
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string EscapeSql(string value)
        {
            // Doubling each quote keeps a value such as it's inside one literal as 'it''s'. Null
            // passes through, and concatenating null into the SQL gives an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 根据品牌和型号获取型号信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        public static string[] getModel(string model, int brand)
        {
            string[] _modelinfo = new string[2];
            // The leading % makes this a suffix match, so "X1" also finds "AX1", and TOP 1 keeps
            // just one match. brand is written inside quotes and compared to ProductionBrandID as
            // text.
            string sql1 = "SELECT TOP 1 a.ID,a.Model FROM dbo.T_Model a WHERE a.Model LIKE '%" + EscapeSql(model) + "' AND a.ProductionBrandID='" + brand + "'";
            DataTable dtmodel = Tools.SqlHelper.ExecuteDt(sql1);
            // Because of TOP 1 the row count is 0 or 1, so the method returns null when nothing
            // matches and [ID, Model] otherwise.
            if (dtmodel.Rows.Count == 1)
            {
                _modelinfo[0] = dtmodel.Rows[0][0].ToString();
                _modelinfo[1] = dtmodel.Rows[0][1].ToString();
                return _modelinfo;
            }
            else
                return null; 
        }
        /// <summary>
        /// Same lookup as the int overload, but the brand arrives as a string and is escaped before
        /// insertion.
        /// </summary>
        public static string[] getModel(string model, string brand)
        {
            string[] _modelinfo = new string[2];
            string sql1 = "SELECT TOP 1 a.ID,a.Model FROM dbo.T_Model a WHERE a.Model LIKE '%" + EscapeSql(model) + "' AND a.ProductionBrandID='" + EscapeSql(brand) + "'";
            DataTable dtmodel = Tools.SqlHelper.ExecuteDt(sql1);
            if (dtmodel.Rows.Count == 1)
            {
                _modelinfo[0] = dtmodel.Rows[0][0].ToString();
                _modelinfo[1] = dtmodel.Rows[0][1].ToString();
                return _modelinfo;
            }
            else
                return null; 
        }
        /// <summary>
        /// 获取品牌信息
        /// </summary>
        /// <returns></returns>
        public static DataTable getBrand()
        {
            // Returns every brand, unfiltered, as ID and ProductionBrandName columns.
            string sql_getBrand = "SELECT a.ID, a.ProductionBrandName FROM dbo.T_ProductionBrand a";
            return Tools.SqlHelper.ExecuteDt(sql_getBrand);
        }
        /// <summary>
        /// 获取图片类型
        /// </summary>
        /// <returns></returns>
        public static DataTable getPicType()
        {
            // Returns all picture types as PicID and PicType columns.
            string sql_getPicType = "SELECT a.PicID,a.PicType FROM dbo.T_PictureType a";
            return Tools.SqlHelper.ExecuteDt(sql_getPicType);
        }
        /// <summary>
        /// 获取型号信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string[] getModelinfo(string model)
        {
            string[] _modelinfo = new string[8];
            // With no TOP or ORDER BY, several models can end with the same text, and the first
            // row the server returns is the one used.
            string sql_sel_modelinfo = "SELECT a.Model,a.Sort,a.Description,a.Summary,a.ProductionBrandID,a.PK,a.FeetStyle,a.ID FROM dbo.T_Model a WHERE a.Model LIKE '%" + EscapeSql(model) + "'";
            DataTable dt = Tools.SqlHelper.ExecuteDt(sql_sel_modelinfo);
            // When no row matches, Rows[0] throws and the catch returns an array whose slots are
            // all null, so callers can test slot 0 for a miss.
            try
            {
                _modelinfo[0] = dt.Rows[0][0].ToString();
                _modelinfo[1] = dt.Rows[0][1].ToString();
                _modelinfo[2] = dt.Rows[0][2].ToString();
                _modelinfo[3] = dt.Rows[0][3].ToString();
                _modelinfo[4] = dt.Rows[0][4].ToString();
                _modelinfo[5] = dt.Rows[0][5].ToString();
                _modelinfo[6] = dt.Rows[0][6].ToString();
                _modelinfo[7] = dt.Rows[0][7].ToString();
                return _modelinfo;
            }
            catch
            {
                _modelinfo[0] = null;
                return _modelinfo;
            }
        }
        /// <summary>
        /// 获取型号信息
        /// </summary>
        /// <param name="modelid"></param>
        /// <returns></returns>
        public static string[] getModelinfo(int modelid)
        {
            string[] _modelinfo = new string[8];
            // modelid is an int, so it is concatenated without escaping.
            string sql_sel_modelinfo = "SELECT a.Model,a.Sort,a.Description,a.Summary,a.ProductionBrandID,a.PK,a.FeetStyle,a.ID FROM dbo.T_Model a WHERE a.ID = '" + modelid + "'";
            DataTable dt = Tools.SqlHelper.ExecuteDt(sql_sel_modelinfo);
            // A missing ID yields the eight-slot array with every slot null rather than a null
            // array.
            try
            {
                _modelinfo[0] = dt.Rows[0][0].ToString();
                _modelinfo[1] = dt.Rows[0][1].ToString();
                _modelinfo[2] = dt.Rows[0][2].ToString();
                _modelinfo[3] = dt.Rows[0][3].ToString();
                _modelinfo[4] = dt.Rows[0][4].ToString();
                _modelinfo[5] = dt.Rows[0][5].ToString();
                _modelinfo[6] = dt.Rows[0][6].ToString();
                _modelinfo[7] = dt.Rows[0][7].ToString();
                return _modelinfo;
            }
            catch
            {
                return _modelinfo;
            }
        }
        /// <summary>
        /// 写入型号数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int insertModelinfo(string[] model)
        {
            // Slots 0 to 6 fill the columns in the order getModelinfo returns them; slot 7, the
            // ID, is not written. The array needs at least seven entries, and ToString is called
            // on slot 1, so that slot must not be null.
            string sql_insert_modelinfo = "INSERT INTO dbo.T_Model (Model,Sort,Description,Summary,ProductionBrandID,PK,FeetStyle)VALUES('" + EscapeSql(model[0]) + "','" + EscapeSql(model[1].ToString()) + "','" + EscapeSql(model[2]) + "','" + EscapeSql(model[3]) + "','" + EscapeSql(model[4]) + "','" + EscapeSql(model[5]) + "','" + EscapeSql(model[6]) + "')";
            try
            {
                return Tools.SqlHelper.ExecuteSql(sql_insert_modelinfo);
            }
            catch (Exception ex)
            {
                // Exceptions are logged at debug level and reported as 0, so callers cannot tell a
                // failure from a 0 returned by ExecuteSql.
                log.Debug(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// 更新型号数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int updateModelinfo(string[] model)
        {
            // Needs all eight slots: slot 7 selects the row by ID, so an array from getModelinfo
            // can be edited and passed straight back.
            string sql_update_modelinfo = "UPDATE dbo.T_Model SET Model ='" + EscapeSql(model[0]) + "',Sort='" + EscapeSql(model[1]) + "',Description='" + EscapeSql(model[2]) + "',Summary='" + EscapeSql(model[3]) + "',ProductionBrandID='" + EscapeSql(model[4]) + "',PK='" + EscapeSql(model[5]) + "',FeetStyle='" + EscapeSql(model[6]) + "' WHERE ID='" + EscapeSql(model[7]) + "'";
            try
            {
                return Tools.SqlHelper.ExecuteSql(sql_update_modelinfo);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// 判断型号信息是否存在
        /// </summary>
        /// <param name="model"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        public static bool modelIsNotNull(string model, string brand)
        {
            // Counts models of this brand ending with the text. ExecuteScalar yields a string
            // here, so any result other than exactly "0" counts as existing.
            string sql_sel_modelinfo = "SELECT  Count(a.ID) FROM dbo.T_Model a WHERE a.Model LIKE '%" + EscapeSql(model) + "' AND a.ProductionBrandID='" + EscapeSql(brand) + "'";
            if (Tools.SqlHelper.ExecuteScalar(sql_sel_modelinfo) != "0")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除型号信息
        /// </summary>
        /// <param name="modelID"></param>
        public static int deleteModel(string modelID)
        {
            // Removes the rows whose ID equals the given text and returns ExecuteSql's result, or
            // 0 after logging an exception.
            string sql_delete_modelinfo = "DELETE dbo.T_Model  WHERE dbo.T_Model.ID='" + EscapeSql(modelID) + "'";
            try
            {
                return Tools.SqlHelper.ExecuteSql(sql_delete_modelinfo);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// 插入型号数据
        /// </summary>
        /// <param name="model"></param>
        public static void insermodel(string[] model)
        {
            // The array goes to ExecTran unchanged, with no escaping or logging here, and any
            // exception reaches the caller.
            Tools.SqlHelper.ExecTran(model);
        }
    }
}
