/*
 * Lists coupons whose Expire_time is before the database's current time, with their team and user,
 * one pager page at a time. The filter text lives in ViewState through sqlWhere, so Search can
 * narrow it by team id and/or coupon id. Later page changes keep that narrowing. getYiGou is the
 * single renderer: it runs on first load, after each search, and on every page change.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Text;

public partial class Admin_Youhui_YiGou : Maticsoft.Web.SystemBBasePage
{
    public Maticsoft.BLL.Coupon coup = new Maticsoft.BLL.Coupon();
    public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "youhuiquan";
        if (!Page.IsPostBack)
        {
            getYiGou();
        }
        // The search button is detected by its posted value rather than a click handler. This runs
        // during Load, before the pager's page-change event.
        if (Request["btnselect"] == "筛选")
        {
            Search();
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    public void Search()
    {
        string teamid = txtteamid.Text;
        string couponid = txtcouponid.Text;
        // There are four cases: team only, coupon only, both, or neither, and every case keeps the
        // expiry condition. A non-numeric team id makes Convert.ToInt32 throw.
        if (teamid != "" && couponid == "")
        {
            sqlWhere = " Expire_time<GetDate() and Team_id=" + Convert.ToInt32(teamid) + "";
        }
        else if (teamid == "" && couponid != "")
        {
            // Coupon ids are compared as quoted text, with embedded quotes doubled.
            sqlWhere = " Expire_time<GetDate() and Id='" + couponid.Replace("'", "''") + "'";
        }
        else if (teamid != "" && couponid != "")
        {
            sqlWhere = " Expire_time<GetDate() and Id='" + couponid.Replace("'", "''") + "' and Team_id=" + Convert.ToInt32(teamid) + "";
        }
        else
        {
            sqlWhere = " Expire_time<GetDate() ";
        }
        getYiGou();
    }

    /// <summary>
    /// 页码
    /// </summary>
    public int pages
    {
        set
        {
            // Kept in ViewState so it survives postbacks; the getter returns 1 until a render has
            // set it.
            this.ViewState["pages"] = value;
        }
        get
        {
            if (this.ViewState["pages"] != null)
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            else
                return 1;
        }
    }

    /// <summary>
    /// 筛选
    /// </summary>
    public string sqlWhere
    {
        set
        {
            this.ViewState["sqlWhere"] = value;
        }
        get
        {
            // Before any search, the filter defaults to expired coupons only.
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString();
            else
                return " Expire_time<GetDate()";
        }
    }

    private void getYiGou()
    {
        StringBuilder header = new StringBuilder();

        header.Append("<tr>");
        header.Append("<th width='100'>编号</th>");
        header.Append("<th width='440'>项目</th>");
        header.Append("<th width='180'>用户</th>");
        header.Append("<th width='140'>过期日期</th>");
        header.Append("</tr>");

        StringBuilder rows = new StringBuilder();
        Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        int totalCount = 0;
        // Fetches one page in Id-descending order; totalCount is then handed to the pager so it
        // can draw its page links.
        List<Maticsoft.Model.Coupon> couponList = coup.SearchCoupon(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Id desc", sqlWhere, out totalCount);

        AspNetPager1.RecordCount = totalCount;
        pages = AspNetPager1.CurrentPageIndex;
        int i = 0;
        foreach (Maticsoft.Model.Coupon coupon in couponList)
        {
            // i is tested before it is incremented, so the first row gets class alt and rows
            // alternate from there.
            if (i % 2 != 0)
            {
                rows.Append("<tr>");
            }
            else
            {
                rows.Append("<tr class='alt'>");
            }
            i++;
            rows.Append("<td>" + coupon.Id + "</td>");
            // GetModelList is called once to test for a match and again to write it. Each matching
            // team adds a cell, and no match writes an empty placeholder cell.
            if (teambll.GetModelList("Id=" + coupon.Team_id + "").Count > 0)
            {
                foreach (Maticsoft.Model.Team team in teambll.GetModelList("Id=" + coupon.Team_id + ""))
                {
                    rows.Append("<td>" + team.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=ZTNA==' target='_blank'>" + HttpUtility.HtmlEncode(team.Title) + "</a>)</td>");
                }
            }
            else
            {
                rows.Append("<td>(&nbsp;)</td>");
            }
            // Users follow the same pattern: email and username for each match, or a no-user text.
            if (ubll.GetModelList("Id=" + coupon.User_id + "").Count > 0)
            {
                foreach (Maticsoft.Model.UserInfo user in ubll.GetModelList("Id=" + coupon.User_id + ""))
                {
                    rows.Append("<td nowrap>" + HttpUtility.HtmlEncode(user.Email) + "<br/>" + HttpUtility.HtmlEncode(user.Username) + "</td>");
                }
            }
            else
            {
                rows.Append("<td nowrap>(暂无用户)</td>");
            }
            rows.Append("<td nowrap>" + coupon.Expire_time + "</td>");

            rows.Append("</tr>");
        }

        // The header and the body go to separate literals, so the markup decides where each one
        // sits.
        Literal1.Text = header.ToString();
        Literal2.Text = rows.ToString();
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getYiGou();
    }
}
