/*
 * Handles the payment gateway's return request for an order. The raw query string is first
 * appended to a per-day log file. The signed fields are then checked against the secret held in
 * ASSystem. A request that verifies and reports code 1 marks the order paid through
 * Order.Updateorder. The reply then depends on r9_BType: a browser return is redirected to the
 * success page, while a server notice gets the bare text SUCCESS. Verification runs only when the
 * request is not a postback.
 */
namespace Maticsoft.Web.order.yeepay
{
    using com.yeepay.bank;
    using System;
    using System.IO;
    using System.Text;
    using System.Web.UI.HtmlControls;

    public class callback : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string merchantId = string.Empty;
            string sec = string.Empty;
            // Log files go under the site's yeepaylog folder, which is created by the first
            // request that finds it missing.
            string path = base.Server.MapPath("~/yeepaylog");
            object dirLock = new object();
            object fileLock = new object();
            lock (dirLock)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            // There is one log file per calendar day, named from the yyyyMMdd form of the server's
            // local date with a .config extension.
            string file = base.Server.MapPath("~/yeepaylog/" + DateTime.Now.ToString("yyyyMMdd") + ".config");
            StringBuilder builder = new StringBuilder();
            // Each query pair is written as &key=value in arrival order, so a query of a=1&b=2
            // appends the text &a=1&b=2.
            for (int i = 0; i < base.Request.QueryString.Count; i++)
            {
                builder.Append("&" + base.Request.QueryString.Keys[i] + "=" + base.Request.QueryString[i]);
            }
            lock (fileLock)
            {
                File.AppendAllText(file, builder.ToString());
            }
            // When ASSystem is null, sec stays empty and is still handed to the verifier.
            if (this.ASSystem != null)
            {
                merchantId = this.ASSystem.yeepaymid;
                sec = this.ASSystem.yeepaysec;
            }
            if (!base.IsPostBack)
            {
                BuyCallbackResult result = Buy.VerifyCallback(FormatQueryString.GetQueryString("p1_MerId"), FormatQueryString.GetQueryString("r0_Cmd"), FormatQueryString.GetQueryString("r1_Code"), FormatQueryString.GetQueryString("r2_TrxId"), FormatQueryString.GetQueryString("r3_Amt"), FormatQueryString.GetQueryString("r4_Cur"), FormatQueryString.GetQueryString("r5_Pid"), FormatQueryString.GetQueryString("r6_Order"), FormatQueryString.GetQueryString("r7_Uid"), FormatQueryString.GetQueryString("r8_MP"), FormatQueryString.GetQueryString("r9_BType"), FormatQueryString.GetQueryString("rp_PayDate"), FormatQueryString.GetQueryString("hmac"), sec);
                // An empty ErrMsg is taken as a valid signature; any message writes the
                // invalid-signature text instead.
                if (string.IsNullOrEmpty(result.ErrMsg))
                {
                    // Only code 1 counts as paid, and the order is updated before either reply, so
                    // both return types record the payment.
                    if (result.R1_Code == "1")
                    {
                        Maticsoft.BLL.Order.Updateorder(result.R6_Order, result.R3_Amt, "yeepay");
                        // An r9_BType other than 1 or 2 leaves the response with no body after the
                        // order update.
                        if (result.R9_BType == "1")
                        {
                            base.Response.Redirect("~/order/success.aspx?id=" + result.R6_Order);
                            base.Response.End();
                        }
                        else
                        {
                            if (result.R9_BType == "2")
                            {
                                base.Response.Clear();
                                base.Response.Write("SUCCESS");
                                base.Response.End();
                            }
                        }
                    }
                    else
                    {
                        base.Response.Write("支付失败!");
                    }
                }
                else
                {
                    base.Response.Write("交易签名无效!");
                }
            }
        }
    }
}
