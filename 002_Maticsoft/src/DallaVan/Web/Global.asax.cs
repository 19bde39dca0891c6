/*
 * At application start, compares the schema version stored in row id 1 of the [system] table with
 * the version built into this code. If the stored value is lower, it downloads an upgrade SQL
 * script over HTTP, runs it through WebSiteHelper.Restore, and writes the new version back only
 * when that call reports success. Any exception is appended to a text file in the application base
 * directory, so a failed upgrade does not stop the site from starting. The other application and
 * session handlers are empty.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.IO;
using System.Data;
using Maticsoft.Common;
using System.Net;
using Maticsoft.DBUtility;
using Utils;

namespace DallaVan.Web
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            UpdateDatabase();
        }

        /// <summary>
        /// 更新网站数据库
        /// </summary>
        private void UpdateDatabase()
        {
            try
            {
                // Raising this value makes the next start upgrade every database whose stored
                // version is lower.
                decimal CurVersion = 1.0m; //注意：是1.0，不是1.1

                //获取系统数据库版本
                decimal SiteVersion = CurVersion;
                DataTable table = DbHelperSQL.Query("select siteversion from [system] where id=1").Tables[0];
                // A missing row or an empty column leaves SiteVersion equal to CurVersion. For
                // example, 1.0 is not less than 1.0, so no script is fetched.
                if (table.Rows.Count > 0 && table.Rows[0][0].ToString() != string.Empty)
                {
                    SiteVersion = Convert.ToDecimal(table.Rows[0][0]);
                }

                //如果是新版发行，则更新数据库
                if (SiteVersion < CurVersion)
                {
                    WebClient webClient = new WebClient();
                    webClient.Encoding = System.Text.Encoding.UTF8;
                    string updateSql = webClient.DownloadString("http://update.example/freedb.aspx?old=" + SiteVersion + "&new=" + CurVersion);
                    // If Restore reports failure, the stored version stays old, so the next start
                    // downloads and tries the script again.
                    if (WebSiteHelper.Restore(updateSql))
                    {
                        DbHelperSQL.ExecuteSql("update [system] set siteversion=" + CurVersion);
                    }

                }
            }
            catch (Exception exp)
            {
                // Only the message is kept, appended one line per failure.
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "a.txt", exp.Message + "\r\n");
            }
        }


        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
