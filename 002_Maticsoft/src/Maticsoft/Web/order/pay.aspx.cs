/*
 * Prepares the payment page for one order and handles payment from the account balance. OnLoad
 * requires a signed-in user and an orderid, and calls GetMoney to load the order and compute the
 * amount due. A user whose id differs from the order's owner is sent to login. A post whose pay
 * value is the balance-payment button text calls Order.Updateorder when isjudge approves the
 * balance, then redirects to success.aspx with the order's Pay_id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AlipayClass;
using Utils;


namespace Maticsoft.Web.order
{
    public class pay : FBasePage
    {
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        public  Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.Team teambll=new Maticsoft.BLL.Team();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        protected Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
   
        public string service;
        public string money ;
        public string orderid;
        public string  Amt ;
        public string  Pid ;
        public string pcat;
        public string Pdesc;
        public string pd_FrpId;
        /// <summary>
        /// 页面起始
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["orderid"] != null)
            {

                // GetMoney must run first because it fills ordermodel, which the ownership check
                // reads.
                GetMoney(Request["orderid"].ToString());
                orderid = Request["orderid"].ToString();
                if (ordermodel.User_id != userbll.Getuserid(UserName))
                {
                    Response.Redirect("/account/Login.aspx");
                }
            }
            else
            { Response.Redirect("/account/Login.aspx"); }
            if (Request["pd_FrpId"] != null)
            {
                pd_FrpId = Request["pd_FrpId"].ToString();
            }
            if (Request.Form["pay"] == "使用账户余额支付")
            { 
                 if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
                {
                    Response.Redirect("/account/Login.aspx");
                } 
                // Updateorder runs only when isjudge approves; the redirect to success.aspx
                // happens either way.
                if (Maticsoft.BLL.Order.isjudge(AsUser.Money, this.ordermodel.Origin))
                {
                    Maticsoft.BLL.Order.Updateorder(this.ordermodel.Pay_id, "0","credit");
                }
                Response.Redirect("success.aspx?id=" + this.ordermodel.Pay_id);
                Response.End();
            }  

            
        }
        /// <summary>
        /// 获取金额
        /// </summary>
        /// <param name="orderid"></param>
        public void GetMoney(string orderid)
        {
            ordermodel = orderbll.GetModel( Convert.ToInt32(orderid));
            Maticsoft.Model.Team teammodel = teambll.GetModel(ordermodel.Team_id);
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            Maticsoft.Model.UserInfo usermodel =userbll.GetModel(ordermodel.User_id);
            service = ordermodel.Service;
            // When the balance is below the order's Origin, money and Amt hold the shortfall; for
            // example, Origin 100 with balance 30 gives "70". Otherwise the expression simplifies
            // to Origin; for example, balance 150 gives "100".
            if (usermodel.Money < ordermodel.Origin)
            {
                money = (ordermodel.Origin - usermodel.Money).ToString();
                Amt = (ordermodel.Origin - usermodel.Money).ToString();
            }
            else
            {
                money = (usermodel.Money - (usermodel.Money - ordermodel.Origin)).ToString();
                Amt = (usermodel.Money - (usermodel.Money - ordermodel.Origin)).ToString();
            }
            // Pid, pcat and Pdesc stay null when the order's team no longer exists.
            if (teammodel != null)
            {
                Pid = teammodel.Title;
                pcat = teammodel.Team_type;
                Pdesc = teammodel.Detail;
            }    
        }
    }
}
