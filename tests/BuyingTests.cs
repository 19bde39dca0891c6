using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// Customer buying: buy a deal, a voucher at check-out, paying from the balance or through a gateway
    /// (whose stand-in never pays; the test posts the signed notification itself), the cart, top-up, my
    /// orders and the order detail.
    /// </summary>
    [Collection("site")]
    public class BuyingTests : IDisposable
    {
        private const string AlipayKey = "h9-alipay-key", YeepayKey = "h9-yeepay-key", TenpayKey = "h9-tenpay-key", ChinabankKey = "h9-cb-key";
        private readonly Site site;
        private readonly List<int> deals = new List<int>();
        private static int users;

        public BuyingTests(Site site)
        {
            this.site = site;
            site.Sql("update [system] set alipaymid='2088h9',Alipaysec='" + AlipayKey + "',alipayacc='shop@x.test',yeepaymid='10001h9',yeepaysec='" + YeepayKey
                + "',tenpaymid='1200h9',tenpaysec='" + TenpayKey + "',chinabankmid='2001h9',chinabanksec='" + ChinabankKey + "'");
        }

        /// <summary>The deals a test opened close again, so that they are not today's deal for other tests.</summary>
        public void Dispose()
        {
            foreach (int id in deals) site.Sql("update Team set End_time='" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "' where Id=" + id);
        }

        private Browser Customer(decimal money, out string name)
        {
            name = "h9u" + System.Threading.Interlocked.Increment(ref users) + DateTime.Now.ToString("mmssfff");
            Browser b = site.SignUp(name, "pass123");
            site.Sql("update [User] set Money=" + money + " where Username='" + name + "'");
            return b;
        }

        private int Deal(string delivery, decimal price, int fare, int farefree, int perNumber = 0, int card = 0)
        {
            string title = "h9 " + delivery + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Sql("insert into Team(Title,Detail,Team_type,City_id,Partner_id,Team_price,Market_price,Min_number,Max_number,Now_number,Per_number,Fare,Farefree,Card,Delivery,"
                + "Begin_time,End_time,Expire_time,State,Buyonce,Conduser) values('" + title + "','d','normal',0,0," + price + ",99,1,1000,0," + perNumber + "," + fare + ","
                + farefree + "," + card + ",'" + delivery + "','" + DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','"
                + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "','none','N','N')");
            int id = Convert.ToInt32(site.Sql("select Id from Team where Title='" + title + "'"));
            deals.Add(id);
            return id;
        }

        private static string Form(params string[] nameValues)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < nameValues.Length; i += 2) s.Append((i > 0 ? "&" : "") + nameValues[i] + "=" + Uri.EscapeDataString(nameValues[i + 1]));
            return s.ToString();
        }

        /// <summary>The fields of the plain form with this id, ready to post.</summary>
        private static string Fields(string page, string formId)
        {
            string form = Regex.Match(page, "<form id=\"" + formId + "\".*?</form>", RegexOptions.Singleline).Value;
            Assert.NotEqual("", form);
            return string.Join("&", Regex.Matches(form, "name=\"(\\w+)\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value))));
        }

        /// <summary>What the gateway stand-in shows it received.</summary>
        private static string Received(string page, string name)
        {
            return WebUtility.HtmlDecode(Regex.Match(page, "id=\"(?:f-)?" + name + "\">([^<]*)<").Groups[1].Value);
        }

        /// <summary>Buys a deal on /team/buy.aspx; answers the check-out page.</summary>
        private string Buy(Browser b, int deal, int quantity)
        {
            string form = b.Get("team/buy.aspx?id=" + deal);
            return b.Post("team/buy.aspx?id=" + deal, form, Form("quantity", quantity.ToString(), "settingsrealname", "Ann", "settingsmobile", "13900000001",
                "settingsaddress", "1 Long Road", "settingszipcode", "100000", "txtremark", "", "btnbuy", "确认无误，购买"));
        }

        /// <summary>The order a check-out or confirmation page is for.</summary>
        private static int OrderId(string page)
        {
            return int.Parse(Regex.Match(page, "id=\"hiorderid\" name=\"hiorderid\" value=\"(\\d+)\"").Groups[1].Value);
        }

        private object Order(int id, string column)
        {
            return site.Sql("select " + column + " from [Order] where Id=" + id);
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create()) return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(x => x.ToString("x2")));
        }

        private string Notify(string path, string fields)
        {
            using (WebClient c = new WebClient())
            {
                c.Encoding = Encoding.UTF8;
                c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return c.UploadString(site.Url + path, fields);
            }
        }

        /// <summary>Checks out with a gateway on /order/check.aspx; answers the pay page.</summary>
        private string CheckOut(Browser b, int order, params string[] choice)
        {
            string page = b.Get("order/check.aspx?orderid=" + order);
            return b.Post("order/check.aspx?orderid=" + order, page, Form(choice.Concat(new[] { "btnadd", "确认订单，付款" }).ToArray()));
        }

        [Fact]
        public void BuyingADealMakesAnUnpaidOrderOfPriceTimesQuantityPlusFare()
        {
            string name;
            Browser b = Customer(0, out name);
            int deal = Deal("express", 30, 5, 0);
            string check = Buy(b, deal, 2);
            Assert.Equal("/order/check.aspx", b.Location);
            int order = OrderId(check);
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Equal(65m, Order(order, "Origin"));
            Assert.Equal("1 Long Road", Order(order, "Address"));
            Assert.Contains("id=\"order-origin\">65.00<", check);
        }

        [Fact]
        public void BuyingOverThePerPersonLimitMakesNoOrder()
        {
            string name;
            Browser b = Customer(0, out name);
            int deal = Deal("express", 10, 5, 0, perNumber: 2);
            string page = Buy(b, deal, 3);
            Assert.Equal("/team/buy.aspx", b.Location);
            Assert.Contains("每人限购数量2", page);
            Assert.Equal(0, site.Sql("select count(*) from [Order] where Team_id=" + deal));
        }

        [Fact]
        public void AVoucherLowersTheTotalByAtMostTheDealsCardAndIsUsedOnce()
        {
            string name;
            Browser b = Customer(0, out name);
            int deal = Deal("express", 30, 5, 0, card: 10);
            string code = "H9C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Sql("insert into Card(Id,Code,Partner_id,Credit,consume,Begin_time,End_time) values('" + code + "','x',0,15,'N','"
                + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "')");
            string check = Buy(b, deal, 1);
            int order = OrderId(check);
            check = b.Post("order/check.aspx?orderid=" + order, check, Form("order_id", order.ToString(), "cardcode", code, "submit", "确认使用"));
            Assert.Contains("代金券使用成功", check);
            Assert.Equal(25m, Order(order, "Origin"));
            Assert.Equal("Y", site.Sql("select consume from Card where Id='" + code + "'"));
            Assert.Equal(order, site.Sql("select Order_id from Card where Id='" + code + "'"));
            // the same card on another order of another customer is refused
            string other;
            Browser c = Customer(0, out other);
            string check2 = Buy(c, deal, 1);
            int order2 = OrderId(check2);
            check2 = c.Post("order/check.aspx?orderid=" + order2, check2, Form("order_id", order2.ToString(), "cardcode", code, "submit", "确认使用"));
            Assert.Contains("已被使用", check2);
            Assert.Equal(35m, Order(order2, "Origin"));
        }

        [Fact]
        public void PayingFromTheBalanceMarksPaidDebitsAndMakesTheCoupons()
        {
            string name;
            Browser b = Customer(100, out name);
            int deal = Deal("coupon", 20, 0, 0);
            int order = OrderId(Buy(b, deal, 3));
            string pay = CheckOut(b, order);
            Assert.Equal("/order/pay.aspx", b.Location);
            Assert.Equal("credit", Order(order, "Service"));
            string result = b.Post("order/pay.aspx?orderid=" + order, pay, Form("pay", "使用账户余额支付"));
            Assert.Equal("/order/success.aspx", b.Location);
            Assert.Contains("购买成功", result);
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(40m, site.Sql("select Money from [User] where Username='" + name + "'"));
            Assert.Equal(60m, site.Sql("select Money from Flow where Direction='expense' and Action='buy' and Detail_id='" + Order(order, "Pay_id") + "'"));
            Assert.Equal(3, site.Sql("select count(*) from Coupon where Order_id=" + order));
        }

        [Fact]
        public void AlipayGetsASignedRequestAndOnlyASignedNotificationPaysOnce()
        {
            string name;
            Browser b = Customer(10, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));
            string pay = CheckOut(b, order, "paytype", "alipay");
            string payId = (string)Order(order, "Pay_id");
            string gateway = b.Post("order/alipay/pay.aspx", null, Fields(pay, "alipay"));
            Assert.Equal("/alipay/gateway.do", b.Location);
            Assert.Equal(payId, Received(gateway, "out_trade_no"));
            Assert.Equal("25.00", Received(gateway, "total_fee"));
            string signed = string.Join("&", Regex.Matches(gateway, "<td id=\"f-(\\w+)\">([^<]+)<").Cast<Match>().Select(m => m.Groups[1].Value)
                .Where(n => n != "sign" && n != "sign_type").OrderBy(n => n, StringComparer.Ordinal).Select(n => n + "=" + Received(gateway, n)));
            Assert.Equal(Md5(signed + AlipayKey), Received(gateway, "sign"));
            Assert.Equal("unpay", Order(order, "State"));

            string fields = "notify_id=" + Received(gateway, "notify_id") + "&out_trade_no=" + payId + "&total_fee=25.00&trade_no=" + Received(gateway, "trade_no") + "&trade_status=TRADE_SUCCESS";
            Assert.Equal("fail", Notify("order/alipay/notify.aspx", fields + "&sign=" + Md5(fields + "wrong-key") + "&sign_type=MD5"));
            Assert.Equal("unpay", Order(order, "State"));
            string notice = fields + "&sign=" + Md5(fields + AlipayKey) + "&sign_type=MD5";
            Assert.Equal("success", Notify("order/alipay/notify.aspx", notice));
            Assert.Equal("success", Notify("order/alipay/notify.aspx", notice));
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(0m, site.Sql("select Money from [User] where Username='" + name + "'"));
            Assert.Equal(1, site.Sql("select count(*) from Pay where Id='" + payId + "'"));
            Assert.Equal(1, site.Sql("select count(*) from Flow where Detail_id='" + payId + "'"));

            // the browser comes back to return_url by GET with the signed fields
            Assert.Contains("签名验证失败", b.Get("order/alipay/returnurl.aspx?" + fields + "&sign=" + Md5(fields + "wrong-key") + "&sign_type=MD5"));
            Assert.Contains("购买成功", b.Get("order/alipay/returnurl.aspx?" + notice));
            Assert.Equal("/order/success.aspx", b.Location);
        }

        [Fact]
        public void TheBuyPageNeitherShowsNorChangesAnotherCustomersOrder()
        {
            string owner, other;
            Browser b = Customer(0, out owner);
            int deal = Deal("express", 30, 5, 0);
            int order = OrderId(Buy(b, deal, 1));
            Browser c = Customer(0, out other);
            Assert.DoesNotContain("1 Long Road", c.Get("team/buy.aspx?orderid=" + order));
            c.Post("team/buy.aspx?orderid=" + order, c.Get("team/buy.aspx?id=" + deal), Form("quantity", "4", "settingsrealname", "Bob", "settingsmobile", "13900000002",
                "settingsaddress", "2 Short Street", "settingszipcode", "200000", "txtremark", "", "btnbuy", "确认无误，购买"));
            Assert.Equal(1, Order(order, "Quantity"));
            Assert.Equal("1 Long Road", Order(order, "Address"));
        }

        [Fact]
        public void EditingAnOrderShowsTheFareItChargesAndKeepsThePerPersonLimitAndANumber()
        {
            string name;
            Browser b = Customer(0, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0, perNumber: 2), 2));
            Assert.Equal(65m, Order(order, "Origin"));
            string edit = b.Get("team/buy.aspx?orderid=" + order);
            Assert.Contains("id=\"deal-express-price\" v=\"5\">5<", edit);
            Assert.Contains("id=\"deal-buy-total-t\">65<", edit);
            foreach (string quantity in new[] { "3", "two" })
            {
                string page = b.Post("team/buy.aspx?orderid=" + order, edit, Form("quantity", quantity, "settingsrealname", "Ann", "settingsmobile", "13900000001",
                    "settingsaddress", "1 Long Road", "settingszipcode", "100000", "txtremark", "", "btnbuy", "确认无误，购买"));
                Assert.Equal("/team/buy.aspx", b.Location);
                Assert.Contains(quantity == "3" ? "每人限购数量2" : "请输入正确的数字", page);
                Assert.Equal(2, Order(order, "Quantity"));
            }
        }

        [Fact]
        public void CheckingOutGivesAPayIdThatNoOtherOrderHas()
        {
            string name;
            Browser b = Customer(0, out name);
            int deal = Deal("express", 30, 5, 0);
            int order = OrderId(Buy(b, deal, 1));
            object user = Order(order, "User_id");
            string page = b.Get("order/check.aspx?orderid=" + order);
            // other orders already hold the pay ids of this second and the next
            for (int s = 0; s < 2; s++)
            {
                site.Sql("insert into [Order](Pay_id,User_id,Team_id,State,Quantity,Origin) values('" + deal + "as" + user + "as" + order + "as"
                    + DateTime.Now.AddSeconds(s).ToString("yyyyMMddHHmmss") + "'," + user + "," + deal + ",'unpay',1,35)");
            }
            b.Post("order/check.aspx?orderid=" + order, page, Form("paytype", "alipay", "btnadd", "确认订单，付款"));
            Assert.Equal(1, site.Sql("select count(*) from [Order] where Pay_id=(select Pay_id from [Order] where Id=" + order + ")"));
        }

        [Fact]
        public void AnotherCustomersOrderCannotBeCheckedOutPaidOrGivenAVoucherNorAPaidOne()
        {
            string owner, other;
            Browser b = Customer(100, out owner);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0, card: 10), 1));
            string pay = CheckOut(b, order);
            object payId = Order(order, "Pay_id");
            string code = "H1C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Sql("insert into Card(Id,Code,Partner_id,Credit,consume,Begin_time,End_time) values('" + code + "','x',0,15,'N','"
                + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "')");
            Browser c = Customer(100, out other);
            string check = c.Get("order/check.aspx?orderid=" + order);
            Assert.DoesNotContain("1 Long Road", check);
            c.Post("order/check.aspx?orderid=" + order, check, Form("btnadd", "确认订单，付款"));
            c.Post("order/check.aspx?orderid=" + order, check, Form("order_id", order.ToString(), "cardcode", code, "submit", "确认使用"));
            c.Post("order/pay.aspx?orderid=" + order, pay, Form("pay", "使用账户余额支付"));
            Assert.Equal(payId, Order(order, "Pay_id"));
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Equal(100m, site.Sql("select Money from [User] where Username='" + owner + "'"));
            // the owner pays; a voucher then leaves the paid order as it is
            b.Post("order/pay.aspx?orderid=" + order, pay, Form("pay", "使用账户余额支付"));
            Assert.Equal("pay", Order(order, "State"));
            check = b.Get("order/check.aspx?orderid=" + order);
            b.Post("order/check.aspx?orderid=" + order, check, Form("order_id", order.ToString(), "cardcode", code, "submit", "确认使用"));
            Assert.Equal(35m, Order(order, "Origin"));
            Assert.Equal("N", site.Sql("select consume from Card where Id='" + code + "'"));
        }

        [Fact]
        public void AnotherCustomersCartOrderCannotBeConfirmed()
        {
            string owner, other;
            Browser b = Customer(0, out owner);
            string show = b.Get("ajax/car.aspx?id=" + Deal("express", 12, 8, 3));
            int order = OrderId(b.Post("shopcart/show.aspx", show, Form("buy2", "确认无误，去结算")));
            Browser c = Customer(100, out other);
            c.Post("shopcart/Service.aspx?orderid=" + order, c.Get("shopcart/Service.aspx?orderid=" + order), Form("paytype", "alipay", "btnadd", "确认订单，付款"));
            Assert.Equal(DBNull.Value, Order(order, "Service"));
            c.Post("shopcart/confirmation.aspx?orderid=" + order, c.Get("shopcart/confirmation.aspx?orderid=" + order), Form("realname", "Bob", "mobile", "139",
                "address", "2 Short Street", "zipcode", "200000", "btnadd", "确认订单，付款"));
            Assert.Equal(DBNull.Value, Order(order, "Address"));
            Assert.Equal(DBNull.Value, Order(order, "Service"));
        }

        [Fact]
        public void ConfirmingAnOrderWhoseDealHasEndedDoesNotGoOnToPay()
        {
            string name;
            Browser b = Customer(100, out name);
            int deal = Deal("express", 30, 5, 0);
            int order = OrderId(Buy(b, deal, 1));
            string confirm = b.Get("shopcart/confirmation.aspx?orderid=" + order);
            site.Sql("update Team set End_time='" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "' where Id=" + deal);
            b.Post("shopcart/confirmation.aspx?orderid=" + order, confirm, Form("realname", "Ann", "mobile", "139", "address", "1 Long Road", "zipcode", "100000",
                "btnadd", "确认订单，付款"));
            Assert.Equal("/index.aspx", b.Location);
            Assert.Equal(DBNull.Value, Order(order, "Service"));
        }

        [Fact]
        public void AnAlipayNotificationThatTheGatewayDidNotSendIsRefused()
        {
            string name;
            Browser b = Customer(0, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));
            CheckOut(b, order, "paytype", "alipay");
            string fields = "notify_id=0123456789abcdef&out_trade_no=" + Order(order, "Pay_id") + "&total_fee=35.00&trade_no=2024010100001&trade_status=TRADE_SUCCESS";
            Assert.Equal("fail", Notify("order/alipay/notify.aspx", fields + "&sign=" + Md5(fields + AlipayKey) + "&sign_type=MD5"));
            Assert.Equal("unpay", Order(order, "State"));
        }

        private static string Hmac(string key, params string[] values)
        {
            using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(key)))
            {
                return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(values))).Select(x => x.ToString("x2")));
            }
        }

        /// <summary>The YeePay callback for a pay id, signed with key.</summary>
        private string YeepayCallback(string payId, string amount, string btype, string key)
        {
            string[] v = { "10001h9", "Buy", "1", "T" + payId, amount, "RMB", "deal", payId, "", "", btype };
            string query = "p1_MerId=" + v[0] + "&r0_Cmd=Buy&r1_Code=1&r2_TrxId=" + v[3] + "&r3_Amt=" + amount + "&r4_Cur=RMB&r5_Pid=deal&r6_Order=" + payId
                + "&r7_Uid=&r8_MP=&r9_BType=" + btype + "&rp_PayDate=20240101&hmac=" + Hmac(key, v);
            using (WebClient c = new WebClient()) return c.DownloadString(site.Url + "order/yeepay/callback.aspx?" + query);
        }

        [Fact]
        public void YeepayGetsASignedRequestAndOnlyASignedCallbackPaysOnce()
        {
            string name;
            Browser b = Customer(0, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));
            string pay = CheckOut(b, order, "pd_FrpId", "ICBC-NET");
            Assert.Equal("yeepay", Order(order, "Service"));
            string payId = (string)Order(order, "Pay_id");
            string gateway = b.Post("order/yeepay/Req.aspx", null, Fields(pay, "yeepay"));
            Assert.Equal("/yeepay/node", b.Location);
            string[] names = { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_Cur", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "p9_SAF", "pa_MP", "pd_FrpId", "pr_NeedResponse" };
            Assert.Equal(Hmac(YeepayKey, names.Select(n => Received(gateway, n)).ToArray()), Received(gateway, "hmac"));
            Assert.Equal(payId, Received(gateway, "p2_Order"));
            Assert.Equal("35.00", Received(gateway, "p3_Amt"));
            Assert.Equal("unpay", Order(order, "State"));

            Assert.Contains("交易签名无效", YeepayCallback(payId, "35.00", "2", "wrong-key"));
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Equal("SUCCESS", YeepayCallback(payId, "35.00", "2", YeepayKey));
            Assert.Contains("购买成功", YeepayCallback(payId, "35.00", "1", YeepayKey));
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(1, site.Sql("select count(*) from Flow where Detail_id='" + payId + "'"));
        }

        private string TenpayCallback(string payId, string fee, string key)
        {
            string[] v = { "1", "0", DateTime.Now.ToString("yyyyMMdd"), "1200h9" + DateTime.Now.ToString("yyyyMMddHHmmss"), payId, fee, "1", "" };
            string[] n = { "cmdno", "pay_result", "date", "transaction_id", "sp_billno", "total_fee", "fee_type", "attach" };
            string signed = string.Join("&", n.Select((x, i) => x + "=" + v[i]));
            using (WebClient c = new WebClient())
            {
                c.Encoding = Encoding.UTF8;
                return c.DownloadString(site.Url + "order/tenpay/callback.aspx?" + string.Join("&", n.Select((x, i) => x + "=" + Uri.EscapeDataString(v[i])))
                    + "&bargainor_id=1200h9&sign=" + Md5(signed + "&key=" + key));
            }
        }

        [Fact]
        public void TenpayGetsASignedRequestAndOnlyASignedReturnPaysOnce()
        {
            string name;
            Browser b = Customer(0, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));
            string pay = CheckOut(b, order, "paytype", "tenpay");
            string payId = (string)Order(order, "Pay_id");
            string gateway = b.Post("order/tenpay/calbackUrl.aspx", null, Fields(pay, "tenpay"));
            Assert.Equal("/tenpay/pay_gate.cgi", b.Location);
            Assert.Equal("3500", Received(gateway, "total_fee"));
            string signed = string.Join("&", new[] { "cmdno", "date", "bargainor_id", "transaction_id", "sp_billno", "total_fee", "fee_type", "return_url", "attach", "spbill_create_ip" }
                .Select(n => n + "=" + Received(gateway, n)));
            Assert.Equal(Md5(signed + "&key=" + TenpayKey), Received(gateway, "sign"));
            Assert.Equal("unpay", Order(order, "State"));

            Assert.Contains("认证签名失败", TenpayCallback(payId, "3500", "wrong-key"));
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Contains("order/success.aspx?id=" + payId, TenpayCallback(payId, "3500", TenpayKey));
            TenpayCallback(payId, "3500", TenpayKey);
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(35m, Order(order, "Money"));
            Assert.Equal(1, site.Sql("select count(*) from Flow where Detail_id='" + payId + "'"));
        }

        [Fact]
        public void ChinabankGetsTheSignedFormAndOnlyASignedReturnPaysOnce()
        {
            string name;
            Browser b = Customer(0, out name);
            int order = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));
            string pay = CheckOut(b, order, "paytype", "chinabank");
            string payId = (string)Order(order, "Pay_id");
            string send = b.Post("order/chinabank/Send.aspx", null, Fields(pay, "chinabank"));
            string action = Regex.Match(send, "<form name=\"E_FORM\" method=\"post\" action=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal("http://127.0.0.1:" + Site.OutsidePort + "/chinabank/PayGate", action);
            string fields = string.Join("&", Regex.Matches(send, "name=\"(\\w+)\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value))));
            string gateway;
            using (WebClient c = new WebClient())
            {
                c.Encoding = Encoding.UTF8;
                c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                gateway = c.UploadString(action, fields);
            }
            Assert.Equal(payId, Received(gateway, "v_oid"));
            Assert.Equal(Md5("35.00CNY" + payId + "2001h9" + Received(gateway, "v_url") + ChinabankKey).ToUpper(), Received(gateway, "v_md5info"));
            Assert.Contains("unpaid", gateway);
            Assert.Equal("unpay", Order(order, "State"));

            // ChinaBank posts the result to v_url, signed with md5(v_oid v_pstatus v_amount v_moneytype key)
            string result = "v_oid=" + payId + "&v_pstatus=20&v_pstring=" + Uri.EscapeDataString("支付完成") + "&v_pmode=ICBC&v_amount=35.00&v_moneytype=CNY&remark1=&remark2=&v_md5str=";
            Assert.Equal(site.Url + "order/chinabank/Receive.aspx", Received(gateway, "v_url"));
            Assert.Contains("校验失败", Notify("order/chinabank/Receive.aspx", result + Md5(payId + "2035.00CNYwrong-key").ToUpper()));
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Contains("购买成功", Notify("order/chinabank/Receive.aspx", result + Md5(payId + "2035.00CNY" + ChinabankKey).ToUpper()));
            Notify("order/chinabank/Receive.aspx", result + Md5(payId + "2035.00CNY" + ChinabankKey).ToUpper());
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(1, site.Sql("select count(*) from Flow where Detail_id='" + payId + "'"));
        }

        [Fact]
        public void TheCartChecksOutIntoOneOrderWithDetailsAddressAndPayment()
        {
            string name;
            Browser b = Customer(100, out name);
            int a = Deal("express", 12, 8, 3), c = Deal("express", 7, 6, 3), d = Deal("express", 5, 6, 3);
            b.Get("ajax/car.aspx?id=" + a);
            b.Get("ajax/car.aspx?id=" + c);
            string show = b.Get("ajax/car.aspx?id=" + d);
            Assert.Equal("/shopcart/show.aspx", b.Location);
            Assert.Contains("id=\"cart-" + d + "\"", show);
            b.Get("ajax/car.aspx?delid=" + d);
            Assert.Contains("id=\"cart-" + d + "\"", b.Get("shopcart/show.aspx"));
            show = b.Get(AdminTests.Link(show, "/ajax/car.aspx?delid=" + d + "&"));
            Assert.DoesNotContain("id=\"cart-" + d + "\"", show);
            Assert.Contains("id=\"farfee\">8<", show);
            // three pieces reach the free-shipping count of 3, so the fare becomes 0
            Assert.Equal("{\"data\":\"document.getElementById(\\\"farfee\\\").innerHTML=0;toal();\",\"type\":\"eval\"}", b.Get("ajax/car.aspx?proid=" + a + "&num=2").Trim());
            show = b.Get("shopcart/show.aspx");

            string confirm = b.Post("shopcart/show.aspx", show, Form("buy2", "确认无误，去结算"));
            Assert.Equal("/shopcart/confirmation.aspx", b.Location);
            int order = OrderId(confirm);
            Assert.Equal(0, Order(order, "Team_id"));
            Assert.Equal(31m, Order(order, "Origin"));
            Assert.Equal(2, site.Sql("select count(*) from orderdetail where Order_id=" + order + " and ((Teamid=" + a + " and Num=2) or (Teamid=" + c + " and Num=1))"));

            string pay = b.Post("shopcart/confirmation.aspx?orderid=" + order, confirm, Form("realname", "Ann", "mobile", "139", "address", "2 Short Street", "zipcode", "200000", "paytype", "alipay",
                "btnadd", "确认订单，付款"));
            Assert.Equal("/shopcart/pay.aspx", b.Location);
            Assert.Equal("2 Short Street", Order(order, "Address"));
            Assert.Equal("credit", Order(order, "Service"));
            Assert.DoesNotContain("id=\"cart-" + a + "\"", b.Get("shopcart/show.aspx"));
            b.Post("shopcart/pay.aspx?orderid=" + order, pay, Form("pay", "使用账户余额支付"));
            Assert.Equal("/order/success.aspx", b.Location);
            Assert.Equal("pay", Order(order, "State"));
            Assert.Equal(69m, site.Sql("select Money from [User] where Username='" + name + "'"));
        }

        [Fact]
        public void PayingAnotherCustomersOrderIsRefused()
        {
            string owner, other;
            Browser b = Customer(100, out owner);
            int deal = Deal("express", 12, 8, 3);
            string show = b.Get("ajax/car.aspx?id=" + deal);
            int order = OrderId(b.Post("shopcart/show.aspx", show, Form("buy2", "确认无误，去结算")));
            Browser c = Customer(100, out other);
            c.Get("shopcart/pay.aspx?orderid=" + order);
            Assert.NotEqual("/shopcart/pay.aspx", c.Location);
            c.Get("order/view.aspx?id=" + order);
            Assert.Equal("/index.aspx", c.Location);
            Assert.Equal("unpay", Order(order, "State"));
            Assert.Equal(100m, site.Sql("select Money from [User] where Username='" + owner + "'"));
        }

        [Fact]
        public void ATopUpThroughChargeCreditsTheBalanceOnceForASignedNotice()
        {
            string name;
            Browser b = Customer(5, out name);
            string charge = b.Get("order/charge.aspx?fee=100&paytype=yeepay&pd_FrpId=ICBC-NET");
            string gateway = b.Post("order/yeepay/Req.aspx", null, Fields(charge, "yeepay"));
            Assert.Equal("/yeepay/node", b.Location);
            string payId = Received(gateway, "p2_Order");
            Assert.Matches("^0as\\d+as0as" + DateTime.Now.ToString("yyyyMMdd") + "\\d{6}$", payId);
            Assert.Equal("100", Received(gateway, "p3_Amt"));
            Assert.Equal(5m, site.Sql("select Money from [User] where Username='" + name + "'"));
            YeepayCallback(payId, "100", "2", "wrong-key");
            Assert.Equal(5m, site.Sql("select Money from [User] where Username='" + name + "'"));
            Assert.Equal("SUCCESS", YeepayCallback(payId, "100", "2", YeepayKey));
            Assert.Equal("SUCCESS", YeepayCallback(payId, "100", "2", YeepayKey));
            Assert.Equal(105m, site.Sql("select Money from [User] where Username='" + name + "'"));
            Assert.Equal(1, site.Sql("select count(*) from Flow where Direction='income' and Action='charge' and Detail_id='" + payId + "'"));
            Assert.Contains("充值成功", b.Get("order/success.aspx?id=" + payId));
        }

        [Fact]
        public void MyOrdersListPaidAndUnpaidAndTheDetailShowsCouponsOrTracking()
        {
            string name;
            Browser b = Customer(100, out name);
            int paid = OrderId(Buy(b, Deal("coupon", 20, 0, 0), 2));
            string pay = CheckOut(b, paid);
            b.Post("order/pay.aspx?orderid=" + paid, pay, Form("pay", "使用账户余额支付"));
            int unpaid = OrderId(Buy(b, Deal("express", 30, 5, 0), 1));

            string list = b.Get("order/index.aspx");
            Assert.Matches("id=\"order-" + paid + "\">(.|\\n)*?已付款", list);
            Assert.Matches("id=\"order-" + unpaid + "\">(.|\\n)*?check.aspx\\?orderid=" + unpaid, list);
            Assert.DoesNotContain("id=\"order-" + unpaid + "\"", b.Get("order/index.aspx?pay=pay"));

            string view = b.Get("order/view.aspx?id=" + paid);
            foreach (string order in new[] { "Id", "Id desc" })
            {
                Assert.Contains("<p>" + site.Sql("select top 1 Id from Coupon where Order_id=" + paid + " order by " + order) + " - "
                    + site.Sql("select top 1 Secret from Coupon where Order_id=" + paid + " order by " + order) + "</p>", view);
            }

            // the admin ships the express order; the tracking service knows the number
            string company = "h9ex" + paid;
            site.Sql("insert into Category(Zone,Name,Ename) values('express','H9快递" + paid + "','" + company + "')");
            site.Sql("update [Order] set Express_id=(select max(Id) from Category where Ename='" + company + "'), Express_no='SF" + paid + "' where Id=" + unpaid);
            using (WebClient c = new WebClient())
            {
                c.Encoding = Encoding.UTF8;
                c.UploadString("http://127.0.0.1:" + Site.OutsidePort + "/express/track?com=" + company + "&nu=SF" + paid, "已签收 h9");
            }
            view = b.Get("order/view.aspx?id=" + unpaid);
            Assert.Contains("H9快递" + paid + "：SF" + paid, view);
            Assert.Contains("已签收 h9", view);
            Assert.Contains("1 Long Road", view);
        }
    }
}
