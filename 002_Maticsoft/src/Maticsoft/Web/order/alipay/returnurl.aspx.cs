using System;
using System.Collections;
using AlipayClass;

namespace Maticsoft.Web.order.alipay
{
    /// <summary>
    /// 支付宝返回 (Pay.aspx 的 return_url): 浏览器带着支付宝签名的参数回来, 验签后转到订单的成功页
    /// </summary>
    public class returnurl : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ArrayList sArray = new ArrayList();
            foreach (string name in Request.QueryString.AllKeys)
            {
                sArray.Add(name + "=" + Request.QueryString[name]);
            }
            AlipayNotify aliNotify = new AlipayNotify(sArray, Request.QueryString["notify_id"], ASSystem.alipaymid, ASSystem.Alipaysec, "utf-8", "MD5", "https");
            if (sArray.Count > 0 && Request.QueryString["sign"] == aliNotify.Mysign)
            {
                Response.Redirect(WWWprefix + "order/success.aspx?id=" + Server.UrlEncode(Request.QueryString["out_trade_no"]));
            }
            Response.Write("支付失败：签名验证失败");
        }
    }
}
