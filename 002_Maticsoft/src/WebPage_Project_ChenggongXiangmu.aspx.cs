using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Maticsoft.Web;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Web.PageIndex;

public partial class WebPage_Project_ChenggongXiangmu : TeamBBasePage
{
    private string  dataTime = DateTime.Today.ToString("yyyy-MM-dd").ToString();

    public string style = "";
    public string style1 = "";
    public string style2 = "";
    public string style3 = "";
    public List<Maticsoft.Model.Team> lists = null;
    public int pages
    {
        get
        {
            if (this.ViewState["pages"] != null)
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            else return 1;
        }
        set
        {
            this.ViewState["pages"] = value;
        }
    }
    public string sqlWhere
    {
        get
        {
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString();
            else return " End_time <GetDate() and Now_number>=Min_number";
        }
        set
        {
            this.ViewState["sqlWhere"] = value;
        }
    }

    #region 页面初始化
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        HeaderControl1.Select = "program";

        if (Request.QueryString["remove"] != null && IsToken)
        {
            //删除项目
            delProject(int.Parse(Request.QueryString["remove"].ToString()));
            if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
        }

        if (Request.QueryString["team_type"] != null)
        {
            switch (Request.QueryString["team_type"].ToString())
            {
                case "normal":
                    style1 = "current";
                    break;
                case "seconds":
                    style2 = "current";
                    break;
                case "goods":
                    style3 = "current";
                    break;
            }
            sqlWhere = "End_time <GetDate() and  Now_number>=Min_number and  Team_type='" + (Request.QueryString["team_type"].ToString().Replace("'", "''")) + "'  ";
        }
        else
        {
            style = "current";
        }

        getProjectChenggong();
    }

    #endregion

    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
    public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
    public Maticsoft.BLL.orderdetail orderdetail = new Maticsoft.BLL.orderdetail();


    #region 获取成功项目
    private void getProjectChenggong()
    {
        StringBuilder str = new StringBuilder();
        str.Append("<tr >");

            str.Append("<th width='40' style='height: 42px'>ID</th>");
            str.Append("<th width='400' style='height: 42px'>项目名称</th>");
            str.Append("<th width='80' nowrap style='height: 42px'>类别</th>");
            str.Append("<th width='100' style='height: 42px'>日期</th>");
            str.Append("<th width='50' style='height: 42px'>成交</th>");
            str.Append("<th width='60' nowrap style='height: 42px'>价格</th>");
            str.Append("<th width='60' nowrap style='height: 42px'>操作</th>");

            str.Append("</tr>");

        StringBuilder str_row = new StringBuilder();
        Maticsoft.BLL.Category c_dal = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category cm = new Maticsoft.Model.Category();
        int count = 0;

        List<Maticsoft.Model.Team> lt = new List<Maticsoft.Model.Team>();
         lt = teams.SearchTeam(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Sort_order desc,End_time desc", sqlWhere, ref count);
         AspNetPager1.RecordCount = count;
         pages = AspNetPager1.CurrentPageIndex;
         int j = 0;

         foreach (Maticsoft.Model.Team tms in lt)
         {
             foreach (Maticsoft.Model.Team m in teams.GetModelList("Id=" + tms.Id + " and Now_number>=Min_number"))
             {
                 if ((j % 2) != 0)
                 {
                     str_row.Append("<tr>");
                 }
                 else
                 {
                     str_row.Append("<tr class='alt'>");
                 }

                 j++;

                 str_row.Append("<td>" + tms.Id + "</a></td>");

                 if (tms.Team_type == "normal")
                 {
                     str_row.Append("<td>[团购]	<a class='deal-title' href='/team.aspx?id=" + tms.Id + "' target='_blank'>" + tms.Title + "</a></td>");
                 }
                 else if (tms.Team_type == "seconds")
                 {
                     str_row.Append("<td>[秒杀]	<a class='deal-title' href='/team.aspx?id=" + tms.Id + "' target='_blank'>" + tms.Title + "</a></td>");
                 }
                 else if (tms.Team_type == "goods")
                 {
                     str_row.Append("<td>[热销]	<a class='deal-title' href='/team.aspx?id=" + tms.Id + "' target='_blank'>" + tms.Title + "</a></td>");
                 }


                 str_row.Append("<td nowrap>");
                 cm = c_dal.GetModel(tms.City_id);
                 if (cm != null)
                 {
                     str_row.Append(cm.Name);
                 }
                 else
                 {
                     str_row.Append("全部城市");
                 }
                 str_row.Append("<br/>");

                 cm = c_dal.GetModel(tms.Group_id);
                if (cm != null)
                {
                    str_row.Append(cm.Name);
                }

                else
                {
                    str_row.Append("&nbsp;");
                }
                str_row.Append("</td>");

                str_row.Append("<td nowrap>" + tms.Begin_time + "<br/>" + tms.End_time + "</td>");
                str_row.Append("<td nowrap>" + tms.Now_number + "/" + tms.Min_number + "</td>");
                str_row.Append("<td nowrap><span class='money'>¥</span>" + tms.Market_price + "<br/><span class='money'>¥</span>" + tms.Team_price + "</td>");
                str_row.Append("<td class='op' nowrap>");

                str_row.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + tms.Id + "'>详情</a>｜");

                str_row.Append("<a href='Project_BianjiXiangmu.aspx?id=" + tms.Id + "'>编辑</a>｜");

                str_row.Append("<a href='Project_ChenggongXiangmu.aspx?remove=" + tms.Id + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + (Request.QueryString["team_type"] != null ? "&team_type=" + HttpUtility.UrlEncode(Request.QueryString["team_type"].ToString()) : "") + "' ask='确定删除本项目吗？' >删除</a>");

                str_row.Append("</td>");

                str_row.Append("</tr>");
            }
        }
        
        Literal1.Text = str.ToString();
        Literal2.Text = str_row.ToString();

    }
    #endregion

    #region 删除项目
    private void delProject(int id)
    {
        bool isOrder = false;

        if (order.GetModelList("Team_id=" + id + " and State='pay'").Count > 0 || orderdetail.GetModelList("Teamid=" + id).Count > 0)
        {
            isOrder = true;
        }
        else
        {
            isOrder = false;
        }

        if (isOrder)
        {
            SetError("项目已成交，不能删除,删除失败");
        }
        else
        {
            teams.Delete(id);
            SetSuccess("删除成功");
        }
    }
    #endregion
    #region AspNetPager1_PageChanged事件
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getProjectChenggong();
    }
    #endregion
}
