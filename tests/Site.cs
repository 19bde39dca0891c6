using System;
using System.Collections.Generic;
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
        /// <summary>The browser that installed the site and signed up the first account.</summary>
        public readonly Browser Boss;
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
                // then the first account, which becomes the administrator
                Boss = Install("tuan");
                Boss.SignUp("boss", "secret1");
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
            b.Post("install.aspx", page, "host=127.0.0.1," + SqlPort + "&user=sa&pass=x&name=" + database);
            return b;
        }

        /// <summary>
        /// A new browser that has signed up a customer (e-mail username@x.test), and so is signed in.
        /// </summary>
        public Browser SignUp(string username, string password)
        {
            Browser b = new Browser(this);
            b.SignUp(username, password);
            return b;
        }

        /// <summary>
        /// A new administrator with every right (Manager='Y', no Auth), signed in.
        /// </summary>
        public Browser Administrator(string username, string password)
        {
            Browser b = SignUp(username, password);
            Sql("update [User] set Manager='Y', Auth=null where Username='" + username + "'");
            b.SignIn(username, password);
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

        /// <summary>
        /// The body of the last mail the sink received for this address (decoded), waiting a little for it.
        /// </summary>
        public string MailTo(string address)
        {
            for (int i = 0; i < 50; i++)
            {
                string[] messages = Mails.Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.None);
                for (int m = messages.Length - 1; m > 0; m--)
                {
                    string msg = messages[m];
                    if (!Regex.IsMatch(msg, "^To: .*" + Regex.Escape(address), RegexOptions.Multiline) || !msg.Contains("END MESSAGE")) continue;
                    string body = Regex.Match(msg, "\r?\n\r?\n(.*?)------------ END MESSAGE", RegexOptions.Singleline).Groups[1].Value;
                    return msg.Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", ""))) : body;
                }
                System.Threading.Thread.Sleep(100);
            }
            return null;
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
    /// One user's browser: keeps cookies, follows redirects, sends the page it is on as the Referer, posts
    /// forms with their view state.
    /// </summary>
    public class Browser
    {
        private readonly Site site;
        private readonly CookieContainer cookies = new CookieContainer();
        public string Location, Disposition;
        /// <summary>The page the browser is on (ajax calls leave it), sent as the Referer.</summary>
        public Uri Page;

        public Browser(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Signs up as a user does, with the e-mail username@x.test; returns the page it ends on.
        /// </summary>
        public string SignUp(string username, string password)
        {
            return Post("account/signup.aspx", Get("account/signup.aspx"), "email=" + username + "@x.test&username=" + username + "&password=" + password
                + "&passwordconfirm=" + password + "&mobile=13800000000&city=0&loginsubmit=" + Uri.EscapeDataString("注册"));
        }

        /// <summary>
        /// Signs in as a user does; returns the page it ends on.
        /// </summary>
        public string SignIn(string username, string password)
        {
            return Post("account/Login.aspx", Get("account/Login.aspx"), "username=" + username + "&password=" + password);
        }

        /// <summary>
        /// Drops a cookie, as a user who clears it in the browser does.
        /// </summary>
        public void Forget(string name)
        {
            foreach (Cookie c in cookies.GetCookies(new Uri(site.Url))) if (c.Name == name) c.Expired = true;
        }

        public string Get(string path)
        {
            return Text(Bytes(path));
        }

        public byte[] Bytes(string path)
        {
            return Send(path, null, null);
        }

        /// <summary>
        /// Posts fields together with the hidden ASP.NET fields of the page the form is on, unless the fields give them.
        /// </summary>
        public string Post(string path, string formPage, string fields)
        {
            StringBuilder body = new StringBuilder(fields);
            foreach (Match m in Hidden(formPage))
            {
                string name = m.Groups[1].Value;
                if (name.StartsWith("__") && !Regex.IsMatch(fields, "(^|&)" + name + "=")) body.Append("&" + name + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value)));
            }
            return Text(Send(path, Encoding.UTF8.GetBytes(body.ToString()), "application/x-www-form-urlencoded"));
        }

        /// <summary>
        /// Posts the fields as multipart/form-data with the hidden inputs they don't give of the page the form is on
        /// (key "__page"), and a file unless fileField is null.
        /// </summary>
        public string Multipart(string path, Dictionary<string, string> fields, string fileField, string fileName, byte[] file)
        {
            string boundary = Guid.NewGuid().ToString("N");
            Dictionary<string, string> all = new Dictionary<string, string>(fields);
            all.Remove("__page");
            foreach (Match m in Hidden(fields["__page"])) if (!all.ContainsKey(m.Groups[1].Value)) all[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            MemoryStream body = new MemoryStream();
            Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); };
            foreach (KeyValuePair<string, string> f in all) write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            if (fileField != null)
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(file, 0, file.Length);
                write("\r\n");
            }
            write("--" + boundary + "--\r\n");
            return Text(Send(path, body.ToArray(), "multipart/form-data; boundary=" + boundary));
        }

        private static MatchCollection Hidden(string page)
        {
            return Regex.Matches(page ?? "", "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"");
        }

        private static string Text(byte[] data)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8)) return reader.ReadToEnd();
        }

        private byte[] Send(string path, byte[] body, string contentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(site.Url), path));
            request.CookieContainer = cookies;
            request.Timeout = 120000;
            request.AllowAutoRedirect = true;
            if (Page != null) request.Referer = Page.AbsoluteUri;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (MemoryStream data = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(data);
                    Location = response.ResponseUri.AbsolutePath;
                    Disposition = response.Headers["content-disposition"] ?? "";
                    if (!path.StartsWith("ajax/")) Page = response.ResponseUri;
                    return data.ToArray();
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
