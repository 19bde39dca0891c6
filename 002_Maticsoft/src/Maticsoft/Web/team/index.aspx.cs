/*
 * Renders the archive of past deals, with a navigation bar and a paged list. OnLoad sets the title
 * and then always runs initNav. initNav builds the category and deal-type links into strNav, sets
 * strTitle, and reads from ASSystem whether failed deals may be shown. initPage then queries ten
 * normal deals per page, using that flag, the gid, typeid and id values and today's date bounds,
 * and writes their HTML into ltTeam. Because showFailures is set only in initNav, initNav must run
 * before initPage on every request, including the pager postback.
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
    using Utils;
    using Wuqi.Webdiyer;

    public class index : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Literal ltTeam;
        protected AspNetPager pager;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Navigation list HTML built by initNav.
        /// </summary>
        public string strNav = "";
        /// <summary>
        /// Heading text; initNav sets a default, and the deal-type and category branches overwrite
        /// it.
        /// </summary>
        public string strTitle = "";
        private string state = "";
        /// <summary>
        /// Start of today (00:00:00) and, below, end of today (23:59:59), both fixed when the page
        /// object is created. Both are embedded as text in the query filters.
        /// </summary>
        private DateTime beginTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
        private DateTime endTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
        /// <summary>
        /// True only when ASSystem.Displayfailure is 1; initNav sets it and initPage reads it.
        /// </summary>
        private bool showFailures = false;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SetTitle("往期团购");
            // This runs on postbacks too, which keeps showFailures and strNav filled before the
            // pager event calls initPage.
            this.initNav();
            if (!base.Page.IsPostBack)
            {
                this.initPage();
            }
        }

        /// <summary>
        /// Both branches write the All link, the type links and, when enabled, the category links,
        /// and both set showFailures from ASSystem. They differ only in which link is marked
        /// current and in the title.
        /// </summary>
        private void initNav()
        {
            StringBuilder sb = new StringBuilder();
            string gid = "";
            // With a gid, the All link is plain and a category may become current; without one,
            // All is current unless a typeid is given.
            if ((base.Request["gid"] != null) && (base.Request["gid"].ToString() != ""))
            {
                gid = base.Request["gid"].ToString();
                sb.Append("<li ><a href=\"/team/index.aspx\">所有</a><span></span></li>");
                // Type links and their title come first, so a matching category below overwrites
                // strTitle with its own name.
                this.initNav(sb);
                Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
                if (this.ASSystem != null)
                {
                    if (this.ASSystem.Displayfailure == 1)
                    {
                        this.showFailures = true;
                    }
                    // Categories are listed only when cateteam is 1. They come from Category rows
                    // in the group zone that are marked for display, highest Sort_order first.
                    if (this.ASSystem.cateteam == 1)
                    {
                        DataSet categories = category.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                        if ((categories.Tables.Count > 0) && (categories.Tables[0].Rows.Count > 0))
                        {
                            for (int i = 0; i < categories.Tables[0].Rows.Count; i++)
                            {
                                DataRow row = categories.Tables[0].Rows[i];
                                sb.Append("<li ");
                                // gid is compared as text with the row id, so a gid of 05 does not
                                // match id 5.
                                if (gid == row["id"].ToString())
                                {
                                    sb.Append("class=\"current\" ");
                                    this.strTitle = row["Name"].ToString() + "往期团购";
                                }
                                sb.Append(" ><a href=\"/team/index.aspx?gid=" + row["id"].ToString() + "\">" + row["Name"].ToString() + "</a><span></span></li>");
                            }
                        }
                    }
                }
            }
            else
            {
                // With no gid parameter, gid stays empty, so no category row can match it and none is marked
                // current.
                gid = "";
                if ((base.Request["typeid"] == null) || (base.Request["typeid"].ToString() == ""))
                {
                    sb.Append("<li class=\"current\"><a href=\"/team/index.aspx\">所有</a><span></span></li>");
                }
                else
                {
                    sb.Append("<li ><a href=\"/team/index.aspx\">所有</a><span></span></li>");
                }
                // Default title, which initNav(sb) replaces when typeid is 1, 2 or 3.
                this.strTitle = "所有往期团购";
                this.initNav(sb);
                Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
                if (this.ASSystem != null)
                {
                    if (this.ASSystem.Displayfailure == 1)
                    {
                        this.showFailures = true;
                    }
                    if (this.ASSystem.cateteam == 1)
                    {
                        DataSet categories = category.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                        if ((categories.Tables.Count > 0) && (categories.Tables[0].Rows.Count > 0))
                        {
                            for (int j = 0; j < categories.Tables[0].Rows.Count; j++)
                            {
                                DataRow row = categories.Tables[0].Rows[j];
                                sb.Append("<li ");
                                if (gid == row["id"].ToString())
                                {
                                    sb.Append("class=\"current\" ");
                                }
                                sb.Append(" ><a href=\"/team/index.aspx?gid=" + row["id"].ToString() + "\">" + row["Name"].ToString() + "</a><span></span></li>");
                            }
                        }
                    }
                }
            }
            this.strNav = sb.ToString();
        }

        /// <summary>
        /// Appends the today, success and optional failure type links to sb, marking the one named
        /// by typeid as current and setting the matching title.
        /// </summary>
        private void initNav(StringBuilder sb)
        {
            // Without a typeid, no type link is current, and the failure link appears only when
            // Displayfailure is 1.
            if ((base.Request["typeid"] == null) || (base.Request["typeid"].ToString() == ""))
            {
                sb.Append("<li><a href=\"/team/index.aspx?typeid=1\">今日团购</a><span></span></li>");
                sb.Append("<li><a href=\"/team/index.aspx?typeid=3\">成功团购</a><span></span></li>");
                if (this.ASSystem != null)
                {
                    if (this.ASSystem.Displayfailure == 1)
                    {
                        sb.Append("<li><a href=\"/team/index.aspx?typeid=2\">失败团购</a><span></span></li>");
                    }
                }
            }
            else
            {
                // The three checks are separate ifs. A typeid other than 1, 2 or 3 adds no type
                // links at all and leaves strTitle unchanged.
                if (base.Request["typeid"].ToString() == "1")
                {
                    sb.Append("<li class=\"current\"><a href=\"/team/index.aspx?typeid=1\">今日团购</a><span></span></li>");
                    sb.Append("<li><a href=\"/team/index.aspx?typeid=3\">成功团购</a><span></span></li>");
                    if (this.ASSystem != null)
                    {
                        if (this.ASSystem.Displayfailure == 1)
                        {
                            sb.Append("<li><a href=\"/team/index.aspx?typeid=2\">失败团购</a><span></span></li>");
                        }
                    }
                    this.strTitle = "今日往期团购";
                }
                if (base.Request["typeid"].ToString() == "3")
                {
                    sb.Append("<li ><a href=\"/team/index.aspx?typeid=1\">今日团购</a><span></span></li>");
                    sb.Append("<li class=\"current\"><a href=\"/team/index.aspx?typeid=3\">成功团购</a><span></span></li>");
                    if (this.ASSystem != null)
                    {
                        if (this.ASSystem.Displayfailure == 1)
                        {
                            sb.Append("<li><a href=\"/team/index.aspx?typeid=2\">失败团购</a><span></span></li>");
                        }
                    }
                    this.strTitle = "成功往期团购";
                }
                // With typeid 2 the title is set even when Displayfailure is not 1, while the
                // failure link itself is then left out.
                if (base.Request["typeid"].ToString() == "2")
                {
                    sb.Append("<li ><a href=\"/team/index.aspx?typeid=1\">今日团购</a><span></span></li>");
                    sb.Append("<li><a href=\"/team/index.aspx?typeid=3\">成功团购</a><span></span></li>");
                    if (this.ASSystem != null)
                    {
                        if (this.ASSystem.Displayfailure == 1)
                        {
                            sb.Append("<li  class=\"current\"><a href=\"/team/index.aspx?typeid=2\">失败团购</a><span></span></li>");
                        }
                    }
                    this.strTitle = "失败往期团购";
                }
            }
        }

        private void initPage()
        {
            // Every query keeps only normal deals that began by the start of today.
            string strWhere = "  Team_type='normal' and team.begin_time <='" + this.beginTime + "' ";
            string gid = "";
            if ((base.Request["gid"] != null) && (base.Request["gid"].ToString() != ""))
            {
                gid = base.Request["gid"].ToString();
            }
            // gid must pass IsNum, or an error is set and nothing is listed.
            if (!Utils.Utility.IsNum(gid))
            {
                this.SetError("参数有误！");
            }
            else
            {
                string typeId;
                int totalCount = 0;
                // typeid 1 keeps deals ending no earlier than the end of today, while 2 and 3 both
                // keep deals that ended by then. Any other value adds no condition.
                if ((base.Request["typeid"] != null) && (base.Request["typeid"].ToString() != ""))
                {
                    typeId = base.Request["typeid"].ToString();
                    switch (typeId)
                    {
                        case "1":
                            strWhere = strWhere + " and '" + this.endTime + "' <=team.end_time  ";
                            break;
                        case "3":
                            strWhere = strWhere + " and team.end_time <='" + this.endTime + "' ";
                            break;
                        case "2":
                            strWhere = strWhere + " and team.end_time <='" + this.endTime + "' ";
                            break;
                    }
                }
                // When failures are hidden, a deal is dropped if it ended by the end of today with
                // fewer buyers than min_number, for example min_number 10 and now_number 4.
                if (!this.showFailures)
                {
                    strWhere = strWhere + "  and not(team.min_number>team.now_number and team.end_time <='" + this.endTime + "' ) ";
                }
                if (gid != "")
                {
                    strWhere = strWhere + " and Group_id=" + gid;
                }
                // id is added only when numeric; any other value is ignored without an error.
                if ((base.Request["id"] != null) && (base.Request["id"].ToString() != "") && Utils.Utility.IsNum(base.Request["id"].ToString()))
                {
                    strWhere = strWhere + " and id=" + base.Request["id"].ToString();
                }
                StringBuilder builder = new StringBuilder();
                // Fetches ten rows per page, newest begin_time first, at the pager's current
                // index; totalCount receives the number of all matches.
                DataSet ds = DbHelperSQL.Page(10, this.pager.CurrentPageIndex, "Team", strWhere, " begin_time desc", "*", ref totalCount);
                if ((ds != null) && (ds.Tables.Count > 0))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow row = ds.Tables[0].Rows[i];
                            string unit = "";
                            int moneySave = 0;
                            // Without ASSystem, moneySave stays 0 and no total-saving block is
                            // written.
                            if (this.ASSystem != null)
                            {
                                unit = this.ASSystem.Currency;
                                // A Moneysave of 1 yields 1, but a fractional value prints with a
                                // decimal point and makes int.Parse throw.
                                moneySave = int.Parse(float.Parse(this.ASSystem.Moneysave.ToString()).ToString());
                            }
                            builder.Append("<li class=\" first\">");
                            builder.Append("<p class=\"time\">" + DateTime.Parse(row["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                            builder.Append("<h4><a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\">" + row["Title"].ToString() + "</a></h4>");
                            builder.Append("<div class=\"pic\">");
                            // The badge depends on the end time. A deal ending at or after the end
                            // of today gets isopen when Max_number is non-zero and Now_number has
                            // reached it (for example 50 of 50), and normal_on otherwise. A deal
                            // that ended earlier gets normal_off.
                            if (Convert.ToDateTime(row["End_time"].ToString()) >= this.endTime)
                            {
                                if (Convert.ToInt32(row["Max_number"].ToString()) != 0)
                                {
                                    if (Convert.ToInt32(row["Now_number"].ToString()) >= Convert.ToInt32(row["Max_number"].ToString()))
                                    {
                                        builder.Append("<div class='isopen'></div>");
                                    }
                                    else
                                    {
                                        builder.Append("<div class='normal_on'></div>");
                                    }
                                }
                                else
                                {
                                    builder.Append("<div class='normal_on'></div>");
                                }
                            }
                            else
                            {
                                builder.Append("<div class='normal_off' ></div>");
                            }
                            // An extra empty link over the picture area also points to the deal
                            // page.
                            builder.Append("<a href=\"/team.aspx?id=" + row["id"].ToString() + "\" class=\"isopenlink\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\"></a>");
                            builder.Append("<a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + row["Title"].ToString() + "\" src=\"" + row["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                            builder.Append("</div>");
                            builder.Append("<div class=\"info\">");
                            builder.Append("<p class=\"total\"><strong class=\"count\">" + row["Now_number"] + "</strong>人购买</p>");
                            builder.Append("<p class=\"total\"></p>");
                            // The discount comes from the decimal prices, with 0 as the fallback.
                            // The saving is the float market price minus the deal price, for
                            // example 100 - 80 = 20, passed through GetMoney.
                            string discount = WebSiteHelper.GetDiscount(Helper.GetDecimal(row["Market_price"], 0M), Helper.GetDecimal(row["Team_price"], 0M));
                            builder.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + GetMoney(row["Market_price"]) + "</strong><br />折扣：<strong class=\"discount\">" + discount + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + GetMoney(row["Team_price"]) + "</strong><br />节省：<strong><span class=\"money\">¥</span>" + GetMoney((float.Parse(row["Market_price"].ToString()) - float.Parse(row["Team_price"].ToString()))) + "</strong><br /></p>");
                            builder.Append("</div>");
                            if (moneySave == 1)
                            {
                                // Total saved multiplies the per-unit saving by the buyer count,
                                // for example (100 - 80) * 5 = 100.
                                float totalSaved = (float.Parse(row["Market_price"].ToString()) - float.Parse(row["Team_price"].ToString())) * float.Parse(row["Now_number"].ToString());
                                builder.Append("<div id=\"info_a\">共为用户节省:<strong class=\"count\">" + GetMoney(totalSaved) + "</strong></div>");
                            }
                            builder.Append("</li>");
                        }
                    }
                }
                this.ltTeam.Text = builder.ToString();
                // The pager's record count comes from totalCount, the number of all matches, not
                // the ten shown.
                this.pager.RecordCount = totalCount;
            }
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // OnLoad skips initPage on postbacks, so this handler builds the list for the newly
            // chosen page. showFailures is already set, because initNav ran in OnLoad.
            this.initPage();
        }
    }
}
