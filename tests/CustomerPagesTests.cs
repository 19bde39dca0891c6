using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// My coupons, feedback, forum, deal Q&amp;A, e-mail and SMS subscription, the survey, and the admin SMS
    /// service, driven over HTTP as a user does.
    /// </summary>
    [Collection("site")]
    public class CustomerPagesTests
    {
        private readonly Site site;

        public CustomerPagesTests(Site site)
        {
            this.site = site;
        }

        private int Id(string sql)
        {
            return Convert.ToInt32(site.Sql(sql));
        }

        /// <summary>A deal of the test's own, running now, whose buyers get coupons.</summary>
        private int Deal(string title)
        {
            site.Sql("insert into Team(Title,Summary,City_id,Team_price,Market_price,Min_number,Max_number,Per_number,Delivery,Team_type,Begin_time,End_time,Expire_time)"
                + " values('" + title + "','" + title + " summary',0,10,30,1,100,5,'coupon','normal'," + Day(-1) + "," + Day(10) + "," + Day(30) + ")");
            return Id("select max(Id) from Team where Title='" + title + "'");
        }

        /// <summary>The date so many days from now, as an SQL literal.</summary>
        private static string Day(int days)
        {
            return "'" + DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        [Fact]
        public void MyCouponsListUnusedUsedAndExpiredWithCodesAndSecrets()
        {
            Browser b = site.SignUp("h10coupons", "pass123");
            int user = Id("select Id from [User] where Username='h10coupons'");
            int team = Deal("h10 coupon deal");
            site.Sql("insert into [Order](User_id,Team_id,State,Quantity,Price,Origin,Money,Pay_time) values(" + user + "," + team + ",'pay',3,10,30,30,getdate())");
            int order = Id("select max(Id) from [Order] where User_id=" + user);
            string coupons = "insert into Coupon(Id,User_id,Team_id,Order_id,Secret,Consume,Consume_time,Expire_time,Create_time) values";
            site.Sql(coupons + "('h10c" + order + "1'," + user + "," + team + "," + order + ",'s3cr3tA','N',null," + Day(30) + ",getdate())");
            site.Sql(coupons + "('h10c" + order + "2'," + user + "," + team + "," + order + ",'s3cr3tB','Y',getdate()," + Day(30) + ",getdate())");
            site.Sql(coupons + "('h10c" + order + "3'," + user + "," + team + "," + order + ",'s3cr3tC','N',null," + Day(-1) + "," + Day(-40) + ")");

            string unused = b.Get("coupon/index.aspx");
            Assert.Contains("h10 coupon deal", unused);
            Assert.Contains("h10c" + order + "1", unused);
            Assert.Contains("s3cr3tA", unused);
            Assert.DoesNotContain("s3cr3tB", unused);
            string used = b.Get("coupon/index.aspx?consum=Y");
            Assert.Contains("s3cr3tB", used);
            Assert.DoesNotContain("s3cr3tA", used);
            string expired = b.Get("coupon/index.aspx?consum=expire");
            Assert.Contains("h10c" + order + "3", expired);
            Assert.Contains("s3cr3tC", expired);
            Assert.DoesNotContain("s3cr3tA", expired);
        }

        [Fact]
        public void SuggestionAndMerchantApplicationAreStoredAndThanked()
        {
            Browser b = site.SignUp("h10feedback", "pass123");
            string form = b.Get("feedback/suggest.aspx");
            Assert.Contains("h10feedback@x.test", form);
            string page = b.Post("feedback/suggest.aspx", form, "feedbackfullname=h10feedback&feedbackemailaddress=h10feedback%40x.test"
                + "&feedbacksuggest=h10+more+noodle+deals&feedbacksubmit=" + Uri.EscapeDataString("提交"));
            Assert.Equal("/feedback/success.aspx", b.Location);
            Assert.Contains("感谢您的反馈", page);
            Assert.Equal("suggest", site.Sql("select Category from Feedback where Content='h10 more noodle deals'"));

            form = b.Get("feedback/seller.aspx");
            b.Post("feedback/seller.aspx", form, "feedbackfullname=h10+Noodle+House&feedbackemailaddress=shop%40x.test"
                + "&feedbacksuggest=h10+we+sell+noodles&feedbacksubmit=" + Uri.EscapeDataString("提交"));
            Assert.Equal("/feedback/success.aspx", b.Location);
            Assert.Equal("seller", site.Sql("select Category from Feedback where Content='h10 we sell noodles'"));
            Assert.Equal(Id("select Id from [User] where Username='h10feedback'"), Id("select User_id from Feedback where Content='h10 we sell noodles'"));
        }

        [Fact]
        public void ASuggestionFromAUserWhoseAccountIsGoneIsStored()
        {
            Browser b = site.SignUp("h7nocity", "pass123");
            // the administrator deletes the account while its user is still signed in
            site.Sql("delete from [User] where Username='h7nocity'");
            string form = b.Get("feedback/suggest.aspx");
            b.Post("feedback/suggest.aspx", form, "feedbackfullname=h7nocity&feedbackemailaddress=h7nocity%40x.test"
                + "&feedbacksuggest=h7+more+tea+deals&feedbacksubmit=" + Uri.EscapeDataString("提交"));
            Assert.Equal("/feedback/success.aspx", b.Location);
            Assert.Equal(0, Id("select City_id from Feedback where Content='h7 more tea deals'"));
        }

        [Fact]
        public void AnEmptySuggestionIsRefusedAndNothingStored()
        {
            Browser b = site.SignUp("h10empty", "pass123");
            string form = b.Get("feedback/suggest.aspx");
            string page = b.Post("feedback/suggest.aspx", form, "feedbackfullname=h10empty&feedbackemailaddress=h10empty%40x.test"
                + "&feedbacksuggest=&feedbacksubmit=" + Uri.EscapeDataString("提交"));
            Assert.Equal("/feedback/suggest.aspx", b.Location);
            Assert.Contains("请完成信息后再提交", page);
            Assert.Equal(0, Id("select count(*) from Feedback where title='h10empty'"));
        }

        [Fact]
        public void ForumTopicInACityZoneWithAReplyIsListedAndShown()
        {
            site.Sql("insert into Category(Zone,Name,Ename,Display) values('city','h10城','h10city','N')");
            Browser b = site.SignUp("h10forum", "pass123");
            b.Get("index.aspx?ename=h10city");
            string form = b.Get("forum/new.aspx");
            string zone = Regex.Match(form, "<option value=\"(\\d+)\">h10城讨论区").Groups[1].Value;
            Assert.NotEqual("", zone);
            string page = b.Post("forum/new.aspx", form, "category=" + zone + "&title=h10+Where+to+eat&content=h10+Any+tips&commit=" + Uri.EscapeDataString("成立"));
            Assert.Equal("/forum/topic.aspx", b.Location);
            int topic = Id("select Id from topic where Title='h10 Where to eat'");
            page = b.Post("forum/topic.aspx?id=" + topic, page, "content=h10+Try+the+noodles&commit=" + Uri.EscapeDataString("发布"));
            Assert.Contains("h10 Any tips", page);
            Assert.Contains("h10 Try the noodles", page);

            string list = new Browser(site).Get("forum/index.aspx");
            Assert.Matches("topic.aspx\\?id=" + topic + "\">h10 Where to eat</a></td>\\s*<td>本地</td>\\s*<td>h10forum</td>\\s*<td>1/", list);
            Assert.Contains("h10 Try the noodles", new Browser(site).Get("forum/topic.aspx?id=" + topic));

            // a manager deletes the reply with the page's own link; the same link without its token deletes nothing
            Browser boss = site.Administrator("h10boss", "pass123");
            string del = AdminTests.Link(boss.Get("forum/topic.aspx?id=" + topic), "topic.aspx?id=" + topic + "&del=");
            Assert.Contains("h10 Try the noodles", boss.Get("forum/" + Regex.Replace(del, "&token=\\w*", "")));
            Assert.DoesNotContain("h10 Try the noodles", boss.Get("forum/" + del));
        }

        [Fact]
        public void AQuestionOnADealIsListedOnceAnswered()
        {
            int team = Deal("h10 ask deal");
            Browser b = site.SignUp("h10asker", "pass123");
            string form = b.Get("team/ask.aspx?id=" + team);
            string page = b.Post("team/ask.aspx?id=" + team, form, "team_id=" + team + "&parent_id=&consult_content=h10+Is+parking+free+%26+open&commit=" + Uri.EscapeDataString("提交"));
            Assert.Contains("您的问题已成功提交", page);
            Assert.DoesNotContain("h10 Is parking free", page);
            // stored as typed, and encoded where it is shown, as the deal page's own question form does
            Assert.Equal(team, Id("select Team_id from ask where Content='h10 Is parking free & open'"));

            // the admin's answer, as the Q&A admin page stores it
            site.Sql("update ask set Comment='h10 Yes, two hours' where Content='h10 Is parking free & open'");
            page = new Browser(site).Get("team/ask.aspx?id=" + team);
            Assert.Matches("h10 Is parking free &amp; open</p><p class=\"reply\"><strong>回复：</strong>h10 Yes, two hours", page);
        }

        [Fact]
        public void AnAnsweredQuestionShowsOnTheDealPageAsTyped()
        {
            int team = Deal("h7 ask deal");
            int seconds = Deal("h7 ask seconds");
            site.Sql("update Team set Team_type='seconds' where Id=" + seconds);
            Browser b = site.SignUp("h7asker", "pass123");
            foreach (string view in new[] { "team_view.aspx?id=" + team, "team_view_seconds.aspx?id=" + seconds })
            {
                string page = b.Post("UserControls/" + view, b.Get("UserControls/" + view), "blockask1%24consult_content="
                    + Uri.EscapeDataString("h7 Tom & Jerry " + view) + "&blockask1%24commit=" + Uri.EscapeDataString("提交"));
                site.Sql("update ask set Comment='h7 Yes' where Content='h7 Tom & Jerry " + view + "'");
                Assert.Contains("<p class=\"text\">h7 Tom &amp; Jerry " + view + "</p>", b.Get("UserControls/" + view));
            }
        }

        [Fact]
        public void EmailSubscriptionNewsletterAndUnsubscribe()
        {
            int team = Deal("h10 newsletter deal");
            Browser b = new Browser(site);
            string form = b.Get("subscribe.aspx");
            string page = b.Post("subscribe.aspx", form, "sub_email=h10fan%40x.test&city_id=0&buttontype=" + Uri.EscapeDataString("订  阅"));
            Assert.Contains("邮件订阅成功", page);
            int mail = Id("select Id from Mailer where Email='h10fan@x.test'");
            string secret = (string)site.Sql("select Secret from Mailer where Id=" + mail);

            string letter = b.Get("mail_subscribe_team.aspx?mailid=" + mail + "&teamid=" + team);
            Assert.Contains("h10 newsletter deal", letter);
            Assert.Contains("team.aspx?id=" + team, letter);
            Assert.Contains("unsubscribe.aspx?code=" + secret, letter);

            page = b.Get("unsubscribe.aspx?code=" + secret);
            Assert.Contains("退订成功", page);
            Assert.Equal(0, Id("select count(*) from Mailer where Email='h10fan@x.test'"));
        }

        [Fact]
        public void AnEmptyEmailAddressIsNotSubscribed()
        {
            Browser b = new Browser(site);
            string form = b.Get("subscribe.aspx");
            string page = b.Post("subscribe.aspx", form, "sub_email=&city_id=0&buttontype=" + Uri.EscapeDataString("订  阅"));
            Assert.Contains("邮件地址不能为空", page);
        }

        [Fact]
        public void SmsSubscriptionWithCaptchaAndCodeThenUnsubscribe()
        {
            SmsAccount();
            const string mobile = "13910000001";
            Browser c = new Browser(site);
            Assert.Contains("sms-captcha", c.Get("ajax/sms.aspx?action=subscribe"));
            string answer = c.Get("ajax/sms.aspx?action=subscribecheck&mobile=" + mobile + "&city_id=0&verifycode=" + ReadCaptcha(c.Bytes("ajax/captcha.aspx")));
            Assert.Contains("\"type\":\"dialog\"", answer);
            Assert.Contains("secretcode", answer);
            Assert.Equal("N", site.Sql("select Enable from Smssubscribe where Mobile='" + mobile + "'"));
            string code = SmsCode(mobile, "短信订阅");
            Assert.Contains("订阅成功", c.Get("ajax/sms.aspx?action=codeyes&mobile=" + mobile + "&secretcode=" + code));
            Assert.Equal("Y", site.Sql("select Enable from Smssubscribe where Mobile='" + mobile + "'"));

            Assert.Contains("sms-captcha", c.Get("ajax/sms.aspx?action=unsubscribe&mobile=" + mobile));
            answer = c.Get("ajax/sms.aspx?action=unsubscribecheck&mobile=" + mobile + "&verifycode=" + ReadCaptcha(c.Bytes("ajax/captcha.aspx")));
            Assert.Contains("secretcode", answer);
            code = SmsCode(mobile, "短信退订");
            Assert.Contains("退订成功", c.Get("ajax/sms.aspx?action=codeyes&mobile=" + mobile + "&secretcode=" + code));
            Assert.Equal(0, Id("select count(*) from Smssubscribe where Mobile='" + mobile + "'"));
        }

        [Fact]
        public void AWrongCaptchaOrSmsCodeLeavesTheSubscriptionOff()
        {
            SmsAccount();
            const string mobile = "13910000002";
            Browser c = new Browser(site);
            c.Get("ajax/sms.aspx?action=subscribe");
            string captcha = ReadCaptcha(c.Bytes("ajax/captcha.aspx"));
            string wrong = captcha == "2222" ? "3333" : "2222";
            Assert.Contains("captcha_again();", c.Get("ajax/sms.aspx?action=subscribecheck&mobile=" + mobile + "&city_id=0&verifycode=" + wrong));
            Assert.Equal(0, Id("select count(*) from Smssubscribe where Mobile='" + mobile + "'"));

            c.Get("ajax/sms.aspx?action=subscribecheck&mobile=" + mobile + "&city_id=0&verifycode=" + captcha.ToLower());
            string code = SmsCode(mobile, "短信订阅");
            Assert.Contains("短信认证码不正确", c.Get("ajax/sms.aspx?action=codeyes&mobile=" + mobile + "&secretcode=" + code.ToUpper() + "x"));
            Assert.Equal("N", site.Sql("select Enable from Smssubscribe where Mobile='" + mobile + "'"));
        }

        [Fact]
        public void SurveyAnswersAreStoredWithTheirFreeTextOncePerUser()
        {
            site.Sql("insert into vote_question(Title,Type,is_show,[order]) values('h10 How did you find us','radio',1,0)");
            int q1 = Id("select id from vote_question where Title='h10 How did you find us'");
            site.Sql("insert into vote_question(Title,Type,is_show,[order]) values('h10 What do you like','checkbox',1,0)");
            int q2 = Id("select id from vote_question where Title='h10 What do you like'");
            site.Sql("insert into vote_options(question_id,name,is_input,is_show,[order]) values(" + q1 + ",'h10 Friend',0,1,1)");
            site.Sql("insert into vote_options(question_id,name,is_input,is_show,[order]) values(" + q1 + ",'h10 Other',1,1,2)");
            site.Sql("insert into vote_options(question_id,name,is_input,is_show,[order]) values(" + q2 + ",'h10 Food',0,1,1)");
            site.Sql("insert into vote_options(question_id,name,is_input,is_show,[order]) values(" + q2 + ",'h10 Else',1,1,2)");
            int other = Id("select id from vote_options where name='h10 Other'");
            int food = Id("select id from vote_options where name='h10 Food'");
            int others = Id("select id from vote_options where name='h10 Else'");

            Browser b = site.SignUp("h10voter", "pass123");
            int user = Id("select Id from [User] where Username='h10voter'");
            string form = b.Get("vote/index.aspx");
            Assert.Contains("h10 How did you find us", form);
            Assert.Contains("<input type=\"radio\" id=\"label-" + q1 + "-" + other + "\"", form);
            string fields = "q=" + q1 + "&q=" + q2 + "&op" + q1 + "=" + other + "&txt" + other + "=h10+a+blog&op" + q2 + "=" + food
                + "&op" + q2 + "=" + others + "&txt" + others + "=h10+shows&submit=" + Uri.EscapeDataString("提交");
            string page = b.Post("vote/index.aspx", form, fields);
            Assert.Contains("您的调查结果已提交", page);
            Assert.Equal(other, Id("select options_id from vote_feedback_question where feedback_id=" + user + " and question_id=" + q1));
            Assert.Equal(2, Id("select count(*) from vote_feedback_question where feedback_id=" + user + " and question_id=" + q2));
            Assert.Equal("h10 a blog", site.Sql("select value from vote_feedback_input where feedback_id=" + user + " and options_id=" + other));
            Assert.Equal("h10 shows", site.Sql("select value from vote_feedback_input where feedback_id=" + user + " and options_id=" + others));

            page = b.Post("vote/index.aspx", b.Get("vote/index.aspx"), fields);
            Assert.Contains("您已经参与过调查", page);
            Assert.Equal(3, Id("select count(*) from vote_feedback_question where feedback_id=" + user));
        }

        [Fact]
        public void AdminSeesTheSmsAccountSendsOneSmsAndFindsItInTheLog()
        {
            SmsAccount();
            site.SignUp("h10admin", "pass123");
            site.Sql("update [User] set Manager='Y' where Username='h10admin'");
            Browser admin = new Browser(site);
            admin.Post("account/Login.aspx", admin.Get("account/Login.aspx"), "username=h10admin&password=pass123");

            string status = admin.Get("webpage/soltabex_sms.aspx");
            Assert.Contains("已激活", status);
            int credit = int.Parse(Regex.Match(status, "id=\"sms-credit\">(\\d+)<").Groups[1].Value);

            Assert.Contains("misc-sms-content", admin.Get("ajax/misc.aspx?action=sms&v=13920000001"));
            Assert.Contains("call_succ()", admin.Get("ajax/misc.aspx?action=smssend&v=13920000001&content=" + Uri.EscapeDataString("h10 您的快递已发出")));
            Assert.EndsWith("13920000001\th10 您的快递已发出\n", Sent());

            status = admin.Get("webpage/soltabex_sms.aspx");
            Assert.Contains("id=\"sms-credit\">" + (credit - 1) + "<", status);
            Assert.Matches("<td>13920000001</td><td>h10 您的快递已发出</td>", admin.Get("webpage/dallavan_sms_send.aspx"));
        }

        /// <summary>
        /// The SMS account the site sends with ([system] smsuser/smspass, as the SMS settings page stores
        /// them), unless a test has set one already.
        /// </summary>
        private void SmsAccount()
        {
            site.Sql("update [system] set smssubscribe=1");
            site.Sql("update [system] set smsuser='shop', smspass='sms-pass' where isnull(smsuser,'')='' or isnull(smspass,'')=''");
        }

        /// <summary>What the SMS stand-in has recorded as sent.</summary>
        private static string Sent()
        {
            using (WebClient w = new WebClient())
            {
                w.Proxy = null;
                w.Encoding = Encoding.UTF8;
                return w.DownloadString("http://127.0.0.1:" + Site.OutsidePort + "/sms/sent");
            }
        }

        /// <summary>The code in the last message of this kind sent to the mobile.</summary>
        private static string SmsCode(string mobile, string kind)
        {
            MatchCollection m = Regex.Matches(Sent(), "^" + mobile + "\t.*" + kind + ".*认证码：(\\w+)。$", RegexOptions.Multiline);
            Assert.NotEqual(0, m.Count);
            return m[m.Count - 1].Groups[1].Value;
        }

        /// <summary>
        /// Reads the captcha as a person does: each of the four places is compared with every character the
        /// image may show, drawn the way the captcha draws it, and the closest one is taken.
        /// </summary>
        private static string ReadCaptcha(byte[] png)
        {
            string code = string.Empty;
            using (Bitmap image = new Bitmap(new MemoryStream(png)))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                for (int i = 0; i < 4; i++)
                {
                    char best = '?';
                    int least = int.MaxValue;
                    foreach (char ch in Maticsoft.Web.components.Captcha.CaptchaImage.Chars)
                    {
                        using (Bitmap glyph = new Bitmap(image.Width, image.Height))
                        using (Graphics g = Graphics.FromImage(glyph))
                        {
                            g.Clear(Color.White);
                            g.DrawString(ch.ToString(), font, Brushes.Black, 5 + i * 20, 3);
                            int diff = 0;
                            for (int x = 5 + i * 20; x < Math.Min(image.Width, 25 + i * 20); x++)
                                for (int y = 0; y < image.Height; y++)
                                    if (Dark(image.GetPixel(x, y)) != Dark(glyph.GetPixel(x, y))) diff++;
                            if (diff < least) { least = diff; best = ch; }
                        }
                    }
                    code += best;
                }
            }
            return code;
        }

        private static bool Dark(Color c)
        {
            return c.A > 128 && c.R + c.G + c.B < 384;
        }
    }
}
