using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// Starts the stand-ins and the site the way start.sh does, on a copy of the web root with a fresh
    /// data folder, and installs it through /install.aspx once.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly int SqlPort = FreePort();
        public static readonly int OutsidePort = FreePort();
        public readonly string Url;
        public readonly string Root;
        private readonly Process process;
        private readonly Process smtp;
        private readonly StringBuilder mails = new StringBuilder();

        public Site()
        {
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            Root = Path.Combine(Path.GetTempPath(), "tuan-test-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(repo, "002_Maticsoft/web"), Path.Combine(Root, "web"));
            // the data-layer tests use their own database on the same stand-in, named where DbHelperSQL looks
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "database.config"), "<appSettings><add key=\"ConnectionString\" value=\"server=127.0.0.1,"
                + SqlPort + ";database=dltest;uid=sa;pwd=x\" /></appSettings>");
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            ProcessStartInfo start = new ProcessStartInfo("setsid", "bash " + Path.Combine(repo, "start.sh"));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["SQL_PORT"] = SqlPort.ToString();
            start.EnvironmentVariables["OUTSIDE_PORT"] = OutsidePort.ToString();
            start.EnvironmentVariables["DATA"] = Path.Combine(Root, "data");
            start.EnvironmentVariables["WEB"] = Path.Combine(Root, "web");
            process = Process.Start(start);
            try
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("The site")) { }
                if (line == null) throw new Exception("the site did not start");
                Install("tuan");
                // the mail goes to a local SMTP sink, as design.md sets it up for runs
                int smtpPort = FreePort();
                ProcessStartInfo sink = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + smtpPort);
                sink.UseShellExecute = false;
                sink.RedirectStandardOutput = true;
                smtp = Process.Start(sink);
                smtp.OutputDataReceived += (o, e) => { lock (mails) mails.AppendLine(e.Data); };
                smtp.BeginOutputReadLine();
                Sql("update [system] set mailhost='127.0.0.1', mailport='" + smtpPort + "', mailfrom='shop@x.test'");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs the installer as a user does.
        /// </summary>
        public Browser Install(string database)
        {
            Browser b = new Browser(this);
            string page = null;
            for (int i = 0; i < 120 && page == null; i++)
            {
                // the first requests after Apache starts may fail or answer 500 while mod-mono-server starts
                try { page = b.Get("install.aspx"); }
                catch (Exception) { System.Threading.Thread.Sleep(1000); }
            }
            try { b.Post("install.aspx", page, "host=127.0.0.1," + SqlPort + "&user=sa&pass=x&name=" + database); }
            catch (Exception)
            {
                // the installer touches bin/, and the site may answer 500 while it starts again
                if (!File.Exists(Path.Combine(Root, "web/db/install.ok"))) throw;
                for (int i = 0; i < 60; i++)
                {
                    try { b.Get("index.aspx"); break; }
                    catch (Exception) { System.Threading.Thread.Sleep(1000); }
                }
            }
            return b;
        }

        /// <summary>
        /// Runs a statement on the site's own database, for data that no page of the site creates yet.
        /// </summary>
        public object Sql(string sql)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection("server=127.0.0.1," + SqlPort + ";database=tuan;uid=sa;pwd=x"))
            {
                conn.Open();
                return new System.Data.SqlClient.SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// Everything the SMTP sink has received so far, as it printed it.
        /// </summary>
        public string Mails
        {
            get { lock (mails) return mails.ToString(); }
        }

        public void Dispose()
        {
            if (smtp != null && !smtp.HasExited) smtp.Kill();
            Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
            process.WaitForExit(10000);
            // mod-mono-server leaves Apache's process group; its command line names the data folder
            Process.Start("pkill", "-f " + Root).WaitForExit();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>
    /// One user's browser: keeps cookies, follows redirects, posts forms with their view state.
    /// </summary>
    public class Browser
    {
        private readonly Site site;
        private readonly CookieContainer cookies = new CookieContainer();
        public string Location;

        public Browser(Site site)
        {
            this.site = site;
        }

        public string Get(string path)
        {
            return Send(path, null);
        }

        /// <summary>
        /// Posts fields together with the hidden ASP.NET fields of the page the form is on.
        /// </summary>
        public string Post(string path, string formPage, string fields)
        {
            StringBuilder body = new StringBuilder(fields);
            foreach (Match m in Regex.Matches(formPage ?? "", "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                body.Append("&" + m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value)));
            }
            return Send(path, body.ToString());
        }

        private string Send(string path, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(site.Url), path));
            request.CookieContainer = cookies;
            request.Timeout = 120000;
            request.AllowAutoRedirect = true;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(body);
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    Location = response.ResponseUri.AbsolutePath;
                    return reader.ReadToEnd();
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                using (StreamReader reader = new StreamReader(e.Response.GetResponseStream(), Encoding.UTF8))
                {
                    throw new Exception(((HttpWebResponse)e.Response).StatusCode + ": " + reader.ReadToEnd());
                }
            }
        }
    }
}
