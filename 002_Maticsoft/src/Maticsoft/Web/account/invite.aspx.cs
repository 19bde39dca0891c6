/*
 * Runs the invite-friends page for a signed-in user. The first request loads the site abbreviation
 * and invite credit, the user's id and real name, the number of invites and the reward earned, and
 * the current deal for display. Every POST sends the invitation mail to the posted recipients and
 * redirects back to this page. sentEmail looks up the user's id and real name by login name again,
 * because on a postback the first-request loading does not run.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



namespace Maticsoft.Web.account
{
    public class invite : FBasePage
    {
        #region 变量
        public string strCount = "";
        public string strCurrency = "";
        public string strWebName = "";
        public string strInvitecredit = "";
        public string strTeamTitle = "";
        public string strTeamImg = "";
        public string strTeamID = "";
        public string strMoney = "";
        public string strUserID = "";
        public string strWebSite = "";
        public string strRealName = "";
        #endregion
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.WebControls.Panel pimg;
        protected Maticsoft.Web.UserControls.blockshare blockshare1;
        protected Maticsoft.Web.UserControls.blockinvitenotice blockinvitetip1;
        protected UserControls_CFooterControl CFooterControl1;
        #endregion
        #region 方法
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Anyone not authenticated, or with an empty name, is sent to Login.aspx.
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            if (!Page.IsPostBack)
            {
                GetSystemInfo();
                GetTeamNow();
                strWebSite = Request.Url.GetLeftPart(UriPartial.Authority);
            }
            // This check is independent of IsPostBack, so every POST to the page leads to a send.
            if (this.Request.HttpMethod == "POST")
            {
                sentEmail();
            }
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        private void GetSystemInfo()
        {
            #region 系统设置的各种信息
            // This local hides the strCurrency field, so the currency read below is never assigned
            // to the page's field.
            string strCurrency = "";
            BLL.System bll = new BLL.System();
            DataSet ds = bll.GetList("");
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strCurrency = ds.Tables[0].Rows[0]["Currency"].ToString();
                        // A null or empty abbreviation falls back to a fixed site name.
                        if (ds.Tables[0].Rows[0]["abbreviation"] == null || ds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                        {
                            this.strWebName = "优选团购";
                        }
                        else
                        {
                            this.strWebName = ds.Tables[0].Rows[0]["abbreviation"].ToString();
                        }
                        // Invitecredit is the reward per invite, used to compute strMoney below.
                        strInvitecredit = ds.Tables[0].Rows[0]["Invitecredit"].ToString();

                    }
                }
            }
            #endregion

            #region 获取用户信息
            string strUserName = Page.User.Identity.Name;
            BLL.UserInfo bllUser = new BLL.UserInfo();
            string sqlwhere = "";
            sqlwhere = string.Format(" Username='{0}'", strUserName.Replace("'", "''"));
            DataSet dsUser = bllUser.GetList(sqlwhere);
            if (dsUser != null)
            {
                if (dsUser.Tables.Count > 0)
                {
                    if (dsUser.Tables[0].Rows.Count > 0)
                    {
                        strUserID = dsUser.Tables[0].Rows[0]["id"].ToString();
                        strRealName = dsUser.Tables[0].Rows[0]["Realname"].ToString();
                    }
                }
            }
            #endregion
            #region 获取邀请朋友的信息
            BLL.Invite bllInvite = new BLL.Invite();
            // Counts the Invite rows whose User_id is this user's id. The count comes back as a
            // string and is parsed on the next line.
            strCount = bllInvite.GetCount("Count(*)", " User_id=" + strUserID);
            // Reward is count times credit, shown with up to two decimals. For example, 3 invites
            // at credit 5 give 15, and 3 at 2.5 give 7.5.
            strMoney = (int.Parse(strCount) * Utils.Helper.GetDecimal(strInvitecredit, 0)).ToString("0.##");
            #endregion
        }
        /// <summary>
        /// 获取者项目信息
        /// </summary>
        private void GetTeamNow()
        {


            #region 读取当前商品
            // Without a current deal, the image panel is hidden instead of showing empty values.
            if (CurrentTeam != null)
            {
                strTeamID = CurrentTeam.Id.ToString();
                strTeamImg = CurrentTeam.Image.ToString();
                strTeamTitle = CurrentTeam.Title.ToString();
            }
            else
            {
                pimg.Visible = false;
            }
            #endregion
        }
        /// <summary>
        /// 发送email
        /// </summary>
        private void sentEmail()
        {

            string strSiteName = "";
            string strWwwPrefix = "";
            string strUserName = Page.User.Identity.Name;
            BLL.UserInfo bllUser = new BLL.UserInfo();
            string sqlwhere = "";
            sqlwhere = string.Format(" Username='{0}'", strUserName.Replace("'", "''"));
            DataSet dsUser = bllUser.GetList(sqlwhere);
            if (dsUser != null)
            {
                if (dsUser.Tables.Count > 0)
                {
                    if (dsUser.Tables[0].Rows.Count > 0)
                    {
                        strUserID = dsUser.Tables[0].Rows[0]["id"].ToString();
                        strRealName = dsUser.Tables[0].Rows[0]["Realname"].ToString();
                    }
                }
            }
            strWwwPrefix = Request.Url.GetLeftPart(UriPartial.Authority);
            NameValueCollection templateValues = new NameValueCollection();
            templateValues.Add("name", strRealName);
            templateValues.Add("sitename", strSiteName);
            templateValues.Add("wwwprefix", strWwwPrefix);
            // The posted invitation text goes into the template as content, and the user's id goes
            // in as user_id.
            templateValues.Add("content", Request.Form["invitation_content"].ToString());
            templateValues.Add("user_id", strUserID);
            string sHTML = Utils.WebSiteHelper.LoadTemplate("~/template/mail_invite.HTML", templateValues);

            //邮件内容
            string strSubject = "您的好友[" + strUserName + "]邀请您注册" + ASSystemArr["abbreviation"];
            string strBody = sHTML;

            // Recipients come one per line, and each CRLF becomes a separator. "a\r\nb" yields two
            // addresses, and a trailing newline adds one more, empty entry.
            string[] strTos = Request.Form["recipients"].ToString().Replace("\r\n", "|").Split('|');
            List<string> AddressList = new List<string>();

            for (int i = 0; i < strTos.Length; i++)
            {
                AddressList.Add(strTos[i]);
            }

            string strError = string.Empty;
            // All recipients go into a single SendMail call. Success or failure only changes the
            // message set before the redirect to invite.aspx.
            bool bSendMsg = SendMail(AddressList, strSubject, strBody, out strError);
            if (bSendMsg)
            {
                SetSuccess("邮件发送成功！");
                Response.Redirect("invite.aspx");
            }
            else
            {
                SetError("邮件发送失败！请检查SMTP设置");
                Response.Redirect("invite.aspx");
            }
        }
        #endregion
    }
}
