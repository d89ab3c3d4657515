-- Part D, documents: documents and their steps (received list, view, reply, acknowledge, forward), comments,
-- notices for all staff (Default/Desktop1.aspx), the tables of the one-off transfer page (Transformer.aspx).
-- column order of oaDocuments is read by ordinal (SELECT a.* in Document.GetDocumentInfo...)
CREATE TABLE oaDocuments (
  DocumentID INT AUTO_INCREMENT PRIMARY KEY,
  FromID INT NOT NULL DEFAULT 0,
  ToIDS TEXT NULL,
  Subject VARCHAR(255) NOT NULL DEFAULT '',
  Content LONGTEXT NULL,
  SendTime DATETIME NULL,
  BeginDate DATETIME NULL,
  EndDate DATETIME NULL,
  AttachmentID VARCHAR(255) NULL,
  DocumentType INT NOT NULL DEFAULT 0,
  DocumentStatus INT NOT NULL DEFAULT 0,
  IsMeeting INT NOT NULL DEFAULT 0,
  ToDeptID INT NULL
);

-- StepType 1 = the sender's row of a send or forward, 0 = a receiver's row; StepStatus 0 unread, 1 read;
-- DeptType 0 person, 1 company, 2 department; ConversationID = the sender's row of a department/company forward
CREATE TABLE oaDocumentStep (
  DocumentStepID INT AUTO_INCREMENT PRIMARY KEY,
  DocumentID INT NOT NULL,
  UserID INT NOT NULL DEFAULT 0,
  SenderID INT NOT NULL DEFAULT 0,
  BeginTime DATETIME NULL,
  EndTime DATETIME NULL,
  IsActive INT NOT NULL DEFAULT 0,
  IsKill INT NOT NULL DEFAULT 0,
  StepType INT NOT NULL DEFAULT 0,
  StepStatus INT NOT NULL DEFAULT 0,
  IsRead INT NOT NULL DEFAULT 0,
  ReplyNum INT NOT NULL DEFAULT 0,
  SMSCount INT NOT NULL DEFAULT 0,
  DeptID INT NOT NULL DEFAULT 0,
  DeptType INT NOT NULL DEFAULT 0,
  DeptName VARCHAR(100) NULL,
  UserName VARCHAR(50) NULL,
  ToIDS TEXT NULL,
  PrevStepIDS VARCHAR(255) NULL,
  NextStepIDS VARCHAR(255) NULL,
  PrevUserIDS VARCHAR(255) NULL,
  NextUserIDS VARCHAR(255) NULL,
  OriginalStepID INT NOT NULL DEFAULT 0,
  OriginalUserID INT NOT NULL DEFAULT 0,
  OriginalStepCmtIDS VARCHAR(255) NULL,
  RevertClass INT NOT NULL DEFAULT 0,
  ConversationID INT NOT NULL DEFAULT 0
);

-- CommentType 0 = discussion (reply), 1 = proposal (forward note); MainID = DocumentStepID
CREATE TABLE oaComments (
  CommentID INT AUTO_INCREMENT PRIMARY KEY,
  CommentTitle VARCHAR(255) NULL,
  CommentContent LONGTEXT NULL,
  AddDate DATETIME NULL,
  ModifyDate DATETIME NULL,
  CommentUser INT NOT NULL DEFAULT 0,
  MainID INT NOT NULL DEFAULT 0,
  CommentType INT NOT NULL DEFAULT 0,
  CommentState INT NOT NULL DEFAULT 0,
  IsDel INT NOT NULL DEFAULT 0,
  IsRead INT NOT NULL DEFAULT 0,
  MainUser INT NOT NULL DEFAULT 0
);

-- oaColleagueContacts (the mobile numbers for the SMS of a forward, Users.GetTelNumber) is in db/90_personnel.sql

CREATE TABLE oaNotify (
  NotifyID INT AUTO_INCREMENT PRIMARY KEY,
  ToIDS TEXT NULL
);

CREATE TABLE oaNotifyStep (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  NotifyID INT NOT NULL,
  UID INT NOT NULL
);

-- the old system's export tables that Transformer.aspx reads
CREATE TABLE 结果 (
  id INT AUTO_INCREMENT PRIMARY KEY,
  filename VARCHAR(255) NOT NULL DEFAULT '',
  filevalue LONGBLOB NULL,
  inputdate DATETIME NULL
);

CREATE TABLE 结果3 (
  id INT AUTO_INCREMENT PRIMARY KEY,
  filevalue LONGTEXT NULL
);

DELIMITER //
CREATE PROCEDURE AddNewComment(IN commenttitle VARCHAR(255), IN commentcontent LONGTEXT, IN adddate DATETIME, IN modifydate DATETIME,
  IN commentuser INT, IN mainid INT, IN commenttype INT, IN commentstate INT, IN isdel INT, IN isread INT, IN mainuser INT)
BEGIN
  INSERT INTO oaComments (CommentTitle, CommentContent, AddDate, ModifyDate, CommentUser, MainID, CommentType, CommentState, IsDel, IsRead, MainUser)
  VALUES (commenttitle, commentcontent, adddate, modifydate, commentuser, mainid, commenttype, commentstate, isdel, isread, mainuser);
END //
DELIMITER ;
