/*
 * Builds a weekly dashboard of sign-ups, orders and payments for each day from this week's Monday
 * through today, plus whole-table totals. getWeek picks the dates and marks today's column, and
 * setValue walks those dates in order. For each date it fills slot k of each seven-slot string
 * array with that day's figure and adds the figure to a weekly sum. Paid orders for a day are read
 * twice: once to add up amounts per payment service and once to count orders per service, while
 * user and order counts come from GetCount. setValue runs only on the first request, not on
 * postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Maticsoft.Web.Components;
using Maticsoft.Common;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Utils;
using Maticsoft.BLL;

public partial class WebPage_Index_Index : Maticsoft.Web.BBasepage
{
    private Maticsoft.BLL.Order orderlist = new Maticsoft.BLL.Order();
    private Maticsoft.Model.Order order = new Maticsoft.Model.Order();
    /// <summary>
    /// Each seven-slot array holds one display string per weekday, Monday at 0, and slots after
    /// today stay null; count holds the total item quantity of orders paid that day.
    /// </summary>
    protected string[] count = new string[7];//订单总量
    protected string countSum = "";
    protected string[] money = new string[7];
    protected string moneySum = "";
    /// <summary>
    /// Credit used by orders paid that day; not the same as yue below, which counts credit-paid
    /// orders.
    /// </summary>
    protected string[] Yue = new string[7];//余额
    protected string YueSum = "";
    protected string[] alipay = new string[7];
    protected string alipaySum = "";
    protected string[] yeepay = new string[7];
    protected string yeepaySum = "";
    protected string[] tenpay = new string[7];
    protected string tenpaySum = "";
    protected string[] chinabank = new string[7];
    protected string chinabankSum = "";
    /// <summary>
    /// Origin totals of cash-service orders paid that day.
    /// </summary>
    protected string[] guanli = new string[7];
    protected string guanliSum = "";
    /// <summary>
    /// Money paid through any service other than cash and credit.
    /// </summary>
    protected string[] realPay = new string[7];
    protected string realPaySum = "";
    /// <summary>
    /// Users created that day.
    /// </summary>
    protected string[] UserDay = new string[7];
    protected string UserDaySum = "";
    /// <summary>
    /// Orders created or paid that day, followed by paid and unpaid counts, each shown as a link
    /// when nonzero.
    /// </summary>
    protected string[] OrderDay = new string[7];
    protected string OrderDaySum = "";
    protected string[] OrderDay_Pay = new string[7];
    protected string OrderDay_PaySum = "";
    protected string[] OrderDay_UnPay = new string[7];
    protected string OrderDay_UnPaySum = "";
    /// <summary>
    /// Per-service counts of orders paid that day (yeepay, alipay, tenpay, chinabank, credit),
    /// linked to Dingdan_Service.aspx when nonzero.
    /// </summary>
    protected string[] yibao = new string[7];
    protected string yibaoSum = "";
    protected string[] zhifubao = new string[7];
    protected string zhifubaoSum = "";
    protected string[] caifutong = new string[7];
    protected string caifutongSum = "";
    protected string[] wangyin = new string[7];
    protected string wangyinSum = "";
    protected string[] yue = new string[7];
    protected string yueSum = "";
    /// <summary>
    /// Inline style per weekday column; only today's slot is red, as set by getWeek.
    /// </summary>
    protected string[] color = new string[7];
    /// <summary>
    /// Counts over whole tables, not limited to this week.
    /// </summary>
    protected string strTotalTeam = "";
    protected string strUserTotal = "";
    protected string strOrderTotal = "";
    protected string strEmailTotal = "";
    protected string sql = "";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        if (!IsPostBack)
        {

            this.setValue();
        }
    }
    /// <summary>
    /// Returns the dates from this week's Monday to today, oldest first, in yyyy-M-d form, so the
    /// list has 1 entry on Monday and 7 on Sunday. For example, on a Wednesday it returns today-2,
    /// today-1 and today, sets color[2] red and sets every other slot empty. Weeks start on Monday
    /// here, unlike DayOfWeek, whose numbering starts at Sunday.
    /// </summary>
    private List<string> getWeek()
    {
        List<string> weekDays = new List<string>();
        string weekday;
        DateTime date;
        date = DateTime.Today; ;
        // DayOfWeek.ToString gives the English enum names whatever the culture, so the string
        // comparisons below match.
        weekday = date.DayOfWeek.ToString();
        if (weekday == "Monday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "style='color:red;'";
            color[1] = "";
            color[2] = "";
            color[3] = "";
            color[4] = "";
            color[5] = "";
            color[6] = "";
        }
        if (weekday == "Tuesday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "style='color:red;'";
            color[2] = "";
            color[3] = "";
            color[4] = "";
            color[5] = "";
            color[6] = "";
        }
        if (weekday == "Wednesday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "";
            color[2] = "style='color:red;'";
            color[3] = "";
            color[4] = "";
            color[5] = "";
            color[6] = "";
        }
        if (weekday == "Thursday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "";
            color[2] = "";
            color[3] = "style='color:red;'";
            color[4] = "";
            color[5] = "";
            color[6] = "";
        }
        if (weekday == "Friday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "";
            color[2] = "";
            color[3] = "";
            color[4] = "style='color:red;'";
            color[5] = "";
            color[6] = "";
        }
        if (weekday == "Saturday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-5).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "";
            color[2] = "";
            color[3] = "";
            color[4] = "";
            color[5] = "style='color:red;'";
            color[6] = "";
        }
        if (weekday == "Sunday")
        {
            weekDays.Clear();
            weekDays.Add(System.DateTime.Now.AddDays(-6).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-5).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
            weekDays.Add(System.DateTime.Now.ToString("yyyy-M-d"));
            color[0] = "";
            color[1] = "";
            color[2] = "";
            color[3] = "";
            color[4] = "";
            color[5] = "";
            color[6] = "style='color:red;'";
        }
        return weekDays;
    }
    /// <summary>
    /// Fills the display fields from the dates of getWeek; k is the array slot for the current date
    /// and advances once per date, so it stays within 0 to 6.
    /// </summary>
    private void setValue()
    {
        int sumyue = 0;
        int sumzhifubao = 0;
        int sumcaifutong = 0;
        int sumwangyin = 0;
        int sumyibao = 0;
        decimal sumrealPay = 0;
        decimal sum_yeepay = 0;
        decimal sum_Yue = 0;
        decimal sum_alipay = 0;
        decimal sum_tenpay = 0;
        decimal sum_chinabank = 0;
        decimal sum_guanli = 0;
        decimal sum_money = 0;
        int sumUser = 0;
        int sumOrder = 0;
        int sumUnpay = 0;
        int sumPay = 0;
        int sumQuantity = 0;
        int k = 0;
        List<string> weekList = getWeek();
        string firstDay = weekList[0];
        string lastDay = weekList[weekList.Count - 1];
        foreach (var oneday in weekList)
        {
            #region  sql语句
            // Each range spans the whole day, 00:00:00 to 23:59:59. sql_user filters on
            // Create_time, sql_order filters on pay_time, and exp matches either one.
            string sql_user = "Create_time BETWEEN '" + oneday + " 00:00:00' and '" + oneday + " 23:59:59'";//一天的订单数
            string sql_order = "pay_time between '" + oneday + " 00:00:00' and '" + oneday + " 23:59:59'"; //付款的订单数
            string exp = "((Create_time BETWEEN '" + oneday + " 00:00:00' and '" + oneday + " 23:59:59') or(pay_time between '" + oneday + " 00:00:00' and '" + oneday + " 23:59:59'))";

            #endregion
            int sumcount = 0; //订单数量
            decimal summoney = 0; //订单总量
            decimal sumguan_li = 0;//管理费
            decimal sumcredit = 0; //积分
            decimal sumalipay = 0;//支付宝
            decimal sumyeepay = 0;//易宝支付
            decimal sumtenpay = 0;//财付通
            decimal sumchinabank = 0;//网银支付
            decimal sumreal = 0;//实际金额

            int count_yeepay = 0;
            int count_alipay = 0;
            int count_tenpay = 0;
            int count_chinabank = 0;
            int count_yue = 0;
            #region 实际金额
            // Amounts per service for orders paid that day; the switch lower-cases Service, so
            // Alipay and alipay land in the same total.
            foreach (Maticsoft.Model.Order paidOrder in orderlist.GetModelList(sql_order + " and State='pay'"))
            {
                switch (paidOrder.Service.ToLower())
                {
                    case "alipay":
                        sumalipay += paidOrder.Money;  //支付宝
                        break;
                    case "yeepay":   //易宝支付
                        sumyeepay += paidOrder.Money;
                        break;
                    case "tenpay":  //财付通
                        sumtenpay += paidOrder.Money;
                        break;
                    case "chinabank":  //网银支付
                        sumchinabank += paidOrder.Money;
                        break;
                    // Cash orders add Origin, not Money, to the cash total.
                    case "cash":  //货到付款
                        sumguan_li += paidOrder.Origin;
                        break;
                }
                // Example: a paid alipay order with Money 50, Origin 60, Quantity 2 and Credit 10
                // adds 50 to sumalipay and sumreal, 2 to sumcount, 10 to sumcredit and 60 to
                // summoney; a cash order adds nothing to sumreal.
                if (paidOrder.Service != "cash" && paidOrder.Service != "credit")
                {
                    sumreal += (paidOrder.Money);
                }
                sumcount += paidOrder.Quantity;
                sumcredit += paidOrder.Credit;
                summoney += paidOrder.Origin;
            }
            #endregion
            #region  一天的订单数
            //用户一天总量
            string sumCount = "count(*)";
            // GetCount returns a string, and int.Parse throws if it is not an integer.
            int usersumcount = int.Parse(GetCount(sumCount, "Create_time BETWEEN '" + oneday + " 00:00:00' AND '" + oneday + " 23:59:59'", "User"));
            UserDay[k] = usersumcount + "个";
            sumUser += usersumcount;
            //订单总量
            int ordercount = int.Parse(GetCount("count(*)", exp, "Order"));
            OrderDay[k] = ordercount + "单";
            sumOrder += ordercount;

            //未付款
            int state_unpay = Convert.ToInt32(GetCount("count(*)", sql_user + " and State='unpay'", "Order"));
            //已付款
            int state_pay = Convert.ToInt32(GetCount("count(*)", sql_order + " and State='pay'", "Order"));
            // A nonzero count becomes a link to the detail page for that date and state; zero
            // stays plain text.
            if (state_unpay > 0)
            {
                OrderDay_UnPay[k] = "<a href='Dingdan_Unpay.aspx?time=" + oneday + "&state=unpay' target='_blank'>" + state_unpay + "单</a>";
            }
            else
            {
                OrderDay_UnPay[k] = state_unpay + "单";
            }

            if (state_pay > 0)
            {
                OrderDay_Pay[k] = "<a href='Dingdan_Pay.aspx?time=" + oneday + "&state=pay' target='_blank'>" + state_pay + "单</a>";
            }
            else
            {
                OrderDay_Pay[k] = state_pay + "单";
            }
            #region   各种支付方式
            // A second pass over the same paid orders counts them per service; here Service is
            // matched without lower-casing, and credit orders get their own count.
            foreach (Maticsoft.Model.Order paidOrder in orderlist.GetModelList(sql_order + " and State='pay' "))
            {
                switch (paidOrder.Service)
                {
                    case "yeepay":  //易宝支付
                        count_yeepay++;
                        break;
                    case "alipay":  //支付宝
                        count_alipay++;
                        break;
                    case "tenpay":  //财付通
                        count_tenpay++;
                        break;
                    case "chinabank":  //网银支付
                        count_chinabank++;
                        break;
                    case "credit":  //余额支付
                        count_yue++;
                        break;
                }
            }
            if (count_yeepay > 0)
            {
                yibao[k] = "<a href='Dingdan_Service.aspx?service=yeepay&time=" + oneday + "' target='_blank'>" + count_yeepay + "单</a>";
            }
            else
            {
                yibao[k] = count_yeepay + "单";
            }
            if (count_alipay > 0)
            {
                zhifubao[k] = "<a href='Dingdan_Service.aspx?service=alipay&time=" + oneday + "' target='_blank'>" + count_alipay + "单</a>";
            }
            else
            {
                zhifubao[k] = count_alipay + "单";
            }
            if (count_tenpay > 0)
            {
                caifutong[k] = "<a href='Dingdan_Service.aspx?service=tenpay&time=" + oneday + "' target='_blank'>" + count_tenpay + "单</a>";
            }
            else
            {
                caifutong[k] = count_tenpay + "单";
            }
            if (count_chinabank > 0)
            {
                wangyin[k] = "<a href='Dingdan_Service.aspx?service=chinabank&time=" + oneday + "' target='_blank'>" + count_chinabank + "单</a>";
            }
            else
            {
                wangyin[k] = count_chinabank + "单";
            }
            if (count_yue > 0)
            {
                yue[k] = "<a href='Dingdan_Service.aspx?service=credit&time=" + oneday + "' target='_blank'>" + count_yue + "单</a>";
            }
            else
            {
                yue[k] = count_yue + "单";
            }

            #endregion
            // Per-day values go into slot k and into the weekly sums; for example, user counts of
            // 3 on Monday and 5 on Tuesday give UserDaySum 8个.
            sumUnpay += state_unpay;
            sumPay += state_pay;
            sumyibao += count_yeepay;
            sumzhifubao += count_alipay;
            sumcaifutong += count_tenpay;
            sumwangyin += count_chinabank;
            sumyue += count_yue;
            yeepay[k] = sumyeepay + "元";
            sum_yeepay += sumyeepay;
            Yue[k] = sumcredit + "元";
            sum_Yue += sumcredit;
            alipay[k] = sumalipay + "元";
            sum_alipay += sumalipay;
            tenpay[k] = sumtenpay + "元";
            sum_tenpay += sumtenpay;
            chinabank[k] = sumchinabank + "元";
            sum_chinabank += sumchinabank;
            guanli[k] = sumguan_li + "元";
            sum_guanli += sumguan_li;
            money[k] = summoney + "元";
            sum_money += summoney;
            count[k] = sumcount + "个";
            sumQuantity += sumcount;
            realPay[k] = sumreal + "元";
            sumrealPay += sumreal;
            #endregion
            // Advancing k here keeps slot k aligned with the position of oneday in weekList.
            k++;
        }
        // Weekly totals, summed over the same days as the arrays.
        UserDaySum = sumUser + "个";
        OrderDaySum = sumOrder + "单";
        OrderDay_UnPaySum = sumUnpay + "单";
        OrderDay_PaySum = sumPay + "单";
        countSum = sumQuantity + "个";
        moneySum = sum_money + "元";
        YueSum = sum_Yue + "元";
        alipaySum = sum_alipay + "元";

        yeepaySum = sum_yeepay + "元";
        tenpaySum = sum_tenpay + "元";
        chinabankSum = sum_chinabank + "元";
        guanliSum = sum_guanli + "元";
        realPaySum = sumrealPay + "元";
        yibaoSum = sumyibao + "单";
        zhifubaoSum = sumzhifubao + "单";
        caifutongSum = sumcaifutong + "单";
        wangyinSum = sumwangyin + "单";
        yueSum = sumyue + "单";  


        // An empty where clause asks GetCount for a whole-table count.
        strTotalTeam = GetCount("count(*)", "", "Team");

        strUserTotal = GetCount("count(*)", "", "User");

        strOrderTotal = GetCount("count(*)", "", "Order");
        //EMAIL订阅数
        strEmailTotal = GetCount("count(*)", "", "Mailer");
    }
}
