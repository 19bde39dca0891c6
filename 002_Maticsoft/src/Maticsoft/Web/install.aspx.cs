/*
 * Installer page that writes the database connection into database.config and runs db.sql to
 * create the schema. Every request first stops while db/install.ok exists, then probes write
 * access by creating and deleting a test folder and file, clearing showbutton if that fails. On a
 * postback with host, user, password and database name, it opens a connection, tests table
 * creation, saves the new connection string, runs each script statement and writes install.ok, so
 * later visits stop at the first check. Errors are reported through installInfo.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using System.IO;

namespace Maticsoft.Web
{
    public partial class install : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the permission notice, extended with a failure note by the probe, or replaced
        /// entirely by SetError.
        /// </summary>
        protected string installInfo = string.Empty;

        protected bool showbutton = true;

        protected override void OnLoad(EventArgs e)
        {
            //检查安装文件
            string rootpath = Server.MapPath("~/db/");//根目录
            string installokpath = rootpath + "install.ok";//安装记录文件
            string sqlpath = rootpath + "db.sql";//数据库安装文件

            //检查是否已经安装了
            if (File.Exists(installokpath))
            {
                Response.Write("请先使用FTP删除掉db目录下的install.ok文件在进行安装");
                Response.End();
                return;//终止运行
            }

            //权限检查
            installInfo = "1.请确保站点目录有来宾账号的读取权限，users组账号的修改权限";

            string testdirectpath = Server.MapPath("~/testdirect");
            string testfilepath = Server.MapPath("~/testfile.txt");

            try
            {
                // A leftover test folder is removed first so CreateDirectory starts clean; any IO
                // or permission error in the probe lands in the catch.
                if (Directory.Exists(testdirectpath)) { Directory.Delete(testdirectpath); }
                Directory.CreateDirectory(testdirectpath);
                Directory.Delete(testdirectpath);

                File.WriteAllText(testfilepath, "test");
                File.Delete(testfilepath);
                installInfo += "<br>";
            }
            catch
            {
                installInfo += "<span style='color:#FF0000;'>失败,没有权限</span><br>";
                showbutton = false;
            }

            //生成数据库配置文件
            if (this.Page.IsPostBack)
            {
                string host = Request["host"];
                string user = Request["user"];
                string pass = Request["pass"];
                string name = Request["name"];

                // Only empty strings are rejected here; a field absent from the request gives null
                // and passes this check.
                if (host == string.Empty || user == string.Empty || pass == string.Empty || name == string.Empty)
                {
                    SetError("您输入的信息不完整，请重试");
                }
                else
                {
                    //生成新的数据库连接字符串
                    bool succeeded = true;
                    string connstr = string.Format("server={0};database={1};uid={2};pwd={3}", host, name, user, pass);
                    using (SqlConnection conn = new SqlConnection(connstr))
                    {
                        // stat is set before each step to that step's message, so the catch
                        // reports the step that threw.
                        string stat = string.Empty;
                        try
                        {
                            stat = "数据库连接失败";
                            conn.Open();

                            stat = "当前数据库用户没有权限创建表";
                            // Creates and drops a throwaway table named a, first dropping any
                            // existing user table of that name, to prove the login may create
                            // tables.
                            SqlCommand cmd = new SqlCommand("IF EXISTS (SELECT name FROM sysobjects WHERE name = 'a' AND type = 'U')DROP table a;create table a(id int not null default 0);drop table a;", conn);
                            cmd.ExecuteNonQuery();

                            //数据库连接检测通过
                            stat = "数据库配置文件读取失败，可能没有读取权限。请确认database.config拥有users组的修改权限";
                            XmlDocument xml = new XmlDocument();
                            xml.Load(Server.MapPath("~/database.config"));

                            //替换连接字符串
                            XmlNode node = xml.SelectSingleNode("//appSettings/add[@key='ConnectionString']");
                            // Without an appSettings add element keyed ConnectionString, nothing
                            // is saved and the page returns with an error; the finally block still
                            // closes the connection.
                            if (node != null)
                            {
                                node.Attributes["value"].Value = connstr;
                            }
                            else
                            {
                                SetError("安装错误");
                                return;
                            }

                            stat = "数据库配置文件写入失败，可能没有写入权限。请确认database.config拥有users组的修改权限";
                            xml.Save(Server.MapPath("~/database.config"));

                            //生成数据库
                            stat = "数据库安装文件读取失败";
                            string sqlText = File.ReadAllText(sqlpath, System.Text.Encoding.UTF8);//读取数据库安装文件
                            // Statements are separated by a CRLF followed by a semicolon, so each
                            // statement in db.sql must end with a line starting with ';'. For
                            // example, "create table t(id int)\r\n;\r\ninsert ..." splits into
                            // "create table t(id int)" and "\r\ninsert ...", and empty pieces are
                            // dropped.
                            string[] splitsqlText = sqlText.Split(new string[] { "\r\n;" }, StringSplitOptions.RemoveEmptyEntries);//分割sql语句行


                            stat = "数据库安装失败";
                            // Statements run in file order on the one connection with no
                            // transaction, so a failure leaves earlier statements applied and
                            // install.ok unwritten.
                            for (int i = 0; i < splitsqlText.Length; i++)
                            {
                                cmd = new SqlCommand(splitsqlText[i], conn);
                                sqlText = splitsqlText[i];
                                cmd.ExecuteNonQuery();
                            }

                            //写好安装文件，防止重复安装
                            File.WriteAllText(installokpath, "删除此文件就能安装啦");

                            //写入安装记录
                            string installokpath1 = Server.MapPath("~/bin/installok.ok");
                            File.WriteAllText(installokpath1, "ok");
                            File.Delete(installokpath1);
                        }
                        catch
                        {
                            succeeded = false;
                            SetError(stat);
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    // Success redirects to the home page; failure returns, so the page renders
                    // with the message in installInfo.
                    if (!succeeded) { return; }
                    else
                    {
                        Response.Redirect("~/index.aspx");
                        Response.End();
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the installInfo text rather than appending to it.
        /// </summary>
        public void SetError(string errtext)
        { installInfo = errtext; }
    }

}
