/*
 * Reads image files into byte arrays and reads stored image bytes back out of the T_Picture table
 * by car model id and picture type. Both getImage overloads run a COUNT query first and open a
 * reader only when that count is not "0". They then return the ImageData of the first row read, or
 * null when nothing matches. Common builds its insert and update calls on getImagebyte and its
 * image loading on getImage.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using Tools;
using System.Data.Common;
using System.Data.Sql;


//二进制流图片到数据库
namespace Picture
{
    public static class ByteImage
    {
        //转换图片文件.jpg、bmp、png为二进制流
        public static byte[] getImagebyte(string path)
        {
            FileStream fs;//文件流
            fs = new FileStream(path, FileMode.Open, FileAccess.Read);//创建文件流
            // The buffer is sized to the whole file so that one Read call can fill it.
            // Convert.ToInt32 throws for lengths past int.MaxValue.
            byte[] photo = new byte[fs.Length];//用于储存文件
            fs.Read(photo, 0, Convert.ToInt32(fs.Length));//文件转换
            fs.Close();//关闭文件流
            //返回文件
            return photo;

        }
        //检验图片是否为空

        public static bool imageIsNotNull(string modelid, int pictype)
        {
            // The model id is escaped by doubling its single quotes. Both values end up as quoted
            // SQL text literals.
            string count = "SELECT COUNT(a.PicID) FROM dbo.T_Picture a WHERE a.CarModelID='" + Common.EscapeSql(modelid) + "' AND a.PicType='" + pictype + "'";
            // The count comes back as text, so this is a string comparison: anything other than
            // exactly "0" reports a picture as present.
            if (SqlHelper.ExecuteScalar(count) != "0")
            {

                return true;

            }
            else
            {

                return false;
            }

        }

        //提取Image二进制
        public static byte[] getImage(string modelid, int pictype)
        {

            string sql = "SELECT a.ImageData FROM dbo.T_Picture a WHERE a.CarModelID='" + Common.EscapeSql(modelid) + "' AND a.PicType='" + pictype + "'";
            string count = "SELECT COUNT(a.PicID) FROM dbo.T_Picture a WHERE a.CarModelID='" + Common.EscapeSql(modelid) + "' AND a.PicType='" + pictype + "'";
            if (SqlHelper.ExecuteScalar(count) != "0")
            {
                // The using has no braces, so it covers the whole if/else below, and the reader is
                // disposed after either return.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(sql))//SQL语句
                if (reader.Read())//表中是否存在数据
                {
                    // The cast expects binary data in the column; a database NULL there would make
                    // the cast throw instead of returning null.
                    byte[] data = (byte[])reader["ImageData"];//返回二进制流 
                    return data;
                }
                else//不存在就返回空
                {
                    return null;
                }
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// Works like the string overload, but an int id needs no quote escaping before it is
        /// concatenated.
        /// </summary>
        public static byte[] getImage(int modelid, int pictype)
        {

            string sql = "SELECT a.ImageData FROM dbo.T_Picture a WHERE a.CarModelID='" + modelid + "' AND a.PicType='" + pictype + "'";
            string count = "SELECT COUNT(a.PicID) FROM dbo.T_Picture a WHERE a.CarModelID='" + modelid + "' AND a.PicType='" + pictype + "'";
            if (SqlHelper.ExecuteScalar(count) != "0")
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader(sql))//SQL语句
                if (reader.Read())//表中是否存在数据
                {
                    byte[] data = (byte[])reader["ImageData"];//返回二进制流 
                    return data;
                }
                else//不存在就返回空
                {
                    return null;
                }
            }
            else
            {
                return null;
            }


        }
        



    }


}
