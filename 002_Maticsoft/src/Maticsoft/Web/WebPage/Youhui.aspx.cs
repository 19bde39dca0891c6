/*
 * Streams one team's coupons, filtered by consumed state, as an HTML table served as a .xls
 * download. On a POST with consume[] present, OnLoad hands team_id and the consume values to
 * downYouhui. That method builds a SQL filter and lists the matching coupons with the owner's
 * username, the secret, the expiry date and the state. It then ends the response. Missing or empty
 * consume input sets an error and redirects back.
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
    /// Youhui 的摘要说明
    /// </summary>
    public partial class YingXiao_ShujuXiazai_Youhui : MarketBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "yingxiao";
            YingXiao1.Select = "shuju";
            if (Request.HttpMethod == "POST")
            {
                if (Request.Form["consume[]"] != null)
                {
                    string team_id = Request.Form["team_id"].ToString();
                    string consume = Request.Form["consume[]"].ToString();
                    downYouhui(team_id, consume);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_Youhui.aspx");
                }
            }
        }

        private void downYouhui(string teamid, string consume)
        {
            StringBuilder strList = new StringBuilder();
            if (consume == "")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_Youhui.aspx");
            }
            else
            {
                strList.Append("<html>");
                strList.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                strList.Append("<body><table border='1'>");
                strList.Append("<tr>");
                strList.Append("<td>ID</td>");
                strList.Append("<td align='left'>编号</td>");
                strList.Append("<td>用户名</td>");
                strList.Append("<td>密码</td>");
                strList.Append("<td>到期日</td>");
                strList.Append("<td>状态</td>");
                strList.Append("</tr>");
                int i = 1;
                string[] consumes = consume.Split(',');
                string strConsumeList = "";
                // Quotes each value and doubles embedded quotes, e.g. "Y,N" gives "'Y','N',"
                // before the trailing comma is cut. consume is non-empty here, so at least one
                // item exists.
                for (int j = 0; j < consumes.Length; j++)
                {
                    strConsumeList += "'" + consumes[j].Replace("'", "''") + "',";
                }
                strConsumeList = strConsumeList.Substring(0, strConsumeList.Length - 1);
                int teamIdValue;
                // If teamid does not parse, teamIdValue stays 0 and the filter becomes Team_id=0.
                int.TryParse(teamid, out teamIdValue);
                Maticsoft.BLL.Coupon couponBll = new Maticsoft.BLL.Coupon();
                foreach (Maticsoft.Model.Coupon model in couponBll.GetModelList(" Team_id=" + teamIdValue + " and Consume in (" + strConsumeList + ")"))
                {
                    strList.Append("<tr>");
                    strList.Append("<td>" + i++ + "</td>");
                    strList.Append("<td align='left'>" + model.Id + "</td>");
                    // The owner is looked up for each coupon; when no user matches, a placeholder
                    // text fills the cell.
                    Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo umodel = ubll.GetModel(model.User_id);
                    if (umodel != null)
                    {
                        strList.Append("<td>" + HttpUtility.HtmlEncode(umodel.Username) + "</td>");
                    }
                    else
                    {
                        strList.Append("<td>用户不存在</td>");
                    }
                    strList.Append("<td>" + model.Secret + "</td>");
                    // The expiry is printed as year-month-day after a round trip through its
                    // string form.
                    strList.Append("<td>" + DateTime.Parse(model.Expire_time.ToString()).ToString("yyyy-MM-dd") + "</td>");
                    // Consume is compared case-insensitively: "y" shows as used and "n" as unused.
                    // Any other value writes no status cell for that row.
                    if (model.Consume.ToUpper() == "Y")
                    {
                        strList.Append("<td>已使用</td>");
                    }
                    if (model.Consume.ToUpper() == "N")
                    {
                        strList.Append("<td>未使用</td>");
                    }
                    strList.Append("</tr>");
                }
                strList.Append("</table></body></html>");
                // Discards anything buffered so far and replaces the headers so the download holds
                // only this table; Response.End stops further page output.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                // The filename carries today's date, e.g. coupon_ plus the yyyy-MM-dd date plus
                // .xls, URL-encoded in UTF-8.
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("coupon_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(strList.ToString());
                Response.End();
            }
        }
    }
}
