using System;
using System.Data;
using System.Text;
using Maticsoft.DBUtility;

public class WebPage_Type_YonghuDengji : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    int text = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    string sql = "";

    Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    #region Page_Load
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        sql = " 1=1 and zone='grade' ";
        HeaderControl1.Select = "leibie";
        if (!IsPostBack)
        {
            if (Request.QueryString["remove"] != null && IsToken)
            {
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            }
            type_dengji();
        }
    }
    #endregion

    #region type_dengji
    private void type_dengji()
    {
        StringBuilder all1 = new StringBuilder();
        all1.Append("<tr >");
        all1.Append("<th width='50'>ID</th>");
        all1.Append("<th style='width: 250px'>中文名称</th>");
        all1.Append("<th width='250'>英文名称</th>");
        all1.Append("<th width='60'>首字母</th>");
        all1.Append("<th width='150'>自定义分组</th>");
        all1.Append("<th width='40' nowrap>导航</th>");
        all1.Append("<th width='40' nowrap>排序</th>");
        all1.Append("<th width='100'>操作</th></tr>");
        StringBuilder all2 = new StringBuilder();
        int jishu = 0;

        AspNetPager1.PageSize = text;
        int TotalCount = 0;
        DataSet Set = Maticsoft.DBUtility.DbHelperSQL.Page(text, AspNetPager1.CurrentPageIndex, "Category", sql, " Sort_order desc,Id desc", "*", out TotalCount);
        AspNetPager1.RecordCount = TotalCount;
        if (Set.Tables.Count > 0)
        {
            if (Set.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < Set.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = Set.Tables[0].Rows[i];
                    if (jishu % 2 != 0)
                    {
                        all2.Append("<tr>");
                    }
                    else
                    {
                        all2.Append("<tr class='alt'>");
                    }
                    jishu++;

                    all2.Append("<td>" + dr["Id"] + "</td>");
                    all2.Append("<td>" + dr["Name"] + "</td>");
                    all2.Append("<td>" + dr["Ename"] + "</td>");
                    all2.Append("<td>" + dr["Letter"] + "</td>");
                    all2.Append("<td>" + dr["Czone"] + "</td>");
                    if (dr["Display"].ToString().ToUpper() == "Y")
                    {
                        all2.Append("<td>显示</td>");
                    }
                    else
                    {
                        all2.Append("<td>隐藏</td>");
                    }
                    all2.Append("<td>" + dr["Sort_order"] + "</td>");
                    all2.Append("<td class='op'>");
                    all2.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + dr["Zone"] + "&update=" + dr["Id"] + "'>编辑</a>｜");
                    all2.Append("<a class=\"remove-record\" href='Type_YonghuDengji.aspx?remove=" + dr["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "'>删除</a>");
                    all2.Append("</td>");
                    all2.Append("</tr>");
                }
            }
        }
        Literal1.Text = all1.ToString();
        Literal2.Text = all2.ToString();
    }
    #endregion

    #region AspNetPager1_PageChanged
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        type_dengji();
    }
    #endregion
}
