/*
 * Renders one team's detail page for the seconds-style sale. OnLoad resolves the team from the id
 * query value or from the base page's current team, then looks up the user's orders for it to warn
 * about repeat purchases. It fills the countdown, state, partner, title, buy-link and progress
 * fields and passes the team to the flv, ask and share blocks. Unlike team_view1, the purchase
 * checks here only set an error message; they neither disable buying nor change the link. The buy
 * link depends instead on whether Begin_time has arrived.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Data;
using Maticsoft.Model;
using System.Web;
using System.Collections.Generic;
using Maticsoft.Web.Advert;
using Utils;

namespace Maticsoft.Web.UserControls{
    using Team = Maticsoft.Model.Team;
	/// <summary>
	/// 秒杀视图页面(2013.10.29为多对象)
	/// </summary>
    public class team_view_seconds1 : FBasePage
	{
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected blockshare blockshare1;
        protected blockinvite blockinvite1;
        protected blocksidebulletin blockbulletin1;
        protected blockflv blockflv1;
        protected blockothersseconds blockothersseconds1;
        protected blockask blockask1;
        protected blockbusiness blockbusiness1;
        protected blockvote blockvote1;
        protected blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// 详细
        /// </summary>
        string detail = "";

        /// <summary>
        /// 是否已结束
        /// </summary>
        protected bool over = false;
        /// <summary>
        /// 订单详细信息
        /// </summary>
        protected NameValueCollection order = new NameValueCollection();
        /// <summary>
        /// 秒杀项目信息
        /// </summary>
        protected NameValueCollection team = new NameValueCollection();
        /// <summary>
        /// 登录用户信息
        /// </summary>
        protected NameValueCollection user = new NameValueCollection();
        
        /// <summary>
        /// 合作伙伴信息
        /// </summary>
        protected NameValueCollection partner = new NameValueCollection();
        /// <summary>
        /// 进度宽度
        /// </summary>
        protected int size = 0;
        /// <summary>
        /// offset is the progress ratio Now_number / Min_number on a scale of 5, rounded up.
        /// </summary>
        protected int offset = 0;
        /// <summary>
        /// imageindex starts at 2 and is not changed in this class.
        /// </summary>
        protected int imageindex = 2;
        /// <summary>
        /// 项目ID
        /// </summary>
        protected int teamid = 0;

        /// <summary>
        /// 秒杀订单列表
        /// </summary>
        public List<Order> orderlist = new List<Order>();
        /// <summary>
        /// 订单操作类
        /// </summary>
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

        /// <summary>
        /// 秒杀项目信息
        /// </summary>
        protected Team CurrentTeam = null;
        /// <summary>
        /// 合作伙伴信息
        /// </summary>
        protected Partner part = new Partner();
        /// <summary>
        /// 单排排列方式
        /// </summary>
        protected int twoline = 0;
        protected long curtimefix = 0L;
        protected long difftimefix = 0L;
        protected TeamState state = TeamState.none;
        /// <summary>
        /// 秒杀状态
        /// </summary>
        protected string teamstatestring = string.Empty;
        /// <summary>
        /// 返回标题信息
        /// </summary>
        public string strtitle = "";
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo usermodel = new UserInfo();
        /// <summary>
        /// 用户信息操作类
        /// </summary>
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        /// <summary>
        /// 购买地址
        /// </summary>
        protected string buyUrl = string.Empty;
        /// <summary>
        ///  结束时间
        /// </summary>
        protected DateTime overtime = DateTime.Now;
        /// <summary>
        ///  系统配置信息
        /// </summary>
        public NameValueCollection _system = new NameValueCollection();
        /// <summary>
        /// 系统配置类
        /// </summary>
        public SystemConfig sysmodel = new SystemConfig();
        /// <summary>
        /// 查询条件
        /// </summary>
        string where = "1=1";
        /// <summary>
        /// 咨询信息
        /// </summary>
        protected List<Ask> asks = new List<Ask>();
        /// <summary>
        /// 咨询操作类
        /// </summary>
        Maticsoft.BLL.Ask askoper = new Maticsoft.BLL.Ask();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysmodel.GetSystem();
            teamid = Helper.GetInt(Request["id"], 0);
            // An id above 0 loads that team; otherwise the base page's current team is used.
            if (teamid > 0)
            {
                Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
                CurrentTeam = bll.GetModel(teamid);
            }
            else
            {
                CurrentTeam = base.CurrentTeam;
            }

            if (CurrentTeam != null)
            {
                // Orders are found through the user id resolved from UserName; their count drives
                // both purchase-limit checks.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
                // Max_number 0 is not treated as unlimited here, so with Max_number 0 and a
                // non-negative Now_number neither check runs.
                if (CurrentTeam.Buyonce == "Y")
                {
                    //设置只允许购买一次
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number)
                    {
                        // Any existing order triggers the repeat-purchase message; buying stays
                        // possible.
                        if (orderlist.Count > 0)
                        {
                            SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                        }
                    }
                }
                else if (CurrentTeam.Buyonce == "N")
                {
                    //控制购买次数
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number)
                    {
                        if (orderlist.Count != 0)
                        {
                            // Per_number 0 means no limit. With Per_number 2, two orders set the
                            // limit message and one does not.
                            if (CurrentTeam.Per_number > 0 && orderlist.Count >= CurrentTeam.Per_number)
                            {
                                SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                            }
                        }
                    }
                }
            }
            if (CurrentTeam == null)
            {
                // Ends the request before rendering when no team was found.
                Response.End();
            }
            else
            {
                // teamwhole 0 gives twoline 1; any other value gives 0.
                twoline = ASSystem.teamwhole != 0 ? 0 : 1;
                Maticsoft.BLL.Partner partnerbll = new Maticsoft.BLL.Partner();
                // Both times are scaled by 1000 after GetTimeFix, so difftimefix becomes the
                // remaining time to End_time, negative once it has passed.
                curtimefix = Helper.GetTimeFix(System.DateTime.Now) * 1000;
                difftimefix = Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
                difftimefix -= curtimefix;
                part = partnerbll.GetModel(CurrentTeam.Partner_id);
                partner = Helper.GetObjectProtery(part);
                state = this.GetState(CurrentTeam);
                // over and overtime are set only for fail or successtimeover; overtime prefers
                // Close_time and falls back to End_time.
                if (state == TeamState.fail || state == TeamState.successtimeover)
                {
                    over = true;
                    if (CurrentTeam.Close_time.HasValue)
                        overtime = CurrentTeam.Close_time.Value;
                    else
                        overtime = CurrentTeam.End_time;
                }
                // fail maps to "failure", the two ended-success states to "success", and
                // successnobuy to "soldout"; any other state leaves it empty.
                if (state == TeamState.fail)
                {
                    teamstatestring = "failure";
                }
                else if (state == TeamState.successbuy || state == TeamState.successtimeover)//让用户提前抢到商品 时间未到活动结束时间也改为抢购截止  2013.10.23
                {
                    teamstatestring = "success";
                }
                else if (state == TeamState.successnobuy)
                {
                    teamstatestring = "soldout";
                }

                // A Team_type outside seconds, goods and normal leaves strtitle empty.
                if (CurrentTeam.Team_type == "seconds")
                {
                    strtitle = "今日秒杀";
                }
                if (CurrentTeam.Team_type == "goods")
                {
                    strtitle = "今日热销";
                }
                if (CurrentTeam.Team_type == "normal")
                {
                    strtitle = "今日团购";
                }
                // Before Begin_time, the link is a JavaScript alert saying the sale has not
                // started; afterwards it is a site-root path to the buy page for this id.
                if (CurrentTeam.Begin_time > DateTime.Now)
                    buyUrl = "javascript: alert('秒杀还未开始...')";
                else
                    buyUrl = "/team/buy.aspx?id=" + CurrentTeam.Id;

                if (AsUser != null)
                {
                    Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
                    // Unpaid orders are selected by team, user and State 'unpay'. Only the first
                    // match is copied into order, and buyUrl is not changed by it.
                    List<Order> orders = orderbll.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");
                    if (orders.Count > 0)
                        order = Helper.GetObjectProtery(orders[0]);
                }
                team = Helper.GetObjectProtery(CurrentTeam);
                if (CurrentTeam.Min_number > 0)
                {
                    // size = ceil(190 × Now / Min) and offset = ceil(5 × Now / Min). Now 30 and
                    // Min 40 give 143 (from 142.5) and 4 (from 3.75).
                    size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
                    offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
                }
                blockflv1.UpdateView(CurrentTeam);
                // show_all true makes the ask block list answered questions from all teams,
                // whatever Teamask is.
                blockask1.UpdateView(CurrentTeam,true);
                blockshare1.UpdateView(CurrentTeam);
            }
        }

        /// <summary>
        /// 全部要求列表
        /// </summary>
        /// <returns>全部要求串</returns>
        public string ListAsk()
        {
            // Teamask 0 limits the list to CurrentTeam's questions, so CurrentTeam must be set
            // then; any other value lists all teams.
            StringBuilder strb = new StringBuilder();
            string strWhere = "comment is not null";
            if (ASSystem.Teamask == 0)
            {
                strWhere += " and team_id=" + CurrentTeam.Id;
            }
            // Reads page 1 with a page size of 15, newest first; asks is refreshed with the same
            // rows.
            Maticsoft.DBUtility.Pagers pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", strWhere, "Create_time desc", 1, 15, "ask");
            asks = askoper.DataTableToList(pager.MyData);
            for (int i = 0; i < pager.MyData.Rows.Count; i++)
            {
                System.Data.DataRow dr = pager.MyData.Rows[i];
                // Rows whose reply is DBNull or empty produce no list item.
                if (dr["Comment"] != null && dr["Comment"].ToString() != "")
                {
                    strb.Append("<li id=\"ask-entry-" + dr["id"].ToString() + "\" >");
                    strb.Append("<div class=\"item\">");
                    Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo usermodel = userbll.GetModel(int.Parse(dr["User_id"].ToString()));
                    strb.Append("<p class=\"user\"><strong>" + usermodel.Username + "</strong><span>" + DateTime.Parse(dr["Create_time"].ToString()).ToString("yy-MM-dd") + "</span></p>");
                    strb.Append("<div class=\"clear\"></div>");
                    // Only the question text is HTML-encoded.
                    strb.Append("<p class=\"text\">" + Server.HtmlEncode(dr["Content"].ToString()) + "</p>");
                    strb.Append("<p class=\"reply\"><strong>回复：</strong>" + dr["Comment"] + "</p>");
                    strb.Append("</div>");
                    strb.Append("</li>");
                }
            }
            return strb.ToString();
        }
	}
}
