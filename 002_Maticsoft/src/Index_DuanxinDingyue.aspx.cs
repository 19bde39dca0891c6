/*
 * Lists SMS subscriptions for administrators, paged and filtered by city and mobile number, with a
 * delete link on each row. The filter is rebuilt on every request in the sql field: from the query
 * string after a delete, and from the two text boxes on any POST. cityFilter and mobileFilter keep
 * the applied values, so each delete link can carry the page index and filters back and the list
 * reopens where it was. getDuanxin renders the header into Literal1 and the rows into Literal2.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Security;
using Maticsoft.DBUtility;

public class WebPage_Index_DuanxinDingyue : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected System.Web.UI.WebControls.TextBox txtcity;
    protected System.Web.UI.WebControls.TextBox txtmobile;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Rows per page, read from a shared setting and applied to the pager on each render.
    /// </summary>
    int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    /// <summary>
    /// Base condition that the Add methods append to; each request's page instance starts from it
    /// again.
    /// </summary>
    string sql = "1=1 and Enable='Y'  ";
    string cityFilter = "";
    string mobileFilter = "";
    Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
    Maticsoft.Model.Category categoryModel = new Maticsoft.Model.Category();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // Deletion needs the page token, which every delete link includes.
        if (Request.QueryString["remove"] != null && IsToken)
        {
            Maticsoft.BLL.Smssubscribe bll = new Maticsoft.BLL.Smssubscribe();
            bll.Delete(int.Parse(Request.QueryString["remove"].ToString()));
            SetSuccess("删除成功");
            if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            if (Request.QueryString["city"] != null && Request.QueryString["city"].ToString() != "")
                AddCityFilter(Request.QueryString["city"].ToString());
            if (Request.QueryString["mobile"] != null && Request.QueryString["mobile"].ToString() != "")
                AddMobileFilter(Request.QueryString["mobile"].ToString());
        }
        // Any postback, including a page change, reapplies the text box filters so the list keeps
        // its filter.
        if (Request.HttpMethod == "POST")
        {
            if (txtcity.Text != "")
            {
                AddCityFilter(txtcity.Text);
            }
            if (txtmobile.Text != "")
            {
                AddMobileFilter(txtmobile.Text);
            }
        }
        getDuanxin();
    }

    private void AddCityFilter(string value)
    {
        int cityId;
        // Non-numeric input adds nothing. For example, 12 gives and City_id=12, while abc leaves
        // the filter unchanged.
        if (int.TryParse(value, out cityId))
        {
            sql += " and City_id=" + cityId;
            cityFilter = cityId.ToString();
        }
    }

    private void AddMobileFilter(string value)
    {
        // Matches the value anywhere in the number, with single quotes doubled. The raw value is
        // kept for the delete links.
        sql += " and Mobile like '%" + value.Replace("'", "''") + "%' ";
        mobileFilter = value;
    }
    #region getDuanxin
    private void getDuanxin()
    {
        StringBuilder allheader = new StringBuilder();
        StringBuilder html = new StringBuilder();
        allheader.Append("<tr >");
        allheader.Append("<th width='350'>手机号</td>");
        allheader.Append("<th width='80'>城市</td>");
        allheader.Append("<th width='350'>密钥</td>");
        allheader.Append("<th width='80'>操作</td>");
        allheader.Append("</tr>");
        int TotalCount = 0;
        // Newest subscriptions come first. TotalCount receives the match count over all pages.
        DataTable dt = Maticsoft.DBUtility.DbHelperSQL.GetDataTableByPager(pageSize, AspNetPager1.CurrentPageIndex, "Id desc", sql, "Smssubscribe", out TotalCount);
        AspNetPager1.RecordCount = TotalCount;
        AspNetPager1.PageSize = pageSize;
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i % 2 != 0)
                {
                    html.Append("<tr>");
                }
                else
                {
                    html.Append("<tr class='alt'>");
                }
                html.Append("<td>" + Server.HtmlEncode(dt.Rows[i]["Mobile"].ToString()) + "</td>");
                // An empty City_id, or one with no matching category, is shown as nationwide.
                if (dt.Rows[i]["City_id"] != null && dt.Rows[i]["City_id"].ToString() != "")
                {
                    categoryModel = categoryBll.GetModel(Convert.ToInt32(dt.Rows[i]["City_id"].ToString()));
                    if (categoryModel != null)
                    {
                        html.Append("<td>" + categoryModel.Name + "</td>");
                    }
                    else
                    {
                        html.Append("<td>全国</td>");
                    }
                }
                else
                {
                    html.Append("<td>全国</td>");
                }
                // The secret is shown only as its MD5 hash, not in plain form.
                html.Append("<td>" + FormsAuthentication.HashPasswordForStoringInConfigFile(dt.Rows[i]["Secret"].ToString(), "md5") + "</td>");
                // The link rebuilds the current view after deletion with the page index and
                // URL-encoded filters, which OnLoad reads back.
                html.Append("<td>" + "<a class=\"remove-record\" href='Index_DuanxinDingyue.aspx?remove=" + dt.Rows[i]["Id"] + "&token=" + Token + "&pageIndex=" + AspNetPager1.CurrentPageIndex + "&city=" + Server.UrlEncode(cityFilter) + "&mobile=" + Server.UrlEncode(mobileFilter) + "' >删除</a></td>");
                html.Append("</tr>");
            }
        }
        Literal1.Text = allheader.ToString();
        Literal2.Text = html.ToString();
    }
    #endregion

    #region AspNetPager1_PageChanged
    /// <summary>
    /// Control events run after OnLoad, so this second render overwrites the one from OnLoad with
    /// the newly selected page.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getDuanxin();
    }
    #endregion
}
