-- Core schema (MariaDB): users, organisation, permits, menu, login counts, attachments.
-- Procedure parameters carry the names the code sends, without '@'; columns in bodies are qualified.
CREATE TABLE oaptCompany (
  CompanyCode INT AUTO_INCREMENT PRIMARY KEY,
  CompanyName VARCHAR(100) NOT NULL DEFAULT '',
  CompanyDesc VARCHAR(255) NULL,
  Sor INT NOT NULL DEFAULT 0
);

CREATE TABLE oaptDepartment (
  DepartmentCode INT AUTO_INCREMENT PRIMARY KEY,
  DepartmentName VARCHAR(100) NOT NULL DEFAULT '',
  ParentDepartment INT NOT NULL DEFAULT 0,
  DepartmentDesc VARCHAR(255) NULL,
  CompanyCode INT NOT NULL DEFAULT 0,
  Sor INT NOT NULL DEFAULT 0,
  isLocked INT NOT NULL DEFAULT 0
);

CREATE TABLE oaUsers (
  UserID INT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL,
  Password VARCHAR(100) NOT NULL DEFAULT '',
  TrueName VARCHAR(50) NOT NULL DEFAULT '',
  Email VARCHAR(100) NULL,
  Question VARCHAR(100) NULL,
  Answer VARCHAR(100) NULL,
  DeptCode INT NOT NULL DEFAULT 0,
  AlertType INT NOT NULL DEFAULT 0,
  isDel INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE oaptPosition (
  PositionCode INT AUTO_INCREMENT PRIMARY KEY,
  PositionName VARCHAR(50) NOT NULL DEFAULT '',
  PositionDesc VARCHAR(255) NULL,
  PositionOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE oaptRole (
  RoleCode INT AUTO_INCREMENT PRIMARY KEY,
  RoleName VARCHAR(50) NOT NULL DEFAULT '',
  RoleDesc VARCHAR(255) NULL
);

CREATE TABLE oaptProject (
  ProjectCode INT AUTO_INCREMENT PRIMARY KEY,
  ProjectName VARCHAR(50) NOT NULL DEFAULT '',
  ProjectDesc VARCHAR(255) NULL
);

CREATE TABLE oaptPositionUser (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  PositionCode INT NOT NULL
);

CREATE TABLE oaptRoleUser (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  RoleCode INT NOT NULL
);

-- column order is read by ordinal (Users.GetAllPer): UserID, RoleCode, PositionCode, ProjectCode, PermitCode, LimitCode
CREATE TABLE oaptUserPermit (
  UserID INT NOT NULL,
  RoleCode TEXT NULL,
  PositionCode TEXT NULL,
  ProjectCode TEXT NULL,
  PermitCode TEXT NULL,
  LimitCode TEXT NULL
);

CREATE TABLE oaptRolePermit (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  PermitCode TEXT NULL,
  RoleCode INT NOT NULL
);

CREATE TABLE oaptPositionPermit (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  PermitCode TEXT NULL,
  PositionCode INT NOT NULL
);

CREATE TABLE oaptProjectPermit (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  PermitCode TEXT NULL,
  ProjectCode INT NOT NULL
);

CREATE TABLE oaptModule (
  ModuleCode INT AUTO_INCREMENT PRIMARY KEY,
  ModuleName VARCHAR(50) NOT NULL DEFAULT '',
  LinkUrl VARCHAR(255) NULL,
  ParentModule INT NOT NULL DEFAULT 0,
  IsOpen INT NOT NULL DEFAULT 0,
  Sor INT NOT NULL DEFAULT 0
);

CREATE TABLE oaptPermit (
  PermitCode INT AUTO_INCREMENT PRIMARY KEY,
  PermitName VARCHAR(50) NOT NULL DEFAULT '',
  PermitValue VARCHAR(50) NULL,
  ModuleCode INT NOT NULL DEFAULT 0,
  LinkUrl VARCHAR(255) NULL,
  IsMenu INT NOT NULL DEFAULT 1,
  Sor INT NOT NULL DEFAULT 0
);

CREATE TABLE oaptUserAuthorized (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  AuthID INT NOT NULL,
  PermitCode TEXT NULL,
  StarTime DATETIME NULL,
  EndTime DATETIME NULL
);

CREATE TABLE oaLoginCount (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL,
  ip VARCHAR(50) NULL,
  LoginDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE oaAddons (
  AddonID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL DEFAULT 0,
  FileName VARCHAR(255) NULL,
  FilePath VARCHAR(255) NULL,
  FileExt VARCHAR(255) NULL,
  FileSize INT NOT NULL DEFAULT 0,
  FileReadme VARCHAR(255) NULL,
  IsPhoto INT NOT NULL DEFAULT 0,
  AddTime DATETIME NULL,
  FileRemark TEXT NULL,
  IsSave INT NOT NULL DEFAULT 0,
  PhotoFile VARCHAR(255) NULL,
  DocumentID INT NOT NULL DEFAULT 0,
  PhotoWidth INT NOT NULL DEFAULT 0,
  PhotoHeight INT NOT NULL DEFAULT 0,
  ViewNum INT NOT NULL DEFAULT 0,
  IsDel INT NOT NULL DEFAULT 0,
  PhotoTitle VARCHAR(255) NULL,
  OriginFileName VARCHAR(255) NULL,
  Type INT NOT NULL DEFAULT 0,
  MainID INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE UserLogin(IN username VARCHAR(25), IN password VARCHAR(100), OUT UserID VARCHAR(25))
BEGIN
  SET UserID = (SELECT CAST(u.UserID AS CHAR) FROM oaUsers u WHERE u.UserName = username AND u.Password = password AND u.isDel = 0 LIMIT 1);
END //

CREATE PROCEDURE UserGetName(IN UserID VARCHAR(25), OUT UserName VARCHAR(25))
BEGIN
  SET UserName = IFNULL((SELECT u.UserName FROM oaUsers u WHERE u.UserID = UserID), '');
END //

CREATE PROCEDURE UserGetTrueName(IN UserID VARCHAR(25), OUT TrueName VARCHAR(25))
BEGIN
  SET TrueName = IFNULL((SELECT u.TrueName FROM oaUsers u WHERE u.UserID = UserID), '');
END //

CREATE PROCEDURE UserGetInfo(IN UserID VARCHAR(25), OUT UserName VARCHAR(25), OUT DeptName VARCHAR(25), OUT DeptCode VARCHAR(25), OUT PosName VARCHAR(25))
BEGIN
  SET UserName = (SELECT u.UserName FROM oaUsers u WHERE u.UserID = UserID);
  SET DeptName = IFNULL((SELECT d.DepartmentName FROM oaUsers u JOIN oaptDepartment d ON d.DepartmentCode = u.DeptCode WHERE u.UserID = UserID), '');
  SET DeptCode = IFNULL((SELECT CAST(u.DeptCode AS CHAR) FROM oaUsers u WHERE u.UserID = UserID), '');
  SET PosName = IFNULL((SELECT p.PositionName FROM oaptPositionUser pu JOIN oaptPosition p ON p.PositionCode = pu.PositionCode
                        WHERE pu.UserID = UserID ORDER BY p.PositionOrder LIMIT 1), '');
END //

-- departments of a company, or all when CompanyCode is empty
CREATE PROCEDURE UserGetDept(IN UserID VARCHAR(25), IN CompanyCode VARCHAR(25))
BEGIN
  SELECT d.DepartmentName, d.DepartmentCode FROM oaptDepartment d
  WHERE d.isLocked = 0 AND (IFNULL(CompanyCode, '') = '' OR d.CompanyCode = CompanyCode) ORDER BY d.Sor, d.DepartmentCode;
END //

CREATE PROCEDURE GetUserNameByUserID(IN UserID INT)
BEGIN
  SELECT u.UserName FROM oaUsers u WHERE u.UserID = UserID;
END //

CREATE PROCEDURE GetUserIDsByDeptID(IN DeptID INT)
BEGIN
  SELECT u.UserID FROM oaUsers u WHERE u.DeptCode = DeptID AND u.isDel = 0;
END //

CREATE PROCEDURE GetDeptNameByUserID(IN UserID INT)
BEGIN
  SELECT d.DepartmentName FROM oaUsers u JOIN oaptDepartment d ON d.DepartmentCode = u.DeptCode WHERE u.UserID = UserID;
END //

CREATE PROCEDURE AddNewAddon(IN userid INT, IN filename VARCHAR(255), IN filepath VARCHAR(255), IN fileext VARCHAR(255), IN filesize INT,
  IN filereadme VARCHAR(255), IN isphoto INT, IN addtime DATETIME, IN fileremark TEXT, IN issave INT, IN photofile VARCHAR(255),
  IN documentid INT, IN photowidth INT, IN photoheight INT, IN viewnum INT, IN isdel INT, IN phototitle VARCHAR(255),
  IN originfilename VARCHAR(255), IN addonType INT, IN mainid INT, OUT PKID INT)
BEGIN
  INSERT INTO oaAddons (UserID, FileName, FilePath, FileExt, FileSize, FileReadme, IsPhoto, AddTime, FileRemark, IsSave, PhotoFile,
    DocumentID, PhotoWidth, PhotoHeight, ViewNum, IsDel, PhotoTitle, OriginFileName, Type, MainID)
  VALUES (userid, filename, filepath, fileext, IFNULL(filesize, 0), filereadme, IFNULL(isphoto, 0), addtime, fileremark, IFNULL(issave, 0),
    photofile, IFNULL(documentid, 0), IFNULL(photowidth, 0), IFNULL(photoheight, 0), IFNULL(viewnum, 0), IFNULL(isdel, 0), phototitle,
    originfilename, IFNULL(addonType, 0), IFNULL(mainid, 0));
  SET PKID = LAST_INSERT_ID();
END //

CREATE PROCEDURE GetAddonIconByDocumentID(IN MainID INT)
BEGIN
  SELECT a.FileName, a.FilePath, a.FileExt, a.OriginFileName, a.AddonID FROM oaAddons a WHERE a.MainID = MainID;
END //
DELIMITER ;
