/*
 * Lists consultation questions and their replies from the V_GetAsk view, one table row each,
 * optionally filtered by a team number typed into txttitle. OnLoad builds a WHERE fragment in the
 * shared sql field and handles a delete link that carries a token. xiangmuDabiao then renders the
 * header into Literal1 and the body into Literal2, and passes the total count to the pager. Each
 * delete link carries the current page and the encrypted filter, so after a delete the same page
 * and filter are restored through ParseWhere.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Maticsoft.Web.PageValue;

using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Wuqi.Webdiyer;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Web.PageIndex;
using Maticsoft.BLL;
/// <summary>
/// 项目答复页
/// </summary>
public partial class WebPage_Index_XiangmuDabian : HelpBBasePage
{
    int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    /// <summary>
    /// WHERE fragment shared by OnLoad and xiangmuDabiao. Filters are appended as " and ..."
    /// clauses, so it must keep starting with 1=1.
    /// </summary>
    string sql = " 1=1 ";
    Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
    Ask ask = new Ask();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // On a POST the table is built here before the txttitle filter is added. The call at the
        // end of OnLoad rebuilds both literals with the filter applied.
        if (Request.HttpMethod == "POST")
        {
            xiangmuDabiao();
        }
        if (txttitle.Text != null && txttitle.Text != "")
        {

            try
            {
                // Convert.ToInt32 lets only a whole number into the clause. Text such as "abc"
                // throws, shows the error and leaves sql unfiltered.
                sql = sql + " and  Team_id=" + Convert.ToInt32(txttitle.Text);
            }
            catch (Exception ex)
            {
                SetError("对不起，您输入不正确，请重新输入!");
            }
        }
        if (!IsPostBack)
        {
            // Delete runs only on a first GET that has a del id and a valid token. A non-numeric
            // del makes int.Parse throw.
            if (Request["del"] != null && Request["del"].ToString() != "" && IsToken)
            {
                ask.Delete(int.Parse(Request["del"].ToString()));
                SetSuccess("删除成功！");
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    pager.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
                // The decrypted where is not appended as is; ParseWhere either rebuilds it or
                // keeps the current sql.
                if (Request.QueryString["where"] != null && Request.QueryString["where"].ToString() != "")
                    sql = ParseWhere(DESEncrypt.Decrypt(Request.QueryString["where"].ToString(), "DES_KEY_PLACEHOLDER"), sql);
            }
        }
        
        xiangmuDabiao();
    }
    /// <summary>
    /// 还原列表筛选条件（仅支持项目编号筛选）
    /// </summary>
    private static string ParseWhere(string where, string fallback)
    {
        // Accepts only "1=1" with at most one "and Team_id=N". For example, "1=1 and Team_id=42"
        // returns " 1=1  and  Team_id=42", a plain "1=1" returns " 1=1 ", and anything else
        // returns fallback.
        Match m = Regex.Match(where ?? "", @"^\s*1=1\s*(?:and\s+Team_id=(-?\d+))?\s*$", RegexOptions.IgnoreCase);
        if (!m.Success)
            return fallback;
        if (!m.Groups[1].Success)
            return " 1=1 ";
        int teamId;
        // TryParse fails for a number beyond int range, such as 99999999999, and that case also
        // returns fallback.
        if (!int.TryParse(m.Groups[1].Value, out teamId))
            return fallback;
        return " 1=1  and  Team_id=" + teamId;
    }
    /// <summary>
    /// 项目答复表
    /// </summary>
    private void xiangmuDabiao()
    {
        string strWhere = sql;
        StringBuilder strtitle = new StringBuilder();
        strtitle.Append("<tr >");
        strtitle.Append("<th width='260' style='height: 42px'>项目名称</th>");
        strtitle.Append("<th width='60' style='height: 42px'>咨询人</th>");
        strtitle.Append("<th width='200' style='height: 42px'>咨询</th>");
        strtitle.Append("<th width='200' style='height: 42px'>答复</th>");
        strtitle.Append("<th width='120' style='height: 42px'>操作</th>");
        strtitle.Append("</tr>");
        StringBuilder strtr = new StringBuilder();
        UserInfo users = new UserInfo();
        int recordCount = 0;
        // recordCount is filled by reference with the total number of matching rows and is handed
        // to the pager at the end.
        DataSet ds = DbHelperSQL.Page(30, pager.CurrentPageIndex, "V_GetAsk", strWhere, "", "*", ref recordCount);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    // Rows at an even index, starting with the first row, get class "alt".
                    if (i % 2 != 0)
                    {
                        strtr.Append("<tr>");
                    }
                    else
                    {
                        strtr.Append("<tr class='alt'>");
                    }
                    // One cell is added per matching team or user. When a lookup finds nothing,
                    // that row lacks the cell and its later cells shift left.
                    foreach (Maticsoft.Model.Team teamModel in teamBll.GetModelList("Id=" + row["Team_id"].ToString()))
                    {
                        strtr.Append("<td><a class=\"deal-title\" href=\"/team.aspx?id=" + row["Team_id"].ToString() + "\">" + teamModel.Title + "</a></td>");
                    }
                    foreach (Maticsoft.Model.UserInfo user in users.GetModelList("Id=" + row["User_id"].ToString()))
                    {  
                       strtr.Append("<td nowrap>" + Server.HtmlEncode(user.Username)  + "</td>");
                    }
                    
                    strtr.Append("<td><div style='overflow: hidden; width:200px;'>" + Server.HtmlEncode(row["Content"].ToString()) + "</div></td>");
                    strtr.Append("<td>" + row["Comment"].ToString() + "</td>");
                    // The delete link carries the token, the current page and the encrypted where,
                    // so OnLoad can restore the same view after deleting.
                    strtr.Append("<td class=\"op\" nowrap><a href=\"/webpage/Index-XiangmuDabianEdit.aspx?id=" + row["Id"].ToString() + "\">答复</a>｜<a href=\"Index-XiangmuDabian.aspx?del=" + row["Id"].ToString() + "&token=" + Token + "&pageIndex=" + pager.CurrentPageIndex + "&where=" + DESEncrypt.Encrypt(strWhere, "DES_KEY_PLACEHOLDER") + "\" class=\"remove-record\">删除</a></td>");
                    strtr.Append("</tr>");
                }
            }
        }
        Literal1.Text = strtitle.ToString();
        Literal2.Text = strtr.ToString();
        pager.RecordCount = recordCount;       
    }
    protected void pager_PageChanged(object sender, EventArgs e)
    {
        // OnLoad has already run and added the txttitle filter to sql, so the newly selected page
        // keeps that filter.
        xiangmuDabiao();
    }
}
