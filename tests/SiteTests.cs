using System;
using System.IO;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// Install, sign-up, sign-in, the home page and the admin dashboard, driven over HTTP as a user does.
    /// </summary>
    [Collection("site")]
    public class SiteTests
    {
        private readonly Site site;
        private static Browser admin;

        public SiteTests(Site site)
        {
            this.site = site;
            lock (typeof(SiteTests))
            {
                if (admin == null)
                {
                    admin = new Browser(site);
                    admin.Post("account/Login.aspx", admin.Get("webpage/Index.aspx"), "username=boss&password=secret1");
                }
            }
        }

        [Fact]
        public void InstallWroteTheConnectionAndLocksItself()
        {
            Assert.Contains("server=127.0.0.1," + Site.SqlPort + ";database=tuan", File.ReadAllText(Path.Combine(site.Root, "web/database.config")));
            Assert.Contains("install.ok", new Browser(site).Get("install.aspx"));
        }

        [Fact]
        public void FirstAccountIsTheAdministratorAndSeesTheDashboard()
        {
            Assert.Equal("Y", site.Sql("select Manager from [User] where Username='boss'"));
            string page = admin.Get("webpage/Index.aspx");
            Assert.Equal("/webpage/Index.aspx", admin.Location);
            Assert.Contains("本周统计", page);
            Assert.Matches("[1-9][0-9]*个", page);
        }

        [Fact]
        public void TheFirstAccountOpensTheAdminDialogsRightAfterSignUp()
        {
            string id = site.Sql("select Id from [User] where Username='boss'").ToString();
            Assert.Contains("\"type\":\"dialog\"", site.Boss.Get("ajax/manage.aspx?action=userview&id=" + id));
        }

        [Fact]
        public void LaterAccountsAreNotAdministratorsAndAreSentToSignIn()
        {
            Browser b = site.SignUp("buyer1", "pass123");
            Assert.Equal("N", site.Sql("select isnull(Manager,'N') from [User] where Username='buyer1'"));
            b.Get("webpage/Index.aspx");
            Assert.Equal("/account/Login.aspx", b.Location);
            Browser anonymous = new Browser(site);
            anonymous.Get("webpage/Index.aspx");
            Assert.Equal("/account/Login.aspx", anonymous.Location);
        }

        [Fact]
        public void SignInChecksThePasswordAndReturnsToTheSavedPage()
        {
            site.SignUp("buyer2", "pass123");
            Browser b = new Browser(site);
            string form = b.Get("webpage/Index.aspx");
            Assert.Equal("/account/Login.aspx", b.Location);
            string page = b.Post("account/Login.aspx", form, "username=buyer2&password=wrong");
            Assert.Contains("用户名或密码错误", page);
            b.Post("account/Login.aspx", page, "username=boss@x.test&password=secret1");
            Assert.Equal("/webpage/Index.aspx", b.Location);
        }

        [Fact]
        public void HomePageShowsTodaysDeal()
        {
            Browser b = new Browser(site);
            site.Sql("insert into Team(Title,Summary,Detail,Image,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,Begin_time,End_time,Expire_time,State,Buyonce,Conduser)"
                + " values('今日测试团购','s','d','','normal',0,0,9.9,40,10,100,3,1,'coupon','" + DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','"
                + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "','none','N','N')");
            string page = b.Get("index.aspx");
            Assert.Contains("今日测试团购", page);
            Assert.Contains("ajax/car.aspx?id=", page);
            // ended, so that it is nobody else's deal of today
            site.Sql("update Team set End_time='2000-01-01 00:00:00' where Title='今日测试团购'");
        }
    }
}
