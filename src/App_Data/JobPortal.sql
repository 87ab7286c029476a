-- Microsoft SQL Server tables of the job portal that JobConformation.aspx reads and writes.
CREATE TABLE JobMaster (
    ID varchar(50) NOT NULL PRIMARY KEY,
    candidatecv varchar(500) NOT NULL DEFAULT 'No CV Uploaded'
);

CREATE TABLE JobLogin (
    ID varchar(50) NOT NULL PRIMARY KEY,
    Password varchar(50) NOT NULL,
    Activated int NOT NULL,
    Locked int NOT NULL,
    PayableUser int NOT NULL,
    TotalLogin int NOT NULL DEFAULT 0,
    LastLoginTime datetime NOT NULL DEFAULT '1900-01-01'
);
