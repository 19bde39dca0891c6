/*
 * Admin list of team deals that are running now, paged with AspNetPager and optionally narrowed to
 * one team type by the team_type query value. OnLoad first handles a token-checked removal
 * request. It then marks which tab is current, stores the filter in the ViewState-backed sqlWhere
 * and builds the table through getDangqian. getDangqian fetches one page through Team.SearchTeam
 * and writes the header and row HTML into two literals. delProject refuses the removal when the
 * team has paid orders or order details, and reports the outcome through SetError or SetSuccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using Maticsoft.Web.PageIndex;
using Maticsoft.DBUtility;
using Maticsoft.Web;
using Maticsoft.BLL;
using Maticsoft.Model;

public class WebPage_Project_DangqianXiangmu : TeamBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Project Project1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
    public Maticsoft.BLL.orderdetail orderdetailbll = new Maticsoft.BLL.orderdetail();
    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();

    private string dataTime = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>
    /// Tab classes: style marks the unfiltered tab, and style1 to style3 mark the normal, seconds
    /// and goods types; only the chosen one is set to "current".
    /// </summary>
    public string style = "";
    public string style1 = "";
    public string style2 = "";
    public string style3 = "";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "program";
        // Removal runs only when IsToken holds; int.Parse throws on a non-numeric remove value.
        // The pageIndex echoed back by the delete link returns the pager to the page the user was
        // viewing.
        if (Request.QueryString["remove"] != null && IsToken)
        {
            delProject(int.Parse(Request.QueryString["remove"].ToString()));
            //记录查询参数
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

            // Quotes are doubled before the value goes into the SQL literal, so a type of a'b
            // becomes 'a''b'. The filter keeps the same current-time window as the default.
            sqlWhere = "End_time >=GetDate()  and Begin_time <=GetDate() and  Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "' ";
        }
        else
        { 
            // Without team_type the default window from sqlWhere applies and the all-items tab is
            // marked.
            style="current";
        }
            // The table is built on every request, postbacks included. On a pager postback OnLoad
            // runs before AspNetPager1_PageChanged, which then rebuilds the table for the new page
            // index.
            getDangqian();

    }
    /// <summary>
    /// Page index last rendered, kept in ViewState; it reads as 1 until getDangqian first stores a
    /// value.
    /// </summary>
    public int pages
    {
        get
        {
            if (this.ViewState["pages"] != null)
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            else
                return 1;
        }
        set
        {
            this.ViewState["pages"] = value;
        }
    }
    /// <summary>
    /// Filter handed to SearchTeam, kept in ViewState so it survives postbacks. With nothing
    /// stored, it selects teams whose begin time has passed and whose end time has not.
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString();
            else
                return " End_time >=GetDate() and Begin_time <=GetDate() ";
        }   
        set
        {
            this.ViewState["sqlWhere"] = value;
        }
    }

    private void getDangqian()
    {
        Literal1.Text = "<tr ><th width='40'>ID</th><th width='400'>项目名称</th><th width='80' nowrap>类别</th>"
        + "<th width='100'>日期</th>"
        + "<th width='50'>成交</th>"
        + "<th width='60' nowrap>价格</th>"
        + "<th width='140'>操作</th>"
        + "</tr>";

        StringBuilder rows = new StringBuilder();
        Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category cateModel = new Maticsoft.Model.Category();
        int count = 0;
        // team_type is URL-encoded and appended to each delete link, so the filter survives the
        // reload that performs the removal.
        string teamType = Request.QueryString["team_type"];
        string teamTypeQuery = teamType != null ? "&team_type=" + HttpUtility.UrlEncode(teamType) : "";
        // count comes back as the total number of matching teams, which the pager needs to size
        // its page list. Rows are ordered by Sort_order, then by latest End_time.
        List<Maticsoft.Model.Team> listTeam = teams.SearchTeam(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Sort_order desc,End_time desc", sqlWhere, ref count);
        AspNetPager1.RecordCount = count;
        pages = AspNetPager1.CurrentPageIndex;
        int i = 0;
        foreach (Maticsoft.Model.Team model in listTeam)
        {
            // Striping starts with the alt class: rows 0, 2, 4 and so on get class='alt'.
            if (i % 2 != 0)
            {
                rows.Append("<tr>");
            }
            else
            {
                rows.Append("<tr class='alt'>");
            }
            i++;
            rows.Append("<td>" + model.Id + "</a></td>");
            // Only the three known types produce a title cell, each prefixed with its label and
            // linked to the public team page; any other type appends no cell here.
            switch (model.Team_type)
            { 
                case "normal":
                    rows.Append("<td>[团购]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                    break;
                case "seconds":
                    rows.Append("<td>[秒杀]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                    break;
                case "goods":
                    rows.Append("<td>[热销]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                    break;
            }
            
            // When both ids are 0 the deal covers all cities. Otherwise the city and group names
            // are looked up separately as Category records: a missing city shows the all-cities
            // label and a missing group shows a blank.
            if (model.Group_id == 0 && model.City_id == 0)
            {
                rows.Append("<td nowrap>全部城市<br/></td>");
            }
            else
            {
                rows.Append("<td nowrap>");
                cateModel = cate.GetModel(model.City_id);
                if (cateModel != null)
                {
                    rows.Append(cateModel.Name);
                }
                else
                {
                    rows.Append("全部城市");
                }
                rows.Append("<br/>");
                cateModel = cate.GetModel(model.Group_id);
                if (cateModel != null)
                {
                    rows.Append(cateModel.Name);
                }
                else
                {
                    rows.Append("&nbsp;");
                }
                rows.Append("</td>");
            }
            
            rows.Append("<td nowrap>" + model.Begin_time + "<br/>" + model.End_time + "</td>");
            // Rendered as Now_number/Min_number, for example 12/10.
            rows.Append("<td nowrap>" + model.Now_number + "/" + model.Min_number + "</td>");
            rows.Append("<td nowrap><span class='money'>¥</span>" + model.Market_price + "<br/><span class='money'>¥</span>" + model.Team_price + "</td>");
            rows.Append("<td class='op' nowrap>");
            rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + model.Id + "'>详情</a>｜");
            rows.Append("<a href='Project_BianjiXiangmu.aspx?id=" + model.Id + "'>编辑</a>｜");
            // The delete link carries the token, the current page and the type filter back to
            // OnLoad; the ask attribute holds the confirmation question.
            rows.Append("<a href='Project_DangqianXiangmu.aspx?remove=" + model.Id + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + teamTypeQuery + "'  ask='确定删除本项目吗？' >删除</a>");
            rows.Append("</td>");
            rows.Append("</tr>");
        }
        Literal2.Text = rows.ToString();

    }
    /// <summary>
    /// A team counts as sold when it has an order with State 'pay' or any orderdetail row, and only
    /// then is deletion refused. The orderdetail lookup is skipped once a paid order is found.
    /// </summary>
    private void delProject(int id)
    {
        bool hasSales = false;
        if (orderbll.GetModelList("Team_id=" + id + " and State='pay'").Count > 0)
        {
            hasSales = true;
        }
        else
        {
            if (orderdetailbll.GetModelList("Teamid=" + id).Count > 0)
                hasSales = true;
            else
                hasSales = false;
        }
        if (hasSales)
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
    /// Rebuilds the table after the pager has set CurrentPageIndex to the chosen page.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getDangqian();
    }
}
