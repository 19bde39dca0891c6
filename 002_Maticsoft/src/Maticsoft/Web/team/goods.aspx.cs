/*
 * Builds the hot-goods listing page as HTML strings. On first load, initNav renders the category
 * tabs into strNav, and initPage renders one list item per "goods" Team row into the ltTeam
 * literal. A pager page change reruns only initPage. Both methods read the gid request value, and
 * initPage also reads id; each is turned into an integer filter on the query. Every item gets a
 * status badge based on its Begin_time and End_time compared with today's midnight and, for
 * running items, on its sold count against Max_number. Each item also shows its prices, discount
 * and saving.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Maticsoft.DBUtility;
using Wuqi.Webdiyer;
using Maticsoft.Web.components;

namespace Maticsoft.Web.team
{
    public class goods : FBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Literal ltTeam;
        protected AspNetPager pager;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// HTML for the category tab list, filled by initNav; stays empty on requests where initNav
        /// is not called.
        /// </summary>
        public string strNav = "";
        /// <summary>
        /// Today's midnight, built by formatting the current date with a zero time and parsing it
        /// back; evaluated once per request when the page object is created.
        /// </summary>
        private DateTime beginTime = System.Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
        /// <summary>
        /// Today at 23:59:59, built the same way; only the finished-item branch of initPage uses
        /// it.
        /// </summary>
        private DateTime endTime = System.Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59");


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTitle("热销商品");
            if (!Page.IsPostBack)
            {
                this.initNav();
                this.initPage();
            }
        }

        /// <summary>
        /// Writes an "all" tab, then one tab per displayed group category when ASSystem.Categoods
        /// is 1. The tab whose id equals gid gets class "current", and "all" is current when gid is
        /// absent or empty.
        /// </summary>
        private void initNav()
        {

            StringBuilder sb = new StringBuilder();
            string groupid = "";
            // Request[...] searches query string, form, cookies and server variables, so gid can
            // come from any of them.
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                groupid = "";
                sb.Append("<li class=\"current\"><a href=\"/team/goods.aspx\">所有</a><span></span></li>");
            }
            else
            {
                groupid = Request["gid"].ToString();
                sb.Append("<li ><a href=\"/team/goods.aspx\">所有</a><span></span></li>");
            }
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();

            if (ASSystem != null)
            {
                if (ASSystem.Categoods == 1)
                {
                    // Only categories in the "group" zone marked for display are listed, highest
                    // Sort_order first.
                    DataSet dlcategory = bll.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                    if (dlcategory.Tables.Count > 0)
                    {
                        if (dlcategory.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dlcategory.Tables[0].Rows.Count; i++)
                            {
                                DataRow dr = dlcategory.Tables[0].Rows[i];
                                sb.Append("<li ");
                                // The ids are compared as strings, so gid "07" will not mark the
                                // category with id 7 as current.
                                if (groupid == dr["id"].ToString()) { sb.Append("class=\"current\" "); }
                                sb.Append(" ><a href=\"/team/goods.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                            }
                        }
                    }
                }
            }
            strNav = sb.ToString();
        }
        #region
        /// <summary>
        /// Builds the filtered query, fetches one page of Team rows, renders them into ltTeam and
        /// gives the pager the total count.
        /// </summary>
        private void initPage()
        {
            string gid = "";
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";
            }
            else
            {
                gid = Request["gid"].ToString();
            }

            string where = "  Team_type='goods'";
            int groupId;
            // A gid that is not an integer becomes Group_id=-1, so only an integer is ever
            // appended to the SQL text; "abc" gives " and Group_id=-1".
            if (gid != "") { where += " and Group_id=" + (int.TryParse(gid, out groupId) ? groupId : -1); }
            int teamId;
            // The same conversion applies to id, adding an exact id filter when one is supplied.
            if (Request["id"] != null && Request["id"].ToString()!="") { where += " and id=" + (int.TryParse(Request["id"].ToString(), out teamId) ? teamId : -1); }
            int totalCount = 0;
            StringBuilder sb = new StringBuilder();
            // Newest End_time first; totalCount comes back through ref and is later assigned to
            // the pager.
            DataSet dlList = Maticsoft.DBUtility.DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", where, " End_time desc", "*", ref totalCount);

            if (dlList != null)
            {
                if (dlList.Tables.Count > 0)
                {
                    if (dlList.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dlList.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = dlList.Tables[0].Rows[i];
                            sb.Append("<li class=\" first\">");
                            sb.Append("<p class=\"time\">" + System.DateTime.Parse(dr["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                            sb.Append("<h4><a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></h4>");
                            sb.Append("<div class=\"pic\">");
                            // Items that start after midnight today count as not started, even one
                            // starting at 09:00 today. For example, begin 10:00 today and end
                            // tomorrow gives the wait badge. In the next branch, begin before
                            // midnight and end after it counts as running. Any other row ends with
                            // an End_time before today's 23:59:59 and gets the finished badge.
                            if (System.Convert.ToDateTime(dr["Begin_time"].ToString()) > beginTime && System.Convert.ToDateTime(dr["End_time"].ToString()) >= beginTime)
                            {
                                //未开始
                                sb.Append("<div class='goods_wait'></div>");
                            }
                            else if (System.Convert.ToDateTime(dr["Begin_time"].ToString()) <= beginTime && System.Convert.ToDateTime(dr["End_time"].ToString()) >= beginTime)
                            {
                                // A Max_number of 0 means no cap, so only a capped item whose
                                // Now_number has reached it gets the sold-out badge; Max_number
                                // 100 and Now_number 100 is sold out.
                                if (System.Convert.ToInt32(dr["Max_number"].ToString()) != 0 && System.Convert.ToInt32(dr["Now_number"].ToString()) >= System.Convert.ToInt32(dr["Max_number"].ToString()))
                                {
                                    //已结束
                                    sb.Append("<div class='isopen'></div>");
                                }
                                else
                                {
                                    //进行中
                                    sb.Append("<div class='goods_on'></div>");
                                }
                            }
                            else if (System.Convert.ToDateTime(dr["End_time"].ToString()) < endTime)
                            {
                                //已结束
                                sb.Append("<div class='goods_off'></div>");
                            }

                            sb.Append("<a class=\"isopenlink\" href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"></a>");
                            sb.Append("<a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + dr["Title"].ToString() + "\" src=\"" + dr["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                            sb.Append("</div>");
                            sb.Append("<div class=\"info\">");
                            sb.Append("<p class=\"total\"><strong class=\"count\">" + dr["Now_number"] + "</strong>人购买</p>");
                            string discount = Utils.WebSiteHelper.GetDiscount(Utils.Helper.GetDecimal(dr["Market_price"], 0), Utils.Helper.GetDecimal(dr["Team_price"], 0));
                            // Prices are shown to one decimal place. The saving is Market_price
                            // minus Team_price, worked out in float and then formatted, so 99.9
                            // and 59.9 show a saving of "40.0".
                            sb.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + double.Parse(dr["Market_price"].ToString()).ToString("F1") + "</strong><br />折扣：<strong class=\"discount\">" + discount + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + double.Parse(dr["Team_price"].ToString()).ToString("F1") + "</strong><br />节省：<strong><span class=\"money\">¥</span>" + double.Parse((float.Parse(dr["Market_price"].ToString()) - float.Parse(dr["Team_price"].ToString())).ToString().ToString()).ToString("F1") + "</strong><br /></p>");
                            sb.Append("</div>");
                            sb.Append("</li>");
                        }
                    }
                }
            }

            this.ltTeam.Text = sb.ToString();
            // The pager needs the full match count, not just the rows on this page, to work out
            // its page links.
            this.pager.RecordCount = totalCount;

        }
        #endregion
        /// <summary>
        /// Runs after the pager has moved to its new CurrentPageIndex, so initPage fetches that
        /// page; the category tabs are not rebuilt here.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            this.initPage();
        }
    }
}
