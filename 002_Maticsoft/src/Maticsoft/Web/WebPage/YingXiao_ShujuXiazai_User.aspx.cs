/*
 * Exports filtered user records as an HTML table that is sent as an .xls download. On first load,
 * setUser renders a checkbox for each city category into Literal1, and every box starts checked.
 * On any POST, OnLoad reads the city_id, newbie and gender form values; each is a comma-joined
 * list of the values posted under that name. downshuju turns them into IN filters, queries
 * UserInfo, and writes the table straight to the response. Missing or blank values set an error
 * and redirect back to the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;

namespace Maticsoft.Web.WebPage
{
    public class YingXiao_ShujuXiazai_User : MarketBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected DallaVan.Web.WebPage.UserControls.YingXiao YingXiao1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected UserControls_FooterControl FooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Marks the marketing section and its data tab as the current items in the shared
            // header and menu controls.
            HeaderControl1.Select = "yingxiao";
            YingXiao1.Select = "shuju";
            if (!IsPostBack)
            {
                setUser();
            }
            // This tests the raw HTTP method rather than IsPostBack, so any POST starts an export.
            // Several posted values under one name arrive comma-joined, so two checked cities give
            // "3,7".
            if (Request.HttpMethod == "POST")
            {
                // A field with no posted value is null here, and then the export does not run.
                if (Request.Form["city_id"] != null && Request.Form["newbie"] != null && Request.Form["gender"] != null)
                {
                    string city_id = Request.Form["city_id"].ToString();
                    string newbie = Request.Form["newbie"].ToString();
                    string gender = Request.Form["gender"].ToString();
                    downshuju(city_id, newbie, gender);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    // Response.Redirect with one argument ends the response, so nothing after it
                    // runs.
                    Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
                }
            }
        }
        private void setUser()
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            StringBuilder strHTML = new StringBuilder();
            foreach (Maticsoft.Model.Category city in bll.GetModelList("Zone='city'"))
            {

                // Every city box starts checked, so a user who changes nothing exports all cities.
                strHTML.Append("<input type='checkbox' name='city_id' value='" + city.Id + "' checked />&nbsp;" + city.Name + "&nbsp;&nbsp;");

            }
            Literal1.Text = strHTML.ToString();
        }

        /// <summary>
        /// Builds the whole export in memory and ends the response with it. The newbie and gender
        /// tokens are quoted strings, while the city tokens must parse as integers.
        /// </summary>
        private void downshuju(string city, string newbie, string gender)
        {
            StringBuilder strList = new StringBuilder();
            // This catches fields that were posted but left blank, which the null check in OnLoad
            // lets through.
            if (city == "" || newbie == "" || gender == "")
            {
                SetError("-ERR ERR_NO_DATA");

                Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
            }
            else
            {
                strList.Append("<html>");
                strList.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                strList.Append("<body><table border='1'>");

                strList.Append("<tr>");
                strList.Append("<td>ID</td>");
                strList.Append("<td align='left'>用户ID</td>");
                strList.Append("<td>邮件</td>");
                strList.Append("<td>用户名</td>");
                strList.Append("<td>真实姓名</td>");
                strList.Append("<td>性别</td>");
                strList.Append("<td>QQ号码</td>");
                strList.Append("<td>手机号码</td>");
                strList.Append("<td>邮编</td>");
                strList.Append("<td>地址</td>");
                strList.Append("<td>购买</td>");
                strList.Append("</tr>");
                int i = 1;
                // Each token is wrapped in single quotes, with any quote inside it doubled, and a
                // comma is added after it. The trailing comma is then cut off, so "Y,N" becomes
                // 'Y','N'. Split always returns at least one element, so there is always a comma
                // to remove.
                string[] newbies = newbie.Split(',');
                string strNewbieList = "";
                for (int j = 0; j < newbies.Length; j++)
                {
                    strNewbieList = strNewbieList + "'" + newbies[j].Replace("'", "''") + "',";
                }
                strNewbieList = strNewbieList.Substring(0, strNewbieList.Length - 1);
                string[] genders = gender.Split(',');
                string strGenderList = "";
                for (int j = 0; j < genders.Length; j++)
                {
                    strGenderList = strGenderList + "'" + genders[j].Replace("'", "''") + "',";
                }
                strGenderList = strGenderList.Substring(0, strGenderList.Length - 1);
                // Only city tokens that parse as integers are kept, after trimming, so "3, 7,x"
                // becomes "3,7". If none parse, "0" is used so the IN list is never empty.
                List<string> cityIds = new List<string>();
                foreach (string cityPart in city.Split(','))
                {
                    int cityId;
                    if (int.TryParse(cityPart.Trim(), out cityId))
                    {
                        cityIds.Add(cityId.ToString());
                    }
                }
                city = cityIds.Count > 0 ? string.Join(",", cityIds) : "0";
                Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
                // All three lists are combined with AND, so a user must match one value from each
                // list.
                foreach (Maticsoft.Model.UserInfo user in bll.GetModelList(" City_id in (" + city + ") and Newbie in (" + strNewbieList + ") and Gender in (" + strGenderList + ")"))
                {
                    strList.Append("<tr>");
                    // i is a running row number that starts at 1 and is separate from user.Id.
                    strList.Append("<td>" + i++.ToString() + "</td>");
                    strList.Append("<td align='left'>" + user.Id + "</td>");
                    strList.Append("<td>" + user.Email + "</td>");
                    strList.Append("<td>" + user.Username + "</td>");
                    strList.Append("<td>" + user.Realname + "</td>");
                    // The code compares case-insensitively: M is shown as male and F as female.
                    if (user.Gender.ToUpper() == "M")
                    {
                        strList.Append("<td>男</td>");
                    }
                    if (user.Gender.ToUpper() == "F")
                    {
                        strList.Append("<td>女</td>");
                    }
                    strList.Append("<td>" + user.Qq + "</td>");
                    strList.Append("<td>" + user.Mobile + "</td>");
                    strList.Append("<td>" + user.Zipcode + "</td>");
                    strList.Append("<td>" + user.Address + "</td>");
                    // Y is shown as "has purchased" and N as "not purchased", compared
                    // case-insensitively.
                    if (user.Newbie.ToUpper() == "Y")
                    {
                        strList.Append("<td>购买过</td>");
                    }
                    if (user.Newbie.ToUpper() == "N")
                    {
                        strList.Append("<td>未购买</td>");
                    }
                    strList.Append("</tr>");
                }
                strList.Append("</table></body></html>");
                // Earlier headers and buffered output are cleared so that only the table is sent.
                // The file name is user_ plus the yyyy-MM-dd date plus .xls, URL-encoded as UTF-8.
                // Response.End stops the normal page rendering.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("user_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";

                Response.Write(strList.ToString());
                Response.End();
            }
        }


    }
}
