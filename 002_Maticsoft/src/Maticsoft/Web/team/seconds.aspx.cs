/*
 * Lists flash-sale deals (Team_type seconds) eight per page, under a navigation strip of group
 * categories. On the first request OnLoad builds the nav from the gid value and the visible group
 * categories. initPage then queries matching Team rows, optionally narrowed by gid and id, and
 * writes one list item per deal with a status badge and prices into ltTeam. The pager's
 * PageChanged event reruns initPage. beginTime, set when the page object is created, is the
 * reference time for every status check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using System.Text;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.team
{
    public partial class seconds : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.WebControls.Literal ltTeam;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Nav markup read by the page markup; it stays empty on postbacks because initNav runs
        /// only on the first GET.
        /// </summary>
        public string strNav = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetTitle("秒杀抢团");

            if (!this.Page.IsPostBack)
            {
                initNav();
                initPage();
            }

        }

        /// <summary>
        /// Captured once per page object, so every row in one rendering is compared against the
        /// same instant.
        /// </summary>
        private DateTime beginTime = DateTime.Now;
        ////初始化导航
        private void initNav()
        {
            StringBuilder sb = new StringBuilder();
            string gid = "";

            // With no gid the All item is marked current; otherwise it is plain and the matching
            // group item is marked below.
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";

                sb.Append("<li class=\"current\"><a href=\"/team/seconds.aspx\">所有</a><span></span></li>");
            }
            else
            {
                gid = Request["gid"].ToString();

                sb.Append("<li ><a href=\"/team/seconds.aspx\">所有</a><span></span></li>");
            }


            Category cate = new Category();
            if (ASSystem != null)
            {
                // Group items appear only when ASSystem exists and Cateseconds is 1; only rows
                // with Display='Y' are used, in descending Sort_order.
                if (ASSystem.Cateseconds == 1)
                {
                    DataSet ds = cate.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                DataRow dr = ds.Tables[0].Rows[i];

                                sb.Append("<li ");

                                // gid is compared as raw text with the row id, so 5 marks group 5
                                // but 05 marks none.
                                if (gid == dr["id"].ToString())
                                {
                                    sb.Append("class=\"current\" ");
                                }
                                sb.Append(" ><a href=\"/team/seconds.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                            }

                        }
                    }
                }
            }
            strNav = sb.ToString();
        }

        //初始化数据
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

            string sql = " Team_type='seconds'";
            int groupId;
            // Only a gid that parses as an integer narrows the filter; any other value is ignored
            // and all groups are shown.
            if (gid != "" && int.TryParse(gid, out groupId))
            {
                sql += " and Group_id=" + groupId;
            }

            int teamId;
            // An id that parses as an integer narrows the list to that one deal.
            if (Request["id"] != null && Request["id"].ToString() != "" && int.TryParse(Request["id"].ToString(), out teamId))
            {
                sql += " and id=" + teamId;
            }


            int totalCount;
            StringBuilder sb = new StringBuilder();

            // Eight rows per page with the latest End_time first; totalCount receives the number
            // of matching rows for the pager.
            DataSet ds = DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", sql, " End_time desc", "*", out totalCount);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            sb.Append("<li class=\" first\">");
                            sb.Append("<p class=\"time\">" + DateTime.Parse(dr["Begin_time"].ToString()).ToString("yyyy-MM-dd HH:mm:ss").ToString() + "</p>");
                            sb.Append("<h4><a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></h4>");
                            sb.Append("<div class=\"pic\">");
                            // Status badge: begin and end both after beginTime give wait; begun
                            // and not yet ended gives on, or isopen once Now_number has reached a
                            // nonzero Max_number (e.g. 100 of 100); ended before beginTime gives
                            // off. An End_time exactly equal to beginTime matches no branch and
                            // gets no badge.
                            if (System.Convert.ToDateTime(dr["Begin_time"].ToString()) > beginTime && System.Convert.ToDateTime(dr["End_time"].ToString()) > beginTime)
                            {
                                sb.Append("<div class='seconds_wait'></div>");
                            }
                            else if (System.Convert.ToDateTime(dr["Begin_time"].ToString()) <= beginTime && System.Convert.ToDateTime(dr["End_time"].ToString()) > beginTime)
                            {
                                if (System.Convert.ToInt32(dr["Max_number"].ToString()) != 0 && System.Convert.ToInt32(dr["Now_number"].ToString()) >= System.Convert.ToInt32(dr["Max_number"].ToString()))
                                {
                                    sb.Append("<div class='isopen'></div>");
                                }
                                else
                                {
                                    sb.Append("<div class='seconds_on'></div>");
                                }
                            }
                            else if (System.Convert.ToDateTime(dr["End_time"].ToString()) < beginTime)
                            {
                                sb.Append("<div class='seconds_off'></div>");
                            }

                            sb.Append("<a class=\"isopenlink\" href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"></a>");
                            sb.Append("<a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + dr["Title"].ToString() + "\" src=\"" + dr["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                            sb.Append("</div>");
                            sb.Append("<div class=\"info\">");
                            sb.Append("<p class=\"total\"><strong class=\"count\">" + dr["Now_number"] + "</strong>人购买</p>");
                            // The discount text comes from GetDiscount with the market and team
                            // prices, each read with 0 passed as the fallback.
                            string strDiscount = Utils.WebSiteHelper.GetDiscount(Utils.Helper.GetDecimal(dr["Market_price"], (decimal)0), Utils.Helper.GetDecimal(dr["Team_price"], (decimal)0));
                            // The saving is market price minus team price, computed as float and
                            // shown to one decimal: 99.0 and 59.0 give 40.0.
                            sb.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + double.Parse(dr["Market_price"].ToString()).ToString("F1") + "</strong><br />折扣：<strong class=\"discount\">" + strDiscount + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + double.Parse(dr["Team_price"].ToString()).ToString("F1") + "</strong><br />节省：<strong><span class=\"money\">¥</span>" + double.Parse((float.Parse(dr["Market_price"].ToString()) - float.Parse(dr["Team_price"].ToString())).ToString().ToString()).ToString("F1") + "</strong><br /></p>");
                            sb.Append("</div>");
                            sb.Append("</li>");
                        }
                    }
                }
            }
            ltTeam.Text = sb.ToString();
            // Setting RecordCount gives the pager the total it needs to lay out its page links.
            pager.RecordCount = totalCount;
        }

        /// <summary>
        /// initPage reads pager.CurrentPageIndex, so the list is rebuilt for the page the pager now
        /// holds; the nav is not rebuilt on this postback.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }



    }
}
