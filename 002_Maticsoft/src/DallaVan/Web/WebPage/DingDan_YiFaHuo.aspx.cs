using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DallaVan.Web.WebPage
{
    public partial class DingDan_YiFaHuo : Maticsoft.Web.OrderBBasePage
    {
        public PagedDataSource ds = new PagedDataSource();

        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        public Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
        public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();

        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();

        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public int pagenum = 0;
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        protected string beginTime = "";
        protected string lasttime = "";
        public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
        public string title = "已发货"; 
        protected string strTeamid = "";
        public int j=0;
        private bool result = false;
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Page.Header.Controls.Add(new System.Web.UI.LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            HeaderControl1.Select = Maticsoft.Web.BasePage.order;

            if (Request["id"] != null && !Page.IsPostBack) {
                UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                Updateorder(Convert.ToInt32(Request["id"].ToString()));//更改订单状态
            }

            if (Request["pagenum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }

            if (!Page.IsPostBack)
            {
                Session.Remove("Type");
                if (Session["teamid"] != null && Session["teamid"].ToString() != "") {
                    strTeamid = Session["teamid"].ToString();
                }
                getDingdan(); //查看订单
                Session.Remove("beginTime");
                Session.Remove("lastTime");
            }

            if (Request["btnselect"] == "筛选") {
                try {
                    Session["teamid"] = Request.Form["teamid"];

                    setSqlWhere();
                    getDingdan();
                } catch (Exception) {

                    SetError("参数错误，请重新输入");
                }
            }
        }
        #region 分页
        /// <summary>
        /// 总页数
        /// </summary>
        public int pages
        {
            get
            {
                if (ViewState["pages"] != null)
                    return Convert.ToInt32(ViewState["pages"].ToString());
                else
                    return 1;
            }
            set
            {
                ViewState["pages"] = value;
            }
        }
        #endregion


        //查询网单条件
        /// <summary>
        /// 得到用于数据库查询的字符串
        /// </summary>
        public string sqlWhere
        {
            get
            {
                if (ViewState["sqlWhere"] != null)
                    return ViewState["sqlWhere"].ToString();
                else
                    return " Express='Y' and Express_id>0 and state='pay' and len(express_no)>0";
            }
            set
            {
                ViewState["sqlWhere"] = value;
            }
        }

        /// <summary>
        /// 组拼筛选Where条件
        /// </summary>
        public void setSqlWhere()
        {
            string strFirstTime = firstTime.Text.Replace("'", "''");
            string strEndTime = endTime.Text.Replace("'", "''");
            string filter = string.Empty;

            if (filter != string.Empty) sqlWhere = filter.Substring(4);

            if (strFirstTime != "")
            {
                try
                {
                    Convert.ToDateTime(strFirstTime);
                }
                catch (Exception)
                {
                    SetError("您输入的时间格式不正确");
                }
            }
            if (strEndTime != "")
            {
                try
                {
                    Convert.ToDateTime(strEndTime);
                }
                catch (Exception)
                {
                    SetError("您输入的时间格式不正确");
                }
            }
            if (strFirstTime != "" && strEndTime != "")
            {
                try
                {
                    Convert.ToDateTime(strFirstTime);
                    Convert.ToDateTime(strEndTime);
                }
                catch (Exception)
                {
                    SetError("您输入的时间格式不正确");
                }
                if (Request.Form["time"]!=null && Request.Form["time"].ToString()!="")
                {
                    filter = filter + " and  (pay_time BETWEEN '" + strFirstTime + " " + Request.Form["time"].ToString().Replace("'", "''") + ":00:00' and '" + strEndTime + " " + Request.Form["time"].ToString().Replace("'", "''") + ":59:59'  )  "; ;                
                }
                else
                {
                    filter = filter + " and  (pay_time BETWEEN '" + strFirstTime + " 00:00:00' and '" + strEndTime + " 23:59:59'  )  "; ;
                }
            }

            if (ddlstate.SelectedValue != null && txtcontent.Text != null && ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
            {

                switch (ddlstate.SelectedValue.ToString())
                {
                    case "1":
                        Session.Add("Type", false);      //查询用户名                  
                        filter = filter + " and Username like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                    case "2":
                        Session.Add("Type", false);      //查询邮件地址
                        filter = filter + " and Email like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                    case "3":
                        Session.Add("Type", false);      //查询订单ID
                        try
                        {
                            filter = filter + " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
                        }
                        catch (Exception)
                        {
                            SetError("订单编号输入格式错误");
                        }
                        break;
                    case "4":
                        try
                        {
                            Session.Add("Type", true);      //查询项目ID
                            filter = filter + " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                        }
                        catch (Exception)
                        {
                            SetError("项目编号输入格式错误");
                        }
                        break;
                    case "5":
                        try
                        {
                            Session.Add("Type", false);      //查询交易单ID
                            filter = filter + " and Pay_id like '" + txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as")).Replace("'", "''") + "%' ";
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
                        Session.Add("Type", false);      //查询快递编号
                        filter = filter + " and Express_no='" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "' ";
                        break;
                    case "7":
                        Session.Add("Type", false);      //查询手机编号
                        filter = filter + " and [order].Mobile like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                }
            }
            sqlWhere = " 1=1 and Express='Y' and Express_id>0 and state='pay' and len(Express_no)>0 " + filter;
        }

        #region 更改订单状态
        public void Updateorder(int id)
        {
            ordermodel = orderbll.GetModel(id);

            if (ordermodel != null)
            {
                teammodel = teambll.GetModel(ordermodel.Team_id);

                if (teammodel != null)
                {
                    Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity); //更改该项目下的已售数量
                    teammodel = teambll.GetModel(ordermodel.Team_id);


                    if (teammodel.Delivery == "coupon")        //发送优惠券
                    {
                        //达到成团条件，则生成优惠券
                        if (Maticsoft.BLL.Team.istuan(teammodel.Now_number, teammodel.Min_number))
                        {
                            //生成优惠券
                            for (int i = 0; i < ordermodel.Quantity; i++) //生成多个优惠券
                            {
                                coupmodel.Team_id = ordermodel.Team_id;        //项目Id
                                coupmodel.Order_id = id;  //订单Id
                                coupmodel.Type = "consume";
                                coupmodel.Credit = teammodel.Credit;
                                coupmodel.Consume = "N";   //是否消费
                                coupmodel.User_id = ordermodel.User_id; //用户Id
                                coupmodel.Create_time = DateTime.Now;     //生成时间
                                coupmodel.Expire_time = teammodel.Expire_time;    //过期时间
                                coupmodel.Partner_id = teammodel.Partner_id;// 合作商Id
                                coupmodel.Id = Utils.Helper.GetRandomString(12); //优惠券Id
                                coupmodel.Secret = Utils.Utility.GetCouponpass(); //密码
                                coupmodel.Sms = coupmodel.Sms + 1;
                                coupbll.Add(coupmodel);

                                int min = teammodel.Min_number;
                                int max = teammodel.Max_number;
                                int now = teammodel.Now_number;
                                if (now >= max)
                                {
                                    if (teammodel.Close_time == null || teammodel.Close_time.ToString() == "")
                                    {
                                        teambll.updateValue(ordermodel.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                                    }
                                }
                                if (now >= min)
                                {
                                    if (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == "")
                                    {
                                        teambll.updateValue(ordermodel.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                                    }
                                }
                                Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity); //更改该项目下的已售数量


                                //发送短信
                                sysmodel = sysbll.GetModelByCache(1);        //系统设置
                                List<string> memberMobile = new List<string>();
                                usermodel = userbll.GetModel(ordermodel.User_id);
                                if (usermodel != null)
                                {

                                    memberMobile.Add(usermodel.Mobile);

                                    string sms = ASSystem.abbreviation + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");

                                    Maticsoft.BLL.Order.SendSMS(memberMobile, sms);
                                }
                            }
                        }
                    }
                }
                else
                {

                    detaillist = detailbll.Searchorderdetail(ordermodel.Id);
                    foreach (Maticsoft.Model.orderdetail orderdetailmodel in detaillist)
                    {
                        Maticsoft.BLL.Order.UpdateNumber(orderdetailmodel.Teamid, orderdetailmodel.Num); //更改该项目下的已售数量

                        teammodel = teambll.GetModel(orderdetailmodel.Teamid);

                        int min = teammodel.Min_number;
                        int max = teammodel.Max_number;
                        int now = teammodel.Now_number;
                        if (now >= max)
                        {
                            if (teammodel.Close_time == null || teammodel.Close_time.ToString() == "")
                            {
                                teambll.updateValue(orderdetailmodel.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                            }
                        }
                        if (now >= min)
                        {
                            if (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == "")
                            {
                                teambll.updateValue(orderdetailmodel.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                            }
                        }
                    }
                }
                ordermodel.State = "pay";
                ordermodel.Service = "cash";
                ordermodel.Admin_id = AsUser.Id;
                ordermodel.Pay_time = DateTime.Now;
                orderbll.Update(ordermodel);
            }
            getDingdan();
        }
        #endregion

        #region 修改账户余额存储付款信息
        public void UpdadteFlow(int id)
        {
            ordermodel = orderbll.GetModel(id);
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


        #endregion

        #region 获取该项目的订单信息
        private void bindOrderList()
        {
            StringBuilder strTitle = new StringBuilder();
            StringBuilder strContent = new StringBuilder();
            strTitle.Append("<tr >");
            strTitle.Append("<th width='40'>ID</th>");
            strTitle.Append("<th class='xiangmu'>项目</th>");
            strTitle.Append("<th width='70'>用户</th>");
            strTitle.Append("<th width='30' nowrap>数量</th>");
            strTitle.Append("<th width='50' nowrap>总款</th>");
            strTitle.Append("<th width='50' nowrap>支付方式</th>");
            strTitle.Append("<th width='50' nowrap>余付</th>");
            strTitle.Append("<th width='50' nowrap>支付</th>");
            strTitle.Append("<th width='50' nowrap>递送</th>");
            strTitle.Append("<th width='30' nowrap>操作</th>");
            strTitle.Append("</tr>");

            if (pagenum == 0)
            {
                pagenum = AspNetPager1.CurrentPageIndex;
            }
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();

            string strTable = "";
            Maticsoft.DBUtility.Pagers pagers = null;
            if (Session["Type"] != null)
            {
                if (Convert.ToBoolean(Session["Type"].ToString()))
                {
                    strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                    pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }
                else
                {
                    strTable = "[order] left join [user] on [order].user_id=[user].id";
                    pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }
                Session.Add("strTable", strTable);
            }
            else
            {
                if (Session["strTable"] != null)
                {
                    pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
                }
                else
                {
                    pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, "[order]", "", "");
                }
            }

            if (pagers.MyData.Rows.Count > 0)
            {

                int i = 0;   //单数行
                for (int j = 0; j < pagers.MyData.Rows.Count; j++)
                {
                    DataRow dr = pagers.MyData.Rows[j];
                    if (i % 2 != 0)
                    {
                        strContent.Append("<tr>");
                    }
                    else
                        strContent.Append("<tr class='alt'>");

                    strContent.Append("<td>" + dr["Id"] + "</td>");

                    ordermodel = orderbll.GetModel(Convert.ToInt32(dr["Id"].ToString()));
                    if (ordermodel != null)
                    {
                        teammodel = teambll.GetModel(ordermodel.Team_id);
                        if (teammodel != null)
                        {
                            strContent.Append("<td>" + teammodel.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + teammodel.Id + "' target='_blank'>" + teammodel.Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(ordermodel.Result) + "</font></a>)</td>");
                        }
                        else
                        {
                            detaillist = detailbll.Searchorderdetail(int.Parse(dr["Id"].ToString()));
                            strContent.Append("<td>&nbsp;");
                            int itemNumber = 0;
                            foreach (Maticsoft.Model.orderdetail orderdetailmodel in detaillist)
                            {
                                itemNumber = itemNumber + 1;
                                strContent.Append("(<a class='deal-title' href='../team.aspx?id=" + orderdetailmodel.Teamid + "' target='_blank'>" + itemNumber + ":" + (teambll.GetModel(orderdetailmodel.Teamid) != null ? teambll.GetModel(orderdetailmodel.Teamid).Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(orderdetailmodel.Result) + "</font><font style='color:red'>(" + orderdetailmodel.Num + "件)</font>" : "") + "</a>)<br>");
                            }
                            strContent.Append("</td>");
                        }
                        if (userbll.GetModelList("Id=" + ordermodel.User_id).Count > 0)
                        {
                            foreach (Maticsoft.Model.UserInfo user in userbll.GetModelList("Id=" + ordermodel.User_id))
                            {
                                strContent.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id + "' class='ajaxlink'>" + user.Email + "<br/>" + user.Username + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + user.Mobile + "' class='ajaxlink'>短信</a></td>");
                            }
                        }
                        else
                        {
                            strContent.Append("<td>&nbsp;</td>");
                        }
                        strContent.Append("<td>" + ordermodel.Quantity + "</td>");
                        strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Origin + "</td>");
                        switch (ordermodel.Service.ToLower())
                        {
                            case "yeepay":
                                strContent.Append("<td><span class='money'>&nbsp;</span>易宝</td>"); break;
                            case "alipay":
                                strContent.Append("<td><span class='money'>&nbsp;</span>支付宝</td>"); break;
                            case "tenpay":
                                strContent.Append("<td><span class='money'>&nbsp;</span>财富通</td>"); break;
                            case "chinabank":
                                strContent.Append("<td><span class='money'>&nbsp;</span>网银在线</td>"); break;
                            case "credit":
                                strContent.Append("<td><span class='money'>&nbsp;</span>余额付款</td>"); break;
                            case "cash":
                                strContent.Append("<td><span class='money'>&nbsp;</span>线下支付</td>"); break;
                            case "chinamobilepay":
                                strContent.Append("<td><span class='money'>&nbsp;</span>中国移动</td>"); break;
                            default:
                                strContent.Append("<td><span class='money'>&nbsp;</span>线下支付</td>"); break;
                        }
                        strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Credit + "</td>");
                        strContent.Append("<td><span class='money'>¥</span>" + ordermodel.Money + "</td>");
                        if (ordermodel.Express.ToUpper() == "N")
                        {
                            strContent.Append("<td>优惠券</td>");
                        }
                        else if (ordermodel.Express_id != 0)
                        {

                            if (ordermodel.Express_id != 0)
                            {
                                Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
                                Maticsoft.Model.Category expressCompany = categoryBll.GetModel(ordermodel.Express_id);
                                if (expressCompany != null)
                                {
                                    strContent.Append("<td>" + expressCompany.Name + "<br>");

                                    strContent.Append("</td>");
                                }
                                else
                                {
                                    strContent.Append("<td></td>");
                                }
                            }
                            else
                            {
                                strContent.Append("<td>快递</td>");
                            }
                        }
                        else
                        {
                            strContent.Append("<td></td>");
                        }
                        if (ordermodel.State == "pay")
                        {

                            strContent.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + dr["Id"] + "&pagenum=" + pagenum + "&y=" + Request["y"] + "' class='ajaxlink'>详情</a></td>");
                        }
                        else
                        {
                            strContent.Append("<td class='op' nowrap><a href='#'></a></td>");
                        }

                        strContent.Append("</tr>");
                        i = i + 1;
                    }

                }
            }
            AspNetPager1.RecordCount = pagers.TotalRecords;
            pages = pagenum;
            Literal1.Text = strTitle.ToString();
            Literal2.Text = strContent.ToString();
        }


        /// <summary>
        /// 获取该用户团购信息
        /// </summary>
        private void getDingdan()
        {
            bindOrderList();
        }
        #endregion
        #region 订单查询年月日，时，分，秒
        public string getTime()
        {
            StringBuilder strTitle = new StringBuilder();
            strTitle.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                strTitle.Append("<option value='" + (i) + "'>" + (i) + "</option>");
            }
            return strTitle.ToString();
        }
        #endregion

        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            pagenum = 0;
            getDingdan();
        }
    }
}
