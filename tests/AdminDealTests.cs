using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The admin's deals, deal editor, merchants, categories, coupons and cards, driven over HTTP as the
    /// administrator does. Every row these tests make carries "h14" in its name.
    /// </summary>
    [Collection("site")]
    public class AdminDealTests
    {
        private readonly Site site;
        private static Browser admin;
        private static string cityId;

        public AdminDealTests(Site site)
        {
            this.site = site;
            lock (typeof(AdminDealTests))
            {
                if (admin != null) return;
                admin = site.Administrator("h14boss", "secret14");
                site.Sql("insert into Category(Zone,Name,Ename,Letter,Sort_order,Display) values('city','h14城','h14city','H',0,'Y')");
                cityId = site.Sql("select max(Id) from Category where Name='h14城'").ToString();
            }
        }

        private string Team(string title, string type, DateTime begin, DateTime end, int now, int min)
        {
            site.Sql("insert into Team(Title,Summary,Detail,Image,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,Begin_time,End_time,Expire_time,State,Buyonce,Conduser,Sort_order)"
                + " values('" + title + "','s','d','','" + type + "'," + cityId + ",0,9.9,40," + min + ",100," + now + ",1,'coupon','" + begin.ToString("yyyy-MM-dd HH:mm:ss") + "','"
                + end.ToString("yyyy-MM-dd HH:mm:ss") + "','" + end.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "','none','N','N',0)");
            return site.Sql("select max(Id) from Team where Title='" + title + "'").ToString();
        }

        private static string Message(string page)
        {
            Match m = Regex.Match(page, "id=\"sysmsg-\\w+\"[^>]*>([^<]*)");
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>
        /// The values a browser would post from the page's form: text and hidden inputs, checked boxes,
        /// the selected option of each select and each textarea (not the ASP.NET fields, not buttons).
        /// </summary>
        private static Dictionary<string, string> Fields(string page)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(page, "<input([^>]*)>"))
            {
                string a = m.Groups[1].Value;
                string name = Regex.Match(a, "name=\"([^\"]*)\"").Groups[1].Value;
                string type = Regex.Match(a, "type=\"([^\"]*)\"").Groups[1].Value;
                if (name == "" || name.StartsWith("__") || type == "submit" || type == "file") continue;
                if ((type == "radio" || type == "checkbox") && !a.Contains("checked")) continue;
                Match v = Regex.Match(a, "value=\"([^\"]*)\"");
                f[WebUtility.HtmlDecode(name)] = v.Success ? WebUtility.HtmlDecode(v.Groups[1].Value) : "";
            }
            foreach (Match m in Regex.Matches(page, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match o = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                f[m.Groups[1].Value] = o.Success ? WebUtility.HtmlDecode(o.Groups[1].Value) : "";
            }
            foreach (Match m in Regex.Matches(page, "<textarea name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                f[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            }
            return f;
        }

        private Dictionary<string, string> NewDeal(string title, string type, string delivery, string begin, string end)
        {
            string page = admin.Get("webpage/Project_BianjiXiangmu.aspx?id=0");
            Dictionary<string, string> f = Fields(page);
            f["projectType"] = type; f["city"] = cityId; f["title"] = title; f["market_price"] = "100"; f["teamPrice"] = "49.5";
            f["minnumber"] = "2"; f["maxnumber"] = "50"; f["pernumber"] = "3"; f["begintime"] = begin; f["endtime"] = end;
            f["radio"] = delivery; f["createfare"] = "8"; f["__page"] = page;
            return f;
        }

        [Fact]
        public void TheEditorCreatesDealsOfEachTypeWithAnImage()
        {
            Dictionary<string, string> f = NewDeal("h14游船", "normal", "coupon", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(20).ToString("yyyy-MM-dd"));
            f["expiretime"] = DateTime.Today.AddDays(60).ToString("yyyy-MM-dd");
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
            string page = admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=0", f, "Image", "boat.png", png);
            Assert.Equal("更新成功", Message(page));
            string id = Regex.Match(admin.Page.Query, "id=(\\d+)").Groups[1].Value;
            Assert.Equal("h14游船|normal|coupon|" + cityId + "|49.5|2|50|3", site.Sql("select Title+'|'+Team_type+'|'+Delivery+'|'+convert(nvarchar(10),City_id)+'|'+convert(nvarchar(20),Team_price)+'|'+convert(nvarchar(10),Min_number)+'|'+convert(nvarchar(10),Max_number)+'|'+convert(nvarchar(10),Per_number) from Team where Id=" + id));
            string image = site.Sql("select Image from Team where Id=" + id).ToString();
            Assert.StartsWith("/upfile/team/", image);
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(site.Root, "web" + image)));
            string deal = new Browser(site).Get("team.aspx?id=" + id);
            Assert.Contains("h14游船", deal);
            Assert.Contains(image, deal);

            f = NewDeal("h14秒杀", "seconds", "express", DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.AddHours(5).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal("更新成功", Message(admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=0", f, null, null, null)));
            Assert.Equal("seconds|express|8", site.Sql("select Team_type+'|'+Delivery+'|'+convert(nvarchar(10),Fare) from Team where Title='h14秒杀'"));
            f = NewDeal("h14热销", "goods", "express", DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.AddDays(90).ToString("yyyy-MM-dd"));
            Assert.Equal("更新成功", Message(admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=0", f, null, null, null)));
            Assert.Contains("h14热销", admin.Get("webpage/Project_DangqianXiangmu.aspx?team_type=goods"));
        }

        [Fact]
        public void TheEditorSavesChangesAndOnlyUnsoldDealsAreDeleted()
        {
            string id = Team("h14待改", "normal", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(9), 0, 1);
            string page = admin.Get("webpage/Project_BianjiXiangmu.aspx?id=" + id);
            Dictionary<string, string> f = Fields(page);
            Assert.Equal("h14待改", f["title"]);
            f["title"] = "h14已改"; f["teamPrice"] = "19.9"; f["projectType"] = "seconds"; f["__page"] = page;
            Assert.Equal("更新成功", Message(admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=" + id, f, null, null, null)));
            Assert.Equal("h14已改|19.9|seconds", site.Sql("select Title+'|'+convert(nvarchar(20),Team_price)+'|'+Team_type from Team where Id=" + id));

            string list = admin.Get("webpage/Project_DangqianXiangmu.aspx?team_type=seconds");
            Assert.Equal("删除成功", Message(admin.Get("webpage/" + AdminTests.Link(list, "Project_DangqianXiangmu.aspx?remove=" + id + "&"))));
            Assert.Equal(0, site.Sql("select count(*) from Team where Id=" + id));

            string sold = Team("h14已售", "seconds", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(9), 1, 1);
            site.Sql("insert into [Order](User_id,Team_id,State,Quantity,Price,Origin,Create_time) values(1," + sold + ",'pay',1,9.9,9.9,getdate())");
            list = admin.Get("webpage/Project_DangqianXiangmu.aspx?team_type=seconds");
            Assert.Equal("项目已成交，不能删除,删除失败", Message(admin.Get("webpage/" + AdminTests.Link(list, "Project_DangqianXiangmu.aspx?remove=" + sold + "&"))));
            Assert.Equal(1, site.Sql("select count(*) from Team where Id=" + sold));
        }

        [Fact]
        public void TheEditorKeepsTheSecondImageAndRefusesAFileThatIsNotAnImage()
        {
            string id = Team("h14两图", "normal", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(9), 0, 1);
            site.Sql("update Team set Image='/upfile/team/h14a.png', Image2='/upfile/team/h14c.png' where Id=" + id);
            string page = admin.Get("webpage/Project_BianjiXiangmu.aspx?id=" + id);
            Dictionary<string, string> f = Fields(page);
            f["__page"] = page;
            Assert.Equal("上传图片类型不合法!", Message(admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=" + id, f, "Image", "h14notes.txt", Encoding.UTF8.GetBytes("Tom & Jerry"))));
            Assert.Equal("/upfile/team/h14a.png", site.Sql("select Image from Team where Id=" + id));
            f["title"] = "h14两图改";
            Assert.Equal("更新成功", Message(admin.Multipart("webpage/Project_BianjiXiangmu.aspx?id=" + id, f, null, null, null)));
            Assert.Equal("h14两图改|/upfile/team/h14c.png", site.Sql("select Title+'|'+Image2 from Team where Id=" + id));
        }

        /// <summary>
        /// A later page of the not-started list, asked for in a session that has not shown the list yet.
        /// </summary>
        [Fact]
        public void TheNotStartedListOpensAtAPageNumberInANewSession()
        {
            Team("h14新会话", "normal", DateTime.Now.AddDays(3), DateTime.Now.AddDays(5), 0, 5);
            site.Sql("update Team set Sort_order=998 where Title='h14新会话'");
            Browser fresh = site.Administrator("h14pager", "secret14");
            Assert.Contains(">h14新会话<", fresh.Get("webpage/Project_WeiKaishixiangmu.aspx?pagenum=1"));
            // the order lists that restore their filter the same way
            Assert.Contains("Dingdan_WeifuDingdan.aspx", site.Administrator("h14pagerw", "secret14").Get("webpage/Dingdan_WeifuDingdan.aspx?pagenum=1"));
            Assert.Contains("Dingdan_cancel.aspx", site.Administrator("h14pagerc", "secret14").Get("webpage/Dingdan_cancel.aspx?pagenum=1"));
        }

        [Fact]
        public void TheListsShowCurrentNotStartedAndSuccessfulDeals()
        {
            Team("h14当前", "normal", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 0, 5);
            Team("h14未开始", "normal", DateTime.Now.AddDays(2), DateTime.Now.AddDays(5), 0, 5);
            Team("h14成功", "normal", DateTime.Now.AddDays(-5), DateTime.Now.AddDays(-1), 6, 5);
            Team("h14失败", "normal", DateTime.Now.AddDays(-5), DateTime.Now.AddDays(-1), 1, 5);
            // first on the lists' first pages, whatever deals the other tests left
            site.Sql("update Team set Sort_order=999 where Title in('h14当前','h14未开始','h14成功','h14失败')");
            string current = admin.Get("webpage/Project_DangqianXiangmu.aspx?team_type=normal");
            string later = admin.Get("webpage/Project_WeiKaishixiangmu.aspx");
            string success = admin.Get("webpage/Project_ChenggongXiangmu.aspx");
            Assert.Equal(new[] { "h14当前" }, Titles(current));
            Assert.Equal(new[] { "h14未开始" }, Titles(later));
            Assert.Equal(new[] { "h14成功" }, Titles(success));
            Assert.Empty(Titles(admin.Get("webpage/Project_DangqianXiangmu.aspx?team_type=seconds")).FindAll(t => t == "h14当前"));
        }

        private static List<string> Titles(string page)
        {
            List<string> titles = new List<string>();
            foreach (Match m in Regex.Matches(page, "class='deal-title'[^>]*>(h14[^<]*)<")) titles.Add(m.Groups[1].Value);
            titles.RemoveAll(t => !(t == "h14当前" || t == "h14未开始" || t == "h14成功" || t == "h14失败"));
            return titles;
        }

        [Fact]
        public void AMerchantIsAddedWithItsPasswordHashedListedFirstAndEditedKeepingItsDate()
        {
            string page = admin.Get("webpage/ShangHu_Bianji.aspx?Id=0");
            Dictionary<string, string> f = Fields(page);
            f["username"] = "h14shop"; f["pwd"] = "shoppw1"; f["SelectOne"] = cityId; f["shangwuMingcheng"] = "h14小店";
            f["phone"] = "0571-1"; f["shangwuxiu"] = "y"; f["submit"] = "保存"; f["__page"] = page;
            Assert.Equal("更新成功！", Message(admin.Multipart("webpage/ShangHu_Bianji.aspx?Id=0", f, null, null, null)));
            string id = site.Sql("select max(Id) from Partner where Username='h14shop'").ToString();
            string md5 = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("shoppw1PASSWORD_SALT_PLACEHOLDER"))).Replace("-", "");
            Assert.Equal("h14小店|" + md5 + "|" + cityId + "|Y", site.Sql("select Title+'|'+Password+'|'+convert(nvarchar(10),City_id)+'|'+[Open] from Partner where Id=" + id));
            Assert.Equal(id, Regex.Match(new Browser(site).Get("partner/index.aspx"), "/partner.aspx\\?id=(\\d+)").Groups[1].Value);
            site.Sql("update Partner set Create_time='2025-01-02 03:04:05' where Id=" + id);

            page = admin.Get("webpage/ShangHu_Bianji.aspx?Id=" + id);
            f = Fields(page);
            Assert.Equal("h14小店", f["shangwuMingcheng"]);
            f["shangwuMingcheng"] = "h14大店"; f["submit"] = "保存"; f["__page"] = page;
            admin.Multipart("webpage/ShangHu_Bianji.aspx?Id=" + id, f, null, null, null);
            Assert.Equal("h14大店|" + md5, site.Sql("select Title+'|'+Password from Partner where Id=" + id));
            Assert.Equal(new DateTime(2025, 1, 2, 3, 4, 5), site.Sql("select Create_time from Partner where Id=" + id));
            Assert.Contains(">h14shop<", admin.Get("webpage/Project_BianjiXiangmu.aspx?id=0"));
        }

        [Fact]
        public void TheMerchantEditorKeepsTheImageWhenTheUploadIsNoImageOrCannotBeSaved()
        {
            site.Sql("insert into Partner(Username,Password,Title,City_id,Group_id,[Open],Image,Image1,Image2,User_id,Head,Create_time) values('h14imgshop','x','h14图店',0,0,'Y','/upfile/user/h14old.png','','',0,0,'2025-01-01 00:00:00')");
            string id = site.Sql("select max(Id) from Partner where Username='h14imgshop'").ToString();
            string page = admin.Get("webpage/ShangHu_Bianji.aspx?Id=" + id);
            Dictionary<string, string> f = Fields(page);
            f["submit"] = "保存"; f["__page"] = page;
            Assert.Equal("上传图片类型不合法!", Message(admin.Multipart("webpage/ShangHu_Bianji.aspx?Id=" + id, f, "FileUpload1", "h14notes.txt", Encoding.UTF8.GetBytes("Tom & Jerry"))));
            Assert.Equal("/upfile/user/h14old.png", site.Sql("select Image from Partner where Id=" + id));

            // the image folder is missing, so the picture cannot be saved
            string folder = Path.Combine(site.Root, "web/upfile/user");
            Directory.Move(folder, folder + ".h14");
            try
            {
                byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
                Assert.Equal("上传图片失败!", Message(admin.Multipart("webpage/ShangHu_Bianji.aspx?Id=" + id, f, "FileUpload1", "shop.png", png)));
            }
            finally
            {
                Directory.Move(folder + ".h14", folder);
            }
            Assert.Equal("/upfile/user/h14old.png", site.Sql("select Image from Partner where Id=" + id));
        }

        [Fact]
        public void TheLogoUploadRefusesAFileThatIsNotAnImage()
        {
            string before = site.Sql("select isnull(headlogo,'') from [system]").ToString();
            string page = admin.Get("webpage/shezhi_jiben.aspx");
            Dictionary<string, string> f = Fields(page);
            f["save"] = "保存"; f["__page"] = page;
            Assert.Equal("上传图片类型不合法!", Message(admin.Multipart("webpage/shezhi_jiben.aspx", f, "headlogo", "h14notes.txt", Encoding.UTF8.GetBytes("Tom & Jerry"))));
            Assert.Equal(before, site.Sql("select isnull(headlogo,'') from [system]"));
        }

        /// <summary>
        /// The picture uploader puts the chosen type into the folder it reports to the page it sits in.
        /// </summary>
        [Fact]
        public void ThePictureUploaderReportsAFolderWithAQuoteAsText()
        {
            string page = admin.Get("webpage/upload_pic.aspx?type=h14%20Tom's");
            Dictionary<string, string> f = Fields(page);
            f["btnupload"] = "上传"; f["__page"] = page;
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
            page = admin.Multipart("webpage/upload_pic.aspx?type=h14%20Tom's", f, "cstp", "logo.png", png);
            Assert.Contains("getElementById('hidImgurl').value='/upfile/logo/h14 Tom\\u0027s/", page);
        }

        [Fact]
        public void TheDealDetailDialogMailsTheDealToTheSubscribersOfItsCityOnly()
        {
            string deal = Team("h14 mailed deal", "normal", DateTime.Now.AddHours(-1), DateTime.Now.AddDays(1), 0, 1);
            site.Sql("insert into Category(Zone,Name,Ename,Letter,Sort_order,Display) values('city','h14别城','h14far','H',0,'Y')");
            string far = site.Sql("select max(Id) from Category where Name='h14别城'").ToString();
            Browser b = new Browser(site);
            foreach (string[] fan in new[] { new[] { "h14fan1", cityId }, new[] { "h14fan2", cityId }, new[] { "h14farfan", far } })
                b.Post("subscribe.aspx", b.Get("subscribe.aspx"), "sub_email=" + fan[0] + "%40x.test&city_id=" + fan[1] + "&buttontype=" + Uri.EscapeDataString("订  阅"));
            Assert.Contains("action=teamsubscribe&amp;id=" + deal, admin.Get("ajax/manage.aspx?action=teamdetail&id=" + deal));
            // also from an administrator's browser that holds no city cookie
            Browser bare = new Browser(site);
            bare.SignIn("h14boss", "secret14");
            bare.Forget("cityid");
            foreach (Browser boss in new[] { bare, admin })
                Assert.Contains("已发送2封订阅邮件", boss.Get("ajax/manage.aspx?action=teamsubscribe&id=" + deal));
            foreach (string fan in new[] { "h14fan1", "h14fan2" })
            {
                string mail = site.MailTo(fan + "@x.test");
                Assert.Contains("h14 mailed deal", mail);
                Assert.Contains("unsubscribe.aspx?code=" + site.Sql("select Secret from Mailer where Email='" + fan + "@x.test'"), mail);
            }
            Assert.Null(site.MailTo("h14farfan@x.test"));
        }

        [Fact]
        public void CategoriesOfEachZoneAreAddedEditedAndDeleted()
        {
            foreach (string[] z in new[] { new[] { "group", "Type_XiangmuFenlei" }, new[] { "partner", "Type_ShanghuFenlei" }, new[] { "public", "Type_BBSfenLei" }, new[] { "city", "Type_Chengshi" } })
            {
                string list = "webpage/" + z[1] + ".aspx";
                admin.Get(list);
                Assert.Contains("action=categoryedit&zone=" + z[0] + "\"", admin.Get(list));
                string dialog = Regex.Match(admin.Get("ajax/manage.aspx?action=categoryedit&zone=" + z[0]), "\"data\":\"(.*)\",\"type\":\"dialog\"").Groups[1].Value;
                dialog = Regex.Unescape(dialog);
                string fields = "id=&zone=" + z[0] + "&name=h14" + z[0] + "&ename=e" + z[0] + "&letter=x&czone=&display=Y&sort_order=3&buttontype=" + Uri.EscapeDataString("确定");
                string page = admin.Post("webpage/ajaxPage/NewType.aspx", dialog, fields);
                Assert.Equal("/" + list, admin.Location);
                string id = site.Sql("select max(Id) from Category where Zone='" + z[0] + "' and Name='h14" + z[0] + "'").ToString();
                Assert.Contains("<td>" + id + "</td><td>h14" + z[0] + "</td><td>e" + z[0] + "</td><td>X</td>", page);

                dialog = Regex.Unescape(Regex.Match(admin.Get("ajax/manage.aspx?action=categoryedit&zone=" + z[0] + "&update=" + id), "\"data\":\"(.*)\",\"type\"").Groups[1].Value);
                Assert.Contains("value=\"h14" + z[0] + "\"", dialog);
                admin.Post("webpage/ajaxPage/NewType.aspx", dialog, fields.Replace("id=&", "id=" + id + "&").Replace("name=h14", "name=h14改"));
                Assert.Equal("h14改" + z[0], site.Sql("select Name from Category where Id=" + id));

                Assert.Equal("删除成功", Message(admin.Get("webpage/" + AdminTests.Link(admin.Get(list), z[1] + ".aspx?remove=" + id + "&"))));
                Assert.Equal(0, site.Sql("select count(*) from Category where Id=" + id));
            }
        }

        [Fact]
        public void ACategoryIsAddedWithNoSortOrder()
        {
            string dialog = Regex.Unescape(Regex.Match(admin.Get("ajax/manage.aspx?action=categoryedit&zone=group"), "\"data\":\"(.*)\",\"type\":\"dialog\"").Groups[1].Value);
            admin.Get("webpage/Type_XiangmuFenlei.aspx");
            admin.Post("webpage/ajaxPage/NewType.aspx", dialog, "id=&zone=group&name=h14无序&ename=e&letter=x&czone=&display=Y&sort_order=&buttontype=" + Uri.EscapeDataString("确定"));
            Assert.Equal("/webpage/Type_XiangmuFenlei.aspx", admin.Location);
            Assert.Equal(0, site.Sql("select Sort_order from Category where Name='h14无序'"));
        }

        /// <summary>
        /// A delete link of one category list carries its filter; the other list keeps its own zone.
        /// </summary>
        [Fact]
        public void EachCategoryListKeepsItsOwnZone()
        {
            site.Sql("insert into Category(Zone,Name,Ename,Letter,Sort_order,Display) values('group','h14项目类','g','G',0,'Y'),('partner','h14商户类','p','P',0,'Y')");
            string group = Regex.Match(admin.Get("webpage/Type_XiangmuFenlei.aspx"), "&where=([^']*)'").Groups[1].Value;
            string partner = Regex.Match(admin.Get("webpage/Type_ShanghuFenlei.aspx"), "&where=([^']*)'").Groups[1].Value;
            string page = admin.Get("webpage/Type_ShanghuFenlei.aspx?remove=0&pageIndex=1&where=" + group);
            Assert.Contains(">h14商户类<", page);
            Assert.DoesNotContain(">h14项目类<", page);
            page = admin.Get("webpage/Type_XiangmuFenlei.aspx?remove=0&pageIndex=1&where=" + partner);
            Assert.Contains(">h14项目类<", page);
            Assert.DoesNotContain(">h14商户类<", page);
        }

        private void Coupons()
        {
            if ((int)site.Sql("select count(*) from Coupon where Id like 'H14C%'") > 0) return;
            string team = Team("h14券项目", "normal", DateTime.Now.AddDays(-3), DateTime.Now.AddDays(3), 0, 1);
            site.Sql("update [User] set Mobile='13900000014' where Username='h14boss'");
            string user = site.Sql("select Id from [User] where Username='h14boss'").ToString();
            string values = "";
            foreach (string[] c in new[] { new[] { "H14CUNUSED1", "N", "10" }, new[] { "H14CUNUSED2", "N", "10" }, new[] { "H14CUSED1", "Y", "10" }, new[] { "H14CEXPIRED", "N", "-2" } })
            {
                values += (values == "" ? "" : ",") + "('" + c[0] + "'," + user + ",0," + (c[0] == "H14CUNUSED2" ? "0" : team) + ",0,'PW" + c[0] + "','" + c[1] + "',0,'"
                    + DateTime.Now.AddDays(int.Parse(c[2])).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "')";
            }
            site.Sql("insert into Coupon(Id,User_id,Partner_id,Team_id,Order_id,Secret,Consume,Sms,Expire_time,Create_time,Consume_time) values" + values);
        }

        private static List<string> CouponIds(string page)
        {
            List<string> ids = new List<string>();
            foreach (Match m in Regex.Matches(page, "<td[^>]*>(H14C\\w+)</td>")) if (!ids.Contains(m.Groups[1].Value)) ids.Add(m.Groups[1].Value);
            ids.Sort();
            return ids;
        }

        [Fact]
        public void CouponListsShowUnusedUsedAndExpiredFilteredByDealAndId()
        {
            Coupons();
            string team = site.Sql("select Team_id from Coupon where Id='H14CUNUSED1'").ToString();
            // filtered by the deal: the unfiltered first pages hold whatever coupons the other tests made
            string search = "&btnselect=" + Uri.EscapeDataString("筛选");
            string form = admin.Get("webpage/Youhui_Weixiaofei.aspx");
            string unused = admin.Post("webpage/Youhui_Weixiaofei.aspx", form, "txtteamid=" + team + "&txtcouponid=" + search);
            Assert.Equal(new[] { "H14CEXPIRED", "H14CUNUSED1" }, CouponIds(unused));
            Assert.Contains("/ajax/coupon.aspx?action=sms&id=H14CUNUSED1", unused);
            Assert.Equal(new[] { "H14CUNUSED2" }, CouponIds(admin.Post("webpage/Youhui_Weixiaofei.aspx", form, "txtteamid=&txtcouponid=H14CUNUSED2" + search)));
            form = admin.Get("webpage/Youhui_YiXiaofei.aspx");
            Assert.Equal(new[] { "H14CUSED1" }, CouponIds(admin.Post("webpage/Youhui_YiXiaofei.aspx", form, "txtteamid=" + team + "&txtcouponid=" + search)));
            Assert.Empty(CouponIds(admin.Post("webpage/Youhui_YiXiaofei.aspx", form, "txtteamid=&txtcouponid=H14CUNUSED1" + search)));
            string expired = admin.Get("webpage/Youhui_YiGou.aspx");
            Assert.Equal(new[] { "H14CEXPIRED" }, CouponIds(admin.Post("webpage/Youhui_YiGou.aspx", expired, "txtteamid=" + team + "&txtcouponid=" + search)));
        }

        /// <summary>
        /// The code goes out through the SMS service of the outside stand-in.
        /// </summary>
        [Fact]
        public void ACouponCodeIsResentBySms()
        {
            Coupons();
            site.Sql("update [system] set smsuser='h14', smspass='h14pw'");
            Assert.Contains("短信发送成功", admin.Get("ajax/coupon.aspx?action=sms&id=H14CUNUSED1"));
            string sent = new WebClient { Encoding = Encoding.UTF8 }.DownloadString("http://127.0.0.1:" + Site.OutsidePort + "/sms/sent");
            Assert.Matches("13900000014\t[^\n]*H14CUNUSED1[^\n]*PWH14CUNUSED1", sent);
            Assert.Contains("优惠券不存在", admin.Get("ajax/coupon.aspx?action=sms&id=nosuch"));
        }

        [Fact]
        public void CardsAreFilteredDeletedDownloadedAndPaged()
        {
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < 34; i++)
            {
                values.Append((i == 0 ? "" : ",") + "('H14K" + i.ToString("00") + "','h14code" + i.ToString("00") + "'," + (i < 20 ? 9141 : 9142) + "," + (i % 2 == 0 ? 9141 : 9143)
                    + ",0,10,'" + (i % 5 == 0 ? "Y" : "N") + "','2099-01-01 00:00:00','2099-12-31 00:00:00')");
            }
            site.Sql("insert into Card(Id,Code,Partner_id,Team_id,Order_id,Credit,consume,Begin_time,End_time) values" + values);
            string page = admin.Get("webpage/Youhui_Daijinquan.aspx");
            string filter = "txtteamid=9141&txtparent=9141&txtcode=&ddlstate=N&buttontype=" + Uri.EscapeDataString("筛选");
            Assert.Equal("H14K02 H14K04 H14K06 H14K08 H14K12 H14K14 H14K16 H14K18", Cards(admin.Post("webpage/Youhui_Daijinquan.aspx", page, filter)));
            string one = admin.Post("webpage/Youhui_Daijinquan.aspx", page, "txtteamid=&txtparent=&txtcode=h14code07&ddlstate=&buttontype=" + Uri.EscapeDataString("筛选"));
            Assert.Equal("H14K07", Cards(one));

            string xls = admin.Post("webpage/Youhui_Daijinquan.aspx", page, filter.Replace(Uri.EscapeDataString("筛选"), Uri.EscapeDataString("下载")));
            Assert.Contains("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", admin.Disposition);
            Assert.Equal(8, Regex.Matches(xls, "<td>H14K\\d+</td>").Count);

            Assert.Equal("删除成功!", Message(admin.Get("webpage/" + AdminTests.Link(one, "Youhui_Daijinquan.aspx?cardremove=H14K07&"))));
            Assert.Equal(0, site.Sql("select count(*) from Card where Id='H14K07'"));

            // the pager's postback carries buttontype=筛选 from the page, so the filter holds on page 2
            string all = "txtteamid=&txtparent=&txtcode=&ddlstate=&buttontype=" + Uri.EscapeDataString("筛选");
            page = admin.Post("webpage/Youhui_Daijinquan.aspx", page, all);
            int total = (int)site.Sql("select count(*) from Card");
            Assert.Contains("buttontype\" value=\"筛选\"", page);
            string second = admin.Post("webpage/Youhui_Daijinquan.aspx", page, all + "&__EVENTTARGET=AspNetPager1&__EVENTARGUMENT=2");
            Assert.Equal(Math.Min(30, total - 30), Regex.Matches(second, "cardremove=").Count);
            foreach (string id in Cards(second).Split(' ')) if (id != "") Assert.DoesNotContain("<td>" + id + "</td>", page);
        }

        private static string Cards(string page)
        {
            List<string> ids = new List<string>();
            foreach (Match m in Regex.Matches(page, "<td>(H14K\\d+)</td>")) ids.Add(m.Groups[1].Value);
            ids.Sort();
            return string.Join(" ", ids);
        }
    }
}
