// The stand-in for the outside servers that the site calls (SMS service, express tracking, update
// server, payment gateways): one small HTTP program on loopback. The site reaches it as its http_proxy,
// so a request for an outside host arrives here with that host in its Host header; the browser reaches
// the gateway pages directly. Each service is one class whose Handle answers the requests it knows.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace OutsideStandIn
{
    public static class Program
    {
        /// <summary>The services, asked in turn; the first that answers true has written the reply.</summary>
        private static readonly Func<HttpListenerContext, bool>[] services =
        {
            Gateway.Handle,
            Express.Handle,
            Sms.Handle,
            Update.Handle,
        };

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                try
                {
                    bool answered = false;
                    foreach (Func<HttpListenerContext, bool> service in services)
                    {
                        if (answered = service(c)) break;
                    }
                    if (!answered)
                    {
                        c.Response.StatusCode = 404;
                        Write(c, "no stand-in for " + c.Request.Url);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    try { c.Response.StatusCode = 500; Write(c, e.Message); } catch (Exception) { }
                }
            }
        }

        /// <summary>The request's body as text.</summary>
        public static string Body(HttpListenerContext c)
        {
            using (StreamReader reader = new StreamReader(c.Request.InputStream, c.Request.ContentEncoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Answers with text (UTF-8) and closes the reply.</summary>
        public static void Write(HttpListenerContext c, string text, string contentType = "text/html; charset=utf-8")
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            c.Response.ContentType = contentType;
            c.Response.ContentLength64 = data.Length;
            c.Response.OutputStream.Write(data, 0, data.Length);
            c.Response.Close();
        }
    }
}
