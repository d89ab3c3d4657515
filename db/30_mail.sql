-- Part E, mail: the user's mail accounts (oaMailSet, read by position in pureMail: Id, UserId, Mail, Pass, Smtp, Pop,
-- IsDefault, Name) and the stored mails (oaMailBox: MailType 0 = fetched over POP3, 1 = draft).
CREATE TABLE oaMailSet (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId INT NOT NULL,
  Mail VARCHAR(50) NULL,
  Pass VARCHAR(50) NULL,
  Smtp VARCHAR(50) NULL,
  Pop VARCHAR(50) NULL,
  IsDefault TINYINT(1) NOT NULL DEFAULT 0,
  Name VARCHAR(50) NULL
);

CREATE TABLE oaMailBox (
  MailID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  MailFrom VARCHAR(255) NULL,
  MailTo VARCHAR(255) NULL,
  MailCC VARCHAR(255) NULL,
  Subject VARCHAR(255) NULL,
  MailDate DATETIME NULL,
  ContentType VARCHAR(255) NULL,
  MessageID VARCHAR(255) NULL,
  MailSize VARCHAR(255) NULL,
  Body LONGTEXT NULL,
  MailATT VARCHAR(255) NULL,
  MailType INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE AddMail(IN UserID INT, IN Mail VARCHAR(50), IN Pass VARCHAR(50), IN Smtp VARCHAR(50), IN Pop VARCHAR(50),
  IN IsDefault TINYINT(1), IN Name VARCHAR(50))
BEGIN
  INSERT INTO oaMailSet (UserId, Mail, Pass, Smtp, Pop, IsDefault, Name) VALUES (UserID, Mail, Pass, Smtp, Pop, IFNULL(IsDefault, 0), Name);
END //

CREATE PROCEDURE MailInput(IN `From` VARCHAR(255), IN `To` VARCHAR(255), IN Cc VARCHAR(255), IN Subject VARCHAR(255), IN `Date` DATETIME,
  IN ContentType VARCHAR(255), IN MessageID VARCHAR(255), IN Size VARCHAR(255), IN Body LONGTEXT, IN ATT VARCHAR(255), IN UserID INT)
BEGIN
  INSERT INTO oaMailBox (UserID, MailFrom, MailTo, MailCC, Subject, MailDate, ContentType, MessageID, MailSize, Body, MailATT, MailType)
  VALUES (UserID, `From`, `To`, Cc, Subject, `Date`, ContentType, MessageID, Size, Body, ATT, 0);
END //
DELIMITER ;
