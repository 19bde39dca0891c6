using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The customer account: activation by e-mail, sign-up field checks, forgotten password, profile and avatar,
    /// invitations and referrals, credit history; driven over HTTP as a user does.
    /// </summary>
    [Collection("site")]
    public class AccountTests
    {
        private readonly Site site;

        public AccountTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SignUpWithEmailVerificationSendsALinkThatEnablesTheAccount()
        {
            site.Sql("update [system] set Emailverify=1");
            Browser b = new Browser(site);
            string page;
            try
            {
                page = b.SignUp("h8verify", "pass123");
            }
            finally
            {
                site.Sql("update [system] set Emailverify=0");
            }
            Assert.Equal("/account/signuped.aspx", b.Location);
            Assert.Equal("N", site.Sql("select Enable from [User] where Username='h8verify'"));
            Assert.Contains("用户名或密码错误", new Browser(site).SignIn("h8verify", "pass123"));
            Assert.Contains("邮件发送成功", b.Get("account/verify.aspx?email=h8verify%40x.test"));
            Assert.Contains("<b>Tom&amp;Jerry@x.test</b>", b.Get("account/verify.aspx?email=Tom%26Jerry%40x.test"));
            string mail = site.MailTo("h8verify@x.test");
            string link = Regex.Match(mail, "href=\"(http://[^\"]*/account/verify.aspx\\?code=\\w+)\"").Groups[1].Value;
            Assert.EndsWith("code=" + site.Sql("select Recode from [User] where Username='h8verify'"), link);
            page = b.Get(link.Substring(link.IndexOf("/account/") + 1));
            Assert.Equal("/index.aspx", b.Location);
            Assert.Contains("欢迎您, <b>h8verify</b>", page);
            Assert.Equal("Y", site.Sql("select Enable from [User] where Username='h8verify'"));
        }

        [Fact]
        public void AnActivationLinkWorksOnce()
        {
            site.Sql("update [system] set Emailverify=1");
            try
            {
                new Browser(site).SignUp("h6once", "pass123");
            }
            finally
            {
                site.Sql("update [system] set Emailverify=0");
            }
            string link = "account/verify.aspx?code=" + site.Sql("select Recode from [User] where Username='h6once'");
            Browser b = new Browser(site);
            b.Get(link);
            Assert.Equal("/index.aspx", b.Location);
            site.Sql("update [User] set Enable='N' where Username='h6once'");
            Browser other = new Browser(site);
            Assert.DoesNotContain("欢迎您", other.Get(link));
            Assert.Equal("/account/verify.aspx", other.Location);
            Assert.Equal("N", site.Sql("select Enable from [User] where Username='h6once'"));
        }

        [Fact]
        public void SignupedPageOpensWithoutASession()
        {
            Assert.Contains("请验证您的Email", new Browser(site).Get("account/signuped.aspx"));
        }

        [Fact]
        public void FieldCheckTellsTakenUsernamesAndEmails()
        {
            site.SignUp("h8taken", "pass123");
            Browser b = new Browser(site);
            Assert.Contains("\"error\":1", b.Get("ajax/user.aspx?n=signupusername&v=h8taken"));
            Assert.Contains("\"error\":1", b.Get("ajax/user.aspx?n=signupemail&v=h8taken@x.test"));
            Assert.Contains("\"error\":0", b.Get("ajax/user.aspx?n=signupusername&v=h8free"));
            Assert.Contains("\"error\":0", b.Get("ajax/user.aspx?n=signupemail&v=h8free@x.test"));
        }

        [Fact]
        public void ForgottenPasswordMailsALinkThatSetsANewPassword()
        {
            site.SignUp("h8forgot", "pass123");
            Browser b = new Browser(site);
            string form = b.Get("account/repass.aspx");
            string page = b.Post("account/repass.aspx", form, "resetemail=h8forgot@x.test&submit=x");
            Assert.Contains("邮件发送成功", page);
            string link = Regex.Match(site.MailTo("h8forgot@x.test"), "href=\"http://[^\"]*/(account/reset.aspx\\?code=\\w+)\"").Groups[1].Value;
            Assert.EndsWith("code=" + site.Sql("select Secret from [User] where Username='h8forgot'"), link);
            page = b.Post("account/repass.aspx", page, "resetemail=h8nobody@x.test&submit=x");
            Assert.Contains("此用户不存在", page);
            Assert.Null(site.MailTo("h8nobody@x.test"));

            Assert.Contains("重设密码的链接无效", b.Get("account/reset.aspx?code=nosuchcode"));
            form = b.Get(link);
            Assert.Contains("两次输入须一致", b.Post(link, form, "password=newpass8&passwordconfirm=other8&resetsubmit=x"));
            Assert.Contains("密码重设成功", b.Post(link, form, "password=newpass8&passwordconfirm=newpass8&resetsubmit=x"));
            Assert.Contains("用户名或密码错误", new Browser(site).SignIn("h8forgot", "pass123"));
            Assert.Contains("欢迎您, <b>h8forgot</b>", new Browser(site).SignIn("h8forgot", "newpass8"));
        }

        [Fact]
        public void ProfileSavesDetailsAndAvatarAndChangesThePassword()
        {
            Browser b = site.SignUp("h8prof", "pass123");
            string form = b.Get("account/settings.aspx");
            Assert.Contains("<img src=\"/upfile/img/user-no-avatar.gif\" id=\"avatar\"", form);
            Assert.StartsWith("GIF89a", b.Get("upfile/img/user-no-avatar.gif"));
            string page = PostSettings(b, form, "13911112222", "", true);
            Assert.Contains("修改成功", page);
            Assert.Equal("张三|13911112222|1 Road|100000", site.Sql("select Realname+'|'+Mobile+'|'+Address+'|'+Zipcode from [User] where Username='h8prof'"));
            string avatar = Regex.Match(page, "<img src=\"(/upfile/headphoto/\\d+\\.gif)\" id=\"avatar\"").Groups[1].Value;
            Assert.NotEqual("", avatar);
            Assert.StartsWith("GIF89a", b.Get(avatar.Substring(1)));

            page = PostSettings(b, page, "not-a-number", "", false);
            Assert.Contains("手机号码格式不正确", page);
            page = PostSettings(b, page, "13911112222", "newpass9", false);
            Assert.Contains("修改成功", page);
            Browser other = new Browser(site);
            Assert.Contains("用户名或密码错误", other.SignIn("h8prof", "pass123"));
            other.SignIn("h8prof", "newpass9");
            Assert.Equal("/index.aspx", other.Location);
        }

        /// <summary>
        /// Posts the settings form as multipart/form-data, as a browser uploads a file.
        /// </summary>
        private static string PostSettings(Browser b, string form, string mobile, string password, bool withAvatar)
        {
            Dictionary<string, string> fields = new Dictionary<string, string> { { "__page", form }, { "emails", "h8prof@x.test" }, { "username", "h8prof" },
                { "password", password }, { "passwordconfirm", password }, { "realname", "张三" }, { "gender", "M" }, { "mobile", mobile }, { "qq", "" },
                { "city", "0" }, { "address", "1 Road" }, { "zipcode", "100000" }, { "submit", "更改" } };
            return b.Multipart("account/settings.aspx", fields, "upload_image", withAvatar ? "me.gif" : "", Encoding.UTF8.GetBytes(withAvatar ? "GIF89a\u0001\u0000\u0001\u0000\u0000\u0000\u0000;" : ""));
        }

        [Fact]
        public void InviteLinkIsRememberedAndTheFriendMovesFromPendingToDone()
        {
            Browser inviter = site.SignUp("h8inviter", "pass123");
            object inviterId = site.Sql("select Id from [User] where Username='h8inviter'");
            Browser friend = new Browser(site);
            friend.Get("?r=" + inviterId);
            friend.SignUp("h8friend", "pass123");
            Assert.Contains("<td class=\"style1\">h8friend</td>", inviter.Get("account/referpending.aspx"));
            Assert.DoesNotContain("h8friend", inviter.Get("account/refer-done.aspx"));

            // the friend's first order is paid (BLL Order.AddFlow marks the Invite) and an admin rebates it (Index-YaoqingFanli)
            object friendId = site.Sql("select Id from [User] where Username='h8friend'");
            site.Sql("insert into Team(Title,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Now_number,Bonus,Delivery,Begin_time,End_time,Expire_time)"
                + " values('h8 invite deal','normal',0,0,10,20,1,1,5,'coupon','2026-01-01','2026-01-02','2026-02-01')");
            object teamId = site.Sql("select Id from Team where Title='h8 invite deal'");
            site.Sql("insert into [Order](Pay_id,Service,User_id,Team_id,State,Quantity,Price,Money,Origin,Create_time,Pay_time) values('h8-inv-1','alipay'," + friendId + "," + teamId + ",'pay',1,10,10,10,getdate(),getdate())");
            site.Sql("update Invite set Pay='Y',Team_id=" + teamId + ",Buy_time=getdate(),Credit=5,Admin_id=1 where Other_user_id=" + friendId);
            string done = inviter.Get("account/refer-done.aspx");
            Assert.Matches("<td class=\"style1\">h8friend</td><td>h8 invite deal</td><td>[^<]+</td><td>5</td>", done);
            Assert.DoesNotContain("h8friend", inviter.Get("account/referpending.aspx"));
        }

        [Fact]
        public void InviteByEmailSendsTheInviteMailWithTheLink()
        {
            Browser b = site.SignUp("h8mailer", "pass123");
            object id = site.Sql("select Id from [User] where Username='h8mailer'");
            string page = b.Get("account/invite.aspx");
            Assert.Contains("/?r=" + id, page);
            page = b.Post("account/invite.aspx", page, "recipients=h8pal1@x.test%0D%0Ah8pal2@x.test&invitation_content=h8+come+along");
            Assert.Contains("邮件发送成功", page);
            string mail = site.MailTo("h8pal2@x.test");
            Assert.Contains("h8 come along", mail);
            Assert.Contains("/?r=" + id + "\"", mail);
        }

        [Fact]
        public void InviteFormPostedWithoutSignInSendsNoMail()
        {
            Browser b = new Browser(site);
            b.Post("account/invite.aspx", null, "__EVENTTARGET=&recipients=h6relay@x.test&invitation_content=h6+hello");
            Assert.Equal("/account/Login.aspx", b.Location);
            Assert.Null(site.MailTo("h6relay@x.test"));
        }

        [Fact]
        public void InvitePageShowsTheRebateOfAFractionalInviteCredit()
        {
            Browser b = site.SignUp("h6rebate", "pass123");
            object id = site.Sql("select Id from [User] where Username='h6rebate'");
            site.Sql("insert into Invite(User_id,Other_user_id,Pay,Create_time) values(" + id + ",0,'N',getdate());insert into Invite(User_id,Other_user_id,Pay,Create_time) values(" + id + ",0,'N',getdate())");
            object credit = site.Sql("select Invitecredit from [system]");
            site.Sql("update [system] set Invitecredit=1.5");
            try
            {
                Assert.Contains("获得返利 <b>3</b> 元", b.Get("account/invite.aspx"));
            }
            finally
            {
                site.Sql("update [system] set Invitecredit=" + credit);
            }
        }

        [Fact]
        public void ReferDoneShowsTheFriendAndTheDealAsText()
        {
            Browser inviter = site.SignUp("h6inviter", "pass123");
            object inviterId = site.Sql("select Id from [User] where Username='h6inviter'");
            site.SignUp("h6friend", "pass123");
            site.Sql("update [User] set Username='h6 Tom & Jerry <b>' where Username='h6friend'");
            object friendId = site.Sql("select Id from [User] where Username='h6 Tom & Jerry <b>'");
            site.Sql("insert into Team(Title,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Delivery,Begin_time,End_time,Expire_time)"
                + " values('h6 Fish & Chips <i>','normal',0,0,10,20,1,'coupon','2026-01-01','2026-01-02','2026-02-01')");
            object teamId = site.Sql("select Id from Team where Title='h6 Fish & Chips <i>'");
            site.Sql("insert into Invite(User_id,Other_user_id,Team_id,Pay,Credit,Buy_time,Create_time) values(" + inviterId + "," + friendId + "," + teamId + ",'Y',5,getdate(),getdate())");
            Assert.Contains("<td class=\"style1\">h6 Tom &amp; Jerry &lt;b&gt;</td><td>h6 Fish &amp; Chips &lt;i&gt;</td>", inviter.Get("account/refer-done.aspx"));
        }

        [Fact]
        public void ASolvedSmsCaptchaSendsOneCodeOnly()
        {
            site.Sql("update [system] set smssubscribe=1");
            site.Sql("update [system] set smsuser='shop', smspass='sms-pass' where isnull(smsuser,'')='' or isnull(smspass,'')=''");
            Browser c = new Browser(site);
            c.Get("ajax/sms.aspx?action=subscribe");
            // the captcha is read from its image as CustomerPagesTests reads it
            string captcha = (string)typeof(CustomerPagesTests).GetMethod("ReadCaptcha", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c.Bytes("ajax/captcha.aspx") });
            string check = "ajax/sms.aspx?action=subscribecheck&mobile=13910000061&city_id=0&verifycode=" + captcha;
            Assert.Contains("secretcode", c.Get(check));
            Assert.Contains("captcha_again();", c.Get(check));
        }

        [Fact]
        public void CreditHistoryShowsTheBalanceAndTheFlowsPaged()
        {
            Browser b = site.SignUp("h8credit", "pass123");
            object id = site.Sql("select Id from [User] where Username='h8credit'");
            site.Sql("insert into Team(Title,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Delivery,Begin_time,End_time,Expire_time)"
                + " values('h8 credit deal','normal',0,0,10,20,1,'coupon','2026-01-01','2026-01-02','2026-02-01')");
            object teamId = site.Sql("select Id from Team where Title='h8 credit deal'");
            site.Sql("insert into [Order](Pay_id,Service,User_id,Team_id,State,Quantity,Price,Money,Credit,Origin,Create_time) values('h8-cr-1','credit'," + id + "," + teamId + ",'pay',1,10,0,10,10,getdate())");
            StringBuilder sql = new StringBuilder("insert into Flow(User_id,Detail_id,Direction,Money,Action,Create_time) values(" + id + ",'h8-cr-1','expense',10,'buy','2026-06-01 10:00:00')");
            for (int i = 0; i < 30; i++) sql.Append(";insert into Flow(User_id,Detail_id,Direction,Money,Action,Create_time) values(" + id + ",'0','income',1,'store','2026-05-01 10:00:00')");
            site.Sql(sql.ToString());
            site.Sql("update [User] set Money=20.5 where Id=" + id);

            string page = b.Get("credit/index.aspx");
            Assert.Contains("<b id=\"credit-balance\">20.5</b>", page);
            Assert.Equal(30, Regex.Matches(page, "<td>(收入|支出)</td>").Count);
            Assert.Contains("h8 credit deal", page);
            Assert.Contains("pgnum=2", page);
            page = b.Get("credit/index.aspx?pgnum=2");
            Assert.Single(Regex.Matches(page, "<td>(收入|支出)</td>"));
            Assert.Contains("线下充值", page);
        }
    }
}
