-- Administration (part C): trial applications (trial/sq.aspx, trial_manage.aspx, trial/do.aspx).
CREATE TABLE oaTrial (
  id INT AUTO_INCREMENT PRIMARY KEY,
  Company VARCHAR(50) NULL,
  Name VARCHAR(50) NULL,
  Station VARCHAR(50) NULL,
  Email VARCHAR(50) NULL,
  Phone VARCHAR(50) NULL,
  Web VARCHAR(50) NULL,
  Gsatt VARCHAR(50) NULL,
  Gsgm VARCHAR(50) NULL,
  Year VARCHAR(50) NULL,
  Xmys VARCHAR(50) NULL,
  Province VARCHAR(50) NULL,
  Address VARCHAR(255) NULL,
  Summary TEXT NULL,
  Visitfrom VARCHAR(50) NULL,
  Note TEXT NULL,
  IsPass INT NOT NULL DEFAULT 0,
  UserID INT NULL,
  PassTime DATETIME NULL
);

DELIMITER //
CREATE PROCEDURE AddNewTry(IN company VARCHAR(50), IN name VARCHAR(50), IN station VARCHAR(50), IN email VARCHAR(50), IN phone VARCHAR(50),
  IN web VARCHAR(50), IN gsatt VARCHAR(50), IN gsgm VARCHAR(50), IN year VARCHAR(50), IN xmys VARCHAR(50), IN province VARCHAR(50),
  IN address VARCHAR(255), IN summary TEXT, IN visitfrom VARCHAR(50), IN note TEXT, OUT PKID INT)
BEGIN
  INSERT INTO oaTrial (Company, Name, Station, Email, Phone, Web, Gsatt, Gsgm, Year, Xmys, Province, Address, Summary, Visitfrom, Note)
  VALUES (company, name, station, email, phone, web, gsatt, gsgm, year, xmys, province, address, summary, visitfrom, note);
  SET PKID = LAST_INSERT_ID();
END //
DELIMITER ;
