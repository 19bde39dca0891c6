/*
 * Lists orders in the 'refund' state for an admin page, with filters, deletion and a one-step
 * action that marks a refunded order as paid. OnLoad sends every request to the right path: the id
 * query runs UpdadteFlow and then Updateorder, the delete query runs deleteOrder, and first loads
 * or the filter button run setSqlWhere and then getDingdan. setSqlWhere saves the SQL condition in
 * ViewState through sqlWhere and records the search kind in Session["Type"]. bindOrders reads both
 * to pick the joined table and page the rows. The page-level model and BLL fields are shared by
 * all these methods, so each call can overwrite the models the previous one loaded.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;


namespace Maticsoft.Web
{
    public partial class Dingdan_refund : Maticsoft.Web.OrderBBasePage
    {
        #region page Load
        /// <summary>
        /// base.OnLoad must run first because the base page sets up members used below, such as
        /// WebRoot, order and IsToken.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            HeaderControl1.Select = order;
            // The action only runs on a first GET that carries an id. A postback to the same URL
            // therefore cannot repeat the flow record and stock update.
            if (Request["id"] != null && !Page.IsPostBack)
            {
                ordermodel = orderbll.GetModel(Convert.ToInt32(Request["id"].ToString()));
                // The state check keeps orders that have already left 'refund' from getting a
                // second flow entry and a second quantity update.
                if (ordermodel != null && ordermodel.State == "refund")
                {
                    // The flow must be written before Updateorder, because Updateorder sets State
                    // to 'pay' and reloads the order.
                    UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                    Updateorder(Convert.ToInt32(Request["id"].ToString()));
                }
            }
            //判断请求参数
            if (Request["pagenum"] != null)
            {
                // A non-numeric pagenum only reports an error. pagenum stays 0, so bindOrders
                // falls back to the pager's current page.
                if (Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }

            // The filters are built only on the first load. On postbacks sqlWhere comes back from
            // ViewState, unless the filter button rebuilds it below.
            if (!Page.IsPostBack)
            {
                // Session["Type"] is cleared so a search kind left over from an earlier visit does
                // not choose the joined table. Only setSqlWhere can set it again.
                Session.Remove("Type");
                if (Session["teamid"] != null && Session["teamid"].ToString() != "")
                {
                    strTeamid = Session["teamid"].ToString();
                }
                setSqlWhere();
                getDingdan();
                //清空session
                Session.Remove("beginTime");
                Session.Remove("lastTime");
            }
            //删除订单
            if (Request.QueryString["delete"] != null && IsToken)
            {
                //删除订单 删除之前恢复优惠券
                deleteOrder(Convert.ToInt32(Request["teamid"]), Convert.ToInt32(Request.QueryString["delete"]));
                SetSuccess("删除成功！");
                // The redirect goes to the bare page URL, which drops the delete query string so a
                // browser refresh does not delete again.
                Response.Redirect("Dingdan_refund.aspx");
            }

            //筛选
            if (Request["btnselect"] == "筛选")
            {
                try
                {
                    // The posted team id is kept in session, but strTeamid reads it only on the
                    // next first load.
                    Session["teamid"] = Request.Form["teamid"];
                    setSqlWhere();
                    getDingdan();
                }
                catch (Exception)
                {
                    SetError("参数错误，请重新输入");
                }
            }
        }
        #endregion
        #region 删除订单 之前恢复优惠券
        /// <summary>
        /// 删除订单 之前恢复优惠券
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="orderid"></param>
        private void deleteOrder(int teamid, int orderid)
        {
            // A local Order BLL is used here, which hides the page field of the same name.
            Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
            // Convert.ToInt32 turns a missing teamid query value into 0, so an order without a
            // team id takes the multi-item branch and frees the card of each detail line.
            if (Helper.GetInt(teamid, 0) == 0)
            {
                // Each card tied to the detail's team and this order is reset to unused and
                // unlinked (team, partner and order all 0, consume 'N'). This lets the card be
                // used again once the order is gone.
                detaillist = detailbll.Searchorderdetail(orderid);
                foreach (Maticsoft.Model.orderdetail detailmodel in detaillist)
                {
                    cardmodel = cardbll.GetTeamid(detailmodel.Teamid, detailmodel.Order_id);
                    if (cardmodel != null)
                    {
                        cardmodel.Team_id = 0;
                        cardmodel.Partner_id = 0;
                        cardmodel.consume = "N";
                        cardmodel.Order_id = 0;
                        cardbll.Update(cardmodel);
                    }
                }
            }
            else
            {
                // Single-team order: at most one card is looked up by the given team id and order
                // id.
                cardmodel = cardbll.GetTeamid(teamid, orderid);
                if (cardmodel != null)
                {
                    cardmodel.Team_id = 0;
                    cardmodel.Partner_id = 0;
                    cardmodel.consume = "N";
                    cardmodel.Order_id = 0;
                    cardbll.Update(cardmodel);
                }
            }
            // The order is deleted only after its cards have been released, so the card lookups
            // can still match on Order_id.
            orderbll.Delete(orderid);
        }
        #endregion

        #region 自定义属性设置和获取
        /// <summary>
        /// 总页码
        /// </summary>
        public int pages
        {
            get
            {
                // With no stored value the page count reads as 1.
                if (ViewState["pages"] != null)
                    return Convert.ToInt32(ViewState["pages"].ToString());
                else
                    return 1;
            }
            set
            {
                ViewState["pages"] = value;
            }
        }
        public string sqlWhere
        {
            get
            {
                // The default " 1=1 " matches every row, so bindOrders still runs if setSqlWhere
                // has not stored a condition in this view.
                if (ViewState["sqlWhere"] != null)
                    return ViewState["sqlWhere"].ToString();
                else
                    return " 1=1 ";
            }
            set
            {
                ViewState["sqlWhere"] = value;
            }
        }

        #endregion

        #region 得到不同的搜索条件

        private static string SqlEscape(string value)
        {
            // Doubling single quotes keeps typed text inside the quoted SQL literals it is spliced
            // into. For example, O'Brien becomes O''Brien. Null becomes an empty string, so the !=
            // "" tests below treat it as blank.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 筛选条件
        /// </summary>
        public void setSqlWhere()
        {

            // Both dates are taken from the text boxes as typed and escaped. The parse checks
            // below only show an error; they do not stop the text from reaching the condition.
            string starttime = SqlEscape(firstTime.Text);
            string endtime = SqlEscape(endTime.Text);//结束日期
            string where = string.Empty;

            if (starttime != "")
            {
                try
                {
                    DateTime startDate = Convert.ToDateTime(starttime);
                }
                catch (Exception exc)
                {
                    SetError("您输入的时间格式不正确");
                }
            }
            if (endtime != "")
            {
                try
                {
                    DateTime endDate = Convert.ToDateTime(endtime);
                }
                catch (Exception exc)
                {
                    SetError("您输入的时间格式不正确");
                }
            }
            // A date range is added only when both ends are filled. A single date adds no time
            // filter at all.
            if (starttime != "" && endtime != "")
            {
                try
                {
                    DateTime startDate = Convert.ToDateTime(starttime);
                    DateTime endDate = Convert.ToDateTime(endtime);
                }
                catch (Exception exc)
                {
                    SetError("您输入的时间格式不正确");
                }


                // When an hour is picked, each bound is narrowed to that hour. Hour 9 gives the
                // start day at 9:00:00 through the end day at 9:59:59, not every hour in between.
                if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
                {
                    // When result is true, only pay_time is tested. Otherwise a row matches if
                    // either its creation time or its pay time falls in the range.
                    if (result == true)
                    {
                        where += " and "
                              + " (pay_time BETWEEN '" + starttime + " " + SqlEscape(Request.Form["time"].ToString()) + ":00:00' and '"
                              + endtime + " " + SqlEscape(Request.Form["time"].ToString()) + ":59:59'  )  ";
                    }
                    else
                    {
                        where += " and (([order].Create_time BETWEEN '" + starttime + " " + SqlEscape(Request.Form["time"].ToString()) + ":00:00' and '"
                              + endtime + " " + SqlEscape(Request.Form["time"].ToString()) + ":59:59'  ) or (pay_time BETWEEN '" + starttime + " " + SqlEscape(Request.Form["time"].ToString()) + ":00:00' and '"
                              + endtime + " " + SqlEscape(Request.Form["time"].ToString()) + ":59:59'  ))  ";
                    }
                }
                else
                {
                    // With no hour, the range covers whole days: the start day from 00:00:00
                    // through the end day until 23:59:59.
                    if (result == true)
                    {
                        where += " and "
                              + " (pay_time BETWEEN '" + starttime + " 00:00:00' and '"
                              + endtime + " 23:59:59'  )  ";
                    }
                    else
                    {
                        where += " and (([order].Create_time BETWEEN '" + starttime + " 00:00:00' and '"
                                              + endtime + " 23:59:59'  ) or "
                                              + "(pay_time BETWEEN '" + starttime + " 00:00:00' and '"
                                              + endtime + " 23:59:59'  ))  ";
                    }
                }
            }
            //查询种类最重要
            if ((ddlstate.SelectedValue != null) && (txtcontent.Text != null)
                && (ddlstate.SelectedValue.ToString() != "") && (txtcontent.Text.ToString() != ""))
            {
                // Each search kind stores Session["Type"]. Only the project-number search (4)
                // stores true, which makes bindOrders join orderdetail, where the teamid column
                // lives. The others store false and join [user] for Username and Email.
                switch (ddlstate.SelectedValue.ToString())
                {
                    //按用户名
                    case "1":
                        Session.Add("Type", false);
                        where += " and Username like '" + SqlEscape(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                    //按用户Email
                    case "2":
                        Session.Add("Type", false);
                        where += " and Email like '" + SqlEscape(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                    //按订单编号查询
                    case "3":
                        Session.Add("Type", false);
                        try
                        {
                            where += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
                        }
                        catch (Exception ec)
                        {
                            SetError("订单编号输入格式错误");
                        }
                        break;
                    //按项目编号查询
                    case "4":
                        try
                        {
                            // A project number matches either the detail line's teamid or the
                            // order's own team_id. This covers multi-item orders as well as
                            // single-team ones.
                            Session.Add("Type", true);
                            where += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                        }
                        catch (Exception ec)
                        {
                            SetError("项目编号输入格式错误");
                        }
                        break;
                    //按交易单号查询
                    case "5":
                        // Only the text before the last "as" is searched, so "123as45" becomes a
                        // prefix search on "123". Text without "as" gives LastIndexOf -1, so
                        // Substring throws. The catch then shows the error and reloads the URL.
                        try
                        {
                            Session.Add("Type", false);
                            where += " and Pay_id like '" + SqlEscape(txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as"))) + "%' ";
                        }
                        catch (Exception ec)
                        {
                            SetError("交易单号输入格式错误");
                            Response.Redirect(Request.Url.ToString());
                            Response.End();
                            return;
                        }
                        break;
                    //按物流编号
                    case "6":
                        Session.Add("Type", false);
                        where += " and Express_no='" + SqlEscape(txtcontent.Text.ToString().Trim()) + "' ";
                        break;
                    // 按手机号码查询
                    case "7":
                        Session.Add("Type", false);
                        where += " and [order].Mobile like '" + SqlEscape(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                    default:
                        break;
                }
            }

            // The refund state is always ANDed in, so every filter narrows only within refund
            // orders.
            sqlWhere = " 1=1 and [order].State='refund'" + where;

        }
        #endregion

        #region 生成退款操作
        /// <summary>
        /// 确定退款 同时更新项目数量
        /// </summary>
        /// <param name="id">订单编号</param>
        public void Updateorder(int id)
        {
            // The order is reloaded by id instead of using the instance that OnLoad or UpdadteFlow
            // left in ordermodel.
            ordermodel = orderbll.GetModel(id);
            if (ordermodel != null)
            {
                // A team found by the order's Team_id means a single-team order. Otherwise the
                // else branch below works through the order's detail lines.
                teammodel = teambll.GetModel(ordermodel.Team_id);
                if (teammodel != null)
                {
                    Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity);
                    // The team is read again after UpdateNumber so that Now_number and the
                    // threshold checks below see the updated count.
                    teammodel = teambll.GetModel(ordermodel.Team_id);
                    //消耗后短信优惠券的密码和卷号
                    if (teammodel.Delivery == "coupon")
                    {
                        //团购成功后自动发送短信给下订单的用户
                        if (Maticsoft.BLL.Team.istuan(teammodel.Now_number, teammodel.Min_number) == true)
                        {

                            // One coupon is issued per unit ordered. A quantity of 3 adds three
                            // coupons, each with its own random 12-character id and secret, and
                            // sends three SMS messages.
                            for (int i = 0; i < ordermodel.Quantity; i++)
                            {
                                // coupmodel is a single page field, so the same instance is
                                // refilled and added on each pass. Any field not set here keeps
                                // its value from the previous pass, as Sms does.
                                coupmodel.Team_id = ordermodel.Team_id;
                                coupmodel.Order_id = id;
                                coupmodel.Type = "consume";
                                coupmodel.Credit = teammodel.Credit;
                                coupmodel.Consume = "N";
                                coupmodel.User_id = ordermodel.User_id;
                                coupmodel.Create_time = DateTime.Now;
                                coupmodel.Expire_time = teammodel.Expire_time;
                                coupmodel.Partner_id = teammodel.Partner_id;
                                coupmodel.Id = Helper.GetRandomString(12);
                                coupmodel.Secret = Utility.GetCouponpass();
                                coupmodel.Sms = coupmodel.Sms + 1;
                                coupbll.Add(coupmodel);

                                int min = teammodel.Min_number;
                                int max = teammodel.Max_number;
                                int now = teammodel.Now_number;
                                // Close_time is stamped once the sold count reaches Max_number,
                                // and Reach_time once it reaches Min_number. Each is written only
                                // while still empty. With min 10, max 50 and now 10, only
                                // Reach_time is set.
                                if (now >= max)
                                {
                                    if (!teammodel.Close_time.HasValue || teammodel.Close_time.ToString() == "")
                                    {
                                        teambll.updateValue(ordermodel.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                                    }
                                }
                                if (now >= min)
                                {
                                    if (!teammodel.Reach_time.HasValue || teammodel.Reach_time.ToString() == "")
                                    {
                                        teambll.updateValue(ordermodel.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                                    }
                                }
                                // The system settings are read here, but the SMS text uses
                                // ASSystem.abbreviation.
                                sysmodel = sysbll.GetModelByCache(1);
                                List<string> mobilelist = new List<string>();
                                // The SMS goes only to the order's own user. A missing user skips
                                // the message, but the coupon has already been added.
                                usermodel = userbll.GetModel(ordermodel.User_id);
                                if (usermodel != null)
                                {
                                    mobilelist.Add(usermodel.Mobile);
                                    string content = ASSystem.abbreviation + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                                    Maticsoft.BLL.Order.SendSMS(mobilelist, content);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Multi-item order: each detail line updates its own team's count by its Num.
                    // The same Close_time and Reach_time stamps apply, without issuing coupons.
                    detaillist = detailbll.Searchorderdetail(ordermodel.Id);
                    foreach (Maticsoft.Model.orderdetail detailmodel in detaillist)
                    {
                        Maticsoft.BLL.Order.UpdateNumber(detailmodel.Teamid, detailmodel.Num);
                        teammodel = teambll.GetModel(detailmodel.Teamid);
                        int min = teammodel.Min_number;
                        int max = teammodel.Max_number;
                        int now = teammodel.Now_number;
                        if (now >= max)
                        {
                            if (!teammodel.Close_time.HasValue || teammodel.Close_time.ToString() == "")
                            {
                                teambll.updateValue(detailmodel.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                            }
                        }
                        if (now >= min)
                        {
                            if (!teammodel.Reach_time.HasValue || teammodel.Reach_time.ToString() == "")
                            {
                                teambll.updateValue(detailmodel.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                            }
                        }
                    }
                }
                // The order is moved out of 'refund' to 'pay' as a cash payment, stamped with the
                // acting admin and the current time. This takes it out of this page's list.
                ordermodel.State = "pay";
                ordermodel.Service = "cash";
                ordermodel.Admin_id = AsUser.Id;
                ordermodel.Pay_time = DateTime.Now;
                orderbll.Update(ordermodel);
            }
            // The list is rebound so the processed order disappears from the current view.
            getDingdan();
        }

        /// <summary>
        /// 写入交易流水
        /// </summary>
        public void UpdadteFlow(int id)
        {
            // The order is loaded here only to take its user and Origin amount for the flow
            // record.
            ordermodel = orderbll.GetModel(id);

            if (System.Web.HttpContext.Current.User.Identity.Name != null)
            {
                flow.User_id = ordermodel.User_id;
                // The admin id is looked up from the logged-in identity name. It is not taken from
                // AsUser as in Updateorder.
                flow.Admin_id = userbll.Getuserid(System.Web.HttpContext.Current.User.Identity.Name.ToString());
                flow.Detail_id = id.ToString();
                flow.Direction = "expense";
                // The flow is recorded as an expense of the order's full Origin amount, with
                // action 'cash', and linked to the order through Detail_id.
                flow.Money = ordermodel.Origin;
                flow.Action = "cash";
                flow.Create_time = DateTime.Now;
                flowbll.Add(flow);
            }
            else
            {
                SetError("支付失败,请重新登录");
            }
        }

        #endregion

        public PagedDataSource ds = new PagedDataSource();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        /// <summary>
        /// These model fields are filled and overwritten by several methods during one request. A
        /// value read from them reflects the last method that loaded it.
        /// </summary>
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
        public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();

        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();

        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();

        /// <summary>
        /// 0 means no explicit page was requested. bindOrders then replaces it with
        /// AspNetPager1.CurrentPageIndex.
        /// </summary>
        public int pagenum = 0;
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        protected string beginTime = "";
        protected string lasttime = "";

        public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
        public string title = "退款";

        protected string strTeamid = "";
        public int j = 0;
        /// <summary>
        /// This flag chooses between a pay-time-only date filter and a create-or-pay-time filter in
        /// setSqlWhere.
        /// </summary>
        private bool result = false;
        #region 分页模块
        /// <summary>
        /// ASP.NET pager
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // pagenum is reset so bindOrders takes the page index the pager has just moved to, not
            // a pagenum from the query string.
            pagenum = 0;
            getDingdan();
        }

        #endregion

        #region Dingdan_refund
        /// <summary>
        /// 查询操作
        /// </summary>
        private void bindOrders()
        {

            StringBuilder theadstr = new StringBuilder();
            StringBuilder tbodystr = new StringBuilder();

            #region thead
            theadstr.Append(@"<tr >");
            theadstr.Append(@"<th width='40'>ID</th>");
            theadstr.Append(@"<th class='xiangmu'>项目</th>");
            theadstr.Append(@"<th width='70'>用户</th>");
            theadstr.Append(@"<th width='30' nowrap>数量</th>");
            theadstr.Append(@"<th width='50' nowrap>总款</th>");
            theadstr.Append(@"<th width='50' nowrap>支付方式</th>");
            theadstr.Append(@"<th width='50' nowrap>退款方式</th>");
            theadstr.Append(@"<th width='50' nowrap>退款金额</th>");
            theadstr.Append(@"<th width='50' nowrap>递送</th>");
            theadstr.Append(@"<th width='30' nowrap>操作</th>");
            theadstr.Append(@"</tr>");
            #endregion


            // Local BLL instances are used throughout this method, which hide the page fields of
            // the same names. ordermodel and detaillist are still the page fields.
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            #region 条件判断
            if (pagenum == 0)
            {
                pagenum = AspNetPager1.CurrentPageIndex;
            }
            #endregion

            #region tbodystr和pager
            Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            string strTable = "";
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Pagers attachpager = null;
            // The joined table follows the search kind from setSqlWhere and is kept in
            // Session["strTable"]. Later binds without a Type then reuse the same join, because
            // sqlWhere may name columns only that join provides.
            if (Session["Type"] != null)
            {
                if (Convert.ToBoolean(Session["Type"].ToString()) == true)
                {
                    strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                    attachpager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }
                else
                {
                    strTable = "[order] left join [user] on [order].user_id=[user].id";
                    attachpager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }
                Session.Add("strTable", strTable);
            }
            else
            {
                if (Session["strTable"] != null)
                {

                    attachpager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time DESC", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
                }
                else
                {
                    // With no search yet, all columns come from [order] alone. This is enough
                    // because the condition then uses only [order] columns.
                    attachpager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sqlWhere, "pay_time DESC", pagenum, AspNetPager1.PageSize, "[order]", "", "");
                }
            }
            // The rows are only ids for display. Each order is loaded again through the BLL to
            // build its cells.
            if (attachpager.MyData.Rows.Count > 0)
            {

                int intWei = 0;
                for (int i = 0; i < attachpager.MyData.Rows.Count; i++)
                {
                    DataRow row = attachpager.MyData.Rows[i];

                    // The first rendered row gets class 'alt' and the rows then alternate. intWei
                    // counts only orders that loaded, so a skipped row does not break the
                    // striping.
                    if (intWei % 2 != 0)
                    {
                        tbodystr.Append(@"<tr>");
                    }
                    else
                    {
                        tbodystr.Append(@"<tr class='alt'>");
                    }
                    tbodystr.Append(@"<td>" + row["Id"] + "</td>");
                    ordermodel = orderbll.GetModel(Convert.ToInt32(row["Id"]));
                    if (ordermodel != null)
                    {
                        // A team on the order gives a single title cell. With no such team, the
                        // cell lists the detail lines numbered from 1, each with its title, result
                        // notice and item count.
                        teammodel = teambll.GetModel(ordermodel.Team_id);
                        if (teammodel != null)
                        {
                            tbodystr.Append(@"<td>" + teammodel.Id + @"&nbsp;(<a class='deal-title' href='/team.aspx?id=" + teammodel.Id + "' target='_blank'>" + teammodel.Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(ordermodel.Result) + "</font></a>)</td>");
                        }
                        else
                        {
                            detaillist = detailbll.Searchorderdetail(int.Parse(row["Id"].ToString()));
                            tbodystr.Append(@"<td>&nbsp;");
                            int j = 0;
                            foreach (Maticsoft.Model.orderdetail detailmodel in detaillist)
                            {
                                j++;
                                tbodystr.Append("(<a class='deal-title' href='../team.aspx?id=" + detailmodel.Teamid + @"' target='_blank'>" + j + ":");
                                tbodystr.Append(teambll.GetModel(detailmodel.Teamid) != null ? teambll.GetModel(detailmodel.Teamid).Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(detailmodel.Result) + "</font><font style='color:red'>(" + detailmodel.Num + "件)</font>" : "");
                                tbodystr.Append(@"</a>)<br>");
                            }
                            tbodystr.Append(@"</td>");
                        }
                        // The user query runs twice, once to check for rows and once to render
                        // them. A missing user gives an empty cell so the columns stay aligned.
                        if (userbll.GetModelList("Id=" + ordermodel.User_id).Count > 0)
                        {
                            foreach (Maticsoft.Model.UserInfo userinfo in userbll.GetModelList("Id=" + ordermodel.User_id))
                            {
                                tbodystr.Append(@"<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id + "' class='ajaxlink'>" + Server.HtmlEncode(userinfo.Email) + "<br/>"
                                + Server.HtmlEncode(userinfo.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v="
                                + Server.UrlEncode(userinfo.Mobile) + "' class='ajaxlink'>短信</a></td>");
                            }

                        }
                        else
                        {
                            tbodystr.Append(@"<td>&nbsp;</td>");
                        }
                        //数量
                        tbodystr.Append(@"<td>" + ordermodel.Quantity + "</td>");
                        //总款项
                        tbodystr.Append(@"<td><span class='money'>¥</span>" + ordermodel.Origin + "</td>");
                        //支付方式
                        switch (ordermodel.Service.ToLower())
                        {
                            // Service codes are matched in lower case. Any unlisted code,
                            // including an empty one, renders the last label.
                            case "yeepay":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>易宝</td>");
                                break;
                            case "alipay":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>支付宝</td>");
                                break;
                            case "tenpay":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>财富通</td>");
                                break;
                            case "chinabank":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>网银</td>");
                                break;
                            case "credit":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>余额</td>");
                                break;
                            case "cash":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>线下</td>");
                                break;
                            case "chinamobilepay":
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>中国移动</td>");
                                break;
                            default:
                                tbodystr.Append(@"<td><span class='money'>&nbsp;</span>未支付</td>");
                                break;
                        }
                        //退款方式
                        DataSet consumedCoupons = Maticsoft.DBUtility.DbHelperSQL.Query("select * from Coupon where Order_id=" + ordermodel.Id + " and Consume='Y'");
                        // The loop just counts rows: the number of coupons of this order already
                        // consumed (Consume='Y').
                        int consumedCount = 0;
                        for (int a = 0; a < consumedCoupons.Tables[0].Rows.Count; a++)
                        {
                            consumedCount = consumedCount + 1;
                        }
                        // The refundable amount for coupon orders is the total less the unit price
                        // of each consumed coupon. Origin 100, Price 20 and 2 consumed coupons
                        // give 60.
                        decimal couponprice = ordermodel.Origin - ordermodel.Price * consumedCount;   /*消耗券款*/
                        // Refund type 1 is paid to the account balance and type 2 by other means.
                        // For non-coupon orders, type 1 shows Money plus Credit as one amount,
                        // while type 2 shows the credit and money parts separately.
                        if (ordermodel.Refundtype == 1)
                        {
                            tbodystr.Append(@"<td><span class='money'></span>账户余额</td>");
                            if (ordermodel.Express == "N")
                            {
                                tbodystr.Append(@"<td><span class='money'>¥</span>" + couponprice + "</td>");
                            }
                            else
                            {
                                tbodystr.Append(@"<td><span class='money'>¥</span>" + (ordermodel.Money + ordermodel.Credit) + "</td>");
                            }
                        }
                        else if (ordermodel.Refundtype == 2)
                        {
                            tbodystr.Append(@"<td><span class='money'></span>其他途径</td>");
                            if (ordermodel.Express == "N")
                            {
                                tbodystr.Append(@"<td><span class='money'>¥</span>" + couponprice + "</td>");
                            }
                            else
                            {
                                tbodystr.Append(@"<td><span class='money'></span>余额退款："
                                    + ordermodel.Credit + "，<span class='money'></span>其他途径：" + ordermodel.Money + "</td>");
                            }
                        }

                        //递送
                        if (ordermodel.Express == "N")
                        {
                            // Express 'N' marks a coupon order. Other orders show the name of the
                            // express category, or an empty cell when it has no Express_id or the
                            // category cannot be found.
                            tbodystr.Append(@"<td>优惠券</td>");
                        }
                        else
                        {
                            if (ordermodel.Express_id != 0)
                            {
                                if (ordermodel.Express_id != 0)
                                {
                                    Maticsoft.BLL.Category categorybll = new Maticsoft.BLL.Category();
                                    Maticsoft.Model.Category expressmodel = categorybll.GetModel(ordermodel.Express_id);
                                    if (expressmodel != null)
                                    {
                                        tbodystr.Append(@"<td>" + expressmodel.Name + "<br>");
                                        tbodystr.Append(@"</td>");
                                    }
                                    else
                                    {
                                        tbodystr.Append(@"<td></td>");
                                    }
                                }
                                else
                                {
                                    tbodystr.Append(@"<td>快递</td>");
                                }
                            }
                            else
                            {
                                tbodystr.Append(@"<td></td>");
                            }
                        }

                        //操作
                        tbodystr.Append(@"<td class='op' nowrap>" +
                            "<a href='/ajax/manage.aspx?action=orderview&orderview=" + ordermodel.Id + "&pagenum=" + pagenum + "&y=" + Server.UrlEncode(Request["y"]) + "' class='ajaxlink'>详情</a></td>");

                        tbodystr.Append(@"</tr>");

                        intWei++;
                    }
                }
            }
            #endregion

            // The total record count drives the pager's page count, while pages only stores the
            // page that was bound.
            AspNetPager1.RecordCount = attachpager.TotalRecords;
            pages = pagenum;
            // The header and body HTML are written into the two literals as raw markup.
            Literal1.Text = theadstr.ToString();
            Literal2.Text = tbodystr.ToString();
        }
        #endregion

        #region 得到订单列表
        /// <summary>
        /// 得到订单列表
        /// </summary>
        void getDingdan()
        {
            bindOrders();

        }
        #endregion

        #region 获取时间
        public string getTime()
        {
            // The first option is blank, meaning no hour filter. It is followed by one option for
            // each hour from 0 to 23, in the form setSqlWhere splices before ":00:00" and
            // ":59:59".
            StringBuilder options = new StringBuilder();
            options.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                options.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return options.ToString();
        }
        #endregion
    }
}
