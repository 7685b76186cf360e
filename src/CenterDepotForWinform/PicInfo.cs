using System;

namespace CenterDepotForWinform
{
    /// <summary>
    /// 图片详情类
    /// </summary>
    public class PicInfo
    {
        /// <summary>
        /// 图片编码
        /// </summary>
        public int PictureID;

        /// <summary>
        /// 图片最终目录主键
        /// </summary>
        public static int PictureIdPrimary;

        /// <summary>
        /// GUID编码
        /// </summary>
        public string newguid;

        /// <summary>
        /// 图片车型编码
        /// </summary>
        public int PictureCarModeID;

        /// <summary>
        /// 图片车型主键
        /// </summary>
        public static int PictureCarModeid;

        /// <summary>
        /// 图片车型名称
        /// </summary>
        public string Model;

        /// <summary>
        /// 图片类型编码
        /// </summary>
        public int picturetype;

        /// <summary>
        /// 图片类型主键
        /// </summary>
        public static int PictureType;

        /// <summary>
        /// 图片名称
        /// </summary>
        public string PictureFileName;

        /// <summary>
        /// 图片保存路径
        /// </summary>
        public string picturesavepath;

        //图片目录
        public string PictureCatalog;

        //生成图片保存路径和名称（双\\格式）
        public string PictureSaveFileName(string textSave, string newguid)
        {
            // Every backslash is doubled, including the separator: textSave D:\pics\car gives
            // D:\\pics\\car\\{newguid}.jpg. A null textSave throws here. A trailing backslash in
            // textSave produces a doubled separator.
            return textSave.Replace("\\", "\\\\") + "\\\\" + newguid + ".jpg";
        }

        //生成图片保存路径和名（单\格式）
        public string PictureSavePath(string textSave, string newguid)
        {
            // A null textSave is treated as empty, giving \{newguid}.jpg. A trailing backslash in
            // textSave gives a doubled separator.
            return textSave + "\\" + newguid + ".jpg";
        }
    }
}
