/*
 * Lists site users 50 per page, filtered by a username prefix, an email prefix and a city. The
 * first GET fills the city drop-down and renders. Every POST renders again with the submitted
 * filter values, and pager_PageChanged renders once more after the pager's index changes. PdbShow
 * builds the WHERE clause, writes the header into Literal3 and the rows into Literal1, and for
 * each row looks up the city name and counts paid orders.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using Pub_Class;
using System.Text;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Web;
using Utils;

public class WebPage_User : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.YongHu YongHu1;
    protected TextBox txtuser;
    protected TextBox txtemail;
    protected DropDownList ddlcity;
    protected HtmlInputSubmit saixuan;
    protected Literal Literal3;
    protected Literal Literal1;
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected UserControls_FooterControl FooterControl1;

    public UserInfo user=new UserInfo();
    /// <summary>
    /// Used for each listed user to count that user's paid orders.
    /// </summary>
    Order orderBll = new Order();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "user";

        if (!Page.IsPostBack)
        {
            selectedvalue();
            PdbShow();
        }

        // A pager click is also a POST, so the list renders here and again in pager_PageChanged;
        // the second render reflects the new page index.
        if (Request.HttpMethod == "POST")
        {
            PdbShow();
        }


    }


    #region 筛选查询
    private void PdbShow()
    {
        // " 1=1 " lets every optional filter below begin with " and".
        string sql = " 1=1 ";
        if (txtuser.Text != "")
        {
            // Doubling single quotes keeps the typed text inside the SQL string literal, and the
            // trailing % makes it a prefix match; for example, "li" gives Username like 'li%'.
            sql += " and Username like '" + txtuser.Text.Replace("'", "''") + "%'";
        }
        if (txtemail.Text != "")
        {
            sql += " and Email like '" + txtemail.Text.Replace("'", "''") + "%'";
        }
        if (ddlcity.SelectedValue != "")
        {
            int cityId;
            // "0" is the "全部城市" item, so it adds no filter; a non-numeric value is also skipped.
            if (ddlcity.SelectedValue != "0" && int.TryParse(ddlcity.SelectedValue, out cityId))
            {
                sql += " and City_id=" + cityId;
            }
        }


        StringBuilder colSb = new StringBuilder();
        #region 列表标题
        StringBuilder htmlbuilder = new StringBuilder();

        htmlbuilder.Append("<tr >");
        htmlbuilder.Append("<th width='20px'>" + "ID" + "</td>");
        htmlbuilder.Append("<th width='200px'>" + "Email/用户名" + "</td>");
        htmlbuilder.Append("<th width='90px' nowrap>" + "姓名/城市" + "</td>");
        htmlbuilder.Append("<th width='40px'>" + "余额" + "</td>");
        htmlbuilder.Append("<th width='40px'>" + "邮编" + "</td>");
        htmlbuilder.Append("<th width='120px'>" + "注册时间" + "</td>");
        htmlbuilder.Append("<th width='80px'>" + "购买次数" + "</td>");
        htmlbuilder.Append("<th width='100px'>" + "联系电话" + "</td>");
        htmlbuilder.Append("<th width='120px'>" + "操作" + "</td>");
        htmlbuilder.Append("</tr>");

        Literal3.Text = htmlbuilder.ToString();
        #endregion

        #region 列表内容
        int recordCount;
        StringBuilder rows = new StringBuilder();
        // Page size is fixed at 50, with the newest Create_time first; recordCount receives the
        // total number of matching users.
        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Page(50, pager.CurrentPageIndex, "[User]", sql, "  Create_time desc", "*", out  recordCount);
        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[0].Rows[i];
                    Category cityBll = new Category();
                    // City names come from Category by City_id, so a City_id that does not parse
                    // as an integer throws here; when no model comes back, the row shows "全部城市".
                    Maticsoft.Model.Category cityModel = cityBll.GetModel(int.Parse(dr["City_id"].ToString()));
                    // Striping follows the loop index, so even indexes, starting at 0, get class
                    // "alt"; each row's element id ends with the user's id.
                    if (i % 2 != 0)
                    {
                        rows.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                    }
                    else
                    {
                        rows.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");
                    }


                    rows.Append("<td>" + dr["Id"].ToString() + "</td>");
                    // User-entered text fields are HTML-encoded before they go into the markup.
                    rows.Append("<td>" + Server.HtmlEncode(dr["Email"].ToString()) + "<br/>" + Server.HtmlEncode(dr["Username"].ToString()) + "</td>");
                    if (cityModel != null)
                    {
                        rows.Append("<td>" + Server.HtmlEncode(dr["Realname"].ToString()) + "<br/>" + cityModel.Name + "</td>");
                    }
                    else
                    {
                        rows.Append("<td>" + Server.HtmlEncode(dr["Realname"].ToString()) + "<br/>全部城市</td>");
                    }
                    rows.Append("<td><span class='currency'>" + dr["Money"].ToString() + "</span></td>");
                    rows.Append("<td>" + Server.HtmlEncode(dr["Zipcode"].ToString()) + "</td>");
                    rows.Append("<td>" + dr["Sns"].ToString() + "<br/>" + dr["Create_time"].ToString() + "</td>");
                    // Runs one order query per listed user and counts rows whose State is 'pay'.
                    rows.Append("<td>" + orderBll.GetModelList("State='pay' and User_id=" + dr["id"].ToString()).Count + "</td>");
                    rows.Append("<td>" + Server.HtmlEncode(dr["Mobile"].ToString()) + "</td>");
                    rows.Append("<td class='op'>");
                    rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + dr["Id"].ToString() + "'>" + "详情" + "</a>｜");
                    rows.Append("<a href='User_Bianji.aspx?id=" + dr["Id"].ToString() + "'>" + "编辑" + "</a>");
                    rows.Append("</td>");
                    rows.Append("</tr>");
                }
            }
        }

        #endregion
        // The pager's total is set after the rows are built, from the count returned by the paging
        // query.
        pager.RecordCount = recordCount;
        Literal1.Text = rows.ToString();

    }
    #endregion


    #region 变量



    /// <summary>
    /// 赋值城市
    /// </summary>
    private void selectedvalue()
    {
        StringBuilder sbr = new StringBuilder();

        // CityList supplies the cities; each row's "id" becomes the item value and "Name" its
        // text.
        System.Data.DataTable dtCity = CityList;
        // Index 0 holds "全部城市" with value "0", which PdbShow treats as no city filter.
        ddlcity.Items.Insert(0, new ListItem("全部城市", "0"));

        for (int i = 0; i < dtCity.Rows.Count; i++)
        {
            sbr.Append("<option value='" + dtCity.Rows[i]["id"].ToString() + "' >" + dtCity.Rows[i]["Name"].ToString() + "</option>");
            ddlcity.Items.Add(new ListItem(dtCity.Rows[i]["Name"].ToString(), dtCity.Rows[i]["id"].ToString()));
        }

    }
    #endregion

    /// <summary>
    /// Renders again once the pager has moved to the chosen page.
    /// </summary>
    protected void pager_PageChanged(object sender, EventArgs e)
    {
        PdbShow();
    }
}
