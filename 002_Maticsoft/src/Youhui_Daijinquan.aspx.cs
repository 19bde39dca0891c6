/*
 * Admin page that lists card records with filters, deletion and a spreadsheet download. The filter
 * condition lives in the sql field, which starts as " 1=1 " on every request. The filter button
 * appends conditions, and a token-checked delete link carries the page and the DES-encrypted
 * condition. getZhuangtai renders the current page into two Literal controls. The download button
 * builds its own condition from the same inputs and writes a whole HTML table as an attachment,
 * ending the response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utils;
using Maticsoft.Web.PageIndex;
using DallaVan.Web.WebPage.UserControls;
using System.Text;
using Wuqi.Webdiyer;

using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;

public class WebPage_Youhui_Daijinquan : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.Youhui Youhui1;
    protected TextBox txtteamid;
    protected TextBox txtparent;
    protected TextBox txtcode;
    protected DropDownList ddlstate;
    protected Literal Literal1;
    protected Literal Literal2;
    protected AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Page size comes from PageIndex.pageIndex converted to an int.
    /// </summary>
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    /// <summary>
    /// The WHERE fragment shared by the filter, the grid and the delete link. Starting with 1=1
    /// lets every added filter begin with "and".
    /// </summary>
    private string sql = " 1=1 ";
    private Maticsoft.BLL.Card card = new Maticsoft.BLL.Card();

    private Maticsoft.BLL.Partner partnerBll = new Maticsoft.BLL.Partner();
    private Maticsoft.Model.Partner partner = new Maticsoft.Model.Partner();

    /// <summary>
    /// 页面起始
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "youhuiquan";
        if (!IsPostBack)
        {
            //删除
            if (Request.QueryString["cardremove"] != null && IsToken)
            {
                cardremove(Request.QueryString["cardremove"].ToString());
                if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "") AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
                // A decrypted condition is used only when ParseWhere recognises its shape;
                // otherwise the default stays.
                if (Request.QueryString["where"] != null && Request.QueryString["where"].ToString() != "") sql = ParseWhere(Maticsoft.DBUtility.DESEncrypt.Decrypt(Request.QueryString["where"].ToString(), "type"), sql);
            }
        }
        if (Request.HttpMethod == "POST")
        {
            // The buttontype form field tells the filter and download buttons apart.
            if (Request.Form["buttontype"].ToString() == "筛选")//筛选按钮
            {
                // If every filter input is empty, the condition resets to " 1=1 ".
                if (txtteamid.Text != "" || txtparent.Text != "" || txtcode.Text != "" || ddlstate.SelectedValue != "")
                {
                    if (txtteamid.Text != "")
                    {
                        // Ids pass through Helper.GetInt with default 0, so only a number reaches
                        // the SQL. Text values have their quotes doubled.
                        sql = sql + " and Team_id=" + Helper.GetInt(txtteamid.Text, 0) + " ";
                    }
                    if (txtparent.Text != "")
                    {
                        sql = sql + " and Partner_id=" + Helper.GetInt(txtparent.Text, 0) + " ";
                    }
                    if (txtcode.Text != "")
                    {
                        sql = sql + " and  code='" + txtcode.Text.Replace("'", "''") + "' ";
                    }
                    if (ddlstate.SelectedValue != "")
                    {
                        sql = sql + " and consume='" + ddlstate.SelectedValue.Replace("'", "''") + "' ";
                    }
                }
                else
                {
                    sql = " 1=1 ";
                }
            }
            if (Request.Form["buttontype"].ToString() == "下载")
            {
                string teamid = txtteamid.Text;
                string partnerid = txtparent.Text;
                string code = txtcode.Text;
                string state = ddlstate.SelectedValue;
                downCard(teamid, partnerid, code, state);
            }
        }
        getZhuangtai();
    }

    /// <summary>
    /// 还原列表筛选条件（仅支持筛选按钮拼出的项目编号、商户编号、代号、状态）
    /// </summary>
    private static string ParseWhere(string where, string fallback)
    {
        // Accepts only the exact shape the filter button builds, with conditions in the order
        // Team_id, Partner_id, code, consume, each optional. For example, " 1=1  and Team_id=5 "
        // passes, while anything else returns fallback; a null input is checked as an empty
        // string.
        return System.Text.RegularExpressions.Regex.IsMatch(where ?? "", @"^ 1=1 ( and Team_id=-?\d+ )?( and Partner_id=-?\d+ )?( and  code='([^']|'')*' )?( and consume='([^']|'')*' )?$") ? where : fallback;
    }

    /// <summary>
    /// 绑定table
    /// </summary>
    private void getZhuangtai()
    {
        StringBuilder header = new StringBuilder(), rows = new StringBuilder();
        header.Append("<tr >");
        header.Append("<th width='120'>ID</th>");
        header.Append("<th width='40'>面额</th>");
        header.Append("<th width='120'>代号</th>");
        header.Append("<th width='80'>有效期限</th>");
        header.Append("<th width='100'>状态</th>");
        header.Append("<th width='380'>商户名称</th>");
        header.Append("<th width='40'>操作</th>");
        header.Append("</tr>");
        int recordCount = 0;
        // Fetches one page of the card table, newest Begin_time first. RecordCount is set only
        // when rows come back.
        DataTable dt = DbHelperSQL.GetDataTableByPager(pageSize, AspNetPager1.CurrentPageIndex, "Begin_time desc", sql, "card", out recordCount);
        if (dt.Rows.Count > 0)
        {
            AspNetPager1.RecordCount = recordCount;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Even indices get the alt class, so the first row is alt.
                if (i % 2 != 0)
                {
                    rows.Append("<tr>");
                }
                else
                {
                    rows.Append("<tr class='alt'>");
                }
                rows.Append("<td>" + dt.Rows[i]["Id"] + "</td>");
                rows.Append("<td nowrap>" + dt.Rows[i]["Credit"] + "</td>");
                rows.Append("<td nowrap>" + dt.Rows[i]["Code"] + "</td>");
                rows.Append("<td nowrap>" + dt.Rows[i]["Begin_time"] + "<br/>" + dt.Rows[i]["End_time"] + "</td>");
                string consume = dt.Rows[i]["consume"].ToString();
                // consume Y shows 已用 and N shows 未用; any other value leaves the cell blank.
                switch (consume)
                {
                    case "Y": rows.Append("<td nowrap>已用</td>"); break;
                    case "N": rows.Append("<td nowrap>未用</td>"); break;
                    default: rows.Append("<td nowrap></td>"); break;
                }
                // Looks up the partner once per row. A missing id or a missing partner shows 暂未商户.
                if (dt.Rows[i]["Partner_id"] != null && dt.Rows[i]["Partner_id"].ToString() != "")
                {
                    partner = partnerBll.GetModel(Convert.ToInt32(dt.Rows[i]["Partner_id"].ToString()));
                    if (partner != null)
                    {
                        rows.Append("<td>" + partner.Username + "</td>");
                    }
                    else
                    {
                        rows.Append("<td>暂未商户</td>");
                    }
                }
                else
                {
                    rows.Append("<td>暂未商户</td>");
                }


                rows.Append("<td class='op' nowrap>");
                // The delete link carries the token, the current page and the encrypted sql, so
                // the list can be restored after deletion.
                rows.Append("<a class=\"remove-record\" href='Youhui_Daijinquan.aspx?cardremove=" + dt.Rows[i]["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "&where=" + Maticsoft.DBUtility.DESEncrypt.Encrypt(sql, "type") + "'>删除</a>");
                rows.Append("</td>");
                rows.Append("</tr>");
            }
        }
        this.Literal1.Text = header.ToString();
        this.Literal2.Text = rows.ToString();
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="id">团购券Id</param>
    private void cardremove(string id)
    {
        // Deletes the card, then redirects to the bare page URL, ending the response.
        card.Delete(id);
        this.SetSuccess("删除成功!");
        Response.Redirect("Youhui_Daijinquan.aspx", true);
    }

    /// <summary>
    /// 分页代码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
      
            // Re-renders with whatever condition sql holds for this request.
            getZhuangtai();
    }

    /// <summary>
    /// 下载
    /// </summary>
    /// <param name="teamid">团购id</param>
    /// <param name="partnerid">商户id</param>
    /// <param name="code">代号</param>
    /// <param name="state">状态</param>
    private void downCard(string teamid, string partnerid, string code, string state)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<html>");
        sb.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
        sb.Append("<body><table border='1'>");
        sb.Append("<tr>");
        sb.Append("<td>ID</td>");
        sb.Append("<td>编号</td>");
        sb.Append("<td>代号</td>");
        sb.Append("<td>面额</td>");
        sb.Append("<td>实际抵用金额</td>");
        sb.Append("</tr>");
        // Builds its own condition with the same rules as the filter button.
        string strWhere = " 1=1 ";
        if (teamid != "")
        {
            strWhere = strWhere + " and Team_id=" + Helper.GetInt(teamid, 0);
        }
        if (partnerid != "")
        {
            strWhere = strWhere + " and Partner_id=" + Helper.GetInt(partnerid, 0);
        }
        if (code != "")
        {
            strWhere = strWhere + " and Code='" + code.Replace("'", "''") + "'";
        }
        if (state != "")
        {
            strWhere = strWhere + " and consume='" + state.Replace("'", "''") + "'";
        }

        Maticsoft.BLL.Card cardBll = new Maticsoft.BLL.Card();
        DataSet ds = cardBll.GetList(strWhere);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    sb.Append("<tr>");
                    // The first column is a running number starting at 1, and the second is the
                    // card id.
                    sb.Append("<td>" + (i + 1).ToString() + "</td>");
                    sb.Append("<td>" + row["id"].ToString() + "</td>");
                    sb.Append("<td>" + row["Code"].ToString() + "</td>");
                    sb.Append("<td>" + row["Credit"].ToString() + "</td>");
                    Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                    // A card with no order, or order id 0, shows 未使用. Otherwise the shown amount
                    // is the smaller of the card's Credit and the order's Price: credit 50 with
                    // price 30 shows 30, and credit 20 with price 30 shows 20.
                    if (row["Order_id"] == null || row["Order_id"].ToString() == "" || int.Parse(row["Order_id"].ToString()) == 0)
                    {
                        sb.Append("<td>未使用</td>");
                    }
                    else
                    {
                        Maticsoft.Model.Order ordermodel = order.GetModel(int.Parse(row["Order_id"].ToString()));
                        float creditFloat = float.Parse(row["Credit"].ToString());
                        float priceFloat = float.Parse(ordermodel.Price.ToString());
                        if (priceFloat >= creditFloat)
                        {
                            sb.Append("<td>" + creditFloat + "</td>");
                        }
                        else
                        {
                            sb.Append("<td>" + priceFloat + "</td>");
                        }
                    }
                    sb.Append("</tr>");
                }
            }
        }

        sb.Append("</table></body></html>");
        // Clears prior output so only the table is sent. The file is named card_yyyy-MM-dd.xls,
        // URL-encoded, and Response.End stops the normal page rendering.
        Response.ClearHeaders();
        Response.Clear();
        Response.Expires = 0;
        Response.Buffer = true;
        Response.AddHeader("Accept-Language", "zh-tw");
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
        Response.ContentType = "Application/octet-stream";
        Response.Write(sb.ToString());
        Response.End();
    }
}
