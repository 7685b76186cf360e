/*
 * Tests the picture helpers that work on files: reading bytes, measuring, resizing to a set size,
 * and writing a thumbnail named with _s beside the source. PicInfo's save-path builders are also
 * covered. MakeJpg gives each test a new folder holding only a.jpg, so the a_s.jpg checked
 * afterwards can only come from the call under test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CenterDepotForWinform;
using Picture;
using Xunit;

public class PictureFileTests
{
    // A 40x20 picture saved as a.jpg in a new temporary folder.
    internal static string MakeJpg(int width = 40, int height = 20)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "a.jpg");
        using (Bitmap bitmap = new Bitmap(width, height))
        {
            bitmap.Save(path, ImageFormat.Jpeg);
        }
        return path;
    }

    static Size SizeOf(string path)
    {
        // Image.FromFile keeps the file locked until the image is disposed.
        using (Image image = Image.FromFile(path))
        {
            return image.Size;
        }
    }

    [Fact]
    public void PictureFileIsReadMeasuredAndRedrawn()
    {
        string path = MakeJpg();

        Assert.Equal(File.ReadAllBytes(path), ByteImage.getImagebyte(path));
        Image photo = Picture.Common.ReturnPhoto(path);
        // The Image overload gives the Size's own text form.
        Assert.Equal("{Width=40, Height=20}", Picture.Common.getImageSize(photo));
        // The exact size asked for is given, with the aspect ratio ignored: 40x20 becomes 10x30.
        Assert.Equal(new Size(10, 30), Picture.Common.getApointedImage(path, 10, 30).Size);
        // A missing file gives null rather than an exception.
        Assert.Null(Picture.Common.ReturnPhoto(path + ".missing"));
    }

    [Fact]
    public void FileSizeIsRoundedToWholeKilobytes()
    {
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, new byte[1600]);
        // The size is rounded and not truncated: 1600 / 1024 is about 1.56, which gives "2 KB".
        Assert.Equal("2 KB", Picture.Common.getImageSize(path));
    }

    /// <summary>
    /// For the 40x20 source: mode 1 takes w as a percent (50 gives 20x10), mode 2 takes it as the
    /// height (10 gives 20x10), mode 3 takes it as the width (10 gives 10x5), and mode 4 uses w and
    /// h as given.
    /// </summary>
    [Theory]
    [InlineData(1, 50, 0, 20, 10)]   // percent
    [InlineData(2, 10, 0, 20, 10)]   // height
    [InlineData(3, 10, 0, 10, 5)]    // width
    [InlineData(4, 7, 9, 7, 9)]      // custom size
    public void FolderThumbnailsFollowTheSizeMode(int sort, int w, int h, int width, int height)
    {
        string folder = Path.GetDirectoryName(MakeJpg());
        Assert.True(new Condense().ShengCheng(folder, folder, sort, w, h));
        Assert.Equal(new Size(width, height), SizeOf(folder + "\\a_s.jpg"));
    }

    [Fact]
    public void CustomSizeWithoutHeightIsSkipped()
    {
        string folder = Path.GetDirectoryName(MakeJpg());
        // Mode 4 with no height still returns true but writes no thumbnail.
        Assert.True(new Condense().ShengCheng(folder, folder, 4, 7));
        Assert.False(File.Exists(folder + "\\a_s.jpg"));
    }

    /// <summary>
    /// The scale is size / 15, so "30" doubles 40x20 to 80x40. A result below 1, as from "0.5",
    /// keeps the picture's own size.
    /// </summary>
    [Theory]
    [InlineData("0.5", 40, 20)]  // below 1: the picture's own size
    [InlineData("30", 80, 40)]   // size / 15
    public void ThumbnailOfOneFileFollowsTheScale(string size, int width, int height)
    {
        string path = MakeJpg();
        string folder = Path.GetDirectoryName(path);
        Assert.True(new Condense().shengcheng(path, folder, size));
        Assert.Equal(new Size(width, height), SizeOf(folder + "\\a_s.jpg"));
    }

    [Fact]
    public void SavePathsComeInDoubledAndPlainForms()
    {
        PicInfo info = new PicInfo();
        // PictureSaveFileName doubles each backslash, while PictureSavePath keeps them single;
        // both add ".jpg". A null folder gives "\g.jpg" in the plain form but throws
        // NullReferenceException in the doubled form.
        Assert.Equal(@"D:\\pics\\car\\g.jpg", info.PictureSaveFileName(@"D:\pics\car", "g"));
        Assert.Equal(@"D:\pics\car\g.jpg", info.PictureSavePath(@"D:\pics\car", "g"));
        Assert.Equal(@"\g.jpg", info.PictureSavePath(null, "g"));
        Assert.Throws<NullReferenceException>(() => info.PictureSaveFileName(null, "g"));
    }
}
