/*
 * Admin list of users whose Manager flag is Y, with edit and authorization links for each. The
 * first load sizes the pager from the full count and renders one page. Later page changes extend
 * the sql filter to skip the earlier rows and render again. The sql field goes back to its initial
 * value on every request, so the added clause never piles up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using Wuqi.Webdiyer;
using Maticsoft.BLL;
using Maticsoft.Model;

public partial class WebPage_User_guanliyuanbiao : Maticsoft.Web.SystemBBasePage
{
    private int ID;
    private Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
    private string sql = "Manager='Y'";
    /// <summary>
    /// The page size is whatever PageIndex.pageIndex holds, converted to an int.
    /// </summary>
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                if (Request.QueryString["id"].ToString() != "")
                {
                    ID = Convert.ToInt32(Request.QueryString["id"].ToString());
                }
                else
                {
                    ID = 0;
                }
            }
            // The pager is set up before the rows are rendered, and both use the same filter and
            // page size.
            pageSum(sql,pageSize); PdbShow(pageSize, 10, sql);
        }
        HeaderControl1.Select = "user";
    }
    /// <summary>
    /// 数据显示
    /// </summary>
    private void PdbShow(int pageSize, int pageIndex, string where)
    {
       System.Text.StringBuilder headerbuilder = new System.Text.StringBuilder();
        headerbuilder.Append("<tr >");
        headerbuilder.Append("<th width='50'>ID</th>");
        headerbuilder.Append("<th width='200'>Email</th>");
        headerbuilder.Append("<th width='100' nowrap>用户名</th>");
        headerbuilder.Append("<th nowrap style='width: 111px'>姓名</th>");
        headerbuilder.Append("<th width='200'>注册时间</th>");
        headerbuilder.Append("<th width='100'>手机号码</th>");
        headerbuilder.Append("<th width='80'>操作</th>");
        headerbuilder.Append("</tr>");
        Literal1.Text = headerbuilder.ToString();
        System.Text.StringBuilder rows = new System.Text.StringBuilder();

        int rowIndex = 0;
        Maticsoft.BLL.UserInfo bll=new Maticsoft.BLL.UserInfo();
       
        
        List<Maticsoft.Model.UserInfo> managers = bll.GetList(pageSize, pageIndex, where);
        foreach (Maticsoft.Model.UserInfo manager in managers)
        {
            // rowIndex is incremented after this test, so the first row and every second row after
            // it get class alt.
            if (rowIndex % 2 != 0)
            {
                rows.Append("<tr>");
            }
            else
            {
                rows.Append("<tr class='alt'>");
            }
            rowIndex++;
            rows.Append("<td>" + manager.Id + "</td>");
            // Text fields are HTML-encoded, while the numeric id and the creation time are written
            // unchanged.
            rows.Append("<td>" + Server.HtmlEncode(manager.Email) + "</td>");
            rows.Append("<td>" + Server.HtmlEncode(manager.Username) + "</td>");
            rows.Append("<td style='width: 111px'>" + Server.HtmlEncode(manager.Realname) + "</td>");
            
            rows.Append("<td>" + manager.Create_time + "</td>");
            rows.Append("<td>" + Server.HtmlEncode(manager.Mobile) + "</td>");
            rows.Append("<td class='op' nowrap>");
            rows.Append("<a href='User_Bianji.aspx?id=" + manager.Id + "'>编辑</a>｜");
            rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=authorization&id=" + manager.Id + "'>授权</a>");
            rows.Append("</td>");
            rows.Append("</tr>");
        }
        Literal2.Text = rows.ToString();
    }
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="where"></param>
    /// <param name="pageSize"></param>
    private void pageSum(string where, int pageSize)
    {
        pager.AlwaysShow = true;
        pager.CurrentPageIndex = 1;
        pager.PageSize = pageSize;        
        // The count comes from loading every matching user and counting the returned list.
        pager.RecordCount = userBll.GetModelList(where).Count;        
        pager.DataBind();
    }
    protected void pager_PageChanging(object sender, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        // Skips the first (page − 1) × pageSize ids that match the filter; for example, page 3
        // with a page size of 20 excludes the top 40 before the list is fetched again.
        sql += " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from [User] where " + sql + ") ";
        PdbShow(pageSize, 10, sql);
    }
}
