/*
 * Shows the detail page for one deal (team). OnLoad picks the team from the "id" query value or
 * falls back to the base page's current team, checks the signed-in user's purchase limits, and
 * ends the response when no team is found. It then derives countdown values, partner data, a state
 * string, a title, the buy link, the user's first unpaid order and progress-bar sizes, and finally
 * passes the team to the flash, ask and other-seconds blocks. Several fields are
 * NameValueCollections filled by GetObjectProtery from model objects. ListAsk runs separately and
 * returns HTML for the latest answered questions.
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
using System.Collections.Generic;
using Maticsoft.Model;

namespace Maticsoft.Web.UserControls
{
    public class team_view_goods1 : FBasePage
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

        private string detail = "";
        protected bool over = false;

        protected System.Collections.Specialized.NameValueCollection order = new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection team = new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection user = new System.Collections.Specialized.NameValueCollection();

        protected System.Collections.Specialized.NameValueCollection partner = new System.Collections.Specialized.NameValueCollection();
        protected int size = 0;
        protected int offset = 0;
        protected int imageindex = 2;
        protected int teamid = 0;

        /// <summary>
        /// Hides the base page's CurrentTeam; the base value is only used as a fallback when no
        /// positive id is given.
        /// </summary>
        protected Maticsoft.Model.Team CurrentTeam = null;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected int twoline = 0;
        protected long curtimefix = 0;
        protected long difftimefix = 0;
        protected TeamState state = TeamState.none;
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

        protected string teamstatestring = string.Empty;
        public string strtitle = "";

        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        protected string buyUrl = string.Empty;
        protected DateTime overtime = DateTime.Now;
        public System.Collections.Specialized.NameValueCollection _system = new System.Collections.Specialized.NameValueCollection();
        public SystemConfig sysmodel = new SystemConfig();
        private string where = "1=1";
        protected List<Maticsoft.Model.Ask> asks = new List<Maticsoft.Model.Ask>();
        private Maticsoft.BLL.Ask askoper = new Maticsoft.BLL.Ask();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _system = sysmodel.GetSystem();

            // A missing or non-numeric id yields 0, which selects the fallback team.
            teamid = Utils.Helper.GetInt(Request["id"], 0);
            if (teamid > 0)
            {
                var teamBLL = new Maticsoft.BLL.Team();
                CurrentTeam = teamBLL.GetModel(teamid);
            }
            else
                CurrentTeam = base.CurrentTeam;





            if (CurrentTeam != null)
            {
                // Orders by the current user for this team; the purchase checks below use their
                // count.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
                // Limits only apply while the team is not sold out (Now_number below Max_number).
                // With Buyonce "Y", any earlier order triggers the error; SetError is called but
                // this method keeps running.
                if (CurrentTeam.Buyonce == "Y")
                {
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number)
                    {
                        if (orderlist.Count > 0)
                        {
                            SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                        }
                    }
                }
                else if (CurrentTeam.Buyonce == "N")
                {
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number)
                    {
                        if (orderlist.Count != 0)
                        {
                            // A Per_number of 0 means no per-user cap. With Per_number 2 and two
                            // earlier orders, the cap message is set.
                            if (CurrentTeam.Per_number > 0 && orderlist.Count >= CurrentTeam.Per_number)
                            {
                                SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                            }

                        }
                    }
                }
            }
            // Response.End aborts the request in ASP.NET, which is what keeps the code below from
            // running with a null team.
            if (CurrentTeam == null)
            {

                Response.End();
            }
            // twoline is 1 exactly when teamwhole is 0.
            twoline = ASSystem.teamwhole == 0 ? 1 : 0;

            Maticsoft.BLL.Partner partnerBLL = new Maticsoft.BLL.Partner();
            // Both instants go through GetTimeFix and are scaled by 1000, so difftimefix ends up
            // as end minus now in those units and turns negative once End_time has passed.
            curtimefix = Utils.Helper.GetTimeFix(DateTime.Now) * 1000;
            difftimefix = Utils.Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
            difftimefix -= curtimefix;

            part = partnerBLL.GetModel(CurrentTeam.Partner_id);
            partner = Utils.Helper.GetObjectProtery(part);
            state = GetState(CurrentTeam);
            // Only the fail and successtimeover states mark the deal as over; the closing time
            // shown is Close_time when set, otherwise End_time.
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                if (CurrentTeam.Close_time != null)
                    overtime = CurrentTeam.Close_time.Value;
                else
                    overtime = CurrentTeam.End_time;
            }

            // States not listed here leave teamstatestring empty.
            if (state == TeamState.fail)
            {
                teamstatestring = "failure";
            }
            else if (state == TeamState.successbuy || state == TeamState.successtimeover)
            {
                teamstatestring = "success";
            }
            else if (state == TeamState.successnobuy)
            {
                teamstatestring = "soldout";
            }

            // A team type other than seconds, goods or normal leaves the title empty.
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
            // Before Begin_time the buy link is only a JavaScript alert; from then on it points to
            // the buy page for this team.
            if (CurrentTeam.Begin_time > DateTime.Now)
                buyUrl = "javascript: alert('秒杀还未开始...')";
            else
                buyUrl = "/team/buy.aspx?id=" + CurrentTeam.Id;



            if (this.AsUser != null)
            {


                Maticsoft.BLL.Order orderBLL = new Maticsoft.BLL.Order();
                // Only the first unpaid order returned for this user and team is exposed through
                // order.
                List<Maticsoft.Model.Order> orders = orderBLL.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + this.AsUser.Id + " and State='unpay'");

                if (orders.Count > 0)
                    order = Utils.Helper.GetObjectProtery(orders[0]);


            }
            team = Utils.Helper.GetObjectProtery(CurrentTeam);

            // The guard on Min_number avoids dividing by zero. With 30 bought and a minimum of
            // 100, size is ceil(190 × 0.3) = 57 and offset is ceil(5 × 0.3) = 2. Values are not
            // capped, so 250 of 100 gives a size of 475.
            if (CurrentTeam.Min_number > 0)
            {
                size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));

                offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
            }

            // These blocks are updated after the team is resolved, so they always receive a
            // non-null team.
            blockflv1.UpdateView(CurrentTeam);
            blockask1.UpdateView(CurrentTeam, true);
            blockothersseconds1.UpdateView(CurrentTeam.Id);


          
        }

        /// <summary>
        /// Builds list items for the newest asks that have a reply, ordered by Create_time
        /// descending, taking page 1 with 15 rows. When Teamask is 0, only asks for this team are
        /// included. It also fills asks from the same page of data. For each row it loads the
        /// asking user separately, HTML-encodes the user name and question text, and formats the
        /// date as yy-MM-dd.
        /// </summary>
        public string ListAsk()
        {
            System.Text.StringBuilder askHtml = new System.Text.StringBuilder();
            // This local where hides the where field of the class.
            string where = "comment is not null";
            if (ASSystem.Teamask == 0)
            {
                where += " and team_id=" + CurrentTeam.Id;
            }

            Maticsoft.DBUtility.Pagers pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", where, "Create_time desc", 1, 15, "ask", string.Empty, string.Empty);
            asks = askoper.DataTableToList(pager.MyData);
            for (int i = 0; i < pager.MyData.Rows.Count; i++)
            {

                DataRow item = pager.MyData.Rows[i];
                // Rows whose Comment is empty are skipped, so fewer than 15 items can be produced.
                if (item["Comment"] != null && item["Comment"].ToString() != "")
                {
                    askHtml.Append("<li id=\"ask-entry-" + item["id"].ToString() + "\" >");

                    askHtml.Append("<div class=\"item\">");
                    Maticsoft.BLL.UserInfo userBLL = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo userModel = userBLL.GetModel(int.Parse(item["User_id"].ToString()));
                    askHtml.Append("<p class=\"user\"><strong>" + HttpUtility.HtmlEncode(userModel.Username) + "</strong><span>" + DateTime.Parse(item["Create_time"].ToString()).ToString("yy-MM-dd") + "</span></p>");
                    askHtml.Append("<div class=\"clear\"></div>");
                    askHtml.Append("<p class=\"text\">" + HttpUtility.HtmlEncode(item["Content"].ToString()) + "</p>");
                    askHtml.Append("<p class=\"reply\"><strong>回复：</strong>" + item["Comment"] + "</p>");
                    askHtml.Append("</div>");
                    askHtml.Append("</li>");
                }
            }
            return askHtml.ToString();
        }
    }
}
