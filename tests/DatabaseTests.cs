/*
 * Exercises the data classes against SQL Server through SqlHelper: compressor models, car models,
 * prices, center depot queries and pictures stored as bytes. Tests make their own rows with Unique
 * names, so rows left from earlier runs don't match, and then read them back through the library's
 * lookups. Some tests write with SqlHelper directly to set up brands, picture types or bill
 * entries before checking what the library's queries return. The last test pins what the lookups
 * give when no row matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Common;
using Picture;
using Tools;
using Xunit;

// Needs the SQL Server stand-in: stubs/start.
public class DatabaseTests
{
    static string Unique(string prefix)
    {
        // The "N" format gives 32 hex digits with no hyphens, so every call gives a different
        // name.
        return prefix + "-" + Guid.NewGuid().ToString("N");
    }

    static string[] Column(DataTable table, string name)
    {
        // Every cell of the column is turned into text, in row order.
        return table.Rows.Cast<DataRow>().Select(row => row[name].ToString()).ToArray();
    }

    // A compressor model of brand 0 with a unique name; gives its id.
    static int AddModel(string name)
    {
        Model.insertModelinfo(new[] { name, "", "", "", "0", "", "" });
        // Element 0 of getModel's result is the id, and the brand 0 here matches the fifth insert
        // field.
        return int.Parse(Model.getModel(name, 0)[0]);
    }

    [Fact]
    public void CarModelIsAddedAndFoundWithItsCompressor()
    {
        string compressor = Unique("compressor"), car = Unique("car");
        int compressorId = AddModel(compressor);
        Car cars = new Car();
        // Once the model exists, GetCompressor gives its name back and GetYSJid gives the id that
        // AddModel read.
        Assert.Equal(compressor, cars.GetCompressor(compressor));
        Assert.Equal(compressorId, cars.GetYSJid(compressor));

        // InsertInfo gives the count of rows added, which is 1.
        Assert.Equal(1, cars.InsertInfo(car, "2019", "1.6L", compressorId, "summary", "original", 1, car + " 2019"));
        // The row stored with "1.6L" is found by the filter "1.6".
        DataTable found = cars.GetCarInfo(car, "", "2019", "1.6");
        Assert.Equal(new[] { compressor }, Column(found, "压缩机型号"));
        // The highest car id must be the row just added.
        Assert.Equal(cars.GetMAXID().ToString(), Column(found, "ID")[0]);
    }

    [Fact]
    public void CompressorModelIsAddedChangedAndDeleted()
    {
        SqlHelper.ExecuteSql("INSERT INTO dbo.T_ProductionBrand (ProductionBrandName) VALUES ('test brand')");
        SqlHelper.ExecuteSql("INSERT INTO dbo.T_PictureType (PicType) VALUES ('test type')");
        DataTable brands = Model.getBrand();
        // Rows named "test brand" pile up from earlier runs, so the last one is taken as this
        // run's brand.
        string brand = brands.Rows.Cast<DataRow>().Last(row => row["ProductionBrandName"].ToString() == "test brand")["ID"].ToString();
        Assert.Contains("test type", Column(Model.getPicType(), "PicType"));

        string name = Unique("model");
        // modelIsNotNull is false before the insert and true after it, for the same name and
        // brand.
        Assert.False(Model.modelIsNotNull(name, brand));
        Assert.Equal(1, Model.insertModelinfo(new[] { name, "sort", "description", "summary", brand, "pk", "feet" }));
        Assert.True(Model.modelIsNotNull(name, brand));
        string[] found = Model.getModel(name, int.Parse(brand));
        Assert.Equal(name, found[1]);
        // The int and string brand overloads give the same array.
        Assert.Equal(found, Model.getModel(name, brand));
        string[] info = Model.getModelinfo(name);
        // getModelinfo gives the seven insert fields in their order, then the id as an eighth.
        Assert.Equal(new[] { name, "sort", "description", "summary", brand, "pk", "feet", found[0] }, info);

        info[2] = "changed";
        // The same eight-field array goes back in, with the id last, and one row changes.
        Assert.Equal(1, Model.updateModelinfo(info));
        Assert.Equal(info, Model.getModelinfo(int.Parse(found[0])));
        Model.deleteModel(found[0]);
        // After the delete, getModel gives null, but getModelinfo still gives an array, whose
        // first element is null.
        Assert.Null(Model.getModel(name, brand));
        Assert.Null(Model.getModelinfo(name)[0]);
    }

    [Fact]
    public void StatementsOfOneTransactionAllStayOrNoneDoes()
    {
        // This removes rows left by earlier runs, so the checks below see only what this test
        // adds.
        SqlHelper.ExecuteSql("DELETE FROM dbo.T_Model WHERE Model LIKE 'transaction %'");
        Model.insermodel(new[]
        {
            "INSERT INTO dbo.T_Model (Model, ProductionBrandID) VALUES ('transaction kept 1', 0)",
            "INSERT INTO dbo.T_Model (Model, ProductionBrandID) VALUES ('transaction kept 2', 0)",
        });
        Assert.True(Model.modelIsNotNull("transaction kept 1", "0"));
        Assert.True(Model.modelIsNotNull("transaction kept 2", "0"));

        // The second statement names a missing table. ExecTran commits only after every statement
        // has run, so the exception leaves the transaction uncommitted, and disposing it rolls
        // back the first insert.
        Assert.Throws<SqlException>(() => Model.insermodel(new[]
        {
            "INSERT INTO dbo.T_Model (Model, ProductionBrandID) VALUES ('transaction dropped', 0)",
            "INSERT INTO dbo.T_NoSuchTable VALUES (1)",
        }));
        Assert.False(Model.modelIsNotNull("transaction dropped", "0"));
    }

    [Fact]
    public void FailedInsertGivesZeroAndIsLoggedByModel()
    {
        string brand = Unique("not-a-number");
        // A brand that is not a number makes the insert fail. insertModelinfo then gives 0 and
        // does not throw, and a DEBUG line from the Common.Model logger that names the brand goes
        // to CenterDepot.log.
        Assert.Equal(0, Model.insertModelinfo(new[] { Unique("model"), "", "", "", brand, "", "" }));
        Assert.Matches("DEBUG Common.Model .*" + brand, LogTests.Log("CenterDepot.log"));
    }

    [Fact]
    public void PricesAreAddedAndChangedInTheirOwnDatabases()
    {
        priceInfo prices = new priceInfo();
        string model = Unique("price");
        Assert.Equal(0, prices.modelIsNotNull(model));
        // The name is padded with spaces here, yet the plain name finds it afterwards.
        Assert.Equal(1, prices.insertModelToData(" " + model + " ", "120.50"));
        Assert.Equal(1, prices.modelIsNotNull(model));
        Assert.Equal(1, prices.updateModelPrice(model, "99"));

        // The JD methods keep a separate set, so the model added above is not there yet.
        Assert.Equal(0, prices.modelIsNotNullJD(model));
        Assert.Equal(1, prices.insertModelToDatajd(model, "130"));
        Assert.Equal(1, prices.modelIsNotNullJD(model));
        Assert.Equal(1, prices.updateModelPricejd(model, "88"));
    }

    [Fact]
    public void CenterDepotQueriesGiveWhatTheirRowsHold()
    {
        // These values come from rows already in the database and not from this test.
        Assert.Equal("15.50", CenterInfo.GetCenterDepotTotal("01"));
        Assert.Equal(new[] { "C-001", "C-002" }, Column(CenterInfo.GetCenterDepot("01"), "ItemNumber"));
        Assert.Equal(new[] { "Opening cash", "Sales" }, Column(CenterInfo.getCashEntry(), "Explanation"));

        // USE switches database for this batch. Prices and amounts are zeroed first, so the values
        // checked below can only come from UpdateKingdeeSales.
        SqlHelper.ExecuteSql("USE AIS20190824093911 UPDATE dbo.BillEntry SET Price = 0, Amount = 0");
        CenterInfo.UpdateKingdeeSales();
        DataTable bill = SqlHelper.ExecuteDt("USE AIS20190824093911 SELECT ItemNumber, Price, Amount FROM dbo.BillEntry ORDER BY ItemNumber");
        Assert.Equal(new[] { "850.00", "1200.00" }, Column(bill, "Price"));
        Assert.Equal(new[] { "1700.00", "1200.00" }, Column(bill, "Amount"));
    }

    [Fact]
    public void PictureIsStoredFoundReplacedAndLoaded()
    {
        string name = Unique("picture");
        int model = AddModel(name);
        // file is only the name stored with the picture, while path is the real picture read for
        // its bytes; 3 is the picture type.
        string file = @"D:\CenterDepot\Picture\" + Guid.NewGuid() + ".jpg", path = PictureFileTests.MakeJpg();
        Picture.Common.insertPicByteToData(path, model, 3, file);

        // PIcIsNull gives true once a picture is stored for the model and type; the missing-row
        // test shows false where none exists.
        Assert.True(Picture.Common.PIcIsNull(model, 3));
        Assert.True(Picture.Common.PIcIsNull(model, "3"));
        int id = Picture.Common.getPictureID(model, 3);
        Assert.Equal(id, Picture.Common.getPictureID(model, "3"));
        Assert.Equal(id, Picture.Common.getPictureID(model.ToString(), 3));
        // Unlike the other overloads, the lookup by stored file name gives 1 here and not the
        // picture id.
        Assert.Equal(1, Picture.Common.getPictureID(file));
        Assert.Equal(new[] { id.ToString(), file }, Picture.Common.getPictureInfo(model, "3"));
        Assert.Equal(file, Picture.Common.modelPicPath(name, 3));
        Assert.Equal(file, Picture.Common.modelPicPath(name, "3"));
        // The url is the stored name with its first 21 characters dropped.
        Assert.Equal(file.Substring(21), Picture.Common.modelPicUrl(name, 3));
        Assert.True(ByteImage.imageIsNotNull(model.ToString(), 3));
        // The Image is rebuilt from the stored bytes, so it has MakeJpg's default 40x20 size.
        Assert.Equal(new Size(40, 20), Picture.Common.getDataPiccture(model.ToString(), "3").Size);

        string other = PictureFileTests.MakeJpg(30, 10);
        // The bytes of picture id are replaced by another file's, and both getImage overloads then
        // give exactly those bytes.
        Picture.Common.updatePicByteToData(other, id);
        Assert.Equal(File.ReadAllBytes(other), ByteImage.getImage(model, 3));
        Assert.Equal(File.ReadAllBytes(other), ByteImage.getImage(model.ToString(), 3));
        // More fetches than the connection pool holds (100): each must give its connection back.
        for (int i = 0; i < 101; i++)
        {
            ByteImage.getImage(model, 3);
            ByteImage.getImage(model.ToString(), 3);
        }
    }

    [Fact]
    public void LargePictureComesBackWithItsPixels()
    {
        // Noise from a fixed seed repeats on every run and compresses poorly, so the PNG is large.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        Random random = new Random(7);
        using (Bitmap noise = new Bitmap(80, 60))
        {
            for (int x = 0; x < 80; x++)
                for (int y = 0; y < 60; y++)
                    noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            noise.Save(path, ImageFormat.Png);
        }
        // More than 8000 bytes is beyond a varbinary(n) column. SqlHelper binds @image with size
        // -1, which is varbinary(max), so the whole picture must survive the round trip.
        Assert.True(new FileInfo(path).Length > 8000);
        string name = Unique("large");
        int model = AddModel(name);
        Picture.Common.insertPicByteToData(path, model, 1, "large.png");
        // A short stored name such as "large.png" gives an empty url.
        Assert.Equal("", Picture.Common.modelPicUrl(name, 1));

        using (Bitmap stored = new Bitmap(path))
        using (Bitmap loaded = new Bitmap(Picture.Common.getDataPiccture(model.ToString(), "1")))
        {
            // Every seventh pixel is sampled. PNG is lossless, so the colours must match exactly.
            for (int x = 0; x < 80; x += 7)
                for (int y = 0; y < 60; y += 7)
                    Assert.Equal(stored.GetPixel(x, y), loaded.GetPixel(x, y));
        }
    }

    [Fact]
    public void MissingRowsGiveTheirEmptyAnswers()
    {
        string none = Unique("none");
        // With no matching row, GetYSJid gives 0, PIcIsNull and imageIsNotNull give false,
        // modelPicUrl gives "", and the other lookups give null.
        Assert.Equal(0, new Car().GetYSJid(none));
        Assert.Null(Model.getModel(none, 0));
        Assert.False(ByteImage.imageIsNotNull("-1", 1));
        Assert.Null(ByteImage.getImage(-1, 1));
        Assert.Null(Picture.Common.getDataPiccture("-1", "1"));
        Assert.Equal("", Picture.Common.modelPicUrl(none, 1));
        Assert.False(Picture.Common.PIcIsNull(-1, 1));
        Assert.Null(Picture.Common.getPictureInfo(-1, "1"));
    }
}
