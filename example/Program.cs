// A short caller of the library, run after stubs/start with a picture file of your own; it prints
// what each call gives back.
using System;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- PICTURE.jpg");
            return;
        }
        string path = Path.GetFullPath(args[0]);
        // The name is stamped to the second, so each run adds a new model and the lookup below
        // finds this run's row.
        string model = "example " + DateTime.Now.ToString("yyyyMMddHHmmss");
        Console.WriteLine("compressor model " + model + " added: " + Common.Model.insertModelinfo(new[] { model, "", "", "", "0", "", "" }));
        // Brand 0 matches the fifth insert field, and the first element of the found row is the
        // id.
        int id = int.Parse(Common.Model.getModel(model, 0)[0]);
        Console.WriteLine("model id: " + id);

        Picture.Common.insertPicByteToData(path, id, 1, Path.GetFileName(path));
        Console.WriteLine("picture id: " + Picture.Common.getPictureID(id, 1));
        Console.WriteLine("picture read back from the database: " + Picture.Common.getImageSize(Picture.Common.getDataPiccture(id.ToString(), "1")));
        Console.WriteLine("file size: " + Picture.Common.getImageSize(path));
        // The scale is divided by 15: 7.5 / 15 = 0.5, so the thumbnail has half the width and
        // height.
        Console.WriteLine("thumbnail at half size written: " + new Picture.Condense().shengcheng(path, Path.GetDirectoryName(path), "7.5"));

        Console.WriteLine("access token: " + Tools.BaiduAccessToken.GetAccessToken());
    }
}
