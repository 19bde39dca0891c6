// Stand-in for the Alipay SDK (AlipayClass): the members the pages call. Requests are signed for real
// (MD5 of the sorted k=v&... string with the key appended) and sent to the gateway stand-in at
// Payment.Gateway.Address("alipay") instead of Alipay's own gateway.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace AlipayClass
{
    public static class AlipayFunction
    {
        /// <summary>The gateway address that requests go to.</summary>
        public static string GatewayUrl
        {
            get { return Payment.Gateway.Address("alipay") + "gateway.do?"; }
        }

        /// <summary>MD5 of the text, lower-case hex.</summary>
        public static string GetMD5(string text, string charset)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.GetEncoding(charset).GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        /// <summary>The signature of the parameters: sign, sign_type and empty values left out, sorted by name.</summary>
        public static string BuildMysign(IDictionary<string, string> parameters, string key, string sign_type, string charset)
        {
            string text = string.Join("&", parameters.Where(p => p.Key != "sign" && p.Key != "sign_type" && !string.IsNullOrEmpty(p.Value))
                .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
            return GetMD5(text + key, charset);
        }

        /// <summary>The request URL: the gateway address with the signed parameters.</summary>
        public static string CreateUrl(IDictionary<string, string> parameters, string key, string sign_type, string charset)
        {
            StringBuilder url = new StringBuilder(GatewayUrl);
            foreach (KeyValuePair<string, string> p in parameters.Where(p => !string.IsNullOrEmpty(p.Value)).OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                url.Append(p.Key + "=" + Uri.EscapeDataString(p.Value) + "&");
            }
            url.Append("sign=" + BuildMysign(parameters, key, sign_type, charset) + "&sign_type=" + sign_type);
            return url.ToString();
        }

        /// <summary>Asks the gateway for the anti-phishing time stamp key.</summary>
        public static string Query_timestamp(string partner)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(new WebClient().DownloadString(GatewayUrl + "service=query_timestamp&partner=" + Uri.EscapeDataString(partner ?? "")));
            XmlNode node = doc.SelectSingleNode("/alipay/response/timestamp/encrypt_key");
            return node == null ? "" : node.InnerText;
        }
    }

    /// <summary>A direct payment request (create_direct_pay_by_user).</summary>
    public class AlipayService
    {
        private readonly string url;

        public AlipayService(string partner, string seller_email, string return_url, string notify_url, string show_url, string out_trade_no,
            string subject, string body, string total_fee, string paymethod, string defaultbank, string anti_phishing_key, string exter_invoke_ip,
            string logistics_type, string logistics_fee, string logistics_payment, string receive_name, string receive_address,
            string key, string input_charset, string sign_type)
        {
            Dictionary<string, string> p = new Dictionary<string, string>
            {
                { "service", "create_direct_pay_by_user" }, { "payment_type", "1" }, { "partner", partner }, { "seller_email", seller_email },
                { "return_url", return_url }, { "notify_url", notify_url }, { "show_url", show_url }, { "out_trade_no", out_trade_no },
                { "subject", subject }, { "body", body }, { "total_fee", total_fee }, { "paymethod", paymethod }, { "defaultbank", defaultbank },
                { "anti_phishing_key", anti_phishing_key }, { "exter_invoke_ip", exter_invoke_ip }, { "logistics_type", logistics_type },
                { "logistics_fee", logistics_fee }, { "logistics_payment", logistics_payment }, { "receive_name", receive_name },
                { "receive_address", receive_address }, { "_input_charset", input_charset }
            };
            url = AlipayFunction.CreateUrl(p, key, sign_type, input_charset);
        }

        public string Create_url()
        {
            return url;
        }
    }

    /// <summary>An escrow payment request (create_partner_trade_by_buyer).</summary>
    public class AlipaySecuredTransactionsService
    {
        private readonly string url;

        public AlipaySecuredTransactionsService(string partner, string seller_email, string return_url, string notify_url, string show_url,
            string out_trade_no, string subject, string body, string price, string logistics_fee, string logistics_type, string logistics_payment,
            string quantity, string logistics_fee_1, string logistics_type_1, string logistics_payment_1, string logistics_fee_2,
            string logistics_type_2, string logistics_payment_2, string receive_name, string receive_address, string receive_zip,
            string receive_phone, string receive_mobile, string buyer_email, string discount, string key, string input_charset, string sign_type)
        {
            Dictionary<string, string> p = new Dictionary<string, string>
            {
                { "service", "create_partner_trade_by_buyer" }, { "payment_type", "1" }, { "partner", partner }, { "seller_email", seller_email },
                { "return_url", return_url }, { "notify_url", notify_url }, { "show_url", show_url }, { "out_trade_no", out_trade_no },
                { "subject", subject }, { "body", body }, { "price", price }, { "logistics_fee", logistics_fee }, { "logistics_type", logistics_type },
                { "logistics_payment", logistics_payment }, { "quantity", quantity }, { "logistics_fee_1", logistics_fee_1 },
                { "logistics_type_1", logistics_type_1 }, { "logistics_payment_1", logistics_payment_1 }, { "logistics_fee_2", logistics_fee_2 },
                { "logistics_type_2", logistics_type_2 }, { "logistics_payment_2", logistics_payment_2 }, { "receive_name", receive_name },
                { "receive_address", receive_address }, { "receive_zip", receive_zip }, { "receive_phone", receive_phone },
                { "receive_mobile", receive_mobile }, { "buyer_email", buyer_email }, { "discount", discount }, { "_input_charset", input_charset }
            };
            url = AlipayFunction.CreateUrl(p, key, sign_type, input_charset);
        }

        public string Create_url()
        {
            return url;
        }
    }

    /// <summary>The seller's "goods sent" call for an escrow trade (send_goods_confirm_by_platform).</summary>
    public class AlipayService_Send
    {
        private readonly string url;

        public AlipayService_Send(string partner, string trade_no, string logistics_name, string invoice_no, string transport_type,
            string seller_ip, string key, string input_charset, string sign_type)
        {
            Dictionary<string, string> p = new Dictionary<string, string>
            {
                { "service", "send_goods_confirm_by_platform" }, { "partner", partner }, { "trade_no", trade_no }, { "logistics_name", logistics_name },
                { "invoice_no", invoice_no }, { "transport_type", transport_type }, { "seller_ip", seller_ip }, { "_input_charset", input_charset }
            };
            url = AlipayFunction.CreateUrl(p, key, sign_type, input_charset);
        }

        public string Create_url()
        {
            return url;
        }
    }

    /// <summary>
    /// A notification from the gateway: asks the gateway whether it sent notify_id (ResponseTxt) and
    /// computes the signature the notification's fields should carry (Mysign).
    /// </summary>
    public class AlipayNotify
    {
        public string ResponseTxt;
        public string Mysign;

        /// <param name="fields">the posted fields, each "name=value"</param>
        public AlipayNotify(ArrayList fields, string notify_id, string partner, string key, string input_charset, string sign_type, string transport)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string field in fields)
            {
                int eq = field.IndexOf('=');
                if (eq > 0) p[field.Substring(0, eq)] = field.Substring(eq + 1);
            }
            Mysign = AlipayFunction.BuildMysign(p, key, sign_type, input_charset);
            try
            {
                ResponseTxt = new WebClient().DownloadString(AlipayFunction.GatewayUrl + "service=notify_verify&partner="
                    + Uri.EscapeDataString(partner ?? "") + "&notify_id=" + Uri.EscapeDataString(notify_id ?? ""));
            }
            catch (WebException e)
            {
                ResponseTxt = e.Message;
            }
        }
    }
}
