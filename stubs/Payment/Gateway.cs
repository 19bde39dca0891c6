// Stand-in for the payment gateways' addresses: where the SDK stand-ins send the browser and make
// their calls. It is the gateway stand-in in stubs/Outside.
using System;
using System.Configuration;

namespace Payment
{
    public static class Gateway
    {
        /// <summary>
        /// The address of one gateway's stand-in pages, e.g. Address("alipay") = http://127.0.0.1:18080/alipay/.
        /// The setting PaymentGateway (appSettings) gives the stand-in's address; without it, the site's
        /// http_proxy, which is the same stand-in.
        /// </summary>
        public static string Address(string gateway)
        {
            string root = ConfigurationManager.AppSettings["PaymentGateway"];
            if (string.IsNullOrEmpty(root)) root = Environment.GetEnvironmentVariable("http_proxy");
            if (string.IsNullOrEmpty(root)) root = "http://127.0.0.1:18080/";
            return root.TrimEnd('/') + "/" + gateway + "/";
        }
    }
}
