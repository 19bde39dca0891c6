/*
 * Lists the deals running now, meaning Begin_time up to the database's current time and End_time
 * not yet passed, eight to a page with the highest Sort_order first. The filter is narrowed by the
 * visitor's current city when one is set, and by numeric gid and id request values. initPage
 * builds the list HTML into ltTeam and sets the pager's record count. The pager event simply
 * rebuilds the list for the new page.
 */
namespace Maticsoft.Web.team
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
    using Wuqi.Webdiyer;

    public class current : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Literal ltTeam;
        protected AspNetPager pager;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Name of the current city; it stays empty when CurrentCity is null.
        /// </summary>
        public string strCityName = "";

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
            // getdate() makes the time window use the database server's clock rather than the web
            // server's.
            string strWhere = " Begin_time <= getdate() and getdate() <= End_time  ";
            if (this.CurrentCity != null)
            {
                strWhere = strWhere + " and City_id=" + this.CurrentCity.Id;
                this.strCityName = this.CurrentCity.Name;
            }
            // gid and id are appended only when present, non-empty and numeric; any other value is
            // ignored rather than reported.
            if ((base.Request["gid"] != null) && (base.Request["gid"].ToString() != "") && Utils.Utility.IsNum(base.Request["gid"].ToString()))
            {
                strWhere = strWhere + " and Group_id=" + base.Request["gid"].ToString();
            }
            if ((base.Request["id"] != null) && (base.Request["id"].ToString() != "") && Utils.Utility.IsNum(base.Request["id"].ToString()))
            {
                strWhere = strWhere + " and id=" + base.Request["id"].ToString();
            }
            int totalCount = 0;
            StringBuilder builder = new StringBuilder();
            // totalCount receives the number of all matching deals, not just the eight on this
            // page.
            DataSet ds = DbHelperSQL.Page(8, this.pager.CurrentPageIndex, "Team", strWhere, " Sort_order  desc", "*", ref totalCount);
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    string currency = "";
                    int moneySave = 0;
                    // ASSystem is read again for every row; without it, moneySave stays 0 and the
                    // total-saving block is never written.
                    if (this.ASSystem != null)
                    {
                        currency = this.ASSystem.Currency;
                        // Moneysave passes through float and back to text before int.Parse. A
                        // value of 1 becomes 1, but a fractional value such as 1.5 prints as 1.5
                        // and makes int.Parse throw a FormatException.
                        moneySave = int.Parse(float.Parse(this.ASSystem.Moneysave.ToString()).ToString());
                    }
                    builder.Append("<li class=\" first\">");
                    builder.Append("<p class=\"time\">" + DateTime.Parse(row["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                    builder.Append("<h4><a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\">" + row["Title"].ToString() + "</a></h4>");
                    builder.Append("<div class=\"pic\">");
                    builder.Append("<div class=\"\"></div>");
                    builder.Append("<a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + row["Title"].ToString() + "\" src=\"" + row["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                    builder.Append("</div>");
                    builder.Append("<div class=\"info\">");
                    builder.Append("<p class=\"total\"><strong class=\"count\">" + row["Now_number"] + "</strong>人购买</p>");
                    // The per-unit saving is the market price minus the deal price as float text,
                    // for example 100 - 80 = 20.
                    builder.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + row["Market_price"].ToString() + "</strong><br />折扣：<strong class=\"discount\">" + Utils.WebSiteHelper.GetDiscount(Utils.Helper.GetDecimal(row["Market_price"], 0M), Utils.Helper.GetDecimal(row["Team_price"], 0M)) + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + row["Team_price"].ToString() + "</strong><br />节省：<strong><span class=\"money\">¥</span>" + (float.Parse(row["Market_price"].ToString()) - float.Parse(row["Team_price"].ToString())).ToString() + "</strong><br /></p>");
                    builder.Append("</div>");
                    if (moneySave == 1)
                    {
                        // Total saved is the per-unit saving times the buyer count, for example
                        // (100 - 80) * 5 = 100.
                        float totalSaved = (float.Parse(row["Market_price"].ToString()) - float.Parse(row["Team_price"].ToString())) * float.Parse(row["Now_number"].ToString());
                        builder.Append("<div id=\"info_a\">共为用户节省:<strong class=\"count\">" + totalSaved + "</strong></div>");
                    }
                    builder.Append("</li>");
                }
            }
            this.ltTeam.Text = builder.ToString();
            this.pager.RecordCount = totalCount;
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // OnLoad skips initPage on this postback, so the list is built once, for the newly
            // chosen page.
            this.initPage();
        }
    }
}
