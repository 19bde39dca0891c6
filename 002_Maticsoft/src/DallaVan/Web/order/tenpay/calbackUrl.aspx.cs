/*
 * On load, turns a posted order into a redirect to the payment gateway. Merchant id and key come
 * from the settings record with id 1, and total_fee is converted to cents. PayRequestHandler then
 * builds the request URL with a return address under WWWprefix and the client IP from getRealIp.
 * If a required value is missing or empty, no redirect happens and the page renders normally.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Web;
using System.Text;
using Maticsoft.BLL;
using tenpay;

namespace DallaVan.Web.order.tenpay
{
    public class calbackUrl : Maticsoft.Web.BasePage
    {
        /// <summary>
        /// Read from the current context when the page object is constructed.
        /// </summary>
        private string user = HttpContext.Current.User.Identity.Name.ToString();

        Maticsoft.BLL.System systemBll = new Maticsoft.BLL.System();
        Maticsoft.Model.System system = new Maticsoft.Model.System();

        Order orderBll = new Order();
        Maticsoft.Model.Order order = new Maticsoft.Model.Order();

        UserInfo userBll = new UserInfo();
        Maticsoft.Model.UserInfo userInfo = new Maticsoft.Model.UserInfo();

        PayRequestHandler reqHandler;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Proceeds only when out_trade_no is present and non-empty.
            if (Request.Form["out_trade_no"] != null && Request.Form["out_trade_no"].ToString() != "")
            {

                system = systemBll.GetModel(1);
                // Also requires the settings record, a non-empty merchant id and key, and a
                // non-empty total_fee.
                if (system != null && Request.Form["total_fee"] != null && system.tenpaymid != "" && system.tenpaysec != "" && Request.Form["total_fee"].ToString() != "")
                {

                    // The amount is sent in cents, so "12.34" becomes "1234". Text that is not a
                    // number makes Convert.ToDecimal throw.
                    redirectToTenpay(system.tenpaymid, system.tenpaysec, Request.Form["out_trade_no"].ToString(),
                        Convert.ToInt32(Convert.ToDecimal(Request.Form["total_fee"].ToString()) * 100).ToString());

                }
            }
        }

        #region 设置多种支付url
        private void redirectToTenpay(string bargainor_id1, string key1, string payId, string money)
        {
            string bargainor_id = bargainor_id1;
            string key = key1;
            // transaction_id is the merchant id, then yyyyMMdd, then HHmmss, then four random
            // characters.
            String date = DateTime.Now.ToString("yyyyMMdd");
            String time = DateTime.Now.ToString("HHmmss") + TenpayUtil.BuildRandomStr(4);
            String bill_no = payId;
            String transaction_id = bargainor_id + date +time;
            String return_url = WWWprefix + "order/tenpay/callback.aspx";


            //创建payRequestHandler实例
            PayRequestHandler reqHandler = new PayRequestHandler(Context);//Context类包含了ASP.Net内建对象的访问指针（Request，Response，Session等）

            // The key is set and init runs before any parameter is added, and getRequestURL is
            // read only after all of them are set.
            reqHandler.setKey(key);
            reqHandler.init();

            reqHandler.setParameter("bargainor_id", bargainor_id); //商户号
            reqHandler.setParameter("sp_billno", bill_no);         //商户订单号
            reqHandler.setParameter("spbill_create_ip", getRealIp());      //客户端ip

            reqHandler.setParameter("transaction_id", transaction_id);		//交易号
            reqHandler.setParameter("return_url", return_url); //交易完成后跳转的URL

            // The request's subject (empty if missing) is passed through Helper.SubString with a
            // limit of 32.
            reqHandler.setParameter("desc", Helper.SubString(Helper.GetString(Request["subject"], string.Empty),32));			//商品名称
            reqHandler.setParameter("total_fee", money);			//商品金额,以分为单位

            reqHandler.setParameter("cs", "utf-8");

            //获取请求带参数的url
            string requestUrl = reqHandler.getRequestURL();

            // Response.Redirect ends the current response here.
            Response.Redirect(requestUrl);
        }

        #endregion

        public static string getRealIp()
        {
            string ip;
            // When HTTP_VIA is present the address comes from X-Forwarded-For, which may hold
            // several entries; otherwise it comes from REMOTE_ADDR.
            if (HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null)
            {
                ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
            }
            else
            {
                ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
            }
            return ip;
        }
    }
}
