using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using Utils;

namespace Maticsoft.Web
{
    /// <summary>
    /// 所有页面的基类: 站点设置, 当前用户、城市和项目, 提示信息, 权限
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        public const string order = "order";
        public const string team = "team";
        public const string help = "help";
        /// <summary>
        /// 管理员编号的会话键
        /// </summary>
        public const string admin = "admin";

        private Maticsoft.Model.System _system;
        private Maticsoft.Model.UserInfo _user;
        private bool _userLoaded;
        private Maticsoft.Model.Category _city;
        private bool _cityLoaded;
        private Maticsoft.Model.Team _team;
        private bool _teamLoaded;
        private DataTable _citys;
        private Maticsoft.Model.Partner _partner;
        private bool _partnerLoaded;

        #region 提示信息
        /// <summary>
        /// 错误提示, 跨重定向保存在会话中, 由页头显示
        /// </summary>
        public void SetError(string text)
        {
            Session["error"] = text;
        }
        /// <summary>
        /// 成功提示
        /// </summary>
        public void SetSuccess(string text)
        {
            Session["success"] = text;
        }
        /// <summary>
        /// 取出并清除一条提示 (key 为 error 或 success)
        /// </summary>
        public static string GetMessage(string key)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null || context.Session[key] == null) return string.Empty;
            string text = context.Session[key].ToString();
            context.Session.Remove(key);
            return text;
        }
        /// <summary>
        /// 记录来源地址, WebSiteHelper.GetReferUrl 读取
        /// </summary>
        public void SetRefer()
        {
            SetRefer(Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.AbsoluteUri);
        }
        public void SetRefer(string url)
        {
            CookieHelper.SetCookie("refer", url);
        }
        public void SetTitle(string title)
        {
            Title = title + (ASSystem == null ? "" : " - " + ASSystem.sitename);
        }
        #endregion

        #region 站点和当前对象
        /// <summary>
        /// 站点设置 ([system] 第 1 行)
        /// </summary>
        public Maticsoft.Model.System ASSystem
        {
            get
            {
                if (_system == null) _system = new Maticsoft.BLL.System().GetModelByCache(1);
                return _system;
            }
        }
        public NameValueCollection ASSystemArr
        {
            get { return Helper.GetObjectProtery(ASSystem); }
        }
        /// <summary>
        /// 当前登录的用户, 未登录为 null
        /// </summary>
        public Maticsoft.Model.UserInfo AsUser
        {
            get
            {
                if (!_userLoaded)
                {
                    _userLoaded = true;
                    if (UserName != "")
                    {
                        List<Maticsoft.Model.UserInfo> list = new Maticsoft.BLL.UserInfo().GetModelList("Username='" + UserName.Replace("'", "''") + "'");
                        _user = list.Count > 0 ? list[0] : null;
                    }
                }
                return _user;
            }
        }
        public Maticsoft.Model.UserInfo ASUser
        {
            get { return AsUser; }
        }
        public string UserName
        {
            get { return User != null && User.Identity.IsAuthenticated ? User.Identity.Name : ""; }
        }
        public bool IsLogin
        {
            get { return AsUser != null; }
        }
        /// <summary>
        /// 当前城市 (Cookie cityid), null 表示全部城市
        /// </summary>
        public Maticsoft.Model.Category CurrentCity
        {
            get
            {
                if (!_cityLoaded)
                {
                    _cityLoaded = true;
                    int id = Helper.GetInt(CookieHelper.GetCookieValue("cityid"), 0);
                    if (id > 0) _city = new Maticsoft.BLL.Category().GetModel(id);
                }
                return _city;
            }
        }
        /// <summary>
        /// 城市列表
        /// </summary>
        public DataTable CityList
        {
            get
            {
                if (_citys == null) _citys = new Maticsoft.BLL.Category().GetList("Zone='city' order by Sort_order desc,Id").Tables[0];
                return _citys;
            }
        }
        /// <summary>
        /// 当前城市今天的团购项目, 没有为 null
        /// </summary>
        public Maticsoft.Model.Team CurrentTeam
        {
            get
            {
                if (!_teamLoaded)
                {
                    _teamLoaded = true;
                    string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    string where = "Team_type='normal' and Begin_time<='" + now + "' and End_time>'" + now + "'";
                    if (CurrentCity != null) where += " and (City_id=" + CurrentCity.Id + " or City_id=0)";
                    List<Maticsoft.Model.Team> list = new Maticsoft.BLL.Team().GetModelList(where + " order by Sort_order desc,Id desc");
                    _team = list.Count > 0 ? list[0] : null;
                }
                return _team;
            }
        }
        /// <summary>
        /// 已登录的商户 (Cookie partnerid)
        /// </summary>
        public Maticsoft.Model.Partner CurrentPartner
        {
            get
            {
                if (!_partnerLoaded)
                {
                    _partnerLoaded = true;
                    int id = Helper.GetInt(GetCookie("partnerid"), 0);
                    if (id > 0) _partner = new Maticsoft.BLL.Partner().GetModel(id);
                }
                return _partner;
            }
        }
        public bool IsPartner
        {
            get { return CurrentPartner != null; }
        }
        #endregion

        #region 权限
        /// <summary>
        /// 管理员
        /// </summary>
        public bool IsManage
        {
            get { return AsUser != null && AsUser.Manager == "Y"; }
        }
        /// <summary>
        /// 超级管理员: 没有被限定栏目权限的管理员
        /// </summary>
        public bool IsSupper
        {
            get { return IsManage && string.IsNullOrEmpty(AsUser.Auth); }
        }
        /// <summary>
        /// 管理员是否有某栏目的权限 (UserInfo.Auth 中的 {key})
        /// </summary>
        public bool CheckUserAuth(string key)
        {
            return IsManage && AsUser.Auth != null && AsUser.Auth.Contains("{" + key + "}");
        }
        /// <summary>
        /// 本会话的随机令牌, 删除链接带上它 (token=...), 别站的链接或图片不知道它, 删不了数据
        /// </summary>
        public string Token
        {
            get
            {
                if (Session["token"] == null) Session["token"] = Guid.NewGuid().ToString("N");
                return Session["token"].ToString();
            }
        }
        /// <summary>
        /// 请求带有本会话的令牌: 删除之前核对
        /// </summary>
        public bool IsToken
        {
            get { return Request.QueryString["token"] == Token; }
        }
        #endregion

        #region Cookie
        /// <summary>
        /// 读 Cookie, 没有时读同名的会话值
        /// </summary>
        public string GetCookie(string key)
        {
            string value = CookieHelper.GetCookieValue(key);
            return value == "" && Session[key] != null ? Session[key].ToString() : value;
        }
        /// <summary>
        /// 商户退出
        /// </summary>
        public void ClearCookie()
        {
            CookieHelper.SetCookie("partnerid", "", DateTime.Now.AddDays(-1));
        }
        #endregion

        #region 其它
        /// <summary>
        /// 未安装时转到安装页
        /// </summary>
        public void GetRedirect()
        {
            if (!File.Exists(Server.MapPath("~/db/install.ok")))
            {
                Response.Redirect("~/install.aspx");
                Response.End();
            }
        }
        /// <summary>
        /// 引入站点脚本
        /// </summary>
        public void IncludeEditorJS()
        {
            ClientScript.RegisterClientScriptInclude("site", ResolveUrl("~/upfile/js/site.js"));
        }
        /// <summary>
        /// 没有选过城市时选用第一个显示的城市, 需要重新载入则返回 true (只对请求本身的页面, 不对 Server.Execute 执行的页面)
        /// </summary>
        public bool IsUse()
        {
            if (CookieHelper.GetCookieValue("cityid") != "") return false;
            DataRow[] rows = CityList.Select("Display='Y'");
            if (rows.Length == 0) return false;
            CookieHelper.SetCookie("cityid", rows[0]["Id"].ToString(), DateTime.Now.AddYears(1));
            return Request.HttpMethod == "GET" && Context.Handler == this;
        }
        public TeamState GetState(Maticsoft.Model.Team team)
        {
            DateTime now = DateTime.Now;
            if (now < team.Begin_time) return TeamState.none;
            bool reached = team.Now_number >= team.Min_number;
            if (reached && team.Max_number > 0 && team.Now_number >= team.Max_number) return TeamState.successnobuy;
            if (now >= team.End_time || team.Close_time.HasValue) return reached ? TeamState.successtimeover : TeamState.fail;
            return reached ? TeamState.successbuy : TeamState.begin;
        }
        public string GetMoney(object money)
        {
            return Helper.GetDecimal(money, 0).ToString("0.##");
        }
        /// <summary>
        /// 统计: select expr from table where ...; 表名不需加括号
        /// </summary>
        public string GetCount(string expr, string where, string table)
        {
            object obj = Maticsoft.DBUtility.DbHelperSQL.GetSingle("select " + expr + " from [" + table + "]" + (where == "" ? "" : " where " + where));
            return obj == null ? "0" : obj.ToString();
        }
        public int PageSize
        {
            get { return 20; }
        }
        /// <summary>
        /// 密码加密用的附加串
        /// </summary>
        public string PassWordKey
        {
            get { return ConfigurationManager.AppSettings["PassWordKey"] ?? ""; }
        }
        /// <summary>
        /// 站点地址, 以 / 结尾
        /// </summary>
        public string WWWprefix
        {
            get { return Request.Url.GetLeftPart(UriPartial.Authority) + WebRoot; }
        }
        public string WebRoot
        {
            get { return Request.ApplicationPath.TrimEnd('/') + "/"; }
        }
        /// <summary>
        /// 按 [system] 中的 SMTP 设置发送邮件
        /// </summary>
        public bool SendMail(List<string> to, string subject, string body, out string error)
        {
            error = string.Empty;
            try
            {
                Maticsoft.Model.System settings = ASSystem;
                MailMessage message = new MailMessage();
                message.From = new MailAddress(settings.mailfrom, settings.sitename);
                if (!string.IsNullOrEmpty(settings.mailreply)) message.ReplyToList.Add(settings.mailreply);
                foreach (string address in to) message.To.Add(address);
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                SmtpClient client = new SmtpClient(settings.mailhost, Helper.GetInt(settings.mailport, 25));
                client.EnableSsl = settings.MailSSL;
                if (!string.IsNullOrEmpty(settings.mailuser)) client.Credentials = new NetworkCredential(settings.mailuser, settings.mailpass);
                client.Send(message);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
        public bool SendSMS(List<string> mobiles, string content)
        {
            return Maticsoft.BLL.Order.SendSMS(mobiles, content);
        }
        #endregion
    }
}
