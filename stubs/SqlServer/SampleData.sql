-- Sample data of the SQL Server stand-in (stubs/): class-5 parts, one part of another class,
-- and their buckets; run after the program's Database/Schema.sql.
insert into [AWS_V5].[dbo].[t_BAS_Parts] (PartNo, PartName, PartClass, UnitBarcodeWeight, UsefulLife) values
    ('M001', N'色粉A', 5, 25.00, 180),
    ('M002', N'色粉B', 5, 10.50, 30),
    ('M003', N'助剂C', 5, 5.00, 0),
    ('P100', N'成品D', 1, 1.00, 0);
insert into [AWS_V5].[dbo].[t_BAS_Buckets] (PartNo, BucketNo) values ('M001', 'B01');

insert into [AMMWS].[dbo].[t_BAS_Parts] (PartNo, PartName, PartClass, UnitBarcodeWeight, UsefulLife) values
    ('M001', N'色粉A', 5, 25.00, 180),
    ('M002', N'色粉B', 5, 10.50, 30),
    ('M003', N'助剂C', 5, 5.00, 0),
    ('M004', N'助剂E', 5, 2.50, 60),
    ('P100', N'成品D', 1, 1.00, 0);
insert into [AMMWS].[dbo].[t_BAS_Buckets] (MaterialNo, AreaNo, BucketNo) values
    ('M001', 1, 'B11'),
    ('M003', 0, 'B03'),
    ('M004', 2, 'B24');
