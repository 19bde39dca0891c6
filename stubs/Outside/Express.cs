// Stand-in for the express tracking API (api.kuaidi100.com/apione), which the site calls through its
// http_proxy. It answers from the tracking entries a run or test gave it with
// POST /express/track?com=<company code>&nu=<number> (the body is the tracking text), newest first.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;

namespace OutsideStandIn
{
    public static class Express
    {
        /// <summary>"com nu" -> the entries given, each time and text.</summary>
        private static readonly Dictionary<string, List<string[]>> entries = new Dictionary<string, List<string[]>>();

        public static bool Handle(HttpListenerContext c)
        {
            Uri url = c.Request.Url;
            string key = c.Request.QueryString["com"] + " " + c.Request.QueryString["nu"];
            if (url.AbsolutePath == "/express/track" && c.Request.HttpMethod == "POST")
            {
                string text = Program.Body(c);
                lock (entries)
                {
                    if (!entries.ContainsKey(key)) entries[key] = new List<string[]>();
                    entries[key].Insert(0, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), text });
                }
                Program.Write(c, "ok", "text/plain");
                return true;
            }
            if (url.Host != "api.kuaidi100.com" || url.AbsolutePath != "/apione") return false;
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><xml>");
            lock (entries)
            {
                List<string[]> list;
                if (entries.TryGetValue(key, out list))
                {
                    xml.Append("<status>1</status><message>ok</message>");
                    foreach (string[] e in list)
                    {
                        xml.Append("<data><time>" + e[0] + "</time><context>" + SecurityElement.Escape(e[1]) + "</context></data>");
                    }
                }
                else
                {
                    xml.Append("<status>0</status><message>no tracking entries for this number</message>");
                }
            }
            Program.Write(c, xml.Append("</xml>").ToString(), "text/xml; charset=utf-8");
            return true;
        }
    }
}
