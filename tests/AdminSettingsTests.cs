using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The admin's settings, marketing, surveys, backup and restore and upgrade check, driven over HTTP.
    /// </summary>
    [Collection("site")]
    public class AdminSettingsTests
    {
        private readonly Site site;
        private static Browser admin;

        public AdminSettingsTests(Site site)
        {
            this.site = site;
            lock (typeof(AdminSettingsTests))
            {
                if (admin == null) admin = Admin();
            }
        }

        /// <summary>The administrator: the first account, boss, that the site fixture signed up.</summary>
        private Browser Admin()
        {
            Browser b = new Browser(site);
            b.Post("account/Login.aspx", b.Get("webpage/Index.aspx"), "username=boss@x.test&password=secret1");
            return b;
        }

        /// <summary>
        /// Submits the form on a page as a browser does: every field with its current value, some of them changed.
        /// </summary>
        private string Submit(string path, string changes, string page = null)
        {
            page = page ?? admin.Get(path);
            Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
            foreach (Match m in Regex.Matches(page, "<input([^>]*)>"))
            {
                string a = m.Groups[1].Value, name = Attr(a, "name"), type = (Attr(a, "type") ?? "text").ToLower();
                if (name == null || name.StartsWith("__") || type == "submit" || type == "file") continue;
                if ((type == "radio" || type == "checkbox") && !a.Contains("checked")) continue;
                Add(fields, name, WebUtility.HtmlDecode(Attr(a, "value") ?? ""));
            }
            foreach (Match m in Regex.Matches(page, "<select[^>]*name=[\"']([^\"']*)[\"'][^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>");
                Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected")) ?? options.Cast<Match>().FirstOrDefault();
                if (chosen != null) fields[m.Groups[1].Value] = new List<string> { Attr(chosen.Groups[1].Value, "value") ?? "" };
            }
            foreach (Match m in Regex.Matches(page, "<textarea[^>]*name=[\"']([^\"']*)[\"'][^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                fields[m.Groups[1].Value] = new List<string> { WebUtility.HtmlDecode(m.Groups[2].Value) };
            }
            foreach (string pair in changes.Split('&'))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                fields[kv[0]] = new List<string> { kv[1] };
            }
            string body = string.Join("&", fields.SelectMany(f => f.Value.Select(v => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(v))));
            return admin.Post(path, page, body);
        }

        private static string Attr(string attributes, string name)
        {
            Match m = Regex.Match(attributes, "\\b" + name + "=(\"([^\"]*)\"|'([^']*)')");
            return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        private static void Add(Dictionary<string, List<string>> fields, string name, string value)
        {
            if (!fields.ContainsKey(name)) fields[name] = new List<string>();
            fields[name].Add(value);
        }

        private string Setting(string column)
        {
            return Convert.ToString(site.Sql("select " + column + " from [system] where Id=1"));
        }

        private static string Today(int days = 0)
        {
            return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd");
        }

        private int NewId(string table)
        {
            return Convert.ToInt32(site.Sql("select max(id) from " + table));
        }

        // ---- settings ----

        [Fact]
        public void BasicSettingsShowTheNewNameInTheSiteHeader()
        {
            string abbreviation = Setting("abbreviation");
            Assert.Contains("设置成功", Submit("webpage/shezhi_jiben.aspx", "abbreviation=H15店&save=保存"));
            try
            {
                Assert.Contains("<b>H15店</b>", new Browser(site).Get("index.aspx"));
            }
            finally
            {
                site.Sql("update [system] set abbreviation=N'" + abbreviation + "' where Id=1");
            }
        }

        [Fact]
        public void FeatureSwitchHidesAndShowsTheCartMenu()
        {
            string before = Setting("GouwuChe");
            try
            {
                Submit("webpage/SheZhi_XuanXiang.aspx", "gouwuChe=0&commit=保存");
                Assert.DoesNotContain("/shopcart/show.aspx", new Browser(site).Get("index.aspx"));
                Submit("webpage/SheZhi_XuanXiang.aspx", "gouwuChe=1&commit=保存");
                Assert.Contains("/shopcart/show.aspx\">购物车", new Browser(site).Get("index.aspx"));
            }
            finally
            {
                site.Sql("update [system] set GouwuChe=" + before + " where Id=1");
            }
        }

        [Fact]
        public void PageTextIsSavedAndShownOnTheAboutPages()
        {
            foreach (string page in new[] { "us", "terms" })
            {
                string before = Convert.ToString(site.Sql("select Value from Page where Id='about_" + page + "'"));
                string chosen = Submit("webpage/SheZhi_YeMian.aspx", "DropDownList1=about_" + page);
                Assert.Contains("textarea", chosen);
                Assert.Contains("设置成功", Submit("webpage/SheZhi_YeMian.aspx", "pageContent=<p>关于我们 h15 " + page + "</p>&save=保存", chosen));
                Assert.Equal("<p>关于我们 h15 " + page + "</p>", site.Sql("select Value from Page where Id='about_" + page + "'"));
                string shown = new Browser(site).Get("about/" + page + ".aspx");
                Assert.Contains("<li class=\"current\"><a href=\"/about/" + page + ".aspx\">", shown);
                Assert.Contains("<div class=\"page-text\"><p>关于我们 h15 " + page + "</p></div>", shown);
                site.Sql("update Page set Value=N'" + before.Replace("'", "''") + "' where Id='about_" + page + "'");
            }
        }

        [Fact]
        public void GatewayKeysAreStored()
        {
            string mid = Setting("alipaymid"), sec = Setting("alipaysec");
            string page = Submit("webpage/SheZhi_Zhifu.aspx", "alipay_mid=2088h15&alipay_sec=h15secret");
            Assert.Contains("value=\"2088h15\"", page);
            Assert.Equal("h15secret", Setting("alipaysec"));
            site.Sql("update [system] set alipaymid=N'" + mid + "', alipaysec=N'" + sec + "' where Id=1");
        }

        [Fact]
        public void SmtpSettingsAreUsedByTheNextMail()
        {
            string from = Setting("mailfrom");
            Submit("webpage/SheZhi_Youjian.aspx", "mail_form=h15sender@x.test&mail_interval=5");
            try
            {
                Assert.Equal("h15sender@x.test", Setting("mailfrom"));
                admin.Post("webpage/YingXiao_YoujianYingxiao.aspx", null, "emails=smtp-h15@x.test&title=h15 smtp check&content=hi");
                Assert.Contains("<h15sender@x.test>", WaitForMail("h15 smtp check"));
            }
            finally
            {
                site.Sql("update [system] set mailfrom=N'" + from + "' where Id=1");
            }
        }

        [Fact]
        public void MailIntervalThatIsNoNumberIsRefused()
        {
            Assert.Contains("发送间隔请输入数字", Submit("webpage/SheZhi_Youjian.aspx", "mail_form=h3sender@x.test&mail_interval="));
        }

        [Fact]
        public void SmsAccountIsStored()
        {
            string user = Setting("smsuser"), pass = Setting("smspass");
            Assert.Contains("value=\"h15sms\"", Submit("webpage/SheZhi_Duanxin.aspx", "sms_user=h15sms&sms_pass=h15pass&sms_interval=30"));
            Assert.Equal("h15pass", Setting("smspass"));
            site.Sql("update [system] set smsuser=N'" + user + "', smspass=N'" + pass + "' where Id=1");
        }

        [Fact]
        public void ChosenSkinIsLinkedByTheHeaderAndTheDefaultLinksNone()
        {
            string page = admin.Post("webpage/SheZhi_Pifu.aspx", null, "theme=blue");
            Assert.Contains("value='blue' selected", page);
            Assert.Equal("blue", Setting("skintheme"));
            string style = "<link rel=\"stylesheet\" type=\"text/css\" href=\"/upfile/theme/blue/style.css\" />";
            Assert.Contains(style, new Browser(site).Get("index.aspx"));
            Assert.Contains("value='' selected", admin.Post("webpage/SheZhi_Pifu.aspx", null, "theme="));
            Assert.DoesNotContain(style, new Browser(site).Get("index.aspx"));
        }

        [Fact]
        public void AnnouncementShowsOnTheDealPageOnlyInItsDateRange()
        {
            Submit("webpage/SheZhi_Guangao.aspx", "txttitle=h15 now&locationname=h15 notice today&txtstart=" + Today() + "&txtend=" + Today(3) + "&ddllocation=1&txtheight=1&ddldisplay=1&Button2=确定");
            Assert.Equal("/webpage/SheZhi_GongGaoList.aspx", admin.Location);
            Submit("webpage/SheZhi_Guangao.aspx", "txttitle=h15 later&locationname=h15 notice next month&txtstart=" + Today(30) + "&txtend=" + Today(33) + "&ddllocation=1&txtheight=1&ddldisplay=1&Button2=确定");
            site.Sql("insert into Team(Title,Summary,Detail,Image,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,Begin_time,End_time,Expire_time,State,Buyonce,Conduser)"
                + " values('h15 notice deal','s','d','','normal',0,0,9.9,40,10,100,3,1,'coupon','" + Today(-1) + "','" + Today(2) + "','" + Today(30) + "','none','N','N')");
            string deal = new Browser(site).Get("team.aspx?id=" + NewId("Team"));
            Assert.Contains("h15 notice today", deal);
            Assert.DoesNotContain("h15 notice next month", deal);
        }

        [Fact]
        public void ApiTemplateIsWrittenToTheTemplateFolder()
        {
            Assert.Contains("api接口生成成功", Submit("webpage/SheZhi_api.aspx", "txtapi=h15test&txtcontent=<deal>{title}</deal>&commit=提交"));
            Assert.Equal("<deal>{title}</deal>", File.ReadAllText(Path.Combine(site.Root, "web/apitemplate/h15test.htm")).TrimStart('\uFEFF'));
            Assert.Contains("api接口名称无效", Submit("webpage/SheZhi_api.aspx", "txtapi=../h15escape&txtcontent=x&commit=提交"));
        }

        [Fact]
        public void UpgradeCheckReportsNoNewerVersion()
        {
            string page = admin.Get("webpage/SheZhi_Shengji.aspx");
            Assert.Contains("<td id=\"newversion\">是</td>", page);
            Assert.Contains("<td id=\"serverversion\">1.0</td>", page);
        }

        [Fact]
        public void MistakenSettingsAreRefused()
        {
            string chosen = Submit("webpage/SheZhi_YeMian.aspx", "DropDownList1=about_job");
            Assert.Contains("您没有选择项", Submit("webpage/SheZhi_YeMian.aspx", "DropDownList1=-1&pageContent=x&save=保存", chosen));
            string shu = Setting("Guowushu");
            Assert.Contains("输入的购物数格式不正确", Submit("webpage/SheZhi_XuanXiang.aspx", "txtshu=many&commit=保存"));
            Assert.Equal(shu, Setting("Guowushu"));
            Assert.Contains("请输入数字", Submit("webpage/SheZhi_Guangao.aspx", "txttitle=h15 bad&locationname=h15 bad height&txtheight=tall&Button2=确定"));
            Assert.Equal(0, site.Sql("select count(*) from Location where locationname='h15 bad height'"));
        }

        // ---- marketing ----

        private string WaitForMail(string text)
        {
            for (int i = 0; i < 50 && !site.Mails.Contains(text); i++) System.Threading.Thread.Sleep(100);
            return site.Mails;
        }

        [Fact]
        public void MarketingMailReachesThreeAddresses()
        {
            string page = admin.Post("webpage/YingXiao_YoujianYingxiao.aspx", null, "emails=" + Uri.EscapeDataString("m1-h15@x.test\r\nm2-h15@x.test\r\nm3-h15@x.test")
                + "&title=h15 sale&content=" + Uri.EscapeDataString("<p>sale</p>"));
            Assert.Contains("发送成功", page);
            Assert.Contains("m1-h15@x.test, m2-h15@x.test, m3-h15@x.test", WaitForMail("h15 sale"));
        }

        /// <summary>Two cities of this test's own, with three users, two subscribers, a deal with three orders and two coupons.</summary>
        private static int[] downloadData;
        private int[] DownloadData()
        {
            lock (typeof(AdminSettingsTests))
            {
                if (downloadData != null) return downloadData;
                int a = 91501, b = 91502;
                site.Sql("insert into Category(Id,Zone,Name,Ename,Letter,Sort_order,Display) values(" + a + ",'city',N'h15甲','h15a','H',0,'Y')");
                site.Sql("insert into Category(Id,Zone,Name,Ename,Letter,Sort_order,Display) values(" + b + ",'city',N'h15乙','h15b','H',0,'Y')");
                string[] users = { "h15d1,M,Y," + a, "h15d2,F,N," + a, "h15d3,F,Y," + b };
                foreach (string u in users)
                {
                    string[] f = u.Split(',');
                    site.Sql("insert into [User](Email,Username,Realname,Password,Gender,Newbie,Mobile,City_id,Enable,Manager,Create_time) values('" + f[0] + "@x.test','" + f[0]
                        + "','R" + f[0] + "','x','" + f[1] + "','" + f[2] + "','139" + f[0] + "'," + f[3] + ",'Y','N','" + Today() + "')");
                }
                site.Sql("insert into Mailer(Email,City_id,Secret) values('h15sub1@x.test'," + a + ",'s')");
                site.Sql("insert into Mailer(Email,City_id,Secret) values('h15sub2@x.test'," + b + ",'s')");
                site.Sql("insert into Team(Title,Summary,Detail,Image,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,Begin_time,End_time,Expire_time,State,Buyonce,Conduser)"
                    + " values('h15 download deal','s','d','','normal'," + a + ",0,9.9,40,10,100,3,1,'coupon','" + Today(-1) + "','" + Today(2) + "','" + Today(30) + "','none','N','N')");
                int team = NewId("Team");
                string[] orders = { "h15pay1,alipay,pay", "h15pay2,credit,pay", "h15pay3,alipay,unpay" };
                foreach (string o in orders)
                {
                    string[] f = o.Split(',');
                    site.Sql("insert into [Order](Pay_id,Service,User_id,Team_id,City_id,State,Quantity,Realname,Mobile,Express_id,Price,Money,Origin,Credit,Card,Fare,Create_time)"
                        + " values('" + f[0] + "','" + f[1] + "',0," + team + "," + a + ",'" + f[2] + "',1,'r','m',0,9.9,9.9,9.9,0,0,0,'" + Today() + " 10:00:00')");
                }
                site.Sql("insert into Coupon(Id,User_id,Partner_id,Team_id,Order_id,Type,Credit,Secret,Consume,Sms,Expire_time,Create_time) values('h15cpn1',0,0," + team + ",0,'consume',0,'s1','N',0,'" + Today(30) + "','" + Today() + "')");
                site.Sql("insert into Coupon(Id,User_id,Partner_id,Team_id,Order_id,Type,Credit,Secret,Consume,Sms,Expire_time,Create_time) values('h15cpn2',0,0," + team + ",0,'consume',0,'s2','Y',0,'" + Today(30) + "','" + Today() + "')");
                return downloadData = new[] { a, b, team };
            }
        }

        [Fact]
        public void UserDownloadsSelectByCityBuyerAndGender()
        {
            int[] d = DownloadData();
            string mobiles = admin.Post("webpage/YingXiao_ShujuXiazai.aspx", null, "city_id=" + d[0]);
            Assert.Contains("h15d1@x.test", mobiles);
            Assert.Contains("h15d2@x.test", mobiles);
            Assert.DoesNotContain("h15d3@x.test", mobiles);
            string users = admin.Post("webpage/YingXiao_ShujuXiazai_User.aspx", null, "city_id=" + d[0] + "," + d[1] + "&newbie=Y&gender=F");
            Assert.Contains("h15d3@x.test", users);
            Assert.DoesNotContain("h15d1@x.test", users);
            Assert.DoesNotContain("h15d2@x.test", users);
            string emails = admin.Post("webpage/YingXiao_ShujuXiazai_Email.aspx", null, "city_id=" + d[1] + "&source[]=user,subscribe");
            Assert.Contains("h15d3@x.test", emails);
            Assert.Contains("h15sub2@x.test", emails);
            Assert.DoesNotContain("h15sub1@x.test", emails);
        }

        [Fact]
        public void DealDownloadsSelectOrdersAndCouponsByStatus()
        {
            int[] d = DownloadData();
            string orders = admin.Post("webpage/YingXiao_ShujuXiazai_Team.aspx", null, "team_id=" + d[2] + "&state[]=pay&service[]=alipay&receive=0&txtstart=" + Today(-1) + "&txtend=" + Today(1));
            Assert.Contains("h15pay1", orders);
            Assert.DoesNotContain("h15pay2", orders);
            Assert.DoesNotContain("h15pay3", orders);
            string coupons = admin.Post("webpage/YingXiao_ShujuXiazai_Youhui.aspx", null, "team_id=" + d[2] + "&consume[]=N");
            Assert.Contains("h15cpn1", coupons);
            Assert.DoesNotContain("h15cpn2", coupons);
            string noDeal = admin.Post("webpage/YingXiao_ShujuXiazai_Youhui.aspx", null, "team_id=&consume[]=Y,N");
            Assert.DoesNotContain("h15cpn", noDeal);
            Assert.Contains("<td>编号</td>".Replace("<td>", "<td align='left'>"), noDeal);
        }

        // ---- surveys ----

        private int NewQuestion(string title)
        {
            admin.Post("webpage/DiaoCha_NewPage.aspx", null, "title=" + Uri.EscapeDataString(title) + "&type=radio&is_show=1&order=5");
            return Convert.ToInt32(site.Sql("select max(id) from vote_question where Title=N'" + title + "'"));
        }

        private int NewOption(int question, string name, int input)
        {
            admin.Post("webpage/DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=" + question, null, "name=" + name + "&is_br=0&is_input=" + input + "&is_show=1&order=1");
            return Convert.ToInt32(site.Sql("select max(id) from vote_options where question_id=" + question));
        }

        [Fact]
        public void QuestionIsCreatedEditedHiddenAndDeleted()
        {
            int q = NewQuestion("h15 question one");
            Assert.Contains("<td>h15 question one</td><td>显示</td>", admin.Get("webpage/DiaoCha_Wenti.aspx"));
            Submit("webpage/DiaoCha_Wenti_Bianji.aspx?edit=" + q, "title1=h15 question edited&order_name=9&type=checkbox");
            Assert.Equal("checkbox", site.Sql("select Type from vote_question where id=" + q));
            Assert.Contains("<td>h15 question edited</td><td>隐藏</td>", admin.Get("webpage/DiaoCha_Wenti.aspx?change_show=0&show=" + q));
            string list = admin.Get("webpage/DiaoCha_Wenti.aspx?change_show=1&show=" + q);
            Assert.Contains("<td>h15 question edited</td><td>显示</td>", list);
            Assert.DoesNotContain("h15 question edited", admin.Get("webpage/" + AdminTests.Link(list, "DiaoCha_Wenti.aspx?del=" + q + "&")));
        }

        [Fact]
        public void OptionsAreAddedEditedHiddenAndDeleted()
        {
            int q = NewQuestion("h15 question two");
            Assert.Contains("DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=" + q, admin.Get("webpage/DiaoCha_Wenti_Xuanxiang.aspx?id=" + q));
            int o = NewOption(q, "h15red", 0);
            Assert.Equal("/webpage/DiaoCha_Wenti_Xuanxiang.aspx", admin.Location);
            Submit("webpage/DiaoCha_Wenti_Xuanxiang_Bianji.aspx?question_id=" + q + "&id=" + o, "name=h15crimson&is_input=1");
            Assert.Equal(1, site.Sql("select is_input from vote_options where id=" + o));
            string list = admin.Get("webpage/DiaoCha_Wenti_Xuanxiang.aspx?action=0&opid=" + o + "&id=" + q);
            Assert.Contains("<td width='300'>h15crimson</td><td width='50'>隐藏</td>", list);
            Assert.DoesNotContain("h15crimson", admin.Get("webpage/" + AdminTests.Link(list, "DiaoCha_Wenti_Xuanxiang.aspx?del=" + o + "&")));
        }

        [Fact]
        public void SurveyTextIsShownAsTextAndTheOptionOrderIsSaved()
        {
            int q = NewQuestion("h3 Tom & Jerry <b>");
            int o = NewOption(q, Uri.EscapeDataString("h3 red <b>"), 0);
            const string title = "h3 Tom &amp; Jerry &lt;b&gt;", option = "h3 red &lt;b&gt;";
            string edit = admin.Get("webpage/DiaoCha_Wenti_Xuanxiang_Bianji.aspx?question_id=" + q + "&id=" + o);
            Assert.Contains("<h2>'" + title + "</h2>", edit);
            admin.Post("webpage/DiaoCha_Wenti_Xuanxiang_Bianji.aspx?question_id=" + q + "&id=" + o, edit, "name=" + Uri.EscapeDataString("h3 red <b>")
                + "&is_br=0&is_input=0&is_show=1&ordername=7&question_id=" + q + "&options_id=" + o);
            Assert.Equal(7, Convert.ToInt32(site.Sql("select [order] from vote_options where id=" + o)));
            Assert.Contains("<td>" + option + "</td>", admin.Get("webpage/Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + q + "&title=t"));
            string texts = admin.Get("webpage/Diaocha_Fankui_Xiangqing_Content.aspx?xiangqing=" + q + "&content=" + o);
            Assert.Contains("<h2>”" + title + "“</h2>", texts);
            Assert.Contains("<h3>" + option + "</h3>", texts);
            Assert.Contains("value='" + title + "'", admin.Get("webpage/Diaocha_Bianji.aspx?bianji=" + q));
            Assert.Contains("DiaoCha_Wenti_Xuanxiang.aspx?id=" + q + "'", admin.Get("webpage/DiaoCha_SumPage.aspx"));
        }

        [Fact]
        public void AnswersShowInTheOverviewAndTheDrillDown()
        {
            int q = NewQuestion("h15 question three");
            int other = NewOption(q, "h15other", 1);
            string overview = admin.Get("webpage/DiaoCha.aspx");
            int before = int.Parse(Regex.Match(overview, "全部接受调查人次：(\\d+)").Groups[1].Value);
            // two customers answer on the survey page, each with free text
            foreach (string voter in new[] { "h15voter1", "h15voter2" })
            {
                Browser b = site.SignUp(voter, "pass123");
                Assert.Contains("您的调查结果已提交", b.Post("vote/index.aspx", b.Get("vote/index.aspx"), "q=" + q + "&op" + q + "=" + other + "&txt" + other + "=" + voter + "+says&submit=x"));
            }
            Assert.Contains("全部接受调查人次：" + (before + 2), admin.Get("webpage/DiaoCha.aspx"));
            Assert.Contains("<td>h15 question three</td><td>2(人次)</td>", admin.Get("webpage/DiaoCha_Fankui.aspx"));
            Assert.Contains("<td>h15other</td><td>2(人次)</td>", admin.Get("webpage/Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + q + "&title=t"));
            string texts = admin.Get("webpage/Diaocha_Fankui_Xiangqing_Content.aspx?xiangqing=" + q + "&content=" + other);
            Assert.Contains("<td>h15voter1</td><td>h15voter1 says</td>", texts);
            Assert.Contains("<td>h15voter2</td><td>h15voter2 says</td>", texts);
        }

        // ---- backup and restore ----

        private string Backups()
        {
            return admin.Get("webpage/index-shujuhuifu.aspx");
        }

        [Fact]
        public void WholeDatabaseBackupRestoresAChangedRow()
        {
            site.Sql("insert into Friendlink(Title,url,Logo,Sort_order) values(N'h15 link','http://h15.test','',0)");
            Assert.Contains("备份成功", admin.Post("webpage/Index_ShujuBeifen.aspx", null, "bfzl=all&tablename=&buttontype=开始备份"));
            string file = Regex.Match(Backups(), "value=\"(all_\\d+\\.sql)\"").Groups[1].Value;
            site.Sql("update Friendlink set Title=N'h15 link changed' where url='http://h15.test'");
            Assert.Contains("恢复成功", admin.Post("webpage/index-shujuhuifu.aspx", null, "filename=" + file + "&buttontype=恢复"));
            Assert.Equal("h15 link", site.Sql("select Title from Friendlink where url='http://h15.test'"));
        }

        [Fact]
        public void OneTableBackupIsListedRestoredAndDeleted()
        {
            Assert.Contains("数据表选择错误", admin.Post("webpage/Index_ShujuBeifen.aspx", null, "bfzl=one&tablename=&buttontype=开始备份"));
            admin.Post("webpage/Index_ShujuBeifen.aspx", null, "bfzl=one&tablename=Page&buttontype=开始备份");
            string file = Regex.Match(Backups(), "value=\"(Page_\\d+\\.sql)\"").Groups[1].Value;
            Assert.NotEqual("", file);
            string before = Convert.ToString(site.Sql("select Value from Page where Id='about_job'"));
            site.Sql("update Page set Value=N'h15 changed' where Id='about_job'");
            admin.Post("webpage/index-shujuhuifu.aspx", null, "filename=" + file + "&buttontype=恢复");
            Assert.Equal(before, site.Sql("select Value from Page where Id='about_job'"));
            Assert.Contains("删除备份文件:" + file + "成功", admin.Get("webpage/" + AdminTests.Link(Backups(), "index-shujuhuifu.aspx?del=" + file + "&")));
            Assert.False(File.Exists(Path.Combine(site.Root, "web/backup/" + file)));
        }

        [Fact]
        public void DeletingABackupDeletesNoFileOutsideTheBackupFolder()
        {
            string kept = Path.Combine(site.Root, "web/upfile/h3kept.txt");
            File.WriteAllText(kept, "h3");
            try
            {
                admin.Get("webpage/index-shujuhuifu.aspx?del=../upfile/h3kept.txt");
                Assert.True(File.Exists(kept));
            }
            finally
            {
                File.Delete(kept);
            }
        }
    }
}
