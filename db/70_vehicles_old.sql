-- Part I, vehicles (older pages, namespace ZenviVia.Vehicle): vehicles, insurance policies, drivers, use applications.
CREATE TABLE oaVehicles (
  PKID INT AUTO_INCREMENT PRIMARY KEY,
  VehicleLicenses VARCHAR(50) NULL,
  VehicleBrand VARCHAR(50) NULL,
  VehicleModel VARCHAR(50) NULL,
  VehicleType INT NOT NULL DEFAULT 0,
  VehicleEngine VARCHAR(50) NULL,
  VehicleChassis VARCHAR(50) NULL,
  VehicleColor VARCHAR(50) NULL,
  VehicleCapacity VARCHAR(50) NULL,
  SitsNum INT NOT NULL DEFAULT 0,
  Costs VARCHAR(50) NULL,
  ProduceDate DATETIME NULL,
  PurchaseDate DATETIME NULL,
  VehicleDriver INT NOT NULL DEFAULT 0,
  SubordinateDepart INT NOT NULL DEFAULT 0,
  VehiclePicture INT NOT NULL DEFAULT 0,
  Remarks TEXT NULL
);

CREATE TABLE oaVehicleInsurance (
  PKID INT AUTO_INCREMENT PRIMARY KEY,
  VehicleLicenses VARCHAR(50) NULL,
  InsuranceType INT NOT NULL DEFAULT 0,
  InsuranceCompany VARCHAR(100) NULL,
  PolicyNumber VARCHAR(50) NULL,
  BeginDate DATETIME NULL,
  ExpireDate DATETIME NULL,
  InsureMoney VARCHAR(50) NULL,
  PolicyHolder INT NOT NULL DEFAULT 0,
  ExpireRemind INT NOT NULL DEFAULT 0,
  Remarks TEXT NULL
);

CREATE TABLE oaVehicleDrivers (
  DriverID INT AUTO_INCREMENT PRIMARY KEY,
  UserID INT NOT NULL DEFAULT 0,
  UserName VARCHAR(50) NULL,
  WorkNum VARCHAR(50) NULL,
  Sex INT NOT NULL DEFAULT 0,
  IDNum VARCHAR(50) NULL,
  Academic INT NOT NULL DEFAULT 0,
  BirthDate DATETIME NULL,
  NativePlace VARCHAR(100) NULL,
  TelNumber VARCHAR(50) NULL,
  CellPhoneNum VARCHAR(50) NULL,
  DepartCode INT NOT NULL DEFAULT 0,
  WorkDate DATETIME NULL,
  StaffStatus INT NOT NULL DEFAULT 0,
  LicensesNum VARCHAR(50) NULL,
  GetLicensesNum DATETIME NULL,
  MotorCycleType VARCHAR(50) NULL,
  DriveTimes INT NOT NULL DEFAULT 0,
  Address VARCHAR(255) NULL,
  Remarks TEXT NULL
);

CREATE TABLE oaVehicleUseRecord (
  PKID INT AUTO_INCREMENT PRIMARY KEY,
  VehicleLicenses VARCHAR(50) NULL,
  Destination VARCHAR(255) NULL,
  BeginDate DATETIME NULL,
  EndDate DATETIME NULL,
  DriveType INT NOT NULL DEFAULT 0,
  UseDeptCode INT NOT NULL DEFAULT 0,
  VehicleID INT NOT NULL DEFAULT 0,
  UserID INT NOT NULL DEFAULT 0,
  UserID2nd INT NOT NULL DEFAULT 0,
  DriverID INT NOT NULL DEFAULT 0,
  DriverID2nd INT NOT NULL DEFAULT 0,
  Reason TEXT NULL,
  KMNumber VARCHAR(50) NULL,
  ExpenseCosts VARCHAR(50) NULL,
  Remarks TEXT NULL
);

DELIMITER //
CREATE PROCEDURE DelVehicleByVhcID(IN pkid INT)
BEGIN
  DELETE FROM oaVehicles WHERE oaVehicles.PKID = pkid;
END //

CREATE PROCEDURE GetAllInsurances()
BEGIN
  SELECT i.PKID, i.VehicleLicenses, i.InsuranceType, i.InsuranceCompany, i.PolicyNumber, i.BeginDate, i.ExpireDate, i.InsureMoney,
    i.PolicyHolder, i.ExpireRemind, i.Remarks FROM oaVehicleInsurance i ORDER BY i.PKID DESC;
END //

CREATE PROCEDURE AddNewVehicleInsurance(IN vehiclelicenses VARCHAR(50), IN insurancetype INT, IN insurancecompany VARCHAR(100),
  IN policynumber VARCHAR(50), IN begindate DATETIME, IN expiredate DATETIME, IN insuremoney VARCHAR(50), IN policyholder INT,
  IN expireremind INT, IN remarks TEXT)
BEGIN
  INSERT INTO oaVehicleInsurance (VehicleLicenses, InsuranceType, InsuranceCompany, PolicyNumber, BeginDate, ExpireDate, InsureMoney,
    PolicyHolder, ExpireRemind, Remarks)
  VALUES (vehiclelicenses, insurancetype, insurancecompany, policynumber, begindate, expiredate, insuremoney, policyholder, expireremind, remarks);
END //

CREATE PROCEDURE GetInsuranceByIsrID(IN pkid INT)
BEGIN
  SELECT i.PKID, i.VehicleLicenses, i.InsuranceType, i.InsuranceCompany, i.PolicyNumber, i.BeginDate, i.ExpireDate, i.InsureMoney,
    i.PolicyHolder, i.ExpireRemind, i.Remarks FROM oaVehicleInsurance i WHERE i.PKID = pkid;
END //

CREATE PROCEDURE UpdateInsuranceByIsrID(IN pkid INT, IN vehiclelicenses VARCHAR(50), IN insurancetype INT, IN insurancecompany VARCHAR(100),
  IN policynumber VARCHAR(50), IN begindate DATETIME, IN expiredate DATETIME, IN insuremoney VARCHAR(50), IN policyholder INT,
  IN expireremind INT, IN remarks TEXT)
BEGIN
  UPDATE oaVehicleInsurance i SET i.VehicleLicenses = vehiclelicenses, i.InsuranceType = insurancetype, i.InsuranceCompany = insurancecompany,
    i.PolicyNumber = policynumber, i.BeginDate = begindate, i.ExpireDate = expiredate, i.InsureMoney = insuremoney,
    i.PolicyHolder = policyholder, i.ExpireRemind = expireremind, i.Remarks = remarks
  WHERE i.PKID = pkid;
END //

CREATE PROCEDURE DelVehicleInsuranceByID(IN pkid INT)
BEGIN
  DELETE FROM oaVehicleInsurance WHERE oaVehicleInsurance.PKID = pkid;
END //

CREATE PROCEDURE AddNewDriver(IN userid INT, IN username VARCHAR(50), IN worknum VARCHAR(50), IN sex INT, IN idnum VARCHAR(50),
  IN academic INT, IN birthdate DATETIME, IN nativeplace VARCHAR(100), IN telnumber VARCHAR(50), IN cellphonenum VARCHAR(50),
  IN departcode INT, IN workdate DATETIME, IN staffstatus INT, IN licensesnum VARCHAR(50), IN getlicensesnum DATETIME,
  IN motorcycletype VARCHAR(50), IN drivetimes INT, IN address VARCHAR(255), IN remarks TEXT)
BEGIN
  INSERT INTO oaVehicleDrivers (UserID, UserName, WorkNum, Sex, IDNum, Academic, BirthDate, NativePlace, TelNumber, CellPhoneNum,
    DepartCode, WorkDate, StaffStatus, LicensesNum, GetLicensesNum, MotorCycleType, DriveTimes, Address, Remarks)
  VALUES (userid, username, worknum, sex, idnum, academic, birthdate, nativeplace, telnumber, cellphonenum,
    departcode, workdate, staffstatus, licensesnum, getlicensesnum, motorcycletype, drivetimes, address, remarks);
  SELECT LAST_INSERT_ID() AS DriverID;
END //

CREATE PROCEDURE GetVehicleDriverByDrvID(IN pkid INT)
BEGIN
  SELECT d.DriverID, d.UserID, d.UserName, d.WorkNum, d.Sex, d.IDNum, d.Academic, d.BirthDate, d.NativePlace, d.TelNumber, d.CellPhoneNum,
    d.DepartCode, d.WorkDate, d.StaffStatus, d.LicensesNum, d.GetLicensesNum, d.MotorCycleType, d.DriveTimes, d.Address, d.Remarks
  FROM oaVehicleDrivers d WHERE d.DriverID = pkid;
END //

CREATE PROCEDURE UpdateDriverByDrvID(IN pkid INT, IN userid INT, IN username VARCHAR(50), IN worknum VARCHAR(50), IN sex INT,
  IN idnum VARCHAR(50), IN academic INT, IN birthdate DATETIME, IN nativeplace VARCHAR(100), IN telnumber VARCHAR(50),
  IN cellphonenum VARCHAR(50), IN departcode INT, IN workdate DATETIME, IN staffstatus INT, IN licensesnum VARCHAR(50),
  IN getlicensesnum DATETIME, IN motorcycletype VARCHAR(50), IN drivetimes INT, IN address VARCHAR(255), IN remarks TEXT)
BEGIN
  UPDATE oaVehicleDrivers d SET d.UserID = userid, d.UserName = username, d.WorkNum = worknum, d.Sex = sex, d.IDNum = idnum,
    d.Academic = academic, d.BirthDate = birthdate, d.NativePlace = nativeplace, d.TelNumber = telnumber, d.CellPhoneNum = cellphonenum,
    d.DepartCode = departcode, d.WorkDate = workdate, d.StaffStatus = staffstatus, d.LicensesNum = licensesnum,
    d.GetLicensesNum = getlicensesnum, d.MotorCycleType = motorcycletype, d.DriveTimes = drivetimes, d.Address = address, d.Remarks = remarks
  WHERE d.DriverID = pkid;
END //

CREATE PROCEDURE AddNewVehicleUseRecord(IN vehiclelicenses VARCHAR(50), IN destination VARCHAR(255), IN begindate DATETIME,
  IN enddate DATETIME, IN drivetype INT, IN usedeptcode INT, IN vehicleid INT, IN userid INT, IN userid2nd INT, IN driverid INT,
  IN driverid2nd INT, IN reason TEXT, IN kmnumber VARCHAR(50), IN expensecosts VARCHAR(50), IN remarks TEXT)
BEGIN
  INSERT INTO oaVehicleUseRecord (VehicleLicenses, Destination, BeginDate, EndDate, DriveType, UseDeptCode, VehicleID, UserID, UserID2nd,
    DriverID, DriverID2nd, Reason, KMNumber, ExpenseCosts, Remarks)
  VALUES (vehiclelicenses, destination, begindate, enddate, drivetype, usedeptcode, vehicleid, userid, userid2nd,
    driverid, driverid2nd, reason, kmnumber, expensecosts, remarks);
END //
DELIMITER ;
