-- Part K, personnel: staff records (with photo), job changes, rewards and punishments, assessments, contracts, colleague contacts.
CREATE TABLE oaInformation (
  InfoID INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL DEFAULT 0,
  Name VARCHAR(50) NULL,
  ItemNo VARCHAR(50) NULL,
  OldName VARCHAR(50) NULL,
  Sex VARCHAR(10) NULL,
  Minzu VARCHAR(50) NULL,
  Bumen VARCHAR(100) NULL,
  zhiwu VARCHAR(50) NULL,
  Zhicheng VARCHAR(50) NULL,
  Birthday DATETIME NULL,
  zzmm VARCHAR(50) NULL,
  jkzk VARCHAR(50) NULL,
  jiguan VARCHAR(100) NULL,
  weight VARCHAR(20) NULL,
  idno VARCHAR(50) NULL,
  height VARCHAR(20) NULL,
  hunyin VARCHAR(10) NULL,
  byyx VARCHAR(100) NULL,
  chengfen VARCHAR(50) NULL,
  zhuanye VARCHAR(100) NULL,
  gongling VARCHAR(20) NULL,
  xueli VARCHAR(50) NULL,
  wyyz VARCHAR(50) NULL,
  wysp VARCHAR(50) NULL,
  pth VARCHAR(50) NULL,
  yueyu VARCHAR(50) NULL,
  jsj VARCHAR(50) NULL,
  hukou VARCHAR(100) NULL,
  address VARCHAR(255) NULL,
  dangan VARCHAR(100) NULL,
  love VARCHAR(255) NULL,
  award TEXT NULL,
  experience TEXT NULL,
  family TEXT NULL,
  contact VARCHAR(100) NULL,
  contact2 VARCHAR(100) NULL,
  remarks TEXT NULL,
  addtime DATETIME NULL,
  updatetime DATETIME NULL,
  imgdata LONGBLOB NULL
);

CREATE TABLE oaChangjob (
  id INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL DEFAULT 0,
  oldjob VARCHAR(100) NULL,
  changjob VARCHAR(100) NULL,
  changdate DATETIME NULL,
  recusername VARCHAR(50) NULL,
  updateusername VARCHAR(50) NULL,
  updatetime DATETIME NULL
);

CREATE TABLE oaRewpuninf (
  id INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL DEFAULT 0,
  rewpunname VARCHAR(100) NULL,
  rewpuntype VARCHAR(20) NULL,
  rewpundate DATETIME NULL
);

CREATE TABLE oaCheckinf (
  id INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL DEFAULT 0,
  checkname VARCHAR(100) NULL,
  checkresult VARCHAR(100) NULL,
  checkdate DATETIME NULL,
  recname VARCHAR(50) NULL,
  updatename VARCHAR(50) NULL,
  updatedate DATETIME NULL
);

CREATE TABLE oaContract (
  ContractID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL DEFAULT 0,
  ContractNo VARCHAR(50) NULL,
  ContractType VARCHAR(50) NULL,
  BeginDate DATETIME NULL,
  EndDate DATETIME NULL,
  Remarks TEXT NULL
);

-- colleague contacts; also the mobile numbers for the SMS of a document forward (Users.GetTelNumber)
CREATE TABLE oaColleagueContacts (
  ContactID INT AUTO_INCREMENT PRIMARY KEY,
  AddUser INT NOT NULL DEFAULT 0,
  UserID VARCHAR(50) NULL,
  UserName VARCHAR(50) NULL,
  UserCompany VARCHAR(50) NULL,
  UserDeptCode VARCHAR(50) NULL,
  UserMinistration VARCHAR(50) NULL,
  UserMobile VARCHAR(50) NULL,
  UserMobile1 VARCHAR(50) NULL,
  UserMobile2 VARCHAR(50) NULL,
  UserTel VARCHAR(50) NULL,
  UserAddress VARCHAR(50) NULL,
  UserMSN VARCHAR(50) NULL,
  UserRemarks VARCHAR(50) NULL,
  IsPublic BIT NOT NULL DEFAULT 0
);
