/*
 * Lists the coupons of the partner identified by the partnerid cookie, ten per page, with optional
 * filters for title, coupon ID and consumed state. initPage builds a WHERE clause and pages
 * through a join of Coupon with Team and User via DbHelperSQL.SelectByPager. It renders each row
 * as table HTML into ltCouponn and gives the pager the total record count. initPage runs on first
 * load, when the filter button posts its caption, and on each page change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Maticsoft.Web.biz
{
    public class coupon : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Maticsoft.Web.UserControls.bizhead bizhead1;
        protected System.Web.UI.WebControls.TextBox txttitle;
        protected System.Web.UI.WebControls.TextBox txtcoupon;
        protected System.Web.UI.WebControls.DropDownList ddlstate;
        protected System.Web.UI.WebControls.Literal ltCouponn;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// The coupon name comes from the site settings and is set only on first load.
        /// </summary>
        public string strCouponname = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack)
            {
                if (ASSystem != null)
                {
                    strCouponname = ASSystem.Couponname;
                }
                initPage();
            }
            // The button is detected by its posted caption "筛选" (filter). On such a postback the
            // first-load branch is skipped, so this is the call that renders the list.
            if (Request["btnselect"] == "筛选")
            {
                initPage();
            }
        }


        private void initPage()
        {
            // A missing, empty or non-integer partnerid sends the user to login.aspx.
            // Response.Redirect ends the request, so the code below never runs with a bad value.
            if (GetCookie("partnerid") == null || GetCookie("partnerid") == "")
            {
                Response.Redirect("login.aspx");
            }
            string partnerid = GetCookie("partnerid").ToString();
            int partnerNumber;
            if (!int.TryParse(partnerid, out partnerNumber))
            {
                Response.Redirect("login.aspx");
            }
            // The partner filter uses the parsed integer, so only a number enters the clause. The
            // text filters below double any single quote, so O'Neil becomes O''Neil.
            string strWhere = " Partner_id=" + partnerNumber;

            if (txttitle.Text != null && txttitle.Text != "")
            {
                strWhere = strWhere + " and Title like '%" + txttitle.Text.Replace("'", "''") + "%'";
            }
            if (txtcoupon.Text != null && txtcoupon.Text != "")
            {
                strWhere = strWhere + " and ID='" + txtcoupon.Text.Replace("'", "''") + "'";
            }
            // A selected value of "0" means no state filter.
            if (ddlstate.SelectedValue != "0")
            {
                strWhere = strWhere + " and  Consume='" + ddlstate.SelectedValue.Replace("'", "''") + "'";
            }

            StringBuilder strHTML = new StringBuilder();

            // The arguments are: all columns; the built filter; newest Create_time first; the
            // pager's current page; ten rows per page; and a derived table t that adds username,
            // email, team title and city_id to each coupon.
            Maticsoft.DBUtility.Pagers pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", strWhere, "Create_time desc", pager.CurrentPageIndex, 10, "(SELECT   [User].Username, [User].Email, Team.Title,team.city_id, Coupon.* FROM         Coupon LEFT OUTER JOIN Team ON Coupon.Team_id = Team.Id LEFT OUTER JOIN [User] ON Coupon.User_id = [User].Id)t", string.Empty, string.Empty);

            strHTML.Append("<tr><th width=\"100\" nowrap>编号</th><th width=\"450\">项目名称</th><th width=\"160\">购买者</th><th width=\"60\" nowrap>密码</th><th width=\"100\" nowrap>开始时间</th><th width=\"100\" nowrap>有效日期</th><th width=\"160\">状态</th></tr>");

            DataTable couponTable = pagers.MyData;

            if (couponTable.Rows.Count > 0)
            {

                for (int i = 0; i < couponTable.Rows.Count; i++)
                {

                    DataRow dr = couponTable.Rows[i];


                    // Even indexes get class alt, so rows 0, 2, 4 are shaded and the first row is
                    // alt.
                    if ((i % 2) != 0)
                    {
                        strHTML.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                    }
                    else
                    {
                        strHTML.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");
                    }

                    strHTML.Append("<td>" + dr["id"].ToString() + "</td>");

                    // The team and user are loaded per row by their ids. A null or non-numeric id
                    // column makes int.Parse throw.
                    Maticsoft.BLL.Category bllc = new Maticsoft.BLL.Category();
                    Maticsoft.Model.Category modc = bllc.GetModel(int.Parse(dr["City_id"].ToString()));

                    Maticsoft.BLL.Team bllt = new Maticsoft.BLL.Team();
                    Maticsoft.Model.Team modt = bllt.GetModel(int.Parse(dr["Team_id"].ToString()));


                    strHTML.Append("<td>" + dr["Team_id"].ToString() + "&nbsp;(<a class=\"deal-title\" href=\"/team.aspx?id=" + dr["Team_id"].ToString() + "\" target=\"_blank\">" + modt.Title + "</a>)</td>");

                    Maticsoft.BLL.UserInfo buser = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo muser = buser.GetModel(int.Parse(dr["User_id"].ToString()));

                    // A coupon whose user no longer exists gets an empty buyer cell. Email and
                    // username are HTML-encoded.
                    if (muser != null)
                    {
                        strHTML.Append("<td nowrap>" + Server.HtmlEncode(muser.Email) + "<br/>" + Server.HtmlEncode(muser.Username) + "</td>");
                    }
                    else
                    {
                        strHTML.Append("<td nowrap></td>");
                    }

                    // The coupon secret is shown only when the settings value partnerdown is 1;
                    // otherwise it is masked with asterisks.
                    if (ASSystem != null)
                    {
                        if (ASSystem.partnerdown == 1)
                        {
                            strHTML.Append("<td>" + dr["Secret"].ToString() + "</td>");
                        }
                        else
                        {
                            strHTML.Append("<td>*******</td>");
                        }
                    }

                    // start_time is formatted only when it holds a DateTime, so a database null
                    // gives an empty cell.
                    strHTML.Append("<td nowrap>" + (dr["start_time"] is DateTime ? DateTime.Parse(dr["start_time"].ToString()).ToString("yyyy-MM-dd") : string.Empty) + "</td>");
                    strHTML.Append("<td nowrap>" + DateTime.Parse(dr["Expire_time"].ToString()).ToString("yyyy-MM-dd") + "</td>");

                    // Consume "Y" shows as consumed. Otherwise, an expire_time earlier than now
                    // shows as expired, and a later or empty one shows as valid.
                    if (dr["Consume"].ToString() == "Y")
                    {
                        strHTML.Append("<td nowrap>已消费<br/>");
                    }
                    else
                    {
                        if (dr["expire_time"] != null && dr["expire_time"].ToString() != "")
                        {
                            if (DateTime.Parse(dr["expire_time"].ToString()) < DateTime.Now)
                            {
                                strHTML.Append("<td nowrap>已过期</td>");
                            }
                            else
                            {
                                strHTML.Append("<td nowrap>有效</td>");
                            }

                        }
                        else
                        {
                            strHTML.Append("<td nowrap>有效</td>");
                        }
                    }



                    strHTML.Append("</tr>");
                }
            }
            else
            {
                // The message means "no data yet".
                strHTML.Append("<tr><td colspan=\"6\">暂无数据！</td></tr>");
            }


            ltCouponn.Text = strHTML.ToString();

            // Setting RecordCount after the query lets the pager work out the page count from the
            // total, for example 25 records at 10 per page gives 3 pages.
            pager.RecordCount = pagers.TotalRecords;

        }

        /// <summary>
        /// The pager has already updated CurrentPageIndex, so re-running initPage renders the page
        /// that was selected.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }

    }
}
