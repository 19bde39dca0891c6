using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The merchant back office /biz/: sign-in, deals and their sales, coupons, profile, order download, sign-out.
    /// </summary>
    [Collection("site")]
    public class BizTests
    {
        private readonly Site site;
        private static int hotpot, spa, otherDeal;

        public BizTests(Site site)
        {
            this.site = site;
            lock (typeof(BizTests))
            {
                if (hotpot == 0) Setup();
            }
        }

        /// <summary>
        /// md5(password + PassWordKey), as biz/settings and the sign-up store passwords (upper-case hex)
        /// </summary>
        private static string Hash(string text)
        {
            byte[] d = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            return BitConverter.ToString(d).Replace("-", "");
        }

        private void Setup()
        {
            site.Sql("insert into Partner(Username,Password,Title,Contact,City_id) values('h8shop','" + Hash("bizpass" + "PASSWORD_SALT_PLACEHOLDER") + "','h8 Shop','Mr Li',0)");
            site.Sql("insert into Partner(Username,Password,Title,City_id) values('h8other','" + Hash("bizpass" + "PASSWORD_SALT_PLACEHOLDER") + "','h8 Other',0)");
            object shop = site.Sql("select Id from Partner where Username='h8shop'"), other = site.Sql("select Id from Partner where Username='h8other'");
            string cols = "insert into Team(Title,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Now_number,Delivery,Begin_time,End_time,Expire_time) values(";
            string past = "'2026-01-01','2026-02-01','2027-12-01')", now = "'" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(5).ToString("yyyy-MM-dd HH:mm:ss") + "','2027-12-01')";
            StringBuilder sql = new StringBuilder(cols + "'h8 Hotpot','normal',0," + shop + ",50,100,1,3,'coupon'," + past);
            sql.Append(";" + cols + "'h8 Spa','normal',0," + shop + ",80,200,10,0,'coupon'," + now);
            for (int i = 0; i < 19; i++) sql.Append(";" + cols + "'h8 filler " + i + "','normal',0," + shop + ",1,2,10,0,'coupon'," + now);
            sql.Append(";" + cols + "'h8 Other deal','normal',0," + other + ",10,20,1,1,'coupon'," + past);
            site.Sql(sql.ToString());
            hotpot = Convert.ToInt32(site.Sql("select Id from Team where Title='h8 Hotpot'"));
            spa = Convert.ToInt32(site.Sql("select Id from Team where Title='h8 Spa'"));
            otherDeal = Convert.ToInt32(site.Sql("select Id from Team where Title='h8 Other deal'"));

            site.SignUp("h8buyer", "pass123");
            object buyer = site.Sql("select Id from [User] where Username='h8buyer'");
            string order = "insert into [Order](Pay_id,Service,User_id,Team_id,State,Quantity,Price,Money,Credit,Origin,Realname,Mobile,Zipcode,Address,Create_time,Pay_time) values(";
            site.Sql(order + "'h8-biz-1','alipay'," + buyer + "," + hotpot + ",'pay',1,50,50,0,50,'Wang Wu','13700000001','200000','8 Hotpot Street',getdate(),getdate())"
                + ";" + order + "'h8-biz-2','credit'," + buyer + "," + hotpot + ",'pay',2,50,0,100,100,'Zhao Liu','13700000002','200001','9 Credit Road',getdate(),getdate())"
                + ";" + order + "'h8-biz-3','alipay'," + buyer + "," + hotpot + ",'unpay',1,50,0,0,50,'Never Paid','13700000003','200002','1 Unpaid Lane',getdate(),null)");
            object orderId = site.Sql("select Id from [Order] where Pay_id='h8-biz-1'");
            string coupon = "insert into Coupon(Id,User_id,Partner_id,Team_id,Order_id,Secret,Consume,Expire_time,Create_time) values(";
            site.Sql(coupon + "'h8cpn4x7k2q1'," + buyer + "," + shop + "," + hotpot + "," + orderId + ",'h8SEC1','N','2027-12-01',getdate())"
                + ";" + coupon + "'h8cpn4x7k2q2'," + buyer + "," + shop + "," + hotpot + "," + orderId + ",'h8SEC2','Y','2027-12-01',getdate())"
                + ";" + coupon + "'h8cpn4x7k2q3'," + buyer + "," + shop + "," + spa + "," + orderId + ",'h8SEC3','N','2027-12-01',getdate())");
        }

        private static string SignIn(Browser b, string username, string password)
        {
            return b.Post("biz/login.aspx", null, "username=" + username + "&password=" + password);
        }

        /// <summary>
        /// A post-back raised by a control (the pager's links), without the page's own empty event fields.
        /// </summary>
        private static string PostBack(Browser b, string path, string page, string target, string argument)
        {
            page = page.Replace("name=\"__EVENTTARGET\"", "name=\"x\"").Replace("name=\"__EVENTARGUMENT\"", "name=\"x\"");
            return b.Post(path, page, "__EVENTTARGET=" + target + "&__EVENTARGUMENT=" + argument);
        }

        private static int Rows(string page)
        {
            return Regex.Matches(page, "id='team-list-id-").Count;
        }

        [Fact]
        public void SignInChecksThePassword()
        {
            Browser b = new Browser(site);
            b.Get("biz/index.aspx");
            Assert.Equal("/biz/login.aspx", b.Location);
            Assert.Contains("用户名或密码错误", SignIn(b, "h8shop", "wrong"));
            Assert.Equal("/biz/login.aspx", b.Location);
            Assert.Contains("h8 Shop", SignIn(b, "h8shop", "bizpass"));
            Assert.Equal("/biz/index.aspx", b.Location);
        }

        [Fact]
        public void MyDealsArePagedAndTheDetailDialogShowsTheSales()
        {
            Browser b = new Browser(site);
            string page = SignIn(b, "h8shop", "bizpass");
            Assert.Equal(20, Rows(page));
            Assert.DoesNotContain("h8 Other deal", page);
            Assert.Contains("/biz/down.aspx?id=" + hotpot + "\"", page);
            Assert.DoesNotContain("/biz/down.aspx?id=" + spa + "\"", page);
            page = PostBack(b, "biz/index.aspx", page, "pager", "2");
            Assert.Equal(1, Rows(page));

            string dialog = b.Get("ajax/partner.aspx?action=teamdetail&id=" + hotpot);
            Assert.Contains("\"type\":\"dialog\"", dialog);
            Assert.Contains("teamdetail-buycount\\\">3<", dialog);
            Assert.Contains("teamdetail-paycount\\\">2<", dialog);
            Assert.Contains("teamdetail-onlinepay\\\">50<", dialog);
            Assert.Contains("teamdetail-creditpay\\\">100<", dialog);
            Assert.DoesNotContain("teamdetail", new Browser(site).Get("ajax/partner.aspx?action=teamdetail&id=" + hotpot));
        }

        [Fact]
        public void CouponsFilterByDealIdAndStateAndShowSecretsOnlyWhenAllowed()
        {
            Browser b = new Browser(site);
            SignIn(b, "h8shop", "bizpass");
            string page = b.Get("biz/coupon.aspx");
            Assert.Equal(3, Rows(page));
            Assert.DoesNotContain("h8SEC1", page);
            string found = b.Post("biz/coupon.aspx", page, "txttitle=h8+Hotpot&txtcoupon=&ddlstate=0&btnselect=" + Uri.EscapeDataString("筛选"));
            Assert.Equal(2, Rows(found));
            found = b.Post("biz/coupon.aspx", page, "txttitle=&txtcoupon=&ddlstate=Y&btnselect=" + Uri.EscapeDataString("筛选"));
            Assert.Equal(1, Rows(found));
            Assert.Contains("team-list-id-h8cpn4x7k2q2", found);
            site.Sql("update [system] set partnerdown=1");
            try
            {
                found = b.Post("biz/coupon.aspx", page, "txttitle=&txtcoupon=h8cpn4x7k2q3&ddlstate=0&btnselect=" + Uri.EscapeDataString("筛选"));
            }
            finally
            {
                site.Sql("update [system] set partnerdown=0");
            }
            Assert.Equal(1, Rows(found));
            Assert.Contains("<td>h8SEC3</td>", found);
        }

        [Fact]
        public void CouponListShowsTheBuyerAsTextAndTheStateByTheExpiryDate()
        {
            site.Sql("insert into Partner(Username,Password,Title,City_id) values('h6shop','" + Hash("bizpass" + "PASSWORD_SALT_PLACEHOLDER") + "','h6 Shop',0)");
            object shop = site.Sql("select Id from Partner where Username='h6shop'");
            site.Sql("insert into Team(Title,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Delivery,Begin_time,End_time,Expire_time)"
                + " values('h6 Coupon deal','normal',0," + shop + ",10,20,1,'coupon','2026-01-01','2026-02-01','2027-12-01')");
            object team = site.Sql("select Id from Team where Title='h6 Coupon deal'");
            site.SignUp("h6buyer", "pass123");
            site.Sql("update [User] set Username='h6 Tom & Jerry <b>', Email='h6tom&jerry@x.test' where Username='h6buyer'");
            object buyer = site.Sql("select Id from [User] where Username='h6 Tom & Jerry <b>'");
            string coupon = "insert into Coupon(Id,User_id,Partner_id,Team_id,Order_id,Secret,Consume,Consume_time,Expire_time,Create_time) values(";
            string yesterday = "'" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "'", nextMonth = "'" + DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            // the first has a consume time though unconsumed; the second's user has been deleted
            site.Sql(coupon + "'h6cpnvalid'," + buyer + "," + shop + "," + team + ",0,'h6S1','N'," + yesterday + "," + nextMonth + ",getdate())"
                + ";" + coupon + "'h6cpnexpired',987654," + shop + "," + team + ",0,'h6S2','N',null," + yesterday + ",getdate())");
            Browser b = new Browser(site);
            SignIn(b, "h6shop", "bizpass");
            string page = b.Get("biz/coupon.aspx");
            Assert.Equal("h6tom&amp;jerry@x.test<br/>h6 Tom &amp; Jerry &lt;b&gt;|有效", BuyerAndState(page, "h6cpnvalid"));
            Assert.Equal("|已过期", BuyerAndState(page, "h6cpnexpired"));
        }

        /// <summary>
        /// The buyer cell and the state cell of a coupon's row in the merchant's coupon list.
        /// </summary>
        private static string BuyerAndState(string page, string coupon)
        {
            string[] cells = Regex.Match(page, "id='team-list-id-" + coupon + "'>(.*?)</tr>").Groups[1].Value.Split(new[] { "</td>" }, StringSplitOptions.None);
            return Regex.Replace(cells[2], "^<td[^>]*>", "") + "|" + Regex.Replace(cells[cells.Length - 2], "^<td[^>]*>", "");
        }

        [Fact]
        public void ProfileChangesContactBankAndPassword()
        {
            site.Sql("insert into Partner(Username,Password,Title) values('h8prof','" + Hash("oldpass" + "PASSWORD_SALT_PLACEHOLDER") + "','h8 Profile shop')");
            Browser b = new Browser(site);
            SignIn(b, "h8prof", "oldpass");
            string page = b.Get("biz/settings.aspx");
            string fields = "partnercreateusername=h8prof&partnercreatetitle=h8+Profile+shop&partnercreatehomepage=&partnercreatecontact=Ms+Wang"
                + "&partnercreateaddress=&partnercreatephone=&partnercreatemobile=13600000000&partnercreatelocation=&partnercreateother="
                + "&partnercreatebankname=ICBC&partnercreatebankuser=h8+Ltd&partnercreatebankno=6222000011112222&partnersubmit=x&hfPwd=x";
            string result = b.Post("biz/settings.aspx", page, fields + "&settingspassword=newpass&settingspasswordconfirm=other");
            Assert.Contains("两次密码不一样", result);
            result = b.Post("biz/settings.aspx", page, fields + "&settingspassword=newpass&settingspasswordconfirm=newpass");
            Assert.Contains("修改信息成功", result);
            Assert.Equal("Ms Wang|13600000000|ICBC|h8 Ltd|6222000011112222",
                site.Sql("select Contact+'|'+Mobile+'|'+Bank_name+'|'+Bank_user+'|'+Bank_no from Partner where Username='h8prof'"));
            Browser c = new Browser(site);
            Assert.Contains("用户名或密码错误", SignIn(c, "h8prof", "oldpass"));
            SignIn(c, "h8prof", "newpass");
            Assert.Equal("/biz/index.aspx", c.Location);
        }

        [Fact]
        public void DownloadHasThePaidOrdersOfOwnDealsOnly()
        {
            Browser b = new Browser(site);
            SignIn(b, "h8shop", "bizpass");
            string xls = b.Get("biz/down.aspx?id=" + hotpot);
            Assert.Contains("<td>Wang Wu</td>", xls);
            Assert.Contains("<td>9 Credit Road</td>", xls);
            Assert.Contains("<td>h8buyer</td>", xls);
            Assert.DoesNotContain("Never Paid", xls);
            b.Get("biz/down.aspx?id=" + otherDeal);
            Assert.Equal("/biz/index.aspx", b.Location);
        }

        [Fact]
        public void SignOutEndsTheMerchantSession()
        {
            Browser b = new Browser(site);
            SignIn(b, "h8shop", "bizpass");
            Assert.Contains("退出商户管理成功", b.Get("biz/logout.aspx"));
            Assert.Equal("/biz/login.aspx", b.Location);
            b.Get("biz/coupon.aspx");
            Assert.Equal("/biz/login.aspx", b.Location);
        }
    }
}
