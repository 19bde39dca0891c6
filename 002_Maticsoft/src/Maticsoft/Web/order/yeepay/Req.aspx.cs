/*
 * Forwards a posted order to the external payment gateway. It reads the order number, amount,
 * product fields, extension data and channel code from the form. The product name becomes empty
 * when missing and is shortened to 40 through Helper.SubString. It then adds fixed values: the CNY
 * currency, a callback under WWWprefix, "0" for no delivery information and "1" for the response
 * flag. It passes these, with the merchant id and key from ASSystem, to CreateBuyUrl and redirects
 * the browser to the URL it returns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Utils;
using Maticsoft.Web;

namespace Maticsoft.Web.order.yeepay
{
    public partial class Req : FBasePage
    {
        protected HtmlForm form1;

        string p2_Order;
        string p3_Amt;
        string p4_Cur;
        string p5_Pid;
        string p6_Pcat;
        string p7_Pdesc;
        string p8_Url;
        string p9_SAF;
        string pa_MP;
        string pd_FrpId;
        string pr_NeedResponse;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The response encoding is set to UTF-8 before any parameter is read.
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("utf-8");

            /* 以下参数可以根据具体情况赋值（如自动计算值、数据库数据、session值或者用户输入值等），
             * 不能为null值
             * 
             */

            //商户订单号
            p2_Order = Request.Form["p2_Order"];
            //支付金额
            p3_Amt = Request.Form["p3_Amt"];
            //交易币种
            p4_Cur = "CNY";
            //商品名称
            p5_Pid = Helper.SubString(Helper.GetString(Request.Form["p5_Pid"], string.Empty), 40);
            //商品种类
            p6_Pcat = Request.Form["p6_Pcat"];
            //商品描述
            p7_Pdesc = Request.Form["p7_Pdesc"];
            //商户接收支付成功数据的地址
            p8_Url = this.WWWprefix + "order/yeepay/callback.aspx";
            //需要填写送货信息 0：不需要  1:需要
            p9_SAF = "0";
            //商户扩展信息
            pa_MP = Request.Form["pa_MP"];
            //支付通道编码
            pd_FrpId = Request.Form["pd_FrpId"];
            //应答机制为必须设置
            pr_NeedResponse = "1";

            // The merchant id and key come from the site settings and are only passed on to
            // CreateBuyUrl.
            string p1_MerId = ASSystem.yeepaymid;
            string keyValue = ASSystem.yeepaysec;

            //调用 Buy 方法生成表单请求url
            string yeepayCommonReqURL_POST = "https://www.yeepay.com/app-merchant-proxy/node";

            string url = com.yeepay.bank.Buy.CreateBuyUrl(p2_Order, p3_Amt, p4_Cur, p5_Pid, p6_Pcat, p7_Pdesc, p8_Url, p9_SAF, pa_MP, pd_FrpId, pr_NeedResponse, p1_MerId, keyValue, yeepayCommonReqURL_POST);
            // Redirect ends the response, so this page sends no content of its own.
            Response.Redirect(url);
        }
    }
}
