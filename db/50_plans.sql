-- Part G: work plans (oaPlan), who may see whose plans (oaPlanView), work reports, their templates and replies.
-- PlanCompletedPercent and PlanStatus are read as flags ("0"/"1": 完成, 重要) by the plan pages.
CREATE TABLE oaPlan (
  PlanID INT AUTO_INCREMENT PRIMARY KEY,
  PlanName VARCHAR(50) NOT NULL DEFAULT '',
  PlanContent TEXT NULL,
  PlanBeginDate DATETIME NULL,
  PlanEndDate DATETIME NULL,
  PlanType INT NOT NULL DEFAULT 0,
  PlanAreaID INT NOT NULL DEFAULT 0,
  PlanParticipator VARCHAR(255) NULL,
  PlanManagerID INT NOT NULL DEFAULT 0,
  PlanManagerName VARCHAR(50) NULL,
  PlanCreaterID INT NOT NULL DEFAULT 0,
  PlanCreaterName VARCHAR(50) NULL,
  PlanCreateTime DATETIME NULL,
  PlanAttachmentID INT NOT NULL DEFAULT 0,
  PlanAttachmentName VARCHAR(50) NULL,
  PlanRemarks VARCHAR(255) NULL,
  PlanCompletedPercent INT NOT NULL DEFAULT 0,
  PlanStatus INT NOT NULL DEFAULT 0
);

-- comma lists of the companies, departments and users whose plans the user may see
CREATE TABLE oaPlanView (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  userid INT NOT NULL,
  ctlcpy TEXT NULL,
  ctldept TEXT NULL,
  ctluser TEXT NULL
);

-- ToId: a comma list of user ids, or 所有员工; TypeId 1 日报, 2 周报, 3 月报, 4 年报
CREATE TABLE oaReports (
  ReportId INT AUTO_INCREMENT PRIMARY KEY,
  FromId INT NOT NULL DEFAULT 0,
  ToId TEXT NULL,
  TypeId INT NOT NULL DEFAULT 1,
  Subject VARCHAR(255) NULL,
  Content TEXT NULL,
  SendTime DATETIME NULL,
  AttachmentID VARCHAR(255) NULL,
  TheYear VARCHAR(50) NULL,
  TheMonth VARCHAR(50) NULL,
  TheWeek VARCHAR(50) NULL,
  TheDay VARCHAR(50) NULL
);

CREATE TABLE oaReportBoard (
  BoardID INT AUTO_INCREMENT PRIMARY KEY,
  Subject VARCHAR(255) NULL,
  Content TEXT NULL
);

CREATE TABLE oaReportComments (
  CommentID INT AUTO_INCREMENT PRIMARY KEY,
  ReportID INT NOT NULL,
  CommentContent TEXT NULL,
  AddTime DATETIME NULL,
  CommentUid INT NOT NULL
);

CREATE TABLE oaReportStep (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  ReportID INT NOT NULL,
  ReportAuthorID INT NOT NULL,
  CommentUid INT NOT NULL DEFAULT 0,
  IsRead INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE AddNewReportComment(IN reportid INT, IN commentcontent TEXT, IN addtime DATETIME, IN commentuid INT)
BEGIN
  INSERT INTO oaReportComments (ReportID, CommentContent, AddTime, CommentUid) VALUES (reportid, commentcontent, addtime, commentuid);
END //

-- the replies to a report that the user wrote, or all of them when the user is its author
CREATE PROCEDURE GetCommentsByReportIDANDUserID(IN ReportID INT, IN UserID INT)
BEGIN
  SELECT u.TrueName, c.CommentContent, c.AddTime FROM oaReportComments c JOIN oaReports r ON r.ReportId = c.ReportID
    LEFT JOIN oaUsers u ON u.UserID = c.CommentUid
  WHERE c.ReportID = ReportID AND (c.CommentUid = UserID OR r.FromId = UserID) ORDER BY c.CommentID;
END //
DELIMITER ;
