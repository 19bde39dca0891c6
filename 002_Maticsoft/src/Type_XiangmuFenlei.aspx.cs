/*
 * Shows categories in the 'group' zone a page at a time and deletes one when its link is followed.
 * The first non-postback request with "remove" and a passing token check deletes that id, shows
 * success and moves the pager to "pageIndex". Then getTypeFenlei renders the header into Literal1
 * and the page's rows into Literal2. Later page changes arrive as postbacks and render through
 * AspNetPager1_PageChanged.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Utils;
using System.Text;
using System.Data;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Web;

public class WebPage_Type_XiangmuFenlei : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Rows per page, taken from the shared page-size setting.
    /// </summary>
    int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    /// <summary>
    /// Filter is set fresh in each OnLoad; the PageChanged handler runs later in the page lifecycle
    /// and uses it.
    /// </summary>
    string sql = "";
    Category cate = new Category();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        sql = " 1=1 and zone='group' ";
        HeaderControl1.Select = "leibie";

        if (!IsPostBack)
        {
            // The delete runs before the list query, so the row is already gone when the page
            // renders.
            if (Request.QueryString["remove"] != null && IsToken)
            {
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                // The pager index must change before getTypeFenlei because the paging query reads
                // CurrentPageIndex; an empty or missing pageIndex keeps the pager's current page.
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "") AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            }
            getTypeFenlei();
        }
    }

    #region 分类一览
    private void getTypeFenlei()
    {
        #region 列表标题
        StringBuilder htmlbuilder = new StringBuilder();

        htmlbuilder.Append("<tr >");
        htmlbuilder.Append("<th width='50'>" + "ID" + "</th>");
        htmlbuilder.Append("<th width='250'>" + "中文名称" + "</th>");
        htmlbuilder.Append("<th width='250'>" + "英文名称" + "</th>");
        htmlbuilder.Append("<th width='60'>" + "首字母" + "</th>");
        htmlbuilder.Append("<th width='150'>" + "自定义分组" + "</th>");
        htmlbuilder.Append("<th width='40' nowrap>" + "导航" + "</th>");
        htmlbuilder.Append("<th width='40' nowrap>" + "排序" + "</th>");
        htmlbuilder.Append("<th width='100'>" + "操作" + "</th>");
        htmlbuilder.Append("</tr>");

        Literal1.Text = htmlbuilder.ToString();
        #endregion

        #region 列表内容
        StringBuilder rows = new StringBuilder();
        int i = 0;

        AspNetPager1.PageSize = pageSize;
        int recordcount;
        // The newest sort positions come first: Sort_order descending, with Id descending breaking
        // ties; recordcount receives the total number of rows matching the filter.
        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Page(pageSize, AspNetPager1.CurrentPageIndex, "Category", sql, "Sort_order desc, Id desc", "*", out recordcount);
        // The pager needs the total to draw its page links; 0 records gives no data rows.
        AspNetPager1.RecordCount = recordcount;
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
                {
                    DataRow dr = ds.Tables[0].Rows[r];


                    // Rows alternate classes by the counter i: even counts (the first row
                    // included) get 'alt'.
                    if (i % 2 != 0)
                    {
                        rows.Append("<tr>");
                    }
                    else
                    {
                        rows.Append("<tr class='alt'>");
                    }
                    i++;
                    rows.Append("<td>" + dr["Id"] + "</td>");
                    rows.Append("<td>" + dr["Name"] + "</td>");
                    rows.Append("<td>" + dr["Ename"] + "</td>");
                    rows.Append("<td>" + dr["Letter"] + "</td>");
                    rows.Append("<td>" + dr["Czone"] + "</td>");
                    // Only "Y" in either case shows "显示"; every other Display value shows "隐藏".
                    if (dr["Display"].ToString().ToUpper() == "Y")
                    {
                        rows.Append("<td>" + "显示" + "</td>");
                    }
                    else
                    {
                        rows.Append("<td>" + "隐藏" + "</td>");
                    }
                    rows.Append("<td>" + dr["Sort_order"] + "</td>");
                    rows.Append("<td class='op'>");
                    // Edit goes through the ajax management endpoint, keyed by the row's zone and
                    // Id.
                    rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + dr["Zone"] + "&update=" + dr["Id"] + "'>编辑</a>｜");
                    // The link returns to this page with the id to remove, the token, the current
                    // page index and the DES-encrypted filter.
                    rows.Append("<a class=\"remove-record\" href='Type_XiangmuFenlei.aspx?remove=" + dr["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "&where=" + Maticsoft.DBUtility.DESEncrypt.Encrypt(sql, "type") + "'>" + "删除" + "</a>");

                    rows.Append("</td>");
                    rows.Append("</tr>");
                }
            }
        }

        Literal2.Text = rows.ToString();
        #endregion
    }
    #endregion

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getTypeFenlei();
    }
}
