/*
 * Lists orders for management, and also carries out two single-order actions that arrive by query
 * string. A request with id marks that order as paid in cash. A request with delete and a valid
 * token removes that order. Either action stores a success or error message and redirects back.
 * Any other GET builds a filtered, paged order list: the search control supplies the WHERE text,
 * the key parameter adds a state or express filter, and a page of 30 rows is bound to the
 * repeater. For each row, datacontainer_ItemDataBound chooses the action links by order state and
 * binds a nested list of the order's team lines.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utils;
using Maticsoft.Web;


namespace DallaVan.Web.WebPage
{
    public class Dingdan_DangqiDingdan : Maticsoft.Web.OrderBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected DallaVan.Web.WebPage.UserControls.ordermenu ordermenu1;
        protected DallaVan.Web.WebPage.UserControls.dingdansearch dingdansearch1;
        protected Repeater datacontainer;
        protected UserControls_FooterControl FooterControl1;
        /// <summary>
        /// Pager markup rendered by the page template; it stays empty when the request ends in a
        /// redirect.
        /// </summary>
        protected string pagerhtml = string.Empty;
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Both parameters default when absent or not numeric: id to 0, which means no cash
            // action, and key to 1, which means no extra list filter.
            int id = Utils.Helper.GetInt(Request["id"], 0);
            int key = Utils.Helper.GetInt(Request["key"], 1);
            string result;
            string url;
            //修改为已经支付
            if (id > 0) {
                // Manager_Cash is passed the order id and the acting user's id; an empty return
                // string means success, and any other text is shown as the error.
                result = Utils.ActionHelper.Manager_Cash(id, AsUser.Id);
                if (result == string.Empty) {
                    this.SetSuccess("订单ID" + id + "更改为已付款成功");
                }
                else
                    this.SetError(result);
                // The redirect goes to the referring page when there is one, so the user returns
                // to the list they acted from; otherwise it goes to the current URL.
                url = Request.Url.AbsoluteUri;
                if (Request.UrlReferrer != null)
                    url = Request.UrlReferrer.AbsoluteUri;
                Response.Redirect(url);
                Response.End();
            }//删除订单
            else {
                // Checked only when id was absent or not positive, so a request carrying both id
                // and delete only takes the cash action.
                id = Utils.Helper.GetInt(Request["delete"], 0);
                // Delete also needs IsToken; the delete links built in datacontainer_ItemDataBound
                // append the page Token for this check. A delete value without a valid token falls
                // through to the list view.
                if (id > 0 && IsToken) {
                    result = Utils.ActionHelper.Manager_DeleteOrder(id, AsUser.Id);
                    if (result == string.Empty) {
                        this.SetSuccess("订单ID" + id + "删除成功");
                    }
                    else
                        this.SetError(result);
                    url = Request.Url.AbsoluteUri;
                    if (Request.UrlReferrer != null)
                        url = Request.UrlReferrer.AbsoluteUri;
                    Response.Redirect(url);
                    Response.End();
                }
                else {
                    //列表
                    this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
                    int pageIndex = 1;
                    // The search control supplies the base WHERE text, and the key filters below
                    // are appended with " and ...".
                    string where = dingdansearch1.GetWhereString();
                    string orderby = "order_create_time desc";
                    // Key values 1, 6, 7 and any other unlisted value keep the search filter and
                    // sort newest-created first. For example, key=2 appends state='pay' and sorts
                    // by pay_time desc.
                    switch (key) {
                        case 2:
                            where += " and state='pay'";
                            orderby = "pay_time desc";
                            break;
                        case 3:
                            where += " and state='unpay'";
                            orderby = "order_create_time desc";
                            break;
                        case 4:
                            where += " and state='cancel'";
                            orderby = "order_create_time desc";
                            break;
                        case 5:
                            where += " and state='refund'";
                            orderby = "pay_time desc";
                            break;
                        // Key 8 selects express orders that have both a carrier id above 0 and a
                        // tracking number.
                        case 8:
                            where += " and (Express='Y' and Express_id>0 and len(Express_no)>0)";
                            orderby = "pay_time desc";
                            break;
                        // Key 9 selects express orders missing either the carrier id or the
                        // tracking number, the complement of key 8 within Express='Y'.
                        case 9:
                            where += " and Express='Y' and (Express_id=0 or len(Express_no)=0)";
                            orderby = "pay_time desc";
                            break;
                    }
                    // A POST, such as submitting the search form, is redirected to the search
                    // control's URL with page 1 filled into its {0} slot, so filtering always runs
                    // as a GET.
                    if (Request.HttpMethod == "GET")
                        pageIndex = Utils.Helper.GetInt(Request.QueryString["page"], 1);
                    else {
                        Response.Redirect(string.Format(dingdansearch1.GetUrl(), 1));
                        Response.End();
                        return;
                    }
                    // The inner query joins orders to their users and then left-joins Category on
                    // express_id, so orders with no carrier row are kept with a null
                    // Category_name; the aliased columns are the ones the filters and sort
                    // expressions above refer to.
                    Maticsoft.DBUtility.Pagers table = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*",
                            where, orderby, pageIndex , 30,
                            "(select t.*,Category.name as Category_name from (select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,express_xx from [Order] inner join [User] on([Order].User_id=[User].Id))t  left join [Category] on(Category.id=express_id))t", string.Empty,string.Empty);
                    datacontainer.DataSource = table.MyData;
                    datacontainer.DataBind();
                    string pagerurl = dingdansearch1.GetUrl();
                    // The page size of 30 here must match the 30 passed to SelectByPager, or the
                    // page links would not line up with the rows shown.
                    pagerhtml = Utils.WebSiteHelper.GetPagerHtml(30, table.TotalRecords, pageIndex,pagerurl );
                    // Highlights the menu entry for the active filter key.
                    ordermenu1.Menu = key;
                    HeaderControl1.Select = BasePage.order;
                }
            }
        }
        /// <summary>
        /// Only data rows are handled, because header, footer and separator items have no DataItem.
        /// </summary>
        protected void datacontainer_ItemDataBound(object sender, RepeaterItemEventArgs e) {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) {
                DataRowView data = (DataRowView)e.Item.DataItem;
                if (data != null) {
                    Literal link = (Literal)e.Item.FindControl("link");
                    // Paid orders only get a details link.
                    if (data["state"].ToString() == "pay" || data["state"].ToString()=="pay") {
                        link.Text = "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + data["order_id"] + "'>详情</a>";
                    }
                    else if (data["state"].ToString() == "cancel") {
                        // Cancelled orders can be deleted; the ask attribute carries the
                        // confirmation text, and the token is what OnLoad checks before deleting.
                        link.Text = "<a href='Dingdan_DangqiDingdan.aspx?delete=" + data["order_id"] + "&token=" + Token + "' ask='确定删除本单吗？'>删除</a>｜<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + data["order_id"] + "'>详情</a>";
                    }
                    else if (data["state"].ToString() == "unpay") {
                        // Unpaid orders get three links: mark as paid in cash (the id branch of
                        // OnLoad), delete, and details. States not matched here leave the Literal
                        // as the markup defines it.
                        link.Text = "<a href='Dingdan_DangqiDingdan.aspx?id=" + data["order_id"] + "' ask='确定本单为现金付款?'>现金</a>｜" + "<a href='Dingdan_DangqiDingdan.aspx?delete=" + data["order_id"] + "&token=" + Token + "' ask='确定删除本单吗？'>删除</a>｜" + "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + data["order_id"] + "'>详情</a>";
                    }
                    else if(data["state"].ToString() == "refund") {//退款
                        link.Text ="<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + data["order_id"] + "'>详情</a>";
                    }
                    Repeater teamcontainer = (Repeater)e.Item.FindControl("teamcontainer");
                    // The left join with ISNULL falls back to the order's own team_id, quantity
                    // and result when the order has no orderdetail rows. Such an order then yields
                    // one line; an order with details yields one line per detail row, each joined
                    // to Team for the product.
                    teamcontainer.DataSource = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*",string.Empty, "teamid asc",
                        "(select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=" + data["order_id"] + ")t left join [Team] on(t.teamid=Team.Id))t");
                    teamcontainer.DataBind();
                }
            }
        }
    }
}
