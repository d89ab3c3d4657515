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

-- part E: mail
INSERT INTO oaptModule (ModuleCode, ModuleName, LinkUrl, ParentModule, IsOpen, Sor) VALUES (30, '邮件', '30', 0, 0, 80);
INSERT INTO oaptPermit (PermitCode, PermitName, PermitValue, ModuleCode, LinkUrl, IsMenu, Sor) VALUES
  (300, '收件箱', 'Mail_InBox', 30, '/SubModule/MailBox/MailInBox.aspx', 1, 10),
  (301, '写邮件', 'Mail_Send', 30, '/SubModule/MailBox/MailSend.aspx', 1, 20),
  (302, '草稿箱', 'Mail_Draft', 30, '/SubModule/MailBox/DraftBox.aspx', 1, 30),
  (303, '邮箱设置', 'Mail_Set', 30, '/SubModule/MailBox/MailSet.aspx', 1, 40);

-- the administrator holds every permit (kept last, after all menu rows)
INSERT INTO oaptUserPermit (UserID, RoleCode, PositionCode, ProjectCode, PermitCode, LimitCode)
  SELECT 1, '1,', '', '1,', CONCAT(GROUP_CONCAT(PermitCode ORDER BY PermitCode), ','), '' FROM oaptPermit;
