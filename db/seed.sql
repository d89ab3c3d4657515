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
  (1, '个人办公', '1', 0, 1, 95),
  (2, '系统管理', '2', 0, 0, 10);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (1, '短信中心', 'Message_List', 1, '/SubModule/Message/MessageBox.aspx', 0, 0),
  (2, '个人设置', 'UserSetting', 1, '/UserSetting.aspx', 1, 10),
  (3, '在线用户', 'Online', 2, '/PermitManage/Online.aspx', 1, 10);

-- part H: vehicles (current pages)
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (60, '车辆管理', '60', 0, 0, 65);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (600, '车辆资料', 'VehicleProfile', 60, '/vehiclemanagement/ManageVehicleProfile.aspx', 1, 10),
  (601, '添加车辆', 'AddVehicleProfile', 60, '/vehiclemanagement/AddVehicleProfile.aspx', 1, 20),
  (602, '驾驶员资料', 'VehicleDriver', 60, '/vehiclemanagement/ManageVehicleDriverProfile.aspx', 1, 30),
  (603, '添加驾驶员', 'AddVehicleDriver', 60, '/vehiclemanagement/AddVehicleDriverProfile.aspx', 1, 40),
  (604, '车辆投保', 'VehicleInsurance', 60, '/vehiclemanagement/ManageVehicleInsurance.aspx', 1, 50),
  (605, '添加投保', 'AddVehicleInsurance', 60, '/vehiclemanagement/AddVehicleInsurance.aspx', 1, 60),
  (606, '车辆维修', 'VehicleMaintenance', 60, '/vehiclemanagement/ManageVehicleMaintenance.aspx', 1, 70),
  (607, '添加维修', 'AddVehicleMaintenance', 60, '/vehiclemanagement/AddVehicleMaintenance.aspx', 1, 80);

-- part F: internal messages, friends, mobile SMS records
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (40, '站内消息', '40', 0, 0, 80),
  (41, '手机短信', '41', 0, 0, 79);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (400, '发送消息', 'Message_Send', 40, '/SubModule/Message/Send.aspx', 1, 50),
  (401, '新消息', 'Message_Box', 40, '/SubModule/Message/MessageBox.aspx', 1, 40),
  (402, '好友列表', 'Message_Friend', 40, '/SubModule/Message/FriendList.aspx', 1, 30),
  (403, '好友分组', 'Message_Group', 40, '/SubModule/Message/GroupManage.aspx', 1, 20),
  (404, '我的短信', 'SMS_List', 41, '/SubModule/Message/sms_list.aspx', 1, 20),
  (405, '短信管理', 'SMS_Manage', 41, '/SubModule/Message/sms_manage.aspx', 1, 10);

-- part I: vehicles, older pages
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (70, '车辆管理(旧)', '70', 0, 0, 64);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (700, '车辆信息', 'OldVehicle_List', 70, '/vehicle/ManVehicleInfo.aspx', 1, 10),
  (701, '保险记录', 'OldInsurance_List', 70, '/vehicle/ManInsuranceRecords.aspx', 1, 20),
  (702, '新加保险记录', 'OldInsurance_Add', 70, '/SubModule/Vehicles/AddInsuranceRecords.aspx', 1, 30),
  (703, '新加驾驶员', 'OldDriver_Add', 70, '/SubModule/Vehicles/AddDriverInfo.aspx', 1, 40),
  (704, '用车申请', 'OldVehicleUse_Add', 70, '/SubModule/Vehicles/AddVehicleUseRecords.aspx', 1, 50);

-- part J: customers, business records, assets, items
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (80, '客户资产', '80', 0, 0, 60);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (800, '我的业务', 'Business_Man', 80, '/business/man.aspx', 1, 90),
  (801, '客户列表', 'Customer_List', 80, '/SubModule/Customers/CustomerManage.aspx', 1, 80),
  (802, '添加客户', 'Customer_Add', 80, '/SubModule/Customers/AddCustomer.aspx', 1, 70),
  (803, '客户类型', 'Customer_Type', 80, '/SubModule/Customers/CustomerTypeManage.aspx', 1, 60),
  (804, '客户分类', 'Customer_Class', 80, '/SubModule/Customers/CustomerClassManage.aspx', 1, 50),
  (805, '添加资产', 'Assets_Add', 80, '/SubModule/Assets/AddAssetsInfo.aspx', 1, 40),
  (806, '资产分类', 'Assets_Class', 80, '/SubModule/Assets/AssetsClassManage.aspx', 1, 30),
  (807, '物品管理', 'Item_List', 80, '/SubModule/ItemManage/ItemList.aspx', 1, 20);

-- part C: administration (permits, users, login counts, trial accounts); role 13 is what an approved trial account gets
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (10, '权限管理', '10', 0, 0, 12),
  (11, '试用管理', '11', 0, 0, 11);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (100, '新建角色', 'NewRole', 10, '/PermitManage/NewRole.aspx', 1, 50),
  (101, '用户权限', 'UserManage', 10, '/PermitManage/UserManage.aspx', 1, 40),
  (102, '用户配置', 'UserConfig', 10, '/PermitManage/UserConfig.aspx', 1, 30),
  (103, '权限用户', 'ManagerTeam', 10, '/PermitManage/ManagerTeam.aspx', 1, 20),
  (104, '权限委托', 'PushPermit', 1, '/PermitManage/PushPermit.aspx', 1, 5),
  (105, '登录统计', 'LoginCount', 2, '/LoginCount.aspx', 1, 5),
  (106, '试用申请', 'Trial_Manage', 11, '/SubModule/Trial_Manage/trial_manage.aspx', 1, 10);
INSERT INTO oaptRole (RoleCode, RoleName, RoleDesc) VALUES (13, '试用用户', '试用帐号');
INSERT INTO oaptRolePermit (PermitCode, RoleCode) VALUES ('2,', 13);

-- part G: plans and work reports
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (50, '工作计划', '50', 0, 0, 70),
  (51, '工作报告', '51', 0, 0, 69);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (500, '计划日历', 'PlanCalendar', 50, '/plan/plan_first.aspx', 1, 40),
  (501, '我的计划', 'MyPlan', 50, '/mp/man_plan.aspx', 1, 30),
  (502, '计划查询', 'PlanSearch', 50, '/plan/view_plan.aspx', 1, 20),
  (503, '计划查看范围', 'PlanConfig', 50, '/PermitManage/PlanConfig.aspx', 1, 10),
  (510, '写工作报告', 'ReportEdit', 51, '/reports/edit.aspx?action=insert', 1, 20),
  (511, '报告模板', 'ReportBoard', 51, '', 0, 0);

-- part D: documents (received lists) and the one-off data transfer pages
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (20, '公文管理', '20', 0, 0, 90),
  (21, '数据维护', '21', 0, 0, 5);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (200, '已接收公文', 'ReceiveDocs', 20, '/document/receive_docs.aspx', 1, 10),
  (201, '会议记录', 'ReceiveMeet', 20, '/document/receive_docs.aspx?dtype=meet', 1, 20),
  (202, '分发公文', 'ReceiveDispense', 20, '/document/receive_docs.aspx?dtype=dispense', 1, 30),
  (203, '公文数据转换', 'Transformer', 21, '/Transformer.aspx', 1, 10),
  (204, '通知数据转换', 'NotifyFix', 21, '/Default/Desktop1.aspx', 1, 20);

-- part L: company rules, meetings, uploads and the rest
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (95, '公司事务', '95', 0, 0, 50);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (1000, '公司制度与文化', 'Role_List', 95, '/role/list.aspx', 1, 50),
  (1001, '会议管理', 'Meeting_List', 95, '/SubModule/Meeting/List.aspx', 1, 40),
  (1002, '上传文件', 'Upload_File', 95, '/UploadFile.aspx', 1, 30),
  (1003, '新增事务', 'Affairs_Add', 95, '/SubModule/Process/addaffairs.aspx', 1, 20),
  (1004, '员工资料', 'Employee_View', 95, '/FormView.aspx', 1, 10);

-- part K: personnel records, job changes, rewards, assessments, contracts, colleague contacts
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES
  (90, '人事档案', '90', 0, 0, 55);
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

-- part E: mail
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES (30, '邮件', '30', 0, 0, 85);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (300, '收件箱', 'Mail_InBox', 30, '/SubModule/MailBox/MailInBox.aspx', 1, 10),
  (301, '写邮件', 'Mail_Send', 30, '/SubModule/MailBox/MailSend.aspx', 1, 20),
  (302, '草稿箱', 'Mail_Draft', 30, '/SubModule/MailBox/DraftBox.aspx', 1, 30),
  (303, '邮箱设置', 'Mail_Set', 30, '/SubModule/MailBox/MailSet.aspx', 1, 40);

-- the administrator holds every permit (kept last, after all menu rows)
INSERT INTO oaptUserPermit (UserID, RoleCode, PositionCode, ProjectCode, PermitCode, LimitCode)
  SELECT 1, '1,', '', '1,', CONCAT(GROUP_CONCAT(PermitCode ORDER BY PermitCode), ','), '' FROM oaptPermit;
