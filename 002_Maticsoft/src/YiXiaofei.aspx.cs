/*
 * Admin list of coupons marked consumed (Consume='Y'), paged with AspNetPager and optionally
 * filtered by a team id or coupon id typed into two text boxes. On each POST, OnLoad appends these
 * filters to the sql field. getYixiaofei then runs a paged query on the Coupon table and, for each
 * row, looks up the team and user to show the team title and the user's email and username.
 * AspNetPager1_PageChanged repeats the render once the pager has moved to the new page.
 */
using Maticsoft.DBUtility;
using Maticsoft.Web.PageIndex;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class WebPage_Youhui_YiXiaofei : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.Youhui Youhui1;
    protected TextBox txtteamid;
    protected TextBox txtcouponid;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    /// <summary>
    /// Base filter. Each request starts from it on a fresh page instance, so filters apply only to
    /// a POST that carries them; pager postbacks count, because the boxes are posted with them.
    /// </summary>
    private string sql = " 1=1 and Consume='Y'  ";
    private Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
    private Maticsoft.Model.UserInfo userInfoModel = new Maticsoft.Model.UserInfo();
    private Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
    private Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();
    private Maticsoft.BLL.Coupon coup = new Maticsoft.BLL.Coupon();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "youhuiquan";
        if (Request.HttpMethod == "POST")
        {

            // The two filters combine with AND. With both boxes empty the filter is reset to the
            // base clause.
            if ((txtteamid.Text != "") || (txtcouponid.Text != ""))
            {
                if (txtteamid.Text != "")
                {
                    int teamId;
                    // A non-numeric team id adds 1=0, giving an empty list instead of an error;
                    // "12" adds Team_id=12.
                    if (int.TryParse(txtteamid.Text.Trim(), out teamId))
                        sql = sql + " and Team_id=" + teamId + " ";
                    else
                        sql = sql + " and 1=0 ";
                }
                if (txtcouponid.Text != "")
                {
                    // The coupon id is compared as a quoted string, with single quotes doubled.
                    sql = sql + " and Id='" + txtcouponid.Text.Replace("'", "''") + "' ";
                }
            }
            else
            {
                sql = " 1=1 and Consume='Y' ";
            }
        }
        // Runs on GET and POST alike. On a pager postback OnLoad renders the old page first, and
        // the PageChanged handler then renders the new one.
        getYixiaofei();

    }
   
    private void getYixiaofei()
    {
        StringBuilder strHead = new StringBuilder();
        strHead.Append("<tr >");
        strHead.Append("<th width='100'>编号</th>");
        strHead.Append("<th width='500'>项目</th>");
        strHead.Append("<th width='180'>用户</th>");
        strHead.Append("<th width='80' nowrap>消费时间</th>");
        strHead.Append("</tr>");

        StringBuilder rows = new StringBuilder();
        int count = 0;
        // count returns the total number of matching coupons. The query uses the pageSize field
        // directly, so setting the pager's size afterwards only shapes the pager itself.
        DataTable dt = DbHelperSQL.GetDataTableByPager(pageSize, AspNetPager1.CurrentPageIndex, "Id desc", sql, "Coupon", ref count);
        AspNetPager1.PageSize = pageSize;
        AspNetPager1.RecordCount = count;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Striping keys on the row index, so row 0 gets class='alt'.
                    if (i % 2 != 0)
                    {
                        rows.Append("<tr>");
                    }
                    else
                    {
                        rows.Append("<tr class='alt'>");
                    }
                    rows.Append("<td>" + dr["Id"] + "</td>");
                    // Both models are cleared for every row, so a row with an empty Team_id or
                    // User_id cannot show the previous row's team or user.
                    userInfoModel = null;
                    teamModel = null;

                    if (dr["Team_id"] != null && dr["Team_id"].ToString() != "")
                    {
                        teamModel = teamBll.GetModel(Convert.ToInt32(dr["Team_id"].ToString()));
                    }
                    // The team title is HTML-encoded; when no team is found, the cell shows only
                    // empty parentheses.
                    if (teamModel != null)
                    {
                        rows.Append("<td>" + teamModel.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + teamModel.Id + "' target='_blank'>" + Server.HtmlEncode(teamModel.Title) + "</a>)</td>");
                    }
                    else
                    {
                        rows.Append("<td>&nbsp;(&nbsp;)</td>");
                    }
                    if (dr["User_id"] != null && dr["User_id"].ToString() != "")
                    {
                        userInfoModel = userBll.GetModel(Convert.ToInt32(dr["User_id"].ToString()));
                    }
                    // Email and username are HTML-encoded; a missing user shows a placeholder
                    // instead.
                    if (userInfoModel != null)
                    {
                        rows.Append("<td nowrap>" + Server.HtmlEncode(userInfoModel.Email) + "<br/>" + Server.HtmlEncode(userInfoModel.Username) + "</td>");
                    }
                    else
                    {
                        rows.Append("<td nowrap>(暂无用户)</td>");
                    }
                    rows.Append("<td nowrap>" + dr["Consume_time"] + "</td>");
                    rows.Append("</tr>");


                }
            }
        Literal1.Text = strHead.ToString();
            Literal2.Text = rows.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getYixiaofei();
    }
    
}
