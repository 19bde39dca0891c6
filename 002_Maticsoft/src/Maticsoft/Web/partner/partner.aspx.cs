/*
 * Shows one merchant's profile page. A numeric id from the request selects a Partner record, whose
 * text, images and totals are copied into public string fields and literals, followed by a paged
 * list of that merchant's deals. initPage loads the record, builds the image slider items, and
 * sums the merchant's deal count, buyers and money saved from Team and Order counts. It then calls
 * initPro, which reloads the record and renders the pager's current page of deals. The pager event
 * reruns the whole of initPage, so the totals are rebuilt along with the list.
 */
namespace Maticsoft.Web.partner
{
    using DallaVan.Common;
    using Maticsoft.BLL;
    using Maticsoft.DBUtility;
    using Maticsoft.Model;
    using System;
    using System = global::System;
    using System.Data;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Utils;
    using Wuqi.Webdiyer;

    public class partner : FBasePage
    {
        /// <summary>
        /// Business object used to load the Partner record in both initPage and initPro.
        /// </summary>
        private Maticsoft.BLL.Partner b_partner = new Maticsoft.BLL.Partner();
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Literal ltImg;
        protected Literal ltIndex;
        protected Literal ltPro;
        protected AspNetPager pager;
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        /// <summary>
        /// Record for the current id; it stays null when the id is missing, not numeric, or matches
        /// no record.
        /// </summary>
        private Maticsoft.Model.Partner m_partner = null;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Display values copied from the Partner record, plus the computed totals; they stay empty
        /// strings unless a record is found.
        /// </summary>
        public string strTitile = "";
        public string strOther = "";
        public string strPhone = "";
        public string strAdress = "";
        public string strHomePage = "";
        public string strTeamCount = "";
        public string strJoinNumber = "";
        public string strSaveNumber = "";
        public string strImg = "";
        public string strImg1 = "";
        public string strImg2 = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!base.Page.IsPostBack)
            {
                this.initPage();
            }
        }

        private void initPage()
        {
            string partnerId = "";
            // A missing or empty id does nothing here: no error is set, and the totals and deal
            // list stay empty.
            if ((base.Request["id"] != null) && (base.Request["id"].ToString() != ""))
            {
                partnerId = base.Request["id"].ToString();
                // The numeric check comes before int.Parse and before partnerId is placed into the
                // where clauses below; a non-numeric id only sets an error.
                if (!Utils.Utility.IsNum(partnerId))
                {
                    this.SetError("参数错误！");
                }
                else
                {
                    this.m_partner = this.b_partner.GetModel(int.Parse(partnerId));
                    if (this.m_partner == null)
                    {
                        this.SetError("参数错误！");
                        return;
                    }
                    this.strTitile = this.m_partner.Title;
                    this.strOther = this.m_partner.Other;
                    this.strPhone = this.m_partner.Phone;
                    this.strAdress = this.m_partner.Address;
                    this.strHomePage = this.m_partner.Homepage;
                    this.strImg = this.m_partner.Image;
                    string open = this.m_partner.Open;
                    // builder collects slider items and indexBuilder their index links. Image1 and
                    // Image2 are each added only when not an empty string, and they always take
                    // indexes 2 and 3, so a lone Image2 still gets index 3.
                    StringBuilder builder = new StringBuilder();
                    StringBuilder indexBuilder = new StringBuilder();
                    if (this.m_partner.Image1 != "")
                    {
                        this.strImg1 = this.m_partner.Image1;
                        builder.Append("<li><img src=\"" + this.strImg1 + "\"/></li>");
                        indexBuilder.Append("<a ref=\"2\" >2</a>");
                    }
                    if (this.m_partner.Image2 != "")
                    {
                        this.strImg2 = this.m_partner.Image2;
                        builder.Append("<li><img src=\"" + this.strImg2 + "\"/></li>");
                        indexBuilder.Append("<a ref=\"3\" >3</a>");
                    }
                    this.ltIndex.Text = indexBuilder.ToString();
                    this.ltImg.Text = builder.ToString();
                    Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
                    // The deal count and total buyers come straight from aggregate expressions
                    // over this merchant's Team rows.
                    this.strTeamCount = team.GetCount("count(*)", "Partner_id =" + partnerId).ToString();
                    this.strJoinNumber = team.GetCount("sum(Now_number)", "Partner_id =" + partnerId).ToString();
                    // Money saved sums, over every deal of the merchant, the per-unit saving times
                    // the quantity ordered. For example, a deal at market price 100 and team price
                    // 80, with orders totalling 3 units, adds (100 - 80) * 3 = 60.
                    float saved = 0f;
                    DataSet deals = team.GetList(" Partner_id=" + partnerId);
                    if ((deals != null) && (deals.Tables.Count > 0))
                    {
                        if (deals.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < deals.Tables[0].Rows.Count; i++)
                            {
                                DataRow row = deals.Tables[0].Rows[i];
                                float marketPrice = float.Parse(row["Market_price"].ToString());
                                float teamPrice = float.Parse(row["Team_price"].ToString());
                                float unitSaving = marketPrice - teamPrice;
                                Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                                // One count query is issued per deal, and int.Parse requires the
                                // returned sum to be integer text.
                                int quantity = int.Parse(order.GetCount("sum(Quantity)", "Team_id=" + row["id"].ToString()));
                                saved += unitSaving * quantity;
                            }
                        }
                    }
                    // saved is a float, so the shown total is its float text, for example 60.
                    this.strSaveNumber = saved.ToString();
                    // initPro receives the already validated number and fills the deal list for
                    // the pager's current page.
                    this.initPro(int.Parse(partnerId));
                }
            }
        }

        private void initPro(int partnerId)
        {
            // The currency text comes from the Currency column of the first System row; with no
            // rows it stays empty and prices show without a symbol.
            string currency = "";
            Maticsoft.BLL.System system = new Maticsoft.BLL.System();
            DataSet systemSet = system.GetList("");
            if ((systemSet != null) && (systemSet.Tables.Count > 0))
            {
                if (systemSet.Tables[0].Rows.Count > 0)
                {
                    currency = systemSet.Tables[0].Rows[0]["Currency"].ToString();
                }
            }
            StringBuilder builder = new StringBuilder();
            Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
            string strWhere = " Partner_id=" + partnerId;
            int totalCount = 0;
            // Fetches one page of at most 4 Team rows for this merchant, newest Begin_time first,
            // at the pager's current index. totalCount receives the number of all matching rows,
            // which the pager needs.
            DataSet deals = DbHelperSQL.Page(4, this.pager.CurrentPageIndex, "Team", strWhere, "  Begin_time desc", "*", ref totalCount);
            // The record is loaded again and its display fields are reassigned with the same
            // values initPage already set.
            this.m_partner = this.b_partner.GetModel(partnerId);
            if (this.m_partner != null)
            {
                this.strTitile = this.m_partner.Title;
                this.strOther = this.m_partner.Other;
                this.strPhone = this.m_partner.Phone;
                this.strAdress = this.m_partner.Address;
                this.strHomePage = this.m_partner.Homepage;
                this.strImg = this.m_partner.Image;
            }
            if ((deals != null) && (deals.Tables.Count > 0))
            {
                if (deals.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < deals.Tables[0].Rows.Count; i++)
                    {
                        string id = deals.Tables[0].Rows[i]["ID"].ToString();
                        string title = deals.Tables[0].Rows[i]["Title"].ToString();
                        string beginTime = deals.Tables[0].Rows[i]["Begin_time"].ToString();
                        string mobile = deals.Tables[0].Rows[i]["Mobile"].ToString();
                        string image = deals.Tables[0].Rows[i]["Image"].ToString();
                        string nowNumber = deals.Tables[0].Rows[i]["Now_number"].ToString();
                        string teamPrice = deals.Tables[0].Rows[i]["Team_price"].ToString();
                        string marketPrice = deals.Tables[0].Rows[i]["Market_price"].ToString();
                        // Both prices go to GetDiscount as decimals, with 0 as the fallback. The
                        // saving shown further on is computed with float.Parse of the same text,
                        // for example 100 and 80 giving 20.
                        string discount = WebSiteHelper.GetDiscount(Helper.GetDecimal(marketPrice, 0M), Helper.GetDecimal(teamPrice, 0M));
                        builder.Append("<li>");
                        // Begin_time is reparsed from its string form and shown as yyyy-MM-dd.
                        builder.Append("<p class=\"time\">" + DateTime.Parse(beginTime).ToString("yyyy-MM-dd") + "</p>");
                        builder.Append("<h4><a href=\"/team.aspx?id=" + id + "\" title=\"" + title + "\" target=\"_blank\">" + title + "</a></h4>");
                        builder.Append("<div class=\"pic\">");
                        builder.Append("<div></div>");
                        builder.Append("<a href=\"/team.aspx?id=" + id + "\" title=\"" + title + "\" target=\"_blank\"><img alt=\"" + title + "\" src=\"" + image + "\" width=\"200\" height=\"121\"></a>");
                        builder.Append("</div>");
                        builder.Append("<div class=\"info\"><p class=\"total\"><strong class=\"count\">" + nowNumber + "</strong>人购买</p><p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">" + currency + "</span>" + marketPrice + "</strong><br />折扣：<strong class=\"discount\">" + discount + "</strong><br />现价：<strong><span class=\"money\">" + currency + "</span>" + teamPrice + "</strong><br />节省：<strong><span class=\"money\">" + currency + "</span>" + (float.Parse(marketPrice) - float.Parse(teamPrice)).ToString() + "</strong><br /></p></div>");
                        builder.Append("</li>");
                    }
                }
            }
            this.ltPro.Text = builder.ToString();
            // The record count is set after the rows are rendered, so the pager's links reflect
            // all matches, not only the 4 shown.
            this.pager.RecordCount = totalCount;
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // Without a non-empty id, a page change leaves the list unchanged. initPage also
            // refills the merchant's totals, which are plain fields and not kept in view state.
            if ((base.Request["id"] != null) && (base.Request["id"].ToString() != ""))
            {
                this.initPage();
            }
        }
    }
}
