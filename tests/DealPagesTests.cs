using System;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// Rows for the deal pages: two cities, one merchant, deals of the three types, running, ended and not
    /// yet started. They are removed again when the class is done, so the other areas' home-page tests
    /// see no deal of ours.
    /// </summary>
    public class DealPagesData : IDisposable
    {
        public Site Site;
        public int CityA, CityB, Partner, DealA, DealA2, DealB, Ended, Failed, Unstarted, Seconds, SecondsLater, Goods;

        public void Load(Site site)
        {
            Site = site;
            site.Sql("insert into Category(Zone,Name,Ename,Sort_order,Display) values('city','七甲城','dp7a',0,'Y')");
            site.Sql("insert into Category(Zone,Name,Ename,Sort_order,Display) values('city','七乙城','dp7b',0,'Y')");
            CityA = Id("select id from Category where Ename='dp7a'");
            CityB = Id("select id from Category where Ename='dp7b'");
            site.Sql("insert into Partner(Username,Password,Title,Homepage,Phone,Address,Other,[Open],Image,Image1,Image2,Contact,Location,City_id,Group_id)"
                + " values('dp7shop','x','七号老店','http://dp7.test','010-70707','七号大街','百年老店dp7','Y','/upfile/dp7.jpg','','','王七','近地铁'," + CityA + ",0)");
            Partner = Id("select id from Partner where Username='dp7shop'");
            DealA = Deal("dp7甲城烤鸭", CityA, 50, 100, 10, 25, "normal", 900000, -1, 48);
            DealA2 = Deal("dp7甲城火锅", CityA, 70, 140, 1, 4, "normal", 899999, -1, 24);
            DealB = Deal("dp7乙城小笼", CityB, 30, 60, 5, 3, "normal", 900000, -1, 72);
            Ended = Deal("dp7已结束成功", CityA, 20, 40, 5, 8, "normal", 0, -120, -48);
            Failed = Deal("dp7已结束失败", CityA, 20, 40, 50, 8, "normal", 0, -120, -48);
            Unstarted = Deal("dp7未开始", CityA, 20, 40, 5, 0, "normal", 0, 48, 120);
            Seconds = Deal("dp7秒杀手机", CityA, 1, 999, 1, 2, "seconds", 0, -1, 24);
            Deal("dp7秒杀电视", CityA, 1, 999, 1, 0, "seconds", 0, -1, 24);
            SecondsLater = Deal("dp7秒杀未开始", CityA, 1, 999, 1, 0, "seconds", 0, 24, 48);
            Goods = Deal("dp7热销茶叶", CityA, 88, 128, 1, 9, "goods", 0, -1, 240);
            for (int i = 1; i <= 11; i++) Deal("dp7往期" + i, CityA, 10, 20, 1, 3, "normal", 0, -24 * (i + 3), -24 * (i + 1));
        }

        private int Deal(string title, int city, decimal price, decimal market, int min, int now, string type, int sort, int beginHours, int endHours)
        {
            Site.Sql("insert into Team(Title,Product,Summary,Detail,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Team_type,Sort_order,Begin_time,End_time,Image,Buyonce,Notice,Userreview,Systemreview,Image1,Image2,Flv,Delivery,State)"
                + " values('" + title + "','" + title + "','" + title + "简介','" + title + "详情'," + city + "," + Partner + "," + price + "," + market + "," + min + ",0," + now + ",5,'" + type + "'," + sort
                + ",'" + DateTime.Now.AddHours(beginHours).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddHours(endHours).ToString("yyyy-MM-dd HH:mm:ss") + "','/upfile/dp7.jpg','N','','','','','','','coupon','none')");
            return Id("select max(id) from Team where Title='" + title + "'");
        }

        private int Id(string sql)
        {
            return Convert.ToInt32(Site.Sql(sql));
        }

        public void Dispose()
        {
            if (Site == null) return;
            Site.Sql("delete from Team where Title like 'dp7%'");
            Site.Sql("delete from Partner where Username='dp7shop'");
            Site.Sql("delete from Category where Ename like 'dp7%'");
            Site.Sql("delete from Friendlink where Title like 'dp7%'");
        }
    }

    /// <summary>
    /// Today's deal by city, the deal pages, the deal lists, the multi-deal home page, the sidebar blocks,
    /// help and about, the merchant directory, and the API and RSS, driven over HTTP as a user does.
    /// </summary>
    [Collection("site")]
    public class DealPagesTests : IClassFixture<DealPagesData>
    {
        private readonly Site site;
        private readonly DealPagesData d;

        public DealPagesTests(Site site, DealPagesData data)
        {
            this.site = site;
            d = data;
            lock (data)
            {
                if (data.Site == null) data.Load(site);
            }
        }

        /// <summary>
        /// A browser that has chosen a city through the header's link.
        /// </summary>
        private Browser InCity(string ename)
        {
            Browser b = new Browser(site);
            b.Get("city.aspx?ename=" + ename);
            return b;
        }

        /// <summary>
        /// Posts the pager's link for a page, as its javascript:__doPostBack link does.
        /// </summary>
        private static string PageTo(Browser b, string path, string page, int index)
        {
            string form = Regex.Replace(page, "<input type=\"hidden\" name=\"__EVENT\\w+\"[^>]*>", "");
            return b.Post(path, form, "__EVENTTARGET=pager&__EVENTARGUMENT=" + index);
        }

        [Fact]
        public void TodaysDealFollowsTheChosenCity()
        {
            Browser b = InCity("dp7a");
            Assert.Equal("/index.aspx", b.Location);
            string page = b.Get("index.aspx");
            Assert.Contains("dp7甲城烤鸭", page);
            Assert.Contains("<strong>¥50</strong>", page);
            Assert.Contains("25 人已购买", page);
            Assert.Matches("剩余时间：<span class=\"counter\" diff=\"1[0-9]{8}\"", page);
            Assert.Contains("city.aspx?ename=dp7b", page);
            page = b.Get("city.aspx?ename=dp7b");
            Assert.Contains("dp7乙城小笼", page);
            Assert.DoesNotContain("dp7甲城烤鸭", page);
            Assert.Contains("当前城市: <b>七乙城</b>", page);
            // any page takes ?ename= and comes back to itself with n=
            page = b.Get("index.aspx?ename=dp7a");
            Assert.Contains("dp7甲城烤鸭", page);
            Assert.Contains("没有这个城市", b.Get("city.aspx?ename=dp7nowhere"));
        }

        [Fact]
        public void DealPageShowsEachTypeAndEndedDeals()
        {
            Browser b = InCity("dp7a");
            string page = b.Get("team.aspx?id=" + d.DealA);
            Assert.Contains("今日团购：<a href=\"/team.aspx?id=" + d.DealA + "\">dp7甲城烤鸭</a>", page);
            Assert.Contains("/ajax/car.aspx?id=" + d.DealA, page);
            Assert.Contains("团购已结束", b.Get("team.aspx?id=" + d.Ended));
            page = b.Get("team.aspx?id=" + d.Failed);
            Assert.Contains("团购失败，未达到最低团购人数", page);
            Assert.DoesNotContain("ajax/car.aspx", page);
            Assert.Contains("团购尚未开始", b.Get("team.aspx?id=" + d.Unstarted));
            page = b.Get("team.aspx?id=" + d.Seconds);
            Assert.Contains("今日秒杀", page);
            Assert.Contains("/team/buy.aspx?id=" + d.Seconds, page);
            Assert.Contains("javascript: alert('秒杀还未开始...')", b.Get("team.aspx?id=" + d.SecondsLater));
            page = b.Get("team.aspx?id=" + d.Goods);
            Assert.Contains("今日热销", page);
            Assert.Contains("dp7秒杀手机", page);
        }

        [Fact]
        public void UnknownOrNonNumericDealIdShowsNothing()
        {
            Browser b = InCity("dp7a");
            Assert.Equal("", b.Get("team.aspx?id=abc").Trim());
            Assert.Equal("", b.Get("team.aspx?id=99999999").Trim());
            Assert.Contains("参数错误！", b.Get("partner.aspx?id=abc"));
            Assert.Contains("参数错误！", b.Get("partner.aspx?id=99999999"));
            Assert.Contains("参数有误！", b.Get("team/index.aspx?gid=abc"));
        }

        [Fact]
        public void DealListsShowTheirDealsAndPage()
        {
            Browser b = InCity("dp7a");
            string page = b.Get("team/index.aspx");
            Match info = Regex.Match(page, "共(\\d+)条 1/(\\d+)页");
            Assert.True(info.Success && int.Parse(info.Groups[2].Value) >= 2, page);
            string second = PageTo(b, "team/index.aspx", page, 2);
            Assert.Contains("共" + info.Groups[1].Value + "条 2/", second);
            Assert.NotEqual(Regex.Match(page, "<ul class=\"deals\">.*?</ul>", RegexOptions.Singleline).Value,
                Regex.Match(second, "<ul class=\"deals\">.*?</ul>", RegexOptions.Singleline).Value);
            page = b.Get("team/current.aspx");
            Assert.Contains("七甲城正在进行的团购", page);
            Assert.Contains("dp7甲城火锅", page);
            Assert.DoesNotContain("dp7乙城小笼", page);
            Assert.Contains("折扣：<strong class=\"discount\">5折</strong>", page);
            page = b.Get("team/seconds.aspx");
            Assert.Contains("dp7秒杀电视", page);
            Assert.DoesNotContain("dp7热销茶叶", page);
            Assert.Contains("dp7热销茶叶", b.Get("team/goods.aspx"));
        }

        [Fact]
        public void PastDealsLinkEachPictureAndShowFailuresWhenAsked()
        {
            Browser b = InCity("dp7a");
            Assert.Contains("class=\"isopenlink\" title=\"dp7已结束成功\" target=\"_blank\"></a>", b.Get("team/index.aspx?id=" + d.Ended));
            object failure = site.Sql("select Displayfailure from [system] where Id=1");
            site.Sql("update [system] set Displayfailure=1 where Id=1");
            try
            {
                Assert.Contains("dp7已结束失败", b.Get("team/index.aspx?typeid=2&id=" + d.Failed));
                site.Sql("update [system] set Displayfailure=0 where Id=1");
                Assert.DoesNotContain("dp7已结束失败", b.Get("team/index.aspx?typeid=2&id=" + d.Failed));
            }
            finally
            {
                site.Sql("update [system] set Displayfailure=" + failure + " where Id=1");
            }
        }

        [Fact]
        public void ASecondsDealWithoutAPerUserLimitTakesRepeatBuyers()
        {
            Browser b = site.SignUp("dp7again", "pass123");
            int user = Convert.ToInt32(site.Sql("select Id from [User] where Username='dp7again'"));
            foreach (int deal in new[] { d.Seconds, d.Goods }) site.Sql("insert into [Order](User_id,Team_id,State,Quantity,Price,Origin,Money) values(" + user + "," + deal + ",'pay',1,1,1,1)");
            site.Sql("update Team set Max_number=100, Per_number=0 where Id=" + d.Seconds + " or Id=" + d.Goods);
            try
            {
                Assert.DoesNotContain("达到上限", b.Get("team.aspx?id=" + d.Seconds));
                Assert.DoesNotContain("达到上限", b.Get("UserControls/treemore2.aspx?id=" + d.Seconds));
                Assert.DoesNotContain("达到上限", b.Get("team.aspx?id=" + d.Goods));
            }
            finally
            {
                site.Sql("update Team set Max_number=0, Per_number=5 where Id=" + d.Seconds + " or Id=" + d.Goods);
                site.Sql("delete from [Order] where User_id=" + user);
            }
        }

        [Fact]
        public void ADealsPagesDescribeItAndAskAboutIt()
        {
            site.Sql("update Team set Summary='Tom & Jerry <b>' where Id=" + d.DealA2);
            try
            {
                Browser b = InCity("dp7a");
                string page = b.Get("UserControls/treemore2.aspx?id=" + d.DealA2);
                Assert.Contains("<meta name=\"description\" content=\"Tom &amp; Jerry &lt;b&gt;\" />", page);
                Assert.Contains("team/ask.aspx?id=" + d.DealA2, page);
                Assert.Contains("<meta name=\"description\" content=\"Tom &amp; Jerry &lt;b&gt;\" />", b.Get("team.aspx?id=" + d.DealA2));
            }
            finally
            {
                site.Sql("update Team set Summary='dp7甲城火锅简介' where Id=" + d.DealA2);
            }
        }

        [Fact]
        public void MultiDealHomePageWhenTheSettingsAskForIt()
        {
            Browser b = InCity("dp7a");
            Assert.DoesNotContain("今日其他团购</h2>", b.Get("index.aspx"));
            site.Sql("update [system] set Needmoretuan=1 where Id=1");
            try
            {
                string page = b.Get("index.aspx");
                Assert.Contains("今日其他团购</h2>", page);
                Assert.Contains("dp7甲城烤鸭", page);
                Assert.Contains("dp7甲城火锅", page);
            }
            finally
            {
                site.Sql("update [system] set Needmoretuan=0 where Id=1");
            }
        }

        [Fact]
        public void DealPageShowsTheSidebarBlocks()
        {
            object credit = site.Sql("select Invitecredit from [system] where Id=1");
            object bulletin = site.Sql("select bulletin from [system] where Id=1");
            site.Sql("update [system] set Invitecredit=5, bulletin='{\"0\":\"dp7全站公告\",\"" + d.CityA + "\":\"dp7本城公告\"}' where Id=1");
            try
            {
                string page = InCity("dp7a").Get("team.aspx?id=" + d.DealA);
                string side = page.Substring(page.IndexOf("id=\"sidebar\""));
                Assert.Contains("今日其他团购", side);
                Assert.Contains("dp7甲城火锅", side);
                Assert.Contains("dp7全站公告", side);
                Assert.Contains("七甲城</strong>：dp7本城公告", side);
                Assert.Contains("获得 5 元返利", side);
                Assert.Contains("team/ask.aspx?id=" + d.DealA, side);
                Assert.Contains("vote/index.aspx", side);
                Assert.Contains("name=\"left_email\"", side);
                Assert.Contains("value=\"" + d.CityA + "\"", side);
                Assert.Contains("feedback/seller.aspx", side);
                Assert.Matches("share\\.php\\?url=http%3a%2f%2f127\\.0\\.0\\.1%3a\\d+%2fteam\\.aspx%3fid%3d" + d.DealA, page);
            }
            finally
            {
                site.Sql("update [system] set Invitecredit=" + credit + ", bulletin=" + (bulletin is string ? "'" + ((string)bulletin).Replace("'", "''") + "'" : "null") + " where Id=1");
            }
        }

        [Fact]
        public void HelpAndAboutShowTheSavedTextAndFriendLinks()
        {
            site.Sql("update [Page] set Value='<p>dp7玩法说明</p>' where Id='help_tour'");
            site.Sql("update [Page] set Value='<p>dp7招聘厨师</p>' where Id='about_job'");
            site.Sql("insert into Friendlink(Title,url,Logo,Sort_order) values('dp7友站','http://dp7friend.test','',1)");
            site.Sql("insert into Friendlink(Title,url,Logo,Sort_order) values('dp7图站','http://dp7pic.test','/upfile/dp7.png',2)");
            Browser b = InCity("dp7a");
            string page = b.Get("help/tour.aspx");
            Assert.Contains("<p>dp7玩法说明</p>", page);
            Assert.Contains("class=\"blockvote\"", page);
            Assert.Contains("<p>dp7招聘厨师</p>", b.Get("about/job.aspx"));
            foreach (string path in new[] { "help/faqs.aspx", "help/dallavan.aspx", "help/api.aspx", "about/contact.aspx", "about/privacy.aspx" })
                Assert.Contains("<ul class=\"nav\"><li", b.Get(path));
            page = b.Get("help/link.aspx");
            Assert.Contains("<a href='http://dp7friend.test' target=\"_blank\">dp7友站</a>", page);
            Assert.Contains("<img src=\"/upfile/dp7.png\" alt=\"dp7图站\" />", page);
        }

        [Fact]
        public void MerchantDirectoryAndOneMerchantsPage()
        {
            Browser b = InCity("dp7a");
            string page = b.Get("partner/index.aspx");
            Assert.Contains("<a href=\"/partner.aspx?id=" + d.Partner + "\" title=\"七号老店\"", page);
            Assert.Contains("百年老店dp7", page);
            page = b.Get("partner.aspx?id=" + d.Partner);
            Assert.Contains("<h2>七号老店</h2>", page);
            Assert.Contains("010-70707", page);
            Assert.Contains("共21条 1/6页", page);
            string second = PageTo(b, "partner.aspx?id=" + d.Partner, page, 2);
            Assert.Contains("共21条 2/6页", second);
            Assert.Contains("<td>团购次数</td><td>21</td>", second);
            Assert.Contains("/team.aspx?id=", second);
        }

        [Fact]
        public void ApiAndFeedListTheRunningDeals()
        {
            Browser b = InCity("dp7a");
            XmlDocument api = new XmlDocument();
            api.LoadXml(b.Get("API.aspx?key=deals&city=dp7b"));
            Assert.Equal(1, api.SelectNodes("/deals/deal").Count);
            Assert.Equal("dp7乙城小笼", api.SelectSingleNode("/deals/deal/title").InnerText);
            Assert.EndsWith("team.aspx?id=" + d.DealB, api.SelectSingleNode("/deals/deal/url").InnerText);
            Assert.Equal("七乙城", api.SelectSingleNode("/deals/deal/city").InnerText);
            Assert.Equal("七号老店", api.SelectSingleNode("/deals/deal/shop").InnerText);

            XmlDocument all = new XmlDocument();
            all.LoadXml(b.Get("api/api.aspx"));
            string loc = all.OuterXml;
            Assert.Contains("team.aspx?id=" + d.DealA + "</loc>", loc);
            Assert.Contains("team.aspx?id=" + d.DealB + "</loc>", loc);
            Assert.DoesNotContain("team.aspx?id=" + d.Ended + "</loc>", loc);
            Assert.DoesNotContain("team.aspx?id=" + d.Seconds + "</loc>", loc);

            XmlDocument rss = new XmlDocument();
            rss.LoadXml(b.Get("feed.aspx?ename=dp7a"));
            string items = rss.SelectSingleNode("/rss/channel").InnerXml;
            Assert.Contains("dp7甲城烤鸭", items);
            Assert.Contains("/team.aspx?id=" + d.DealA + "</link>", items);
            Assert.DoesNotContain("dp7乙城小笼", items);
            Assert.DoesNotContain("dp7已结束成功", items);
        }
    }
}
