/*
 * Lists unconsumed coupons (Consume = 'N') one pager page at a time. Each request starts from the
 * base filter, and a POST with a deal id or coupon id narrows it. The list is then rebuilt into
 * two literals: a fixed header row and the data rows. For every coupon, the deal and user are
 * looked up to show the title link, email and username, along with the expiry time, the Sms value
 * and an ajax link using action=sms.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Maticsoft.Common;
using Maticsoft.BLL;


using Maticsoft.Web.PageIndex;

/// <summary>
/// 输入优惠劵编号功能                                                                                                                                           
/// </summary>

public class WebPage_Youhui_Weixiaofei : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.Youhui Youhui1;
    protected System.Web.UI.WebControls.TextBox txtteamid;
    protected System.Web.UI.WebControls.TextBox txtcouponid;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Converted from PageIndex.pageIndex when the page instance is created.
    /// </summary>
    int pageIndex = Convert.ToInt32(PageIndex.pageIndex);
    private Maticsoft.BLL.Coupon coup = new Maticsoft.BLL.Coupon();
    Maticsoft.BLL.UserInfo userInfoBll = new Maticsoft.BLL.UserInfo();
    Maticsoft.Model.UserInfo userInfoModel = new Maticsoft.Model.UserInfo();
    /// <summary>
    /// The base filter. Each request gets a new page instance, so added conditions never carry over
    /// from one post to the next.
    /// </summary>
    string sql= "1=1 and Consume='N'";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "youhuiquan";
        // Only a POST applies the search boxes, and either box may be filled on its own.
        if (Request.HttpMethod == "POST")
        {
            if (txtteamid.Text != "" || txtcouponid.Text != "")
            { 
                if (txtteamid.Text != "")
                {
                    int teamId;
                    // A deal id that does not parse, such as abc, is ignored rather than reported,
                    // leaving only the base filter plus any coupon id.
                    if (int.TryParse(txtteamid.Text, out teamId))
                    {
                        sql += " and Team_id="+ teamId + " ";
                    }
                }
                if (txtcouponid.Text != "")
                {
                    // The coupon id is quoted as text with single quotes doubled. With deal 12 and
                    // coupon AB, the filter becomes 1=1 and Consume='N' and Team_id=12 and
                    // Id='AB'.
                    sql += " and Id='" + txtcouponid.Text.Replace("'", "''") + "' ";
                }
            }
            else
            {
                // With both boxes empty, the filter is reset to the base condition.
                sql = " 1=1 and Consume='N' "; 
            }
        }
        // A pager postback is also a POST, so the filter is rebuilt from the boxes' current text
        // before each listing.
        weiXiaofei();
    }
    private void weiXiaofei()
    {
        StringBuilder header = new StringBuilder();
        header.Append("<tr >");
        header.Append("<th width='100'>编号</th>");
        header.Append("<th width='420'>项目</th>");
        header.Append("<th width='180'>用户</th>");
        header.Append("<th width='80' nowrap>截至日期</th>");
        header.Append("<th width='40' nowrap>短信</th>");
        header.Append("<th width='40' nowrap>操作</th>");
        header.Append("</tr>");

        Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
        Maticsoft.Model.Team team = new Maticsoft.Model.Team();
         StringBuilder rows = new StringBuilder();



         int totalCount = 0;
         // Fetches the pager's current page ordered by id descending. totalCount receives the
         // number of matching coupons.
         DataTable dtpage = DbHelperSQL.GetDataTableByPager(AspNetPager1.PageSize,AspNetPager1.CurrentPageIndex, "id desc", sql, "coupon", ref totalCount);
         if (dtpage.Rows.Count > 0)
         {
             // RecordCount is updated only when this page has rows; otherwise the pager keeps its
             // earlier value.
             AspNetPager1.RecordCount = totalCount; 
             for (int j = 0; j < dtpage.Rows.Count; j++)
            {
                #region test
                // Indexes 0, 2 and 4 get the alt class, while odd indexes get a plain row.
                if (j % 2 != 0)
                {
                    rows.Append("<tr>");
                }
                else
                {
                    rows.Append("<tr class='alt'>");
                }
                rows.Append("<td>" + dtpage.Rows[j]["Id"] + "</td>");

                // Reset for every row, so a coupon with an empty Team_id never reuses the previous
                // coupon's deal.
                team = null;
                if (dtpage.Rows[j]["Team_id"] != null && dtpage.Rows[j]["Team_id"].ToString() != "")
                {
                    team = teamBll.GetModel(Convert.ToInt32(dtpage.Rows[j]["Team_id"].ToString()));
                }
                if (team != null)
                {
                    rows.Append("<td>" + team.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a>)</td>");
                }
                else
                {
                    // Without a deal, the cell still holds the link markup, but with an empty
                    // title.
                    rows.Append("<td>&nbsp;(<a class='deal-title' href='/team.aspx?id=ZTNA==' target='_blank'>&nbsp;</a>)</td>");
                }

                rows.Append("<td nowrap>");


                if (dtpage.Rows[j]["User_id"] != null && dtpage.Rows[j]["User_id"].ToString() != "")
                {
                    // userInfoModel is a shared field that is overwritten for each row. A user id
                    // that finds no user leaves the cell empty.
                    userInfoModel = userInfoBll.GetModel(Convert.ToInt32(dtpage.Rows[j]["User_id"].ToString()));
                    if (userInfoModel != null)
                    {
                        rows.Append(Server.HtmlEncode(userInfoModel.Email) + "<br/>" + Server.HtmlEncode(userInfoModel.Username));
                    }
                }
                rows.Append("</td>");
                rows.Append("<td nowrap>" + dtpage.Rows[j]["Expire_time"] + "</td>");
                rows.Append("<td>" + dtpage.Rows[j]["Sms"] + "</td>");
                rows.Append("<td class='op'><a href='/ajax/coupon.aspx?action=sms&id=" + dtpage.Rows[j]["Id"] + "' class='ajaxlink'>短信</a></td>");
                rows.Append("</tr>");
                #endregion
             }
         }
        Literal1.Text = header.ToString();
        Literal2.Text = rows.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Rebuilds the list for the new page index, using the filter built in OnLoad.
        weiXiaofei();
    }
}
