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
            HeaderControl1.Select = "yingxiao";
            YingXiao1.Select = "shuju";
            if (!IsPostBack)
            {
                setUser();
            }
            if (Request.HttpMethod == "POST")
            {
                if (Request.Form["city_id"] != null && Request.Form["newbie"] != null && Request.Form["gender"] != null)
                {
                    string city_id = Request.Form["city_id"].ToString();
                    string type = Request.Form["newbie"].ToString();
                    string gender = Request.Form["gender"].ToString();
                    downshuju(city_id, type, gender);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
                }
            }
        }
        private void setUser()
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            StringBuilder strHTML = new StringBuilder();
            foreach (Maticsoft.Model.Category mod in bll.GetModelList("Zone='city'"))
            {

                strHTML.Append("<input type='checkbox' name='city_id' value='" + mod.Id + "' checked />&nbsp;" + mod.Name + "&nbsp;&nbsp;");

            }
            Literal1.Text = strHTML.ToString();
        }

        private void downshuju(string city, string type, string gender)
        {
            StringBuilder aol = new StringBuilder();
            if (city == "" || type == "" || gender == "")
            {
                SetError("-ERR ERR_NO_DATA");

                Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
            }
            else
            {
                aol.Append("<html>");
                aol.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                aol.Append("<body><table border='1'>");

                aol.Append("<tr>");
                aol.Append("<td>ID</td>");
                aol.Append("<td align='left'>用户ID</td>");
                aol.Append("<td>邮件</td>");
                aol.Append("<td>用户名</td>");
                aol.Append("<td>真实姓名</td>");
                aol.Append("<td>性别</td>");
                aol.Append("<td>QQ号码</td>");
                aol.Append("<td>手机号码</td>");
                aol.Append("<td>邮编</td>");
                aol.Append("<td>地址</td>");
                aol.Append("<td>购买</td>");
                aol.Append("</tr>");
                int i = 1;
                string[] temp = type.Split(',');
                string t = "";
                for (int s = 0; s < temp.Length; s++)
                {
                    t = t + "'" + temp[s].Replace("'", "''") + "',";
                }
                t = t.Substring(0, t.Length - 1);
                string[] temp2 = gender.Split(',');
                string t2 = "";
                for (int s = 0; s < temp2.Length; s++)
                {
                    t2 = t2 + "'" + temp2[s].Replace("'", "''") + "',";
                }
                t2 = t2.Substring(0, t2.Length - 1);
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
                foreach (Maticsoft.Model.UserInfo mod in bll.GetModelList(" City_id in (" + city + ") and Newbie in (" + t + ") and Gender in (" + t2 + ")"))
                {
                    aol.Append("<tr>");
                    aol.Append("<td>" + i++.ToString() + "</td>");
                    aol.Append("<td align='left'>" + mod.Id + "</td>");
                    aol.Append("<td>" + mod.Email + "</td>");
                    aol.Append("<td>" + mod.Username + "</td>");
                    aol.Append("<td>" + mod.Realname + "</td>");
                    if (mod.Gender.ToUpper() == "M")
                    {
                        aol.Append("<td>男</td>");
                    }
                    if (mod.Gender.ToUpper() == "F")
                    {
                        aol.Append("<td>女</td>");
                    }
                    aol.Append("<td>" + mod.Qq + "</td>");
                    aol.Append("<td>" + mod.Mobile + "</td>");
                    aol.Append("<td>" + mod.Zipcode + "</td>");
                    aol.Append("<td>" + mod.Address + "</td>");
                    if (mod.Newbie.ToUpper() == "Y")
                    {
                        aol.Append("<td>购买过</td>");
                    }
                    if (mod.Newbie.ToUpper() == "N")
                    {
                        aol.Append("<td>未购买</td>");
                    }
                    aol.Append("</tr>");
                }
                aol.Append("</table></body></html>");
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("user_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";

                Response.Write(aol.ToString());
                Response.End();
            }
        }


    }
}
