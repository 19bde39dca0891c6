using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The admin back end, part 1: menus and rights, users and administrators, user grades, the home
    /// section (ledger, rebates, deal Q&amp;A, feedback, subscribers, friend links) and statistics.
    /// </summary>
    [Collection("site")]
    public class AdminTests
    {
        private readonly Site site;
        private static Browser admin;

        public AdminTests(Site site)
        {
            this.site = site;
            lock (typeof(AdminTests))
            {
                if (admin == null)
                {
                    admin = site.Administrator("h12boss", "secret12");
                }
            }
        }

        private int SignUp(string username)
        {
            site.SignUp(username, "secret12");
            return Convert.ToInt32(site.Sql("select Id from [User] where Username='" + username + "'"));
        }

        private Browser SignIn(string username, string password)
        {
            Browser b = new Browser(site);
            b.SignIn(username, password);
            return b;
        }

        private int NewTeam(string title, int bonus)
        {
            site.Sql("insert into Team(Title,Summary,Detail,Image,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,Begin_time,End_time,Expire_time,State,Buyonce,Conduser,Bonus)"
                + " values('" + title + "','s','d','','normal',0,0,9.9,40,1,100,3,1,'coupon','" + DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','"
                + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "','none','N','N'," + bonus + ")");
            return Convert.ToInt32(site.Sql("select max(Id) from Team where Title='" + title + "'"));
        }

        /// <summary>
        /// The address of the page's first link that starts with the given text, as a click follows it.
        /// </summary>
        internal static string Link(string page, string start)
        {
            Match m = Regex.Match(page, "href=[\"'] ?(" + Regex.Escape(start) + "[^\"']*)[\"']");
            Assert.True(m.Success, "no link " + start);
            return System.Net.WebUtility.HtmlDecode(m.Groups[1].Value);
        }

        private static string Dialog(string json)
        {
            Assert.Contains("\"type\":\"dialog\"", json);
            return Regex.Unescape(json);
        }

        [Fact]
        public void MenuReachesEverySectionAndOthersAreSentAwayWithTheFlashError()
        {
            string home = admin.Get("webpage/Index.aspx");
            Assert.Contains("href=\"/webpage/Users.aspx\"", home);
            Assert.Contains("href=\"/webpage/Tongji.aspx\"", home);
            foreach (string page in new[] { "Index_CaiwuJilu.aspx", "Index-YaoqingFanli.aspx", "Index-XiangmuDabian.aspx", "Index_FankuiYijian.aspx", "Index-youjiandingyue.aspx", "Index_DuanxinDingyue.aspx", "Index-YouqingLianjie.aspx" })
            {
                Assert.Contains("/webpage/" + page, home);
                Assert.DoesNotContain("sysmsg-error", admin.Get("webpage/" + page));
                Assert.Equal("/webpage/" + page, admin.Location);
            }
            Assert.Contains("/webpage/User_guanliyuanbiao.aspx", admin.Get("webpage/Users.aspx"));
            Assert.Contains("/webpage/Tongji_User.aspx", admin.Get("webpage/Tongji.aspx"));

            SignUp("h12cust");
            Browser customer = SignIn("h12cust", "secret12");
            string page2 = customer.Get("webpage/Users.aspx");
            Assert.Equal("/account/Login.aspx", customer.Location);
            Assert.Contains("请先以管理员身份登录", page2);
        }

        [Fact]
        public void UsersListFiltersByNameEmailAndCity()
        {
            site.Sql("insert into Category(Zone,Name,Ename,Letter,Sort_order,Display) values('city','H12城','h12city','H',0,'Y')");
            string city = site.Sql("select max(Id) from Category where Ename='h12city'").ToString();
            SignUp("h12lista");
            SignUp("h12listb");
            site.Sql("update [User] set City_id=" + city + " where Username='h12listb'");
            string form = admin.Get("webpage/Users.aspx");
            string byName = admin.Post("webpage/Users.aspx", form, "txtuser=h12lista&txtemail=&ddlcity=0&saixuan=" + Uri.EscapeDataString("筛选"));
            Assert.Contains("h12lista@x.test", byName);
            Assert.DoesNotContain("h12listb@x.test", byName);
            string byEmail = admin.Post("webpage/Users.aspx", form, "txtuser=&txtemail=h12listb@&ddlcity=0&saixuan=" + Uri.EscapeDataString("筛选"));
            Assert.Contains("h12listb@x.test", byEmail);
            Assert.DoesNotContain("h12lista@x.test", byEmail);
            string byCity = admin.Post("webpage/Users.aspx", admin.Get("webpage/Users.aspx"), "txtuser=h12list&txtemail=&ddlcity=" + city + "&saixuan=" + Uri.EscapeDataString("筛选"));
            Assert.Contains("h12listb@x.test", byCity);
            Assert.DoesNotContain("h12lista@x.test", byCity);
        }

        [Fact]
        public void UserDetailDialogShowsTheUser()
        {
            int id = SignUp("h12detail");
            string dialog = Dialog(admin.Get("ajax/manage.aspx?action=userview&Id=" + id));
            Assert.Contains("h12detail@x.test", dialog);
            Assert.Contains("action=\"/webpage/ajaxPage/ajax_user.aspx?Id=" + id + "\"", dialog);
        }

        [Fact]
        public void BalanceTopUpAndDeductionWriteFlowRowsAndTextIsRefused()
        {
            int id = SignUp("h12money");
            admin.Get("webpage/Users.aspx");
            string page = admin.Post("webpage/ajaxPage/ajax_user.aspx?Id=" + id, null, "inputmoeny=50");
            Assert.Equal("/webpage/Users.aspx", admin.Location);
            Assert.Contains("h12money充值成功", page);
            page = admin.Post("webpage/ajaxPage/ajax_user.aspx?Id=" + id, null, "inputmoeny=-20");
            Assert.Contains("h12money减去金额成功", page);
            Assert.Equal(30m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + id)));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from Flow where User_id=" + id + " and Action='store' and Direction='income'")));
            Assert.Contains("-20.00", admin.Get("webpage/Index_CaiwuJilu.aspx?s=store"));

            page = admin.Post("webpage/ajaxPage/ajax_user.aspx?Id=" + id, null, "inputmoeny=abc");
            Assert.Contains("充值失败！输入的不是数值", page);
            Assert.Equal(30m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + id)));
        }

        [Fact]
        public void EditProfilePasswordAndManagerFlag()
        {
            int id = SignUp("h12edit");
            string form = admin.Get("webpage/User_Bianji.aspx?id=" + id);
            Assert.Contains("value=\"h12edit@x.test\"", form);
            admin.Post("webpage/User_Bianji.aspx?id=" + id, form, "email=h12edit@x.test&username=h12edit&realname=" + Uri.EscapeDataString("张三")
                + "&qq=123&password=newpass9&zipcode=100000&address=addr&mobile=13912345678&secret=&manager=Y&submit=" + Uri.EscapeDataString("保存"));
            Assert.Equal("张三", site.Sql("select Realname from [User] where Id=" + id));
            Assert.Equal("Y", site.Sql("select Manager from [User] where Id=" + id));
            Browser edited = SignIn("h12edit", "newpass9");
            edited.Get("webpage/Users.aspx");
            Assert.Equal("/webpage/Users.aspx", edited.Location);
        }

        [Fact]
        public void AdministratorsGetRightsThatCheckUserAuthHonours()
        {
            int id = SignUp("h12staff");
            site.Sql("update [User] set Manager='Y' where Id=" + id);
            Assert.Contains("h12staff@x.test", admin.Get("webpage/User_guanliyuanbiao.aspx"));
            string dialog = Dialog(admin.Get("ajax/manage.aspx?action=authorization&id=" + id));
            Assert.Contains("name=\"auth\" value=\"order\"", dialog);
            admin.Post("webpage/ajaxPage/Ajax_Manager_Type.aspx?id=" + id, null, "auth=order&auth=team&buttontype=" + Uri.EscapeDataString("确定授权"));
            Assert.Equal("{order}{team}", site.Sql("select Auth from [User] where Id=" + id));

            // order and team only: the help section and the super administrator's pages send it away
            Browser staff = SignIn("h12staff", "secret12");
            staff.Get("webpage/Index.aspx");
            Assert.Contains("没有权限进行此操作", staff.Get("webpage/Index_CaiwuJilu.aspx"));
            Assert.NotEqual("/webpage/Index_CaiwuJilu.aspx", staff.Location);
            admin.Post("webpage/ajaxPage/Ajax_Manager_Type.aspx?id=" + id, null, "auth=order&auth=help&buttontype=" + Uri.EscapeDataString("确定授权"));
            Assert.DoesNotContain("没有权限进行此操作", staff.Get("webpage/Index_CaiwuJilu.aspx"));
            Assert.Equal("/webpage/Index_CaiwuJilu.aspx", staff.Location);
        }

        [Fact]
        public void UserGradesAreListedAddedEditedAndDeleted()
        {
            string form = Dialog(admin.Get("ajax/manage.aspx?action=categoryedit&zone=grade"));
            Assert.Contains("zone", form);
            admin.Get("webpage/Type_YonghuDengji.aspx");
            admin.Post("webpage/ajaxPage/NewType.aspx?zone=grade", form, "id=&zone=grade&name=" + Uri.EscapeDataString("H12金牌") + "&ename=h12gold&letter=H&czone=&display=Y&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            string id = site.Sql("select max(Id) from Category where Zone='grade' and Ename='h12gold'").ToString();
            Assert.Contains("H12金牌", admin.Get("webpage/Type_YonghuDengji.aspx"));
            form = Dialog(admin.Get("ajax/manage.aspx?action=categoryedit&zone=grade&update=" + id));
            admin.Post("webpage/ajaxPage/NewType.aspx?zone=grade&update=" + id, form, "id=" + id + "&zone=grade&name=" + Uri.EscapeDataString("H12银牌") + "&ename=h12gold&letter=H&czone=&display=Y&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            string list = admin.Get("webpage/Type_YonghuDengji.aspx");
            Assert.Contains("H12银牌", list);
            admin.Get("webpage/Type_YonghuDengji.aspx?remove=" + id);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Category where Id=" + id)));
            admin.Get("webpage/" + Link(list, "Type_YonghuDengji.aspx?remove=" + id + "&"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Category where Id=" + id)));
        }

        [Fact]
        public void LedgerTabsListTheirFlowRows()
        {
            int id = SignUp("h12ledger");
            site.Sql("insert into Flow(User_id,Admin_id,Detail_id,Direction,Money,Action,Create_time) values(" + id + ",0,'1','expense',12.34,'cash',getdate())");
            site.Sql("insert into Flow(User_id,Admin_id,Detail_id,Direction,Money,Action,Create_time) values(" + id + ",0,'1','income',23.45,'refund',getdate())");
            site.Sql("insert into Pay(Id,Order_id,Bank,Money,Currency,Service,Create_time) values('h12as" + id + "as1',0,'h12bank',34.56,'CNY','alipay',getdate())");
            Assert.Contains("12.34", admin.Get("webpage/Index_CaiwuJilu.aspx?s=cash"));
            Assert.Contains("23.45", admin.Get("webpage/Index_CaiwuJilu.aspx?s=refund"));
            string charge = admin.Get("webpage/Index_CaiwuJilu.aspx?s=charge");
            Assert.Contains("h12bank", charge);
            Assert.Contains("h12ledger@x.test", charge);
        }

        [Fact]
        public void RebateIsPaidToTheInviterOrCancelled()
        {
            int inviter = SignUp("h12inviter");
            int invitee = SignUp("h12invitee");
            int team = NewTeam("H12返利团购", 5);
            site.Sql("insert into [Order](Pay_id,User_id,Team_id,State,Quantity,Price,Origin,Create_time,Pay_time) values('h12pay'," + invitee + "," + team + ",'pay',1,9.9,9.9,getdate(),getdate())");
            site.Sql("insert into Invite(User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Create_time) values(" + inviter + ",0,'',"
                + invitee + ",''," + team + ",'Y',0,getdate(),getdate())");
            string pay = site.Sql("select max(Id) from Invite where User_id=" + inviter).ToString();
            site.Sql("insert into Invite(User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Create_time) values(" + inviter + ",0,'',"
                + invitee + ",''," + team + ",'Y',0,getdate(),getdate())");
            string cancel = site.Sql("select max(Id) from Invite where User_id=" + inviter).ToString();
            string list = admin.Get("webpage/Index-YaoqingFanli.aspx");
            Assert.Contains("confir=" + pay, list);

            admin.Get("webpage/Index-YaoqingFanli.aspx?confir=" + pay);
            Assert.Equal(5m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + inviter)));
            Assert.Equal(5, Convert.ToInt32(site.Sql("select Credit from Invite where Id=" + pay)));
            Assert.Contains("h12inviter", admin.Get("webpage/Index-YaoqingFanli.aspx?s=P"));

            admin.Get("webpage/" + Link(list, "Index-YaoqingFanli.aspx?del=" + cancel + "&"));
            Assert.Equal("C", site.Sql("select Pay from Invite where Id=" + cancel));
            Assert.Equal(5m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + inviter)));

            // a deal without a rebate pays nothing and says so
            int other = SignUp("h12invitee0");
            int plain = NewTeam("H12无返利团购", 0);
            site.Sql("insert into [Order](Pay_id,User_id,Team_id,State,Quantity,Price,Origin,Create_time,Pay_time) values('h12pay0'," + other + "," + plain + ",'pay',1,9.9,9.9,getdate(),getdate())");
            site.Sql("insert into Invite(User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Create_time) values(" + inviter + ",0,'',"
                + other + ",''," + plain + ",'Y',0,getdate(),getdate())");
            string none = site.Sql("select max(Id) from Invite where Other_user_id=" + other).ToString();
            Assert.Contains("没有邀请返利", admin.Get("webpage/Index-YaoqingFanli.aspx?confir=" + none));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select Credit from Invite where Id=" + none)));
            Assert.Equal(5m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + inviter)));
        }

        [Fact]
        public void DealQuestionIsAnsweredShownOnTheDealAndDeleted()
        {
            int user = SignUp("h12asker");
            int team = NewTeam("H12答疑团购", 0);
            site.Sql("insert into ask(User_id,Team_id,City_id,Content,Create_time) values(" + user + "," + team + ",0,'h12 什么时候发货',getdate())");
            string id = site.Sql("select max(Id) from ask where Team_id=" + team).ToString();
            Assert.Contains("Index-XiangmuDabianEdit.aspx?id=" + id, admin.Get("webpage/Index-XiangmuDabian.aspx"));
            string form = admin.Get("webpage/Index-XiangmuDabianEdit.aspx?id=" + id);
            Assert.Contains("h12 什么时候发货", form);
            admin.Post("webpage/Index-XiangmuDabianEdit.aspx?id=" + id, form, "comment=" + Uri.EscapeDataString("h12 明天发货"));
            Assert.Equal("h12 明天发货", site.Sql("select Comment from ask where Id=" + id));
            Assert.Contains("h12 明天发货", new Browser(site).Get("team.aspx?id=" + team));

            // an empty answer is saved as empty, the question stays
            admin.Post("webpage/Index-XiangmuDabianEdit.aspx?id=" + id, form, "comment=");
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from ask where Id=" + id)));

            admin.Get("webpage/" + Link(admin.Get("webpage/Index-XiangmuDabian.aspx"), "Index-XiangmuDabian.aspx?del=" + id + "&"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from ask where Id=" + id)));
        }

        [Fact]
        public void FeedbackIsListedFilteredAndHandled()
        {
            site.Sql("insert into Feedback(City_id,User_id,Category,title,Contact,Content,Create_time) values(0,0,'suggest','h12张','h12@x.test','h12 建议一',getdate())");
            site.Sql("insert into Feedback(City_id,User_id,Category,title,Contact,Content,Create_time) values(0,0,'seller','h12李','h12@x.test','h12 合作二',getdate())");
            string id = site.Sql("select max(Id) from Feedback where Content='h12 建议一'").ToString();
            string list = admin.Get("webpage/Index_FankuiYijian.aspx");
            Assert.Contains("h12 建议一", list);
            string filtered = admin.Post("webpage/Index_FankuiYijian.aspx", list, "likename=h12&cate=seller");
            Assert.Contains("h12 合作二", filtered);
            Assert.DoesNotContain("h12 建议一", filtered);
            Match handle = Regex.Match(list, "Index_FankuiYijian.aspx\\?update=(\\d+)&type=" + id + "'");
            Assert.True(handle.Success);
            admin.Get("webpage/Index_FankuiYijian.aspx?update=" + handle.Groups[1].Value + "&type=" + id);
            Assert.NotEqual(0, Convert.ToInt32(site.Sql("select User_id from Feedback where Id=" + id)));
        }

        [Fact]
        public void SubscribersAreListedAndDeleted()
        {
            site.Sql("insert into Mailer(Email,City_id,Secret) values('h12sub@x.test',0,'s')");
            string mail = site.Sql("select max(Id) from Mailer where Email='h12sub@x.test'").ToString();
            string list = admin.Get("webpage/Index-youjiandingyue.aspx?email=h12sub");
            Assert.Contains("h12sub@x.test", list);
            admin.Get("webpage/" + Link(list, "Index-youjiandingyue.aspx?remove=" + mail + "&"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Mailer where Id=" + mail)));

            site.Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('13912121212',0,'s','Y')");
            string sms = site.Sql("select max(Id) from Smssubscribe where Mobile='13912121212'").ToString();
            list = admin.Get("webpage/Index_DuanxinDingyue.aspx");
            Assert.Contains("13912121212", list);
            admin.Get("webpage/Index_DuanxinDingyue.aspx?remove=" + sms);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Smssubscribe where Id=" + sms)));
            admin.Get("webpage/" + Link(list, "Index_DuanxinDingyue.aspx?remove=" + sms + "&"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Smssubscribe where Id=" + sms)));
        }

        [Fact]
        public void FriendLinksAreAddedEditedShownInTheFooterAndDeleted()
        {
            admin.Get("webpage/Index-YouqingLianjie.aspx");
            Assert.Contains("name=\"title\"", Dialog(admin.Get("ajax/misc.aspx?action=link")));
            admin.Post("webpage/ajaxPage/YouqingLianjie.aspx?id=0", null, "title=H12Link&url=http://h12.example/&logo=&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            Assert.Equal("/webpage/Index-YouqingLianjie.aspx", admin.Location);
            string id = site.Sql("select max(Id) from Friendlink where Title='H12Link'").ToString();
            Assert.Contains("value=\"H12Link\"", Dialog(admin.Get("ajax/misc.aspx?action=link&id=" + id)));
            admin.Post("webpage/ajaxPage/YouqingLianjie.aspx?id=" + id, null, "title=H12Link2&url=http://h12.example/&logo=&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            string list = admin.Get("webpage/Index-YouqingLianjie.aspx");
            Assert.Contains("H12Link2", list);
            Assert.Contains("H12Link2", new Browser(site).Get("subscribe.aspx"));
            admin.Get("webpage/Index-YouqingLianjie.aspx?del=" + id);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Friendlink where Id=" + id)));
            admin.Get("webpage/" + Link(list, "Index-YouqingLianjie.aspx?del=" + id + "&"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Friendlink where Id=" + id)));
        }

        [Fact]
        public void UserListsShowTheUsersTextAsText()
        {
            int id = SignUp("h3text");
            site.Sql("update [User] set Realname='Tom & Jerry <b>', Mobile='139 <b>', IP_Address='Tom & Jerry <b>', Manager='Y' where Id=" + id);
            foreach (string page in new[] { "webpage/Users.aspx", "webpage/User_guanliyuanbiao.aspx" })
            {
                string list = admin.Get(page);
                Assert.Contains("Tom &amp; Jerry &lt;b&gt;", list);
                Assert.DoesNotContain("139 <b>", list);
            }
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            string stats = admin.Post("webpage/Tongji_User.aspx", admin.Get("webpage/Tongji_User.aspx"), "before=" + day + "&last=" + day + "&search=1");
            Assert.Contains("<td>Tom &amp; Jerry &lt;b&gt;</td>", stats);
            Assert.Contains("overflow: hidden;'>Tom &amp; Jerry &lt;b&gt;</td>", stats);
            Assert.DoesNotContain("139 <b>", stats);
        }

        [Fact]
        public void RebateIsPaidOnceWhenTheConfirmIsRepeated()
        {
            int inviter = SignUp("h3inviter");
            int invitee = SignUp("h3invitee");
            site.Sql("update [User] set Mobile='139 <b>' where Id=" + invitee);
            int team = NewTeam("H3返利团购", 5);
            site.Sql("insert into [Order](Pay_id,User_id,Team_id,State,Quantity,Price,Origin,Create_time,Pay_time) values('h3pay'," + invitee + "," + team + ",'pay',1,9.9,9.9,getdate(),getdate())");
            site.Sql("insert into Invite(User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Create_time) values(" + inviter + ",0,'',"
                + invitee + ",''," + team + ",'Y',0,getdate(),getdate())");
            string pay = site.Sql("select max(Id) from Invite where User_id=" + inviter).ToString();
            Assert.Contains("139 &lt;b&gt;", admin.Get("webpage/Index-YaoqingFanli.aspx"));
            admin.Get("webpage/Index-YaoqingFanli.aspx?confir=" + pay);
            admin.Get("webpage/Index-YaoqingFanli.aspx?confir=" + pay);
            Assert.Equal(5m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + inviter)));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Flow where User_id=" + inviter + " and Action='invite'")));
        }

        [Fact]
        public void QuestionsFeedbackAndSubscribersShowTheirTextAsText()
        {
            int user = SignUp("h3asker");
            site.Sql("insert into ask(User_id,Team_id,City_id,Content,Create_time) values(" + user + "," + NewTeam("H3答疑团购", 0) + ",0,'h3 Tom & Jerry <b>',getdate())");
            Assert.Contains("h3 Tom &amp; Jerry &lt;b&gt;", admin.Get("webpage/Index-XiangmuDabian.aspx"));
            site.Sql("insert into Feedback(City_id,User_id,Category,title,Contact,Content,Create_time) values(0,0,'suggest','h3 Tom & Jerry <b>','h3 <i>','h3 <b>hi</b>',getdate())");
            string feedback = admin.Get("webpage/Index_FankuiYijian.aspx");
            Assert.Contains("h3 Tom &amp; Jerry &lt;b&gt;<br />h3 &lt;i&gt;", feedback);
            Assert.Contains("h3 &lt;b&gt;hi&lt;/b&gt;", feedback);
            site.Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('h3 <b>',0,'s','Y')");
            Assert.Contains("<td>h3 &lt;b&gt;</td>", admin.Get("webpage/Index_DuanxinDingyue.aspx"));
        }

        [Fact]
        public void FeedbackPageFromTheAddressShowsThatPagesRows()
        {
            for (int i = 0; i < 31; i++)
            {
                site.Sql("insert into Feedback(City_id,User_id,Category,title,Contact,Content,Create_time) values(0,0,'suggest','t','c','h3page" + i.ToString("00") + "',getdate())");
            }
            try
            {
                string second = admin.Post("webpage/Index_FankuiYijian.aspx?pageIndex=2", admin.Get("webpage/Index_FankuiYijian.aspx"), "likename=h3page&cate=");
                Assert.Contains("h3page00", second);
                Assert.DoesNotContain("h3page30", second);
            }
            finally
            {
                site.Sql("delete from Feedback where Content like 'h3page%'");
            }
        }

        [Fact]
        public void StatisticsShowOrderAndRegistrationSourcesForADateRange()
        {
            int user = SignUp("h12source");
            site.Sql("update [User] set IP_Address='http://h12-reg.example/' where Id=" + user);
            int team = NewTeam("H12来源团购", 0);
            site.Sql("insert into [Order](Pay_id,User_id,Team_id,State,Quantity,Price,Origin,Create_time,Pay_time,IP_Address) values('h12src'," + user + "," + team + ",'pay',1,9.9,9.9,getdate(),getdate(),'http://h12-order.example/')");
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            string form = admin.Get("webpage/Tongji.aspx");
            Assert.Contains("h12-order.example", admin.Post("webpage/Tongji.aspx", form, "before=" + day + "&last=" + day + "&search=1"));
            Assert.DoesNotContain("h12-order.example", admin.Post("webpage/Tongji.aspx", form, "before=2001-01-01&last=2001-01-02&search=1"));
            form = admin.Get("webpage/Tongji_User.aspx");
            Assert.Contains("h12-reg.example", admin.Post("webpage/Tongji_User.aspx", form, "before=" + day + "&last=" + day + "&search=1"));
        }
    }
}
