/*
 * Exports user contact data by city. The first GET renders one pre-checked checkbox per city
 * category into Literal1. A POST with at least one checked city passes the posted ids to xiazai.
 * xiazai reduces them to integers, queries the matching users and sends an HTML table that
 * downloads as an .xls file.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using Utils;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using System.Web.UI;
using System.Web.UI.WebControls;

public class WebPage_YingXiao_ShujuXiazai : Maticsoft.Web.MarketBBasePage
{

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.YingXiao YingXiao1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected UserControls_FooterControl FooterControl1;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "yingxiao";
        YingXiao1.Select = "shuju";
        if (!IsPostBack)
        {
            showCities();
        }

        //下载
        if (Request.HttpMethod == "POST")
        {
            // Checked boxes sharing the name city_id arrive as one comma-joined value, e.g. "3,7".
            // With none checked the key is absent and nothing is downloaded.
            if (Request.Form["city_id"] != null)
            {
                string city_id = Request.Form["city_id"].ToString();
                xiazai(city_id);
            }
        }
    }

    private void showCities()
    {
        StringBuilder sb = new StringBuilder();
        Category categoryBll = new Category();
        foreach (Maticsoft.Model.Category city in categoryBll.GetModelList("Zone='city'"))
        {
            sb.Append("<input type='checkbox' name='city_id' value='"
                + city.Id + "' checked />&nbsp;" 
                + city.Name + "&nbsp;&nbsp;" );
            
        }
        Literal1.Text = sb.ToString();
    }

    /// <summary>
    /// Keeps only the parts that parse as integers and rebuilds them, e.g. "3, 7,x" becomes "3,7".
    /// When none parse it returns "0", so the in-list below is never empty.
    /// </summary>
    private static string SafeIdList(string ids)
    {
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
            {
                list.Add(n.ToString());
            }
        }
        return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
    }

    private void xiazai(string cityIds)
    {
        StringBuilder sb = new StringBuilder();
        UserInfo userBll = new UserInfo();
        sb.Append("<html>");
        sb.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
        
        sb.Append("<body><table border='1'>");

        sb.Append("<tr class='alt'>");
        sb.Append("<td>ID</td>");
        sb.Append("<td>用户Email</td>");
        sb.Append("<td>真实姓名</td>");
        sb.Append("<td>手机号码</td>");
        sb.Append("</tr>");

        int i = 0;
        foreach (Maticsoft.Model.UserInfo user in userBll.GetModelList("City_id in (" + SafeIdList(cityIds) + ")"))
        {
            // The header row is alt, so data rows start plain and then alternate.
            if (i % 2 == 0)
            {
                sb.Append("<tr>");
            }
            else
            {
                sb.Append("<tr class='alt'>");
            }
            i++;
            sb.Append("<td align='left'>" + user.Id + "</td>");
            sb.Append("<td align='left'>" + user.Email + "</td>");
            sb.Append("<td align='left'>" + user.Realname + "</td>");
            sb.Append("<td align='left'>" + user.Mobile + "</td>");
            sb.Append("</tr>");
        }
        sb.Append("</table></body></html>");

        Response.ClearHeaders();
        Response.Clear();
        Response.Expires = 0;
        Response.Buffer = true;
        Response.AddHeader("Accept-Language", "zh-tw");
        // The file name is mobile_ followed by the current date in yyyy-MM-dd form and .xls,
        // URL-encoded as UTF-8.
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("mobile_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
        Response.ContentType = "Application/octet-stream";

        Response.Write(sb.ToString());
        // Ending the response stops the page from rendering its own markup after the table.
        Response.End();
    } 
}
