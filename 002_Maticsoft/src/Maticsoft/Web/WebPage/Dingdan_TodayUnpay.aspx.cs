/*
 * Lists orders created on a chosen day with a chosen state, and offers cash-payment and delete
 * links for each order. OnLoad first acts on an "id" request, which records a cash flow and marks
 * an unpaid order as paid, and on a token-checked "delete" request. State and time from the query
 * string are saved in Session so that later loads and pager postbacks keep the same day and state.
 * getWeifu then builds a filter from the search inputs, fetches one page of a joined order view
 * through DbHelperSQL.SelectByPager, and renders one row per order. Updateorder updates team sales
 * counts, issues coupons by SMS for coupon-delivery teams and sets the order to paid by cash.
 */
namespace Maticsoft.Web.WebPage
{
    using DallaVan.Web.WebPage;
    using Maticsoft.BLL;
    using Maticsoft.DBUtility;
    using Maticsoft.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;
    using Utility = Utils.Utility;

    public class Dingdan_TodayUnpay : OrderBBasePage
    {
        protected HtmlInputText team_id;
        protected HtmlInputText uemail;
        protected HtmlInputText uname;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected UserControls_FooterControl FooterControl1;
        protected AspNetPager AspNetPager1;
        protected Dingdan Dingdan1;
        protected Literal Literal1;
        protected Literal Literal2;
        /// <summary>
        /// Display label for the chosen state, kept in Session under "type".
        /// </summary>
        protected string state;
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        private Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
        private Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        /// <summary>
        /// Day string, expected as yyyy-MM-dd because time suffixes are appended to it in the
        /// filter.
        /// </summary>
        public string time;
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        protected string type;
        /// <summary>
        /// Raw state value used in the SQL filter, kept in Session under "typeValue".
        /// </summary>
        protected string typeValue;
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (base.Request["id"] != null)
            {
                // A non-numeric id throws. Only an order still in state "unpay" is processed, so
                // repeating the link for a paid order changes nothing. The flow is recorded before
                // the order is updated.
                this.ordermodel = this.orderbll.GetModel(Convert.ToInt32(base.Request["id"].ToString()));
                if ((this.ordermodel != null) && (this.ordermodel.State == "unpay"))
                {
                    base.SetSuccess("修改成功！");
                    this.UpdadteFlow(Convert.ToInt32(base.Request["id"].ToString()));
                    this.Updateorder(Convert.ToInt32(base.Request["id"].ToString()));
                }
            }
            // Deletion requires IsToken; the delete link built in getWeifu carries base.Token.
            if (base.Request.QueryString["delete"] != null && base.IsToken)
            {
                this.deleteOrder(int.Parse(base.Request.QueryString["delete"].ToString()));
                base.SetSuccess("删除成功！");
            }
            if (((base.Request.QueryString["state"] != null) && (base.Request.QueryString["time"] != null)) && ((base.Request.QueryString["state"].ToString() != "") && (base.Request.QueryString["time"].ToString() != "")))
            {
                // "pay" selects the paid label and any other value the unpaid label. All three
                // values are saved so later requests without these parameters show the same list.
                if (base.Request.QueryString["state"].ToString() == "pay")
                {
                    this.type = "已付款订单";
                }
                else
                {
                    this.type = "未付款订单";
                }
                base.Session.Add("type", this.type);
                base.Session.Add("time", base.Request.QueryString["time"].ToString());
                base.Session.Add("typeValue", base.Request.QueryString["state"].ToString());
            }
            // The Session values are used only as a full set. Otherwise time and typeValue stay
            // null, and EscapeSql turns them into empty strings in the filter.
            if (((base.Session["time"] != null) && (base.Session["typeValue"] != null)) && (base.Session["type"] != null))
            {
                this.time = base.Session["time"].ToString();
                this.typeValue = base.Session["typeValue"].ToString();
                this.type = base.Session["type"].ToString();
            }
            this.HeaderControl1.Select = BasePage.order;
            this.getWeifu();
        }

        private void deleteOrder(int id)
        {
            Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
            orderBll.Delete(id);
        }

        /// <summary>
        /// Returns an empty option followed by options 0 through 23.
        /// </summary>
        public string getTime()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<option value=''></option>");
            for (int i = 0; i < 0x18; i++)
            {
                builder.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Doubles single quotes for use inside an SQL string literal and maps null to an empty
        /// string. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        private void getWeifu()
        {
            // The leading "1=1 " lets each optional clause start with "and". Username and email
            // filters match by prefix through like 'x%'.
            string strFilter = " 1=1 ";
            if (this.uname.Value != "")
            {
                strFilter = strFilter + "and username like '" + EscapeSql(this.uname.Value) + "%'";
            }
            if (this.uemail.Value != "")
            {
                strFilter = strFilter + " and Email like '" + EscapeSql(this.uemail.Value) + "%'";
            }
            if (this.team_id.Value != "")
            {
                // The team id is converted to an int, so a non-numeric entry throws a
                // FormatException.
                strFilter = strFilter + " and Team_id=" + Convert.ToInt32(this.team_id.Value);
            }
            string strWhere = strFilter + " and State='" + EscapeSql(this.typeValue) + "' and Create_time between '" + EscapeSql(this.time) + " 00:00:00' and '" + EscapeSql(this.time) + " 23:59:59'";
            // The final filter has two alternatives. The first matches orders in the chosen state
            // created on the day. The second matches orders created that day and paid after its
            // last second, whatever their state. For day T and state "unpay", this lists unpaid
            // orders from T plus orders from T that were paid on a later day.
            strWhere = "(" + strWhere + ")or(" + strFilter + " and create_time between '" + EscapeSql(this.time) + " 00:00:00' and '" + EscapeSql(this.time) + " 23:59:59' and pay_time>'" + EscapeSql(this.time) + " 23:59:59')";
            StringBuilder builder = new StringBuilder();
            StringBuilder rowsBuilder = new StringBuilder();
            builder.Append("<tr >");
            builder.Append("<th width='40'>ID</th>");
            builder.Append("<th class='xiangmu'>项目</th>");
            builder.Append("<th width='70'>用户</th>");
            builder.Append("<th width='30' nowrap>数量</th>");
            builder.Append("<th width='50' nowrap>总款</th>");
            builder.Append("<th width='50' nowrap>余付</th>");
            builder.Append("<th width='50' nowrap>支付</th>");
            builder.Append("<th width='30' nowrap>操作</th>");
            builder.Append("</tr>");
            Maticsoft.Model.Team team = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
            Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
            Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order order = new Maticsoft.Model.Order();
            // The derived table joins each order to its own team, its user and every orderdetail
            // with that detail's team. An order with several details appears on several rows with
            // the same Id, and sorting by Id keeps those rows adjacent.
            string tableName = " (SELECT  orderdetail.Num, orderdetail.Teamid, orderdetail.Teamprice, Team.Title, Team_1.Title AS team_title, [Order].*, [User].Email,[User].Username FROM Team RIGHT OUTER JOIN [Order] LEFT OUTER JOIN [User] ON [Order].User_id = [User].Id ON Team.Id = [Order].Team_id LEFT OUTER JOIN Team AS Team_1 INNER JOIN orderdetail ON Team_1.Id = orderdetail.Teamid ON [Order].Id = orderdetail.Order_id) ttt1 ";
            Pagers pagers = DbHelperSQL.SelectByPager("*", strWhere, " Id desc, pay_time desc ", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageSize, tableName, "", "");
            if (pagers.MyData.Rows.Count > 0)
            {
                int orderIndex = 0;
                int lastId = 0;
                for (int i = 0; i < pagers.MyData.Rows.Count; i++)
                {
                    DataRow row = pagers.MyData.Rows[i];
                    // lastId starts at 0, and any row with the same Id as the previous row is
                    // skipped, so each order is rendered once. orderIndex counts the rendered
                    // orders, and odd counts get class 'alt'.
                    if (Convert.ToInt32(row["Id"].ToString()) != lastId)
                    {
                        if ((orderIndex % 2) != 0)
                        {
                            rowsBuilder.Append("<tr class='alt'>");
                        }
                        else
                        {
                            rowsBuilder.Append("<tr>");
                        }
                        rowsBuilder.Append("<td>" + row["Id"].ToString() + "</td>");
                        lastId = Convert.ToInt32(row["Id"].ToString());
                        team = teamBll.GetModel(int.Parse(row["Team_id"].ToString()));
                        // With no team for Team_id, the cell lists the order's detail teams,
                        // numbered from 1, as links.
                        if (team == null)
                        {
                            this.detaillist = this.detailbll.Searchorderdetail(Convert.ToInt32(row["Id"].ToString()));
                            rowsBuilder.Append("<td>&nbsp;");
                            int detailNo = 0;
                            foreach (Maticsoft.Model.orderdetail detail in this.detaillist)
                            {
                                detailNo++;
                                rowsBuilder.Append("(<a class='deal-title' href='../team.aspx?id=" + detail.Teamid + "' target='_blank'>" + detailNo + ":");
                                rowsBuilder.Append((this.teambll.GetModel(detail.Teamid) == null) ? "" : this.teambll.GetModel(detail.Teamid).Title);
                                rowsBuilder.Append("</a>)<br>");
                            }
                            rowsBuilder.Append("</td>");
                        }
                        else
                        {
                            rowsBuilder.Append("<td>" + row["Team_id"] + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + row["Team_id"].ToString() + "' target='_blank'>" + team.Title + "</a>)</td>");
                        }
                        user = userBll.GetModel(int.Parse(row["User_id"].ToString()));
                        // The user cell links to the user view and adds an SMS link with the
                        // mobile number URL-encoded. If there is no user, the cell is blank.
                        if (user != null)
                        {
                            rowsBuilder.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + row["User_id"] + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(user.Email) + "<br/>" + HttpUtility.HtmlEncode(user.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.UrlEncode(user.Mobile) + "' class='ajaxlink'>短信</a></td>");
                        }
                        else
                        {
                            rowsBuilder.Append("<td>&nbsp;</td>");
                        }
                        order = orderBll.GetModel(int.Parse(row["Id"].ToString()));
                        rowsBuilder.Append("<td>" + row["Quantity"] + "</td>");
                        // The currency symbol defaults to ¥ unless ASSystem supplies one.
                        string currency = "¥";
                        if (this.ASSystem != null)
                        {
                            currency = this.ASSystem.Currency;
                        }
                        rowsBuilder.Append("<td><span class='money'>" + currency + "</span>" + row["Origin"] + "</td>");
                        rowsBuilder.Append("<td><span class='money'>" + currency + "</span>" + row["Credit"] + "</td>");
                        rowsBuilder.Append("<td><span class='money'>" + currency + "</span>" + row["Money"] + "</td>");
                        // The cash link sends the order id and the delete link sends the id with
                        // the page token. The ask attribute holds the confirmation text.
                        rowsBuilder.Append("<td class='op' nowrap><a ask='确定本单为现金付款?' href='Dingdan_Unpay.aspx?id=" + row["Id"] + "'>现金</a>｜<a href='Dingdan_Unpay.aspx?delete=" + row["Id"] + "&token=" + base.Token + "' class=''>删除</a></td>");
                        rowsBuilder.Append("</tr>");
                        orderIndex++;
                    }
                }
            }
            // The pager total comes from SelectByPager, and the header and body go to separate
            // literals.
            this.AspNetPager1.RecordCount = pagers.TotalRecords;
            this.Literal1.Text = builder.ToString();
            this.Literal2.Text = rowsBuilder.ToString();
        }

        /// <summary>
        /// OnLoad has already run getWeifu with the old page index. Event handlers run after Load,
        /// so this second call renders the new page and overwrites both literals.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            this.getWeifu();
        }

        /// <summary>
        /// Reloads the order and its team and user. With a team, that team's count rises by the
        /// order quantity. Without one, each detail's team rises by the detail's Num. The order is
        /// then saved as paid, with service "cash", the current admin id and the current time.
        /// </summary>
        public void Updateorder(int id)
        {
            int i;
            this.ordermodel = this.orderbll.GetModel(id);
            this.teammodel = this.teambll.GetModel(this.ordermodel.Team_id);
            this.usermodel = this.userbll.GetModel(this.ordermodel.User_id);
            if (this.teammodel != null)
            {
                Maticsoft.BLL.Order.UpdateNumber(this.ordermodel.Team_id, this.ordermodel.Quantity);
                if (this.teammodel.Delivery == "coupon")
                {
                    // A coupon-delivery team gets one coupon and one SMS per unit. A quantity of 3
                    // adds 3 coupons, each with a new 12-character random Id and a secret, and
                    // sends 3 messages. The same coupmodel object is refilled on every pass.
                    for (i = 0; i < this.ordermodel.Quantity; i++)
                    {
                        this.coupmodel.Team_id = this.ordermodel.Team_id;
                        this.coupmodel.Order_id = id;
                        this.coupmodel.Type = "consume";
                        this.coupmodel.Credit = this.teammodel.Credit;
                        this.coupmodel.Consume = "N";
                        this.coupmodel.User_id = this.ordermodel.User_id;
                        this.coupmodel.Create_time = DateTime.Now;
                        this.coupmodel.Expire_time = this.teammodel.Expire_time;
                        this.coupmodel.Partner_id = this.teammodel.Partner_id;
                        this.coupmodel.Id = Utils.Helper.GetRandomString(12);
                        this.coupmodel.Secret = Utility.GetCouponpass();
                        this.coupbll.Add(this.coupmodel);
                        // The site name for the message comes from the system settings and stays
                        // empty when they are missing.
                        this.sysmodel = this.sysbll.GetModelByCache(1);
                        string sitename = "";
                        if (this.sysmodel != null)
                        {
                            sitename = this.sysmodel.sitename;
                        }
                        List<string> mobiles = new List<string>();
                        mobiles.Add(this.usermodel.Mobile);
                        string content = sitename + "项目：" + this.teammodel.Product + "，编号：" + this.coupmodel.Id + "，密码：" + this.coupmodel.Secret + "，有效期至：" + this.coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                        Maticsoft.BLL.Order.SendSMS(mobiles, content);
                    }
                }
            }
            else
            {
                foreach (Maticsoft.Model.orderdetail detail in this.detailbll.Searchorderdetail(this.ordermodel.Id))
                {
                    Maticsoft.BLL.Order.UpdateNumber(detail.Teamid, detail.Num);
                }
            }
            this.ordermodel.State = "pay";
            this.ordermodel.Service = "cash";
            this.ordermodel.Admin_id = this.AsUser.Id;
            this.ordermodel.Pay_time = new DateTime?(DateTime.Now);
            this.orderbll.Update(this.ordermodel);
        }

        /// <summary>
        /// Records an "expense" flow of the order's Origin amount with action "cash", the order id
        /// as Detail_id, and the admin id looked up from the logged-in user name. If the identity
        /// name is null, only an error message is set.
        /// </summary>
        public void UpdadteFlow(int id)
        {
            this.ordermodel = this.orderbll.GetModel(id);
            if (HttpContext.Current.User.Identity.Name != null)
            {
                this.flow.User_id = this.ordermodel.User_id;
                this.flow.Admin_id = this.userbll.Getuserid(HttpContext.Current.User.Identity.Name.ToString());
                this.flow.Detail_id = id.ToString();
                this.flow.Direction = "expense";
                this.flow.Money = this.ordermodel.Origin;
                this.flow.Action = "cash";
                this.flow.Create_time = DateTime.Now;
                this.flowbll.Add(this.flow);
            }
            else
            {
                base.SetError("支付失败,请重新登录");
            }
        }
    }
}
