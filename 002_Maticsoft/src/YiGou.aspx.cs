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
        // Runs on every request where the filter button posted its value, after the first-load
        // list, so the filtered list replaces it.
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
        if (teamid != "" && couponid == "")
        {
            // Convert.ToInt32 throws FormatException when the team id box holds something other
            // than a whole number.
            sqlWhere = " Expire_time<GetDate() and Team_id=" + Convert.ToInt32(teamid) + "";
        }
        else if (teamid == "" && couponid != "")
        {
            // Coupon ids are compared as text, with single quotes doubled to keep them inside the
            // literal.
            sqlWhere = " Expire_time<GetDate() and Id='" + couponid.Replace("'", "''") + "'";
        }
        else if (teamid != "" && couponid != "")
        {
            sqlWhere = " Expire_time<GetDate() and Id='" + couponid.Replace("'", "''") + "' and Team_id=" + Convert.ToInt32(teamid) + "";
        }
        else
        {
            // With both boxes empty the filter falls back to every expired coupon.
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
            // Kept in ViewState so the value survives postbacks; it defaults to 1 when never set.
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
            // Kept in ViewState so a page change reuses the last filter instead of resetting it.
            this.ViewState["sqlWhere"] = value;
        }
        get
        {
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString();
            else
                return " Expire_time<GetDate()";
        }
    }

    private void getYiGou()
    {
        StringBuilder strList = new StringBuilder();

        strList.Append("<tr>");
        strList.Append("<th width='100'>编号</th>");
        strList.Append("<th width='440'>项目</th>");
        strList.Append("<th width='180'>用户</th>");
        strList.Append("<th width='140'>过期日期</th>");
        strList.Append("</tr>");

        StringBuilder strList2 = new StringBuilder();
        Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        int totalCount = 0;
        List<Maticsoft.Model.Coupon> couponList = new List<Maticsoft.Model.Coupon>();
        // Page size and index come from the pager, and totalCount comes back to set its record
        // count.
        couponList = coup.SearchCoupon(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Id desc", sqlWhere, out totalCount);

        AspNetPager1.RecordCount = totalCount;
        pages = AspNetPager1.CurrentPageIndex;
        int i = 0;
        foreach (Maticsoft.Model.Coupon model in couponList)
        {
            // Even-numbered rows (0, 2…) get the "alt" class.
            if (i % 2 != 0)
            {
                strList2.Append("<tr>");
            }
            else
            {
                strList2.Append("<tr class='alt'>");
            }
            i++;
            strList2.Append("<td>" + model.Id + "</td>");
            // The team list is queried twice per coupon, once to test for a match and once to
            // print it.
            if (teambll.GetModelList("Id=" + model.Team_id + "").Count > 0)
            {
                foreach (Maticsoft.Model.Team item in teambll.GetModelList("Id=" + model.Team_id + ""))
                {
                    strList2.Append("<td>" + item.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=ZTNA==' target='_blank'>" + HttpUtility.HtmlEncode(item.Title) + "</a>)</td>");
                }
            }
            else
            {
                strList2.Append("<td>(&nbsp;)</td>");
            }
            // Every matching user is printed in its own cell, so several matches widen the row.
            if (ubll.GetModelList("Id=" + model.User_id + "").Count > 0)
            {
                foreach (Maticsoft.Model.UserInfo item in ubll.GetModelList("Id=" + model.User_id + ""))
                {
                    strList2.Append("<td nowrap>" + HttpUtility.HtmlEncode(item.Email) + "<br/>" + HttpUtility.HtmlEncode(item.Username) + "</td>");
                }
            }
            else
            {
                strList2.Append("<td nowrap>(暂无用户)</td>");
            }
            strList2.Append("<td nowrap>" + model.Expire_time + "</td>");

            strList2.Append("</tr>");
        }

        Literal1.Text = strList.ToString();
        Literal2.Text = strList2.ToString();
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
