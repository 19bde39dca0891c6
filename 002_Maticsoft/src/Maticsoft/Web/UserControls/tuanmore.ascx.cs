/*
 * Builds the data for a team-buy detail block. It picks the team from the id query value or from
 * the page's current team, enforces per-user purchase limits, and precomputes timing, state,
 * partner, unpaid-order and progress values that the markup reads from fields. OnLoad does all of
 * this in one pass and ends the response when no team is found, so every later step may assume
 * CurrentTeam is set. It then refreshes the flash, question and share blocks and calls UpdateView,
 * which loads the side list of other running normal teams.
 */
using System;
using System.Data;
namespace Maticsoft.Web.UserControls
{
    public class tuanmore : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected DallaVan.Web.UserControls.uc_Location uc_Location1;
        protected blockshare blockshare1;
        protected blockinvite blockinvite1;
        protected blocksidebulletin blockbulletin1;
        protected blockflv blockflv1;
        protected blockask blockask1;
        protected blockvote blockvote1;
        protected blockbusiness blockbusiness1;
        protected blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// Hides the base page's CurrentTeam; OnLoad fills this one from the id query value or,
        /// failing that, from the base value.
        /// </summary>
        protected Maticsoft.Model.Team CurrentTeam = null;
        protected Maticsoft.Model.Team current = null;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        private string detail = "";
        protected int twoline = 0;
        protected long curtimefix = 0L, difftimefix = 0L;
        protected TeamState state = TeamState.none;
        protected bool over = false;
        /// <summary>
        /// Name/value pairs of the user's first unpaid order for this team; it stays empty when
        /// there is none or nobody is signed in.
        /// </summary>
        protected System.Collections.Specialized.NameValueCollection order =
            new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection team =
            new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection user =
            new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection partner =
            new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Generic.List<Maticsoft.Model.Team> otherteams =
            new System.Collections.Generic.List<Maticsoft.Model.Team>();
        public BaseUserControl baseuser = new BaseUserControl();
        protected int size = 0, offset = 0;
        public System.Collections.Generic.List<Maticsoft.Model.Order> orderlist
            = new System.Collections.Generic.List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        protected int imageindex = 2;
        protected int teamid = 0;
        protected string teamstatestring = string.Empty;
        public string strtitle = "";
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        protected System.DateTime overtime = System.DateTime.Now;
        public int sortorder = 0;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // GetInt falls back to 0 for a missing or non-numeric id, which selects the base
            // page's team instead.
            teamid = Utils.Helper.GetInt(Request["id"], 0);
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
                // The summary becomes a meta description only when the site-wide description is
                // empty; line breaks are stripped and the text is HTML-encoded first.
                if (CurrentTeam != null && ASSystem.Description == string.Empty)
                    this.Page.Header.Controls.Add(new System.Web.UI.LiteralControl("<meta name=\"description\" content=\"" + Server.HtmlEncode(CurrentTeam.Summary.Replace("\r\n", "")) + "\" />\r\n"));
            }

            if (CurrentTeam != null)
            {
                // These are the signed-in user's orders for this team; the limit checks below
                // count orders, not item quantities.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
                // While stock remains (Now_number below Max_number), buy-once teams refuse any
                // further order. For N teams a positive Per_number caps the order count: with
                // Per_number 2 and two existing orders the error is set, and a Per_number of 0
                // sets no cap.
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
                            if (CurrentTeam.Per_number > 0 && orderlist.Count >= CurrentTeam.Per_number) SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                        }
                    }
                }


            }




            // Nothing further can be rendered without a team, so the response ends here.
            if (CurrentTeam == null)
            {
                Response.End();
                return;
            }




            twoline = ((ASSystem.teamwhole == 0) ? 1 : 0);
            Maticsoft.BLL.Partner partnerbll = new Maticsoft.BLL.Partner();
            // Both times use the same GetTimeFix scaling times 1000, so difftimefix is the
            // remaining span to End_time in those units and becomes negative once End_time has
            // passed.
            curtimefix = Utils.Helper.GetTimeFix(System.DateTime.Now) * 1000;
            difftimefix = Utils.Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
            difftimefix = difftimefix - curtimefix;
            part = partnerbll.GetModel(CurrentTeam.Partner_id);
            this.partner = Utils.Helper.GetObjectProtery(part);
            state = GetState(CurrentTeam);
            // Only failed and timed-out successful teams count as over; overtime prefers the
            // actual Close_time and falls back to End_time when it is null.
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                if (CurrentTeam.Close_time != null) overtime = CurrentTeam.Close_time.Value;
                else overtime = CurrentTeam.End_time;
            }
            //红按钮状态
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




            if (CurrentTeam.Team_type == "seconds") { strtitle = "今日秒杀"; }
            if (CurrentTeam.Team_type == "goods") { strtitle = "今日热销"; }
            if (CurrentTeam.Team_type == "normal") { strtitle = "今日团购"; }




            if (AsUser != null)
            {

                // This local BLL shadows the orderbll field; the filter selects this user's unpaid
                // orders for this team, and only the first is exposed.
                Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
                System.Collections.Generic.List<Maticsoft.Model.Order> unpaidorders =
                    orderbll.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");
                if (unpaidorders.Count > 0)
                    this.order = Utils.Helper.GetObjectProtery(unpaidorders[0]);

            }
            this.team = Utils.Helper.GetObjectProtery(CurrentTeam);
            // Guarding Min_number avoids a division by zero, whose infinite result would make
            // Convert.ToInt32 throw. Example: Now_number 30 and Min_number 60 give size
            // ceil(190×0.5)=95 and offset ceil(5×0.5)=3; nothing clamps them, so 120 of 60 gives
            // 380 and 10.
            if (CurrentTeam.Min_number > 0)
            {

                size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
                offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
            }


            // The question block is drawn here with true and again with false from UpdateView when
            // the side list loads.
            blockflv1.UpdateView(CurrentTeam);
            blockask1.UpdateView(CurrentTeam, true);
            blockshare1.UpdateView(CurrentTeam);

            UpdateView(CurrentTeam.Id);
        }


        /// <summary>
        /// Maps the three known team types to their heading text; any other value yields an empty
        /// string.
        /// </summary>
        public string GetTeamTypeName(Maticsoft.Model.Team model)
        {

            string title = "";
            if (model.Team_type == "seconds") { title = "今日秒杀"; }
            if (model.Team_type == "goods") { title = "今日热销"; }
            if (model.Team_type == "normal") { title = "今日团购"; }
            return title;
        }

        /// <summary>
        /// Fills otherteams with up to Sideteam running normal teams, excluding the given one. A
        /// Sideteam of 0 or a missing system record leaves the list empty.
        /// </summary>
        public void UpdateView(int teamid)
        {


            int sidecount = 0;
            if (ASSystem != null)
            {
                sidecount = ASSystem.Sideteam;
                if (sidecount != 0)
                {




                    string teamwhere = " 1=1  ";
                    if (CurrentCity != null)
                    {
                        // City 0 is kept alongside the current city, so teams with that city id
                        // show everywhere.
                        teamwhere += " and (City_id=" + CurrentCity.Id + " or city_id=0)";
                    }
                    // A team counts as running when its Begin_time is at or before the server's
                    // current time text and its End_time is at or after it.
                    teamwhere += " and Team_type='normal' and id<>" + teamid + " and Begin_time<='" + System.DateTime.Now.ToString() + "' and end_time>='" + System.DateTime.Now.ToString() + "'";
                    string fields = "*";
                    string outerwhere = "";
                    string outerorder = "";
                    // The inner query applies the top limit and orders by sort order, then newest
                    // start, then highest id; the empty outer filter and order keep that result as
                    // it is.
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter(fields, outerwhere, outerorder,
                    "(select top " + sidecount + " * from team where " + teamwhere + " order by  sort_order desc,Begin_time desc,id desc ) as t1");
                    Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                    otherteams = teambll.DataTableToList(dt);
                    // Uses the base page's team, which may differ from the team loaded by id in
                    // OnLoad.
                    if (base.CurrentTeam != null) blockask1.UpdateView(base.CurrentTeam, false);
                }
            }

        }
    }
}
