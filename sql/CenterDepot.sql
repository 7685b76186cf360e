-- The program's own SQL Server database, CenterDepot: the tables and columns that its classes name.
CREATE TABLE dbo.T_ProductionBrand (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    ProductionBrandName NVARCHAR(50) NOT NULL
)
GO
CREATE TABLE dbo.T_Model (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Model NVARCHAR(50) NOT NULL,
    Sort NVARCHAR(50),
    Description NVARCHAR(200),
    Summary NVARCHAR(200),
    ProductionBrandID INT,
    PK NVARCHAR(50),
    FeetStyle NVARCHAR(50)
)
GO
CREATE TABLE dbo.T_CarModel (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Brand NVARCHAR(50),
    Model NVARCHAR(50),
    Engine NVARCHAR(50),
    ModelID INT,
    Summary NVARCHAR(200),
    OriginalID NVARCHAR(50),
    StateID INT,
    CarMoDel NVARCHAR(200)
)
GO
CREATE TABLE dbo.T_PictureType (
    PicID INT IDENTITY(1,1) PRIMARY KEY,
    PicType NVARCHAR(50) NOT NULL
)
GO
CREATE TABLE dbo.T_Picture (
    PicID INT IDENTITY(1,1) PRIMARY KEY,
    ImageData VARBINARY(MAX),
    CarModelID INT,
    PicType INT,
    FileName NVARCHAR(260)
)
GO
CREATE TABLE dbo.T_Price (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Model NVARCHAR(50) NOT NULL,
    P2018 DECIMAL(18,2)
)
GO
