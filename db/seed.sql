-- Seed data: one company, department and position, the administrator (password "admin", stored as Tools.Encrypt),
-- and the menu rows (modules and permits) that lead to the pages. The administrator holds every permit.
INSERT INTO oaptCompany (CompanyCode, CompanyName, Sor) VALUES (1, '总公司', 1);
INSERT INTO oaptDepartment (DepartmentCode, DepartmentName, CompanyCode, Sor) VALUES (1, '办公室', 1, 1);
INSERT INTO oaptPosition (PositionCode, PositionName, PositionOrder) VALUES (1, '总经理', 1), (2, '经理', 5), (3, '员工', 10);
INSERT INTO oaptRole (RoleCode, RoleName, RoleDesc) VALUES (1, '系统管理员', '全部权限');
INSERT INTO oaptProject (ProjectCode, ProjectName) VALUES (1, '默认项目');
INSERT INTO oaUsers (UserID, UserName, Password, TrueName, Email, DeptCode) VALUES
  (1, 'administrator', '21232F297A57A5A743894A0E4A801FC3', '管理员', 'administrator@localhost', 1);
INSERT INTO oaptPositionUser (UserID, PositionCode) VALUES (1, 1);

-- menu: modules, then the permits (pages) under them
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (1, '个人办公', '1', 0, 1, 90),
  (2, '系统管理', '2', 0, 0, 10);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (1, '短信中心', 'Message_List', 1, '/SubModule/Message/MessageBox.aspx', 0, 0),
  (2, '个人设置', 'UserSetting', 1, '/UserSetting.aspx', 1, 10),
  (3, '在线用户', 'Online', 2, '/PermitManage/Online.aspx', 1, 10);

-- part I: vehicles, older pages
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (70, '车辆管理(旧)', '70', 0, 0, 70);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (700, '车辆信息', 'OldVehicle_List', 70, '/vehicle/ManVehicleInfo.aspx', 1, 10),
  (701, '保险记录', 'OldInsurance_List', 70, '/vehicle/ManInsuranceRecords.aspx', 1, 20),
  (702, '新加保险记录', 'OldInsurance_Add', 70, '/SubModule/Vehicles/AddInsuranceRecords.aspx', 1, 30),
  (703, '新加驾驶员', 'OldDriver_Add', 70, '/SubModule/Vehicles/AddDriverInfo.aspx', 1, 40),
  (704, '用车申请', 'OldVehicleUse_Add', 70, '/SubModule/Vehicles/AddVehicleUseRecords.aspx', 1, 50);

-- part K: personnel records, job changes, rewards, assessments, contracts, colleague contacts
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (90, '人事档案', '90', 0, 0, 90);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (900, '员工档案', 'Info_List', 90, '/SubModule/Info/List.aspx', 1, 10),
  (901, '职位变动', 'JobChange_List', 90, '/SubModule/Info/JobChanginf.aspx', 1, 20),
  (902, '奖惩记录', 'RewPun_List', 90, '/SubModule/Info/Rewpubinf.aspx', 1, 30),
  (903, '劳动合同', 'Contract_View', 90, '/HumanResource/contract_view.aspx', 1, 40),
  (904, '编辑档案', 'Info_Edit', 90, '/SubModule/Info/New.aspx', 0, 50),
  (905, '查看档案', 'Info_View', 90, '/SubModule/Info/View.aspx', 0, 60),
  (906, '编辑职位变动', 'JobChange_Edit', 90, '/SubModule/Info/AddChangeJob.aspx', 0, 70),
  (907, '编辑考核', 'Check_Edit', 90, '/SubModule/Info/Addcheckinf.aspx', 0, 80),
  (908, '编辑同事通讯录', 'Colleague_Edit', 90, '/contact_editcolleague.aspx', 0, 90);

-- the administrator holds every permit (kept last, after all menu rows)
INSERT INTO oaptUserPermit (UserID, RoleCode, PositionCode, ProjectCode, PermitCode, LimitCode)
  SELECT 1, '1,', '', '1,', CONCAT(GROUP_CONCAT(PermitCode ORDER BY PermitCode), ','), '' FROM oaptPermit;
