/*
 * Renders the detail page of one group-buy team. OnLoad picks the team from the id query value or
 * from the base page's current team, then decides whether the signed-in user may still buy it and
 * where the buy link points. It fills the countdown, state, partner, title and progress fields and
 * passes the team to the flv, ask, share and others side blocks. Results are left in protected
 * fields rather than returned. When no team is found, the response ends before any of those fields
 * are set. ListAsk is a separate call that builds HTML items for up to 15 answered questions and
 * also refills asks.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Data;
using Maticsoft.Model;
using System.Collections.Generic;
using Utils;

namespace Maticsoft.Web.UserControls
{
    using Team = Maticsoft.Model.Team;
    /// <summary>
    /// 团购视图页面(2013.10.29为多对象)
    /// </summary>
    public class team_view1 : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected blockshare blockshare1;
        protected blockothers blockothers1;
        protected blockinvite blockinvite1;
        protected blocksidebulletin blockbulletin1;
        protected blockflv blockflv1;
        protected blockask blockask1;
        protected blockvote blockvote1;
        protected blockbusiness blockbusiness1;
        protected blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected DallaVan.Web.UserControls.uc_Location uc_Location1;

        /// <summary>
        /// 详细信息
        /// </summary>
        string detail = "";

        /// <summary>
        /// 是否已结束
        /// </summary>
        protected bool over = false;
        /// <summary>
        /// 订单详细数据
        /// </summary>
        protected NameValueCollection order = new NameValueCollection();
        /// <summary>
        /// 团购项目数据
        /// </summary>
        protected NameValueCollection team = new NameValueCollection();
        /// <summary>
        /// 用户详细信息
        /// </summary>
        protected NameValueCollection user = new NameValueCollection();
        /// <summary>
        /// 合作伙伴信息
        /// </summary>
        protected NameValueCollection partner = new NameValueCollection();
        /// <summary>
        /// 自定义用户控件
        /// </summary>
        public BaseUserControl baseuser = new BaseUserControl();
        /// <summary>
        /// 报名数量
        /// </summary>
        protected int size = 0;
        /// <summary>
        /// 增量属性
        /// </summary>
        protected int offset = 0;
        /// <summary>
        /// 图片数量
        /// </summary>
        protected int imageindex = 2;
        /// <summary>
        /// 团购项目ID
        /// </summary>
        protected int teamid = 0;

        /// <summary>
        /// Count of this user's paid orders whose team_id is this team; filled only when ASUser is
        /// present.
        /// </summary>
        protected int ordercount = 0;
        /// <summary>
        /// Count of paid order-detail rows for this team across this user's orders; summed with
        /// ordercount in the buy-once check.
        /// </summary>
        protected int detailcount = 0;
        /// <summary>
        /// 团购项目实体类
        /// </summary>
        protected Team CurrentTeam = null;
        /// <summary>
        /// 合作伙伴项目实体类
        /// </summary>
        protected Partner part = new Partner();
        /// <summary>
        /// 模式控制
        /// </summary>
        protected int twoline = 0;
        /// <summary>
        /// 当前时间
        /// </summary>
        protected long curtimefix = 0L;
        /// <summary>
        /// 剩余时间
        /// </summary>
        protected long difftimefix = 0L;
        /// <summary>
        /// 团购状态枚举类型
        /// </summary>
        protected TeamState state = TeamState.none;
        /// <summary>
        /// 团购状态
        /// </summary>
        protected string teamstatestring = string.Empty;
        /// <summary>
        /// HTML显示标签
        /// </summary>
        public string strtitle = "";
        /// <summary>
        /// 用户详细信息类
        /// </summary>
        public UserInfo usermodel = new UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        /// <summary>
        /// 过期时间
        /// </summary>
        protected DateTime overtime = DateTime.Now;
        /// <summary>
        /// 排序对象
        /// </summary>
        public int sortorder = 0;
        /// <summary>
        /// 控制购买按钮 逻辑判断
        /// </summary>
        protected bool buy = true;
        /// <summary>
        /// 购买数量
        /// </summary>
        protected int buycount = 0;
        /// <summary>
        /// 团购购买链接
        /// </summary>
        protected string buyurl = string.Empty;
        /// <summary>
        /// 条件属性
        /// </summary>
        string where = "1=1";
        /// <summary>
        /// 咨询列表
        /// </summary>
        protected List<Ask> asks = new List<Ask>();
        /// <summary>
        /// 系统配置信息
        /// </summary>
        public NameValueCollection _system = new NameValueCollection();
        /// <summary>
        /// 系统配置类
        /// </summary>
        public SystemConfig sysmodel = new SystemConfig();
        /// <summary>
        /// 咨询操作类
        /// </summary>
        Maticsoft.BLL.Ask askoper = new Maticsoft.BLL.Ask();
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="e">类型信息</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysmodel.GetSystem();
            teamid = Helper.GetInt(Request["id"], 0);
            // An id above 0 loads that team; otherwise the base page's current team is used.
            if (teamid > 0)
            {
                Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
                CurrentTeam = bll.GetModel(teamid);//查询团购项目信息
            }
            else
            {
                CurrentTeam = base.CurrentTeam;//查询当前团购项目信息
            }

            if (CurrentTeam != null)
            {
                // The meta tag is added only when the site-wide description is empty; the summary
                // has CRLF pairs removed and is HTML-encoded before it goes into the attribute.
                if (CurrentTeam != null && ASSystem.Description == string.Empty)
                    this.Page.Header.Controls.Add(new System.Web.UI.LiteralControl("<meta name=\"description\" content=\"" + Server.HtmlEncode(CurrentTeam.Summary.Replace("\r\n", "")) + "\" />\r\n"));
                this.SetTitle(CurrentTeam.Title);//项目标题
                // The default link goes to the cart handler. The checks below may replace it with
                // the team page, and an unpaid order later replaces it with that order's checkout
                // page.
                buyurl = this.Page.ResolveUrl("~/ajax/car.aspx?id="+CurrentTeam.Id);//购买地址
                if(ASUser != null){
                    // Each count query returns a single row; cell [0][0] is converted with 0 as
                    // the fallback.
                    detailcount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from [orderdetail] inner join [order] on(orderdetail.order_id=[order].id) where [order].user_id=" + ASUser.Id + " and teamid=" + CurrentTeam.Id + " and state='pay'").Tables[0].Rows[0][0], 0); //已支付的订单明细数量
                    ordercount = Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from [order] where user_id=" + ASUser.Id + " and team_id=" + CurrentTeam.Id + " and state='pay'").Tables[0].Rows[0][0], 0);//已支付的订单数量
                    // Any Buyonce value other than "Y" or "N" skips both purchase checks.
                    if (CurrentTeam.Buyonce == "Y")//一次性购买产品
                    {
                        // Limits are checked only while the team is not sold out: Now_number below
                        // Max_number, or Max_number 0 meaning no cap. With Max 100 and Now 100,
                        // the check is skipped entirely.
                        if (CurrentTeam.Now_number < CurrentTeam.Max_number || CurrentTeam.Max_number==0)
                        {
                            // Paid orders and paid order details are summed, so a purchase through
                            // either path blocks another one. buy is cleared and the link points
                            // back to the team page.
                            if (ordercount + detailcount > 0)//支付成功的订单记录与购物车中购买兑换产品记录
                            {
                                SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                                buyurl = this.Page.ResolveUrl("~/Team.aspx?id=" + CurrentTeam.Id);//团购链接
                                buy = false;
                            }
                        }
                    }
                    else if (CurrentTeam.Buyonce == "N")//产品可以多次购买
                    {
                        if (CurrentTeam.Now_number < CurrentTeam.Max_number || CurrentTeam.Max_number==0)
                        {
                            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
                            buycount = bll.GetBuyCount(ASUser.Id, CurrentTeam.Id);
                            // Per_number 0 means no per-user limit. With Per_number 3, buycount 3
                            // disables buying, while buycount 2 leaves it enabled.
                            if (CurrentTeam.Per_number > 0)
                            {
                                if (buycount >= CurrentTeam.Per_number)//购买次数与购买产品数量相等
                                {
                                    SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                                    buyurl = this.Page.ResolveUrl("~/Team.aspx?id=" + CurrentTeam.Id);//团购链接
                                    buy = false;
                                }
                            }
                        }
                    }
                }
            }
            if (CurrentTeam == null)
            {
                // Ends the request before rendering, so none of the fields below are filled for a
                // missing team.
                Response.End();
            }
            else
            {
                // teamwhole 0 gives twoline 1; any other value gives 0.
                twoline = ASSystem.teamwhole != 0 ? 0 : 1;//产品详细页面红框是否隐藏
                Maticsoft.BLL.Partner partnerbll = new Maticsoft.BLL.Partner();
                // Both times go through GetTimeFix and are multiplied by 1000, so difftimefix ends
                // as End_time minus now in those units. It is negative once the end time has
                // passed.
                curtimefix = Helper.GetTimeFix(System.DateTime.Now)*1000;
                difftimefix = Helper.GetTimeFix(CurrentTeam.End_time)*1000;
                difftimefix -= curtimefix;//剩余时间
                // The partner is looked up by Partner_id, and its properties become name/value
                // pairs in partner.
                part = partnerbll.GetModel(CurrentTeam.Partner_id);
                partner = Helper.GetObjectProtery(part);
                state = this.GetState(CurrentTeam);//通过项目状态判断并查询数据
                if (state == TeamState.fail || state == TeamState.successtimeover)//失败或者成功时间已达上限，关闭产品 
                {  //成功时间已达上限(要求正确数已达最大数量) == 成功已结束
                    over = true;
                    if (CurrentTeam.Close_time.HasValue)
                        overtime = CurrentTeam.Close_time.Value;//过期时间
                    else
                        overtime = CurrentTeam.End_time;
                }
                // fail maps to "failure", successbuy and successtimeover to "success", and
                // successnobuy to "soldout"; any other state, including none, leaves the string
                // empty.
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

                // These are three independent checks; a Team_type outside seconds, goods and
                // normal leaves strtitle empty.
                if (CurrentTeam.Team_type == "seconds")//不同的产品类型显示不同的产品名称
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

                if (AsUser != null)
                {
                    // Only the first unpaid order is copied into order. When one exists, the buy
                    // link points to its checkout page, overriding the cart or team-page link set
                    // earlier.
                    List<Order> orders = Maticsoft.BLL.Order.GetUnpayModel(ASUser.Id, CurrentTeam.Id);//查询产品未支付订单数据
                    if (orders.Count > 0)
                        order = Helper.GetObjectProtery(orders[0]);//返回产品未支付订单数据并更新显示订单的链接
                    if (order.Count>0)
                        buyurl = this.Page.ResolveUrl("~/order/check.aspx?orderid=" + order["id"]);//点击产品进入订单支付页面
                }
                team = Helper.GetObjectProtery(CurrentTeam);//将项目数据保存至集合中
                // The guard avoids dividing by a Min_number of 0, which leaves size and offset at
                // 0.
                if (CurrentTeam.Min_number > 0)//最小数>0时
                {
                    // size is Now_number / Min_number scaled to 190 and rounded up. Now 50 and Min
                    // 100 give 95; Now 250 and Min 100 give 475, so the value is not capped at
                    // 190.
                    size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));//报名数量
                    // offset is the same ratio on a scale of 5, rounded up: Now 50 and Min 100
                    // give ceil(2.5) = 3.
                    offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));//增量
                }
                blockflv1.UpdateView(CurrentTeam);
                // show_all false lets the ask block limit questions to this team when Teamask is
                // 0.
                blockask1.UpdateView(CurrentTeam,false);
                blockshare1.UpdateView(CurrentTeam);
                blockothers1.UpdateView(CurrentTeam.Id);
            }
        }

        /// <summary>
        /// 团购产品要求字符串
        /// </summary>
        /// <returns>团购产品要求字符串</returns>
        public string ListAsk()
        {
            // Builds up to 15 answered questions, newest first, as list items. CurrentTeam must be
            // set before the call, because it is read when Teamask is 0.
            StringBuilder strb = new StringBuilder();//新建字符串类
            string strWhere = "comment is not null";
            if (ASSystem.Teamask == 0)
            {
                strWhere += " and team_id=" + CurrentTeam.Id;
            }

            // Reads page 1 with a page size of 15 from the ask table; asks is overwritten with the
            // same rows.
            Maticsoft.DBUtility.Pagers pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", strWhere, "Create_time desc", 1, 15,"ask");//分页
            asks = askoper.DataTableToList(pager.MyData);//转换为咨询列表
            for (int i = 0; i < pager.MyData.Rows.Count; i++)
            {
                System.Data.DataRow dr = pager.MyData.Rows[i];
                // Rows with an empty reply produce no item; a DBNull reply also becomes an empty
                // string through ToString.
                if (dr["Comment"] != null && dr["Comment"].ToString() != "")
                {
                    strb.Append("<li id=\"ask-entry-" + dr["id"].ToString() + "\" >");
                    strb.Append("<div class=\"item\">");
                    Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();//添加用户操作类
                    // One user lookup is made per row to show the asker's username.
                    Maticsoft.Model.UserInfo usermodel = userbll.GetModel(int.Parse(dr["User_id"].ToString()));//查询用户信息
                    strb.Append("<p class=\"user\"><strong>" + usermodel.Username + "</strong><span>" + DateTime.Parse(dr["Create_time"].ToString()).ToString("yy-MM-dd") + "</span></p>");
                    strb.Append("<div class=\"clear\"></div>");
                    // The question text is HTML-encoded before it is written.
                    strb.Append("<p class=\"text\">" + Server.HtmlEncode(dr["Content"].ToString()) + "</p>");
                    strb.Append("<p class=\"reply\"><strong>回复：</strong>" + dr["Comment"] + "</p>");//不同用户咨询信息
                    strb.Append("</div>");
                    strb.Append("</li>");
                }
            }
            return strb.ToString();
        }
    }
}
