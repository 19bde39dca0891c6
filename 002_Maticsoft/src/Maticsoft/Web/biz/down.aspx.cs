/*
 * Exports a partner's paid orders for one team as an HTML table, sent as an .xls attachment.
 * initPage runs only on the first request. It checks the partner cookie and the id, confirms the
 * team belongs to that partner, then builds a header row and one row per paid order. Orders linked
 * to the team directly are used first, and only when there are none does it fall back to orders
 * joined with their detail lines. A per-row user lookup fills the account columns. The finished
 * markup is written with download headers, and the response ends.
 */
using System;
using System.Data;
using Maticsoft.Common;
using Maticsoft.Model;
using System.Text;

using System.Web;
namespace Maticsoft.Web.biz
{
    public class down : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The export runs only on the initial GET, so a postback just renders the page.
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }


        void initPage()
        {
            // Without a partner cookie the caller is sent to login. Response.Redirect with its
            // default argument ends the request, so later steps do not run.
            if (GetCookie("partnerid") == null || GetCookie("partnerid") == "")
            {
                Response.Redirect("login.aspx");
            }
            // A missing or empty id sends the partner back to the team list.
            if (Request["id"] == null || Request["id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
            }

            // The output is an HTML document; the .xls file name set further down lets it be
            // opened as a spreadsheet.
            StringBuilder strHtml = new StringBuilder();
            strHtml.Append("<html>");
            // The UTF-8 charset keeps the Chinese header text readable, matching the UTF-8
            // encoding of the file name.
            strHtml.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
            strHtml.Append("<body><table border='1'>");
            // The header has twenty cells, and each data row below appends its cells in the same
            // order so the columns line up.
            strHtml.Append("<tr>");
            strHtml.Append("<td>ID</td>");
            strHtml.Append("<td align='left'>订单号</td>");
            strHtml.Append("<td>支付号</td>");
            strHtml.Append("<td>支付方式</td>");
            strHtml.Append("<td>单价</td>");
            strHtml.Append("<td>数量</td>");
            strHtml.Append("<td>运费</td>");
            strHtml.Append("<td>总金额</td>");
            strHtml.Append("<td>支付款</td>");
            strHtml.Append("<td>余额付款</td>");
            strHtml.Append("<td>支付状态</td>");
            strHtml.Append("<td>备注</td>");
            strHtml.Append("<td>快递信息</td>");
            strHtml.Append("<td>用户名</td>");
            strHtml.Append("<td>用户邮箱</td>");
            strHtml.Append("<td>用户手机</td>");
            strHtml.Append("<td>收件人</td>");
            strHtml.Append("<td>手机号码</td>");
            strHtml.Append("<td>邮政编码</td>");
            strHtml.Append("<td>送货地址</td>");
            strHtml.Append("</tr>");
            int teamIdValue;
            // TryParse leaves 0 when the id is not a number. The teamid string is rebuilt from the
            // parsed int, so only digits reach the order queries.
            int.TryParse(Request["id"].ToString(), out teamIdValue);
            string teamid = teamIdValue.ToString();
            int partnerId;
            // A non-numeric partner cookie also becomes 0.
            int.TryParse(GetCookie("partnerid").ToString(), out partnerId);
            // This is the ownership check. A row comes back only when the team's Partner_id equals
            // the cookie's partner; otherwise the request goes to the index.
            DataSet teamDs = Maticsoft.DBUtility.DbHelperSQL.Query("select Id from Team where Id=" + teamIdValue + " and Partner_id=" + partnerId);
            if (teamDs == null || teamDs.Tables.Count == 0 || teamDs.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("index.aspx");
            }
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            // The first source is orders whose Team_id is this team and whose State is pay.
            DataSet ds = bll.GetList(" State='pay' and  Team_id=" + teamid);

            // The joined detail query in the else branch runs only when this direct query returns
            // no rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[0].Rows[i];
                    strHtml.Append("<tr>");
                    // The first column is a 1-based running number, not a database key; the third
                    // row shows 3.
                    strHtml.Append("<td>" + (i + 1).ToString() + "</td>");
                    strHtml.Append("<td>" + dr["ID"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Pay_id"].ToString() + "</td>");

                    // Converts the stored payment service code into a display name for the
                    // payment-method column.
                    switch (dr["Service"].ToString())
                    {
                        case "yeepay":
                            strHtml.Append("<td>易宝</td>");
                            break;
                        case "alipay":
                            strHtml.Append("<td>支付宝</td>");
                            break;
                        case "tenpay":
                            strHtml.Append("<td>财付通</td>");
                            break;
                        case "chinabank":
                            strHtml.Append("<td>网银在线</td>");
                            break;
                        case "credit":
                            strHtml.Append("<td>余额付款</td>");
                            break;
                        case "cash":
                            strHtml.Append("<td>线下支付</td>");
                            break;
                    }

                    strHtml.Append("<td>" + dr["Price"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Quantity"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Fare"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Origin"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Money"].ToString() + "</td>");
                    strHtml.Append("<td>" + dr["Credit"].ToString() + "</td>");
                    // Both queries filter on State='pay', so these rows get the paid label.
                    if (dr["State"].ToString() == "pay")
                    {
                        strHtml.Append("<td>已支付</td>");
                    }
                    if (dr["State"].ToString() == "unpay")
                    {
                        strHtml.Append("<td>未支付</td>");
                    }
                    // Concatenating the raw field object turns a DBNull remark or express number
                    // into empty text instead of throwing.
                    strHtml.Append("<td>" + dr["Remark"] + "</td>");
                    strHtml.Append("<td>" + dr["Express_no"] + "</td>");

                    Maticsoft.BLL.UserInfo bllUserInfo = new Maticsoft.BLL.UserInfo();

                    // Runs one user lookup per order row. User_id must parse as an int, or
                    // int.Parse throws.
                    Maticsoft.Model.UserInfo userInfo = bllUserInfo.GetModel(int.Parse(dr["User_id"].ToString()));
                    // When no user is found, three empty cells keep the following columns aligned
                    // with the header.
                    if (userInfo != null)
                    {
                        strHtml.Append("<td>" + userInfo.Username + "</td>");
                        strHtml.Append("<td>" + userInfo.Email + "</td>");
                        strHtml.Append("<td>" + userInfo.Mobile + "</td>");

                    }
                    else
                    {
                        strHtml.Append("<td>" + "" + "</td>");
                        strHtml.Append("<td>" + "" + "</td>");
                        strHtml.Append("<td>" + "" + "</td>");
                    }


                    // Recipient name, mobile, zip code and address come from the order itself, not
                    // from the buyer's account.
                    strHtml.Append("<td>" + dr["Realname"] + "</td>");
                    strHtml.Append("<td>" + dr["Mobile"] + "</td>");
                    strHtml.Append("<td>" + dr["Zipcode"] + "</td>");
                    strHtml.Append("<td>" + dr["Address"] + "</td>");


                    strHtml.Append("</tr>");
                }

            }
            else
            {
                //查询订单详细表的
                ds = Maticsoft.DBUtility.DbHelperSQL.Query("select * from [Order],orderdetail where [Order].Id=orderdetail.Order_id and  Teamid=" + teamid + " and State='pay'");
                // Joined rows are read with the same column names as direct orders, and the
                // running number starts again at 1.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];
                        strHtml.Append("<tr>");
                        strHtml.Append("<td>" + (i + 1).ToString() + "</td>");
                        strHtml.Append("<td>" + dr["ID"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Pay_id"].ToString() + "</td>");
                        switch (dr["Service"].ToString())
                        {
                            case "yeepay":
                                strHtml.Append("<td>易宝</td>");
                                break;
                            case "alipay":
                                strHtml.Append("<td>支付宝</td>");
                                break;
                            case "tenpay":
                                strHtml.Append("<td>财付通</td>");
                                break;
                            case "chinabank":
                                strHtml.Append("<td>网银在线</td>");
                                break;
                            case "credit":
                                strHtml.Append("<td>余额付款</td>");
                                break;
                            case "cash":
                                strHtml.Append("<td>线下支付</td>");
                                break;
                        }
                        strHtml.Append("<td>" + dr["Price"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Quantity"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Fare"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Origin"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Money"].ToString() + "</td>");
                        strHtml.Append("<td>" + dr["Credit"].ToString() + "</td>");
                        if (dr["State"].ToString() == "pay")
                        {
                            strHtml.Append("<td>已支付</td>");
                        }
                        if (dr["State"].ToString() == "unpay")
                        {
                            strHtml.Append("<td>未支付</td>");
                        }
                        strHtml.Append("<td>" + dr["Remark"] + "</td>");
                        strHtml.Append("<td>" + dr["Express_no"] + "</td>");
                        Maticsoft.BLL.UserInfo bllUserInfo = new Maticsoft.BLL.UserInfo();

                        Maticsoft.Model.UserInfo userInfo = bllUserInfo.GetModel(int.Parse(dr["User_id"].ToString()));
                        if (userInfo != null)
                        {
                            strHtml.Append("<td>" + userInfo.Username + "</td>");
                            strHtml.Append("<td>" + userInfo.Email + "</td>");
                            strHtml.Append("<td>" + userInfo.Mobile + "</td>");

                        }
                        else
                        {
                            strHtml.Append("<td>" + "" + "</td>");
                            strHtml.Append("<td>" + "" + "</td>");
                            strHtml.Append("<td>" + "" + "</td>");
                        }

                        strHtml.Append("<td>" + dr["Realname"] + "</td>");
                        strHtml.Append("<td>" + dr["Mobile"] + "</td>");
                        strHtml.Append("<td>" + dr["Zipcode"] + "</td>");
                        strHtml.Append("<td>" + dr["Address"] + "</td>");
                        strHtml.Append("</tr>");
                    }
                }
            }

            strHtml.Append("</table></body>");
            strHtml.Append("</html>");

            string fileContent = strHtml.ToString();

            // Clears the headers and any buffered output so the response carries only the file.
            Response.ClearHeaders();
            Response.Clear();
            // Expires 0 marks the download as already stale, so it is not reused from a cache.
            Response.Expires = 0;
            Response.Buffer = true;
            Response.AddHeader("Accept-Language", "zh-tw");
            // The attachment name is "Order_" plus the current date in yyyy-MM-dd form with
            // ".xls", URL-encoded as UTF-8.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("Order_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));

            // The generic binary type together with the attachment disposition makes the browser
            // save the file instead of showing it.
            Response.ContentType = "Application/octet-stream";
            Response.Write(fileContent);
            // Ending here stops normal page rendering, so no form markup is appended after the
            // table.
            Response.End();
        }
    }
}
