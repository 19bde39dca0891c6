/*
 * Lists paid orders as HTML table rows showing each order's project, user and source address,
 * filtered by payment date and paged with an AspNetPager. The constructor fixes yesterday, today
 * and tomorrow as yyyy-MM-dd strings and starts the filter at state='pay'. On a POST postback,
 * setState appends a Pay_time range for the form button that was sent and stores the filter and
 * dates in Session, and getState then reads them back. A fresh GET clears those keys. Each load
 * then renders rows through getValue and sets the pager total through pageSum, and a failing query
 * becomes an error message.
 */
namespace DallaVan.Web.WebPage
{
    using DallaVan.Web.WebPage.UserControls;
    using Maticsoft.BLL;
    using Maticsoft.Common;
    using Maticsoft.Model;
    using Maticsoft.Web;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Utils;
    using Wuqi.Webdiyer;
    using Utility = Utils.Utility;

    public class Tongji : SystemBBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected DallaVan.Web.WebPage.UserControls.Tongji Tongji2;
        protected Literal Literal1;
        protected Literal Literal2;
        protected AspNetPager AspNetPager2;
        protected UserControls_FooterControl FooterControl1;
        /// <summary>
        /// Rows per page, read once in the constructor from PageIndex.pageIndex and passed both to
        /// the order query and to the pager.
        /// </summary>
        private int pageSize;
        /// <summary>
        /// WHERE-clause body with no "where" keyword. It grows by appending " and ..." clauses,
        /// which the leading "1=1" makes valid.
        /// </summary>
        private string sql;
        public List<Maticsoft.Model.orderdetail> detaillist;
        public Maticsoft.BLL.orderdetail detailbll;
        /// <summary>
        /// Page number from the query string, copied into every row's detail link.
        /// </summary>
        public int pagenum;
        /// <summary>
        /// Date strings bound on each request; getState may replace zuo and today with dates stored
        /// in Session.
        /// </summary>
        protected string Tommorew;
        protected string today;
        protected string zuo;
        private Maticsoft.BLL.Order orderBll;
        private Maticsoft.Model.Order order;
        private Maticsoft.BLL.Team teamBll;
        private Maticsoft.Model.Team team;
        private Maticsoft.BLL.UserInfo userBll;
        private Maticsoft.Model.UserInfo user;

        public Tongji()
        {
            // All three come from the server clock at construction. For day D they are D+1, D and
            // D-1, which become the bounds of the "today" and "beforeDay" ranges.
            this.Tommorew = DateTime.Now.AddDays(1.0).ToString("yyyy-MM-dd");
            this.today = DateTime.Now.ToString("yyyy-MM-dd");
            this.zuo = DateTime.Now.AddDays(-1.0).ToString("yyyy-MM-dd");
            this.pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
            this.sql = " 1=1 and state='pay'";
            this.detaillist = new List<Maticsoft.Model.orderdetail>();
            this.detailbll = new Maticsoft.BLL.orderdetail();
            this.pagenum = 0;
            this.orderBll = new Maticsoft.BLL.Order();
            this.order = new Maticsoft.Model.Order();
            this.teamBll = new Maticsoft.BLL.Team();
            this.team = new Maticsoft.Model.Team();
            this.userBll = new Maticsoft.BLL.UserInfo();
            this.user = new Maticsoft.Model.UserInfo();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.HeaderControl1.Select = "tongji";
            // The pagenum parameter is optional. A non-numeric value sets an error message and
            // leaves pagenum at 0.
            if (base.Request["pagenum"] != null)
            {
                if (Utility.IsNum(base.Request["pagenum"].ToString()))
                {
                    this.pagenum = Convert.ToInt32(base.Request["pagenum"]);
                }
                else
                {
                    base.SetError("友情提示：参数非法");
                }
            }
            this.getName();
            if (this.IsPostBack)
            {
                // setState must run before getState: setState appends clauses and writes Session,
                // then getState replaces sql with Session["value"] when present. A POST without
                // any filter button therefore reuses the last stored filter.
                if (base.Request.HttpMethod == "POST")
                {
                    this.setState();
                    this.getState();
                }
            }
            else
            {
                if (this.sql == null)
                {
                    this.sql = "";
                }
                // Keys are removed only when all three exist. After the "today" button only value
                // and zuo are stored, so a later GET leaves them in place.
                if (((base.Session["zuo"] != null) && (base.Session["today"] != null)) && (base.Session["value"] != null))
                {
                    base.Session.Remove("zuo");
                    base.Session.Remove("today");
                    base.Session.Remove("value");
                }
            }
            try
            {
                // Renders the rows and then recounts the pager. Any exception from either call,
                // such as a malformed date in the filter, is reported as a date-format error.
                this.getValue(this.pageSize, 10, this.sql);
                this.pageSum(this.sql, this.pageSize);
            }
            catch (Exception)
            {
                base.SetError("您填写的时间格式有错误,请重新填写");
            }
        }

        /// <summary>
        /// Skips earlier pages by appending "Id not in (select top N Id ...)" with N =
        /// (NewPageIndex - 1) * pageSize. For example, page 3 with 20 rows per page excludes the 40
        /// highest Ids. The inner subquery uses the filter as it was before this append, because
        /// both reads of sql happen before the assignment.
        /// </summary>
        protected void AspNetPager2_PageChanging(object src, PageChangingEventArgs e)
        {
            Tongji page = this;
            page.sql = page.sql + " and  Id not in(select top " + ((e.NewPageIndex - 1) * this.pageSize) + " Id from [Order] where " + this.sql + " order by Id desc ) ";
            try
            {
                this.getValue(this.pageSize, 10, this.sql);
            }
            catch (Exception)
            {
                base.SetError("您填写的时间格式有错误,请重新填写");
            }
        }

        /// <summary>
        /// Writes the five header cells into Literal1, in the same order as the cells getValue
        /// writes for each order.
        /// </summary>
        private void getName()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<tr >");
            builder.Append("<td width='40'>ID</td>");
            builder.Append("<td width='300'>项目名称</td>");
            builder.Append("<td width='100'>用户</td>");
            builder.Append("<td width='300'>来源地址</td>");
            builder.Append("<td width='40'>详情</td>");
            builder.Append("</tr>");
            this.Literal1.Text = builder.ToString();
        }

        private void getState()
        {
            // Without a stored filter, the current sql is kept and only guarded against null.
            if (base.Session["value"] == null)
            {
                if (this.sql == null)
                {
                    this.sql = "";
                }
            }
            else
            {
                this.sql = base.Session["value"].ToString();
                // Both dates are restored only when both are present and non-empty, so zuo and
                // today are never taken from different searches.
                if (((base.Session["zuo"] != null) && (base.Session["today"] != null)) && ((base.Session["zuo"].ToString() != "") && (base.Session["today"].ToString() != "")))
                {
                    this.zuo = base.Session["zuo"].ToString();
                    this.today = base.Session["today"].ToString();
                }
            }
        }

        /// <summary>
        /// Builds one table row per order returned by orderBll.GetList for the given filter and
        /// writes them all to Literal2.
        /// </summary>
        private void getValue(int pageSize, int pageIndex, string where)
        {
            StringBuilder builder = new StringBuilder();
            int rowIndex = 0;
            foreach (Maticsoft.Model.Order order in this.orderBll.GetList(pageSize, 50, where))
            {
                // rowIndex starts at 0, so the first, third and later odd-numbered rows get class
                // 'alt'.
                if ((rowIndex % 2) != 0)
                {
                    builder.Append("<tr>");
                }
                else
                {
                    builder.Append("<tr class='alt'>");
                }
                rowIndex++;
                builder.Append("<td>" + order.Id + "</td>");
                this.team = this.teamBll.GetModel(order.Team_id);
                // An order with no team, or a team with an empty title, lists its orderdetail
                // entries instead. The entries are numbered from 1 and each links to its team. A
                // detail whose team is missing shows empty link text.
                if ((this.team == null) || (this.team.Title.ToString() == ""))
                {
                    this.detaillist = this.detailbll.Searchorderdetail(order.Id);
                    builder.Append("<td>&nbsp;");
                    int itemNumber = 0;
                    foreach (Maticsoft.Model.orderdetail detail in this.detaillist)
                    {
                        itemNumber++;
                        builder.Append("(<a class='deal-title' href='../team.aspx?id=" + detail.Teamid + "' target='_blank'>" + itemNumber + ":");
                        builder.Append((this.teamBll.GetModel(detail.Teamid) == null) ? "" : this.teamBll.GetModel(detail.Teamid).Title);
                        builder.Append("</a>)<br>");
                    }
                    builder.Append("</td>");
                }
                else
                {
                    builder.Append("<td><a class='deal-title' href='../team.aspx?id=" + this.team.Id + "' target='_blank'>" + this.team.Title + "</a></td>");
                }
                this.user = this.userBll.GetModel(order.User_id);
                // A non-empty Username gives a link to the user view. Otherwise a non-empty Email
                // gives plain text. Otherwise the cell is blank. Shown values are HTML-encoded.
                if ((this.user != null) && (this.user.Username != ""))
                {
                    builder.Append("<td><a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + this.user.Id + "'>" + HttpUtility.HtmlEncode(this.user.Username) + "</a><br/>(" + HttpUtility.HtmlEncode(this.user.Email) + ")</td>");
                }
                else if ((this.user != null) && (this.user.Email != ""))
                {
                    builder.Append("<td>" + HttpUtility.HtmlEncode(this.user.Username) + "<br/>(" + HttpUtility.HtmlEncode(this.user.Email) + ")</td>");
                }
                else
                {
                    builder.Append("<td>&nbsp;</td>");
                }
                // Ip_Address holds the order's source. The fixed marker text is shown as is. An
                // absolute http or https URL becomes a link. Any other value is shown as encoded
                // text.
                if (order.Ip_Address != "")
                {
                    if (order.Ip_Address.Trim() == "直接输入网址")
                    {
                        builder.Append("<td style='color:red;'>直接输入网址</td>");
                    }
                    else
                    {
                        // The encoded value is used for the href, the alt attribute and the link
                        // text, while the URL check runs on the trimmed raw value.
                        string source = HttpUtility.HtmlEncode(order.Ip_Address);
                        Uri sourceUri;
                        if (Uri.TryCreate(order.Ip_Address.Trim(), UriKind.Absolute, out sourceUri) && ((sourceUri.Scheme == Uri.UriSchemeHttp) || (sourceUri.Scheme == Uri.UriSchemeHttps)))
                        {
                            builder.Append("<td style='color:red;'><a target='_blank' href=\"" + source + "\" alt=\"" + source + "\">" + source + "</a></td>");
                        }
                        else
                        {
                            builder.Append("<td style='color:red;'>" + source + "</td>");
                        }
                    }
                }
                else
                {
                    builder.Append("<td>&nbsp;</td>");
                }
                // The detail link carries the order Id and the current pagenum.
                builder.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + order.Id + "&pagenum=" + this.pagenum + "' class='ajaxlink'>详情</a></td>");
                builder.Append("</tr>");
            }
            this.Literal2.Text = builder.ToString();
        }

        /// <summary>
        /// Resets the pager to page 1. The total is the size of the full model list for the same
        /// filter, so every matching order is loaded just to count it.
        /// </summary>
        private void pageSum(string @where, int pageSize)
        {
            this.AspNetPager2.AlwaysShow = true;
            this.AspNetPager2.CurrentPageIndex = 1;
            this.AspNetPager2.PageSize = pageSize;
            this.AspNetPager2.RecordCount = this.orderBll.GetModelList(@where).Count;
            this.AspNetPager2.DataBind();
        }

        /// <summary>
        /// The three checks are independent. Each one that matches appends another Pay_time range
        /// to sql and overwrites Session["value"] with the combined filter.
        /// </summary>
        private void setState()
        {
            if (base.Request.Form["today"] != null && !string.IsNullOrEmpty(base.Request.Form["today"].ToString()))
            {
                Tongji page = this;
                // The "today" button covers today through tomorrow and stores zuo.
                page.sql = page.sql + " and Pay_time between '" + this.today + "' and '" + this.Tommorew + "'  ";
                base.Session.Add("value", this.sql);
                base.Session.Add("zuo", this.zuo);
            }
            if (base.Request.Form["beforeDay"] != null && !string.IsNullOrEmpty(base.Request.Form["beforeDay"].ToString()))
            {
                Tongji page = this;
                // The "beforeDay" button covers yesterday through today and stores today.
                page.sql = page.sql + " and Pay_time between '" + this.zuo + "' and '" + this.today + "'  ";
                base.Session.Add("value", this.sql);
                base.Session.Add("today", this.today);
            }
            if (((base.Request.Form["search"] != null) && (base.Request.Form["before"] != null)) && (base.Request.Form["last"] != null))
            {
                if ((!string.IsNullOrEmpty(base.Request.Form["before"].ToString()) && !string.IsNullOrEmpty(base.Request.Form["last"].ToString())))
                {
                    Tongji page = this;
                    // A custom range from dates X and Y becomes between 'X 00:00:01' and 'Y
                    // 23:59:59', with single quotes doubled. The raw dates are stored so getState
                    // can restore them.
                    page.sql = page.sql + " and Pay_time between '" + base.Request.Form["before"].ToString().Replace("'", "''") + " 00:00:01' and '" + base.Request.Form["last"].ToString().Replace("'", "''") + " 23:59:59' ";
                    base.Session.Add("value", this.sql);
                    base.Session.Add("zuo", base.Request.Form["before"].ToString());
                    base.Session.Add("today", base.Request.Form["last"].ToString());
                }
            }
        }
    }
}
