// Stands in for the program's update server (http://update.example/freegrade.aspx?old=<version>), which
// SheZhi_Shengji.aspx asks whether a newer version exists. It knows of no release after version 1.0, so
// it answers with the newer of that and the version the request names, with no description and no
// downloads.
using System;
using System.Globalization;
using System.Net;
using System.Security;

namespace OutsideStandIn
{
    public static class Update
    {
        /// <summary>The newest release this stand-in knows of.</summary>
        private const decimal newest = 1.0M;

        public static bool Handle(HttpListenerContext c)
        {
            if (c.Request.Url.Host != "update.example" || c.Request.Url.AbsolutePath != "/freegrade.aspx") return false;
            decimal old;
            if (!decimal.TryParse(c.Request.QueryString["old"], NumberStyles.Number, CultureInfo.InvariantCulture, out old)) old = 0M;
            decimal version = Math.Max(old, newest);
            Program.Write(c, "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><version>" + SecurityElement.Escape(version.ToString(CultureInfo.InvariantCulture))
                + "</version><des></des><down></down></root>", "text/xml; charset=utf-8");
            return true;
        }
    }
}
