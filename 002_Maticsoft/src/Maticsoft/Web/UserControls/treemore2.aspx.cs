/*
 * Renders a team detail page with a side list of other running teams. OnLoad resolves the team
 * from the id query value or from the base page's current team, adds a description meta tag, warns
 * about repeat purchases based on the user's orders, then calls UpdateView. UpdateView loads up to
 * ASSystem.Sideteam normal teams for the current city into otherteams and refreshes the ask block.
 * OnLoad computes no state, countdown or progress fields. Instead, type and isover derive a
 * heading and the ended state per team, and isover overwrites the shared state, over and overtime
 * fields on each call.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Maticsoft.Model;
using Utils;

namespace Maticsoft.Web.UserControls
{
    using Team = Maticsoft.Model.Team;
    /// <summary>
    /// 团购视图页面
    /// </summary>
    public class treemore2 : FBasePage
	{
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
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
        /// 详细详细信息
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
        /// 团购项目信息
        /// </summary>
        protected NameValueCollection team = new NameValueCollection();
        /// <summary>
        /// 当前登录用户信息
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
        /// 偏移量
        /// </summary>
        protected int offset = 0;
        /// <summary>
        /// 图片
        /// </summary>
        protected int imageindex = 0;
        /// <summary>
        /// 项目ID
        /// </summary>
        protected int teamid = 0;

        /// <summary>
        /// 团购类
        /// </summary>
        protected Team CurrentTeam = null;
        /// <summary>
        /// 合作伙伴信息类
        /// </summary>
        protected Partner part = new Partner();
        /// <summary>
        /// 单排排列方式
        /// </summary>
        protected int twoline = 0;
        /// <summary>
        /// 当前处理时
        /// </summary>
        protected long curtimefix = 0L;
        /// <summary>
        /// 处理时间
        /// </summary>
        protected long difftimefix = 0L;
        /// <summary>
        /// 团购状态
        /// </summary>
        protected TeamState state = TeamState.none;
        /// <summary>
        /// 团购状态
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
        /// 结束时间
        /// </summary>
        protected DateTime overtime=DateTime.Now;
        /// <summary>
        /// 排序
        /// </summary>
        public int sortorder = 0;
        /// <summary>
        /// 购买状态
        /// </summary>
        protected bool buy = true;
        /// <summary>
        /// 订单数量
        /// </summary>
        protected int ordercount = 0;
        /// <summary>
        /// 购物车中的商品数量
        /// </summary>
        protected int detailcount = 0;
        /// <summary>
        /// 购买数量
        /// </summary>
        protected int buycount = 0;
        /// <summary>
        /// 购买地址
        /// </summary>
        protected string buyurl = string.Empty;
        /// <summary>
        /// 其他团购列表
        /// </summary>
        public List<Team> otherteams = new List<Team>();

        /// <summary>
        /// 当前用户的订单列表
        /// </summary>
        public List<Order> orderlist = new List<Order>();
        /// <summary>
        /// 订单操作类
        /// </summary>
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public WebSiteHelper wshelp = new WebSiteHelper();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // An id above 0 loads that team; otherwise the base page's current team is used.
            teamid = Helper.GetInt(Request["id"], 0);
            if (teamid > 0)
            {
                Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                CurrentTeam = teambll.GetModel(teamid);
            }
            else
            {
                CurrentTeam = base.CurrentTeam;
            }

            if (CurrentTeam != null)
            {
                // The meta tag is added only when the site-wide description is empty; the summary
                // has CRLF pairs removed and is HTML-encoded.
                if (CurrentTeam != null && ASSystem.Description == string.Empty)
                    this.Page.Header.Controls.Add(new LiteralControl("<meta name=\"description\" content=\"" + Server.HtmlEncode(CurrentTeam.Summary.Replace("\r\n", "")) + "\" />\r\n"));
                // orderlist holds the orders for this team of the user id resolved from UserName.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
                // While Now_number is below Max_number, any existing order sets the
                // repeat-purchase message; buying itself is not blocked. Max_number 0 makes that
                // condition false for non-negative counts.
                if (CurrentTeam.Buyonce == "Y")
                {  //产品秒杀、团购、热销为唯一 产品
                    if ((CurrentTeam.Now_number < CurrentTeam.Max_number))
                    {
                        if (orderlist.Count > 0)
                        {
                            SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                        }
                    }
                }
                else if (CurrentTeam.Buyonce == "N")//产品秒杀、团购、热销为非唯一
                {
                    if ((CurrentTeam.Now_number < CurrentTeam.Max_number))
                    {
                        if (orderlist.Count != 0)
                        {
                            // Per_number 0 means no limit; with Per_number 1, a single order
                            // already sets the limit message.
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
                // Ends the request when no team was resolved, so UpdateView is not reached.
                Response.End();
            }
            else
                this.UpdateView();
        }



        /// <summary>
        /// Maps Team_type seconds, goods or normal to a heading string; any other type returns an
        /// empty string.
        /// </summary>
        public string type(Team model)
        {
            string title = "";
            if (model.Team_type == "seconds")
            {
                title = "今日秒杀";
            }
            if (model.Team_type == "goods")
            {
                title = "今日热销";
            }
            if (model.Team_type == "normal")
            {
                title = "今日团购";
            }
            return title;
        }


        /// <summary>
        ///  更新页面信息
        /// </summary>
        public void UpdateView()
        {
            // Sideteam 0 or a missing ASSystem leaves otherteams empty and also skips the ask
            // block refresh.
            int sideteamcount = 0;
            if (ASSystem != null)
            {
                sideteamcount = ASSystem.Sideteam;
                if (sideteamcount != 0)
                {
                    string strwhere = " 1=1  ";
                    // With a current city, teams for that city or for city id 0 are included;
                    // without one, no city filter applies.
                    if (CurrentCity != null)
                    {
                        strwhere += "  and (City_id=" + CurrentCity.Id + " or city_id=0)";

                    }
                    // Only normal teams whose begin time has passed and whose end time has not are
                    // kept; the current time is inserted as text in the server's default DateTime
                    // format.
                    strwhere += " and Team_type='normal' and Begin_time<='" + DateTime.Now.ToString() + "' and end_time>='" + DateTime.Now.ToString() + "' ";
                    //产品(团购、秒杀、热销)侧边栏产品数量统计
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "sort_order desc,Begin_time desc,id desc", "(select top " + sideteamcount + " * from team where " + strwhere + " order by  sort_order desc,Begin_time desc,id desc ) as t1");
                    // The inner top-N query caps the rows at Sideteam before conversion. Sideteam
                    // 5 yields at most five teams, ordered by sort_order, then latest begin time,
                    // then highest id.
                    Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                    otherteams = teambll.DataTableToList(dt);
                    // The ask block is refreshed with show_all true, so it lists answered
                    // questions from all teams.
                    if (CurrentTeam != null)
                        blockask1.UpdateView(CurrentTeam, true);
                }
            }
        }

        /// <summary>
        ///  判断团购状态
        /// </summary>
        /// <param name="model">团购项目模型</param>
        /// <returns></returns>
        public bool isover(Team model)
        {
            // state and the other shared fields are overwritten on each call, so calling isover
            // for several teams leaves the values of the last one.
            state = this.GetState(model);
            // over is reset first, so a running team returns false even after an earlier call
            // returned true.
            over = false;
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                if (model.Close_time.HasValue)
                    overtime = model.Close_time.Value;
                else
                    overtime = model.End_time;
            }
            return over;
        }
	}
}
