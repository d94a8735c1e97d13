CREATE TABLE [dbo].[cysalinPayeeGroupName] (
    [cysalinPayeeGroupNo] INT NOT NULL PRIMARY KEY,
    [cysalinPayeeGroupName] NVARCHAR(50) NULL,
    [CreateDate] DATETIME NULL,
    [StopFlag] NVARCHAR(1) NULL,
    [StopDate] DATETIME NULL
);
