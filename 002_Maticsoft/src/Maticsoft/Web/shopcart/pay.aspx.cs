/*
 * Prepares the payment page for one order and handles paying it from the account balance. OnLoad
 * requires login and an orderid, loads the order through GetMoney, and sends the user to login
 * unless the order's User_id matches the current user. pd_FrpId is copied through for the markup.
 * A post with the balance-payment caption calls Order.isjudge with the user's money and the
 * order's Origin. When that returns true, it calls Updateorder with method "credit"; the user is
 * then redirected to the success page either way.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.shopcart
{
    public class pay : FBasePage
    {
        /// <summary>
        /// GetMoney fills service, money, Amt and Pid, and OnLoad fills orderid and pd_FrpId, so
        /// the markup can embed them.
        /// </summary>
        public string service;
        public string money;
        public string orderid;
        public string Amt;//总金额
        public string Pid;//商品编号
        public string pcat;//商品类型 (虚拟or实体)
        public string Pdesc;//描述
        public string pd_FrpId; //易宝直接扣款时选择的银行类型

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        protected Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["orderid"] != null)
            {
                GetMoney(Request["orderid"].ToString());
                orderid = Request["orderid"].ToString();
                // GetMoney has already loaded the order, so its owner can be compared with the
                // signed-in user's id.
                if (ordermodel.User_id != userbll.Getuserid(UserName))
                {
                    Response.Redirect("/account/Login.aspx");
                }
            }
            else
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["pd_FrpId"] != null)
            {
                pd_FrpId = Request["pd_FrpId"].ToString();
            }
            if (Request.Form["pay"] == "使用账户余额支付")
            {
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }
                // The balance and the order total are handed to isjudge, and only a true result
                // updates the order, with "0" as the amount and "credit" as the method.
                if (Maticsoft.BLL.Order.isjudge(AsUser.Money, ordermodel.Origin))
                {
                    Maticsoft.BLL.Order.Updateorder(ordermodel.Pay_id, "0", "credit");

                }
                // The order is loaded again to get its Pay_id for the success page. This redirect
                // happens whether or not the update ran.
                Response.Redirect("../order/success.aspx?id=" + orderbll.GetModel(Convert.ToInt32(Request["orderid"].ToString())).Pay_id);
                Response.End();
            }
        }


        public void GetMoney(string orderid)
        {
          

            // A non-numeric orderid makes Convert.ToInt32 throw here.
            ordermodel = orderbll.GetModel(Convert.ToInt32(orderid));

            Maticsoft.Model.Team teammod = teambll.GetModel(ordermodel.Team_id);

            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
            Maticsoft.Model.UserInfo usermod = ubll.GetModel(ordermodel.User_id);
            service = ordermodel.Service;

            // When the balance is short, money and Amt are both the shortfall: Origin 100 and
            // Money 30 give 70. Otherwise Money - (Money - Origin) reduces to Origin: Money 150
            // and Origin 100 give 100.
            if (usermod.Money < ordermodel.Origin)
            {
                money = (ordermodel.Origin-usermod.Money).ToString();
                Amt = (ordermodel.Origin - usermod.Money).ToString();
            }
            else
            {
                money=(usermod.Money- ( usermod.Money-ordermodel.Origin)).ToString();
                Amt = (usermod.Money - (usermod.Money - ordermodel.Origin)).ToString();
            }

            // Pid joins the site abbreviation, a label meaning "goods – order number", and the
            // order's Id.
            Pid = ASSystem.abbreviation + "商品-订单编号" + ordermodel.Id;


        }
    }
}
