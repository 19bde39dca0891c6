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

    /// <summary>
    /// Merchant profile: contact fields, up to two extra images with index links, deal count, buyer
    /// total, money saved, and a paged list of the merchant's deals.
    /// </summary>
    public class partner : FBasePage
    {
        private Maticsoft.BLL.Partner b_partner = new Maticsoft.BLL.Partner();
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Literal ltImg;
        protected Literal ltIndex;
        protected Literal ltPro;
        protected AspNetPager pager;
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        private Maticsoft.Model.Partner m_partner = null;
        protected UserControls_CFooterControl CFooterControl1;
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
            string str = "";
            if ((base.Request["id"] != null) && (base.Request["id"].ToString() != ""))
            {
                str = base.Request["id"].ToString();
                if (!Utils.Utility.IsNum(str))
                {
                    this.SetError("参数错误！");
                }
                else
                {
                    this.m_partner = this.b_partner.GetModel(int.Parse(str));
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
                    StringBuilder builder = new StringBuilder();
                    StringBuilder builder2 = new StringBuilder();
                    // The extra image links are numbered 2 and 3 to follow the main image as 1.
                    // Image2 keeps the label 3 even when Image1 is empty.
                    if (this.m_partner.Image1 != "")
                    {
                        this.strImg1 = this.m_partner.Image1;
                        builder.Append("<li><img src=\"" + this.strImg1 + "\"/></li>");
                        builder2.Append("<a ref=\"2\" >2</a>");
                    }
                    if (this.m_partner.Image2 != "")
                    {
                        this.strImg2 = this.m_partner.Image2;
                        builder.Append("<li><img src=\"" + this.strImg2 + "\"/></li>");
                        builder2.Append("<a ref=\"3\" >3</a>");
                    }
                    this.ltIndex.Text = builder2.ToString();
                    this.ltImg.Text = builder.ToString();
                    Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
                    this.strTeamCount = team.GetCount("count(*)", "Partner_id =" + str).ToString();
                    // The buyer total uses the Now_number sum on the deals, but the saving loop
                    // below uses the sold Quantity from orders. The two figures can differ.
                    this.strJoinNumber = team.GetCount("sum(Now_number)", "Partner_id =" + str).ToString();
                    float num = 0f;
                    DataSet set = team.GetList(" Partner_id=" + str);
                    if ((set != null) && (set.Tables.Count > 0))
                    {
                        if (set.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                            {
                                DataRow row = set.Tables[0].Rows[i];
                                float num3 = float.Parse(row["Market_price"].ToString());
                                float num4 = float.Parse(row["Team_price"].ToString());
                                float num5 = num3 - num4;
                                Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                                // int.Parse throws if the sum comes back empty, for a deal with no
                                // orders, unless GetCount returns "0".
                                int num6 = int.Parse(order.GetCount("sum(Quantity)", "Team_id=" + row["id"].ToString()));
                                // Each deal adds its unit saving times the quantity sold. For
                                // example, (80 - 50) × 4 adds 120.
                                num += num5 * num6;
                            }
                        }
                    }
                    this.strSaveNumber = num.ToString();
                    this.initPro(int.Parse(str));
                }
            }
        }

        /// <summary>
        /// Loads one page of four deals for the merchant and reloads the profile fields. Called
        /// both on first load and on page change.
        /// </summary>
        private void initPro(int PartnerID)
        {
            string str = "";
            Maticsoft.BLL.System system = new Maticsoft.BLL.System();
            // The currency symbol comes from the first system row. It stays empty when there is
            // none.
            DataSet set = system.GetList("");
            if ((set != null) && (set.Tables.Count > 0))
            {
                if (set.Tables[0].Rows.Count > 0)
                {
                    str = set.Tables[0].Rows[0]["Currency"].ToString();
                }
            }
            StringBuilder builder = new StringBuilder();
            Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
            string strWhere = " Partner_id=" + PartnerID;
            int totalCount = 0;
            DataSet set2 = DbHelperSQL.Page(4, this.pager.CurrentPageIndex, "Team", strWhere, "  Begin_time desc", "*", ref totalCount);
            this.m_partner = this.b_partner.GetModel(PartnerID);
            if (this.m_partner != null)
            {
                this.strTitile = this.m_partner.Title;
                this.strOther = this.m_partner.Other;
                this.strPhone = this.m_partner.Phone;
                this.strAdress = this.m_partner.Address;
                this.strHomePage = this.m_partner.Homepage;
                this.strImg = this.m_partner.Image;
            }
            if ((set2 != null) && (set2.Tables.Count > 0))
            {
                if (set2.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < set2.Tables[0].Rows.Count; i++)
                    {
                        string str3 = set2.Tables[0].Rows[i]["ID"].ToString();
                        string str4 = set2.Tables[0].Rows[i]["Title"].ToString();
                        string str5 = set2.Tables[0].Rows[i]["Begin_time"].ToString();
                        string str6 = set2.Tables[0].Rows[i]["Mobile"].ToString();
                        string str7 = set2.Tables[0].Rows[i]["Image"].ToString();
                        string str8 = set2.Tables[0].Rows[i]["Now_number"].ToString();
                        string str9 = set2.Tables[0].Rows[i]["Team_price"].ToString();
                        string str10 = set2.Tables[0].Rows[i]["Market_price"].ToString();
                        string discount = WebSiteHelper.GetDiscount(Helper.GetDecimal(str10, 0M), Helper.GetDecimal(str9, 0M));
                        builder.Append("<li>");
                        builder.Append("<p class=\"time\">" + DateTime.Parse(str5).ToString("yyyy-MM-dd") + "</p>");
                        builder.Append("<h4><a href=\"/team.aspx?id=" + str3 + "\" title=\"" + str4 + "\" target=\"_blank\">" + str4 + "</a></h4>");
                        builder.Append("<div class=\"pic\">");
                        builder.Append("<div></div>");
                        builder.Append("<a href=\"/team.aspx?id=" + str3 + "\" title=\"" + str4 + "\" target=\"_blank\"><img alt=\"" + str4 + "\" src=\"" + str7 + "\" width=\"200\" height=\"121\"></a>");
                        builder.Append("</div>");
                        builder.Append("<div class=\"info\"><p class=\"total\"><strong class=\"count\">" + str8 + "</strong>人购买</p><p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">" + str + "</span>" + str10 + "</strong><br />折扣：<strong class=\"discount\">" + discount + "</strong><br />现价：<strong><span class=\"money\">" + str + "</span>" + str9 + "</strong><br />节省：<strong><span class=\"money\">" + str + "</span>" + (float.Parse(str10) - float.Parse(str9)).ToString() + "</strong><br /></p></div>");
                        builder.Append("</li>");
                    }
                }
            }
            this.ltPro.Text = builder.ToString();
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
