/*
 * Runs the admin page for unpaid orders: a paged, filterable table with per-order cash-payment and
 * delete actions. OnLoad first performs any cash payment (id) or delete (delete plus a valid
 * token), then rebuilds or restores the SQL filter, and finally calls getWeifu to render the
 * current page. The filter is held in ViewState through SqlWhere and copied to Session["sql"], so
 * that links carrying pagenum can restore it. Session["Type"] and Session["strTable"] choose which
 * join the query uses. A cash payment writes a Flow record, refreshes team counts, may issue
 * coupons with an SMS each, and sets the order to pay.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DallaVan.Web.WebPage.UserControls;
using Utils;
using System.Text;
using Maticsoft.DBUtility;

public partial class WebPage_Dingdan_WeifuDingdan : Maticsoft.Web.OrderBBasePage
{

    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
    public  Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
    public  Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
    public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    private Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    private Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
    public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
    public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
    public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
    public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();

    protected  string beginTime = "";
    protected  string lasttime = "";
    protected  string strTeamid = "";
    /// <summary>
    /// Page index handed to SelectByPager. It stays 0 unless a pagenum request value sets it.
    /// </summary>
    public int pagenum = 0;

    public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
    public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();

    /// <summary>
    /// Shared scratch list that Updateorder, getWeifu and deleteOrder each overwrite, so its
    /// contents only mean something inside the method that just filled it.
    /// </summary>
    public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    /// <summary>
    /// Raw y request value, echoed URL-encoded into each order's detail link.
    /// </summary>
    protected string param = string.Empty;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
         
        // Added on every request, postbacks included. The WebRoot prefix makes the script path
        // resolve from the site root.
        this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
        HeaderControl1.Select = order;
        // An id request marks that order as paid in cash, but only while its State is still unpay.
        // Once Updateorder sets it to pay, reloading the same link does nothing further.
        if (Request["id"] != null)
        {
            ordermodel = orderbll.GetModel(Convert.ToInt32(Request["id"].ToString()));
            if (ordermodel != null && ordermodel.State == "unpay")
            {
                SetSuccess("修改成功！");
                // Both calls reload the order by id themselves. The flow record is written before
                // Updateorder changes the order.
                UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                Updateorder(Convert.ToInt32(Request["id"].ToString()));
            }
        }

        param = Request["y"];

        // Deleting needs both the delete id and IsToken. Convert.ToInt32 turns a missing teamid
        // into 0, which sends deleteOrder to its multi-team branch.
        if (Request.QueryString["delete"] != null && IsToken)
        {
             
             
            deleteOrder( Convert.ToInt32(Request["teamid"] ),int.Parse(Request.QueryString["delete"].ToString()));
           
              SetSuccess("删除成功！");
        }
      
        if (!Page.IsPostBack)
        {
            // Clears the join mode so a fresh load starts from the default table unless the query
            // string supplies type again.
            Session.Remove("Type");
            // Request also sees form values. A non-numeric value only sets an error, and pagenum
            // stays 0.
            if (Request["pagenum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum=Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }
            // Pager and delete links carry pagenum in the query string. Its presence means the
            // previous filter is restored from Session instead of being rebuilt from the empty
            // form fields. This branch converts pagenum again without the numeric check.
            if (Request.QueryString["pagenum"] != null)
            {
                if (Session["sql"] != null) SqlWhere = Session["sql"].ToString();
                pagenum = Convert.ToInt32(Request.QueryString["pagenum"]);

                // A missing type is null, which is not equal to "", so Session["Type"] is then set
                // to null.
                if (Request.QueryString["type"] != "")
                {
                    Session["Type"] = Request.QueryString["type"];
                }
            }
            else
            {
                setSqlWhere();
            }
           
        }

        // The filter button is recognised by its submitted text, so changing the button caption
        // requires changing this literal.
        if (Request["btnselect"] == "筛选")
        {
            Session.Remove("Type");
            setSqlWhere();
        }
        // Rendering runs on every request and after any payment or delete, so the table reflects
        // those changes.
        getWeifu();
    }


    /// <summary>
    /// Records the cash payment as an expense flow whose Money is the order's Origin. The admin id
    /// is resolved from the logged-in user name.
    /// </summary>
    public void UpdadteFlow(int id)
    {
        ordermodel = orderbll.GetModel(id);
        //更新Flow表
        if (HttpContext.Current.User.Identity.Name != null)
        {
            flow.User_id = ordermodel.User_id;
            flow.Admin_id = userbll.Getuserid(HttpContext.Current.User.Identity.Name.ToString());
            flow.Detail_id = id.ToString();
            flow.Direction = "expense";
            flow.Money = ordermodel.Origin;
            flow.Action = "cash";
            flow.Create_time = DateTime.Now;
            flowbll.Add(flow);
        }
        else
        {
            SetError("支付失败,请重新登录");
        }
    }

    public string SqlWhere
    {
        // With nothing in ViewState, for example on a first load, the list shows all unpaid
        // orders.
        get { return ViewState["sqlWhere"] != null ? ViewState["sqlWhere"].ToString() : " State='unpay' "; }
        set { ViewState["sqlWhere"] = value; }
    }

    /// <summary>
    /// Doubles single quotes so user text stays inside a quoted SQL literal: O'Neil becomes
    /// O''Neil. Null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Always starts from unpaid orders and adds at most one field condition, chosen by ddlstate,
    /// plus an optional date range. Session["Type"] is set to true only for the team-id search,
    /// which needs the orderdetail join. The other searches set false, which selects the user join.
    /// </summary>
    public void setSqlWhere()
    {
        string strWhere = " state='unpay' ";

        if (ddlstate.SelectedValue!=null&&(txtcontent.Text != null)&&(ddlstate.SelectedValue.ToString() != "") && (txtcontent.Text.ToString() != ""))
        {
            switch (ddlstate.SelectedValue.ToString())
            {
                case@"1":
                    Session.Add("Type", false);
                    strWhere += " and Username like '" + SqlText(txtcontent.Text.ToString().Trim()) +"%' ";
                    break;
                case "2":
                    Session.Add("Type", false);
                    strWhere += " and Email like '" + SqlText(txtcontent.Text.ToString().Trim())+"%' ";
                    break;
                case "3":
                    Session.Add("Type", false);
                    try
                    {
                        // A non-numeric order id only sets an error, and the filter keeps no id
                        // condition.
                        strWhere += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
                    }
                    catch (Exception)
                    {

                        SetError("订单编号输入格式错误");
                    }
                    break;
                case "4":
                    try
                    {
                        Session.Add("Type", true);
                        // Matches either a detail row's teamid or the order's own team_id, which
                        // is why this case needs the orderdetail join.
                        strWhere += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                    }
                    catch (Exception)
                    {
                        SetError("项目编号输入格式错误");
                    }
                    break;
                case "5":
                    try
                    {
                        Session.Add("Type", false);
                        // The text before the last "as" is used as a prefix: "abc123as9" gives
                        // "abc123". Without "as", LastIndexOf returns -1, Substring throws, and
                        // the catch redirects the page to itself.
                        strWhere += " and Pay_id like '" + SqlText(txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as"))) + "%' ";
                    }
                    catch (Exception)
                    {

                        SetError("交易单号输入格式错误");
                        Response.Redirect(Request.Url.ToString());
                        Response.End();
                        return;
                    }
                    break;
                case "6":
                    Session.Add("Type", false);

                    strWhere += " and Express_no='" + SqlText(txtcontent.Text.ToString().Trim()) + "' ";

                    break;
                case "7":
                    Session.Add("Type", false);
                    strWhere += " and [order].Mobile like '"+ SqlText(txtcontent.Text.ToString().Trim())+"%' ";
                    break;

                // An unknown dropdown value adds no field condition.
                default:
                    break;
            }

        }
        // These parses only report a bad date. The range condition below still uses the raw text.
        if (firstTime.Text != null && firstTime.Text != "")
        {
            try
            {
                DateTime tempbegin = Convert.ToDateTime(firstTime.Text);
            }
            catch (Exception)
            {

                SetError("您输入的时间格式不正确");
            }
          
        }
        if (endTime.Text != null && endTime.Text != "")
        {
            try
            {
                DateTime templast = Convert.ToDateTime(endTime.Text);
            }
            catch (Exception)
            {

                SetError("您输入的时间格式不正确");
            }
          
        }

        // The date range is applied only when both ends are filled in.
        if (firstTime.Text != null && endTime.Text != null && firstTime.Text != "" & endTime.Text != "")
        {
            try
            {
                DateTime tempbegin = Convert.ToDateTime(firstTime.Text);
                DateTime templast = Convert.ToDateTime(endTime.Text);
            }
            catch (Exception)
            {

                SetError("您输入的时间格式不正确");
            }
           
            
        
            // A posted hour narrows both ends to that hour. First F, end E and time 9 give BETWEEN
            // 'F 9:00:00' and 'E 9:59:59'. Without an hour, the range covers whole days.
            if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
            {
                strWhere += " and ([order].create_time BETWEEN '" + SqlText(firstTime.Text) + " " + SqlText(Request.Form["time"].ToString()) + ":00:00'" + " and " + "'" + SqlText(endTime.Text) + " "+SqlText(Request.Form["time"].ToString())+":59:59' " + " ) ";
            }
            else
            {
                strWhere += " and ([order].create_time BETWEEN '" + SqlText(firstTime.Text) + " 00:00:00'" + " and " + "'" + SqlText(endTime.Text) + " 23:59:59' " + " ) ";
            }
        }
        // Stored through the setter into ViewState, so postbacks keep this filter.
        SqlWhere = strWhere;
    }

    //点击未付订单支付后调用方法更新
    public void Updateorder(int id)
    {
        // An order whose Team_id loads no team is treated as a multi-team order whose items live
        // in orderdetail.
        ordermodel = orderbll.GetModel(id);
        teammodel = teambll.GetModel(ordermodel.Team_id);
        usermodel = userbll.GetModel(ordermodel.User_id);
        if (ordermodel != null)
        {
            if (teammodel != null)
            {
                // The team is reloaded after UpdateNumber so that the checks below see its current
                // Now_number.
                Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity);
                teammodel = teambll.GetModel(ordermodel.Team_id);
                if (teammodel.Delivery == "coupon")
                {
                    // Coupons are issued only for coupon-delivery teams where
                    // Team.istuan(Now_number, Min_number) is true. One coupon and one SMS are
                    // produced per unit bought, so a quantity of 3 adds three coupons.
                    if (Maticsoft.BLL.Team.istuan(teammodel.Now_number, teammodel.Min_number))
                    {
                        for (int i = 0; i < ordermodel.Quantity; i++)
                        {
                            // coupmodel is reused across iterations. Each Add gets a new
                            // GetRandomString(12) Id and a new secret.
                            coupmodel.Team_id = ordermodel.Team_id;
                            coupmodel.Order_id = id;
                            coupmodel.Type = "consume";
                            coupmodel.Credit = teammodel.Credit;
                            coupmodel.Consume = "N";
                            coupmodel.User_id = ordermodel.User_id;
                            coupmodel.Create_time = DateTime.Now;
                            coupmodel.Expire_time = teammodel.Expire_time;
                            coupmodel.Partner_id = teammodel.Partner_id;
                            coupmodel.Id = Helper.GetRandomString(12);
                            coupmodel.Secret = Utils.Utility.GetCouponpass();
                            coupbll.Add(coupmodel);
                            int minNumber = teammodel.Min_number;
                            int maxNumber = teammodel.Max_number;
                            int nowNumber = teammodel.Now_number;
                            // Close_time is stamped when the count reaches Max_number, and
                            // Reach_time when it reaches Min_number, each only while still empty.
                            // teammodel is not reloaded inside this loop, so the same checks run
                            // again for each coupon.
                            if (nowNumber >= maxNumber && 
                                (!teammodel.Close_time.HasValue || teammodel.Close_time.ToString() == ""))
                            {
                                teambll.updateValue(ordermodel.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                            }
                            if (nowNumber >= minNumber &&
                                (!teammodel.Reach_time.HasValue || teammodel.Reach_time.ToString() == ""))
                            {
                                teambll.updateValue(ordermodel.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                            }
                            // The site name prefixes the SMS text. It is empty when system record
                            // 1 does not load.
                            sysmodel = sysbll.GetModelByCache(1);
                            string from = "";
                            if (sysmodel != null)
                            {
                                from = sysmodel.sitename;
                            }

                            List<string> tels = new List<string>();
                            usermodel = userbll.GetModel(ordermodel.User_id);
                            if (usermodel != null)
                            {
                                tels.Add(usermodel.Mobile);
                                string msg = from + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret +
                                              "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                                Maticsoft.BLL.Order.SendSMS(tels, msg);
                            } 
                        }
                    }
                }
            }
            else
            {
                // Multi-team branch: each detail row refreshes its own team's count and threshold
                // stamps. No coupons are issued here.
                detaillist = detailbll.Searchorderdetail(ordermodel.Id);
                foreach (var item in detaillist)
                {
                    Maticsoft.BLL.Order.UpdateNumber(item.Teamid, item.Num);
                    teammodel = teambll.GetModel(item.Teamid);
                    int minNumber = teammodel.Min_number;
                    int maxNumber = teammodel.Max_number;
                    int nowNumber = teammodel.Now_number;
                    if (nowNumber >= maxNumber && (!teammodel.Close_time.HasValue || teammodel.Close_time.ToString() == ""))
                    {
                        teambll.updateValue(item.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                    }
                    if (nowNumber >= minNumber && (!teammodel.Reach_time.HasValue || teammodel.Reach_time.ToString() == ""))
                    {
                        teambll.updateValue(item.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                    }
                    
                }
            }
            // Setting State to pay is what stops OnLoad from processing this id again. The current
            // admin is recorded as the payer.
            ordermodel.State = "pay";
            ordermodel.Service = "cash";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);
        }

    }

    private void getWeifu()
    {
        // Saved so that a later request carrying pagenum can restore this exact filter.
        Session["sql"] = SqlWhere;
        StringBuilder bufHeader = new StringBuilder();
        StringBuilder bufRows = new StringBuilder();
        bufHeader.Append("<tr >");
        bufHeader.Append("<th width='40'>ID</th>");
        bufHeader.Append("<th class='xiangmu'>项目</th>");
        bufHeader.Append("<th width='70'>用户</th>");
        bufHeader.Append("<th width='30' nowrap>数量</th>");
        bufHeader.Append("<th width='50' nowrap>总款</th>");
        bufHeader.Append("<th width='50' nowrap>余付</th>");
        bufHeader.Append("<th width='50' nowrap>支付</th>");
        bufHeader.Append("<th width='30' nowrap>操作</th>");
        bufHeader.Append("</tr>");
        Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();
        Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
        Maticsoft.Model.UserInfo userModel = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
        Maticsoft.Model.Order orderModel = new Maticsoft.Model.Order();
        string strTable = "";
        Maticsoft.DBUtility.Pagers pager = null;
        // Type true queries with the orderdetail join and false with the user join. The choice is
        // remembered in Session["strTable"]. Without Type, the saved table is reused; if none is
        // saved, plain [order] is queried with unqualified column names.
        if (Session["Type"] != null)
        {
            if (Convert.ToBoolean(Session["Type"].ToString()) == true)
            {
                strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            else
            {
                strTable = "[order] left join [user] on [order].user_id=[user].id";
                pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            Session.Add("strTable", strTable);
        }
        else
        {

            if (Session["strTable"] != null)
            {
                pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
            }
            else
            {
                pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", SqlWhere, "create_time desc", pagenum, AspNetPager1.PageSize, "[order]", "", "");
            }
        }

        // Each listed id is reloaded through GetModel for its full fields. Ids that no longer load
        // are skipped, and i only counts rendered rows, so the striping stays alternating.
        if (pager.MyData.Rows.Count > 0)
        {
            int i = 0;
            for (int k = 0; k < pager.MyData.Rows.Count; k++)
            {
                DataRow row = pager.MyData.Rows[k];
                if (i % 2 != 0)
                {
                    bufRows.Append("<tr>");
                }
                else
                {
                    bufRows.Append("<tr class='alt'>");
                }
                bufRows.Append("<td>" + row["Id"].ToString() + "</td>");

                ordermodel = orderbll.GetModel(Int32.Parse(row["Id"].ToString()));
                if ((ordermodel != null))
                {
                    teamModel = teamBll.GetModel(ordermodel.Team_id);

                    // No team means a multi-team order, shown as a numbered link per detail row
                    // with its title, bulletin text and item count.
                    if (teamModel == null)
                    {
                        detaillist = detailbll.Searchorderdetail(Convert.ToInt32(row["Id"].ToString()));
                        bufRows.Append("<td>&nbsp;");
                        int j = 0;
                        foreach (var item in detaillist)
                        {
                            j++;
                            bufRows.Append("(<a class='deal-title' href='../team.aspx?id="+ item.Teamid +"' target='_blank'>" + j + ":");
                            bufRows.Append(HttpUtility.HtmlEncode(teambll.GetModel(item.Teamid)!=null?teambll.GetModel(item.Teamid).Title : "") + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(item.Result) +
                                           "</font><font style='color:red'>(" + item.Num + "件)</font>");
                            bufRows.Append("</a>)<br>");
                        }

                        bufRows.Append("</td>");
                    }
                    else
                    {
                        bufRows.Append("<td>" + ordermodel.Team_id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" +
                                       ordermodel.Team_id + "' target='_blank'>" + HttpUtility.HtmlEncode(teamModel.Title) + "<font style='color:red'>" +
                                       Maticsoft.BLL.Order.Getbulletin(ordermodel.Result) + "</font></a>)</td>");
                    }
                    


                    userModel = userBll.GetModel(ordermodel.User_id);
                    if (userModel != null)
                    {
                        bufRows.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id +
                                       "' class='ajaxlink'>" + HttpUtility.HtmlEncode(userModel.Email) + "<br/>" + HttpUtility.HtmlEncode(userModel.Username) +
                                       "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.UrlEncode(userModel.Mobile ?? "") +
                                       "' class='ajaxlink'>短信</a></td>");
                    }
                    else
                    {
                        bufRows.Append("<td>&nbsp;</td>");
                    }

                    orderModel = orderBll.GetModel(Int32.Parse(row["Id"].ToString()));


                    bufRows.Append("<td>" + ordermodel.Quantity + "</td>");

                    // The initial ¥ is always replaced: by ASSystem.Currency, or by a non-breaking
                    // space when ASSystem is null.
                    string currency = "¥";
                    if (ASSystem != null)
                    {
                        currency = ASSystem.Currency;
                    }
                    else
                    {
                        currency = "&nbsp;";
                    }

                    bufRows.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Origin + "</td>");
                    bufRows.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Credit + "</td>");
                    bufRows.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Money + "</td>");

                    // The detail link opens through ajax. The cash link re-enters OnLoad with id.
                    // The delete link carries the token, teamid, pagenum and type, so the next
                    // request can delete the order and then restore the filter, page and join.
                    bufRows.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + row["Id"] + "&pagenum=" + pagenum + "&y=" + HttpUtility.UrlEncode(param ?? "") + "' class='ajaxlink'>详情</a>|" +
                                   "<a ask='确定本单为现金付款?' href='Dingdan_WeifuDingdan.aspx?id=" + row["Id"] + "'>现金</a> " +
                                    "|<a ask='确定删除本单吗?' href='Dingdan_WeifuDingdan.aspx?delete=" +
                                   row["Id"] + "&token=" + Token + "&teamid=" + ordermodel.Team_id + "&pagenum=" + pagenum + "&type=" + HttpUtility.UrlEncode(Convert.ToString(Session["Type"])) + "' class=''>删除</a></td>");
                    bufRows.Append("</tr>");
                    i++;
                }
            }
        }
        // The pager's record count comes from the query's total, not from the number of rows
        // rendered here.
        AspNetPager1.RecordCount = pager.TotalRecords;
        Literal1.Text = bufHeader.ToString();
        Literal2.Text = bufRows.ToString();
    }

    /// <summary>
    /// Before deleting, frees each card tied to the order by clearing its team, partner and order
    /// and setting consume to N. A teamid that Helper.GetInt maps to 0 means a multi-team order, so
    /// a card is looked up for each detail row.
    /// </summary>
    private void deleteOrder(int teamid,int orderid)
    {
        Maticsoft.BLL.Order bllOrder = new Maticsoft.BLL.Order();
        if (Helper.GetInt(teamid, 0) == 0)
        {
            //多项目删除，信息卡多个
            detaillist = detailbll.Searchorderdetail(orderid);
             foreach (var item in detaillist)
             {
                 cardmodel = cardbll.GetTeamid(item.Teamid, item.Order_id);
                 if (cardmodel != null)
                 {
                     cardmodel.Team_id = 0;
                     cardmodel.Partner_id = 0;
                     cardmodel.consume = "N";
                     cardmodel.Order_id = 0;
                     cardbll.Update(cardmodel);  
                 }
             }
        }
        else
        {
            cardmodel = cardbll.GetTeamid(teamid, orderid);
            if (cardmodel != null)
            {
                cardmodel.Team_id = 0;
                cardmodel.Partner_id = 0;
                cardmodel.Order_id = 0;
                cardmodel.consume = "N";
                cardbll.Update(cardmodel);
                
            }
        }
        bllOrder.Delete(orderid);
    }

    /// <summary>
    /// Builds hour options 0 to 23 after a blank option. The blank means whole days, and a number
    /// is the hour that setSqlWhere appends to both date ends.
    /// </summary>
    public string getTime()
    {
        StringBuilder bufTime = new StringBuilder();
        bufTime.Append("<option value=''></option>");
        for (int i = 0; i < 24; i++)
        {
            bufTime.Append("<option value='" + i + "'>" + i + "</option>");
        }
        return bufTime.ToString();
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // A missing Type is null, which is not equal to "", so Session["Type"] becomes null and
        // getWeifu falls back to the saved table.
        if (Request["Type"] != "")
        {
            Session["Type"] = Request["Type"];
        }
        getWeifu();
    }
}
