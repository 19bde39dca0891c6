/*
 * Lists the orders paid through one payment service on one day, with paging and name, email and
 * team filters, and lets staff settle an unpaid order. OnLoad takes the service code and day from
 * the query string and keeps them in session, so later postbacks and page changes reuse them. On
 * first load it may settle the order given by id. getHeader writes the table header into Literal1,
 * and getWeifu builds the filter, pages the joined order/user data and writes the rows into
 * Literal2. Updateorder issues and texts coupons for coupon-delivered teams before marking the
 * order paid.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Collections.Generic;
using Utils;
using Maticsoft.Model;
using Maticsoft.Common;
using Maticsoft.DBUtility;
using Maticsoft.Web.WebPage.UserControls;

namespace Maticsoft.Web.WebPage
{
    public class Dingdan_TodaySum : OrderBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Dingdan Dingdan1;
        protected System.Web.UI.HtmlControls.HtmlInputText uname;
        protected System.Web.UI.HtmlControls.HtmlInputText uemail;
        protected System.Web.UI.HtmlControls.HtmlInputText team_id;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected UserControls_FooterControl FooterControl1;

        /// <summary>
        /// Placeholder only; getWeifu overwrites it on every call.
        /// </summary>
        private string sqlwhere = " 1=1  ";
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        /// <summary>
        /// A value of 0 means "use the pager's current index"; getWeifu makes that substitution.
        /// </summary>
        public int pagenum = 0;

        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();

        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = BasePage.order;

            // Both service and time must be present and non-empty before the session values are
            // replaced.
            if (Request.QueryString["service"] != null && Request.QueryString["time"] != null && Request.QueryString["service"].ToString() != "" && Request.QueryString["time"].ToString() != "")
            {
                // Matching is case-insensitive. An unknown code leaves serviceValue null, so the
                // session stores null and the restore check below fails; service and time then
                // stay null, and SqlText turns them into empty strings in the filter.
                switch (Request.QueryString["service"].ToString().ToLower())
                {
                    case "yeepay":
                        serviceValue = "易宝付款";
                        break;
                    case "alipay":
                        serviceValue = "支付宝付款";
                        break;
                    case "tenpay":
                        serviceValue = "财富通付款";
                        break;
                    case "chinabank":
                        serviceValue = "网银在线";
                        break;
                    case "credit":
                        serviceValue = "余额付款";
                        break;
                    case "cash":
                        serviceValue = "线下支付";
                        break;
                    case "chinamobilepay":
                        serviceValue = "中国移动付款";
                        break;
                }
                Session.Add("service", Request.QueryString["service"].ToString());
                Session.Add("time", Request.QueryString["time"].ToString());
                Session.Add("serviceValue", serviceValue);
            }
            // Restores the filter from session on every request, so postbacks without query
            // parameters keep the same service and day.
            if (Session["service"] != null && Session["time"] != null && Session["serviceValue"] != null)
            {
                service = Session["service"].ToString();
                time = Session["time"].ToString();
                serviceValue = Session["serviceValue"].ToString();
            }

            // The pagenum value comes from the query string or the form. A non-numeric value only
            // reports an error and leaves pagenum at 0.
            if (Request["pagenum"] != null) //分页参数
            {
                if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");

                }
            }
            // Settling happens only on the first GET with an id, and only when the order exists
            // and its state is "unpay"; repeating the request does nothing once the state is
            // "pay".
            if (!this.Page.IsPostBack)
            {
                //更新状态
                if (Request["id"] != null)
                {
                    ordermodel = orderbll.GetModel(Convert.ToInt32(Request["id"].ToString()));
                    if (ordermodel != null && ordermodel.State == "unpay")
                    {
                        SetSuccess("修改成功！");
                        // The id is parsed twice here; a non-integer id throws in the GetModel
                        // call above before anything is changed.
                        Updateorder(Convert.ToInt32(Request["id"].ToString()));
                    }
                }
            }
            // These two calls run on every load; when Updateorder has already run, they run a
            // second time and rebuild the same output.
            getHeader();
            getWeifu();
        }
        /// <summary>
        /// Day text from the query string; getWeifu appends " 00:00:00" and " 23:59:59" to it to
        /// bound pay_time to that whole day.
        /// </summary>
        private string time;
        protected string serviceValue;
        protected string service;
        /// <summary>
        /// Callers must pass an existing order id, because ordermodel is dereferenced without a
        /// null check; OnLoad checks this first. Coupons are issued only when the team's Delivery
        /// is "coupon", and the order is marked paid in either case.
        /// </summary>
        public void Updateorder(int id)
        {
            ordermodel = orderbll.GetModel(id);
            teammodel = teambll.GetModel(ordermodel.Team_id);
            usermodel = userbll.GetModel(ordermodel.User_id);
            if (teammodel != null && teammodel.Delivery == "coupon")
            {
                // One coupon per unit ordered: a quantity of 3 adds three coupons and sends three
                // text messages.
                for (int i = 0; i < ordermodel.Quantity; i++)
                {
                    // The same coupmodel instance is reused; every field is reassigned before each
                    // Add, so each iteration writes a fresh coupon row.
                    coupmodel.Team_id = ordermodel.Team_id;
                    coupmodel.Order_id = id;
                    coupmodel.Type = "consume";
                    coupmodel.Credit = teammodel.Credit;
                    coupmodel.Consume = "N";
                    coupmodel.User_id = ordermodel.User_id;
                    coupmodel.Create_time = DateTime.Now;
                    coupmodel.Expire_time = teammodel.Expire_time;
                    coupmodel.Partner_id = teammodel.Partner_id;
                    // The coupon id is a 12-character random string, and the secret comes from
                    // Utils.Utility.GetCouponpass.
                    coupmodel.Id = Helper.GetRandomString(12);
                    coupmodel.Secret = Utils.Utility.GetCouponpass();
                    coupbll.Add(coupmodel);
                    // The system settings are read from the cache with id 1 on each iteration; if
                    // none exist, the site name part of the message is empty.
                    sysmodel = sysbll.GetModelByCache(1);
                    string sitename = "";
                    if (sysmodel != null)
                    {
                        sitename = sysmodel.sitename;
                    }
                    List<string> listmobile = new List<string>();
                    listmobile.Add(usermodel.Mobile);
                    // The message joins the site name, product, coupon id, secret and expiry date,
                    // formatted as year, month and day.
                    string content = sitename + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                    Maticsoft.BLL.Order.SendSMS(listmobile, content);
                }

            }
            // The order is marked paid by the current staff user, with the current time, whether
            // or not coupons were issued.
            ordermodel.State = "pay";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);
            getHeader();
            getWeifu();

        }
        /// <summary>
        /// 表格展示
        /// </summary>
        private void getHeader()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr >");
            sb.Append("<th width='40'>ID</th>");
            sb.Append("<th class='xiangmu'>项目</th>");
            sb.Append("<th width='70'>用户</th>");
            sb.Append("<th width='30' nowrap>数量</th>");
            sb.Append("<th width='50' nowrap>总款</th>");
            sb.Append("<th width='50' nowrap>支付方式</th>");
            sb.Append("<th width='50' nowrap>余付</th>");
            sb.Append("<th width='50' nowrap>支付</th>");
            sb.Append("<th width='30' nowrap>操作</th>");
            sb.Append("</tr>");
            Literal1.Text = sb.ToString();
        }
        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 未付款
        /// </summary>
        private void getWeifu()
        {
            // Rebuilt from scratch on each call. The service filter always applies, and name and
            // email filters match by prefix.
            sqlwhere = " service='" + SqlText(service) + "' ";
            if (uname.Value != "")
            {
                sqlwhere += " and username like '" + SqlText(uname.Value) + "%'";
            }
            if (uemail.Value != "") //support邮箱
            {
                sqlwhere += " and Email like '" + SqlText(uemail.Value) + "%'";
            }
            int teamId;
            // A team id filter is added only when the text parses as an integer; any other text is
            // ignored.
            if (team_id.Value != "" && int.TryParse(team_id.Value, out teamId))
            {
                sqlwhere += " and Team_id=" + teamId + "";
            }
            // For a day value d, this adds "pay_time between 'd 00:00:00' and 'd 23:59:59'".
            string daywhere = sqlwhere + " and (pay_time between '" + SqlText(time) + " 00:00:00' and '" + SqlText(time) + " 23:59:59')";
            StringBuilder rows = new StringBuilder();
            // These locals hide the fields with the same names, so the page-level models are not
            // changed while rows are built.
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            if (pagenum == 0)
            {
                pagenum = AspNetPager1.CurrentPageIndex;
            }
            // Joins each order to its user so the username and email filters can run against one
            // derived table.
            string ordertable = "(select [order].*,[user].email,Username from [order] inner join [user] on([order].User_id=[user].id)) ttt1";
            int recordCount = 0;
            // Fetches one page sorted by newest payment, then highest Id; recordCount is returned
            // by reference and is the total that feeds the pager.
            DataSet ds = DbHelperSQL.Page(AspNetPager1.PageSize, pagenum, ordertable, daywhere, " pay_time desc, Id desc", "*", ref recordCount);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Consecutive rows with the same order Id are emitted once. i counts emitted
                    // rows, so the alternating style follows what is shown and not the raw row
                    // index.
                    int previousOrderId = 0;
                    int i = 0;
                    for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                    {
                        DataRow dr = ds.Tables[0].Rows[k];
                        if (Convert.ToInt32(dr["Id"].ToString()) != previousOrderId)
                        {
                            // Even emitted rows get a plain tr, and odd ones get class 'alt'.
                            if (i % 2 == 0)
                            {
                                rows.Append("<tr>");
                            }
                            else
                            {
                                rows.Append("<tr class='alt'>");
                            }
                            rows.Append("<td>" + dr["Id"].ToString() + "</td>");
                            previousOrderId = Convert.ToInt32(dr["Id"].ToString());
                            teammodel = teambll.GetModel(int.Parse(dr["Team_id"].ToString()));
                            // No team found for Team_id means a multi-item order; its items come
                            // from the order details and are numbered 1, 2, 3 in list order.
                            if (teammodel == null) //多种分类
                            {
                                detaillist = detailbll.Searchorderdetail(Convert.ToInt32(dr["Id"].ToString()));
                                rows.Append("<td>&nbsp;");
                                int detailNo = 0;
                                foreach (Maticsoft.Model.orderdetail detail in detaillist)
                                {
                                    detailNo++;
                                    rows.Append("(<a class='deal-title' href='../team.aspx?id=" + detail.Teamid + "' target='_blank'>" + detailNo + ":");
                                    // A detail whose team no longer exists shows an empty title;
                                    // the team is looked up twice when found.
                                    rows.Append(teambll.GetModel(detail.Teamid) == null ? "" : HttpUtility.HtmlEncode(teambll.GetModel(detail.Teamid).Title));
                                    rows.Append("</a>)<br>");
                                }
                                rows.Append("</td>");
                            }
                            else  //单种分类
                            {
                                rows.Append("<td>" + dr["Team_id"] + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + dr["Team_id"].ToString() + "' target='_blank'>" + HttpUtility.HtmlEncode(teammodel.Title) + "</a>)</td>");
                            }

                            usermodel = userbll.GetModel(int.Parse(dr["User_id"].ToString()));
                            if (usermodel != null)
                            {
                                // Email and username are HTML-encoded; the mobile is URL-encoded
                                // for the query and then attribute-encoded for the href.
                                rows.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + dr["User_id"] + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(usermodel.Email) + "<br/>" + HttpUtility.HtmlEncode(usermodel.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(usermodel.Mobile)) + "' class='ajaxlink'>短信</a></td>");
                            }
                            else
                            {
                                rows.Append("<td>&nbsp;</td>");
                            }
                            rows.Append("<td>" + dr["Quantity"] + "</td>");
                            // The currency sign defaults to ¥ when no system settings are loaded.
                            string Currency = "¥";
                            if (ASSystem != null)
                            {
                                Currency = ASSystem.Currency;
                            }
                            rows.Append("<td><span class='money'>" + Currency + "</span>" + dr["Origin"] + "</td>");
                            // The service code is compared case-insensitively; any code not listed
                            // falls through to the unpaid label.
                            if (dr["Service"].ToString().ToLower() == "yeepay")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "alipay")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "tenpay")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "chinamobilepay")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>移动支付</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "chinabank")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>网银在线</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "credit")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>余额付款</td>");
                            }
                            else if (dr["Service"].ToString().ToLower() == "cash")
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>线下支付</td>");
                            }
                            else
                            {
                                rows.Append("<td><span class='money'>&nbsp;</span>未支付</td>");
                            }
                            // Credit and Money are shown as separate amounts, each prefixed with
                            // the currency sign.
                            rows.Append("<td><span class='money'>" + Currency + "</span>" + dr["Credit"] + "</td>");
                            rows.Append("<td><span class='money'>" + Currency + "</span>" + dr["Money"] + "</td>");
                            rows.Append("<td class='op' nowrap><a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&orderview=" + dr["id"] + "&pagenum=1'>详情</a></td>");
                            rows.Append("</tr>");
                            i++;
                        }
                    }
                }
            }
            // The pager needs the total record count to work out the page links, and it is set
            // even when no rows came back.
            AspNetPager1.RecordCount = recordCount;
            Literal2.Text = rows.ToString();
        }
        /// <summary>
        /// 删除未支付的订单
        /// </summary>
        /// <param name="id"></param>
        private void deleteOrder(int id)
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            bll.Delete(id);
        }
        /// <summary>
        /// 获取时间
        /// </summary>
        /// <returns></returns>
        public string getTime()
        {
            // Builds 25 options: one blank, then hours 0 through 23.
            StringBuilder options = new StringBuilder();
            options.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                options.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return options.ToString();
        }

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // Resetting to 0 makes getWeifu use the pager's new CurrentPageIndex instead of the
            // pagenum from the request.
            pagenum = 0;
            getWeifu();
        }
    }
}
