/*
 * Reads the parameters of a recharge from the request into public fields for the page markup,
 * after sending unauthenticated visitors to login. OnLoad copies fee, pd_FrpId, orderid and
 * paytype when they are present, then GetMoney builds the Pid text and Amt repeats the fee.
 */
using System;
using System.Web;
using Maticsoft.Model;
using Maticsoft.Web;
namespace Maticsoft.Web.order
{
    public class charge : FBasePage
    {
        public string service;
        public string money;
        public string pd_FrpId;
        public string Amt;
        public string Pid;
        public string orderid;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;
        public string paytype = "";
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name=="")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["fee"] != null)
            {
                money = Request["fee"].ToString();
            }

            if (Request["pd_FrpId"] != null)
            {
                pd_FrpId = Request["pd_FrpId"].ToString();
            }

            if (Request["orderid"] != null)
            {
                orderid = Request["orderid"].ToString();
            }

            if (Request["paytype"] != null)
            {
                paytype = Request["paytype"].ToString();
            }

            GetMoney();
            Amt = money;
        }


        public void GetMoney()
        {
            sysmodel = sysbll.GetModel(1);
            // Needs money set first. Example: abbreviation X and fee 100 give Pid X充值100; with no
            // fee, money is null and Pid ends at the recharge text.
            Pid = sysmodel.abbreviation + "充值" + money;

        }
    }
}
