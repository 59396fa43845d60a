-- Schema of the DataPage database (SQL Server).

CREATE TABLE [dbo].[File] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [File_Name] nvarchar(100) NULL,
    [File_Data] varbinary(max) NULL
)
GO

CREATE TABLE [dbo].[Part] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_Name] nvarchar(100) NULL,
    [Part_Deleted] bit NOT NULL DEFAULT 0,
    [Solid_Xaml_File_SID] int NULL REFERENCES [dbo].[File]([SID]),
    [Wireframe_Xaml_File_SID] int NULL REFERENCES [dbo].[File]([SID])
)
GO

CREATE TABLE [dbo].[Transaction] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Transaction_Date] datetime NULL
)
GO

CREATE TABLE [dbo].[Transform] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Data00] float NULL,
    [Data01] float NULL,
    [Data02] float NULL,
    [Data10] float NULL,
    [Data11] float NULL,
    [Data12] float NULL,
    [Data20] float NULL,
    [Data21] float NULL,
    [Data22] float NULL,
    [Data30] float NULL,
    [Data31] float NULL,
    [Data32] float NULL
)
GO

CREATE TABLE [dbo].[Part_Alignment] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Name] nvarchar(100) NULL,
    [CadToPart_Transform_SID] int NULL REFERENCES [dbo].[Transform]([SID]),
    [MachineToPart_Transform_SID] int NULL REFERENCES [dbo].[Transform]([SID])
)
GO

CREATE TABLE [dbo].[Point3D] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [X] float NULL,
    [Y] float NULL,
    [Z] float NULL
)
GO

CREATE TABLE [dbo].[Vector3D] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [I] float NULL,
    [J] float NULL,
    [K] float NULL
)
GO

CREATE TABLE [dbo].[Part_Feature] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Feature_Name] nvarchar(100) NULL,
    [Feature_Type] int NULL
)
GO

CREATE TABLE [dbo].[Part_Feature_Ext] (
    [Part_Feature_SID] int NOT NULL PRIMARY KEY REFERENCES [dbo].[Part_Feature]([SID]),
    [Part_Alignment_SID] int NULL REFERENCES [dbo].[Part_Alignment]([SID]),
    [Theo_Centroid_SID] int NULL REFERENCES [dbo].[Point3D]([SID]),
    [Theo_End_Point_SID] int NULL REFERENCES [dbo].[Point3D]([SID]),
    [Theo_Start_Point_SID] int NULL REFERENCES [dbo].[Point3D]([SID]),
    [Theo_Vector_SID] int NULL REFERENCES [dbo].[Vector3D]([SID])
)
GO

CREATE TABLE [dbo].[Part_Dim_Feat] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Dimension_Name] nvarchar(100) NULL,
    [Feature_Type] int NULL,
    [Feature_Name] nvarchar(100) NULL,
    [Feature_Name2] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Part_Dim_Feat_Ext] (
    [Part_Dim_Feat_SID] int NOT NULL PRIMARY KEY REFERENCES [dbo].[Part_Dim_Feat]([SID]),
    [Part_Alignment_SID] int NULL REFERENCES [dbo].[Part_Alignment]([SID]),
    [Part_Feature_SID] int NULL REFERENCES [dbo].[Part_Feature]([SID]),
    [Part_Feature2_SID] int NULL REFERENCES [dbo].[Part_Feature]([SID])
)
GO

CREATE TABLE [dbo].[Variable] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_Dim_Feat_SID] int NULL REFERENCES [dbo].[Part_Dim_Feat]([SID]),
    [Variable_Name] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Variable_Nominal] (
    [Variable_SID] int NOT NULL PRIMARY KEY REFERENCES [dbo].[Variable]([SID]),
    [Nominal] float NULL,
    [Upper_Tolerance] float NULL,
    [Lower_Tolerance] float NULL
)
GO

CREATE TABLE [dbo].[Transaction_Data] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Transaction_SID] int NOT NULL REFERENCES [dbo].[Transaction]([SID]),
    [Variable_SID] int NOT NULL REFERENCES [dbo].[Variable]([SID]),
    [Data_Value] float NULL
)
GO

CREATE TABLE [dbo].[Part_Trace_Name] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Trace_Name] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Trace_Value] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Part_SID] int NOT NULL REFERENCES [dbo].[Part]([SID]),
    [Trace_Value] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Transaction_Trace_Data] (
    [SID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Transaction_SID] int NULL REFERENCES [dbo].[Transaction]([SID]),
    [Part_Trace_Name_SID] int NULL REFERENCES [dbo].[Part_Trace_Name]([SID]),
    [Trace_Value_SID] int NULL REFERENCES [dbo].[Trace_Value]([SID])
)
GO

CREATE TABLE [dbo].[Table_Lock] (
    [Lock_ID] int NOT NULL PRIMARY KEY,
    [Owner] nvarchar(100) NULL
)
GO
