/*
 * Shows the friend-link table one page at a time and handles deletes made from its own links.
 * OnLoad deletes the row named by del when the base page's token check passes, restores the page
 * index the delete link carried, and then renders the current page. The pager's page-changed event
 * renders again for the new index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Maticsoft.DBUtility;
using System.Text;
using Maticsoft.Web.PageIndex;

public partial class WebPage_Index_YouqingLianjie : Maticsoft.Web.SystemBBasePage
{
    /// <summary>
    /// Rows per page, read from PageIndex.pageIndex when the page object is created.
    /// </summary>
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    private Maticsoft.BLL.Friendlink friendLink = new Maticsoft.BLL.Friendlink();
    /// <summary>
    /// Empty where clause, so every friend link is listed.
    /// </summary>
    private string sql = "";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // Runs on any request, postback or not, when del is present and IsToken passes.
        if (Request.QueryString["del"] != null && IsToken)
        {
            friendLink.Delete(int.Parse(Request.QueryString["del"].ToString()));
            this.SetSuccess("删除成功");
            // Returns to the page the delete link came from.
            if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                this.AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
        }
        this.getYouqingLianjie();
    }

    private void getYouqingLianjie()
    {
        StringBuilder head = new StringBuilder();
        head.Append("<tr >");
        head.Append("<th width='40' nowrap>ID</th>");
        head.Append("<th width='120' nowrap>网站名称</th>");
        head.Append("<th width='200' nowrap>网站网址</th>");
        head.Append("<th width='80%' nowrap>LOGO</th>");
        head.Append("<th width='60' nowrap>排序</th>");
        head.Append("<th width='120' colspan='2' nowrap>操作</th>");
        head.Append("</tr>");
        StringBuilder data = new StringBuilder();
        int count = 0;
        // Returns the rows for the pager's current page, ordered by Sort_order and then Id, both
        // descending, and reports the full row count through count, which becomes the pager's
        // RecordCount.
        DataTable dt = DbHelperSQL.GetDataTableByPager(pageSize, this.AspNetPager1.CurrentPageIndex, "Sort_order desc,Id desc", this.sql, "friendLink", out count);
        this.AspNetPager1.PageSize = pageSize;
        this.AspNetPager1.RecordCount = count;
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Even positions, starting with the first row, get the alt class.
                if (i % 2 != 0)
                {
                    data.Append("<tr>");
                }
                else
                {
                    data.Append("<tr class='alt'>");
                }

                data.Append("<td width='40' nowrap>" + dt.Rows[i]["Id"] + "</td>");
                data.Append("<td width='120' nowrap>" + dt.Rows[i]["Title"] + "</td>");
                data.Append("<td width='200' nowrap>" + dt.Rows[i]["url"] + "</td>");
                data.Append("<td width='80%' nowrap>" + dt.Rows[i]["Logo"] + "</td>");
                data.Append("<td width='60' nowrap>" + dt.Rows[i]["Sort_order"] + "</td>");
                // Edit opens /ajax/misc.aspx for this id; delete sends the token and current page
                // index back to OnLoad.
                data.Append("<td width='120' colspan='2' nowrap> <a class='ajaxlink' href='/ajax/misc.aspx?action=link&id=" + dt.Rows[i]["Id"] + "'>编缉</a> | <a class=\"remove-record\" href='Index-YouqingLianjie.aspx?del=" + dt.Rows[i]["Id"] + "&token=" + Token + "&pageIndex=" + this.AspNetPager1.CurrentPageIndex + "&where=" + DESEncrypt.Encrypt(sql, "type") + "'>删除</a></td>");
                data.Append("</tr>");

            }

        }
        Literal1.Text = head.ToString();
        Literal2.Text = data.ToString();
    }
    /// <summary>
    /// Fires after OnLoad has rendered the previous page; rendering again replaces both literals
    /// with the rows of the new CurrentPageIndex.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        this.getYouqingLianjie();
    }
}
