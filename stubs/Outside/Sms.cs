// Stands in for the SMS web service (SOAP 1.1, namespace http://sms.dallavan.example/) that the site's
// proxy DallaVan.Web.DallaVanSMS.parametersOperate and Utils.WebSiteHelper.SendSms call: accounts with
// their credit, sending (one message per receiving mobile, one credit each) and the send log.
// An account opens on its first call, with the password of that call and StartCredit messages.
// GET /sms/sent lists every message sent, one line each: mobile<TAB>content, oldest first.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace OutsideStandIn
{
    public static class Sms
    {
        public const string Host = "sms.dallavan.example";
        private const string Ns = "http://sms.dallavan.example/";
        private const int StartCredit = 1000;

        private class Account
        {
            public string Password;
            public int Credit;
        }

        private class Message
        {
            public int Id;
            public string User;
            public string Mobile;
            public string Content;
            public DateTime Time;
        }

        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private static readonly List<Message> sent = new List<Message>();

        public static bool Handle(HttpListenerContext c)
        {
            if (c.Request.Url.AbsolutePath == "/sms/sent" && c.Request.Url.Host != Host)
            {
                StringBuilder lines = new StringBuilder();
                foreach (Message m in sent) lines.Append(m.Mobile + "\t" + m.Content + "\n");
                Program.Write(c, lines.ToString(), "text/plain; charset=utf-8");
                return true;
            }
            if (c.Request.Url.Host != Host || c.Request.HttpMethod != "POST") return false;

            XmlDocument request = new XmlDocument();
            request.LoadXml(Program.Body(c));
            XmlElement call = null;
            foreach (XmlNode n in request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].ChildNodes)
            {
                if (n is XmlElement) { call = (XmlElement)n; break; }
            }
            Func<string, string> arg = name =>
            {
                XmlNodeList l = call.GetElementsByTagName(name, Ns);
                return l.Count > 0 ? l[0].InnerText : string.Empty;
            };
            string user = arg("username");
            Account account = Open(user, call.LocalName == "SendlogSelect" ? arg("pwd") : arg("password"));

            StringWriter result = new StringWriter();
            using (XmlWriter x = XmlWriter.Create(result, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                x.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                x.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                x.WriteStartElement(call.LocalName + "Response", Ns);
                x.WriteStartElement(call.LocalName + "Result", Ns);
                switch (call.LocalName)
                {
                    case "ASSMSUser":
                        x.WriteString(account == null ? "0" : "2");
                        break;
                    case "SelectCredit":
                        x.WriteString(account == null ? "用户名或密码错误" : account.Credit.ToString());
                        break;
                    case "GetHtml":
                        x.WriteString(account == null
                            ? "<p>短信服务: 请填写短信账号和密码。</p>"
                            : "<p>短信账号 " + WebUtility.HtmlEncode(user) + ": 已发送 " + sent.FindAll(m => m.User == user).Count + " 条, 剩余 " + account.Credit + " 条。</p>");
                        break;
                    case "SendSMS":
                        x.WriteString(Send(account, user, arg("receivephone"), arg("context")) ? "true" : "false");
                        break;
                    case "SendlogSelect":
                        DataSet log = Log(account, user, int.Parse(arg("iPageSize")), int.Parse(arg("iPageIndex")));
                        log.WriteXmlSchema(x);
                        log.WriteXml(x, XmlWriteMode.DiffGram);
                        break;
                    default:
                        c.Response.StatusCode = 500;
                        break;
                }
                x.WriteEndDocument();
            }
            Program.Write(c, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + result, "text/xml; charset=utf-8");
            return true;
        }

        /// <summary>The account for these credentials (opened on first use), or null.</summary>
        private static Account Open(string user, string password)
        {
            if (user == string.Empty || password == string.Empty) return null;
            Account a;
            if (!accounts.TryGetValue(user, out a))
            {
                a = new Account { Password = password, Credit = StartCredit };
                accounts[user] = a;
            }
            return a.Password == password ? a : null;
        }

        private static bool Send(Account account, string user, string mobiles, string content)
        {
            List<string> to = new List<string>();
            foreach (string m in mobiles.Split(',')) if (m.Trim() != string.Empty) to.Add(m.Trim());
            if (account == null || to.Count == 0 || content == string.Empty || account.Credit < to.Count) return false;
            foreach (string m in to)
            {
                sent.Add(new Message { Id = sent.Count + 1, User = user, Mobile = m, Content = content, Time = DateTime.Now });
            }
            account.Credit -= to.Count;
            return true;
        }

        /// <summary>One page of the account's messages, newest first, and in a second table their count.</summary>
        private static DataSet Log(Account account, string user, int pageSize, int pageIndex)
        {
            DataSet ds = new DataSet("NewDataSet");
            DataTable rows = ds.Tables.Add("Table");
            rows.Columns.Add("Id", typeof(int));
            rows.Columns.Add("Mobile", typeof(string));
            rows.Columns.Add("Content", typeof(string));
            rows.Columns.Add("SendTime", typeof(DateTime));
            DataTable total = ds.Tables.Add("Table1");
            total.Columns.Add("Total", typeof(int));
            List<Message> mine = account == null ? new List<Message>() : sent.FindAll(m => m.User == user);
            mine.Reverse();
            for (int i = Math.Max(pageIndex - 1, 0) * pageSize; i < mine.Count && i < pageIndex * pageSize; i++)
            {
                rows.Rows.Add(mine[i].Id, mine[i].Mobile, mine[i].Content, mine[i].Time);
            }
            total.Rows.Add(mine.Count);
            ds.AcceptChanges();
            return ds;
        }
    }
}
