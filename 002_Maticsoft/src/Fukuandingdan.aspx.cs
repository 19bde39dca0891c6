/*
 * Admin list of orders in state 'pay', written as HTML strings into two Literals rather than
 * through data binding. OnLoad reads an optional page number and clears Session "Type" on first
 * load before rendering. It redirects y=y or y=w requests to another listing. When the filter
 * button posts, it rebuilds the WHERE clause and renders again. setSqlWhere stores the WHERE in
 * ViewState and the join kind in Session "Type". getFukuan reads both, remembers the chosen table
 * expression in Session "strTable", pages the orders and looks up each row's team or detail lines,
 * user and express company. The pager's PageChanged handler renders the newly chosen page.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using Maticsoft.DBUtility;//Please add references
using Maticsoft.Web;
using Utils;
using Maticsoft.Model;
using BLL = Maticsoft.BLL;
using Team = Maticsoft.Model.Team;

public partial class WebPage_Dingdan_Fukuandingdan : OrderBBasePage
{
    /// <summary>
    /// 0 means "take the pager's current index"; a numeric "pagenum" request value overrides it.
    /// </summary>
    public int pagenum = 0;//分页
    public List<orderdetail> detaillist = new List<orderdetail>();
    public BLL.orderdetail detailbll = new BLL.orderdetail();
    public UserInfo usermodel = new UserInfo();
    public BLL.UserInfo userbll = new BLL.UserInfo();
    public BLL.Team teambll = new BLL.Team();
   

    protected string beginTime = "";
    protected string lasttime = "";
    protected string strTeamid = "";
    public int CounterValue = 0;

    #region 页面功能
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        //绑定日历js
        Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
        HeaderControl1.Select = BasePage.order;//标识访问菜单
        if (Request["pagenum"] != null)
        {
            // A non-numeric value only shows an error; pagenum stays 0 and rendering continues.
            if (Utility.IsNum(Request["pagenum"].ToString()))
            {
                pagenum = Convert.ToInt32(Request["pagenum"]);
            }
            else
            {
                SetError("友情提示：参数非法");
            }
        }//页数
        // Only the first load clears the search kind. Session "strTable" is kept, so an unfiltered
        // first load can still reuse the last table expression from this session.
        if (!Page.IsPostBack)
        {
            Session.Remove("Type");
            getFukuan();
        }
        // Response.Redirect ends the request, so the checks below never run for these values.
        if (Request["y"] == "y")//已付款
        {

            Response.Redirect("Dingdan_DangqiDingdan.aspx?y=y");
        }
        if (Request["y"] == "w")//未付款
        {

            Response.Redirect("Dingdan_DangqiDingdan.aspx?y=w");
        }
        // The posted value is the filter button's caption, so this branch runs only when that
        // button submitted the form.
        if (Request["btnselect"] == "筛选")//筛选
        {
            setSqlWhere();//设定SQLWhere
            getFukuan();
        }
    }
    /// <summary>
    /// 设置SQL条件方法
    /// </summary>
    public void setSqlWhere()
    {
 
        string strFirstTime = firstTime.Text;
        string strEndTime = endTime.Text;
        // Every filter starts from the paid state and appends "and" clauses to it.
        string strSqlWhere = " state='pay' ";
        //按相应的类型去搜索
        if (ddlstate.SelectedValue != null && txtcontent.Text != null && ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
        {
            switch (ddlstate.SelectedValue.ToString())
            {
                case "1"://用户名
                    Session.Add("Type", false);
                    strSqlWhere += " and Username like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                    break;
                case "2"://邮箱
                    Session.Add("Type", false);
                    strSqlWhere += " and Email like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                    break;
                case "3"://订单编号
                    Session.Add("Type", false);
                    try
                    {
                        // A non-numeric order id shows an error and adds no clause, so the search
                        // falls back to all paid orders.
                        strSqlWhere += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString()) + "";
                    }
                    catch (Exception)
                    {
                        SetError("订单编号输入格式错误");
                    }
                    break;
                case "4"://项目编号
                    try
                    {
                        // "Type" is set to true before conversion, so even a bad number leaves the
                        // detail join selected.
                        Session.Add("Type", true);//记录查询类型
                        strSqlWhere += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                    }
                    catch (Exception)
                    {
                        SetError("项目编号输入格式错误");
                    }
                    break;
                case "5"://交易单号
                    try
                    {
                        Session.Add("Type", false);
                        // Keeps the text before the last "as" and prefix-matches it, for example
                        // "12345as678" searches Pay_id like '12345%'. Without "as", LastIndexOf
                        // returns -1 and Substring throws. The page then redirects to itself
                        // without saving a new WHERE.
                        strSqlWhere += " and Pay_id like '" + txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as")).Replace("'", "''") +"%' ";//去除末尾随机数，支付宝具有唯一性
                    }
                    catch (Exception)
                    {
                        SetError("交易单号输入格式错误");
                        Response.Redirect(Request.Url.ToString());
                        Response.End();
                        return;
                    }                      
                    break;
                case "6"://快递号
                    Session.Add("Type", false);
                    strSqlWhere += " and Express_no='" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "' ";
                    break;
                case "7"://订单号码
                    Session.Add("Type", false);
                    strSqlWhere += " and [order].Mobile like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                    break;
                default:
                    break;
            }
        }
        // These parses only report a bad format; they never change strSqlWhere.
        if (strFirstTime != "")
        {
            try
            {
                DateTime time1 = Convert.ToDateTime(strFirstTime);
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
                DateTime time2 = Convert.ToDateTime(strEndTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }
        // A pay-time range is added only when both dates are given.
        if (strFirstTime != "" && strEndTime != "")
        {
            try
            {
                DateTime time1 = Convert.ToDateTime(strFirstTime);
                DateTime time2 = Convert.ToDateTime(strEndTime);


            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
            // With an hour h, the range runs from "first date h:00:00" to "end date h:59:59".
            // Without one it covers whole days, 00:00:00 to 23:59:59.
            if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
            {
                strSqlWhere += " and (pay_time BETWEEN '" + strFirstTime.Replace("'", "''") + " " + Request.Form["time"].ToString().Replace("'", "''") + ":00:00' and '" + strEndTime.Replace("'", "''") + " " + Request.Form["time"].ToString().Replace("'", "''") + ":59:59'  ) ";
            }
            else
            {
                strSqlWhere += " and (pay_time BETWEEN '" + strFirstTime.Replace("'", "''") + " 00:00:00' and '" + strEndTime.Replace("'", "''") + " 23:59:59'  ) ";
            }
        }
        // Kept in ViewState, so pager postbacks reuse the same filter without rebuilding it.
        sqlWhere = strSqlWhere;
    }
    /// <summary>
    /// 页数
    /// </summary>
    public int pages
    {
        get
        {
            // Defaults to 1 until getFukuan records the page it rendered.
            if (ViewState["pages"] != null)
                return Convert.ToInt32(ViewState["pages"].ToString());
            return 1;
        }
        set
        {
            ViewState["pages"] = value;
        }
    }
    /// <summary>
    /// sql条件语句
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (ViewState["sqlWhere"] != null)
                return ViewState["sqlWhere"].ToString();
            // With no saved filter, the list shows all paid orders.
            return " State='pay' ";
        }
        set
        {
            ViewState["sqlWhere"] = value;
        }
    }
    /// <summary>
    /// 绑定方法
    /// </summary>
    private void getFukuan()
    {
        #region 绑定列表
        StringBuilder strHead = new StringBuilder();
        StringBuilder strcontent = new StringBuilder();
        //拼装Th表头
        strHead.Append("<tr >");
        strHead.Append("<th width='40'>ID</th>");
        strHead.Append("<th width='400'>项目</th>");
        strHead.Append("<th width='70'>用户</th>");
        strHead.Append("<th width='30' nowrap>数量</th>");
        strHead.Append("<th width='50' nowrap>总款</th>");
        strHead.Append("<th width='50' nowrap>支付方式</th>");
        strHead.Append("<th width='50' nowrap>余付</th>");
        strHead.Append("<th width='50' nowrap>支付</th>");
        strHead.Append("<th width='50' nowrap>递送</th>");
        strHead.Append("<th width='30' nowrap>操作</th>");
        strHead.Append("</tr>");
        //实例化访问的类
        Maticsoft.BLL.Order orders = new BLL.Order();//Order信息
        Maticsoft.BLL.Team teams = new BLL.Team();//Team信息
        Maticsoft.BLL.UserInfo users = new BLL.UserInfo();
        Team team = new Team();//Team信息
        Order order = new Order();//Order信息
        // PageChanged resets pagenum to 0, so the pager's new index is read here.
        if (pagenum == 0)//如果是分页的话
        {
            pagenum = AspNetPager1.CurrentPageIndex;
        }
        string strTable = "";
        Pagers pagers = null;
        // true joins [orderdetail] and false joins [user]. The choice is saved in Session
        // "strTable" for requests where "Type" is absent. Only when neither key exists does the
        // plain [order] table get queried.
        if (Session["Type"] != null)//按照情况去查询数据
        {
            if (Convert.ToBoolean(Session["Type"].ToString()))
            {
                strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                pagers = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            else
            {
                strTable = "[order] left join [user] on [order].user_id=[user].id";
                pagers = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            Session.Add("strTable", strTable);
        }
        else
        {
            if (Session["strTable"] != null)
            {
                pagers = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
            }
            else
            {
               pagers = DbHelperSQL.SelectByPager("*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, "[order]", "", "");
            }
        }
        // The total drives how many page links the pager shows.
        AspNetPager1.RecordCount = pagers.TotalRecords;
        pages= pagenum;
        if (pagers.MyData.Rows.Count > 0)
        {
            // j counts finished rows, so the striping follows rendered rows; the first row gets
            // class 'alt'.
            int j = 0;
            for (int i = 0; i < pagers.MyData.Rows.Count; i++)
            {
                DataRow dr = pagers.MyData.Rows[i];

                if (j % 2 != 0)
                {
                    strcontent.Append("<tr>");
                }
                else
                {
                    strcontent.Append("<tr class='alt'>");
                }
                strcontent.Append("<td>" + dr["Id"] + "</td>");
                // Each listed order is reloaded by id, followed by separate team, user and
                // category lookups, so every row costs several queries.
                order = orders.GetModel(Convert.ToInt32(dr["Id"].ToString()));
                if (order != null)
                {
                    // A resolvable Team_id gives a single project link. Otherwise the order's
                    // detail lines are listed and numbered from 1. A line whose team is missing
                    // gets a link with no title.
                    team = teams.GetModel(order.Team_id);
                    if (team != null)
                    {
                        strcontent.Append("<td>" + team.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(order.Result) + "</font></a>)</td>");
                    }
                    else
                    {
                        detaillist = detailbll.Searchorderdetail(int.Parse(dr["Id"].ToString()));
                        strcontent.Append("<td>&nbsp;");
                        int itemNumber = 0;
                        foreach (orderdetail item in detaillist)
                        {
                            itemNumber++;
                            strcontent.Append("(<a class='deal-title' href='../team.aspx?id=" + item.Teamid + "' target='_blank'>"+itemNumber+":" +(teambll.GetModel(item.Teamid)!= null? teambll.GetModel(item.Teamid).Title
                                  + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(item.Result) + "</font><font style='color:red'>(" + item.Num + "件)</font>" : "")
                                + "</a>)<br>");
                        }
                        strcontent.Append("</td>");
 
                    }
                    if (users.GetModelList("Id=" + order.User_id + "").Count > 0)
                    {
                        foreach (UserInfo user in users.GetModelList("Id=" + order.User_id + ""))
                        {
                            // Email and username are HTML-encoded for display, and the mobile
                            // number is URL-encoded for the SMS link.
                            strcontent.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + order.User_id + "' class='ajaxlink'>" + Server.HtmlEncode(user.Email) + "<br/>" + Server.HtmlEncode(user.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + Server.UrlEncode(user.Mobile) + "' class='ajaxlink'>短信</a></td>");
                        }
                    }
                    else
                    {
                        strcontent.Append("<td>&nbsp;</td>");
                    }
                    strcontent.Append("<td>" + order.Quantity + "</td>");
                    strcontent.Append("<td><span class='money'>¥</span>" + order.Origin + "</td>");
                    // Known service codes map to fixed labels after lowercasing. Any other value,
                    // such as "cash", falls through to the default label.
                    switch (order.Service.ToLower())
                    {
                        case "yeepay":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                            break;
                        case "alipay":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                            break;
                        case "tenpay":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                            break;
                        case "chinabank":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>网银</td>");
                            break;
                        case "chinamobilepay":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>中国移动</td>");
                            break;
                        case "credit":
                            strcontent.Append("<td><span class='money'>&nbsp;</span>余额</td>");
                            break;
                        default:
                            strcontent.Append("<td><span class='money'>&nbsp;</span>线下</td>");
                            break;
                    }
                    strcontent.Append("<td><span class='money'>¥</span>" + order.Credit + "</td>");
                    strcontent.Append("<td><span class='money'>¥</span>" + order.Money + "</td>");
                    // Express 'N' shows the coupon label. Otherwise the express company name is
                    // shown when Express_id is non-zero and the category exists, and an empty cell
                    // is shown in every other case.
                    if (order.Express.ToUpper() == "N")
                    {
                        strcontent.Append("<td>优惠券</td>");
                    }
                    else
                    {
                        if (order.Express_id != 0)
                        {
                            if (order.Express_id != 0)
                            {
                                Maticsoft.BLL.Category categoryBll = new BLL.Category();
                                Maticsoft.Model.Category expressCompany = categoryBll.GetModel(order.Express_id);
                                if (expressCompany != null)
                                {

                                    strcontent.Append("<td>" + expressCompany.Name +"<br>");
                                    strcontent.Append("</td>");
                                }
                                else
                                {
                                    strcontent.Append("<td></td>");
                                }
                            }
                            else
                            {
                                strcontent.Append("<td>快递</td>");
                            }

                        }
                        else
                        {
                            strcontent.Append("<td></td>");
                        }
                    }
                    // The detail link carries pagenum so the view can refer back to the page
                    // shown.
                    strcontent.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + order.Id + "&pagenum="+pagenum+"' class='ajaxlink'>详情</a></td>");
                    strcontent.Append("</tr>");
                    j++;
                }
            }
        }
        // Both Literals are set even when nothing matched, so an empty result shows just the
        // header row.
        Literal1.Text = strHead.ToString();//编号
        Literal2.Text = strcontent.ToString();//列表 
        #endregion
    }
    /// <summary>
    /// 创建时间
    /// </summary>
    /// <returns></returns>
    public string getTime()
    {
        // A blank option comes first, followed by the hours 0 through 23, each used as both value
        // and text.
        StringBuilder strtime = new StringBuilder();
        strtime.Append("<option value=''></option>");
        for (int i = 0; i < 24; i++)
        {
            strtime.Append("<option value='" + i + "'>" + i + "</option>");
        }
        return strtime.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        pagenum = 0;
        // A request value replaces the saved join kind. Convert.ToBoolean in getFukuan accepts
        // only "True" or "False", in any case.
        if (Request["Type"] != null)
        {
            Session["Type"] = Request["Type"];
        }
        getFukuan();
    }
    #endregion
}
