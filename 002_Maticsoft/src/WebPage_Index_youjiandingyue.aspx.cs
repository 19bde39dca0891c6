/*
 * Lists mail subscription records from the Mailer table one pager page at a time, filtered by the
 * city id and email prefix typed into txtcity and txtemail. It writes the table header and rows as
 * HTML into Literal1 and Literal2. A first GET that carries remove and a valid token deletes that
 * record, then restores the page index, city and email from the query string. The per-row delete
 * links use this to bring the user back to the same filtered page. Paging events rebuild the
 * listing through getYoujianDingyue.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Web.PageIndex;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Maticsoft.Web;

public partial class WebPage_Index_youjiandingyue : SystemBBasePage
{
    /// <summary>
    /// Rows per page handed to DbHelperSQL.Page, read from PageIndex.pageIndex.
    /// </summary>
    private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    /// <summary>
    /// The WHERE seed is always true, so each filter can be appended starting with "and".
    /// </summary>
    private string sql = " 1=1 ";//条件

    #region 定义实例
    Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();

    #endregion

    #region 页面初始化
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.HeaderControl1.Select = "index";

        if (!IsPostBack)
        {
            //根据id删除
            if (Request.QueryString["remove"] != null && IsToken)
            {
                delete(int.Parse(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                 // Restoring pager and filter values from the link before the listing is built
                 // makes the rebuilt page match the one the delete came from.
                 if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    pager.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
                if (Request.QueryString["city"] != null && Request.QueryString["city"].ToString() != "")
                    txtcity.Text = Request.QueryString["city"].ToString();
                if (Request.QueryString["email"] != null && Request.QueryString["email"].ToString() != "")
                    txtemail.Text = Request.QueryString["email"].ToString();
            }
        }

        if (Request.HttpMethod == "POST")
        {
            
            getYoujianDingyue();
        }
            getYoujianDingyue();
    }
    #endregion

    #region 获取邮件记录
    private void getYoujianDingyue()
    {
        if(txtcity.Text!=null&&txtcity.Text!="")
        {
            int cityId;
            // A city value that is not an integer is ignored instead of becoming a filter.
            if (int.TryParse(txtcity.Text, out cityId))
                sql += " and City_id=" + cityId + " ";
        }

        if(txtemail.Text!=null&&txtemail.Text!="")
        {

            // Matches addresses that begin with the typed text. Single quotes are doubled, so
            // o'neil becomes 'o''neil%' inside the SQL string.
            sql += " and email like '"+txtemail.Text.Replace("'", "''")+"%' ";
        }

        StringBuilder header = new StringBuilder();
        StringBuilder rows = new StringBuilder();
        header.Append("<tr >");
        header.Append("<th width='350'>邮件地址</th>");
        header.Append("<th width='80'>城市</th>");
        header.Append("<th width='350'>密钥</th>");
        header.Append("<th width='80'>操作</th>");
        header.Append("</tr>");
        Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
        int count = 0;
        // count receives the total number of matching rows, which the pager uses for its page
        // count. pager.CurrentPageIndex picks which page of pageSize rows is returned.
        DataSet ds = DbHelperSQL.Page(pageSize, pager.CurrentPageIndex, "Mailer", sql, "", "*", ref count);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    // Rows at even index (first, third, ...) get the alt class for striping.
                    if ((i % 2) != 0)
                    {
                        rows.Append("<tr>");
                    }
                    else
                    {
                        rows.Append("<tr class='alt'>");
                    }


                    rows.Append("<td nowrap>" + row["Email"].ToString() + "</td>");

                    // City_id is looked up in Category; with no match the cell shows the
                    // nationwide label.
                    if (categoryBll.GetModelList("Id=" + row["City_id"]).Count > 0)
                    {
                        foreach (Maticsoft.Model.Category city in categoryBll.GetModelList("Id=" + row["City_id"].ToString()))
                        {
                            rows.Append("<td nowrap>" + city.Name + "</td>");
                        }
                    }
                    else
                    {
                        rows.Append("<td nowrap>全国</td>");
                    }


                    rows.Append("<td nowrap>" + row["Secret"].ToString() + "</td>");

                   
                    rows.Append("<td class='op' nowrap>");
                    // The link carries the token plus the current page, city and email,
                    // URL-encoded, which OnLoad reads back after deleting.
                    rows.Append("<a class=\"remove-record\" href='Index-youjiandingyue.aspx?remove=" + row["Id"].ToString() + "&token=" + Token + "&pageIndex=" + pager.CurrentPageIndex + "&city=" + HttpUtility.UrlEncode(txtcity.Text ?? "") + "&email=" + HttpUtility.UrlEncode(txtemail.Text ?? "") + "'  >删除</a>");
                    rows.Append("</td>");
                    rows.Append("</tr>");

                    


                }
               
            }
           
        }
        Literal1.Text = header.ToString();
        Literal2.Text = rows.ToString();

        pager.RecordCount = count;
    }
    #endregion
    #region 根据id删除一条记录
    private void delete(int id)
    {
        Maticsoft.BLL.Mailer m = new Maticsoft.BLL.Mailer();
        m.Delete(id);
    }
    #endregion
    protected void pager_PageChanged(object sender, EventArgs e)
    {
        getYoujianDingyue();
    }
}
