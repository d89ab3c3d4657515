/*
 * Drives the older vehicle pages and the ZenviVia.Vehicle classes end to end. Each test seeds rows
 * through DataAccess, Db or the Insurance, UseRecord and Driver classes, then loads and posts
 * pages through a logged-in Site and checks both the returned HTML and the stored rows. The form
 * helpers build complete post bodies, and tests overwrite single fields before posting. Several
 * edit tests open a second record in another session between loading the edit page and posting it.
 * That checks the post still updates the record the first session opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Vehicle;

namespace ZenviVia.Tests
{
    // Part I through HTTP: the older vehicle pages (vehicle/*, SubModule/Vehicles/*) on the ZenviVia.Vehicle classes.
    public class OldVehicleTests
    {
        /// <summary>
        /// Inserts a vehicle with fixed brand, model, seats and dates, driver 1 and department 1,
        /// then reads its PKID back by plate. The plate must be unique, which callers get from
        /// Db.Unique, so that the lookup returns this row and no earlier one.
        /// </summary>
        static int NewVehicle(string plate, int type)
        {
            new DataAccess().insertRow("oaVehicles", "VehicleLicenses,VehicleBrand,VehicleModel,VehicleType,SitsNum,Costs,ProduceDate,PurchaseDate,VehicleDriver,SubordinateDepart,Remarks",
                "'" + plate + "','大众','帕萨特'," + type + ",5,'200000','2024-03-01','2024-05-02',1,1,'公务用车'");
            return Convert.ToInt32(Db.Scalar("SELECT PKID FROM oaVehicles WHERE VehicleLicenses='" + plate + "'"));
        }

        /// <summary>
        /// Fills every field of the insurance form, with the holder given only by id and its name
        /// box left empty. There is no btnSubmit entry, so the caller adds 保存 or 修改 to choose
        /// between add and update. The add test expects 交强险 to be stored as InsuranceType 1 and 否
        /// as ExpireRemind 1.
        /// </summary>
        static Dictionary<string, string> InsuranceForm(string plate, string company, string holderId)
        {
            return new Dictionary<string, string> {
                { "txtVehicleLicenses", plate }, { "sltInsuranceType", "交强险" }, { "txtInsuranceCompany", company }, { "txtPolicyNumber", "PA-001" },
                { "txtBeginDate", "2026-01-01" }, { "txtExpireDate", "2026-12-31" }, { "txtInsureMoney", "5000" }, { "txtPolicyHolder", "" },
                { "txtPolicyHolderID", holderId }, { "rblExpireRemind", "否" }, { "txtRemarks", "测试" } };
        }

        /// <summary>
        /// Builds the driver form with the button text passed in. The add test expects 女, 大学 and
        /// 5年以上 to be stored as Sex 1, Academic 2 and DriveTimes 3, with DepartCode 1.
        /// </summary>
        static Dictionary<string, string> DriverForm(string userId, string workNum, string button)
        {
            return new Dictionary<string, string> {
                { "txtUserName", "司机" }, { "txtUserID", userId }, { "txtWorkNum", workNum }, { "sltSex", "女" }, { "txtIDNum", "110101199001011234" },
                { "sltAcademic", "大学" }, { "txtBirthDate", "1990-01-01" }, { "txtNativePlace", "北京" }, { "txtTelNumber", "010-1234" },
                { "txtCellPhoneNum", "13800000000" }, { "txtWorkDate", "2015-07-01" }, { "sltStaffStatus", "在职" }, { "txtLicensesNum", "L123" },
                { "txtGetLicensesNum", "2010-05-05" }, { "txtMotorCycleType", "C1" }, { "sltDriveTimes", "5年以上" }, { "txtAddress", "北京市" },
                { "txtRemarks", "" }, { "btnSubmit", button } };
        }

        /// <summary>
        /// Builds the use-application form with only ids in the applicant and driver boxes, leaving
        /// the names empty. The second applicant and second driver fields are blank unless the
        /// caller sets them.
        /// </summary>
        static Dictionary<string, string> UseForm(string plate, string destination, int user, int driver, string button)
        {
            return new Dictionary<string, string> {
                { "txtVehicleLicenses", plate }, { "txtDestination", destination }, { "txtBeginDate", "2026-03-01" }, { "txtEndDate", "2026-03-02" },
                { "sltDriveType", "公用" }, { "txtUserName", "" }, { "txtUserID", user.ToString() }, { "txtUserName2nd", "" }, { "txtUserID2nd", "" },
                { "txtDriverName", "" }, { "txtDriverID", driver.ToString() }, { "txtDriver2Name", "" }, { "txtDriverID2", "" },
                { "txtReason", "开会" }, { "txtKMNumber", "300" }, { "txtExpenseCosts", "450" }, { "txtRemarks", "" }, { "btnSubmit", button } };
        }

        [Fact]
        public void VehicleListShowsDecodedRowsAndDeletesTheTickedOne()
        {
            string plate = Db.Unique("京B");
            // Type 6 is expected to be shown as 报废车辆, and driver 1 as 管理员, in the list row.
            int id = NewVehicle(plate, 6);
            Site s = Site.LoggedIn();
            s.Get("/vehicle/ManVehicleInfo.aspx");
            Assert.Contains("ViewVehicleDetailInfo.aspx?id=" + id + "\">" + plate + "</a>", s.Html);
            Assert.Contains("<td>报废车辆</td><td>5</td><td>管理员</td><td>2024-05-02</td>", s.Html);
            // Posting delete with no box ticked must report zero deletions and remove nothing.
            s.Post(new Dictionary<string, string> { { "DelSelectedItem", "删除所选" } });
            Assert.Contains("成功删除0条信息", s.Html);
            // The list is fetched again so that the next post carries the page state of a freshly
            // rendered list.
            s.Get("/vehicle/ManVehicleInfo.aspx");
            // The newly added vehicle is expected to be the row whose checkbox is named
            // ctl02$CheckDocs. The count query afterwards confirms that exactly that row was
            // removed.
            s.Post(new Dictionary<string, string> { { "ctl02$CheckDocs", "on" }, { "DelSelectedItem", "删除所选" } });
            Assert.Contains("成功删除1条信息", s.Html);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaVehicles WHERE PKID=" + id)));
        }

        [Fact]
        public void VehicleDetailShowsOneVehicleAndABadIdIsReported()
        {
            string plate = Db.Unique("京C");
            // Type 1 is expected to be decoded as 轿车, and department 1 as 办公室, on the detail page.
            int id = NewVehicle(plate, 1);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Vehicles/ViewVehicleDetailInfo.aspx?id=" + id);
            Assert.Contains("<td>车牌号</td><td>" + plate + "</td>", s.Html);
            Assert.Contains("<td>类型</td><td>轿车</td>", s.Html);
            Assert.Contains("<td>出厂日期</td><td>2024-03-01</td>", s.Html);
            Assert.Contains("<td>驾驶员</td><td>管理员</td>", s.Html);
            Assert.Contains("<td>所属部门</td><td>办公室</td>", s.Html);
            // A non-numeric id is not rejected quietly; the page shows its error text instead of a
            // vehicle.
            s.Get("/SubModule/Vehicles/ViewVehicleDetailInfo.aspx?id=abc");
            Assert.Contains("an   error   occurer:", s.Html);
        }

        [Fact]
        public void InsuranceListShowsHolderNameAndDeletesTheTickedPolicy()
        {
            string plate = Db.Unique("京D");
            int holder = Db.NewUser("钱投保");
            // The policy is added through the Insurance class rather than the form. The list is
            // then expected to show the holder's user name in place of the stored id.
            Insurance isr = new Insurance { VehicleLicenses = plate, InsuranceCompany = "人保", PolicyNumber = "P9", BeginDate = DateTime.Today,
                ExpireDate = DateTime.Today.AddYears(1), InsureMoney = "800", PolicyHolder = holder, Remarks = "" };
            Assert.True(isr.AddNewVehicleInsurance());
            Site s = Site.LoggedIn();
            s.Get("/vehicle/ManInsuranceRecords.aspx");
            Assert.Contains(">" + plate + "</a></td><td>人保</td><td>P9</td><td>" + DateTime.Today.ToString("yyyy-MM-dd") + "</td>", s.Html);
            Assert.Contains("<td>800</td><td>" + Db.UserName(holder) + "</td>", s.Html);
            // Ticks the first row's checkbox, which is this policy, and checks the table no longer
            // holds any policy for the plate.
            s.Post(new Dictionary<string, string> { { "ctl02$CheckRecords", "on" }, { "DelSelectedItem", "删除所选" } });
            Assert.Contains("成功删除1条信息", s.Html);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM oaVehicleInsurance WHERE VehicleLicenses='" + plate + "'")));
        }

        [Fact]
        public void InsuranceIsAddedThenEditedThroughTheForm()
        {
            string plate = Db.Unique("京E");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Vehicles/AddInsuranceRecords.aspx");
            var form = InsuranceForm(plate, "平安保险", "1");
            form["btnSubmit"] = "保存";
            s.Post(form);
            Assert.Contains("alert('新加操作成功');window.location.href='/vehicle/ManInsuranceRecords.aspx'", s.Html);
            // Matches on the decoded type, remind flag and holder id, so the assertion fails if
            // the form's text values were stored unconverted.
            object id = Db.Scalar("SELECT PKID FROM oaVehicleInsurance WHERE VehicleLicenses='" + plate + "' AND InsuranceType=1 AND ExpireRemind=1 AND PolicyHolder=1");
            Assert.NotNull(id);

            s.Get("/SubModule/Vehicles/AddInsuranceRecords.aspx?action=modi&id=" + id);
            Assert.Contains("value=\"平安保险\"", s.Html);
            Assert.Contains("value=\"2026-12-31\"", s.Html);
            Assert.Contains("<option selected=\"selected\" value=\"交强险\">", s.Html);
            // Holder 1 must come back as the user name administrator in the holder-name box of the
            // edit form.
            Assert.Contains("value=\"administrator\" name=\"txtPolicyHolder\"", s.Html);
            // A second policy is added and opened for editing in a separate session. The update
            // posted next from s must still land on the first policy, id, and not on whichever
            // record was opened last.
            Insurance other = new Insurance { VehicleLicenses = plate + "乙", BeginDate = DateTime.Today, ExpireDate = DateTime.Today, PolicyHolder = 1 };
            Assert.True(other.AddNewVehicleInsurance());
            Site.LoggedIn().Get("/SubModule/Vehicles/AddInsuranceRecords.aspx?action=modi&id=" + Db.Scalar("SELECT PKID FROM oaVehicleInsurance WHERE VehicleLicenses='" + plate + "乙'"));
            form = InsuranceForm(plate, "太平洋保险", "1");
            form["sltInsuranceType"] = "承运人责任险";
            form["btnSubmit"] = "修改";
            s.Post(form);
            Assert.Contains("alert('更新资料成功')", s.Html);
            Assert.Equal("太平洋保险", Db.Scalar("SELECT InsuranceCompany FROM oaVehicleInsurance WHERE PKID=" + id));
            // 承运人责任险 is expected to be stored as type 2.
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT InsuranceType FROM oaVehicleInsurance WHERE PKID=" + id)));

            // an id that names no policy leaves the form empty
            s.Get("/SubModule/Vehicles/AddInsuranceRecords.aspx?action=modi&id=999999");
            Assert.Contains("name=\"txtInsuranceCompany\" id=\"txtInsuranceCompany\" />", s.Html);
        }

        [Fact]
        public void DriverIsAddedThenEditedThroughTheForm()
        {
            int user = Db.NewUser("孙司机");
            string workNum = Db.Unique("D");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Vehicles/AddDriverInfo.aspx");
            s.Post(DriverForm(user.ToString(), workNum, "保存"));
            Assert.Contains("alert('新加操作成功')", s.Html);
            // The query checks the converted codes together with the work number, so a row is
            // found only if every selection was mapped as expected.
            object id = Db.Scalar("SELECT DriverID FROM oaVehicleDrivers WHERE WorkNum='" + workNum + "' AND UserID=" + user + " AND Sex=1 AND Academic=2 AND DriveTimes=3 AND DepartCode=1");
            Assert.NotNull(id);

            s.Get("/SubModule/Vehicles/AddDriverInfo.aspx?action=modi&id=" + id);
            Assert.Contains("value=\"" + Db.UserName(user) + "\" name=\"txtUserName\"", s.Html);
            Assert.Contains("value=\"2010-05-05\"", s.Html);
            Assert.Contains("<option selected=\"selected\" value=\"大学\">", s.Html);
            // Session b adds a second driver for the same user and opens it for editing. Session
            // s's later update must still change the driver that s opened, not the one b opened.
            Site b = Site.LoggedIn();
            b.Get("/SubModule/Vehicles/AddDriverInfo.aspx");
            b.Post(DriverForm(user.ToString(), workNum + "乙", "保存"));
            b.Get("/SubModule/Vehicles/AddDriverInfo.aspx?action=modi&id=" + Db.Scalar("SELECT DriverID FROM oaVehicleDrivers WHERE WorkNum='" + workNum + "乙'"));
            var form = DriverForm(user.ToString(), workNum, "修改");
            form["sltStaffStatus"] = "离职";
            form["txtLicensesNum"] = "L999";
            s.Post(form);
            Assert.Contains("alert('资料更新成功')", s.Html);
            Assert.Equal("L999", Db.Scalar("SELECT LicensesNum FROM oaVehicleDrivers WHERE DriverID=" + id));
            // 离职 is expected to be stored as StaffStatus 1.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT StaffStatus FROM oaVehicleDrivers WHERE DriverID=" + id)));
        }

        [Fact]
        public void DriverThatCannotBeStoredIsReportedAsFailed()
        {
            string workNum = Db.Unique("D");
            var form = DriverForm("1", workNum, "保存");
            form["txtBirthDate"] = "1800-01-01"; // before smalldatetime's range
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Vehicles/AddDriverInfo.aspx");
            s.Post(form);
            // The failed insert must be reported as a failed add, and no row may be left behind
            // for the work number.
            Assert.Contains("alert('新加操作失败')", s.Html);
            Assert.Null(Db.Scalar("SELECT DriverID FROM oaVehicleDrivers WHERE WorkNum='" + workNum + "'"));
        }

        [Fact]
        public void UseApplicationIsAddedThenEditedWithApplicantAndDriverInTheirBoxes()
        {
            int applicant = Db.NewUser("周申请");
            int driver = Db.NewUser("吴司机");
            int backup = Db.NewUser("冯司机");
            string plate = Db.Unique("京F");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx");
            var add = UseForm(plate, "天津", applicant, driver, "保存");
            // Only the add sets a second driver, so the edit below can check that this value
            // survives.
            add["txtDriverID2"] = backup.ToString();
            s.Post(add);
            Assert.Contains("alert('新加操作成功')", s.Html);
            // On add the applicant and driver ids go to their own columns. 公用 is stored as
            // DriveType 1, the department code is 0, and the empty second applicant is stored as
            // 0.
            object id = Db.Scalar("SELECT PKID FROM oaVehicleUseRecord WHERE VehicleLicenses='" + plate + "' AND DriveType=1 AND UseDeptCode=0 AND UserID="
                + applicant + " AND DriverID=" + driver + " AND UserID2nd=0");
            Assert.NotNull(id);

            s.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx?action=modi&id=" + id);
            Assert.Contains("value=\"周申请\" name=\"txtUserName\"", s.Html);
            Assert.Contains("value=\"吴司机\" name=\"txtDriverName\"", s.Html);
            Assert.Contains("value=\"2026-03-02\"", s.Html);
            // As in the other edit tests, another session opens a different use record before s
            // posts its update.
            Site b = Site.LoggedIn();
            b.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx");
            b.Post(UseForm(plate + "乙", "保定", applicant, driver, "保存"));
            b.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx?action=modi&id=" + Db.Scalar("SELECT PKID FROM oaVehicleUseRecord WHERE VehicleLicenses='" + plate + "乙'"));
            int driver2 = Db.NewUser("郑司机");
            var form = UseForm(plate, "上海", applicant, driver2, "修改");
            form["sltDriveType"] = "私用";
            form.Remove("txtDriverID2"); // the second driver is left as the page shows it
            s.Post(form);
            Assert.Contains("alert('资料更新成功')", s.Html);
            Assert.Equal("上海", Db.Scalar("SELECT Destination FROM oaVehicleUseRecord WHERE PKID=" + id));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT DriveType FROM oaVehicleUseRecord WHERE PKID=" + id)));
            // After the edit the department code is 1, where the add had stored 0.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT UseDeptCode FROM oaVehicleUseRecord WHERE PKID=" + id)));
            // The second driver keeps the backup id although the post left that field out.
            Assert.Equal(backup, Convert.ToInt32(Db.Scalar("SELECT DriverID2nd FROM oaVehicleUseRecord WHERE PKID=" + id)));
            // The new driver's id is expected to be shown as that user's name in the driver box
            // when the record is reloaded.
            Assert.Contains("value=\"郑司机\" name=\"txtDriverName\"", s.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx?action=modi&id=" + id));

            // The modify action with no id is answered with an alert instead of an empty form.
            s.Get("/SubModule/Vehicles/AddVehicleUseRecords.aspx?action=modi");
            Assert.Contains("alert('错误的传入参数')", s.Html);
        }

        [Fact]
        public void LoadingAUseApplicationOrADriverAndAddingADriverGiveTheirConnectionsBack()
        {
            DateTime day = new DateTime(2026, 5, 1);
            UseRecord urc = new UseRecord { VehicleLicenses = Db.Unique("京H"), BeginDate = day, EndDate = day };
            Assert.True(urc.AddNewVehicleUseRecord());
            int id = Convert.ToInt32(Db.Scalar("SELECT PKID FROM oaVehicleUseRecord WHERE VehicleLicenses='" + urc.VehicleLicenses + "'"));
            Driver dvr = new Driver { WorkNum = Db.Unique("D"), BirthDate = day, WorkDate = day, GetLicensesNum = day };
            int driver = dvr.AddNewDriver();
            // Counts active TCP connections whose remote port is the database port, read from
            // OA_TDS_PORT with 14330 as the default.
            Func<int> open = () => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Count(c => c.RemoteEndPoint.Port.ToString() == (Environment.GetEnvironmentVariable("OA_TDS_PORT") ?? "14330"));
            int before = open();
            // Ten rounds each load a use record, load a driver and add a driver. AddNewDriver is
            // expected to return -1 on failure, so every round must succeed.
            for (int i = 0; i < 10; i++)
                Assert.True(urc.GetUseRecordByUrcID(id) && dvr.GetVehicleDriverByDrvID(driver) && dvr.AddNewDriver() != -1);
            // Fewer than ten new connections may stay open after thirty database calls. For
            // example, with 4 connections before, at most 13 may remain. The message shows the
            // count before and after.
            Assert.True(open() < before + 10, before + " -> " + open());
        }

        [Fact]
        public void UseApplicationDetailDecodesTypeDepartmentAndApplicant()
        {
            int applicant = Db.NewUser("郑申请");
            // DriveType 2 is expected to be shown as 私用. The applicant's department is expected to
            // be shown as 办公室.
            UseRecord urc = new UseRecord { VehicleLicenses = "京G1", Destination = "保定", BeginDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 3),
                DriveType = 2, UserID = applicant, DriverID = 1, Reason = "调研", KMNumber = "150", ExpenseCosts = "90", Remarks = "" };
            Assert.True(urc.AddNewVehicleUseRecord());
            // MAX(PKID) picks the newest application by this freshly created applicant.
            object id = Db.Scalar("SELECT MAX(PKID) FROM oaVehicleUseRecord WHERE UserID=" + applicant);
            Site s = Site.LoggedIn();
            s.Get("/vehicle/ViewVehicleUseRecordDetail.aspx?id=" + id);
            Assert.Contains("<td>目的地</td><td>保定</td>", s.Html);
            Assert.Contains("<td>出发时间</td><td>2026-04-01</td>", s.Html);
            Assert.Contains("<td>用车类型</td><td>私用</td>", s.Html);
            Assert.Contains("<td>用车部门</td><td>办公室</td>", s.Html);
            Assert.Contains("<td>申请人</td><td>郑申请</td>", s.Html);
            // Requesting the detail page with no id at all shows the error text.
            s.Get("/vehicle/ViewVehicleUseRecordDetail.aspx");
            Assert.Contains("an   error   occurer:", s.Html);
        }
    }
}
