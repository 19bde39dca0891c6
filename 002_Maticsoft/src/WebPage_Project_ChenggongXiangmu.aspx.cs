/*
 * Lists completed team projects, meaning those whose End_time has passed and whose Now_number
 * reached Min_number, optionally narrowed to one team_type. It renders them as HTML rows into
 * Literal1 and Literal2, paged by AspNetPager1. The filter is kept in the sqlWhere property and
 * the page number in pages, both held in ViewState. A request with remove and a valid token first
 * runs delProject, which refuses to delete a project that has paid orders or order details. OnLoad
 * sets the tab style and filter, then builds the listing; a page change builds it again.
 */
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
    /// <summary>
    /// Returns 1 until the listing stores AspNetPager1's current page here.
    /// </summary>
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
    /// <summary>
    /// Falls back to the completed-project condition. OnLoad replaces it whenever team_type is in
    /// the query string, and ViewState carries it across postbacks.
    /// </summary>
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

        // Both the delete and the restored page index come before getProjectChenggong at the end
        // of OnLoad, so the rebuilt list already reflects the deletion on the same page.
        if (Request.QueryString["remove"] != null && IsToken)
        {
            //删除项目
            delProject(int.Parse(Request.QueryString["remove"].ToString()));
            if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
        }

        if (Request.QueryString["team_type"] != null)
        {
            // Marks the tab that matches team_type. An unknown type highlights no tab but is still
            // used as a filter.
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
            // Single quotes are doubled so the value stays one SQL string literal; for example,
            // seconds appends Team_type='seconds' to the completed condition.
            sqlWhere = "End_time <GetDate() and  Now_number>=Min_number and  Team_type='" + (Request.QueryString["team_type"].ToString().Replace("'", "''")) + "'  ";
        }
        else
        {
            // With no type chosen, the all-projects tab is marked current.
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
        StringBuilder header = new StringBuilder();
        header.Append("<tr >");

            header.Append("<th width='40' style='height: 42px'>ID</th>");
            header.Append("<th width='400' style='height: 42px'>项目名称</th>");
            header.Append("<th width='80' nowrap style='height: 42px'>类别</th>");
            header.Append("<th width='100' style='height: 42px'>日期</th>");
            header.Append("<th width='50' style='height: 42px'>成交</th>");
            header.Append("<th width='60' nowrap style='height: 42px'>价格</th>");
            header.Append("<th width='60' nowrap style='height: 42px'>操作</th>");

            header.Append("</tr>");

        StringBuilder rows = new StringBuilder();
        Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category category = new Maticsoft.Model.Category();
        int count = 0;

         // Fetches one page ordered by Sort_order and then End_time, both descending; count
         // receives the total row count for the pager.
         List<Maticsoft.Model.Team> teamList = teams.SearchTeam(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Sort_order desc,End_time desc", sqlWhere, ref count);
         AspNetPager1.RecordCount = count;
         pages = AspNetPager1.CurrentPageIndex;
         int rowIndex = 0;

         foreach (Maticsoft.Model.Team team in teamList)
         {
             // Reads the team again by Id together with the Now_number>=Min_number condition, and
             // emits one row for each matching record, so normally each team gives one row or
             // none.
             foreach (Maticsoft.Model.Team m in teams.GetModelList("Id=" + team.Id + " and Now_number>=Min_number"))
             {
                 // rowIndex counts emitted rows rather than teams, so striping keeps alternating
                 // when a team yields no row; even counts get alt.
                 if ((rowIndex % 2) != 0)
                 {
                     rows.Append("<tr>");
                 }
                 else
                 {
                     rows.Append("<tr class='alt'>");
                 }

                 rowIndex++;

                 rows.Append("<td>" + team.Id + "</a></td>");

                 // The prefix shows the type: normal as group buy, seconds as flash sale, goods as
                 // hot sale.
                 if (team.Team_type == "normal")
                 {
                     rows.Append("<td>[团购]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
                 }
                 else if (team.Team_type == "seconds")
                 {
                     rows.Append("<td>[秒杀]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
                 }
                 else if (team.Team_type == "goods")
                 {
                     rows.Append("<td>[热销]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
                 }


                 rows.Append("<td nowrap>");
                 // A City_id with no Category shows all cities, and a Group_id with none shows a
                 // blank.
                 category = categoryBll.GetModel(team.City_id);
                 if (category != null)
                 {
                     rows.Append(category.Name);
                 }
                 else
                 {
                     rows.Append("全部城市");
                 }
                 rows.Append("<br/>");

                 category = categoryBll.GetModel(team.Group_id);
                if (category != null)
                {
                    rows.Append(category.Name);
                }

                else
                {
                    rows.Append("&nbsp;");
                }
                rows.Append("</td>");

                rows.Append("<td nowrap>" + team.Begin_time + "<br/>" + team.End_time + "</td>");
                // Shows sales against the minimum, for example 120/100 once the minimum of 100 is
                // passed.
                rows.Append("<td nowrap>" + team.Now_number + "/" + team.Min_number + "</td>");
                rows.Append("<td nowrap><span class='money'>¥</span>" + team.Market_price + "<br/><span class='money'>¥</span>" + team.Team_price + "</td>");
                rows.Append("<td class='op' nowrap>");

                rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + team.Id + "'>详情</a>｜");

                rows.Append("<a href='Project_BianjiXiangmu.aspx?id=" + team.Id + "'>编辑</a>｜");

                // The delete link repeats the token, the current page and the URL-encoded
                // team_type so OnLoad can delete and return to the same filtered page; the ask
                // attribute holds the confirmation text.
                rows.Append("<a href='Project_ChenggongXiangmu.aspx?remove=" + team.Id + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + (Request.QueryString["team_type"] != null ? "&team_type=" + HttpUtility.UrlEncode(Request.QueryString["team_type"].ToString()) : "") + "' ask='确定删除本项目吗？' >删除</a>");

                rows.Append("</td>");

                rows.Append("</tr>");
            }
        }
        
        Literal1.Text = header.ToString();
        Literal2.Text = rows.ToString();

    }
    #endregion

    #region 删除项目
    private void delProject(int id)
    {
        bool isOrder = false;

        // A project counts as sold if it has any order in state pay or any orderdetail row with
        // its id; only then is the delete refused with an error.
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
    /// <summary>
    /// OnLoad has already built the list; this handler rebuilds it and overwrites both literals for
    /// the pager's current page.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getProjectChenggong();
    }
    #endregion
}
