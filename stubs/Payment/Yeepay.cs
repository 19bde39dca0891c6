// Stand-in for the YeePay SDK (namespace com.yeepay.bank): the members the pages call. Requests and
// callbacks carry an HMAC-MD5 (key = merchant key) of their values joined in order, computed for real;
// the request goes to the gateway stand-in at Payment.Gateway.Address("yeepay").
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace com.yeepay.bank
{
    public static class Buy
    {
        /// <summary>HMAC-MD5 of the values joined, lower-case hex.</summary>
        public static string Hmac(string key, params string[] values)
        {
            using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(key ?? "")))
            {
                return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(values.Select(v => v ?? "")))).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// The signed payment request URL. reqURL names YeePay's own node; the request goes to the same
        /// node on the gateway stand-in.
        /// </summary>
        public static string CreateBuyUrl(string p2_Order, string p3_Amt, string p4_Cur, string p5_Pid, string p6_Pcat, string p7_Pdesc,
            string p8_Url, string p9_SAF, string pa_MP, string pd_FrpId, string pr_NeedResponse, string p1_MerId, string keyValue, string reqURL)
        {
            string[] names = { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_Cur", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "p9_SAF", "pa_MP", "pd_FrpId", "pr_NeedResponse" };
            string[] values = { "Buy", p1_MerId, p2_Order, p3_Amt, p4_Cur, p5_Pid, p6_Pcat, p7_Pdesc, p8_Url, p9_SAF, pa_MP, pd_FrpId, pr_NeedResponse };
            StringBuilder url = new StringBuilder(Payment.Gateway.Address("yeepay") + new Uri(reqURL).AbsolutePath.Split('/').Last() + "?");
            for (int i = 0; i < names.Length; i++) url.Append(names[i] + "=" + HttpUtility.UrlEncode(values[i] ?? "") + "&");
            return url.Append("hmac=" + Hmac(keyValue, values)).ToString();
        }

        /// <summary>Checks the callback's hmac with the merchant key; ErrMsg is empty when it holds.</summary>
        public static BuyCallbackResult VerifyCallback(string p1_MerId, string r0_Cmd, string r1_Code, string r2_TrxId, string r3_Amt, string r4_Cur,
            string r5_Pid, string r6_Order, string r7_Uid, string r8_MP, string r9_BType, string rp_PayDate, string hmac, string keyValue)
        {
            string mine = Hmac(keyValue, p1_MerId, r0_Cmd, r1_Code, r2_TrxId, r3_Amt, r4_Cur, r5_Pid, r6_Order, r7_Uid, r8_MP, r9_BType);
            return new BuyCallbackResult(r0_Cmd, r1_Code, r2_TrxId, r3_Amt, r4_Cur, r5_Pid, r6_Order, r7_Uid, r8_MP, r9_BType, rp_PayDate,
                string.Equals(mine, hmac, StringComparison.OrdinalIgnoreCase) ? "" : "交易签名无效");
        }
    }

    public class BuyCallbackResult
    {
        public readonly string R0_Cmd, R1_Code, R2_TrxId, R3_Amt, R4_Cur, R5_Pid, R6_Order, R7_Uid, R8_MP, R9_BType, Rp_PayDate, ErrMsg;

        public BuyCallbackResult(string r0_Cmd, string r1_Code, string r2_TrxId, string r3_Amt, string r4_Cur, string r5_Pid, string r6_Order,
            string r7_Uid, string r8_MP, string r9_BType, string rp_PayDate, string errMsg)
        {
            R0_Cmd = r0_Cmd; R1_Code = r1_Code; R2_TrxId = r2_TrxId; R3_Amt = r3_Amt; R4_Cur = r4_Cur; R5_Pid = r5_Pid; R6_Order = r6_Order;
            R7_Uid = r7_Uid; R8_MP = r8_MP; R9_BType = r9_BType; Rp_PayDate = rp_PayDate; ErrMsg = errMsg;
        }
    }

    public static class FormatQueryString
    {
        /// <summary>A query-string value of the current request, empty when absent.</summary>
        public static string GetQueryString(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? "";
        }
    }
}
