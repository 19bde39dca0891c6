/*
 * Handles account sign-up. The first request fills the city drop-down and sets the title.
 * btnRist_Click validates the posted form, builds and stores the user, and then either logs the
 * new user in or emails an activation code. Each validation failure stores a message with SetError
 * and redirects back to signup.aspx. The first account ever created becomes a manager, an optional
 * mail subscription row is added, and an invitor id kept in Session becomes an Invite record.
 * sentEmail fills the mail_verify template and sends it through the base SendMail.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace Maticsoft.Web.account
{
    public class signup : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlSelect city;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit loginsubmit;
        protected UserControls_CFooterControl CFooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // 页面的初始化
                initPage();
                SetTitle("注册");
            }
        }

        /// <summary>
        /// 页面的初始化
        /// </summary>
        private void initPage()
        {
            DataTable dt = CityList;
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each row's Name is the visible text, and its id is the value posted back
                        // as city.
                        city.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["id"].ToString()));
                    }
                }
            }
            // The all-cities entry with value 0 is appended after the loaded rows, so it comes
            // last. It is the only entry when CityList is null or empty.
            city.Items.Add(new System.Web.UI.WebControls.ListItem("全部城市", "0"));
        }

        protected void btnRist_Click(object sender, EventArgs e)
        {
            string strEmail = Utils.Helper.GetString(Request.Form["email"], string.Empty);

            string strUsername = Utils.Helper.GetString(Request.Form["username"], string.Empty);

            // Password, confirmation and mobile are read straight from the form and trimmed,
            // unlike email and username, which go through the helper.
            string strPassword = Request.Form["password"].ToString().Trim();


            string strPasswordConfirm = Request.Form["passwordconfirm"].ToString().Trim();
            string strMobile = Request.Form["mobile"].ToString().Trim();
            // The default 0 given to GetInt is the same value as the all-cities entry.
            int cityId = Utils.Helper.GetInt(Request.Form["city"],0);

            // The username is read a second time with login as the default. A result equal to
            // login redirects back with the username error.
            string nextpage = Utils.Helper.GetString(Request.Form["username"], "login");
            if (nextpage == "login")
            {
                SetError("您输入的用户名不符合规范！"); Response.Redirect("signup.aspx");
            }
           
            // Checks run in this order, so a password mismatch is reported before an empty
            // username or a bad length.
            if (!strPassword.Equals(strPasswordConfirm))
            {
                SetError("密码不一致！"); Response.Redirect("signup.aspx"); Response.End();
            }
            if (strUsername == "")
            {
                SetError("用户名不能为空！"); Response.Redirect("signup.aspx"); Response.End();
            }

            // Length is counted in bytes of the system default encoding. With a two-byte encoding
            // for Chinese, 3 Chinese characters give 6 bytes and pass, while 9 give 18 and fail
            // the 4-16 range.
            int iByte = System.Text.Encoding.Default.GetByteCount(strUsername);
            if (iByte > 16 || iByte < 4)
            {
                SetError("用户名长度为4-16个字符，一个汉字为两个字符！"); Response.Redirect("signup.aspx"); Response.End();
            }
            if (strPassword == "")
            {
                SetError("密码不能为空！"); Response.Redirect("signup.aspx"); Response.End();
            }
            BLL.UserInfo bll = new BLL.UserInfo();
            Model.UserInfo user = new Model.UserInfo();

            // Username, mobile and email are stored HTML-encoded, while the duplicate check below
            // compares the raw email and username.
            user.Username = Server.HtmlEncode(strUsername);
            // PassWordKey is appended to the password before MD5 hashing, so any later password
            // check must hash with the same key.
            user.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(strPassword + PassWordKey, "md5");
            user.Mobile = Server.HtmlEncode(strMobile);
            user.Email = Server.HtmlEncode(strEmail);
            user.City_id = cityId;
            user.Gender = "M";
            user.Create_time = DateTime.Now;
            user.IP = Page.Request.UserHostAddress;
            user.Newbie = "N";
            user.Avatar="/upfile/img/user-no-avatar.gif";

            //判断用户名是否已存在
            string sqlwhere = "";
            // Single quotes are doubled before the values go into the SQL filter. A match on
            // either email or username counts as an existing account.
            sqlwhere = string.Format(" email='{0}' or username='{1}'", strEmail.Replace("'", "''"), strUsername.Replace("'", "''"));
            DataSet dsCheckAccount = bll.GetList(sqlwhere);
            if (dsCheckAccount != null)
            {
                if (dsCheckAccount.Tables.Count > 0)
                {
                    if (dsCheckAccount.Tables[0].Rows.Count > 0)
                    {
                        SetError("已有该账户"); Response.Redirect("signup.aspx"); Response.End(); return;
                    }
                }
            }

            //如果没有账户，就注册账户
            DataSet dsManagerInfo = bll.GetList("");
            // GetCount returns a string, which is parsed here. A total of 0 means this is the
            // first account, and it is flagged as manager.
            string strTotal = bll.GetCount("count(*)", "");
            if (int.Parse(strTotal) == 0)
            {
                user.Manager = "Y";
            }

            // Stays true when ASSystem is null, so the user is then logged in directly and Enable
            // is never assigned.
            bool iLogin = true;

            string strRecode = "";
            // The value of the gourl cookie is what gets stored in the IP_Address field.
            user.IP_Address = Utils.CookieHelper.GetCookieValue("gourl");
            //判断Email是否开启
            if (ASSystem != null)
            {
                // When Emailverify is 1, the account stays disabled until it is activated with the
                // 32-character random Recode that is mailed out.
                if (ASSystem.Emailverify == 1)
                {
                    strRecode = Utils.Helper.GetRandomString(32);
                    user.Enable = "N";
                    user.Recode = strRecode;
                    iLogin = false;
                    SetSuccess("注册成功,请到邮箱激活");
                }
                else
                {
                    user.Enable = "Y";
                    iLogin = true;
                    SetSuccess("注册成功");
                }
            }


            int iConfirm = 0;
            // iConfirm holds the result of Add. Only a value above 0 leads to the invite and login
            // steps, while the subscription below runs either way.
            iConfirm = bll.Add(user);
            int ifSubscribe = Utils.Helper.GetInt(Request["subscribe"], 0);
            if (ifSubscribe == 1)
            {
                BLL.Mailer mailerBll = new BLL.Mailer();
                // A mailer row is added only when none exists yet for this email and city, so
                // repeated sign-ups do not duplicate it.
                List<Model.Mailer> list = mailerBll.GetModelList("email='" + strEmail.Replace("'", "''") + "' and city_id=" + cityId);
                if (list.Count == 0)
                {
                    Model.Mailer mailer = new Model.Mailer();
                    mailer.City_id = cityId;
                    mailer.Email = Server.HtmlEncode(strEmail);
                    mailer.Secret = Utils.Helper.GetRandomString(32);
                    mailerBll.Add(mailer);
                }
            }
            if (iConfirm > 0)
            {
                //更新新用户的邀请者的信息
                int UserID = bll.GetMaxId();
                if (Session["invitor"] != null)
                {
                    if (Session["invitor"].ToString() != "")
                    {
                        BLL.Invite binvite = new BLL.Invite();
                        Maticsoft.Model.Invite invite = new Model.Invite();
                        invite.Create_time = DateTime.Now;
                        invite.User_id = int.Parse(Session["invitor"].ToString());
                        invite.Other_user_id = UserID;
                        invite.Other_user_ip = Request.UserHostAddress;
                        invite.Pay = "N";
                        binvite.Add(invite);
                        // Clearing the session value stops a later registration in the same
                        // session from crediting this invitor again.
                        Session["invitor"] = null;

                    }
                }

                //注册成功，但是不等欧新用户激活
                if (iLogin)
                {
                    FormsAuthentication.SetAuthCookie(strUsername, false);
                    // For the first, manager account, the Add result is stored in the session
                    // under the admin key.
                    if (user.Manager == "Y") Session[admin] = iConfirm.ToString();
                    Response.Redirect("~/index.aspx");
                }
                else
                {
                    Session["useremail"] = strEmail;
                    // sentEmail sets its own success or error message and redirects to
                    // signuped.aspx itself.
                    sentEmail(strEmail, strUsername, strRecode);
                    Response.Redirect("signuped.aspx");
                }
            }
        }

        /// <summary>
        /// 发送确认邮件
        /// </summary>
        /// <param name="strEmail"></param>
        /// <param name="strUserName"></param>
        /// <param name="Recode"></param>
        private void sentEmail(string strEmail, string strUserName, string Recode)
        {
            string strSiteName = "";
            string strWwwPrefix = "";
            // Scheme, host and port of the current request, passed to the template as wwwprefix.
            strWwwPrefix = Request.Url.GetLeftPart(UriPartial.Authority);
            NameValueCollection templateValues = new NameValueCollection();
            templateValues.Add("username", strUserName);
            // sitename goes into the template as an empty string, while the subject line uses
            // ASSystem.sitename.
            templateValues.Add("sitename", strSiteName);
            templateValues.Add("wwwprefix", strWwwPrefix);
            templateValues.Add("recode", Recode);
            string sHTML = Utils.WebSiteHelper.LoadTemplate("~/template/mail_verify.html", templateValues);

            //邮件内容
            string strSubject = "感谢注册" + ASSystem.sitename + "，请验证Email以获取更多服务";
            string strBody = sHTML;
            List<string> AddressList = new List<string>();
            AddressList.Add(strEmail);
            string strError = string.Empty;
            // The single address is sent as a one-element list. The boolean result only decides
            // which message is set before the redirect.
            bool bSendMsg = SendMail(AddressList, strSubject, strBody, out strError);
            if (bSendMsg)
            {
                SetSuccess("邮件发送成功！"); Response.Redirect("signuped.aspx");
            }
            else
            {
                SetError("邮件发送失败！请检查SMTP设置"); Response.Redirect("signuped.aspx");
            }
        }
    }
}
