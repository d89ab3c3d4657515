/*
 * Exercises the vehicle pages over HTTP as the logged-in administrator. Each test adds a record
 * through its form, finds it in the database by a unique value, then lists, edits, views and
 * deletes it, checking the alert scripts and table cells the pages return. Helpers create common
 * parents (a vehicle through its form, a policy by direct SQL), tick a grid row for 删除选中, and
 * upload a photo through a page's upload frame. Several posts come only after Meanwhile has made a
 * second session open the same kind of page for another record, and the replies must still name
 * the first session's record. Deletes are checked by counting rows, including the children of a
 * deleted vehicle or driver.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using static ZenviVia.Tests.Site;

namespace ZenviVia.Tests
{
    // Part H through HTTP: vehicles, drivers, penalty points, insurance, claims and repairs (vehiclemanagement/).
    public class VehicleTests
    {
        /// <summary>
        /// Folder prefix for every page path; the helpers and tests append the page name, or a
        /// subfolder and page, to it.
        /// </summary>
        const string V = "/vehiclemanagement/";

        /// <summary>
        /// Reads one number, such as a new row's PKID or a COUNT(*), through Db.Scalar.
        /// </summary>
        static int Int(string sql) { return Convert.ToInt32(Db.Scalar(sql)); }

        /// <summary>
        /// Passes a whole SQL statement to DataAccess.UpdateRow, for setup rows the test writes
        /// without going through a form.
        /// </summary>
        static void Run(string sql) { new DataAccess().UpdateRow(sql); }

        /// <summary>Another user opens a page (of another record) while the test's user is at work on the same kind of page.</summary>
        static void Meanwhile(string page) { Site.LoggedIn().Get(V + page); }

        /// <summary>Ticks the grid row that shows the text, as a user would before clicking 删除选中.</summary>
        static Dictionary<string, string> Tick(Site s, string text)
        {
            // Finds an input whose name ends in $CheckIDS and is followed by the text before any
            // </tr>, so the box and the text sit in the same grid row; Singleline lets the match
            // cross line breaks. For example, a row holding name="a$b$CheckIDS" and then the plate
            // yields a$b$CheckIDS.
            Match m = Regex.Match(s.Html, "name=\"([^\"]*\\$CheckIDS)\"(?:(?!</tr>).)*" + Regex.Escape(text), RegexOptions.Singleline);
            Assert.True(m.Success, text + " not in the grid");
            // The box posts "on", as a ticked checkbox does, and DelSelectedItem is resolved by
            // Site to the delete button's full name so its click runs.
            return F(m.Groups[1].Value, "on", "DelSelectedItem", "删除选中");
        }

        /// <summary>
        /// Adds a vehicle through the add form with every numeric field valid, then returns its
        /// PKID found by plate.
        /// </summary>
        static int NewVehicle(Site s, string plate)
        {
            s.Get(V + "AddVehicleProfile.aspx");
            // The inspection date lies three days ahead, which makes the list show a day count
            // with the inspection-due icon.
            s.Post(F("_LicensePlateNumber", plate, "_VehicleType", "2", "_VehicleRegisterCost", "120", "_VehicleModel", "金杯", "_OwnUserName", "张师傅",
                "_UserNature", "1", "_InspectionRecordDate", DateTime.Now.AddDays(3).ToString("yyyy-MM-dd"), "_SeatNumber", "7", "_Submit", "保存"));
            Assert.Contains("alert('车辆资料添加成功！')", s.Html);
            return Int("SELECT PKID FROM oaVehicleProfile1 WHERE LicensePlateNumber='" + plate + "'");
        }

        /// <summary>
        /// Inserts a policy with no expiry alert, linked to the vehicle by both plate and id;
        /// callers pass 0 and an empty plate for a policy with no vehicle. Returns the PKID found
        /// by the unique policy number.
        /// </summary>
        static int NewPolicy(int vehicle, string plate, string number)
        {
            Run("INSERT INTO oaVehicleInsurance1 (LicensePlateNumber, LicensePlateNumberID, PolicyNumber, InsuranceType1, ExpireDate, IsExpireAlert) VALUES ('"
                + plate + "'," + vehicle + ",'" + number + "','第三者责任险','2030-01-01',0)");
            return Int("SELECT PKID FROM oaVehicleInsurance1 WHERE PolicyNumber='" + number + "'");
        }

        /// <summary>Uploads a photo in the page's upload frame: the id that the frame's script writes into the form's field.</summary>
        static string Photo(Site s, string page)
        {
            // The iframe src is HTML-decoded because its query parameters are separated by &amp;
            // in the markup.
            s.Get(page);
            string frame = System.Web.HttpUtility.HtmlDecode(Regex.Match(s.Html, "<iframe src=\"([^\"]*Upload\\.aspx[^\"]*)\"").Groups[1].Value);
            // The frame's id parameter names the form field that will receive the attachment id,
            // and nm names a second field; both must exist on the page.
            string field = Regex.Match(frame, "[?&]id=([^&]*)").Groups[1].Value;
            Assert.Contains("name=\"" + field + "\"", s.Html);
            Assert.Contains("name=\"" + Regex.Match(frame, "[?&]nm=([^&]*)").Groups[1].Value + "\"", s.Html);
            // Opens the frame page itself, relative to the vehicle folder, so that PostFile posts
            // the frame's own form and hidden fields.
            s.Get(V + frame);
            // Addon1 is the file box, resolved to its full posted name, and car.jpg is the file
            // name the view pages later show in the upload path.
            s.PostFile(F("Submit", "上传"), "Addon1", "car.jpg", new byte[] { 0xFF, 0xD8, 0xFF });
            // An empty field name in the reply script would mean the frame lost its id parameter
            // on the way.
            Assert.DoesNotContain("aspnetForm[''].", s.Html);
            // Takes the attachment id from the script that sets the opener's field; for example,
            // aspnetForm['x'].value='17' gives 17.
            string id = Regex.Match(s.Html, "aspnetForm\\['" + Regex.Escape(field) + "'\\]\\.value='(\\d+)'").Groups[1].Value;
            // Reloads the page so that the caller's next Post uses that page's form rather than
            // the upload frame's.
            s.Get(page);
            return id;
        }

        [Fact]
        public void VehicleIsAddedListedEditedAndViewed()
        {
            Site s = Site.LoggedIn();
            // The main frame's menu must link to the vehicle list.
            Assert.Contains("fGotoifm('/vehiclemanagement/ManageVehicleProfile.aspx')", s.Get("/Main_Default.aspx"));
            string plate = Db.Unique("京A");
            s.Get(V + "AddVehicleProfile.aspx");
            // An empty registration cost is refused with the numbers alert, and the count below
            // shows that no row was saved.
            s.Post(F("_LicensePlateNumber", plate, "_VehicleRegisterCost", "", "_Submit", "保存"));
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleProfile1 WHERE LicensePlateNumber='" + plate + "'"));
            int id = NewVehicle(s, plate);

            s.Get(V + "ManageVehicleProfile.aspx");
            // Type 2 lists as 小型客车 and the state column as 未使用; the day count may be negative,
            // hence [-0-9]+.
            Assert.Matches(plate + "</a></td><td>小型客车</td><td>金杯</td><td>张师傅</td><td>7</td><td>未使用</td><td>[-0-9]+ <img alt='车辆年审已到期'", s.Html);

            s.Get(V + "AddVehicleProfile.aspx?action=modi&id=" + id);
            Assert.Contains("修改车辆信息", s.Html);
            Assert.Contains("value=\"" + plate + "\"", s.Html);
            // The same field set is posted twice, the second time with the uploaded photo's id
            // added as _ImageUrl.
            var edit = F("_LicensePlateNumber", plate, "_VehicleType", "3", "_VehicleRegisterCost", "99", "_VehicleModel", "海狮", "_OwnUserName", "张师傅",
                "_UserNature", "2", "_InspectionRecordDate", "2030-06-01", "_Modify", "修改");
            s.Post(edit);
            Assert.Contains("alert('车辆信息修改成功！')", s.Html);
            Assert.Equal("海狮", Db.Scalar("SELECT VehicleModel FROM oaVehicleProfile1 WHERE PKID=" + id));

            // the photo is an attachment (oaAddons) shown through GetImageUrl; without one the placeholder shows
            string view = V + "ViewVehicleProfile.aspx?id=" + id + "&pn=" + Uri.EscapeDataString(plate);
            // Type 3 and nature 2 show as 中型客车 and 非营运, and the view falls back to the default
            // picture until a photo is attached.
            s.Get(view);
            Assert.Contains("<td>中型客车</td>", s.Html);
            Assert.Contains("<td>非营运</td>", s.Html);
            Assert.Contains("<td>2030-06-01</td>", s.Html);
            Assert.Contains("../images/vehicle_default.jpg", s.Html);
            // Photo leaves s on the edit page, so this post goes to that page with the photo id
            // included.
            edit["_ImageUrl"] = Photo(s, V + "AddVehicleProfile.aspx?action=modi&id=" + id);
            s.Post(edit);
            // The saved photo is served from ../Upload/ under a numeric path ending in the
            // uploaded file name.
            Assert.Matches("src='\\.\\./Upload/[0-9/]+_car\\.jpg'", s.Get(view));
            // Without an id, the view shows the not-found message.
            Assert.Contains("没有找到该车辆", s.Get(V + "ViewVehicleProfile.aspx"));
        }

        [Fact]
        public void DeletingAVehicleWithTwoPoliciesRemovesItsPoliciesClaimsAndRepairs()
        {
            Site s = Site.LoggedIn();
            string plate = Db.Unique("沪B");
            int id = NewVehicle(s, plate);
            // Two policies, with a claim on the second only, make the counts below cover the
            // claims of both policies.
            int p1 = NewPolicy(id, plate, Db.Unique("P")), p2 = NewPolicy(id, plate, Db.Unique("P"));
            Run("INSERT INTO oaVehicleAccidentReport1 (AccidentDate, Remarks, VehicleInsuranceID) VALUES ('2026-01-01','',"+ p2 + ")");
            Run("INSERT INTO oaVehicleMaintenance1 (LicensePlateNumber, LicensePlateNumberID) VALUES ('" + plate + "'," + id + ")");
            s.Get(V + "ManageVehicleProfile.aspx");
            // Tick finds the plate's row in the list just loaded and posts the delete from it.
            s.Post(Tick(s, plate));
            Assert.Contains("alert('车辆资料成功删除1条！')", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleProfile1 WHERE PKID=" + id));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleInsurance1 WHERE LicensePlateNumberID=" + id));
            // Counts use the old ids: deleting the vehicle must also remove the accident reports
            // of both policies and the repairs tied to the vehicle.
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleAccidentReport1 WHERE VehicleInsuranceID IN (" + p1 + "," + p2 + ")"));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleMaintenance1 WHERE LicensePlateNumberID=" + id));
        }

        [Fact]
        public void PoliciesDeletedFromTheVehicleViewReturnToThatVehicle()
        {
            Site s = Site.LoggedIn();
            string plate = Db.Unique("粤C");
            int id = NewVehicle(s, plate);
            string number = Db.Unique("P");
            int p = NewPolicy(id, plate, number);
            s.Get(V + "ViewVehicleProfile.aspx?id=" + id + "&pn=" + Uri.EscapeDataString(plate));
            Assert.Contains("<td>第三者责任险</td>", s.Html);
            // Another session opens a second vehicle's view in between, yet the delete's redirect
            // must still carry this vehicle's id and plate.
            Meanwhile("ViewVehicleProfile.aspx?id=" + NewVehicle(Site.LoggedIn(), plate + "乙") + "&pn=" + Uri.EscapeDataString(plate + "乙"));
            s.Post(Tick(s, number));
            // The expected plate is encoded with HttpUtility.UrlEncode, while the GET above used
            // Uri.EscapeDataString.
            Assert.Contains("alert('投保信息成功删除1条！');window.location.href='ViewVehicleProfile.aspx?id=" + id + "&pn=" + System.Web.HttpUtility.UrlEncode(plate) + "'", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleInsurance1 WHERE PKID=" + p));
        }

        [Fact]
        public void DriverIsAddedListedEditedViewedAndDeletedWithItsPenalties()
        {
            Site s = Site.LoggedIn();
            string name = Db.Unique("司机");
            s.Get(V + "AddVehicleDriverProfile.aspx");
            // The survey date lies two days ahead, so the list shows the survey-due icon.
            s.Post(F("_UserName", name, "_LicenseID", "110101199001011234", "_Sex", "1", "_AllowVehicleModel2", "B1", "_AptitudeLevel", "2",
                "_SurveyDate", DateTime.Now.AddDays(2).ToString("yyyy-MM-dd"), "_GuarantorName", "赵担保", "_GuarantorSex", "0", "_Submit", "保存"));
            Assert.Contains("alert('驾驶员资料添加成功！')", s.Html);
            int id = Int("SELECT PKID FROM oaVehicleDriver1 WHERE Name='" + name + "'");

            s.Get(V + "ManageVehicleDriverProfile.aspx");
            // The lazy .*? skips the columns between the licence class and the icon.
            Assert.Matches(name + "</a></td><td>110101199001011234</td><td>B1</td>.*?<img alt='审验日期已到期'", s.Html);

            s.Get(V + "AddVehicleDriverProfile.aspx?action=modi&id=" + id);
            Assert.Contains("value=\"" + name + "\"", s.Html);
            // An impossible birth date is refused with the same alert as a non-numeric field.
            s.Post(F("_UserName", name, "_BirthDate", "1990-13-45", "_Modify", "修改"));
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            // The photo is uploaded before the successful edit, and its id is posted as _ImageUrl
            // in that edit.
            string photo = Photo(s, V + "AddVehicleDriverProfile.aspx?action=modi&id=" + id);
            string name2 = Db.Unique("司机");
            // A second driver is inserted only so that the other session can open its edit page
            // before this post.
            Run("INSERT INTO oaVehicleDriver1 (Name, SurveyDate) VALUES ('" + name2 + "','2030-01-01')");
            Meanwhile("AddVehicleDriverProfile.aspx?action=modi&id=" + Int("SELECT PKID FROM oaVehicleDriver1 WHERE Name='" + name2 + "'"));
            s.Post(F("_UserName", name, "_BirthDate", "1990-01-01", "_LicenseID", "L2", "_ImageUrl", photo, "_Modify", "修改"));
            Assert.Contains("alert('驾驶员资料修改成功！')", s.Html);

            s.Get(V + "ViewVehicleDriverProfile.aspx?id=" + id);
            Assert.Contains("<td>" + name + "</td>", s.Html);
            Assert.Contains("<td>L2</td>", s.Html);
            // Sex 1 and guarantor sex 0 come out as 男 and 女, and aptitude level 2 as 中级.
            Assert.Contains("<td>男</td>", s.Html);
            Assert.Contains("赵担保 女", s.Html);
            Assert.Contains(" 中级 ", s.Html);
            Assert.Matches("src='\\.\\./Upload/[0-9/]+_car\\.jpg'", s.Html);

            // A penalty row for this driver checks that deleting the driver also removes its
            // penalties.
            Run("INSERT INTO oaVehicleDeductionReport1 (Reason, DriverID) VALUES ('超速'," + id + ")");
            s.Get(V + "ManageVehicleDriverProfile.aspx");
            s.Post(Tick(s, name));
            Assert.Contains("alert('驾驶员资料成功删除1条！')", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleDriver1 WHERE PKID=" + id));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleDeductionReport1 WHERE DriverID=" + id));
        }

        [Fact]
        public void PenaltyIsAddedEditedViewedAndDeletedOnTheDriverPage()
        {
            Site s = Site.LoggedIn();
            string name = Db.Unique("司机");
            // Drivers are inserted by SQL here, so only the penalty goes through its form.
            Run("INSERT INTO oaVehicleDriver1 (Name, SurveyDate) VALUES ('" + name + "','2030-01-01')");
            int driver = Int("SELECT PKID FROM oaVehicleDriver1 WHERE Name='" + name + "'");
            string reason = Db.Unique("闯红灯");
            string name2 = Db.Unique("司机");
            Run("INSERT INTO oaVehicleDriver1 (Name, SurveyDate) VALUES ('" + name2 + "','2030-01-01')");
            int other = Int("SELECT PKID FROM oaVehicleDriver1 WHERE Name='" + name2 + "'");
            // The other driver gets its own penalty so that Meanwhile can open that penalty's edit
            // page.
            Run("INSERT INTO oaVehicleDeductionReport1 (Reason, DriverID) VALUES ('超速'," + other + ")");
            string otherEdit = "deductionreport/AddDeductionReport.aspx?vehicledriverprofileid=" + other + "&action=modi&id=" + Int("SELECT PKID FROM oaVehicleDeductionReport1 WHERE DriverID=" + other);
            s.Get(V + "deductionreport/AddDeductionReport.aspx?vehicledriverprofileid=" + driver);
            // Points given as text are refused with the numbers alert.
            s.Post(F("_Reason", reason, "_Place", "二环", "_OccurDate", "2026-02-02", "_TakePoints", "六", "_Submit", "保存"));
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            Meanwhile(otherEdit);
            s.Post(F("_Reason", reason, "_Place", "二环", "_OccurDate", "2026-02-02", "_TakePoints", "6", "_Submit", "保存"));
            // After the add, the page sends the browser to the posted driver's page, not to the
            // driver the other session opened.
            Assert.Contains("window.location.href='../ViewVehicleDriverProfile.aspx?id=" + driver + "'", s.Html);
            int id = Int("SELECT PKID FROM oaVehicleDeductionReport1 WHERE Reason='" + reason + "' AND DriverID=" + driver);

            s.Get(V + "deductionreport/AddDeductionReport.aspx?vehicledriverprofileid=" + driver + "&id=" + id + "&action=modi");
            Assert.Contains("value=\"二环\"", s.Html);
            Meanwhile(otherEdit);
            // Points accept a decimal value, which the pages show back as 3.5.
            s.Post(F("_Reason", reason, "_Place", "三环", "_OccurDate", "2026-02-03", "_TakePoints", "3.5", "_Modify", "修改"));
            Assert.Contains("alert('扣分记录修改成功！')", s.Html);

            s.Get(V + "deductionreport/ViewDeductionReport.aspx?id=" + id + "&vehicledriverprofileid=" + driver);
            Assert.Contains("<td>三环</td>", s.Html);
            Assert.Contains("<td>2026-02-03</td>", s.Html);
            Assert.Contains("<td>3.5</td>", s.Html);
            Assert.Contains("../ViewVehicleDriverProfile.aspx?id=" + driver, s.Html);

            s.Get(V + "ViewVehicleDriverProfile.aspx?id=" + driver);
            // The driver page lists the edited penalty as place, date and points cells in that
            // order.
            Assert.Contains("<td>三环</td><td>2026-02-03</td><td>3.5</td>", s.Html);
            Meanwhile("ViewVehicleDriverProfile.aspx?id=" + other);
            // The delete is posted from the driver page and must return to that same driver.
            s.Post(Tick(s, reason));
            Assert.Contains("alert('扣分记录成功删除1条！');window.location.href='ViewVehicleDriverProfile.aspx?id=" + driver + "'", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleDeductionReport1 WHERE PKID=" + id));
        }

        [Fact]
        public void PolicyIsAddedListedEditedViewedAndDeleted()
        {
            Site s = Site.LoggedIn();
            string plate = Db.Unique("京D"), number = Db.Unique("PD");
            int vehicle = NewVehicle(s, plate);
            s.Get(V + "AddVehicleInsurance.aspx");
            // The vehicle dropdown shows each plate as text with its PKID as the value, so
            // _LicensePlateNumber posts the PKID.
            Assert.Contains("<option value=\"" + vehicle + "\">" + plate + "</option>", s.Html);
            var fields = F("_LicensePlateNumber", vehicle.ToString(), "_VehicleModel", "金杯", "_InsuranceType2", "第三者责任险", "_InsuranceCompany", "人保",
                "_PolicyNumber", number, "_InsuranceDate", "2026-01-01", "_ExpireDate", DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"), "_InsuredAmount", "五万",
                "_PolicyHolderName", "李会计", "_IsExpireAlert", "on", "_Submit", "保存");
            // The first post has a text insured amount and must fail; the same dictionary is then
            // corrected and posted again to the page the failed post returned.
            s.Post(fields);
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            fields["_InsuredAmount"] = "50000";
            s.Post(fields);
            Assert.Contains("alert('投保资料添加成功！')", s.Html);
            // The saved row must carry both the plate and the vehicle id chosen in the dropdown.
            int id = Int("SELECT PKID FROM oaVehicleInsurance1 WHERE PolicyNumber='" + number + "' AND LicensePlateNumber='" + plate + "' AND LicensePlateNumberID=" + vehicle);

            s.Get(V + "ManageVehicleInsurance.aspx");
            // An expiry five days ahead gives a day count with the expiry icon in the list.
            Assert.Matches(number + "</a></td><td>第三者责任险</td><td>人保</td><td>李会计</td><td>2026-01-01</td><td>[-0-9]+ <img alt='投保已到期'", s.Html);

            s.Get(V + "AddVehicleInsurance.aspx?action=modi&id=" + id);
            Assert.Contains("selected=\"selected\" value=\"" + vehicle + "\"", s.Html);
            // The other session opens a policy with no vehicle, made by NewPolicy with id 0.
            Meanwhile("AddVehicleInsurance.aspx?action=modi&id=" + NewPolicy(0, "", Db.Unique("P")));
            // Removing _Submit and adding _Modify makes the post click the edit button instead of
            // the add button.
            fields.Remove("_Submit");
            fields["_InsuranceCompany"] = "平安";
            fields["_InsuranceType2"] = "车辆损失险";
            fields["_Modify"] = "修改";
            s.Post(fields);
            Assert.Contains("alert('投保资料修改成功！')", s.Html);

            s.Get(V + "ViewVehicleInsurance.aspx?id=" + id);
            Assert.Contains("<td>平安</td>", s.Html);
            Assert.Contains("<td>50000</td>", s.Html);
            Assert.Contains("<td>李会计</td>", s.Html);
            // IsExpireAlert posted as on shows as 是.
            Assert.Contains("<td>是</td>", s.Html);
            // The vehicle's own view must list the policy with its new insurance type.
            Assert.Contains(number + "</a></td><td>车辆损失险</td>", s.Get(V + "ViewVehicleProfile.aspx?id=" + vehicle + "&pn=" + Uri.EscapeDataString(plate)));

            s.Get(V + "ManageVehicleInsurance.aspx");
            s.Post(Tick(s, number));
            Assert.Contains("alert('投保资料成功删除1条！');window.location.href='ManageVehicleInsurance.aspx'", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleInsurance1 WHERE PKID=" + id));
        }

        [Fact]
        public void ClaimIsAddedEditedViewedAndDeletedOnThePolicyPage()
        {
            Site s = Site.LoggedIn();
            // Both policies have no vehicle, because a claim only needs a policy id.
            int policy = NewPolicy(0, "", Db.Unique("P"));
            string reason = Db.Unique("追尾");
            int other = NewPolicy(0, "", Db.Unique("P"));
            s.Get(V + "accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=" + other);
            // The other policy gets a claim through the form so that Meanwhile can open that
            // claim's edit page.
            s.Post(F("_AccidentDate", "2026-03-01", "_Reason", "刮擦", "_Submit", "保存"));
            string otherEdit = "accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=" + other + "&action=modi&id=" + Int("SELECT PKID FROM oaVehicleAccidentReport1 WHERE VehicleInsuranceID=" + other);
            s.Get(V + "accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=" + policy);
            Meanwhile(otherEdit);
            s.Post(F("_AccidentDate", "2026-03-05", "_Reason", reason, "_Place", "长安街", "_IsPunish", "on", "_DriverName", "张师傅", "_ReporterName", "李会计",
                "_Remarks", "已理赔", "_Submit", "保存"));
            // After the add, the redirect goes to this policy's view, not to the policy the other
            // session opened.
            Assert.Contains("alert('出险记录添加成功！');window.location.href='../ViewVehicleInsurance.aspx?id=" + policy + "'", s.Html);
            int id = Int("SELECT PKID FROM oaVehicleAccidentReport1 WHERE Reason='" + reason + "' AND VehicleInsuranceID=" + policy);

            s.Get(V + "accidentreport/AddVehicleAccidentReport.aspx?vehicleinsuranceid=" + policy + "&id=" + id + "&action=modi");
            Assert.Contains("value=\"长安街\"", s.Html);
            // A date with month 13 is refused with the same numbers alert.
            s.Post(F("_AccidentDate", "2026/13/05", "_Modify", "修改"));
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            Meanwhile(otherEdit);
            s.Post(F("_AccidentDate", "2026-03-06", "_Reason", reason, "_Place", "西单", "_IsPunish", "on", "_Modify", "修改"));
            Assert.Contains("alert('出险记录修改成功！')", s.Html);

            s.Get(V + "accidentreport/ViewVehicleAccidentReport.aspx?id=" + id + "&vehicleinsuranceid=" + policy);
            Assert.Contains("<td>2026-03-06</td>", s.Html);
            Assert.Contains("<td>西单</td>", s.Html);
            // IsPunish posted as on shows as 是.
            Assert.Contains("<td>是</td>", s.Html);
            Assert.Contains("../ViewVehicleInsurance.aspx?id=" + policy, s.Html);

            s.Get(V + "ViewVehicleInsurance.aspx?id=" + policy);
            // The policy view lists the claim by reason, place, driver and reporter.
            Assert.Contains(reason + "</a></td><td>西单</td><td>张师傅</td><td>李会计</td>", s.Html);
            Meanwhile("ViewVehicleInsurance.aspx?id=" + other);
            s.Post(Tick(s, reason));
            Assert.Contains("alert('出险记录成功删除1条！');window.location.href='ViewVehicleInsurance.aspx?id=" + policy + "'", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleAccidentReport1 WHERE PKID=" + id));
        }

        [Fact]
        public void RepairIsAddedListedEditedViewedAndDeleted()
        {
            Site s = Site.LoggedIn();
            string plate = Db.Unique("津E"), part = Db.Unique("刹车");
            int vehicle = NewVehicle(s, plate);
            s.Get(V + "AddVehicleMaintenance.aspx");
            // Repair type 2 lists as 整修; four parts at 150 give the total of 600 that is posted.
            var fields = F("_LicensePlateNumber", vehicle.ToString(), "_Mileage", "12000", "_RepairDate", "2026-04-01", "_RepairType", "2", "_RepairPart", part,
                "_ReplacedPart", "刹车片", "_MaintenanceCompany", "顺达修理厂", "_ContactPersonName", "钱师傅", "_RepairPartNumber", "4", "_UnitPrice", "150",
                "_TotalMount", "600", "_Submit", "保存");
            s.Post(fields);
            Assert.Contains("alert('维修资料添加成功！')", s.Html);
            int id = Int("SELECT PKID FROM oaVehicleMaintenance1 WHERE RepairPart='" + part + "' AND LicensePlateNumber='" + plate + "' AND LicensePlateNumberID=" + vehicle);

            s.Get(V + "ManageVehicleMaintenance.aspx");
            Assert.Contains(plate + "</a></td><td>整修</td><td>" + part + "</td><td>刹车片</td><td>2026-04-01</td>", s.Html);

            s.Get(V + "AddVehicleMaintenance.aspx?action=modi&id=" + id);
            Assert.Contains("value=\"顺达修理厂\"", s.Html);
            // A second repair for the same vehicle is inserted, and MAX(PKID) on the next line
            // picks that newer row for the other session to open.
            Run("INSERT INTO oaVehicleMaintenance1 (LicensePlateNumber, LicensePlateNumberID, RepairType) VALUES ('" + plate + "'," + vehicle + ",1)");
            Meanwhile("AddVehicleMaintenance.aspx?action=modi&id=" + Int("SELECT MAX(PKID) FROM oaVehicleMaintenance1 WHERE LicensePlateNumberID=" + vehicle));
            fields.Remove("_Submit");
            fields["_Modify"] = "修改";
            // A unit price given as text is refused before the valid edit is posted.
            fields["_UnitPrice"] = "一百";
            s.Post(fields);
            Assert.Contains("alert('请在有标注的位置填写数字')", s.Html);
            fields["_UnitPrice"] = "100";
            // Type 1 shows as 大修 in the view.
            fields["_RepairType"] = "1";
            s.Post(fields);
            // A successful edit returns to the repair list.
            Assert.Contains("window.location.href='ManageVehicleMaintenance.aspx'", s.Html);

            s.Get(V + "ViewVehicleMaintenance.aspx?id=" + id);
            Assert.Contains("<td>大修</td>", s.Html);
            // The view shows the posted total of 600 beside the count and the new unit price of
            // 100, not their product.
            Assert.Contains("<td>4 × 100 = 600</td>", s.Html);
            // Only the contact person was posted, so the part after the slash is empty.
            Assert.Contains("<td>钱师傅 / </td>", s.Html);

            s.Get(V + "ManageVehicleMaintenance.aspx");
            s.Post(Tick(s, part));
            Assert.Contains("alert('维修资料成功删除1条！')", s.Html);
            Assert.Equal(0, Int("SELECT COUNT(*) FROM oaVehicleMaintenance1 WHERE PKID=" + id));
        }
    }
}
