/*
 * Handles password-reset requests. Submitting an email looks up the matching user and stores a new
 * 32-character random secret for that user through UpdateSecret. The secret is mailed in the
 * mail_repass template. The outcome is reported through SetSuccess or SetError, and after a send
 * the page redirects to itself. The site name comes from ASSystem when it is present.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.UI;

namespace Maticsoft.Web.account
{
    public class repass : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlInputText resetemail;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit submit;
        protected UserControls_CFooterControl CFooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected void submit_ServerClick(object sender, EventArgs e)
        {
            string strEmail = resetemail.Value;
            // An empty address sets an error and redirects back to repass.aspx.
            if (strEmail == "")
            {
                SetError("邮箱不能为空！"); Response.Redirect("repass.aspx");
            }
            string strSiteName = "";
            string strWwwPrefix = "";
            string strFromEmail = "";
            string strMailHost = "";
            string strMailUsername = "";
            string strMailPassword = "";
            if (ASSystem != null)
            {
                strSiteName = ASSystem.sitename;
                strFromEmail = ASSystem.mailfrom;
                strMailHost = ASSystem.mailhost;
                strMailUsername = ASSystem.mailuser;
                strMailPassword = ASSystem.mailpass;
            }
            strWwwPrefix = Request.Url.GetLeftPart(UriPartial.Authority);
            string strRecode = "";
            string strUsername = "";
            string strUserID = "";

            BLL.UserInfo bll = new BLL.UserInfo();

            string sqlwhere = "";
            // Null becomes empty and single quotes are doubled before the address goes into the
            // SQL filter.
            sqlwhere = string.Format(" Email='{0}'", (strEmail ?? "").Replace("'", "''"));
            DataSet dsCheckAccount = bll.GetList(sqlwhere);
            if (dsCheckAccount != null)
            {
                if (dsCheckAccount.Tables.Count > 0)
                {
                    if (dsCheckAccount.Tables[0].Rows.Count > 0)
                    {
                        // When several users share the email, only the first row returned is used.
                        strUsername = dsCheckAccount.Tables[0].Rows[0]["Username"].ToString();
                        strUserID = dsCheckAccount.Tables[0].Rows[0]["id"].ToString();
                        strRecode = Utils.Helper.GetRandomString(32);
                        // The secret is saved before the mail is sent, so it replaces any earlier
                        // code even if the send then fails.
                        bll.UpdateSecret(int.Parse(strUserID), strRecode);
                        //发送设置密码的邮件
                        NameValueCollection templateValues = new NameValueCollection();
                        templateValues.Add("username", strUsername);
                        templateValues.Add("sitename", strSiteName);
                        templateValues.Add("wwwprefix", strWwwPrefix);
                        templateValues.Add("recode", strRecode);
                        string sHTML = Utils.WebSiteHelper.LoadTemplate("~/template/mail_repass.html", templateValues);

                        //邮件内容
                        string strSubject = ASSystem.sitename + "重设密码";
                        string strBody = sHTML;
                        List<string> AddressList = new List<string>();
                        AddressList.Add(strEmail);
                        string strError = string.Empty;
                        // Success or failure only changes the message. Both paths redirect to
                        // repass.aspx.
                        bool bSendMsg = SendMail(AddressList, strSubject, strBody, out strError);
                        if (bSendMsg)
                        {
                            SetSuccess("邮件发送成功！"); 
                            Response.Redirect("repass.aspx");
                        }
                        else
                        {
                            SetError("邮件发送失败！请检查SMTP设置"); 
                            Response.Redirect("repass.aspx");
                        }
                    }
                    else
                    {
                        // With no matching user, an error is set without a redirect, so the page
                        // renders within this same postback.
                        SetError("友情提示：此用户不存在");
                    }
                }
            }
        }
    }
}
