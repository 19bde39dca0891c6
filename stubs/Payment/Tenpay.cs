// Stand-in for the Tenpay SDK (namespace tenpay): the members the pages call. The request and the
// gateway's answer are signed for real (MD5 of the fixed k=v&... string with &key= appended) and the
// request goes to the gateway stand-in at Payment.Gateway.Address("tenpay").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace tenpay
{
    public static class TenpayUtil
    {
        private static readonly Random random = new Random();

        /// <summary>A string of length random digits.</summary>
        public static string BuildRandomStr(int length)
        {
            StringBuilder s = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < length; i++) s.Append(random.Next(10));
            }
            return s.ToString();
        }

        /// <summary>The MD5 signature of the named parameters, in that order, with the key.</summary>
        public static string Sign(IDictionary<string, string> parameters, string[] names, string key)
        {
            string text = string.Join("&", names.Select(n => n + "=" + (parameters.ContainsKey(n) ? parameters[n] : ""))) + "&key=" + key;
            return AlipayClass.AlipayFunction.GetMD5(text, "utf-8");
        }
    }

    /// <summary>Builds the payment request URL.</summary>
    public class PayRequestHandler
    {
        /// <summary>The parameters the request signature covers, in order.</summary>
        public static readonly string[] SignedNames = { "cmdno", "date", "bargainor_id", "transaction_id", "sp_billno", "total_fee", "fee_type", "return_url", "attach", "spbill_create_ip" };
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string key = "";

        public PayRequestHandler(HttpContext context)
        {
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        /// <summary>The fixed parameters of a payment request.</summary>
        public void init()
        {
            parameters["cmdno"] = "1";
            parameters["date"] = DateTime.Now.ToString("yyyyMMdd");
            parameters["bank_type"] = "0";
            parameters["fee_type"] = "1";
        }

        public void setParameter(string name, string value)
        {
            parameters[name] = value ?? "";
        }

        public string getParameter(string name)
        {
            return parameters.ContainsKey(name) ? parameters[name] : "";
        }

        public string getRequestURL()
        {
            parameters["sign"] = TenpayUtil.Sign(parameters, SignedNames, key);
            return Payment.Gateway.Address("tenpay") + "pay_gate.cgi?"
                + string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
        }
    }

    /// <summary>Reads and verifies the gateway's answer (query string and form).</summary>
    public class PayResponseHandler
    {
        /// <summary>The parameters the answer's signature covers, in order.</summary>
        public static readonly string[] SignedNames = { "cmdno", "pay_result", "date", "transaction_id", "sp_billno", "total_fee", "fee_type", "attach" };
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private readonly HttpContext context;
        private string key = "";

        public PayResponseHandler(HttpContext context)
        {
            this.context = context;
            foreach (string name in context.Request.QueryString.AllKeys.Concat(context.Request.Form.AllKeys))
            {
                if (name != null) parameters[name] = context.Request[name];
            }
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        public string getParameter(string name)
        {
            return parameters.ContainsKey(name) ? parameters[name] : "";
        }

        public bool isTenpaySign()
        {
            return string.Equals(getParameter("sign"), TenpayUtil.Sign(parameters, SignedNames, key), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Sends the browser on to the page at url.</summary>
        public void doShow(string url)
        {
            context.Response.Write("<html><head><meta http-equiv=\"refresh\" content=\"0;url=" + HttpUtility.HtmlAttributeEncode(url)
                + "\"></head><body><a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(url) + "</a></body></html>");
            context.Response.End();
        }
    }
}
