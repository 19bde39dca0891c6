/*
 * Lists cancelled orders for an admin, one page at a time, and lets the admin delete an order or
 * record a cancelled order as paid offline. OnLoad does all the work. It first handles an id
 * (offline payment) and a token-checked delete. It then builds the where clause, from the filter
 * form through setSqlWhere or from Session["sql"] on paging links, before bindOrderList writes the
 * table into Literal1 and Literal2. The filter lives in ViewState as sqlWhere, the join choice in
 * Session["Type"] and Session["strTable"], and the page in pagenum. An offline payment writes a
 * cash expense flow, then Updateorder updates team counts, may issue coupons with SMS, and saves
 * the order as paid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Utils;
using Maticsoft.Model;
using Maticsoft.BLL;

public class Dingdan_cancel : Maticsoft.Web.OrderBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.ordermenu ordermenu1;
    protected System.Web.UI.WebControls.TextBox firstTime;
    protected System.Web.UI.WebControls.TextBox endTime;
    protected System.Web.UI.WebControls.DropDownList ddlstate;
    protected System.Web.UI.WebControls.TextBox txtcontent;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    public System.Web.UI.WebControls.PagedDataSource ds = new System.Web.UI.WebControls.PagedDataSource();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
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
    /// Page index handed to SelectByPager. A value of 0 means it is not set yet.
    /// </summary>
    public int pagenum = 0;
    public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    protected string beginTime = "";
    protected string lasttime = "";
    public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
    public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
    public string title = "用户取消";
    protected string strTeamid = "";
    public int j = 0;
    /// <summary>
    /// Chooses the date filter in setSqlWhere: true matches pay_time only, while false matches
    /// Create_time or pay_time.
    /// </summary>
    private bool result = false;
    protected override void OnLoad(EventArgs e)
    {
        
        base.OnLoad(e);
        // The date-picker script is added to the head on every request, postbacks included, so the
        // date boxes work after a filter or page change.
        this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
        HeaderControl1.Select = order;
        
        // An id in the query string, outside a postback, means a confirmed offline payment of a
        // cancelled order; an order in any other state, such as one already paid, is left as it is. The
        // flow record is written before the order is switched to "pay", because UpdadteFlow reads
        // the order's Origin amount.
        if (Request["id"] != null && !Page.IsPostBack)
        {
            // Request["id"] is converted without a numeric check, so a non-numeric id throws here.
            ordermodel = orderbll.GetModel(Convert.ToInt32(Request["id"].ToString()));
            if (ordermodel != null && ordermodel.State == "cancel")
            {
                UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                Updateorder(Convert.ToInt32(Request["id"].ToString()));
            }
        }
       
        // A non-numeric pagenum only reports an error and leaves pagenum at 0. bindOrderList then falls
        // back to the pager's current page.
        if (Request["pagenum"] != null)
        {
            if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
            {
                pagenum = Convert.ToInt32(Request["pagenum"]);
            }
            else
            {
                SetError("友情提示：参数非法");
            }
        }

        

        //删除
        if (Request.QueryString["delete"] != null && IsToken)
        {
            // The delete link carries the token that IsToken checks. deleteOrder shows the outcome
            // through SetSuccess or SetError. The list is then rebuilt further down, in the
            // non-postback branch.
            deleteOrder(Convert.ToInt32(Request["teamid"]),Convert.ToInt32(Request.QueryString["delete"]));
        }

        //分页
        if (!Page.IsPostBack)
        {
            // Any join choice left from an earlier request is cleared. It is restored only from
            // the type parameter on paging and delete links, or by a search in setSqlWhere.
            Session.Remove("Type");
            if (Session["teamid"] != null && Session["teamid"].ToString() != "")
            {
                strTeamid = Session["teamid"].ToString();
            }
            if (Request.QueryString["pagenum"] != null)
            {
                // Paging links carry pagenum, so the filter is restored from Session["sql"], which
                // bindOrderList stores on every render; a session that has none keeps the list's own filter.
                if (Session["sql"] != null) sqlWhere = Session["sql"].ToString();
                pagenum = Convert.ToInt32(Request.QueryString["pagenum"]);
                // A missing type parameter is null, which is not "", so Session["Type"] is set to
                // null. Delete links write "&type=" followed by Session["Type"]. An empty value
                // leaves the session cleared, while "True" or "False" restores the join used
                // before.
                if (Request.QueryString["type"] != "")
                {
                    Session["Type"] = Request.QueryString["type"];
                }
            }
            else
            {
                setSqlWhere();
            }
            getDingdan();
            Session.Remove("beginTime");
            Session.Remove("lastTime");
        }

        // The filter runs when the posted button value equals its caption. Any exception from
        // building the filter or the list is reported as one generic parameter error.
        if (Request["btnselect"] == "筛选")
        {
            try
            {
                Session.Remove("Type");
                // The posted teamid is kept in Session, where a later fresh load copies it into
                // strTeamid.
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
   
    private void deleteOrder(int teamid,int orderid)
    {
        string strErr = string.Empty;

        // Manager_DeleteOrder returns an empty string on success and error text otherwise. Only
        // the order id and the current admin's id are sent to it.
        strErr = ActionHelper.Manager_DeleteOrder(orderid,AsUser.Id);
        
        if (strErr==string.Empty) 
            SetSuccess(string.Format("订单ID:{0}删除成功", orderid));
        else
            SetError(strErr);
        
    }

    public int pages
    {
        // The page number is kept in ViewState across postbacks. It reads as 1 until bindOrderList
        // first stores the rendered pagenum.
        set { ViewState["pages"] = value; }
        get
        {
            if (ViewState["pages"] != null)
                return Convert.ToInt32(ViewState["pages"].ToString());
            else
                return 1;
        }
    }
    /// <summary>
    /// sql查询条件
    /// </summary>
    public string sqlWhere
    {
        set { ViewState["sqlWhere"] = value; }
        get
        {
            // The " 1=1 " fallback matches every order of any state. It is used only until
            // setSqlWhere or Session["sql"] supplies a clause.
            if (ViewState["sqlWhere"] != null)
                return ViewState["sqlWhere"].ToString();
            else
                return " 1=1 ";
        }
    }

    private static string SqlSafe(string value)
    {
        // Each single quote is doubled, so "it's" becomes "it''s" and the text stays inside the
        // single-quoted SQL literals built below. A null value is returned as null.
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// 设置where
    /// </summary>
    public void setSqlWhere()
    {
        string strFirstTime = SqlSafe(firstTime.Text);
        string strEndTime = SqlSafe(endTime.Text);
        string strWhere = "";

        // These parse attempts only show a format message through SetError. The text is still
        // concatenated into the clause below.
        if (strFirstTime != "")
        {
            try
            {
                DateTime dt1 = System.Convert.ToDateTime(strFirstTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }
        if (strEndTime != "")
        {
            try
            {
                DateTime dt2 = System.Convert.ToDateTime(strEndTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }

        // A date range is added only when both boxes are filled; a single date adds no condition.
        if (strFirstTime != "" && strEndTime != "")
        {
            try
            {
                DateTime dt1 = System.Convert.ToDateTime(strFirstTime);
                DateTime dt2 = System.Convert.ToDateTime(strEndTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }

            //付款时间优先
            if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
            {
                // An hour h from the posted time field narrows both ends. The range runs from the
                // first date at h:00:00 to the last date at h:59:59. For h = 9 it spans from
                // 9:00:00 on the first day to 9:59:59 on the last day, as one BETWEEN.
                if (result)
                {
                    strWhere += " and  (pay_time BETWEEN '" + strFirstTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":00:00' and '" + strEndTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":59:59'  )  ";
                }
                else
                {
                    strWhere += " and (([order].Create_time BETWEEN '" + strFirstTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":00:00' and '" + strEndTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":59:59'  ) or (pay_time BETWEEN '" + strFirstTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":00:00' and '" + strEndTime + " " + SqlSafe(Request.Form["time"].ToString()) + ":59:59'  ))  ";
                
                }
            }
            else
            {
                if (result)
                {
                    // Without an hour, whole days are covered, from 00:00:00 on the first date to
                    // 23:59:59 on the last.
                    strWhere += " and  (pay_time BETWEEN '" + strFirstTime + " 00:00:00' and '" + strEndTime + " 23:59:59'  )  ";
                }
                else
                {
                    strWhere += " and (([order].Create_time BETWEEN '" + strFirstTime + " 00:00:00' and '" + strEndTime + " 23:59:59'  ) or (pay_time BETWEEN '" + strFirstTime + " 00:00:00' and '" + strEndTime + " 23:59:59'  ))  ";
                }
            }
        }

        // The search type and text must both be non-empty. Each case also records in
        // Session["Type"] which join bindOrderList must use.
        if (ddlstate.SelectedValue != null && txtcontent.Text != null && ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
        {
            // Cases 1, 2 and 7 are prefix matches with LIKE 'text%', 3 and 4 need whole numbers,
            // and 6 is an exact match. An unknown selection adds nothing.
            switch (ddlstate.SelectedValue.ToString())
            {
                case "1":
                    Session.Add("Type", false);
                    strWhere += " and Username like '" + SqlSafe(txtcontent.Text.ToString().Trim()) + "%' ";
                    break;
                case "2":
                    Session.Add("Type", false);
                    strWhere += " and Email like '" + SqlSafe(txtcontent.Text.ToString().Trim()) + "%' ";
                    break;
                case "3":
                    Session.Add("Type", false);
                    try
                    {
                        // Non-numeric text makes Convert.ToInt32 throw before the append, so the
                        // clause gets no id condition. Only the error message is shown.
                        strWhere += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
                    }
                    catch (Exception)
                    {
                        SetError("订单编号输入格式错误");
                    }
                    break;
                case "4":
                    try
                    {
                        // Setting Type to true makes bindOrderList join orderdetail, so the number
                        // can match either a detail row's teamid or the order's own team_id.
                        Session.Add("Type", true);
                        strWhere += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                    }
                    catch (Exception)
                    {
                        SetError("项目编号输入格式错误");
                    }
                    break;
                case "5":
                    try
                    {
                        Session.Add("Type", false);
                        // The text before the last "as" is used as the prefix: "123as45" searches
                        // Pay_id like '123%'. Text without "as" gives LastIndexOf -1, and
                        // Substring throws. The catch then redirects to the same URL and ends the
                        // response.
                        strWhere += " and Pay_id like '" + SqlSafe(txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as"))) + "%' ";
                    }
                    catch (Exception)
                    {
                        SetError("交易单号输入格式错误");
                        Response.Redirect(Request.Url.ToString());
                        Response.End();
                        return;
                    }
                    break;
                case "6":
                    Session.Add("Type", false);
                    strWhere += " and Express_no='" + SqlSafe(txtcontent.Text.ToString().Trim()) + "' ";
                    break;
                case "7":
                    Session.Add("Type", false);
                    strWhere += " and [order].Mobile like '" + SqlSafe(txtcontent.Text.ToString().Trim()) + "%' ";
                    break;
                default: break;
            }
        }            
        // The cancel state is always prepended. For example, a username search for "abc" gives "
        // 1=1 and [order].State='cancel'  and Username like 'abc%' ".
        sqlWhere = " 1=1 and [order].State='cancel' " + strWhere;
    }
  

    /// <summary>
    /// Single-team orders are those whose Team_id loads a team. Their count is updated and, for
    /// coupon delivery once istuan reports success, coupons are issued. For other orders each
    /// orderdetail row updates its own team. In both cases the order is then saved as paid in cash
    /// by the current admin.
    /// </summary>
    public void Updateorder(int id)
    {
        //根据订单id查询出状态
        ordermodel = orderbll.GetModel(id);

        //更新订单状态
        if (ordermodel != null)
        {
            teammodel = teambll.GetModel(ordermodel.Team_id);
            //对单项目进行处理                
            if (teammodel != null)
            {
                // UpdateNumber takes the team id and the order's quantity. The team is reloaded
                // right after it, so Now_number reflects that call.
                Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity);

                teammodel = teambll.GetModel(ordermodel.Team_id);
                //发券当卡                
                if (teammodel.Delivery == "coupon")
                {
                    //团购成功
                    if (Maticsoft.BLL.Team.istuan(teammodel.Now_number, teammodel.Min_number))
                    {
                        //生成coupon
                        for (int i = 0; i < ordermodel.Quantity; i++)
                        {
                            // One coupon is added per unit of Quantity. The single coupmodel
                            // instance is refilled on each pass, which is why Sms grows by one per
                            // coupon rather than restarting.
                            coupmodel.Team_id = ordermodel.Team_id;
                            coupmodel.Order_id = id;
                            coupmodel.Type = "consume";
                            coupmodel.Credit = teammodel.Credit;
                            coupmodel.Consume = "N";
                            coupmodel.User_id = ordermodel.User_id;
                            coupmodel.Create_time = System.DateTime.Now;
                            coupmodel.Expire_time = teammodel.Expire_time;
                            coupmodel.Partner_id = teammodel.Partner_id;
                            // Each coupon gets a 12-character random id from GetRandomString(12)
                            // and a secret from GetCouponpass.
                            coupmodel.Id = Utils.Helper.GetRandomString(12);
                            coupmodel.Secret = Utils.Utility.GetCouponpass();
                            coupmodel.Sms = coupmodel.Sms + 1;
                            coupbll.Add(coupmodel);

                            //验证状态是否为成功
                            int min = teammodel.Min_number, max = teammodel.Max_number, now = teammodel.Now_number;

                            // now comes from the team loaded before this loop, after the one
                            // UpdateNumber call for the order's quantity.
                            if (now >= max && (teammodel.Close_time == null || teammodel.Close_time.ToString() == ""))
                            {
                                // Close_time and Reach_time are written only while empty, so they
                                // keep the first time the max or min count was reached.
                                teambll.updateValue(ordermodel.Team_id.ToString(), "Close_time", System.DateTime.Now.ToString());
                            }
                            if (now >= min && (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == ""))
                            {
                                teambll.updateValue(ordermodel.Team_id.ToString(), "Reach_time", System.DateTime.Now.ToString());
                            }


                            //发信息
                            sysmodel = sysbll.GetModelByCache(1);
                            List<string> phone = new List<string>();

                            // One SMS goes out per coupon to the order user's mobile. It contains
                            // the product, the coupon id, the secret and the expiry in
                            // year-month-day form. Without a user no message is sent.
                            usermodel = userbll.GetModel(ordermodel.User_id);
                            if (usermodel != null)
                            {
                                phone.Add(usermodel.Mobile);

                                string sendcontent = ASSystem.abbreviation + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                                Maticsoft.BLL.Order.SendSMS(phone, sendcontent);
                            }
                            //end
                        }
                    }
                }
            }
            else
            {
                //多项目处理
                detaillist = detailbll.Searchorderdetail(ordermodel.Id);

                // Multi-team orders issue no coupons here. Each detail row adds its Num to its
                // team, and then that team's close and reach times are stamped.
                foreach (Maticsoft.Model.orderdetail detail in detaillist)
                {
                    //对应项目库存
                    Maticsoft.BLL.Order.UpdateNumber(detail.Teamid, detail.Num);
                    //验证状态是否为成功

                    teammodel = teambll.GetModel(detail.Teamid);
                    int min = teammodel.Min_number, max = teammodel.Max_number, now = teammodel.Now_number;

                    if (now >= max && (teammodel.Close_time == null || teammodel.Close_time.ToString() == ""))
                    {
                        teambll.updateValue(detail.Teamid.ToString(), "Close_time", System.DateTime.Now.ToString());
                    }
                    if (now >= min && (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == ""))
                    {
                        teambll.updateValue(detail.Teamid.ToString(), "Reach_time", System.DateTime.Now.ToString());
                    }
                }
            }

            // The order is marked paid only when it loaded. The list below is rebuilt either way.
            ordermodel.State = "pay";
            ordermodel.Service = "cash";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);

        }
        // Rebuilds the list with the current sqlWhere, so a paid order disappears from the
        // cancelled list.
        getDingdan();
    }
    //更新帐户余额
    public void UpdadteFlow(int id)
    {
        // The order is loaded again here so the flow record uses its current Origin.
        ordermodel = orderbll.GetModel(id);
        if (HttpContext.Current.User.Identity.Name != null)
        {
            flow.User_id = ordermodel.User_id;
            // The admin id is looked up from the login name of the current request.
            flow.Admin_id = userbll.Getuserid(System.Web.HttpContext.Current.User.Identity.Name.ToString());
            flow.Detail_id = id.ToString();
            flow.Direction = "expense";
            // The recorded expense is the order's full Origin, not its Money or Credit parts.
            flow.Money = ordermodel.Origin;
            flow.Action = "cash";// cash表示线下付款
            flow.Create_time = System.DateTime.Now;
            flowbll.Add(flow);
        }
        else
        {
            SetError("支付失败,请重新登录");
        }

    }

    /// <summary>
    /// Session["Type"] picks the table. True joins orderdetail for team-number searches, and false
    /// joins user for name, email and mobile searches. When it is null, the table saved in
    /// Session["strTable"] by an earlier search is reused, or plain [order] is used if none was
    /// saved.
    /// </summary>
    private void bindOrderList()
    {
        System.Text.StringBuilder strTitle = new System.Text.StringBuilder();
        System.Text.StringBuilder strContent = new System.Text.StringBuilder();
        Session["sql"] = sqlWhere;
        strTitle.Append("<tr >");
        strTitle.Append("<th width='40'>ID</th>");
        strTitle.Append("<th class='xiangmu'>项目</th>");
        strTitle.Append("<th width='70'>用户</th>");
        strTitle.Append("<th width='30' nowrap>数量</th>");
        strTitle.Append("<th width='50' nowrap>总款</th>");
        strTitle.Append("<th width='50' nowrap>支付方式</th>");
        strTitle.Append("<th width='50' nowrap>余付</th>");
        strTitle.Append("<th width='50' nowrap>支付</th>");
        strTitle.Append("<th width='50' nowrap>递送</th>");
        strTitle.Append("<th width='30' nowrap>操作</th>");
        strTitle.Append("</tr>");

        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        if (pagenum == 0)
        {
            pagenum = AspNetPager1.CurrentPageIndex;
        }

        Maticsoft.BLL.Order bllOrder = new Maticsoft.BLL.Order();
        Maticsoft.BLL.Team bllTeam = new Maticsoft.BLL.Team();
        string strTable = "";
        Maticsoft.Model.Team team = new Maticsoft.Model.Team();
        Maticsoft.DBUtility.Pagers pagers = null;
        if (Session["Type"] != null)
        {
            if (Convert.ToBoolean(Session["Type"].ToString()))
            {

                strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "create_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            else
            {
                strTable = "[order] left join [user] on [order].user_id=[user].id";
                pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "[order].create_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            // Saved so later requests without a Type can keep the same join.
            Session.Add("strTable", strTable);
        }
        else
        {
            if (Session["strTable"] != null)
            {
                pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "[order].create_time DESC", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
            }
            else
            {
                pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sqlWhere, "create_time DESC", pagenum, AspNetPager1.PageSize, "[order]", "", "");
            }
        }
        if (pagers.MyData.Rows.Count > 0)
        {
            int i = 0;
            for (int j = 0; j < pagers.MyData.Rows.Count; j++)
            {
                DataRow dr = pagers.MyData.Rows[j];

                // i counts only rows actually written. The first written row gets class 'alt', and
                // the striping alternates from there.
                if (i % 2 != 0)
                {
                    strContent.Append("<tr>");
                }
                else
                {
                    strContent.Append("<tr class='alt'>");
                }

                //订单Id
                strContent.Append("<td>" + dr["Id"] + "</td>");

                // Every cell after the id comes from the order reloaded by that id, not from the
                // paged DataRow.
                ordermodel = bllOrder.GetModel(Convert.ToInt32(dr["Id"]));
                if (ordermodel != null)
                {
                    team = bllTeam.GetModel(ordermodel.Team_id);
                    if (team != null)
                    {
                        strContent.Append("<td>" + team.Id + "&nbsp;(<a class='deal-title' href='" + "/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(ordermodel.Result) + "</font></a>)</td>");//项目名
                    }
                    else
                    {
                        // Orders without a single team list their detail rows, numbered from 1.
                        // Two rows render as "(1:title…)" and "(2:title…)", each with a red count
                        // such as "(3件)".
                        detaillist = detailbll.Searchorderdetail(int.Parse(dr["Id"].ToString()));
                        strContent.Append("<td>&nbsp;");
                        int itemNumber = 0;
                        foreach (Maticsoft.Model.orderdetail detail in detaillist)
                        {
                            itemNumber++;

                            strContent.Append("(<a class='deal-title' href='../team.aspx?id=" + detail.Teamid + "' target='_blank'>" + itemNumber + ":");
                            strContent.Append(teambll.GetModel(detail.Teamid) != null ? teambll.GetModel(detail.Teamid).Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(detail.Result) + "</font><font style='color:red'>(" + detail.Num + "件)</font>" : "");
                            strContent.Append("</a>)<br>");
                        }
                        strContent.Append("</td>");
                    }

                    // The user is looked up by the order's User_id, and one cell is written per
                    // match. Email, username and mobile are HTML-encoded, and no match gives an
                    // empty cell.
                    if (userbll.GetModelList("Id=" + ordermodel.User_id).Count > 0)
                    {
                        foreach (Maticsoft.Model.UserInfo user in userbll.GetModelList("Id=" + ordermodel.User_id))
                        {
                            strContent.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(user.Email) + "<br/>" + HttpUtility.HtmlEncode(user.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.HtmlEncode(user.Mobile) + "' class='ajaxlink'>短信</a></td>");
                        }
                    }
                    else
                    {
                        strContent.Append("<td>&nbsp;</td>");
                    }

                    strContent.Append("<td>" + ordermodel.Quantity + "</td>");
                    strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Origin + "</td>");
                    // Service is lower-cased before matching, so "Alipay" and "alipay" give the
                    // same label. Any unknown value is shown as unpaid.
                    switch (ordermodel.Service.ToLower())
                    {
                        case "yeepay":
                            strContent.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                            break;
                        case "alipay":
                            strContent.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                            break;
                        case "tenpay":
                            strContent.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                            break;
                        case "chinabank":
                            strContent.Append("<td><span class='money'>&nbsp;</span>网银</td>");
                            break;
                        case "credit":
                            strContent.Append("<td><span class='money'>&nbsp;</span>余额</td>");
                            break;
                        case "cash":
                            strContent.Append("<td><span class='money'>&nbsp;</span>线下</td>");
                            break;
                        case "chinamobilepay":
                            strContent.Append("<td><span class='money'>&nbsp;</span>中国移动</td>");
                            break;
                        default:
                            strContent.Append("<td><span class='money'>&nbsp;</span>未支付</td>");
                            break;
                    }
                    strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Credit + "</td>");
                    strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Money + "</td>");
                    // Express "N" is shown as a coupon order. Otherwise a non-zero Express_id
                    // shows the courier category's name, and 0 gives an empty cell.
                    if (ordermodel.Express == "N")
                    {
                        strContent.Append("<td>优惠券</td>");
                    }
                    else if (ordermodel.Express_id != 0)
                    {
                        if (ordermodel.Express_id != 0)
                        {
                            Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
                            Maticsoft.Model.Category expressCompany = categoryBll.GetModel(ordermodel.Express_id);
                            if (expressCompany != null)
                            {
                                strContent.Append("<td>" + expressCompany.Name + "<br>");
                                strContent.Append("</td>");
                            }
                            else
                            {
                                strContent.Append("<td></td>");
                            }
                        }
                        else
                        {
                            strContent.Append("<td>快递</td>");
                        }
                    }
                    else
                    {
                        strContent.Append("<td></td>");
                    }                     
                    // The delete link carries the token, the current pagenum and Session["Type"].
                    // After the delete, OnLoad therefore shows the same page with the same join.
                    // The ask attribute holds the confirmation text.
                    strContent.Append("<td><a ask='确定删除本单吗？' href='Dingdan_cancel.aspx?delete=" + ordermodel.Id + "&token=" + Token + "&teamid=" + ordermodel.Team_id + "&pagenum=" + pagenum + "&type=" + Session["Type"] + "' class=''>删除</a></td>");
                    strContent.Append("</tr>");
                    i++;
                }
            }
            

        }

        // The pager's length comes from the total matching rows, not from the rows on this page.
        AspNetPager1.RecordCount = pagers.TotalRecords;
        pages = pagenum;
        Literal1.Text = strTitle.ToString();
        Literal2.Text = strContent.ToString();
    }
    private void getDingdan()
    {
        bindOrderList();
    }
    /// <summary>
    /// 得到时间
    /// </summary>
    /// <returns></returns>
    public string getTime()
    {
        // Produces 25 options: an empty one, then the hours 0 to 23, each value equal to its text.
        StringBuilder sb = new StringBuilder();
        sb.Append("<option value=''></option>");
        for (int i = 0; i < 24; i++)
        {
            sb.Append("<option value='" + i + "'>" + i + "</option>");
        }
        return sb.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // pagenum is reset so bindOrderList takes the pager's new CurrentPageIndex.
        pagenum = 0;
        // When Type is absent, Request["Type"] is null, which is not "". Session["Type"] then
        // becomes null, and bindOrderList falls back to Session["strTable"].
        if (Request["Type"] != "")
        {
            Session["Type"] = Request["Type"];
        }
        getDingdan();
    }
}
