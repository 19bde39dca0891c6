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
    private Maticsoft.BLL.UserInfo user = new Maticsoft.BLL.UserInfo();
    private string sql = "Manager='Y'";
    private int text = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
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
            if (Request.QueryString["action"] != null&&Request.QueryString["id"]!=null)
            {
                Maticsoft.BLL.UserInfo usr = new Maticsoft.BLL.UserInfo();

            }
            pageSum(sql,text); PdbShow(text, 10, sql);
        }
        HeaderControl1.Select = "user";
    }
    /// <summary>
    /// 数据显示
    /// </summary>
    private void PdbShow(int sumPage, int index, string where)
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
        System.Text.StringBuilder str = new System.Text.StringBuilder();

        int count = 0;
        Maticsoft.BLL.UserInfo pu=new Maticsoft.BLL.UserInfo();
       
        
        List<Maticsoft.Model.UserInfo> puList = pu.GetList(sumPage, index, where);
        foreach (Maticsoft.Model.UserInfo pul in puList)
        {
            if (count % 2 != 0)
            {
                str.Append("<tr>");
            }
            else
            {
                str.Append("<tr class='alt'>");
            }
            count++;
            str.Append("<td>" + pul.Id + "</td>");
            str.Append("<td>" + Server.HtmlEncode(pul.Email) + "</td>");
            str.Append("<td>" + Server.HtmlEncode(pul.Username) + "</td>");
            str.Append("<td style='width: 111px'>" + Server.HtmlEncode(pul.Realname) + "</td>");
            
            str.Append("<td>" + pul.Create_time + "</td>");
            str.Append("<td>" + Server.HtmlEncode(pul.Mobile) + "</td>");
            str.Append("<td class='op' nowrap>");
            str.Append("<a href='User_Bianji.aspx?id=" + pul.Id + "'>编辑</a>｜");
            str.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=authorization&id=" + pul.Id + "'>授权</a>");
            str.Append("</td>");
            str.Append("</tr>");
        }
        Literal2.Text = str.ToString();
    }
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="where"></param>
    /// <param name="count"></param>
    private void pageSum(string where, int count)
    {
        pager.AlwaysShow = true;
        pager.CurrentPageIndex = 1;
        pager.PageSize = count;        
        pager.RecordCount = user.GetModelList(where).Count;        
        pager.DataBind();
    }
    protected void pager_PageChanging(object sender, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        sql += " and  Id not in(select top " + (e.NewPageIndex - 1) * text + " Id from [User] where " + sql + ") ";
        PdbShow(text, 10, sql);
    }
}
