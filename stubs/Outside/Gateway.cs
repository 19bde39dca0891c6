// Stand-in for the payment gateways (Alipay, YeePay, Tenpay, ChinaBank). The browser reaches them at
// the address stubs/Payment's setting gives (this program). Each gateway page shows what it received
// and answers that the order is unpaid: it never notifies the site. Alipay's server calls
// (notify_verify, query_timestamp, send_goods_confirm_by_platform) answer from what this program issued.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web;

namespace OutsideStandIn
{
    public static class Gateway
    {
        /// <summary>notify_id -> partner, for the Alipay requests this gateway received.</summary>
        private static readonly Dictionary<string, string> notifyIds = new Dictionary<string, string>();
        /// <summary>The Alipay trade numbers this gateway gave out.</summary>
        private static readonly HashSet<string> tradeNos = new HashSet<string>();
        private static readonly Random random = new Random();

        public static bool Handle(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath;
            string gateway = path.Split('/')[1];
            if (gateway != "alipay" && gateway != "yeepay" && gateway != "tenpay" && gateway != "chinabank") return false;
            NameValueCollection fields = HttpUtility.ParseQueryString(c.Request.Url.Query);
            if (c.Request.HttpMethod == "POST") fields.Add(HttpUtility.ParseQueryString(Program.Body(c)));
            lock (notifyIds)
            {
                switch (gateway == "alipay" ? fields["service"] : "pay")
                {
                    case "notify_verify":
                        string partner;
                        Program.Write(c, notifyIds.TryGetValue(fields["notify_id"] ?? "", out partner) && partner == fields["partner"] ? "true" : "false", "text/plain");
                        return true;
                    case "query_timestamp":
                        Program.Write(c, "<?xml version=\"1.0\" encoding=\"utf-8\"?><alipay><is_success>T</is_success><response><timestamp><encrypt_key>"
                            + DateTime.Now.Ticks.ToString("x") + "</encrypt_key></timestamp></response></alipay>", "text/xml");
                        return true;
                    case "send_goods_confirm_by_platform":
                        Program.Write(c, "<?xml version=\"1.0\" encoding=\"utf-8\"?><alipay><is_success>" + (tradeNos.Contains(fields["trade_no"] ?? "") ? "T" : "F")
                            + "</is_success></alipay>", "text/xml");
                        return true;
                }
                StringBuilder page = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + gateway + "</title></head><body><h1>" + gateway
                    + " 收到支付请求</h1><table id=\"received\">");
                foreach (string name in fields.AllKeys)
                {
                    page.Append("<tr><th>" + HttpUtility.HtmlEncode(name) + "</th><td id=\"f-" + HttpUtility.HtmlAttributeEncode(name) + "\">"
                        + HttpUtility.HtmlEncode(fields[name]) + "</td></tr>");
                }
                page.Append("</table>");
                if (gateway == "alipay")
                {
                    string notifyId = random.Next().ToString("x8") + random.Next().ToString("x8");
                    string tradeNo = DateTime.Now.ToString("yyyyMMdd") + random.Next(100000000, 999999999);
                    notifyIds[notifyId] = fields["partner"];
                    tradeNos.Add(tradeNo);
                    page.Append("<p>notify_id: <span id=\"notify_id\">" + notifyId + "</span> trade_no: <span id=\"trade_no\">" + tradeNo + "</span></p>");
                }
                page.Append("<p id=\"state\">unpaid: this stand-in takes no money and sends no notification.</p></body></html>");
                Program.Write(c, page.ToString());
                return true;
            }
        }
    }
}
