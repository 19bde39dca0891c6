using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The admin back end's orders: the master list and its tabs and search, cash payment, delete, the order
    /// dialog (courier, tracking number, refund), cancelled orders, one day's orders, express companies.
    /// Orders are written the way the buying and pay pages write them.
    /// </summary>
    [Collection("site")]
    public class AdminOrderTests
    {
        private readonly Site site;
        private static Browser admin;
        private static int seq;

        public AdminOrderTests(Site site)
        {
            this.site = site;
            lock (typeof(AdminOrderTests))
            {
                if (admin == null) admin = site.Administrator("h13boss", "secret9");
            }
        }

        // ---- data, as team/buy.aspx, order/pay.aspx and BLL.Order.Updateorder write it ----

        private string Unique(string prefix)
        {
            lock (typeof(AdminOrderTests)) return prefix + (++seq) + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private int Id(string sql)
        {
            return Convert.ToInt32(site.Sql(sql + "; select @@IDENTITY"));
        }

        private int User(string name, string mobile, decimal money)
        {
            return Id("insert into [User](Email,Username,Password,Mobile,Money,Manager,Enable,Create_time) values('" + name
                + "@x.test','" + name + "','x','" + mobile + "'," + money + ",'N','Y',getdate())");
        }

        private static int couponTeam, expressTeam;

        /// <summary>
        /// One coupon deal and one express deal for all these tests (few rows in the deal lists others read).
        /// They have ended, so they are nobody's deal of the day; their coupons are valid until 2030.
        /// </summary>
        private int Team(string delivery)
        {
            lock (typeof(AdminOrderTests))
            {
                ref int id = ref (delivery == "coupon" ? ref couponTeam : ref expressTeam);
                if (id == 0)
                    id = Id("insert into [Team](Title,Product,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Delivery,State,"
                        + "Conduser,Buyonce,Team_type,Expire_time,Begin_time,End_time) values('" + Unique("h13deal") + "','" + Unique("product")
                        + "',50,100,1,100000,0,0,'" + delivery + "','none','N','N','normal','2030-01-01','2019-01-01','2019-12-31')");
                return id;
            }
        }

        private int Sold(int team)
        {
            return Convert.ToInt32(site.Sql("select Now_number from [Team] where Id=" + team));
        }

        private int Count(string sql)
        {
            return Convert.ToInt32(site.Sql("select count(*) from " + sql));
        }

        /// <summary>An order as buy.aspx adds it: unpaid, no pay id yet.</summary>
        private int Order(int user, int team, string mobile, bool express, string created = null)
        {
            return Id("insert into [Order](User_id,Team_id,City_id,State,Quantity,Price,Fare,Origin,Money,Credit,Card,Express,Express_id,"
                + "Realname,Mobile,Address,Zipcode,Remark,Create_time) values(" + user + "," + team + ",0,'unpay',2,50,0,100,0,0,0,'"
                + (express ? "Y" : "N") + "',0,'buyer','" + mobile + "','road 1','100000',''," + (created == null ? "getdate()" : "'" + created + "'") + ")");
        }

        /// <summary>
        /// Paid as BLL.Order.Updateorder does it: pay id {team}as{user}as{order}as{hhmmss}, a Pay row, a Flow row
        /// (expense/buy) for the part from the balance, the order paid, the deal's count raised, coupons for coupon deals.
        /// </summary>
        private string Pay(int order, string service, string paid = null)
        {
            object[] o = Row("select Team_id,User_id,Origin,Quantity from [Order] where Id=" + order);
            string payId = o[0] + "as" + o[1] + "as" + order + "as" + DateTime.Now.ToString("HHmmss");
            string time = paid == null ? "getdate()" : "'" + paid + "'";
            decimal origin = Convert.ToDecimal(o[2]);
            decimal credit = service == "credit" ? origin : 0;
            site.Sql("insert into [Pay](Id,Order_id,Bank,Money,Currency,Service,Create_time) values('" + payId + "'," + order + ",'" + service
                + "'," + (origin - credit) + ",'CNY','" + service + "'," + time + ")");
            if (credit > 0)
            {
                site.Sql("update [User] set Money=Money-" + credit + " where Id=" + o[1]);
                site.Sql("insert into [Flow](User_id,Admin_id,Detail_id,Direction,Money,Action,Create_time) values(" + o[1] + ",0,'" + payId
                    + "','expense'," + credit + ",'buy'," + time + ")");
            }
            site.Sql("update [Order] set State='pay',Pay_id='" + payId + "',Service='" + service + "',Money=" + (origin - credit) + ",Credit="
                + credit + ",Pay_time=" + time + " where Id=" + order);
            site.Sql("update [Team] set Now_number=Now_number+" + o[3] + " where Id=" + o[0]);
            if ((string)site.Sql("select Delivery from [Team] where Id=" + o[0]) == "coupon")
            {
                for (int i = 0; i < Convert.ToInt32(o[3]); i++)
                    site.Sql("insert into [Coupon](Id,User_id,Partner_id,Team_id,Order_id,Type,Credit,Secret,Consume,Expire_time,Create_time) values('"
                        + Unique("c") + "'," + o[1] + ",0," + o[0] + "," + order + ",'consume',0,'123456','N','2030-01-01',getdate())");
            }
            return payId;
        }

        private object[] Row(string sql)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection("server=127.0.0.1," + Site.SqlPort + ";database=tuan;uid=sa;pwd=x"))
            {
                conn.Open();
                using (var r = new System.Data.SqlClient.SqlCommand(sql, conn).ExecuteReader())
                {
                    r.Read();
                    object[] values = new object[r.FieldCount];
                    r.GetValues(values);
                    return values;
                }
            }
        }

        private static bool Lists(string page, int order)
        {
            return page.Contains("id=\"order-" + order + "\"");
        }

        private static bool ListsRow(string page, int order)
        {
            return Regex.IsMatch(page, "<tr[^>]*>\\s*<td>" + order + "</td>");
        }

        /// <summary>The dialog's HTML out of the JSON that /ajax/manage.aspx answers.</summary>
        private static string Dialog(string json)
        {
            Assert.Contains("\"dialog\"", json);
            return Regex.Unescape(Regex.Match(json, "\"data\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"").Groups[1].Value);
        }

        // ---- jobs ----

        [Fact]
        public void MasterListTabsShowTheOrdersOfEachState()
        {
            string name = Unique("tab");
            int u = User(name, "139" + seq.ToString("00000000"), 500), coupon = Team("coupon"), express = Team("express");
            int unpaid = Order(u, coupon, "1", false), paid = Order(u, coupon, "1", false), cancel = Order(u, coupon, "1", false),
                refund = Order(u, coupon, "1", false), notShipped = Order(u, express, "1", true), shipped = Order(u, express, "1", true);
            Pay(paid, "credit"); Pay(refund, "credit"); Pay(notShipped, "alipay"); Pay(shipped, "alipay");
            site.Sql("update [Order] set State='cancel' where Id=" + cancel);
            site.Sql("update [Order] set State='refund' where Id=" + refund);
            int courier = Id("insert into [Category](Zone,Name,Ename,Letter,Sort_order,Display) values('express','" + Unique("courier") + "','shunfeng','S',0,'Y')");
            site.Sql("update [Order] set Express_id=" + courier + ",Express_no='" + Unique("SF") + "' where Id=" + shipped);

            int[] all = { unpaid, paid, cancel, refund, notShipped, shipped };
            var expected = new[] {
                new { key = 1, shows = all },
                new { key = 2, shows = new[] { paid, notShipped, shipped } },
                new { key = 3, shows = new[] { unpaid } },
                new { key = 4, shows = new[] { cancel } },
                new { key = 5, shows = new[] { refund } },
                new { key = 8, shows = new[] { shipped } },
                new { key = 9, shows = new[] { notShipped } },
            };
            foreach (var tab in expected)
            {
                string page = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=" + tab.key + "&selecttype=1&searchcontent=" + name);
                foreach (int o in all)
                    Assert.True(Array.IndexOf(tab.shows, o) >= 0 == Lists(page, o), "tab " + tab.key + ", order " + o);
            }
        }

        [Fact]
        public void MasterListSearchFindsByEachKeyAndByDateAndHour()
        {
            string name = Unique("find"), mobile = "137" + new Random().Next(10000000, 99999999);
            int u = User(name, mobile, 0), other = User(Unique("other"), "136" + new Random().Next(10000000, 99999999), 0);
            int team = Team("express");
            int mine = Order(u, team, mobile, true, "2019-03-05 10:20:00"), theirs = Order(other, team, "135", true, "2019-03-05 11:20:00");
            string payId = Pay(mine, "alipay", "2019-03-05 10:25:00");
            string expressNo = Unique("EMS");
            site.Sql("update [Order] set Express_no='" + expressNo + "' where Id=" + mine);

            string[] searches = { "1&searchcontent=" + name, "2&searchcontent=" + name + "@x.test", "3&searchcontent=" + mine,
                "5&searchcontent=" + payId, "6&searchcontent=" + expressNo, "7&searchcontent=" + mobile };
            foreach (string s in searches)
            {
                string page = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1&selecttype=" + s);
                Assert.True(Lists(page, mine) && !Lists(page, theirs), s);
            }
            string byTeam = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1&date=1&firstTime=2019-03-05&endTime=2019-03-05&selecttype=4&searchcontent=" + team);
            Assert.True(Lists(byTeam, mine) && Lists(byTeam, theirs));

            // created 2019-03-05 in the hour 10 only; a POST of the search form comes back as a GET with the same search
            string form = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1");
            string hour10 = admin.Post("webpage/Dingdan_DangqiDingdan.aspx?key=1", form, "key=1&date=1&firstTime=2019-03-05&endTime=2019-03-05&time=10&selecttype=&searchcontent=");
            Assert.True(Lists(hour10, mine) && !Lists(hour10, theirs));
            string hour11 = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1&date=1&firstTime=2019-03-05&endTime=2019-03-05&time=11");
            Assert.True(!Lists(hour11, mine) && Lists(hour11, theirs));
            // by pay time
            string paidDay = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1&date=2&firstTime=2019-03-05&endTime=2019-03-05");
            Assert.True(Lists(paidDay, mine) && !Lists(paidDay, theirs));
        }

        [Fact]
        public void HarmlessSearchMistakesListNothingAndSayWhy()
        {
            int u = User(Unique("oops"), "1", 0);
            int o = Order(u, Team("coupon"), "1", false, "2019-04-02 09:00:00");
            // a non-numeric order id finds no order instead of failing
            Assert.False(Lists(admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=1&selecttype=3&searchcontent=abc"), o));
            string form = admin.Get("webpage/Dingdan_WeifuDingdan.aspx");
            string page = admin.Post("webpage/Dingdan_WeifuDingdan.aspx", form, "ddlstate=3&txtcontent=abc&firstTime=&endTime=&time=&btnselect=" + Uri.EscapeDataString("筛选"));
            Assert.Contains("订单编号输入格式错误", page);
            // an end date before the start date: an empty list, no error page
            page = admin.Post("webpage/Dingdan_WeifuDingdan.aspx", form, "ddlstate=&txtcontent=&firstTime=2019-04-03&endTime=2019-04-01&time=&btnselect=" + Uri.EscapeDataString("筛选"));
            Assert.False(ListsRow(page, o));
            page = admin.Post("webpage/Dingdan_WeifuDingdan.aspx", form, "ddlstate=&txtcontent=&firstTime=2019-04-01&endTime=2019-04-03&time=&btnselect=" + Uri.EscapeDataString("筛选"));
            Assert.True(ListsRow(page, o));
        }

        [Fact]
        public void UnpaidOrderPaidInCashGetsAFlowRowAndCouponsAndAnotherIsDeleted()
        {
            int u = User(Unique("cash"), "13912345678", 0), team = Team("coupon");
            int cash = Order(u, team, "13912345678", false), gone = Order(u, team, "1", false), sold = Sold(team);
            string list = admin.Get("webpage/Dingdan_WeifuDingdan.aspx");
            Assert.True(ListsRow(list, cash));

            admin.Get("webpage/Dingdan_WeifuDingdan.aspx?id=" + cash);
            object[] o = Row("select State,Service,Pay_time from [Order] where Id=" + cash);
            Assert.Equal("pay", o[0]);
            Assert.Equal("cash", o[1]);
            Assert.NotEqual(DBNull.Value, o[2]);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Flow] where Action='cash' and Direction='expense' and Detail_id='" + cash + "' and Money=100")));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from [Coupon] where Order_id=" + cash + " and Consume='N'")));
            Assert.Equal(sold + 2, Sold(team));
            Assert.True(ListsRow(admin.Get("webpage/Dingdan_Fukuandingdan.aspx"), cash));

            string page = admin.Get("webpage/" + AdminTests.Link(list, "Dingdan_WeifuDingdan.aspx?delete=" + gone + "&"));
            Assert.Contains("删除成功", page);
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from [Order] where Id=" + gone)));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Order] where Id=" + cash)));
        }

        [Fact]
        public void MasterListPaysInCashOnceAndDeletesOnlyUnpaidOrders()
        {
            string name = Unique("master");
            int u = User(name, "1", 0), team = Team("coupon");
            int o = Order(u, team, "1", false), paid = Order(u, team, "1", false);
            // the list is opened while both are unpaid; one is paid before its delete link is clicked
            string list = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=3&selecttype=1&searchcontent=" + name);
            Pay(paid, "alipay");

            string page = admin.Get("webpage/Dingdan_DangqiDingdan.aspx?id=" + o);
            Assert.Contains("更改为已付款成功", page);
            string payId = (string)site.Sql("select Pay_id from [Order] where Id=" + o);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=" + o));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Flow] where Action='cash' and Detail_id='" + payId + "'")));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from [Coupon] where Order_id=" + o)));
            // paying it again is refused and issues nothing more
            Assert.Contains("该订单已付款", admin.Get("webpage/Dingdan_DangqiDingdan.aspx?id=" + o));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from [Coupon] where Order_id=" + o)));
            // a paid order is not deleted
            Assert.Contains("只能删除未付款或已取消的订单", admin.Get("webpage/" + AdminTests.Link(list, "Dingdan_DangqiDingdan.aspx?delete=" + paid + "&")));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Order] where Id=" + paid)));
        }

        [Fact]
        public void DialogWithoutACourierOrARefundMethodChangesNothing()
        {
            int u = User(Unique("nochange"), "1", 0);
            int o = Order(u, Team("express"), "1", true);
            Pay(o, "alipay");
            admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=9");
            string dialog = Dialog(admin.Get("ajax/manage.aspx?action=orderview&orderview=" + o));
            admin.Post("webpage/ajaxPage/WebForm1.aspx", dialog, "hid=" + o + "&pagenum=&express_id=0&express_no=X1&buttontype=" + Uri.EscapeDataString("修改"));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select Express_id from [Order] where Id=" + o)));
            Assert.Equal(DBNull.Value, Row("select Express_no from [Order] where Id=" + o)[0]);
            string page = admin.Post("webpage/ajaxPage/WebForm1.aspx", dialog, "hid=" + o + "&refund=0&buttontype=" + Uri.EscapeDataString("确定"));
            Assert.Contains("请选择退款方式", page);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=" + o));
        }

        [Fact]
        public void CourierAndTrackingNumberSetInTheDialogMoveAnOrderToShipped()
        {
            string name = Unique("ship");
            int u = User(name, "1", 0), team = Team("express");
            int o = Order(u, team, "1", true);
            Pay(o, "alipay");
            string courier = Unique("courier");
            int c = Id("insert into [Category](Zone,Name,Ename,Letter,Sort_order,Display) values('express','" + courier + "','ems','E',0,'Y')");
            string tabs = "&selecttype=1&searchcontent=" + name;
            Assert.True(Lists(admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=9" + tabs), o));
            Assert.True(Lists(admin.Get("webpage/DingDan_WeiFaHuo.aspx?key=1" + tabs), o));

            string list = "webpage/Dingdan_DangqiDingdan.aspx?key=9" + tabs;
            admin.Get(list);
            string dialog = Dialog(admin.Get("ajax/manage.aspx?action=orderview&orderview=" + o));
            Assert.Contains(courier, dialog);
            string number = Unique("EMS");
            admin.Post("webpage/ajaxPage/WebForm1.aspx", dialog, "hid=" + o + "&pagenum=&express_id=" + c + "&express_no=" + number + "&buttontype=" + Uri.EscapeDataString("修改"));
            Assert.Equal("/webpage/Dingdan_DangqiDingdan.aspx", admin.Location);

            object[] row = Row("select Express_id,Express_no from [Order] where Id=" + o);
            Assert.Equal(c, Convert.ToInt32(row[0]));
            Assert.Equal(number, row[1]);
            Assert.False(Lists(admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=9" + tabs), o));
            Assert.True(Lists(admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=8" + tabs), o));
            Assert.True(ListsRow(admin.Get("webpage/DingDan_YiFaHuo.aspx"), o));
        }

        [Fact]
        public void RefundFromTheDialogReturnsTheMoneyLessConsumedCouponsToTheBalance()
        {
            string name = Unique("refund");
            int u = User(name, "1", 300), team = Team("coupon");
            int o = Order(u, team, "1", false);
            Pay(o, "credit");
            int sold = Sold(team);
            // one of the two coupons was used: the refund is the order's 100 less its price 50
            site.Sql("update [Coupon] set Consume='Y' where Id in (select top 1 Id from [Coupon] where Order_id=" + o + ")");
            admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=2");
            string dialog = Dialog(admin.Get("ajax/manage.aspx?action=orderview&orderview=" + o));
            Assert.Contains("option_refund", dialog);
            admin.Post("webpage/ajaxPage/WebForm1.aspx", dialog, "hid=" + o + "&refund=1&buttontype=" + Uri.EscapeDataString("确定"));

            Assert.Equal("refund", site.Sql("select State from [Order] where Id=" + o));
            Assert.Equal(250m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + u)));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Flow] where Action='refund' and Direction='income' and Money=50 and Detail_id='" + o + "'")));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from [Coupon] where Order_id=" + o)));
            Assert.Equal(sold - 2, Sold(team));
            Assert.True(Lists(admin.Get("webpage/Dingdan_DangqiDingdan.aspx?key=5&selecttype=1&searchcontent=" + name), o));
            Assert.True(ListsRow(admin.Get("webpage/Dingdan_refund.aspx"), o));

            // a second refund of the same order is refused
            admin.Post("webpage/ajaxPage/WebForm1.aspx", dialog, "hid=" + o + "&refund=1&buttontype=" + Uri.EscapeDataString("确定"));
            Assert.Equal(250m, Convert.ToDecimal(site.Sql("select Money from [User] where Id=" + u)));
        }

        [Fact]
        public void CancelledOrdersAreListedAndOneIsReactivatedAsCash()
        {
            int u = User(Unique("cancel"), "1", 0), team = Team("coupon");
            int o = Order(u, team, "1", false), kept = Order(u, team, "1", false);
            site.Sql("update [Order] set State='cancel' where Id in (" + o + "," + kept + ")");
            string page = admin.Get("webpage/Dingdan_cancel.aspx");
            Assert.True(ListsRow(page, o) && ListsRow(page, kept));

            page = admin.Get("webpage/Dingdan_cancel.aspx?id=" + o);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=" + o));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Flow] where Action='cash' and Detail_id='" + o + "'")));
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from [Coupon] where Order_id=" + o)));
            Assert.False(ListsRow(page, o));
            Assert.True(ListsRow(page, kept));
        }

        [Fact]
        public void OneDaysOrdersByChannelAndByState()
        {
            int u = User(Unique("day"), "1", 0), team = Team("coupon");
            int alipay = Order(u, team, "1", false, "2019-06-07 08:00:00"), credit = Order(u, team, "1", false, "2019-06-07 09:00:00"),
                unpaid = Order(u, team, "1", false, "2019-06-07 10:00:00"), otherDay = Order(u, team, "1", false, "2019-06-08 10:00:00");
            Pay(alipay, "alipay", "2019-06-07 08:05:00");
            Pay(credit, "credit", "2019-06-07 09:05:00");
            Pay(otherDay, "alipay", "2019-06-08 10:05:00");

            string page = admin.Get("webpage/Dingdan_Service.aspx?service=alipay&time=2019-06-07");
            Assert.Contains("支付宝付款", page);
            Assert.True(ListsRow(page, alipay) && !ListsRow(page, credit) && !ListsRow(page, otherDay) && !ListsRow(page, unpaid));
            page = admin.Get("webpage/Dingdan_Service.aspx?service=credit&time=2019-06-07");
            Assert.True(ListsRow(page, credit) && !ListsRow(page, alipay));

            page = admin.Get("webpage/Dingdan_Pay.aspx?time=2019-06-07&state=pay");
            Assert.Contains("已付款订单", page);
            Assert.True(ListsRow(page, alipay) && ListsRow(page, credit) && !ListsRow(page, unpaid) && !ListsRow(page, otherDay));
            page = admin.Get("webpage/Dingdan_Unpay.aspx?time=2019-06-07&state=unpay");
            Assert.Contains("未付款订单", page);
            Assert.True(ListsRow(page, unpaid) && !ListsRow(page, alipay));
        }

        [Fact]
        public void ExpressCompaniesAreAddedEditedAndDeleted()
        {
            string name = Unique("kuaidi"), renamed = Unique("kuaidi");
            string form = Dialog(admin.Get("ajax/manage.aspx?action=categoryedit&zone=express"));
            admin.Get("webpage/Type_KuaidiGongsi.aspx");
            admin.Post("webpage/ajaxPage/NewType.aspx", form, "id=&zone=express&name=" + name + "&ename=zto&letter=Z&czone=&display=Y&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            int id = Convert.ToInt32(site.Sql("select Id from [Category] where Zone='express' and Name='" + name + "'"));
            Assert.Contains(name, admin.Get("webpage/Type_KuaidiGongsi.aspx"));

            form = Dialog(admin.Get("ajax/manage.aspx?action=categoryedit&zone=express&update=" + id));
            Assert.Contains(name, form);
            admin.Post("webpage/ajaxPage/NewType.aspx", form, "id=" + id + "&zone=express&name=" + renamed + "&ename=zto&letter=Z&czone=&display=Y&sort_order=1&buttontype=" + Uri.EscapeDataString("确定"));
            Assert.Equal(renamed, site.Sql("select Name from [Category] where Id=" + id));

            string list = admin.Get("webpage/Type_KuaidiGongsi.aspx");
            admin.Get("webpage/Type_KuaidiGongsi.aspx?remove=" + id);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from [Category] where Id=" + id)));
            string page = admin.Get("webpage/" + AdminTests.Link(list, "Type_KuaidiGongsi.aspx?remove=" + id + "&"));
            Assert.Contains("删除成功", page);
            Assert.DoesNotContain(renamed, page);
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from [Category] where Id=" + id)));
        }

        [Fact]
        public void SmsToTheBuyerOfAnOrderRow()
        {
            // the SMS account the site sends with, as the SMS settings page stores it, unless a test has set one
            site.Sql("update [system] set smsuser='shop', smspass='sms-pass' where isnull(smsuser,'')='' or isnull(smspass,'')=''");
            string mobile = "138" + new Random().Next(10000000, 99999999);
            int u = User(Unique("sms"), mobile, 0);
            int o = Order(u, Team("coupon"), mobile, false);
            string page = admin.Get("webpage/Dingdan_WeifuDingdan.aspx");
            Assert.True(ListsRow(page, o));
            string link = "/ajax/misc.aspx?action=sms&v=" + mobile;
            Assert.Contains(link, page);
            Assert.Contains(mobile, Dialog(admin.Get(link.Substring(1))));
            string text = Unique("hello");
            Assert.Contains("call_succ", admin.Get("ajax/misc.aspx?action=smssend&v=" + mobile + "&content=" + text));
            using (WebClient w = new WebClient { Proxy = null, Encoding = Encoding.UTF8 })
                Assert.Contains(mobile + "\t" + text, w.DownloadString("http://127.0.0.1:" + Site.OutsidePort + "/sms/sent"));
        }

        [Fact]
        public void CashLinksOfTheUnpaidListsPayAnOrderOnlyOnce()
        {
            int u = User(Unique("once"), "1", 0), team = Team("coupon");
            foreach (string list in new[] { "webpage/Dingdan_WeifuDingdan.aspx", "webpage/Dingdan_Unpay.aspx", "webpage/Dingdan_Service.aspx" })
            {
                int o = Order(u, team, "1", false);
                string page = admin.Get(list + "?id=" + o);
                Assert.Equal("pay", site.Sql("select State from [Order] where Id=" + o));
                // a refresh, and a search or paging postback to the same address, pay nothing more
                admin.Get(list + "?id=" + o);
                admin.Post(list + "?id=" + o, page, "ddlstate=&txtcontent=&firstTime=&endTime=&uname=&uemail=&team_id=");
                Assert.Equal(2, Count("[Coupon] where Order_id=" + o));
                Assert.True(Count("[Flow] where Action='cash' and Detail_id='" + o + "'") <= 1, list);
            }
            // no such order, and an unpaid order of several deals (no deal of its own): no error page
            admin.Get("webpage/Dingdan_Service.aspx?id=0");
            int several = Order(u, 0, "1", false);
            admin.Get("webpage/Dingdan_Service.aspx?id=" + several);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=" + several));
        }

        [Fact]
        public void CancelledAndRefundedOrdersPaidInCashCountTheirQuantityOnce()
        {
            int u = User(Unique("again"), "1", 0), team = Team("coupon");
            foreach (string state in new[] { "cancel", "refund" })
            {
                int o = Order(u, team, "1", false), sold = Sold(team);
                site.Sql("update [Order] set State='" + state + "' where Id=" + o);
                admin.Get("webpage/Dingdan_" + state + ".aspx?id=" + o);
                Assert.Equal(sold + 2, Sold(team));
                admin.Get("webpage/Dingdan_" + state + ".aspx?id=" + o);
                Assert.Equal(sold + 2, Sold(team));
                Assert.Equal(2, Count("[Coupon] where Order_id=" + o));
                Assert.Equal(1, Count("[Flow] where Action='cash' and Detail_id='" + o + "'"));
            }
        }

        [Fact]
        public void ExpressOrdersPaidInCashRaiseTheDealsCount()
        {
            int u = User(Unique("count"), "1", 0), team = Team("express");
            foreach (string list in new[] { "webpage/Dingdan_WeifuDingdan.aspx", "webpage/Dingdan_Unpay.aspx" })
            {
                int o = Order(u, team, "1", true), sold = Sold(team);
                admin.Get(list + "?id=" + o);
                Assert.Equal(sold + 2, Sold(team));
            }
            int several = Order(u, 0, "1", true), before = Sold(team);
            site.Sql("insert into [orderdetail](Order_id,Teamid,Num,Teamprice) values(" + several + "," + team + ",3,50)");
            admin.Get("webpage/Dingdan_Unpay.aspx?id=" + several);
            Assert.Equal(before + 3, Sold(team));
        }

        [Fact]
        public void BuyerNamesAreShownAsTextInTheOrderAndCouponLists()
        {
            string name = Unique("Tom & Jerry <b>"), shown = WebUtility.HtmlEncode(name);
            int u = User(name, "1", 300), team = Team("coupon");
            int paid = Order(u, team, "1", false), refunded = Order(u, team, "1", false);
            Pay(paid, "credit");
            Pay(refunded, "credit");
            site.Sql("update [Order] set State='refund',Refundtype=1 where Id=" + refunded);
            string used = (string)site.Sql("select top 1 Id from [Coupon] where Order_id=" + paid);
            string unused = (string)site.Sql("select top 1 Id from [Coupon] where Order_id=" + paid + " and Id<>'" + used + "'");
            site.Sql("update [Coupon] set Consume='Y',Consume_time=getdate() where Id='" + used + "'");

            string[] pages = {
                admin.Get("webpage/Dingdan_Fukuandingdan.aspx"),
                admin.Get("webpage/Dingdan_refund.aspx?y=" + Uri.EscapeDataString("Tom & Jerry <b>")),
                admin.Post("webpage/Youhui_YiXiaofei.aspx", admin.Get("webpage/Youhui_YiXiaofei.aspx"), "txtteamid=&txtcouponid=" + used + "&btnselect=" + Uri.EscapeDataString("筛选")),
                admin.Post("webpage/Youhui_Weixiaofei.aspx", admin.Get("webpage/Youhui_Weixiaofei.aspx"), "txtteamid=&txtcouponid=" + unused + "&btnselect=" + Uri.EscapeDataString("筛选")),
            };
            foreach (string page in pages)
            {
                Assert.Contains(shown, page);
                Assert.DoesNotContain("Tom & Jerry <b>", page);
            }
        }

        [Fact]
        public void OneDaysUnpaidOrdersSearchedByUserNameListOnlyTheirs()
        {
            string name = Unique("mine");
            int team = Team("coupon");
            int mine = Order(User(name, "1", 0), team, "1", false, "2019-07-01 09:00:00");
            int theirs = Order(User(Unique("theirs"), "1", 0), team, "1", false, "2019-07-01 10:00:00");
            // paid the next day: unpaid at the end of that day
            Pay(theirs, "alipay", "2019-07-02 08:00:00");
            string page = admin.Get("webpage/Dingdan_Unpay.aspx?time=2019-07-01&state=unpay");
            Assert.True(ListsRow(page, mine) && ListsRow(page, theirs));
            page = admin.Post("webpage/Dingdan_Unpay.aspx?time=2019-07-01&state=unpay", page, "uname=" + name + "&uemail=&team_id=");
            Assert.True(ListsRow(page, mine) && !ListsRow(page, theirs));
        }

        [Fact]
        public void UnpaidOrderOfSeveralDealsIsDeleted()
        {
            int o = Order(User(Unique("several"), "1", 0), 0, "1", false);
            Assert.Contains("删除成功", admin.Get("webpage/" + AdminTests.Link(admin.Get("webpage/Dingdan_WeifuDingdan.aspx"), "Dingdan_WeifuDingdan.aspx?delete=" + o + "&")));
            Assert.Equal(0, Count("[Order] where Id=" + o));
        }

        [Fact]
        public void CardExportShowsTheOrderPriceAsDeductedWhenTheCardIsWorthMore()
        {
            int team = Team("coupon");
            int o = Order(User(Unique("card"), "1", 0), team, "1", false);
            string code = Unique("code");
            site.Sql("insert into Card(Id,Code,Partner_id,Team_id,Order_id,Credit,consume,Begin_time,End_time) values('" + Unique("K") + "','" + code
                + "',0," + team + "," + o + ",80,'Y','2019-01-01','2030-01-01')");
            string xls = admin.Post("webpage/Youhui_Daijinquan.aspx", admin.Get("webpage/Youhui_Daijinquan.aspx"),
                "txtteamid=&txtparent=&txtcode=" + code + "&ddlstate=&buttontype=" + Uri.EscapeDataString("下载"));
            Assert.Matches("<td>" + code + "</td><td>80(\\.00)?</td><td>50</td>", xls);
        }
    }
}
