-- 物料条码数据库结构 (SQL Server)：微量秤 AWS_V5，主数据库 LineInventory 与 AMMWS
create database AWS_V5;
create database LineInventory;
create database AMMWS;
GO

create table [AWS_V5].[dbo].[t_BAS_MaterialBarcode] (
    id int identity(1,1) primary key,
    Barcode nvarchar(50) not null,
    MaterialNo nvarchar(50),
    UnitBarcodeWeight decimal(18,2),
    ExpirationDate nvarchar(10),
    WorkOrderNo nvarchar(50),
    MaterialIssueNo nvarchar(50),
    CreateTime datetime,
    BeUsed bit,
    LotNo nvarchar(50)
);

create table [AWS_V5].[dbo].[t_BAS_Parts] (
    id int identity(1,1) primary key,
    PartNo nvarchar(50) not null,
    PartName nvarchar(100),
    PartClass int,
    UnitBarcodeWeight decimal(18,2),
    UsefulLife int
);

create table [AWS_V5].[dbo].[t_BAS_Buckets] (
    PartNo nvarchar(50),
    BucketNo nvarchar(50)
);

create table [LineInventory].[dbo].[t_BAS_MaterialBarcode] (
    id int identity(1,1) primary key,
    Barcode nvarchar(50) not null,
    MaterialNo nvarchar(50),
    UnitBarcodeWeight decimal(18,2),
    ExpirationDate nvarchar(10),
    WorkOrderNo nvarchar(50),
    MaterialIssueNo nvarchar(50),
    CreateTime datetime,
    BeUsed bit,
    LotNo nvarchar(50)
);

create table [AMMWS].[dbo].[t_BAS_Parts] (
    id int identity(1,1) primary key,
    PartNo nvarchar(50) not null,
    PartName nvarchar(100),
    PartClass int,
    UnitBarcodeWeight decimal(18,2),
    UsefulLife int
);

create table [AMMWS].[dbo].[t_BAS_Buckets] (
    MaterialNo nvarchar(50),
    AreaNo int,
    BucketNo nvarchar(50)
);
GO
