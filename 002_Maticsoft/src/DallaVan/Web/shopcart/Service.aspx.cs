/*
 * Payment confirmation page for an order that already exists. OnLoad loads the site settings and
 * sends anonymous visitors to the login page. A GET with a numeric orderid puts that id into the
 * hiorderid hidden field and shows the order only if it belongs to the current user. A POST
 * carrying the confirm button runs ConfirmOrder, which reloads the order from hiorderid and
 * chooses how to pay. If the user's balance covers the order's Origin amount, it uses the balance.
 * Otherwise it uses a gateway taken from the posted fields. It then records the choice with
 * updatebyservice and redirects to pay.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Specialized;
using Maticsoft.Web;
using Utils;

namespace DallaVan.Web.shopcart
{
    public partial class Service : Maticsoft.Web.FBasePage
    {
        public string strpage;
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public bool falg = false;
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public string orderid = "A007";
        public string pagenum = "1";
        public string service = "";
        public Maticsoft.BLL.orderdetail orderdebll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.Model.orderdetail orderdemodel = new Maticsoft.Model.orderdetail();

        protected Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        public NameValueCollection _system = new NameValueCollection();

        public SystemConfig sysconfig = new SystemConfig();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        bool isRedirect = false;

        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
        public Maticsoft.BLL.Card carbll = new Maticsoft.BLL.Card();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        /// <summary>
        /// totalprice and fare stay 0 unless OnLoad finds an order owned by the current user.
        /// </summary>
        protected decimal totalprice = 0;
        protected decimal fare = 0;
        //是否启用快递选择
        protected bool payselectexpress = false;
 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            sysmodel = sysbll.GetModel(1);
            _system = sysconfig.GetSystem();
            // Only the exact string "1" turns on express selection; a missing key leaves it false.
            if (_system["payselectexpress"] == "1")
            {
                payselectexpress = true;
            }
            // Response.Redirect(url) ends the response, so nothing below runs for an
            // unauthenticated visitor.
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            // The posted button value must match this caption exactly, or the confirm path is
            // skipped.
            if (Request.Form["btnadd"] == "确认订单，付款")
            {
                if (!IsLogin && UserName == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }
                // ConfirmOrder does not read this field: it loads its own local copy of the order
                // and checks ownership itself.
                ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                ConfirmOrder();
            }
            // When ConfirmOrder shows an error instead of redirecting, execution reaches this
            // check too, so a posted orderid fills the page again.
            if (Request["orderid"] != null)
            {
                // A non-numeric orderid is ignored, and ordermodel keeps whatever value it already
                // had.
                if (Utility.IsNum(Request["orderid"].ToString()))
                {
                    hiorderid.Value = Request["orderid"].ToString();
                    ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                    // An order that belongs to another user is treated like a missing one:
                    // ordermodel becomes null.
                    if (ordermodel != null && ordermodel.User_id == AsUser.Id)
                    {
                        totalprice = ordermodel.Origin;
                        fare = ordermodel.Fare;
                    }
                    else
                    {
                        ordermodel = null;
                    }
                }
            }

        }
        /// <summary>
        /// 确认支付
        /// </summary>
        public void ConfirmOrder()
        {
            // The local ordermodel hides the page field of the same name, so the page's copy is
            // not changed here.
            Maticsoft.Model.UserInfo usermodel = userbll.GetModel(userbll.Getuserid(UserName));
            Maticsoft.Model.Order ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));

            if (ordermodel != null && ordermodel.User_id == usermodel.Id)
            {
                // A strict comparison: with a balance of 50 and Origin 80 the gateway path is
                // taken, but with a balance of 80 and Origin 80 the balance pays.
                if (usermodel.Money < ordermodel.Origin)
                {
                    // If both fields are posted, pd_FrpId wins. For example, pd_FrpId plus
                    // paytype=alipay still gives "yeepay".
                    if (Request["pd_FrpId"] != null)
                    {
                        service = "yeepay";
                    }
                    else if (Request["paytype"] != null)
                    {
                        service = Request["paytype"].ToString();
                    }
                    else { service = ""; }
                    if (service == "")
                    {
                        // There is no redirect here, so the page renders again with the error.
                        SetError("请您选择支付方式");
                    }
                    else
                    {
                        // The chosen service, the result of Getorder and the Origin amount are
                        // stored before redirecting. pd_FrpId is passed on to pay.aspx unchanged.
                        orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(ordermodel.User_id, ordermodel.Team_id, Convert.ToInt32(hiorderid.Value)), ordermodel.Origin);
                        Response.Redirect("pay.aspx?orderid=" + ordermodel.Id + "&pd_FrpId=" + Request["pd_FrpId"]);

                    }


                }
                else//余额支付
                {
                    service = "credit";
                    // The balance path records "credit" in the same way as the gateway path.
                    // pay.aspx receives the same query shape.
                    orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(ordermodel.User_id, ordermodel.Team_id, Convert.ToInt32(hiorderid.Value)), ordermodel.Origin);
                    Response.Redirect("pay.aspx?orderid=" + hiorderid.Value + "&pd_FrpId=" + Request["pd_FrpId"]);

                }


            }
            else
            {
                // A missing order and an order owned by someone else both give this same message.
                SetError("订单不存在");
            }

        }

        /// <summary>
        /// 获取团购名称
        /// </summary>
        /// <param name="id">团购id</param>
        /// <returns></returns>
        public string GetTeam(string id)
        {
            // Convert.ToInt32 throws on non-numeric text. The loaded team also overwrites the
            // teamodel field.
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
        ///  取订单
        /// </summary>
        public void GetOrder()
        {
            // Loads into the page field, unlike ConfirmOrder, which uses a local variable.
            ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));

        }


    }
}
