/*
 * Lists invitation records for administrators, one page at a time, and lets them credit or cancel
 * the inviter's reward. OnLoad first applies any action in the request: confir credits the inviter
 * through GetFanli, and del, which also needs a valid token, cancels through NoRule. It then
 * builds the filter from the s tab and the optional email search and stores it in the
 * ViewState-backed sqlWhere. It renders through fanLi, which writes the header to Literal1 and the
 * rows to Literal2. fanLi can run several times in one request; each call overwrites both
 * literals, so the last call decides what is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using System.Collections.Generic;

public class WebPage_Index_YaoqingFanli : Maticsoft.Web.HelpBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected System.Web.UI.WebControls.Literal Literal3;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    public Maticsoft.BLL.Invite invite=new Maticsoft.BLL.Invite();
    public Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();
    public Maticsoft.BLL.UserInfo userInfo=new Maticsoft.BLL.UserInfo();
    public Maticsoft.Model.Flow flowmodel=new Maticsoft.Model.Flow();
    public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
    public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
    public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    /// <summary>
    /// Current status tab. It starts as Y on every request and is replaced by the s query value.
    /// fanLi reads it to choose the last column's heading and contents.
    /// </summary>
    public string type = "Y";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // Runs before the list is built, so a credited record already shows its new state in the
        // rendering below.
        if (Request["confir"] != null)
        {
            GetFanli(Convert.ToInt32(Request["confir"]));
        }
        // Cancelling requires the page token, which fanLi appends to every cancel link.
        if(Request["del"]!=null && IsToken)
        {
            NoRule(Convert.ToInt32(Request["del"]));
        }
        if (Request.QueryString["s"] != null)
        {
            type = Request.QueryString["s"].ToString();
            Getwhere(type,"");
            fanLi();
        }
        else
        {
            fanLi();
        }
        // The filter button posts the email box. The filter is rebuilt with the current tab so
        // both conditions apply together, and the list is rendered again.
        if (Request["btnselect"] == "筛选")
        {
            Getwhere(type, Request["memail"]);
            fanLi();            
        }

    }
    /// <summary>
    /// 获取where条件
    /// </summary>
    public void Getwhere(string type,string email)
    {
        string emailFilter = "";
        // An empty email adds no condition. Otherwise the value becomes a prefix match with single
        // quotes doubled, so ab'c gives and email like 'ab''c%'.
        if (email != "")
        {
            emailFilter = " and email like '" + (email ?? "").Replace("'", "''") + "%'";
        }
        // Y selects paid rows without credit, P selects rows with any credit, and C selects rows
        // whose Pay was set to C by NoRule. Any other type leaves sqlWhere as it was, so the
        // previous or default filter stays.
        if (type == "Y")
        {
            sqlWhere = " Pay='" + type + "' and Credit=0" + emailFilter;
        }
        else if (type == "P")
        {
            sqlWhere = " Credit>0" + emailFilter;
        }
        else if (type == "C")
        {
            sqlWhere = " Pay='" + type + "'" + emailFilter;
        }
    }
    /// <summary>
    /// 获取样式风格
    /// </summary>
    public string GetStyle(string s,string style)
    {
        // Returns the class attribute text only when both values match, so the caller can put it
        // straight into a tag. For example, GetStyle("Y","Y") gives class='current' and
        // GetStyle("P","Y") gives an empty string.
        string cssClass = "";
        if (s == style)
        {
            cssClass = "class='current'";
        }
        return cssClass;
    }
    #region 分页
    /// <summary>
    /// Last rendered page index, kept in ViewState across postbacks. It reads as 1 until fanLi
    /// stores a value after its query.
    /// </summary>
    public int pages
    {
        get
        {
            if (this.ViewState["pages"] != null)
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            return 1;
        }
        set
        {
            this.ViewState["pages"] = value;
        }
    }
    /// <summary>
    /// Filter passed to SearchInvite, kept in ViewState so paging postbacks reuse the last tab and
    /// email filter. The default is the same condition that Getwhere builds for the Y tab without
    /// an email.
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString();
            return " Pay='Y' and Credit=0";
        }
        set
        {
            this.ViewState["sqlWhere"] = value;
        }
    }
    #endregion

    #region 邀请返利
    /// <summary>
    /// Credits the inviter for one invitation, using the bonus of what the invited user bought, and
    /// logs the payment as an income flow.
    /// </summary>
    public void GetFanli(int id)
    {
        invitemodel = invite.GetModel(id);
        // Only paid records without credit qualify. A credited or cancelled record returns with no
        // message, which stops a second confirm from paying twice.
        if (invitemodel.Pay != "Y" || invitemodel.Credit > 0)
        {
            return;
        }
        usermodel = userInfo.GetModel(invitemodel.User_id);
        // When the invited user has no successful order, nothing is changed and no message is set.
        ordermodel = orderbll.GetSuccessorder(invitemodel.Other_user_id);
        if (ordermodel != null)
        {
            teammodel = teambll.GetModel(ordermodel.Team_id);
            // A found team supplies the reward directly. When Team_id matches no team, the reward
            // comes from the order's detail lines instead.
            if (teammodel != null)
            {
                if (teammodel.Bonus > 0)
                {
                    // Updatemoney receives the inviter's current balance along with the bonus.
                    // Setting Credit afterwards moves the record out of the Y filter and makes the
                    // check above reject later confirms.
                    userInfo.Updatemoney(invitemodel.User_id, usermodel.Money, decimal.Parse(teammodel.Bonus.ToString()));
                    
                    invitemodel.Admin_id = AsUser.Id;
                    invitemodel.Credit = teammodel.Bonus;
                    invite.Update(invitemodel);

                    // The flow row ties the payment to the order's Pay_id and records it as invite
                    // income of the credited amount.
                    flowmodel.User_id = invitemodel.User_id;
                    flowmodel.Detail_id = ordermodel.Pay_id;
                    flowmodel.Direction = "income";
                    flowmodel.Money = decimal.Parse(invitemodel.Credit.ToString());
                    flowmodel.Action = "invite";
                    flowmodel.Create_time = DateTime.Now;
                    flowbll.Add(flowmodel);
                    // Re-renders the list with the record's updated state before the success
                    // message is set.
                    fanLi();
                    SetSuccess("友情提示：返利成功");
                }
                else
                {
                    SetError("对不起，被邀请人购买的项目没有邀请返利");
                }
            }
            else 
            {
                // Picks the team with the highest Bonus among the teams in the order's detail
                // lines. Each team forms a group, the groups are sorted by bonus descending, and
                // only the first is kept. For team 5 with bonus 10 and team 7 with bonus 20, the
                // row is bon 20, Id 7.
                DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select top 1 max(Bonus) as bon,Id from Team where Id in (select Teamid from orderdetail where Order_id="+ordermodel.Id+") group by Id order by max(Bonus) desc");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    userInfo.Updatemoney(invitemodel.User_id, usermodel.Money, decimal.Parse(ds.Tables[0].Rows[0]["bon"].ToString()));

                    invitemodel.Admin_id = AsUser.Id;
                    // Credit is parsed as an integer, so bon must hold a whole number here.
                    invitemodel.Credit = int.Parse(ds.Tables[0].Rows[0]["bon"].ToString());
                    invite.Update(invitemodel);

                    flowmodel.User_id = invitemodel.User_id;
                    flowmodel.Detail_id = ordermodel.Pay_id;
                    flowmodel.Direction = "income";
                    flowmodel.Money = decimal.Parse(invitemodel.Credit.ToString());
                    flowmodel.Action = "invite";
                    flowmodel.Create_time = DateTime.Now;
                    flowbll.Add(flowmodel);
                    fanLi();
                    SetSuccess("友情提示：返利成功");
                }
                else
                {
                    // No detail line of the order matched a team, so nothing is credited.
                    SetError("友情提示：返利失败");
                }
            }
        }
    }
    #endregion

    #region 不返利NoRule
    /// <summary>
    /// 不返利
    /// </summary>
    public void NoRule(int id)
    {
        // Marks the invitation cancelled by setting Pay to C. This moves it out of the Y filter
        // and into the C filter, and the list is rendered again.
        invitemodel = invite.GetModel(id);
        invitemodel.Pay = "C";
        invite.Update(invitemodel);
        fanLi();
    }
    #endregion

    #region 获取返利情况fanLi
    /// <summary>
    /// Builds the table for the current page from sqlWhere and the pager's page size and index. It
    /// also updates the pager's record count and the pages property.
    /// </summary>
    private void fanLi()
    {
        StringBuilder head = new StringBuilder();
        head.Append("<tr >");
        head.Append("<th width='350' style='height: 42px'>项目</th>");
        head.Append("<th width='150' style='height: 42px'>主动用户</th>");
        head.Append("<th width='150' style='height: 42px'>被邀用户</th>");
        head.Append("<th width='140' style='height: 42px'>邀买时间</th>");
        // The last column heading depends on the tab: N gets an operation heading, and every other
        // tab gets an operator heading.
        if (type == "N")
        {
            head.Append("<th width='150' style='height: 42px'>操作</th>");
        }
        else
        {
            head.Append("<th width='150' style='height: 42px'>操作员</th>");
        }
        head.Append("</tr>");
        Maticsoft.Model.Team teammodel=new Maticsoft.Model.Team();
        Maticsoft.BLL.Team teambll=new Maticsoft.BLL.Team();
        int TotalCount = 0;
        string field = " Invite.Id,User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Invite.Create_time";
        // Newest purchases come first. TotalCount receives the number of matching rows across all
        // pages so the pager can size itself.
        List<Maticsoft.Model.Invite> invites = invite.SearchInvite(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, field, "order by Buy_time desc", sqlWhere, out TotalCount);
        AspNetPager1.RecordCount = TotalCount;
        pages = AspNetPager1.CurrentPageIndex;
        
            int i = 0;
            StringBuilder rows = new StringBuilder();
            foreach (Maticsoft.Model.Invite invitation in invites)
            {
            #region  获取邀请好友购买的项目详情
                // Even positions, starting with the first row, get the alt class, which gives
                // alternating row shading.
                if (i % 2 != 0)
                {
                    rows.Append("<tr>");
                }
                else
                {
                    rows.Append("<tr class='alt'>");
                }
                i++;
                teammodel = teambll.GetModel(invitation.Team_id);
                // With a team found, the cell links to that single project. Otherwise it lists the
                // detail lines fetched with the invitation's Id, numbered from 1 with their
                // quantity; a detail whose team is missing shows an empty title.
                if (teammodel != null)
                {
                    rows.Append("<td width='350' style='height: 42px'><a class='deal-title' href='../team.aspx?id=" + teammodel.Id + "' target='_blank'>" + teammodel.Title + "</td>");
                }
                else
                {
                    detaillist = detailbll.Searchorderdetail(invitation.Id);
                    rows.Append("<td width='350' style='height: 42px'>&nbsp;");
                    int itemNumber = 0;
                    foreach (Maticsoft.Model.orderdetail detail in detaillist)
                    {
                        itemNumber++;
                        rows.Append("(<a class='deal-title' href='../team.aspx?id=" + detail.Teamid + "' target='_blank'>" + itemNumber + ":" + (teambll.GetModel(detail.Teamid) != null ? teambll.GetModel(detail.Teamid).Title : "") + "<font style='color:red'>(" + detail.Num + "件)</font></a>)<br>");
                    }
                    rows.Append("</td>");
                }
                #endregion
                // Writes one cell per matching user, so an Id with no user adds no cell.
                foreach (Maticsoft.Model.UserInfo inviter in userInfo.GetModelList("Id=" + invitation.User_id))
                {
                    rows.Append("<td width='150' style='height: 42px'>");
                    // User-entered fields are HTML-encoded before they enter the markup; the IP is
                    // written as stored.
                    rows.Append("<font style='color:red'>" + Server.HtmlEncode(inviter.Email) + "</font><br>");
                    rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + inviter.Id + "'>" + Server.HtmlEncode(inviter.Username) + "</a><br>");
                    rows.Append(inviter.IP + "<br>");
                    rows.Append("<font style='color:red'>" + Server.HtmlEncode(inviter.Mobile) + "</font>");
                    rows.Append("</td>");
                }
                #region  获取被邀请人信息
                rows.Append("<td width='150' style='height: 42px'>");
                // The invited user's details are shown only when an Id is recorded.
                if (invitation.Other_user_id > 0)
                {
                    rows.Append("<font style='color:red'>" + Server.HtmlEncode(userInfo.GetModel(invitation.Other_user_id).Email) + "</font><br>");
                    rows.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + userInfo.GetModel(invitation.Other_user_id).Id + "'>" + Server.HtmlEncode(userInfo.GetModel(invitation.Other_user_id).Username) + "</a><br>");
                    rows.Append(userInfo.GetModel(invitation.Other_user_id).IP + "<br>");
                    rows.Append("<font style='color:red'>" + Server.HtmlEncode(userInfo.GetModel(invitation.Other_user_id).Mobile) + "</font>");
                    rows.Append("</td>");
                #endregion
                rows.Append("<td width='140' style='height: 42px'>" + invitation.Create_time + "</td>");
                // On the Y tab, the row offers confirm and cancel links back to this page, and the
                // cancel link carries the token that OnLoad checks before NoRule. Other tabs show
                // the signed-in user's name.
                if (type == "Y")
                {
                    rows.Append("<td width='150' style='height: 42px'><a href='Index-YaoqingFanli.aspx?confir=" + invitation.Id + "'>确认</a> | <a href='Index-YaoqingFanli.aspx?del=" + invitation.Id + "&token=" + Token + "'>取消</a></td>");
                }
                else
                {
                    rows.Append("<td width='150' style='height: 42px'>" + AsUser.Username + "</td>");
                }
                rows.Append("</tr>");
            }
            }
        // Assigned at the end, so a later call in the same request replaces this output.
        Literal1.Text = head.ToString();
        Literal2.Text = rows.ToString();
    }

        #region AspNetPager1_PageChanged
        /// <summary>
        /// Runs after OnLoad, which rendered the old page. This call replaces the literals with the
        /// page the pager moved to, still filtered by sqlWhere from ViewState.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            fanLi();
        }
        #endregion
    #endregion
}
