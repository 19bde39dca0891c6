/*
 * Shows a paged list of categories in the public zone, with edit and delete links. On the first
 * GET, OnLoad handles a delete request that carries a valid token, restores the page index from
 * the link and renders. Later postbacks render only through the pager's page-change event.
 * bbsFenlei writes the header to Literal1 and the rows to Literal2.
 */
using System;
using System.Data;
using System.Text;
using Maticsoft.DBUtility;

public class WebPage_Type_BBSfenLei : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Fixed filter that limits the list to the public zone.
    /// </summary>
    string sql = "1=1 and Zone='public' ";
    int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "leibie";
        // Deletion and rendering happen only on first requests, because delete links are plain GET
        // links. Postbacks come from the pager, whose handler renders.
        if (!IsPostBack)
        {
            if (Request.QueryString["remove"] != null && IsToken)
            {
                // The token check above guards this delete. The pageIndex from the link returns
                // the user to the page they were on.
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            }
            bbsFenlei();
        }
    }
    #region bbsFenlei
    private void bbsFenlei()
    {
        StringBuilder header = new StringBuilder();
        header.Append("<tr>");
        header.Append("<th width='50' style='height: 63px'>ID</th>");
        header.Append("<th width='250' style='height: 63px'>中文名称</th>");
        header.Append("<th width='250' style='height: 63px'>英文名称</th>");
        header.Append("<th width='60' style='height: 63px'>首字母</th>");
        header.Append("<th width='150' style='height: 63px'>自定义分组</th>");
        header.Append("<th width='40' nowrap style='height: 63px'>导航</th>");
        header.Append("<th width='40' nowrap style='height: 63px'>排序</th>");
        header.Append("<th width='100' style='height: 63px'>操作</th></tr>");
        Literal1.Text = header.ToString();
        StringBuilder rows = new StringBuilder();
        int rowIndex = 0;
        int totalCount = 0;
        AspNetPager1.PageSize = pageSize;
        // Highest Sort_order comes first, then newest Id. totalCount covers all pages so the pager
        // knows how many pages exist.
        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Page(pageSize, AspNetPager1.CurrentPageIndex, "Category", sql, "Sort_order desc, Id desc", "*", out totalCount);
        AspNetPager1.RecordCount = totalCount;
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[0].Rows[i];
                    // Rows alternate, starting with the alt class on the first row.
                    if (rowIndex % 2 != 0)
                    {
                        rows.Append("<tr>");
                    }
                    else
                    {
                        rows.Append("<tr class='alt'>");
                    }
                    rowIndex++;

                    rows.Append("<td>" + dr["Id"] + "</td>");
                    rows.Append("<td>" + dr["Name"] + "</td>");
                    rows.Append("<td>" + dr["Ename"] + "</td>");
                    rows.Append("<td>" + dr["Letter"] + "</td>");
                    rows.Append("<td>" + dr["Czone"] + "</td>");
                    // Only an exact Y counts as shown; any other value, including lowercase y, is
                    // displayed as hidden.
                    if (dr["Display"].ToString() == "Y")
                    {
                        rows.Append("<td> 显示</td>");
                    }
                    else
                    {
                        rows.Append("<td>隐藏</td>");
                    }
                    rows.Append("<td>" + dr["Sort_order"] + "</td>");
                    rows.Append("<td class='op'>");
                    // Editing opens through the ajax manage page with the row's zone and Id.
                    rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + dr["Zone"] + "&update=" + dr["Id"] + "'>编辑</a>｜");
                    // The delete link returns to this page with the token and current page index
                    // that OnLoad checks and restores.
                    rows.Append("<a class=\"remove-record\" href='Type_BBSfenLei.aspx?remove=" + dr["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "'>删除</a>");
                    rows.Append("</td>");
                    rows.Append("</tr>");
                }
            }
        }
        Literal2.Text = rows.ToString();
    }
    #endregion

    #region AspNetPager1_PageChanged
    /// <summary>
    /// Handles pager postbacks, for which OnLoad skips rendering, so this is the only render in
    /// those requests.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        bbsFenlei();
    }
    #endregion
}
