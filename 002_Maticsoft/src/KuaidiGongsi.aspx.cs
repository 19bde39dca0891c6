/*
 * Admin list of Category records in the express zone, paged with AspNetPager and rendered as HTML
 * rows into two literals. OnLoad handles a token-checked removal and draws the first page only on
 * the initial request. Later pages come from AspNetPager1_PageChanged, which calls the same
 * getNewType. Page size comes from PageIndex.pageIndex and is set on the pager before each query.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using Maticsoft.DBUtility;
using System.Data;
using Maticsoft.Web.PageIndex;
using Maticsoft.Web;


public class WebPage_Type_KuaidiGongsi : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    private Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    /// <summary>
    /// Rows per page, read from PageIndex.pageIndex when the page instance is created.
    /// </summary>
    private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    /// <summary>
    /// Fixed WHERE clause that keeps only categories whose zone is express.
    /// </summary>
    private string sql = " 1=1 and zone='express' ";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "leibie";
        // The IsPostBack check limits removal and the initial render to the first request; pager
        // postbacks render through the event handler instead.
        if (!IsPostBack)
        {
            // Removal needs a valid token. The pageIndex echoed back by the delete link restores
            // the page the user was on.
            if (Request.QueryString["remove"] != null && IsToken)
            {
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            }
            getNewType();
        }
    }
    private void getNewType()
    {
        StringBuilder strHead = new StringBuilder();
        strHead.Append("<tr >");
        strHead.Append("<th width='50'>ID</th>");
        strHead.Append("<th width='250'>中文名称</th>");
        strHead.Append("<th width='250'>英文名称</th>");
        strHead.Append("<th width='60'>首字母</th>");
        strHead.Append("<th width='150'>自定义分组</th>");
        strHead.Append("<th width='40' nowrap>导航</th>");
        strHead.Append("<th width='40' nowrap>排序</th>");
        strHead.Append("<th width='100'>操作</th>");
        strHead.Append("</tr>");

        StringBuilder strRows = new StringBuilder();
        int count = 0;
        int i = 0;
        // The pager's size is set before the query so that its page count matches the rows
        // fetched.
        AspNetPager1.PageSize = pageSize;
        // Page returns the requested page of Category rows matching sql, ordered by Sort_order and
        // then by newest Id. It also sets count to the total number of matches for the pager.
        DataSet ds = DbHelperSQL.Page(pageSize, AspNetPager1.CurrentPageIndex, "Category", sql, "Sort_order desc, Id desc", "*", ref count);
        AspNetPager1.RecordCount = count;
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    DataRow dr = ds.Tables[0].Rows[j];
                    // i counts rows from 0, so the first, third, fifth and later such rows get
                    // class='alt'.
                    if (i % 2 != 0)
                    {
                        strRows.Append("<tr>");
                    }
                    else
                    {
                        strRows.Append("<tr class='alt'>");
                    }
                    i++;
                    strRows.Append("<td>" + dr["Id"] + "</td>");
                    strRows.Append("<td>" + dr["Name"] + "</td>");
                    strRows.Append("<td>" + dr["Ename"] + "</td>");
                    strRows.Append("<td>" + dr["Letter"] + "</td>");
                    strRows.Append("<td>" + dr["Czone"] + "</td>");
                    // Display is compared case-insensitively: Y or y shows as visible, and any
                    // other value shows as hidden.
                    if (dr["Display"].ToString().ToUpper() == "Y")
                    {
                        strRows.Append("<td>显示</td>");
                    }
                    else
                    {
                        strRows.Append("<td>隐藏</td>");
                    }
                    strRows.Append("<td>" + dr["Sort_order"] + "</td>");
                    strRows.Append("<td class='op'>");
                    // Editing goes through the ajax manage page, which receives the row's zone and
                    // id.
                    strRows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + dr["Zone"] + "&update=" + dr["Id"] + "'>编辑</a>｜");
                    strRows.Append("<a class=\"remove-record\" href='Type_KuaidiGongsi.aspx?remove=" + dr["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "'>删除</a>");
                    strRows.Append("</td>");
                    strRows.Append("</tr>");
                }
            }
        }
        // The header is written even when the query returns no rows, leaving the table body empty.
        Literal1.Text = strHead.ToString();
        Literal2.Text = strRows.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getNewType();
    }
}
