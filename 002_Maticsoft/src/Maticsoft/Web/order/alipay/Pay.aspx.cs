/*
 * Turns a posted order into an Alipay payment request and sends the browser there. Account values
 * come from ASSystem, while the anti-phishing and secured-transaction switches come from
 * SystemConfig.GetSystem. The order number, subject, body and total come from the form. The total
 * is replaced by GetPayPrice when GetPayType returns true for that order. When ASSystem is null
 * nothing is built and the page renders as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Utils;
using Maticsoft.Web;

namespace Maticsoft.Web.order.alipay
{
    /// <summary>
    ///Pay 
    /// </summary>	
    public partial class pay : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //获取系统信息
            if (ASSystem != null)
            {

                //"合作者身份(partner ID)"
                string partner = ASSystem.alipaymid;
                //交易安全检验码
                string key = ASSystem.Alipaysec;
                //邮箱账号
                string seller_email = ASSystem.alipayacc;
                //字符编码格式 目前支持 gbk 或 utf-8
                string _input_charset = "utf-8";
                //通知url
                string notify_url = WWWprefix + "order/alipay/notify.aspx";
                //返回url
                string return_url = WWWprefix + "order/alipay/returnurl.aspx";

                //签名方式 不需修改
                string sign_type = "MD5";
                //与支付用SYstemConfig 对象
                SystemConfig info = new SystemConfig();
                //读取支付参数
                System.Collections.Specialized.NameValueCollection _system = info.GetSystem();
                //是否开启反钓鱼
                string anti_phishing_key = "0";
                // Only the exact value 1 turns anti-phishing on; a missing or any other value
                // leaves it off.
                if (_system["alipay_anti_phishing"] == "1")
                {
                    anti_phishing_key = "1";


                }

                //商户订单号

                string out_trade_no = Request.Form["out_trade_no"].ToString();
                //订单名称
                string subject = Request.Form["subject"].ToString();
                //订单描述
                string body = Request.Form["body"].ToString();
                //订单金额

                string total_fee = Request.Form["total_fee"];
                //支付类型
                if (Maticsoft.BLL.Order.GetPayType(out_trade_no)) total_fee = Maticsoft.BLL.Order.GetPayPrice(out_trade_no).ToString();

                // The bank-payment method and default bank are passed only to the direct-payment
                // service below.
                string paymethod = "bankPay";
                //默认网银
                string defaultbank = "CMB";

                //防钓鱼用时间戳 SDK 生成
                string anti_phishing_key_time = "";
                //发起IP
                string exter_invoke_ip = "";

                // With anti-phishing on, a timestamp fetched for the partner id and the client's
                // address are sent; otherwise both go as empty strings.
                if (anti_phishing_key == "1")
                {
                    anti_phishing_key_time = AlipayClass.AlipayFunction.Query_timestamp(partner);

                    exter_invoke_ip = Request.UserHostAddress;
                }

                //卖字商品展示地址
                string show_url = "";
                //物流方式
                string logistics_type = "";
                //物流费用
                string logistics_fee = "";
                //物流支付方式
                string logistics_payment = "";
                //卖家发货人姓名
                string receive_name = "";
                //卖家发货人地址
                string receive_address = "";


                //构造函数，生成请求URL


                string strpaypgurl = string.Empty;
                // Any value other than 1, including a missing setting, uses the direct-payment
                // service.
                if (_system["alipay_SecuredTransactions"] != "1")
                {
                    AlipayClass.AlipayService api = new AlipayClass.AlipayService(partner, seller_email, return_url, notify_url, show_url, out_trade_no, subject, body, total_fee, paymethod, defaultbank, anti_phishing_key_time, exter_invoke_ip, logistics_type, logistics_fee, logistics_payment, receive_name, receive_address, key, _input_charset, sign_type);

                    strpaypgurl = api.Create_url();//生成url
                }
                else
                {
                    // The secured-transaction service gets the same order and account values, plus
                    // fixed literals and empty strings for its remaining arguments; the bank
                    // options are not passed.
                    AlipayClass.AlipaySecuredTransactionsService api = new AlipayClass.AlipaySecuredTransactionsService(partner, seller_email, return_url, notify_url, show_url, out_trade_no, subject, body, total_fee, "0", "EXPRESS", "SELLER_PAY", "1",String.Empty , String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, key, _input_charset, sign_type);

                    strpaypgurl = api.Create_url();//生成url
                }
                // Response.Redirect ends the response, so the browser goes straight to the
                // generated URL.
                Response.Redirect(strpaypgurl);
            }
        }
    }
}
