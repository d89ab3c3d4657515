-- Part F: internal messages (oaSMS), friends (oaFriends), mobile SMS records (oaSMS1).
CREATE TABLE oaSMS (
  SMSID INT AUTO_INCREMENT PRIMARY KEY,
  SenderID INT NOT NULL,
  ReceiverID INT NOT NULL,
  Topic VARCHAR(255) NULL,
  Content TEXT NULL,
  SendTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Type INT NOT NULL DEFAULT 0,
  IsRead INT NOT NULL DEFAULT 0
);

CREATE TABLE oaFriends (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL,
  FriendID INT NOT NULL,
  FriendGroupID INT NOT NULL DEFAULT 0
);

CREATE TABLE oaSMS1 (
  SMSID INT AUTO_INCREMENT PRIMARY KEY,
  SenderID INT NOT NULL,
  ReceiverID INT NOT NULL DEFAULT 0,
  ReceiverTEL VARCHAR(1000) NULL,
  Topic VARCHAR(255) NULL,
  Content TEXT NULL,
  SendTime DATETIME NULL,
  Type INT NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE SendSMS(IN SenderID INT, IN ReceiverID INT, IN Topic VARCHAR(255), IN Content TEXT, IN Type INT)
BEGIN
  INSERT INTO oaSMS (SenderID, ReceiverID, Topic, Content, SendTime, Type) VALUES (SenderID, ReceiverID, Topic, Content, NOW(), Type);
END //

-- Type 0: new messages, which become read once given out; Type 1: read messages
CREATE PROCEDURE ReceiveSMS(IN UserID INT, IN Type INT)
BEGIN
  DECLARE m INT;
  SELECT MAX(s.SMSID) INTO m FROM oaSMS s WHERE s.ReceiverID = UserID;
  SELECT s.SMSID, s.SenderID, u.TrueName AS SenderName, s.Topic, s.Content, s.SendTime FROM oaSMS s LEFT JOIN oaUsers u ON u.UserID = s.SenderID
  WHERE s.ReceiverID = UserID AND s.IsRead = Type AND s.SMSID <= m ORDER BY s.SMSID DESC;
  UPDATE oaSMS s SET s.IsRead = 1 WHERE s.ReceiverID = UserID AND s.IsRead = 0 AND s.SMSID <= m AND Type = 0;
END //

-- a friend is added once, and only an existing user
CREATE PROCEDURE AddFriend(IN UserID VARCHAR(25), IN FriendID VARCHAR(25), IN FriendGroupID VARCHAR(25))
BEGIN
  INSERT INTO oaFriends (UserID, FriendID, FriendGroupID)
  SELECT u.UserID, f.UserID, FriendGroupID FROM oaUsers u JOIN oaUsers f ON CAST(f.UserID AS CHAR) = FriendID
  WHERE CAST(u.UserID AS CHAR) = UserID AND NOT EXISTS (SELECT 1 FROM oaFriends o WHERE o.UserID = u.UserID AND o.FriendID = f.UserID);
END //

DELIMITER ;
