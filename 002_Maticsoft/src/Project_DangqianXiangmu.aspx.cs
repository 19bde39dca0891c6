/*
 * Lists teams for the back office one page at a time, and deletes a team on request provided it
 * has no paid orders. The filter starts as teams not yet begun and may be narrowed by the
 * team_type query value. It is kept in ViewState for postbacks and in Session, so GET links
 * carrying pagenum, such as the delete link, redraw the same list. OnLoad applies a delete before
 * building the list, so the table already omits the removed team; getDangqian runs the paged
 * search and writes the header and rows into two literals.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using Utils;
using Maticsoft.Web;
public class Project_WeiKaishixiangmu : TeamBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Project Project1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    private string dataTime = DateTime.Today.ToString("yyyy-MM-dd");
    public string style = "", style1 = "", style2 = "", style3 = "";
    public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();

    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
    public string sql = "";

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "program";
        // Deletion also needs a valid token, which each delete link carries.
        if (Request.QueryString["remove"] != null && IsToken)
        {
            delProject(int.Parse(Request.QueryString["remove"].ToString()));
        }
        // This only loads the team; nothing else is done with it.
        if (Request.QueryString["add"] != null)
        {
            addProject(Convert.ToInt32(Request.QueryString["add"].ToString()));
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
            // Single quotes are doubled so the type text stays one SQL string literal; the type
            // also marks its tab as current, while no type marks the all-teams tab.
            sqlWhere = "Begin_time >GetDate() and  Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "' ";
        }
        else
        {
            style = "current";
        }

        // A pagenum link restores the filter saved in Session, replacing any team_type filter set
        // above.
        if (Request["pagenum"] != null)
        {
            if (Session["sql"] != null) sqlWhere = Session["sql"].ToString();
            pages = Convert.ToInt32(Request["pagenum"]);
        }

        getDangqian();
    }

    /// <summary>
    /// 页码
    /// </summary>
    public int pages
    {
        get
        {
            // Defaults to page 1 when ViewState holds no page yet, as on a first GET.
            if (ViewState["pages"] != null)
                return Convert.ToInt32(ViewState["pages"].ToString());

            return 1;
        }
        set
        {
            ViewState["pages"] = value;
        }
    }
    /// <summary>
    /// 未开始
    /// </summary>
    public string sqlWhere
    {
        get
        {
            // Defaults to teams whose Begin_time is still in the future.
            if (ViewState["sqlWhere"] != null)
                return ViewState["sqlWhere"].ToString();
            else
                return " Begin_time >GetDate()";

        }
        set
        {
            ViewState["sqlWhere"] = value;
        }
    }
    /// <summary>
    /// 当前项目
    /// </summary>
    private void getDangqian()
    {
        // The filter is saved before the query so that pagenum links on the next request reuse it.
        Session["sql"] = sqlWhere + sql;


        Literal1.Text = "<tr ><th width='40'>ID</th><th width='400'>项目名称</th><th width='80' nowrap>类别</th><th width='80' nowrap>排序</th><th width='100'>日期</th><th width='50'>成交</th><th width='60' nowrap>价格</th><th width='140'>操作</th></tr>";
        StringBuilder sb = new StringBuilder();        
        Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
        int count;
        // count receives the total number of matches, which sets the pager's page count.
        List<Maticsoft.Model.Team> teamList = teams.SearchTeam(AspNetPager1.PageSize, pages, "*", "order by Sort_order desc,id desc", sqlWhere + sql, out count);


        AspNetPager1.RecordCount = count;
        
        int rowIndex = 0;
        foreach (Maticsoft.Model.Team team in teamList)
        {           
            // The first row (index 0) gets the alt class, and the rows alternate from there.
            if (rowIndex % 2 != 0)
            {
                sb.Append("<tr>");
            }
            else
            {
                sb.Append("<tr class='alt'>");
            }
            rowIndex++;
            sb.Append("<td>" + team.Id + "</a></td>");
            // Types other than normal, seconds and goods write no title cell.
            if (team.Team_type == "normal")
            {
                sb.Append("<td>[团购]\t<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }
            else if (team.Team_type == "seconds")
            {
                sb.Append("<td>[秒杀]\t<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }
            else if (team.Team_type == "goods")
            {
                sb.Append("<td>[热销]\t<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }

            sb.Append("<td nowrap>");
            // City_id and Group_id both look up Category rows; a missing city shows the all-cities
            // label and a missing group an empty line.
            Maticsoft.Model.Category city = categoryBll.GetModel(team.City_id);
            if (city != null)
            {
                sb.Append(city.Name);
            }
            else
            {
                sb.Append("全部城市");
            }
            sb.Append("<br/>");
           
            Maticsoft.Model.Category group = categoryBll.GetModel(team.Group_id);
            if (group != null)
            {
                sb.Append(group.Name);
            }
            else
            {
                sb.Append("");
            }
            sb.Append("</td>");
            sb.Append("<td>"+ team.Sort_order+"</td>");
            sb.Append("<td nowrap>" + team.Begin_time + "<br/>" + team.End_time + "</td>");
            // Sales show as current count over minimum, for example 12/50.
            sb.Append("<td nowrap>" + team.Now_number + "/" + team.Min_number + "</td>");
            sb.Append("<td nowrap><span class='money'>¥</span>" + team.Market_price + "<br/><span class='money'>¥</span>" + team.Team_price + "</td>");
            sb.Append("<td class='op' nowrap>");
            sb.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + team.Id + "'>详情</a>｜");
            sb.Append("<a href='Project_BianjiXiangmu.aspx?id=" + team.Id + "'>编辑</a>｜");
            // The link keeps the page number and the token, so the delete request redraws the same
            // page with the Session filter.
            sb.Append("<a href='Project_DangqianXiangmu.aspx?remove=" + team.Id + "&token=" + Token + "&pagenum=" + pages + "'  ask='确定删除本项目吗？' >删除</a>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        Literal2.Text = sb.ToString();

    }

    /// <summary>
    /// 判断是否已经成交
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool isExist(int id)
    {
        bool sold = false;
        // A team counts as sold when a paid order names it directly or when a paid order has a
        // detail row for it.
        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select o.*,d.id from orderdetail as d,[Order] as o where d.Teamid='" + id + "' and d.Order_id=o.Id and o.State='pay'");
        if (order.GetModelList("Team_id=" + id + " and State='pay'").Count > 0 || ds.Tables[0].Rows.Count > 0)
        {
            sold = true;
        }

        return sold;
    }
    private void addProject(int id)
    {
        Maticsoft.Model.Team model = teams.GetModel(id);
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="id"></param>
    private void delProject(int id)
    {
        // A sold team is kept and an error is shown; otherwise the team is deleted and success is
        // reported.
        bool sold = false;
        sold = isExist(id);
        if (sold)
        {
            SetError("项目已成交，不能删除,删除失败");
        }
        else
        {
            teams.Delete(id);
            SetSuccess("删除成功");
        }
    }
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // The new page index is stored in ViewState before the list is rebuilt for it.
        pages = AspNetPager1.CurrentPageIndex;
        getDangqian();
    }
}
