/*
 * Offers a checklist of cities and, on POST, streams an HTML table of email addresses as a .xls
 * download. On the first request OnLoad fills the checklist through setEmail. A POST carrying
 * city_id and source[] goes to xiazai, which keeps only integer city ids, queries users and/or
 * subscribers by city, and writes the table straight to the response. Missing or empty input sets
 * an error and redirects back to this page.
 */
using System;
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

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Email 的摘要说明
    /// </summary>
    public partial class YingXiao_ShujuXiazai_Email : MarketBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both navigation controls read Select in their own Load, which runs after this
            // method, so it has to be set here.
            HeaderControl1.Select = "yingxiao";
            YingXiao1.Select = "shuju";
            if (!IsPostBack)
            {
                setEmail();
            }
            // This is checked on every request, so a postback from this page's own form also lands
            // here.
            if (Request.HttpMethod == "POST")
            {
                if (Request.Form["city_id"] != null && Request.Form["source[]"] != null)
                {
                    // Form fields posted several times, such as the city checkboxes, arrive
                    // comma-joined, e.g. "3,5".
                    string city_id = Request.Form["city_id"].ToString();
                    string source = Request.Form["source[]"].ToString();
                    xiazai(city_id, source);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_Email.aspx");
                }
            }
        }

        private void setEmail()
        {
            StringBuilder strCity = new StringBuilder();
            Maticsoft.BLL.Category cbll = new Maticsoft.BLL.Category();
            //加载城市参数
            foreach (Maticsoft.Model.Category model in cbll.GetModelList("Zone='city'"))
            {
                // Every box starts checked and shares the name city_id, so the post sends all
                // ticked ids in one field.
                strCity.Append("<input type='checkbox' name='city_id' value='" + model.Id + "' checked />&nbsp;" + model.Name + "&nbsp;&nbsp;");
            }
            Literal1.Text = strCity.ToString();
        }

        private void xiazai(string citys, string sources)
        {
            StringBuilder strList = new StringBuilder();
            int i = 1;
            StringBuilder cityIds = new StringBuilder();
            // Rebuilds the id list from the parts that parse as integers, e.g. "3, x,5" becomes
            // "3,5", so only digits and commas reach the City_id in (...) filter.
            foreach (string part in citys.Split(','))
            {
                int cityId;
                if (int.TryParse(part.Trim(), out cityId))
                {
                    cityIds.Append(cityIds.Length > 0 ? "," : "").Append(cityId);
                }
            }
            citys = cityIds.ToString();
            if (citys == "" || sources == "")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_Email.aspx");
            }
            else
            {
                strList.Append("<html>");
                strList.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                strList.Append("<body><table border='1'>");
                strList.Append("<tr>");
                strList.Append("<td>ID</td>");
                strList.Append("<td>用户Email</td>");
                strList.Append("</tr>");
                // This is a substring match: a source value containing "user" selects registered
                // users, and "subscribe" selects mail subscribers. Both may apply.
                if (sources.IndexOf("user") >= 0)
                {
                    Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
                    foreach (Maticsoft.Model.UserInfo model in ubll.GetModelList("City_id in (" + citys + ")"))
                    {
                        strList.Append("<tr>");
                        // The counter i is shared by both loops, so subscriber rows keep numbering
                        // after user rows, e.g. 3 users then 2 subscribers are numbered 1 to 5.
                        strList.Append("<td align='left'>" + i++ + "</td>");
                        strList.Append("<td align='left'>" + HttpUtility.HtmlEncode(model.Email) + "</td>");
                        strList.Append("</tr>");
                    }
                }
                if (sources.IndexOf("subscribe") >= 0)
                {
                    Maticsoft.BLL.Mailer mbll = new Maticsoft.BLL.Mailer();
                    foreach (Maticsoft.Model.Mailer model in mbll.GetModelList("city_id in (" + citys + ")"))
                    {
                        strList.Append("<tr>");
                        strList.Append("<td align='left'>" + i++ + "</td>");
                        strList.Append("<td align='left'>" + HttpUtility.HtmlEncode(model.Email) + "</td>");
                        strList.Append("</tr>");
                    }
                }
                strList.Append("</table></body></html>");
                // Clears earlier output and headers so only the table is sent. Response.End then
                // stops the page from rendering its own markup afterwards.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("Eamil_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(strList.ToString());
                Response.End();
            }
        }
    }
}
