/*
 * Shows a user statistics page that lists registered users as HTML table rows with a pager. The
 * WHERE text in sql starts as " 1=1 ". On a POST, setState appends a Create_time range chosen by
 * the today, yesterday or custom-range buttons and saves it in Session, and getState reads the
 * saved filter back. A later postback without a filter button therefore keeps the last range,
 * while a fresh GET clears the saved keys. getValue writes the user rows into Literal2, and
 * pageSum sets the pager's record count for the same filter.
 */
using LTP.Common;
using Maticsoft.BLL;
using Maticsoft.Web;
using Maticsoft.Web.PageIndex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Wuqi.Webdiyer;

namespace DallaVan.Web.WebPage
{
    public class Tongji_User : Maticsoft.Web.SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected DallaVan.Web.WebPage.UserControls.Tongji Tongji1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Tomorrow, today and yesterday as yyyy-MM-dd strings, computed when the page object is
        /// created; getState may replace today and zuo with values saved in Session.
        /// </summary>
        protected string Tommorew;
        protected string today;
        protected string zuo;
        private int pageSize;
        /// <summary>
        /// WHERE clause text shared by setState, getState, getValue, pageSum and the pager handler;
        /// the leading 1=1 lets every condition be appended with " and ".
        /// </summary>
        private string sql;
        private UserInfo userBll;
        private Maticsoft.Model.UserInfo user;
        private Maticsoft.BLL.Category cateBll;
        private Maticsoft.Model.Category cate;
        public Tongji_User()
        {
            DateTime date = DateTime.Now;
            date = date.AddDays(1);
            Tommorew = date.ToString("yyyy-MM-dd");
            date = DateTime.Now;
            today = date.ToString("yyyy-MM-dd");
            date = DateTime.Now;
            date = date.AddDays(-1);
            zuo = date.ToString("yyyy-MM-dd");
            // Rows per page, read from PageIndex.pageIndex and used for both the list query and
            // the pager.
            pageSize = Convert.ToInt32(PageIndex.pageIndex);
            sql = " 1=1 ";
            userBll = new UserInfo();
            user = new Maticsoft.Model.UserInfo();
            cateBll = new Maticsoft.BLL.Category();
            cate = new Maticsoft.Model.Category();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "tongji";
            getName();
            // A first GET removes the saved filter, but only when all three Session keys are
            // present.
            if (!IsPostBack)
            {
                sql = sql ?? "";
                if (Session["zuo"] != null && Session["today"] != null && Session["value"] != null)
                {
                    Session.Remove("zuo");
                    Session.Remove("today");
                    Session.Remove("value");
                    
                }
            }
            else
            {
                // Saving must run before reading: setState stores any newly chosen range, and
                // getState then loads whatever filter is in Session into sql.
                if (Request.HttpMethod == "POST")
                {
                    setState();
                    getState();
                }
            }
            // Any exception from listing or counting, not only a bad date, is reported with the
            // same time-format message.
            try
            {
                getValue(pageSize, 10, sql);
                pageSum(sql, pageSize);
            }
            catch (Exception)
            {
                this.SetError("您填写的时间格式有错误,请重新填写");
            }
        }
        /// <summary>
        /// 设置查询条件
        /// </summary>
        private void setState()
        {
            // Today's range runs from today's date to tomorrow's date. Session.Add overwrites
            // existing keys, so the latest choice replaces the saved filter.
            if (Request.Form["today"] != null && Request.Form["today"].ToString() != "")
            {
                sql += " and Create_time between '" + today + "' and '" + Tommorew + "'  ";
                Session.Add("value", sql);
                Session.Add("zuo", zuo);
            }
            // The yesterday range runs from yesterday's date to today's date.
            if (Request.Form["beforeDay"] != null && Request.Form["beforeDay"].ToString() != "")
            {
                sql += " and Create_time between '" + zuo + "' and '" + today + "'  ";
                Session.Add("value", sql);
                Session.Add("today",today);
            }
            // The custom range applies only when the search button was posted with both dates
            // filled in.
            if (Request.Form["search"] != null && Request.Form["before"] != null && Request.Form["last"] != null
                && Request.Form["before"].ToString() != "" && Request.Form["last"].ToString() != "")
            {
                DateTime beforeDate, lastDate;
                // Both dates must parse; otherwise sql is left as is and an error is shown. The
                // saved zuo and today keys take the range ends, so getState can restore them.
                if (DateTime.TryParse(Request.Form["before"].ToString(), out beforeDate) && DateTime.TryParse(Request.Form["last"].ToString(), out lastDate))
                {
                    string before = beforeDate.ToString("yyyy-MM-dd");
                    string last = lastDate.ToString("yyyy-MM-dd");
                    // The times 00:00:01 and 23:59:59 widen the range to cover every listed day.
                    sql += " and Create_time between '" + before + " 00:00:01' and '" + last + " 23:59:59' ";
                    Session.Add("value", sql);
                    Session.Add("zuo", before);
                    Session.Add("today", last);
                }
                else
                {
                    this.SetError("您填写的时间格式有错误,请重新填写");
                }
            }
        }
        /// <summary>
        /// 获取查询条件
        /// </summary>
        private void getState()
        {
            // With no saved filter, sql keeps its current value.
            if (Session["value"] == null)
            {
                sql = sql ?? "";
            }
            else
            {
                sql = Session["value"].ToString();
                // zuo and today are replaced only when both saved values are non-empty.
                if (Session["zuo"] != null && Session["today"] != null && Session["zuo"].ToString() != "" && Session["today"].ToString() != "")
                {
                    zuo = Session["zuo"].ToString();
                    today = Session["today"].ToString();
                }
            }
        }
        /// <summary>
        /// Writes the fixed header row; its seven columns match the seven cells getValue writes for
        /// each user.
        /// </summary>
        private void getName()
        {
            StringBuilder html = new System.Text.StringBuilder();
            html.Append("<tr >");
            html.Append("<td width='20px'>ID</td>");
            html.Append("<td width='200px'>Email/用户名</td>");
            html.Append("<td width='100px' nowrap>姓名/城市</td>");
            html.Append("<td width='120px'>注册时间</td>");
            html.Append("<td width='200px'>来源地址</td>");
            html.Append("<td width='100px'>联系电话</td>");
            html.Append("<td width='160px'>操作</td>");
            html.Append("</tr>");
            Literal1.Text = html.ToString();
        }
        /// <summary>
        /// Builds all rows as one HTML string, encoding user-entered fields with HtmlEncode.
        /// </summary>
        private void getValue(int pageSize, int pageIndex, string where)
        {
            StringBuilder html = new System.Text.StringBuilder();
            int rowIndex = 0;
            foreach (Maticsoft.Model.UserInfo tmpuser in userBll.GetList(pageSize, pageIndex, where))
            {
                // Alternating shading begins with the first row: rowIndex 0 gets class alt,
                // rowIndex 1 plain, rowIndex 2 alt again.
                if (rowIndex % 2 != 0)
                {
                    html.Append("<tr>");
                }
                else
                {
                    html.Append("<tr class='alt'>");
                }
                rowIndex++;
                html.Append("<td>" + tmpuser.Id + "</td>");
                html.Append("<td>");
                if (tmpuser.Email != "")
                {
                    html.Append(Server.HtmlEncode(tmpuser.Email) + "/");
                }
                else
                {
                    html.Append("&nbsp;/");
                }
                html.Append(Server.HtmlEncode(tmpuser.Username ?? ""));
                html.Append("</td>");
                // One Category lookup per user resolves the city name; it may return null.
                cate = cateBll.GetModel(tmpuser.City_id);
                // The four branches cover every combination of real name present or empty and city
                // found or not, writing "name/city", only the city, only the name, or a blank
                // cell.
                if (tmpuser.Realname != "" && cate!=null)
                {
                    html.Append("<td>" + Server.HtmlEncode(tmpuser.Realname) + "/" + cate.Name + "</td>");
                }
                else if (tmpuser.Realname == "" && cate != null)
                {
                    html.Append("<td>" + cate.Name + "</td>");
                }
                else if (tmpuser.Realname != "" && cate == null)
                {
                    html.Append("<td>" + Server.HtmlEncode(tmpuser.Realname) + "</td>");
                }
                else
                {
                    html.Append("<td>&nbsp;</td>");
                }
                html.Append("<td>" + tmpuser.Create_time + "</td>");
                // The stored source text is shown in red for the fixed "直接输入网址" value and
                // otherwise as encoded text.
                if (tmpuser.IP_Address != "")
                {
                    if (tmpuser.IP_Address.Trim() == "直接输入网址")
                    {
                        html.Append("<td style='color:red;'>直接输入网址</td>");
                    }
                    else
                    {
                        string source = Server.HtmlEncode(tmpuser.IP_Address);
                        Uri sourceUri;
                        // The source becomes a link only when it parses as an absolute http or
                        // https URI; anything else is shown as plain text.
                        if (Uri.TryCreate(tmpuser.IP_Address.Trim(), UriKind.Absolute, out sourceUri) && (sourceUri.Scheme == Uri.UriSchemeHttp || sourceUri.Scheme == Uri.UriSchemeHttps))
                        {
                            html.Append("<td><div style='width:140px; overflow: hidden;'><a target='_blank' href='" + source + "' alt='" + source + "'>" + source + "</a></td></td>");
                        }
                        else
                        {
                            html.Append("<td><div style='width:140px; overflow: hidden;'>" + source + "</td></td>");
                        }
                    }
                }
                else
                {
                    html.Append("<td>&nbsp;</td>");
                }
                // An empty mobile number gets a non-breaking space so the cell keeps its height.
                if (tmpuser.Mobile != "")
                {
                    html.Append("<td>" + Server.HtmlEncode(tmpuser.Mobile) + "</td>");
                }
                else
                {
                    html.Append("<td>&nbsp;</td>");
                }
                html.Append("<td>");
                // The details link passes the user id to the ajax manage handler.
                html.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + tmpuser.Id + "'>详情</a>");
                html.Append("</td>");
            }
            Literal2.Text = html.ToString();
        }
        /// <summary>
        /// The count loads the full list for the filter and takes its length. CurrentPageIndex is
        /// reset to 1 on every load.
        /// </summary>
        private void pageSum(string where, int pageSize)
        {
            AspNetPager1.AlwaysShow = true;
            AspNetPager1.CurrentPageIndex = 1;
            AspNetPager1.PageSize = pageSize;
            AspNetPager1.RecordCount = userBll.GetModelList(where).Count;
            AspNetPager1.DataBind();
        }
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            // Excludes the Ids of the first (NewPageIndex - 1) * pageSize users for the current
            // filter, taken in descending Id order. For example, NewPageIndex 3 with pageSize 20
            // skips the top 40.
            sql += " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from [User] where " + sql + " order by Id desc ) ";
            try
            {
                getValue(pageSize, 10, sql);
            }
            catch (Exception)
            {
                this.SetError("您填写的时间格式有错误,请重新填写");
            }
        }
    }
}
