/*
 * Builds the figures shown in a team-detail dialog. After a role check it loads one team by the
 * "id" request value and copies its properties into a name/value collection. It then fills
 * protected fields with paid-order counts and amounts, sent coupons, and mail and SMS subscriber
 * counts. Each order total adds two parts: orders tied to the team directly, and orders whose
 * detail lines reference it. The state from GetState then decides which coupon-sending and
 * mass-subscription options appear, and the page markup reads all these fields after OnLoad.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Specialized;
using Utils;
using Maticsoft.Common;

namespace Maticsoft.Web.AjaxPage {
    public class manage_ajax_dialog_teamdetail : BasePage {
        /// <summary>
        /// Property name/value pairs of the loaded team, filled in OnLoad from teamm for the markup
        /// to read.
        /// </summary>
        protected NameValueCollection team = new NameValueCollection ();
        protected Maticsoft.Model.Team teamm = null;
        /// <summary>
        /// True only for coupon-delivered teams in one of the three success states.
        /// </summary>
        protected  bool couponno = false;
        protected int buycount = 0;
        protected int paycount = 0;
        protected decimal onlinepay = 0;
        protected decimal creditpay = 0;
        protected decimal cardpay = 0;
        protected int mailcount = 0;
        protected int smscount = 0;
        protected bool showsmscoupon = false;
        protected bool showsmsautosmscoupon = false;
        /// <summary>
        /// Number of bought units that have no sent coupon yet; set only when buycount is greater
        /// than sendcount.
        /// </summary>
        protected int backsendcount=0;
        protected int sendcount = 0;
        protected int buycount1 = 0;
        protected int paycount1 = 0;
        protected decimal onlinepay1 = 0;
        protected decimal creditpay1 = 0;
        protected TeamState state= TeamState.none;
        protected bool showdingyue = false;
        protected bool showbutton = false;

        protected  override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            // Callers with none of the three roles get a plain message, and the response ends, so
            // none of the queries below run for them.
            if (!IsSupper && !IsPartner && !IsManage)
            {
                Response.Clear();
                Response.Write("没有权限访问");
                Response.End();
                return;

            }
            // Partner users get the dialog without action buttons, while super and manage users
            // get them.
            if (IsPartner)
            {
                showbutton = false;
            }
            else
                showbutton = true;

            // Helper.GetInt falls back to 0 when the id is missing or not a number.
            int teamid = Helper.GetInt((object)Request["id"], 0);
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            teamm = bll.GetModel(teamid);
            team = Helper.GetObjectProtery(teamm);
            //查询已经购买的

            //团购数量
            buycount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select sum(Quantity) from [order] where Team_id=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0)
                + Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select sum(Num) from [Order],orderdetail where [Order].Id=orderdetail.Order_id and  Teamid=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0);
            //单品团
             paycount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from [order] where Team_id=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0)
                 + Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select Count([Order].Id) from [Order],orderdetail where [Order].Id=orderdetail.Order_id and  Teamid=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0);
            //在线支付
            onlinepay = Helper.GetDecimal(Maticsoft.DBUtility.DbHelperSQL.Query("select sum(Money) from [order] where Team_id=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0)
                 + Helper.GetDecimal(Maticsoft.DBUtility.DbHelperSQL.Query("select isnull(sum(Num*Teamprice),0) from [Order],orderdetail where [Order].Id=orderdetail.Order_id and  Teamid=" + teamm.Id + " and State='pay'  and [Order].Service!='credit'").Tables[0].Rows[0][0], 0);
            //余额支付
            creditpay = Helper.GetDecimal(Maticsoft.DBUtility.DbHelperSQL.Query("select sum(Credit) from [order] where Team_id=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0)
                 + Helper.GetDecimal(Maticsoft.DBUtility.DbHelperSQL.Query("select isnull(sum(Num*Teamprice),0) from [Order],orderdetail where [Order].Id=orderdetail.Order_id and  Teamid=" + teamm.Id + " and State='pay'  and [Order].Service='credit'").Tables[0].Rows[0][0], 0);
            //已发码数
            sendcount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from coupon where Team_id=" + teamm.Id + " and Sms>0").Tables[0].Rows[0][0], 0);
            //刷卡支付
            cardpay = Helper.GetDecimal(Maticsoft.DBUtility.DbHelperSQL.Query("select sum(Card) from [order] where Team_id=" + teamm.Id + " and State='pay'").Tables[0].Rows[0][0], 0);
            //邮件总数
            string cityFilter = " 1=1";
            // A team with a city limits the mail and SMS counts to that city. City 0 keeps the
            // always-true filter " 1=1", so every row is counted.
            if (teamm.City_id != 0)
            {
                cityFilter = " city_id=" + teamm.City_id;
            }
            mailcount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from mailer where " + cityFilter).Tables[0].Rows[0][0], 0);
            //短信总数
            smscount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from Smssubscribe where Enable='Y' and " + cityFilter).Tables[0].Rows[0][0], 0);

            // The single state computed here drives both the coupon block and the subscription
            // flag below.
            state = GetState(teamm);

            // Coupon options apply only when the team delivers coupons and has reached one of the
            // three success states.
            if (teamm.Delivery == "coupon")
            {//自动生成消费券
                if (state == TeamState.successbuy || state == TeamState.successnobuy || state == TeamState.successtimeover)
                {
                    couponno = true;
                    //批量发送消费码
                    showsmscoupon = true;
                    // buycount is the sum of bought quantities and sendcount is the number of
                    // coupons with Sms>0. For example, 10 bought and 7 sent gives backsendcount 3
                    // and enables the automatic SMS option. With 7 bought and 7 sent, both fields
                    // stay at their defaults.
                    if (buycount > sendcount)
                    {
                        //批量发送自动短信消费码
                        showsmsautosmscoupon = true;
                        backsendcount = buycount - sendcount;
                    }
                }
                else
                {
                    couponno = false;
                }
            }

            //群发订阅
            if (state == TeamState.none || state == TeamState.begin || state == TeamState.successbuy)
            {
                // Mass subscription sending is offered only while the state is none, begin or
                // successbuy.
                showdingyue = true;
            }
        }


    }
}
