/*
 * Exercises the business, customer, customer-type, asset and item pages end to end. Each test
 * seeds rows through the program's data classes or raw inserts, then drives a logged-in Site
 * through GETs and form POSTs. It then checks the returned HTML, the redirect URL, or the database
 * through Db.Scalar queries. Names come from Db.Unique, so tests sharing one database find only
 * their own rows, and the helpers below build the common records and form fields. Every Post here
 * follows a Get or an earlier Post of the same page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Tests
{
    // Part J: business records, customers and their types, assets, items.
    public class BusinessTests
    {
        /// <summary>
        /// Saves a customer through the Customer class with a fixed type, industry, state, source
        /// and phone, which ModifyInfoShowsTheCustomerAndSavesTheChanges later expects to see
        /// preselected; the result of AddCustomerInfo is used as the customer id in URLs and
        /// queries.
        /// </summary>
        static int NewCustomer(string name)
        {
            return new Customer { CustomerName = name, CustomerType = "普通客户", CustomerIndustory = "贸易", CustomerState = "已签约", CustomerSource = "展会", CustomerTel = "021-1" }.AddCustomerInfo();
        }

        /// <summary>
        /// Saves an asset through the Assets class; the result of AddAssetInfo is used by the tests
        /// as the AssetID in page URLs and queries.
        /// </summary>
        static int NewAsset(string name, string num)
        {
            return new Assets { AssetName = name, AssetNum = num, Remarks = "r" }.AddAssetInfo();
        }

        /// <summary>
        /// Inserts an item row directly and then looks up its id by name, so the name must be
        /// unique for the lookup to return this row; the price 2999.5 is what
        /// ItemDetailShowsOneItem expects rendered with two decimals.
        /// </summary>
        static int NewItem(string name)
        {
            new DataAccess().insertRow("oaItems", "ItemName,UseStats,UseDepart,ProductDate,BuyPrince,Total", "'" + name + "','在用','办公室','2024-05-01',2999.5,2");
            // Db.Scalar gives the first column of the first row, or null when nothing matched,
            // which Convert.ToInt32 turns into 0.
            return Convert.ToInt32(Db.Scalar("select id from oaItems where ItemName='" + name + "'"));
        }

        /// <summary>
        /// Takes the digits after key= in a URL, e.g. Id(".../ViewDetail.aspx?cid=42", "cid") gives
        /// 42; with no match the group value is empty and int.Parse throws, failing the test.
        /// </summary>
        static int Id(string url, string key)
        {
            return int.Parse(Regex.Match(url, key + "=(\\d+)").Groups[1].Value);
        }

        /// <summary>
        /// Builds the postback fields shared by the customer add and edit forms, including the
        /// SaveInfo button that picks the save handler; the values differ from NewCustomer's, so an
        /// edit shows up in the database.
        /// </summary>
        static Dictionary<string, string> CustomerForm(string name, string cid = null)
        {
            var f = new Dictionary<string, string> { { "CustomerName", name }, { "CustomerType", "重要客户" }, { "CustomerKeyword", "软件" },
                { "CustomerIndustory", "制造业" }, { "CustomerState", "洽谈中" }, { "CustomerSource", "网站" }, { "CustomerRevenue", "500万" },
                { "CustomerStaffNum", "80" }, { "CustomerTel", "021-8888" }, { "CustomerFax", "" }, { "CustomerEmail", "a@b.cn" },
                { "CustomerHomepage", "" }, { "CustomerAddress", "浦东" }, { "Remarks", "备注" }, { "SaveInfo", "保存" } };
            // Only the edit form posts cid, which names the customer being changed; the add form
            // leaves it out.
            if (cid != null) f["cid"] = cid;
            return f;
        }

        /// <summary>
        /// Seeds three business records, two owned by the logged-in user and one by another user,
        /// then checks that the list shows only the owner's rows and that date search, name search
        /// and grid paging each narrow it.
        /// </summary>
        [Fact]
        public void BusinessListShowsOwnRecordsAndSearchesByDateAndName()
        {
            int me = Db.NewUser("业务员"), other = Db.NewUser("别人");
            string a = Db.Unique("华东机械"), b = Db.Unique("南方贸易"), c = Db.Unique("他人客户");
            var da = new DataAccess();
            da.insertRow("oaBusinesses", "CustomerName,ArchiveDate,UserID", "'" + a + "','2025-03-05'," + me);
            da.insertRow("oaBusinesses", "CustomerName,ArchiveDate,UserID", "'" + b + "','2025-11-20'," + me);
            da.insertRow("oaBusinesses", "CustomerName,ArchiveDate,UserID", "'" + c + "','2025-03-05'," + other);
            Site s = Site.LoggedIn(me, "800,");
            s.Get("/business/man.aspx");
            Assert.Contains(a, s.Html);
            Assert.Contains(b, s.Html);
            Assert.DoesNotContain(c, s.Html);
            // the date lists keep the chosen date through the postback; "3" and "5" are not zero-padded
            s.Post(new Dictionary<string, string> { { "DdlYear", "2025" }, { "DdlMonth", "3" }, { "DdlDay", "5" }, { "btnSearchByDate", "按日期查询" } });
            Assert.Contains(a, s.Html);
            Assert.DoesNotContain(b, s.Html);
            Assert.DoesNotContain(c, s.Html);
            // b.Substring(2) drops the first two characters, so only a partial match can find b; a
            // does not contain that text because its prefix differs.
            s.Post(new Dictionary<string, string> { { "subject", b.Substring(2) }, { "btnSearchBySubject", "按名称查询" } });
            Assert.Contains(b, s.Html);
            Assert.DoesNotContain(a, s.Html);
            // With the day list left on its placeholder entry, the search shows the empty-list
            // message rather than a month-wide result, although a was archived in that month.
            s.Post(new Dictionary<string, string> { { "DdlYear", "2025" }, { "DdlMonth", "3" }, { "DdlDay", "选择日期" }, { "btnSearchByDate", "按日期查询" } });
            Assert.Contains("没有业务记录", s.Html);
            // paging keeps the search
            for (int i = 0; i < 15; i++) da.insertRow("oaBusinesses", "CustomerName,ArchiveDate,UserID", "'" + a + "-" + i + "','2025-03-05'," + me);
            s.Post(new Dictionary<string, string> { { "subject", a }, { "btnSearchBySubject", "按名称查询" } });
            // Page$2 is the GridView paging argument and the subject is posted again; b's absence
            // and the single remaining a-row show that the name filter survived the page change.
            s.Post(new Dictionary<string, string> { { "subject", a }, { "__EVENTTARGET", "ctl00$ContentPlaceHolder1$grvBusinesses" }, { "__EVENTARGUMENT", "Page$2" } });
            // The pattern "<td>" + a also matches the cells of the copies a-0 to a-14, because
            // they start with a's text.
            Assert.Single(Regex.Matches(s.Html, "<td>" + a));
            Assert.DoesNotContain(b, s.Html);
        }

        /// <summary>
        /// Posting the add form should redirect to the new customer's detail page; the id read from
        /// that URL is then used to read the stored columns back.
        /// </summary>
        [Fact]
        public void AddCustomerSavesTheFormAndGoesToItsDetail()
        {
            string name = Db.Unique("远航科技");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/AddCustomer.aspx");
            s.Post(CustomerForm(name));
            Assert.Contains("ViewDetail.aspx?cid=", s.Url);
            int id = Id(s.Url, "cid");
            Assert.Equal(name, Db.Scalar("select CustomerName from oaCustomers where CustomerID=" + id));
            // CONCAT_WS joins the columns with '|' so one scalar query checks six fields; the fax
            // and homepage fields, posted empty, are not among them.
            Assert.Equal("重要客户|制造业|洽谈中|网站|500万|浦东", Db.Scalar("select CONCAT_WS('|',CustomerType,CustomerIndustory,CustomerState,CustomerSource,CustomerRevenue,CustomerAddress) from oaCustomers where CustomerID=" + id));
        }

        /// <summary>
        /// Opens the edit page for a customer saved by NewCustomer and checks that the phone box
        /// and four lists come back filled from the stored row, then posts new values with the id
        /// in cid.
        /// </summary>
        [Fact]
        public void ModifyInfoShowsTheCustomerAndSavesTheChanges()
        {
            int id = NewCustomer(Db.Unique("旧名"));
            string name = Db.Unique("新名");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/ModifyInfo.aspx?ID=" + id);
            Assert.Contains("value=\"021-1\"", s.Html);
            // Each stored value must be the selected option of its list, which relies on the
            // option value equaling the stored text.
            foreach (string stored in new[] { "普通客户", "贸易", "已签约", "展会" })
                Assert.Contains("<option selected=\"selected\" value=\"" + stored + "\">", s.Html);
            s.Post(CustomerForm(name, id.ToString()));
            // EndsWith pins the redirect to this same id, so a save that created a new row would
            // not pass.
            Assert.EndsWith("ViewDetail.aspx?cid=" + id, s.Url);
            Assert.Equal(name + "|重要客户|021-8888", Db.Scalar("select CONCAT_WS('|',CustomerName,CustomerType,CustomerTel) from oaCustomers where CustomerID=" + id));
        }

        [Fact]
        public void CustomerListShowsCustomersWithTheirEditLink()
        {
            string name = Db.Unique("列表客户");
            int id = NewCustomer(name);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/CustomerManage.aspx");
            Assert.Contains(name, s.Html);
            // The list must carry an edit link built from the customer's id as the ID query of
            // ModifyInfo.aspx.
            Assert.Contains("ModifyInfo.aspx?ID=" + id, s.Html);
        }

        [Fact]
        public void CustomerTypeIsAddedAndListed()
        {
            string type = Db.Unique("代理商");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/CustomerTypeManage.aspx");
            // 潜在客户 is expected among the listed types before anything is added, so the database
            // must already hold that type.
            Assert.Contains("潜在客户", s.Html);
            s.Post(new Dictionary<string, string> { { "NewCustomerType", type }, { "AddCustomerType", "添加" } });
            Assert.Contains("添加用户分类成功!", s.Html);
            // The page is fetched again so the new type is checked in a fresh list, not only in
            // the success message.
            s.Get("/SubModule/Customers/CustomerTypeManage.aspx");
            Assert.Contains(type, s.Html);
        }

        [Fact]
        public void CustomerTypeRefusesEmptyAndDuplicateNames()
        {
            // A Latin prefix is used so that ToLower yields the same name in a different letter
            // case.
            string type = Db.Unique("Dealer");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/CustomerTypeManage.aspx");
            // A name made only of spaces counts as empty and gets the prompt message.
            s.Post(new Dictionary<string, string> { { "NewCustomerType", "  " }, { "AddCustomerType", "添加" } });
            Assert.Contains("请输入用户类型名称！", s.Html);
            s.Post(new Dictionary<string, string> { { "NewCustomerType", type }, { "AddCustomerType", "添加" } });
            // the same name in other letter case already exists (the database compares without case, as SQL Server did)
            s.Post(new Dictionary<string, string> { { "NewCustomerType", type.ToLower() }, { "AddCustomerType", "添加" } });
            Assert.Contains("已存在", s.Html);
            // Exactly one row with the original spelling must remain; since the database compares
            // without case, this count would also include a lowercase copy.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from oaCustomerType where CustomerTypeName='" + type + "'")));
        }

        [Fact]
        public void ClassPagesOpen()
        {
            // Only checks that the two class pages render their form fields; the asset class page
            // uses the NewCustomerType field name next to its own AddAssetsClass button.
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/CustomerClassManage.aspx");
            Assert.Contains("name=\"CustomerName\"", s.Html);
            Assert.Contains("name=\"SaveInfo\"", s.Html);
            s.Get("/SubModule/Assets/AssetsClassManage.aspx");
            Assert.Contains("name=\"NewCustomerType\"", s.Html);
            Assert.Contains("name=\"AddAssetsClass\"", s.Html);
        }

        [Fact]
        public void AddAssetGoesToTheNewAssetsDetail()
        {
            string name = Db.Unique("笔记本");
            Site s = Site.LoggedIn();
            // The asset is saved by posting the add form; the ID in the redirect is the new
            // AssetID, and the detail page it lands on must show both the name and the remarks.
            s.Get("/SubModule/Assets/AddAssetsInfo.aspx");
            s.Post(new Dictionary<string, string> { { "AssetName", name }, { "AssetNum", "ZC-001" }, { "Remarks", "财务部" }, { "SaveAssetsInfo", "保存" } });
            Assert.Contains("ViewAssetDetail.aspx?ID=", s.Url);
            int id = Id(s.Url, "ID");
            Assert.Equal(name, Db.Scalar("select AssetName from oaAssets where AssetID=" + id));
            Assert.Contains(name, s.Html);
            Assert.Contains("财务部", s.Html);
        }

        [Fact]
        public void ViewAssetShowsItAndLinksToItsEditPage()
        {
            string name = Db.Unique("投影仪");
            int id = NewAsset(name, "ZC-9");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Assets/ViewAssetDetail.aspx?ID=" + id);
            Assert.Contains(name, s.Html);
            Assert.Contains("ZC-9", s.Html);
            // The detail page must link to the edit page with the same ID.
            Assert.Contains("ModifyAssetsInfo.aspx?ID=" + id, s.Html);
        }

        [Fact]
        public void ModifyAssetSavesTheChanges()
        {
            int id = NewAsset(Db.Unique("旧资产"), "ZC-1");
            string name = Db.Unique("新资产");
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Assets/ModifyAssetsInfo.aspx?ID=" + id);
            Assert.Contains("value=\"ZC-1\"", s.Html);
            // The edit form posts AssetID back along with the new values; the redirect and the
            // joined three-column read check that this row changed and that no new row was made.
            s.Post(new Dictionary<string, string> { { "AssetName", name }, { "AssetNum", "ZC-2" }, { "Remarks", "转行政部" }, { "AssetID", id.ToString() }, { "SaveAssetsInfo", "保存" } });
            Assert.EndsWith("ViewAssetDetail.aspx?ID=" + id, s.Url);
            Assert.Equal(name + "|ZC-2|转行政部", Db.Scalar("select CONCAT_WS('|',AssetName,AssetNum,Remarks) from oaAssets where AssetID=" + id));
        }

        [Fact]
        public void ItemListScrapsAndDeletesTheTickedItems()
        {
            int keep = NewItem(Db.Unique("打印机")), gone = NewItem(Db.Unique("旧电脑"));
            Site s = Site.LoggedIn();
            s.Get("/SubModule/ItemManage/ItemList.aspx");
            // Only keep is ticked here, so gone's isScrapped staying 0 shows that the update
            // touched just the ticked row.
            s.Post(new Dictionary<string, string> { { s.RowBox("ShowItemDetail.aspx?id=" + keep + "\"", "CheckBox"), "on" }, { "DropDownList1", "1" }, { "Button1", "设置报废状态" } });
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select isScrapped from oaItems where id=" + keep)));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select isScrapped from oaItems where id=" + gone)));
            // This delete ticks only gone; keep must survive it.
            s.Post(new Dictionary<string, string> { { s.RowBox("ShowItemDetail.aspx?id=" + gone + "\"", "CheckBox"), "on" }, { "Button2", "删除" } });
            Assert.Null(Db.Scalar("select id from oaItems where id=" + gone));
            Assert.NotNull(Db.Scalar("select id from oaItems where id=" + keep));
            // nothing ticked: nothing is deleted
            s.Post(new Dictionary<string, string> { { "Button2", "删除" } });
            // With no box ticked, the delete button must leave the remaining item in place.
            Assert.NotNull(Db.Scalar("select id from oaItems where id=" + keep));
        }

        [Fact]
        public void ItemDetailShowsOneItem()
        {
            string name = Db.Unique("扫描仪");
            int id = NewItem(name);
            Site s = Site.LoggedIn();
            s.Get("/SubModule/ItemManage/ItemList.aspx");
            Assert.Contains("ShowItemDetail.aspx?id=" + id, s.Html);
            s.Get("/SubModule/ItemManage/ShowItemDetail.aspx?id=" + id);
            Assert.Contains(name, s.Html);
            // 2999.50 checks that the price NewItem stored as 2999.5 is shown with two decimal
            // places.
            Assert.Contains("2999.50", s.Html);
        }

        [Fact]
        public void UnknownIdsGiveEmptyPagesOrAFailureMessage()
        {
            // Uses ids that match no row. The customer edit page still renders its empty form with
            // the cid box, and saving to it reports failure. The asset page leaves the ID of its
            // edit link empty, and the item page shows its not-found text.
            Site s = Site.LoggedIn();
            s.Get("/SubModule/Customers/ModifyInfo.aspx?ID=99999999");
            Assert.Contains("type=\"text\" name=\"cid\"", s.Html);
            s.Post(CustomerForm("无此客户", "99999999"));
            Assert.Contains("修改客户信息失败！", s.Html);
            s.Get("/SubModule/Assets/ViewAssetDetail.aspx?ID=99999999");
            // The quote straight after ID= shows that the link was built with an empty id.
            Assert.Contains("ModifyAssetsInfo.aspx?ID=\"", s.Html);
            s.Get("/SubModule/ItemManage/ShowItemDetail.aspx?id=99999999");
            Assert.Contains("没有该物品", s.Html);
        }
    }
}
