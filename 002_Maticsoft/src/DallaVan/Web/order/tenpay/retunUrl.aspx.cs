/*
 * Handles the browser's return from the tenpay gateway. It reads the signing secret from settings
 * record 1 and has PayResponseHandler check the request signature. On a success result it passes
 * the bill number, the amount in yuan and the method name "tenpay" to Order.Updateorder, appends
 * the return's query string to a daily log, and redirects to the order success page. A bad
 * signature or any other result only writes a short text message to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DallaVan.Web.order.tenpay
{
    public class retunUrl : Maticsoft.Web.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private Maticsoft.BLL.Pay payBll = new Maticsoft.BLL.Pay();
        private Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
        private Maticsoft.Model.Order order = new Maticsoft.Model.Order();


        private Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
        private Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();

        /// <summary>
        /// getResult replaces this instance with settings record 1 before reading the tenpay secret
        /// from it.
        /// </summary>
        private Maticsoft.BLL.System systemBll = new Maticsoft.BLL.System();
        private Maticsoft.Model.System system = new Maticsoft.Model.System();


        protected void Page_Load(object sender, EventArgs e)
        {
            getResult();
        }

        protected void getResult()
        {
            // The secret is trimmed before use, because stray whitespace in the stored value would
            // change the key handed to the signature check.
            system = systemBll.GetModel(1);
            string Key = "";
            if (system != null)
            {
                Key = system.tenpaysec.Trim();
            }
            // The handler reads the request parameters from Context; setKey runs before
            // isTenpaySign so that the check uses this secret.
            global::tenpay.PayResponseHandler resHandler = new global::tenpay.PayResponseHandler(Context);
            resHandler.setKey(Key);

            //判断签名
            if (resHandler.isTenpaySign())
            {
                //商户号
                string strM_bargainor_id = resHandler.getParameter("bargainor_id");
                //财付通交易号
                string strP_transaction_id = resHandler.getParameter("transaction_id");
                //金额,以分为单位
                string strP_total_fee = resHandler.getParameter("total_fee");

                // Only the exact string "0" counts as a successful payment; any other value, or a
                // missing one, goes to the failure branch.
                string strP_pay_result = resHandler.getParameter("pay_result");

                // 支付成功处理 
                if ("0".Equals(strP_pay_result))
                {
                    //注意 total_fee 的单位为分
                    string pay_id = resHandler.getParameter("sp_billno");//付款标识
                    // total_fee is in fen, so dividing by 100 gives yuan: "1990" becomes 19.9. A
                    // value that is not numeric makes Convert.ToDecimal throw.
                    string total_fee = resHandler.getParameter("total_fee");
                    // An empty total_fee skips both the order update and the log, but the redirect
                    // below still happens.
                    if (total_fee != "")
                    {
                        Maticsoft.BLL.Order.Updateorder(pay_id, (Convert.ToDecimal(total_fee) / 100).ToString(), "tenpay");
                        #region 记录支付完成日志
                        // The log folder is created on first use. Each local day gets one file,
                        // named with the yyyyMMdd pattern and a .config extension.
                        string logAttachPath = Server.MapPath("~/tenpaylog");
                        object logLock = new object();
                        object logLock2 = new object();
                        lock (logLock)
                        {
                            if (!System.IO.Directory.Exists(logAttachPath))
                                System.IO.Directory.CreateDirectory(logAttachPath);
                        }
                        String logInfo = Server.MapPath("~/tenpaylog/" + System.DateTime.Now.ToString("yyyyMMdd") + ".config");
                        System.Text.StringBuilder log = new System.Text.StringBuilder();
                        // Each query pair is written as &key=value with no line break, so all of a
                        // day's entries run together on one line.
                        for (int i = 0; i < Request.QueryString.Count; i++)
                        {
                            log.Append("&" + Request.QueryString.Keys[i] + "=" + Request.QueryString[i]);
                        }
                        lock (logLock2)
                        {
                            System.IO.File.AppendAllText(logInfo, log.ToString());
                        }

                        #endregion
                    }
                    // The success page receives sp_billno as its id parameter.
                    resHandler.doShow(WWWprefix + "order/success.aspx?id=" + pay_id);
                }
                else
                {
                    // The message means "payment failed"; it is written for any pay_result other
                    // than "0".
                    Response.Write("支付失败");
                }
            }
            else
            {
                // The message means "signature verification failed"; it is written when
                // isTenpaySign returns false.
                Response.Write("认证签名失败");
            }
        }
    }
}
