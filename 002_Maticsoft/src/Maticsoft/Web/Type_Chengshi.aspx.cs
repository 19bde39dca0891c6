/*
 * Admin page that lists city categories (Category rows with Zone='city') in a paged HTML table and
 * deletes a row requested through a query-string link. OnLoad sets the fixed filter, handles a
 * remove request on the first GET when the token check passes, and then calls getCity. getCity
 * pages the table with DbHelperSQL.Page and writes the header and row markup into two literals.
 * The pager's PageChanged event rebuilds the table for the new page.
 */
using System;
using System.Data;
using System.Text;
using Maticsoft.Web.PageIndex;
using Maticsoft.BLL;
using Maticsoft.DBUtility;

namespace Maticsoft.Web
{
    public partial class WebPage_Type_Chengshi : Maticsoft.Web.SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.Type Type1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected UserControls_FooterControl FooterControl1;


        /// <summary>
        /// Rows per page, read from the shared PageIndex setting when the page object is
        /// constructed.
        /// </summary>
        int pageSize = Convert.ToInt32(PageIndex.PageIndex.pageIndex);
        string sql = "";
        Category cate = new Category();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Reset on every load, so the filter is always the city zone; the leading 1=1 lets
            // further "and" clauses be appended.
            sql = " 1=1 and Zone='city' ";
            HeaderControl1.Select = "leibie";

            if (!IsPostBack)
            {
                // Deletion needs a non-empty remove value and a passing IsToken check; the value
                // goes through Convert.ToInt32, which throws on non-numeric text.
                if (Request.QueryString["remove"] != null && Request.QueryString["remove"].ToString() != "" && IsToken)
                {
                    cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                    SetSuccess("删除成功");

                    // Returns to the page the delete link was clicked on, because the link carries
                    // pageIndex; without this step the list would show page 1.
                    if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                        AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());

                }
            }
            getCity();

        }



        void getCity()
        {
            StringBuilder strTitle = new StringBuilder();
            strTitle.Append("<tr>");
            strTitle.Append("<th width='50'>ID</th>");
            strTitle.Append("<th width='250'>中文名称</th>");
            strTitle.Append("<th width='250'>英文名称</th>");
            strTitle.Append("<th width='60'>首字母</th>");
            strTitle.Append("<th width='150'>自定义分组</th>");
            strTitle.Append("<th width='40' nowrap>导航</th>");
            strTitle.Append("<th width='40' nowrap>排序</th><th width='100'>操作</th>");
            strTitle.Append("</tr>");

            int total;    //总条数
            int rowIndex = 0;

            StringBuilder strRows = new StringBuilder();

            //设置每页显示大小
            AspNetPager1.PageSize = pageSize;
            // Fetches one page of rows ordered by Sort_order and then Id, both descending, and
            // returns the total number of matching rows through total.
            DataSet ds = DbHelperSQL.Page(pageSize, AspNetPager1.CurrentPageIndex, "Category", sql, "Sort_order desc, Id desc", "*", out total);

            //总数绑定到分页控件
            AspNetPager1.RecordCount = total;

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];

                        // rowIndex starts at 0, so the 1st, 3rd, 5th... rows get class alt and the
                        // 2nd, 4th... rows a plain tr.
                        if (rowIndex % 2 != 0)
                        {
                            strRows.Append("<tr>");
                        }
                        else
                        {
                            strRows.Append("<tr class='alt'>");
                        }
                        rowIndex += 1;


                        strRows.Append("<td>" + dr["Id"] + "</td>");
                        strRows.Append("<td>" + dr["Name"] + "</td>");
                        strRows.Append("<td>" + dr["Ename"] + "</td>");
                        strRows.Append("<td>" + dr["Letter"] + "</td>");
                        strRows.Append("<td>" + dr["Czone"] + "</td>");

                        // A Display value of Y in either case is shown as visible; any other value
                        // is shown as hidden.
                        if (dr["Display"].ToString().ToUpper() == "Y")
                        { strRows.Append("<td>显示</td>"); }
                        else
                        { strRows.Append("<td>隐藏</td>"); }
                        
                        strRows.Append("<td>" + dr["Sort_order"] + "</td>");
                        strRows.Append("<td class='op'>");
                        strRows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + dr["Zone"] + "&update=" + dr["Id"] + "'>编辑</a>｜");
                        // The delete link carries the row id, the page token, the current page and
                        // the filter encrypted with DESEncrypt; OnLoad reads back remove, the
                        // token (through IsToken) and pageIndex.
                        strRows.Append("<a class=\"remove-record\" href='Type_Chengshi.aspx?remove=" + dr["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "&where=" + DESEncrypt.Encrypt(sql, "type") + "' >删除</a>");
                        strRows.Append("</td>");
                        strRows.Append("</tr>");

                    }

                }

            }

            Literal1.Text = strTitle.ToString();
            Literal2.Text = strRows.ToString();
        }
        /// <summary>
        /// getCity reads AspNetPager1.CurrentPageIndex, so the table is rebuilt for whatever page
        /// the pager now holds.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            getCity();
        }
    }
}
