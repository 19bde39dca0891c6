/*
 * Shows an order for confirmation and, when the confirm button is posted, saves the delivery
 * details, clears the cookie cart and sends the user on to payment. OnLoad handles the posted
 * confirmation first. It then requires a numeric orderid query value for an order owned by the
 * signed-in user whose team can still be bought, and fills ordermodel, the remark box and the card
 * block. The hiorderid hidden field carries the order id between the display and the posted
 * confirmation. ConfirmOrder pays from the account balance when that covers the order total;
 * otherwise it records the chosen payment service and redirects to pay.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.Specialized;
using Maticsoft.Model;
using Maticsoft.Web;
namespace Maticsoft.Web.shopcart
{
    public class confirmation : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.WebControls.HiddenField hiorderid;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtremark;
        protected Maticsoft.Web.UserControls.blockcard blockcard1;
        protected UserControls_CFooterControl CFooterControl1;

        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.BLL.Order orderbll = new BLL.Order();
        public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new BLL.Team();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public bool falg = false;
        public bool result = false;
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        public string orderid = "A007";
        public string pagenum = "1";

        public string service = "";

        public string strpage;

        protected decimal fare = 0;
        protected decimal totalprice = 0;
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();

        public System.Collections.Specialized.NameValueCollection _system = new System.Collections.Specialized.NameValueCollection();
        public SystemConfig sysconfig = new SystemConfig();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysconfig.GetSystem();
            // Response.Redirect with only a URL ends the request, so nothing below runs for
            // anonymous visitors.
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request.Form["btnadd"] == "确认订单，付款")
            {
                ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                teamodel = ordermodel == null ? null : teambll.GetModel(ordermodel.Team_id);
                // result is true only when the team exists and its state is neither begin nor
                // successbuy. In that case the order is refused as expired; otherwise the address
                // is saved and payment starts.
                result = teamodel != null && GetState(teamodel) != TeamState.begin && GetState(teamodel) != TeamState.successbuy;
                if (result == false)
                {
                    if (!IsLogin && UserName == "")
                    {
                        Response.Redirect("/account/Login.aspx");
                    }
                    AddReceive();
                    // The cart is cleared before ConfirmOrder, which normally ends the request
                    // with a redirect.
                    Utils.CookieCar.ClearCar();

                    ConfirmOrder();


                }
                else
                {
                    SetError("订单已过期,请修改订单");
                }
            }
            // This part is also reached after a refused confirmation, so the page is redrawn with
            // the error; a missing orderid sends the user to login.
            if (Request["orderid"] != null)
            {
                if (Utils.Utility.IsNum(Request["orderid"].ToString()))
                {
                    hiorderid.Value = Request["orderid"].ToString();
                    ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                    // An order that belongs to another user is treated as not found.
                    if (ordermodel != null && ordermodel.User_id != AsUser.Id) ordermodel = null;
                    if (ordermodel != null)
                    {
                        txtremark.Value = ordermodel.Remark;

                        Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                        Maticsoft.Model.Team teammodel = teambll.GetModel(ordermodel.Team_id);
                        if (teammodel != null)
                        {
                            TeamState state = GetState(teammodel);
                            // Only begin and successbuy teams can still be paid; any other state
                            // redirects to the home page with an error.
                            if (state != TeamState.begin
                                && state != TeamState.successbuy
                                )
                            {
                                SetError("该项目已过期或已卖光，不能支付！");
                                Response.Redirect("/index.aspx");
                                Response.End();
                                return;
                            }

                        }
                        GetOrder();

                
                                      
                    }
                    else
                    {
                        SetError("订单不存在");
                        return;
                    }
                }
                else
                {
                    SetError("您输入的参数非法");
                    return;
                }
            }
            else
            {
                Response.Redirect("/account/Login.aspx");
            }

            GetSystem();

        }

        /// <summary>
        /// 更新订单收货地址
        /// </summary>
        public void AddReceive()
        {
            // Takes the id from the orderid request value, not from hiorderid, and returns without
            // saving unless the order belongs to the signed-in user.
            ordermodel = orderbll.GetModel(Convert.ToInt32(Request["orderid"]));
            if (ordermodel == null || ordermodel.User_id != AsUser.Id) return;
            ordermodel.Realname = Request["realname"];
            ordermodel.Mobile = Request["mobile"];
            ordermodel.Address = Request["address"];
            ordermodel.Zipcode = Request["zipcode"];

            string remark = txtremark.Value;
            // Backslashes are doubled only when one appears after the first character, since
            // IndexOf returns 0 for a leading one.
            if (remark.IndexOf("\\") > 0)
            {
                remark = remark.Replace("\\", "\\\\");
            }
            ordermodel.Remark = remark;
            orderbll.Update(ordermodel);

        }

        public void GetSystem()
        {

            // Loads the system record with id 1 for the markup; this runs only when OnLoad has not
            // returned or redirected earlier.
            sysmodel = sysbll.GetModel(1);

        }



        /// <summary>
        /// 确认订单
        /// </summary>
        public void ConfirmOrder()
        {
            Maticsoft.Model.UserInfo usermodel = userbll.GetModel(userbll.Getuserid(UserName));

            Maticsoft.Model.Order userOrder = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
            if (userOrder != null && userOrder.User_id == usermodel.Id)
            {
                // Example: a balance of 100 against an Origin of 80 pays by credit, while a
                // balance of 50 makes the user choose a gateway.
                if (usermodel.Money < userOrder.Origin)
                {
                    // service starts empty on each request, so the choice comes from the form: a
                    // pd_FrpId value means yeepay, then paytype is tried, and otherwise nothing is
                    // chosen.
                    if (service == "" || service == null)
                    {
                        if (Request["pd_FrpId"] != null)
                        {
                            service = "yeepay";
                        }
                        else if (Request["paytype"] != null)
                        {
                            service = Request["paytype"].ToString();
                        }
                        else
                        {
                            service = "";
                        }


                    }
                    // With no choice the user is sent back to this page; otherwise the service is
                    // stored on the order and pay.aspx receives the order id and the gateway code.
                    if (service == "")
                    {
                        SetError("请您选择支付方式");
                        Response.Redirect("confirmation.aspx?orderid=" + userOrder.Id);
                    }
                    else
                    {
                        orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(userOrder.User_id, userOrder.Team_id, Convert.ToInt32(hiorderid.Value)), userOrder.Origin);
                        Response.Redirect("pay.aspx?orderid=" + userOrder.Id + "&pd_FrpId=" + Request["pd_FrpId"]);

                    }
                }
                else
                {
                    service = "credit";
                    orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(userOrder.User_id, userOrder.Team_id, Convert.ToInt32(hiorderid.Value)), userOrder.Origin);
                    Response.Redirect("pay.aspx?orderid=" + hiorderid.Value + "&pd_FrpId=" + Request["pd_FrpId"]);
                }
            }
            else
            {
                SetError("订单不存在");
            }

        }



   
        /// <summary>
        /// 获取项目名称
        /// </summary>
        /// <param name="id"></param>
        public string GetTeam(string id)
        {

            // This also replaces the teamodel field, so later reads of it see this team.
            teamodel = teambll.GetModel(Convert.ToInt32(id));

            if (teamodel != null)
            {
                return teamodel.Title;
            }
            else
            {
                return "";
            }

        }

      

        /// <summary>
        /// 订单
        /// </summary>
        public void GetOrder()
        {
            ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
           
            // The card block is drawn for the same order id held in hiorderid.
            blockcard1.UpdateView(Convert.ToInt32(hiorderid.Value));

        }



    }
}
