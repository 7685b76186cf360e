/*
 * Static helpers over the T_Picture table, some joined with T_Model. They look up picture ids,
 * file names and stored paths by model id or model name plus picture type, and they insert or
 * update image bytes read from disk through ByteImage.getImagebyte. Other helpers load, resize and
 * measure images with System.Drawing. Queries are built by concatenation, and string values go
 * through EscapeSql first; SqlHelper runs them. Most lookups catch every exception and return 0 or
 * null, so a failure reads the same as "not found".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Tools;
using System.Drawing;
using System.IO;
using System.Data.SqlClient;


namespace Picture
{
    public static class Common
    {
        //转义SQL字符串中的单引号
        internal static string EscapeSql(string value)
        {
            // Doubling single quotes keeps a value inside the quoted SQL literal it is pasted
            // into, e.g. O'Neil becomes O''Neil. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        //指定图片ID是否存在，存在返回true
        public static bool PIcIsNull(int modelid, int type)
        {
            int temp = getPictureID(modelid, type);
            if (temp == 0)
            {
                return false;

            }
            else
            {
                return true;
            }
        }

        //指定图片ID是否存在，存在返回true
        public static bool PIcIsNull(int modelid, string type)
        {
            int temp = getPictureID(modelid, type);
            if (temp == 0)
            {
                return false;

            }
            else
            {
                return true;
            }
        }

        //获取指定图片的ID
        public static int getPictureID(int modelID, int type)
        {
            string sql = "SELECT a.PicID FROM dbo.T_Picture  a  WHERE a.PicType='" + type + "' AND a.CarModelID = '" + modelID + "'";
            try
            {
                // Any failure, including a result that is not numeric, is caught and turned into
                // 0, the same value used for "no picture".
                return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
            }
            catch (Exception)
            {
                return 0;
            }

        }
        public static int getPictureID(int modelID, string type)
        {
            string sql = "SELECT a.PicID FROM dbo.T_Picture  a  WHERE a.PicType='" + EscapeSql(type) + "' AND a.CarModelID = '" + modelID + "'";
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
            }
            catch (Exception)
            {
                return 0;
            }

        }

        public static string[] getPictureInfo(int modelID, string type)
        {
            // TOP 1 picks a single row when several match. The result holds PicID at index 0 and
            // FileName at index 1, both as text.
            string sql = "SELECT TOP 1 a.PicID,a.FileName FROM dbo.T_Picture  a  WHERE a.PicType='" + EscapeSql(type) + "' AND a.CarModelID = '" + modelID + "'";
            try
            {
                string[] info = new string[2];
                DataTable dt = SqlHelper.ExecuteDt(sql);
                // With no matching row, Rows[0] throws, and the catch below turns that into null.
                info[0] = dt.Rows[0][0].ToString();
                info[1] = dt.Rows[0][1].ToString();
                return info;
            }
            catch (Exception)
            {
                return null;
            }

        }
        public static int getPictureID(string modelID, int type)
        {
            string sql = "SELECT a.PicID FROM dbo.T_Picture  a WHERE  a.PicType='" + type + "' AND a.CarModelID = '" + EscapeSql(modelID) + "'";
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
            }
            catch (Exception)
            {
                return 0;
            }

        }

        //通过文件名字  查询图片
        public static int getPictureID(string filename)
        {
            // Despite the method name, this returns how many pictures have that file name, not an
            // id; 0 means none or an error.
            string sql = "SELECT COUNT(a.PicID) FROM dbo.T_Picture  a WHERE  a.FileName='" + EscapeSql(filename) + "' ";
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
            }
            catch (Exception)
            {
                return 0;
            }

        }


        //通过model查询车图片的路径
        /// <summary>
        /// 返回url
        /// </summary>
        /// <param name="model"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string modelPicUrl(string model, int type)
        {
            // LIKE '%model' matches model names that end with the given text; e.g. "X5" matches
            // "Sport X5" but not "X5 Sport".
            string sql = "SELECT a.FileName FROM dbo.T_Picture a JOIN dbo.T_Model b ON a.CarModelID=b.ID AND a.PicType='" + type + "' AND b.Model LIKE '%" + EscapeSql(model) + "'";
            // Drops the first 21 characters of the stored file name: "" when there is no picture
            // or the name is shorter.
            string Path = SqlHelper.ExecuteScalar(sql) ?? "";
            // Example: a 30-character file name keeps only its last 9 characters.
            Path = Path.Remove(0, Math.Min(21, Path.Length));
            StringBuilder sb = new StringBuilder();
            sb.Append(Path);
            return sb.ToString();

        }
        public static string modelPicPath(string model, int type)
        {
            string sql = "SELECT a.FileName FROM dbo.T_Picture a JOIN dbo.T_Model b ON a.CarModelID=b.ID AND a.PicType='" + type + "' AND b.Model LIKE '%" + EscapeSql(model) + "'";
            // StringBuilder.Append ignores a null string, so a null scalar comes back as "".
            string Path = SqlHelper.ExecuteScalar(sql);
            StringBuilder sb = new StringBuilder();
            sb.Append(Path);
            return sb.ToString();

        }
        public static string modelPicPath(string model, string type)
        {
            string sql = "SELECT a.FileName FROM dbo.T_Picture a JOIN dbo.T_Model b ON a.CarModelID=b.ID AND a.PicType='" + EscapeSql(type) + "' AND b.Model LIKE '%" + EscapeSql(model) + "'";
            string Path = SqlHelper.ExecuteScalar(sql);
            StringBuilder sb = new StringBuilder();
            sb.Append(Path);
            return sb.ToString();

        }
        //获取图片大小
        public static string getImageSize(string path)
        {
            FileInfo fi = new FileInfo(path);
            double len = Convert.ToDouble(fi.Length);
            double len1 = len / 1024;
            // Kilobytes are rounded to a whole number by the {0:0} format, e.g. 3000 bytes gives
            // 2.93 and then "3 KB".
            return string.Format("{0:0}", len1) + " KB";
        }
        public static string getImageSize(Image image)
        {
            // Size.ToString gives text such as "{Width=640, Height=480}".
            return image.Size.ToString();

        }
        //获取图片
        public static Image getApointedImage(string path, int width, int hight)
        {
            // Stretches the whole source image onto a white canvas of exactly width by hight,
            // ignoring the aspect ratio. The source image is disposed here, and the caller owns
            // the returned bitmap.
            Image image = null;
            Bitmap bitmap = null;
            Graphics graphics = null;

            try
            {
                image = Image.FromFile(path);

                bitmap = new Bitmap(width, hight);
                graphics = Graphics.FromImage(bitmap);

                graphics.Clear(Color.White);//画布颜色
                graphics.DrawImage(image, new Rectangle(0, 0, width, hight), new Rectangle(0, 0, image.Size.Width, image.Size.Height), GraphicsUnit.Pixel);    //绘图
                graphics.Flush();//将缓存内的数据 写入图片
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
                if (image != null)
                {
                    image.Dispose();
                }
            }

            return bitmap;
        }
   

        //插入二进制流图片到数据库
        public static void insertPicByteToData(string path, int modelid, int pictype, string filename)
        {
            byte[] image;
            image = ByteImage.getImagebyte(path);

            // The image bytes are not concatenated; they are passed to ExecuteSql next to the SQL
            // for its @image placeholder.
            string sql = "INSERT INTO dbo.T_Picture (ImageData,CarModelID,PicType,FileName) VALUES(@image,'" + modelid + "','" + pictype + "','" + EscapeSql(filename) + "')";
            SqlHelper.ExecuteSql(sql, image);//运行插入
        }
        //修改二进制流图片到数据库
        public static void updatePicByteToData(string path, int pictureid)
        {
            byte[] image;
            image = ByteImage.getImagebyte(path);

            // Only ImageData changes; the model id, type and file name of that row stay as they
            // were.
            string sql = "UPDATE dbo.T_Picture  SET ImageData=@image WHERE PicID='" + pictureid + "'";
            SqlHelper.ExecuteSql(sql, image);//运行修改

        }
        //获取二进制流图片到数据库
        public static Image getDataPiccture(string modelid, string pictype)
        {
            // pictype must be numeric. With no matching picture there is no image: null.
            byte[] result = ByteImage.getImage(modelid, Convert.ToInt32(pictype));//二进制流转换  
            if (result == null)
            {
                return null;
            }
            // The stream is left open: an Image created by Image.FromStream needs its stream for
            // as long as the image is in use.
            MemoryStream stream = new MemoryStream(result);//用io来转  
            Image img = Image.FromStream(stream);
            return img;

        }

        public static Image ReturnPhoto(string path)
        {
            try
            {
                // The image is built from an in-memory copy of the file's bytes, not from the file
                // itself. Any failure, such as a missing file or data that is not an image, gives
                // null.
                byte[] cphoto = ByteImage.getImagebyte(path);



                MemoryStream stream = new MemoryStream(cphoto); //将二进制为流
                Image iph = Image.FromStream(stream);         //二进制为图片对象
                return iph;
            }
            catch (Exception)
            {
                return null;
            }

        }


    }
}
