/*
 * Lists paid orders that still await shipment, and also serves as a target for two order actions.
 * OnLoad branches on the query string. A positive "id" runs the mark-as-paid action. A positive
 * "delete" with a valid token deletes the order. Both actions then redirect back to the referring
 * page. Otherwise it renders one 30-row page of orders, with the nested line items bound per row
 * in datacontainer_ItemDataBound. GetExpressHtml formats an express-company select for a given
 * order id from markup built once per page instance in ExpressHtml.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DallaVan.Web.WebPage.UserControls;
using Maticsoft.DBUtility;//Please add references
using Utils;
using Maticsoft.Web; //引用Maticsoft.Web的命名空间
using Maticsoft.Model;
namespace DallaVan.Web.WebPage
{
    public partial class DingDan_WeiFaHuo : OrderBBasePage // 继承Maticsoft.Web的OrderBBasePage类
    {

        /// <summary>
        /// Stays true unless the express-company lookup in OnLoad returns no rows.
        /// </summary>
        protected bool result = true;
        #region 页面功能
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = BasePage.order;//标识访问菜单
            // Missing or non-numeric ids fall back to 0, so the action branch runs only for a
            // positive "id".
            int orderId = Helper.GetInt(Request["id"], 0);
            int type = Helper.GetInt(Request["key"], 1);
            if (orderId > 0)
            {
                // An empty return counts as success; any other text is shown through SetError
                // before the redirect.
                string err = ActionHelper.Manager_Cash(orderId, AsUser.Id);//执行
                if (err == string.Empty)
                {
                    SetSuccess("订单ID" + orderId + "更改为已付款成功");
                }
                else
                    SetError(err);
                //重定向页面
                string url = Request.Url.AbsoluteUri;
                // Returns the admin to the list they came from, keeping its filters and page;
                // without a Referer header the current URL is used.
                if (Request.UrlReferrer != null)
                    url = Request.UrlReferrer.AbsoluteUri;
                Response.Redirect(url);
                // Ends the request so the list-rendering code below never runs after an action.
                Response.End();
            }
            else
            {
                //删除订单
                orderId = Helper.GetInt(Request["delete"], 0);
                // Deletion needs both a positive "delete" id and IsToken from the base page.
                // Without the token, the request falls through to plain list rendering.
                if (orderId > 0 && IsToken)
                {
                    string err = ActionHelper.Manager_DeleteOrder(orderId, AsUser.Id);//执行
                    if (err == string.Empty)
                    {
                        SetSuccess("订单ID" + orderId + "删除成功");
                    }
                    else
                        SetError(err);
                    //重定向页面
                    string url = Request.Url.AbsoluteUri;
                    if (Request.UrlReferrer != null)
                        url = Request.UrlReferrer.AbsoluteUri;
                    Response.Redirect(url);
                    Response.End();
                }
                else
                {
                    //绑定日历控件
                    this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));

                    int page = 1;//当前页数

                    // The search control supplies the base WHERE clause. The fixed part narrows it
                    // to delivery orders (Express='Y') that have no express company assigned yet
                    // (Express_id=0) and are in state 'pay'.
                    string sqlstrWhere = dingdansearch1.GetWhereString();
                    //查询条件
                    string orderby = "pay_time asc";
                    //按照orderid分组
                    sqlstrWhere = sqlstrWhere + " and Express='Y' and Express_id=0 and state='pay' ";

                    //加载页面数量
                    if (Request.HttpMethod == "GET")
                        page = Helper.GetInt(Request.QueryString["page"], 1);
                    else
                    {
                        // A POST from the search form is turned into a GET of the search URL at
                        // page 1, so filters live in the query string and paging keeps them.
                        // GetUrl returns a format string whose {0} receives the page number.
                        Response.Redirect(string.Format(dingdansearch1.GetUrl(), 1));
                        Response.End();
                        return;
                    }
                    // Pages 30 rows over a derived table joining Order to User. Clashing columns
                    // are aliased (order_id, order_money, order_mobile and others), so the filter
                    // and the row template can name them unambiguously. Sorting by pay_time
                    // ascending puts the longest-waiting orders first.
                    Pagers pagers = DbHelperSQL.SelectByPager("*", sqlstrWhere, orderby, page, 30, "(select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,[order].Address as order_address from [Order] inner join [User] on([Order].User_id=[User].Id))t", string.Empty, string.Empty);
                    datacontainer.DataSource = pagers.MyData;
                    datacontainer.DataBind();//遍历datacontrol
                    string url = dingdansearch1.GetUrl();//获取查询条件
                    //当前页面
                    ordermenu1.Menu = 6;


                    DataTable datatable = new DataTable();
                    using (DallaVanDataBase baseDataBase = new DallaVanDataBase(false))
                    {
                        // This is the same query that ExpressHtml runs. Here only the row count
                        // matters.
                        datatable = baseDataBase.SqlExecDatatable(@"select id,Name from Category where zone='express' order by Sort_order desc");
                    }
                    // With no express companies configured, result turns false and the admin is
                    // asked to create them first.
                    if (datatable.Rows.Count == 0)
                    {
                        result = false;
                        SetError("请先设置快递公司！");
                    }
                }
            }
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// Holds the built select markup for this page instance; the empty string means it has not
        /// been built yet.
        /// </summary>
        private string expresshtml = string.Empty;
        protected string ExpressHtml
        {
            get
            {
                // Once built, the string always contains at least the select tags, so the category
                // query runs at most once per request regardless of how many rows call
                // GetExpressHtml.
                if (expresshtml == string.Empty)
                {
                    // The {0} placeholder is left in the id so that each order gets its own
                    // element, for example order 57 gives order_express_id_57.
                    expresshtml += @"<select id='order_express_id_{0}'>";//类别创建
                    DataTable datatable = new DataTable();
                    using (DallaVanDataBase baseDataBase = new DallaVanDataBase(false))
                    {
                        datatable = baseDataBase.SqlExecDatatable(@"select id,Name from Category where zone='express' order by Sort_order desc");
                    }
                    //下拉框赋值
                    for (int i = 0; i < datatable.Rows.Count; i++)
                    {
                        DataRow dr = datatable.Rows[i];
                        expresshtml = expresshtml + "<option value='" + dr["id"] + "'>" + dr["name"] + "</option>";
                    }
                    expresshtml += "</select>";
                }
                return expresshtml;
            }
        }
        /// <summary>
        /// 获取发货方式下拉列表
        /// </summary>
        /// <param name="orderid"></param>
        /// <returns></returns>
        protected string GetExpressHtml(object orderid)
        {
            // Formats a copy, so the cached markup keeps its placeholder for the next order.
            return string.Format(ExpressHtml, orderid);
        }
        protected void datacontainer_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data row and are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                DataRowView dr = (DataRowView)e.Item.DataItem;
                if (dr != null)
                {
                    Repeater teamcontainer = (Repeater)e.Item.FindControl("teamcontainer");
                    // Left-joins the order to its orderdetail rows. Each ISNULL prefers the detail
                    // value and otherwise falls back to the order's own team_id, quantity and
                    // result. An order with no detail rows therefore still yields one line (teamid
                    // = team_id, num = Quantity). Team supplies the product column.
                    teamcontainer.DataSource = DbHelperSQL.SelectByFilter("*", string.Empty, "teamid asc", "(select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=" + dr["order_id"] + ")t left join [Team] on(t.teamid=Team.Id))t");
                    teamcontainer.DataBind();
                }
            }
        }
        #endregion

    }
}
