/*
 * Makes resized JPEG copies of images. ShengCheng walks the .jpg files of one folder, works out
 * each target size from a mode and one or two numbers, and passes each image to shengcheng(Image,
 * ...). That overload draws the image stretched onto a white canvas and saves it as
 * savePath\<name>_s<ext>. The string-size overload loads a single file and either re-encodes it at
 * its own size or scales it by size/15.
 */
using System;
using System.Drawing;
using System.IO;

namespace Picture
{
    public class Condense
    {
        /// <summary>
        /// Size by sort: 1 means w percent of both sides, 2 means height w with the width kept in
        /// proportion, 3 means width w with the height kept in proportion, and any other value
        /// means exactly w by h. Example with an 800×600 image: sort 1 with w 50 gives 400×300;
        /// sort 2 with w 300 gives 800*300/600 = 400 wide. Integer division truncates.
        /// </summary>
        public bool ShengCheng(string targetPath, string savePath, int sort, int w, int h = 0)
        {
            Image img = null;
            try
            {
                // Only files directly in targetPath are read, not those in subfolders.
                string[] filename = Directory.GetFiles(targetPath, "*.jpg");
                foreach (var picPath in filename)
                {
                    // The previous file's image is disposed before the next one loads; the finally
                    // block disposes the last one.
                    if (img != null)
                    {
                        img.Dispose();
                    }
                    img = Image.FromFile(picPath);
                    int width, height;
                    if (sort == 1)      //按比例缩小
                    {
                        width = img.Size.Width * w / 100;
                        height = img.Size.Height * w / 100;
                    }
                    else if (sort == 2) //指定高度
                    {
                        height = w;
                        width = img.Size.Width * height / img.Size.Height;
                    }
                    else if (sort == 3) //指定宽度
                    {
                        width = w;
                        height = img.Size.Height * width / img.Size.Width;
                    }
                    else                //自定义输入
                    {
                        width = w;
                        height = h;

                    }

                    // A file that fails to resize is skipped, and the loop goes on either way. The
                    // method still returns true, so true does not mean every file was written. A
                    // failure outside shengcheng, such as a missing folder or an unreadable image,
                    // ends the whole run with false.
                    if (!shengcheng(img, picPath, savePath, width, height))
                    {
                        continue;
                    }

                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// 生成图片方法
        /// </summary>
        /// <param name="image">需要缩放的图片</param>
        /// <param name="picPath">图片路径</param>
        /// <param name="savePath">保存路径</param>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        /// <returns></returns>
        public bool shengcheng(Image image, string picPath, string savePath, int w, int h)
        {
            // The caller still owns image; only the bitmap and graphics made here are disposed.
            Bitmap bitmap = null;
            Graphics graphics = null;

            try
            {
                // Example: savePath "out" and picPath "car.jpg" give "out\car_s.jpg". The original
                // extension is kept whatever the format of the saved file.
                string savePicPath = string.Format(@"{0}\{1}{2}", savePath, Path.GetFileNameWithoutExtension(picPath) + "_s", Path.GetExtension(picPath)); //拼接保存路径
                // A width or height of 0 or less makes Bitmap throw, and the catch returns false.
                bitmap = new Bitmap(w, h); //宽度、高度
                graphics = Graphics.FromImage(bitmap);
                graphics.Clear(Color.White);//画布颜色
                graphics.DrawImage(image, new Rectangle(0, 0, w, h), new Rectangle(0, 0, image.Size.Width, image.Size.Height), GraphicsUnit.Pixel);    //绘图
                graphics.Flush();//将缓存内的数据 写入图片

                // The output is always JPEG-encoded, even when the extension says otherwise.
                bitmap.Save(savePicPath, System.Drawing.Imaging.ImageFormat.Jpeg);//保存图片 

            }
            catch
            {
                return false;
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }

            return true;
        }
        public bool shengcheng(string picPath, string savePath, string size)
        {
            // A value that is not numeric throws here; this line is outside every try block, so
            // the exception reaches the caller.
            double sizeValue = Convert.ToDouble(size);
            Image image = null;
            Bitmap bitmap = null;
            Graphics graphics = null;
            // Below 1, the image is copied at its original size and re-encoded as JPEG. This
            // branch has no catch, so its errors reach the caller instead of returning false.
            if (sizeValue < 1)
            {
                try
                {
                    string savePicPath = string.Format(@"{0}\{1}{2}", savePath, Path.GetFileNameWithoutExtension(picPath) + "_s", Path.GetExtension(picPath)); //拼接保存路径

                    image = Image.FromFile(picPath);
                    int width = image.Width;
                    int hight = image.Height;
                    bitmap = new Bitmap(width, hight); //宽度、高度
                    graphics = Graphics.FromImage(bitmap);
                    graphics.Clear(Color.White);//画布颜色
                    graphics.DrawImage(image, new Rectangle(0, 0, width, hight), new Rectangle(0, 0, image.Size.Width, image.Size.Height), GraphicsUnit.Pixel);    //绘图
                    graphics.Flush();//将缓存内的数据 写入图片

                    bitmap.Save(savePicPath, System.Drawing.Imaging.ImageFormat.Jpeg);//保存图片 
                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    if (graphics != null)
                    {
                        graphics.Dispose();
                    }
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }

                return true;
            }
            else
            {
                try
                {
                    string savePicPath = string.Format(@"{0}\{1}{2}", savePath, Path.GetFileNameWithoutExtension(picPath) + "_s", Path.GetExtension(picPath)); //拼接保存路径

                    image = Image.FromFile(picPath);
                    // Scales by sizeValue/15: 15 keeps the original size and 7.5 halves it.
                    // Example: 1500×1000 with size 3 gives 300×200.
                    int width = Convert.ToInt32(image.Width * sizeValue / 15);
                    int hight = Convert.ToInt32(image.Height * sizeValue / 15);
                    bitmap = new Bitmap(width, hight); //宽度、高度
                    graphics = Graphics.FromImage(bitmap);
                    graphics.Clear(Color.White);//画布颜色
                    graphics.DrawImage(image, new Rectangle(0, 0, width, hight), new Rectangle(0, 0, image.Size.Width, image.Size.Height), GraphicsUnit.Pixel);    //绘图
                    graphics.Flush();//将缓存内的数据 写入图片

                    bitmap.Save(savePicPath, System.Drawing.Imaging.ImageFormat.Jpeg);//保存图片 
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    if (graphics != null)
                    {
                        graphics.Dispose();
                    }
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }

                return true;
            }

        }
    }
}
