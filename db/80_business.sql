-- Part J (MariaDB): business records, customers and their types, assets, items.
CREATE TABLE oaBusinesses (
  BusinessID INT AUTO_INCREMENT PRIMARY KEY,
  CustomerName VARCHAR(100) NOT NULL DEFAULT '',
  SerialNumber VARCHAR(50) NULL,
  BusinessIndustry VARCHAR(50) NULL,
  PersonScale INT NOT NULL DEFAULT 0,
  CluesOrigin INT NOT NULL DEFAULT 0,
  CustomerStatus INT NOT NULL DEFAULT 0,
  CustomerClass INT NOT NULL DEFAULT 0,
  ArchiveDate DATETIME NULL,
  CreditClass INT NOT NULL DEFAULT 0,
  CountryRegion VARCHAR(50) NULL,
  Province VARCHAR(50) NULL,
  City VARCHAR(50) NULL,
  Tel VARCHAR(50) NULL,
  Fax VARCHAR(50) NULL,
  Email VARCHAR(100) NULL,
  URL VARCHAR(255) NULL,
  PostCode VARCHAR(20) NULL,
  Address VARCHAR(255) NULL,
  Remarks VARCHAR(255) NULL,
  UserID INT NOT NULL DEFAULT 0
);

CREATE TABLE oaCustomers (
  CustomerID INT AUTO_INCREMENT PRIMARY KEY,
  CustomerName VARCHAR(100) NOT NULL DEFAULT '',
  CustomerKeyword VARCHAR(100) NULL,
  CustomerType VARCHAR(50) NULL,
  CustomerIndustory VARCHAR(50) NULL,
  CustomerState VARCHAR(50) NULL,
  CustomerSource VARCHAR(50) NULL,
  CustomerRevenue VARCHAR(50) NULL,
  CustomerStaffNum VARCHAR(50) NULL,
  CustomerTel VARCHAR(50) NULL,
  CustomerFax VARCHAR(50) NULL,
  CustomerEmail VARCHAR(100) NULL,
  CustomerHomepage VARCHAR(255) NULL,
  CustomerAddress VARCHAR(255) NULL,
  Remarks VARCHAR(255) NULL
);

CREATE TABLE oaCustomerType (
  CustomerTypeID INT AUTO_INCREMENT PRIMARY KEY,
  CustomerTypeName VARCHAR(50) NOT NULL
);
INSERT INTO oaCustomerType (CustomerTypeName) VALUES ('潜在客户'), ('普通客户'), ('重要客户');

CREATE TABLE oaAssets (
  AssetID INT AUTO_INCREMENT PRIMARY KEY,
  AssetName VARCHAR(50) NOT NULL DEFAULT '',
  AssetNum VARCHAR(50) NULL,
  Remarks VARCHAR(255) NULL
);

CREATE TABLE oaItems (
  id INT AUTO_INCREMENT PRIMARY KEY,
  ItemName VARCHAR(100) NOT NULL DEFAULT '',
  UseStats VARCHAR(50) NULL,
  UseDepart VARCHAR(50) NULL,
  ProductUnit VARCHAR(100) NULL,
  ProductDate DATETIME NULL,
  BuyPrince DECIMAL(18,2) NULL,
  Total INT NULL,
  Depreciation DECIMAL(18,2) NULL,
  NetCost DECIMAL(18,2) NULL,
  isScrapped INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE GetBusinessesByUserID(IN userid INT)
BEGIN
  SELECT b.* FROM oaBusinesses b WHERE b.UserID = userid ORDER BY b.ArchiveDate DESC, b.BusinessID DESC;
END //

-- archivedate: "年-月-日" as the page sends it, not zero-padded
CREATE PROCEDURE GetBusinessesByDateSearch(IN archivedate VARCHAR(50), IN userid INT)
BEGIN
  SELECT b.* FROM oaBusinesses b WHERE b.UserID = userid AND DATE_FORMAT(b.ArchiveDate, '%Y-%c-%e') = archivedate
  ORDER BY b.ArchiveDate DESC, b.BusinessID DESC;
END //

CREATE PROCEDURE GetBusinessesByTitleSearch(IN customername VARCHAR(100), IN userid INT)
BEGIN
  SELECT b.* FROM oaBusinesses b WHERE b.UserID = userid AND b.CustomerName LIKE CONCAT('%', customername, '%')
  ORDER BY b.ArchiveDate DESC, b.BusinessID DESC;
END //

CREATE PROCEDURE Assets_AddAssetInfo(IN AssetName VARCHAR(50), IN AssetNum VARCHAR(50), IN Remarks VARCHAR(255), OUT RETURN_VALUE INT)
BEGIN
  INSERT INTO oaAssets (AssetName, AssetNum, Remarks) VALUES (AssetName, AssetNum, Remarks);
  SET RETURN_VALUE = LAST_INSERT_ID();
END //

CREATE PROCEDURE Assets_UpdateAssetInfo(IN AssetID INT, IN AssetName VARCHAR(50), IN AssetNum VARCHAR(50), IN Remarks VARCHAR(255))
BEGIN
  UPDATE oaAssets a SET a.AssetName = AssetName, a.AssetNum = AssetNum, a.Remarks = Remarks WHERE a.AssetID = AssetID;
END //
DELIMITER ;
