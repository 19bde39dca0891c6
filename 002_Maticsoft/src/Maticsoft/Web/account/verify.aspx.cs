/*
 * Handles two query-driven account tasks, both only on the first load. A code parameter activates
 * the matching account and signs it in. An email parameter mails an activation message built from
 * a template. Both look the user up through BLL.UserInfo.GetList, using a filter built from the
 * parameter with its single quotes doubled. Response.Redirect ends the request, so a successful
 * activation stops before the email branch. A sent or failed mail returns to verify.aspx without
 * parameters, and on that reload the address is read back from session into strEmail.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Utils;

namespace Maticsoft.Web.account
{
    public partial class verify : FBasePage
    {
        public string strEmail = "";
        public string strLink = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only the first request does any work. Postbacks leave strEmail and strLink empty.
            if (!Page.IsPostBack)
            {

                Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
                //处理链接地址激活账户
                if (Request["code"] != null && Request["code"].ToString() != "")
                {
                    initRecod(bll);
                }
                            

                //处理发送账户激活邮件
                if (Request["email"] != null && Request["email"].ToString() != "")
                {
                    // The address is kept in session so the redirect back to verify.aspx, which
                    // carries no email parameter, can still show it.
                    Session["useremail"] = Request["email"].ToString();
                    strEmail = Session["useremail"].ToString();
                    strLink = Utils.MailHelper.GetEMailLoginUrl(strEmail);
                    initSendEmail(bll);
                }
                
                // This restores strEmail on the parameterless reload after a send. strLink is not
                // rebuilt here.
                if (Session["useremail"] != null)
                {
                    strEmail = Session["useremail"].ToString();
                }
            }
        }
        //发送邮件
        private void initSendEmail(Maticsoft.BLL.UserInfo userBll)
        {
            string sitename = "";
            string wwwprefix = "";
            string mailfrom = "";
            string mailhost = "";
            string email = Request["email"].ToString();
            // The filter text is assembled by hand, and doubling each single quote keeps a value
            // such as a'b inside the string literal.
            DataSet ds_email = userBll.GetList("Email='" + email.Replace("'", "''") + "'");
            if (ds_email != null)
            {
                if (ds_email.Tables.Count > 0)
                {
                    // With no matching row the method returns without sending or redirecting, and
                    // the page renders normally.
                    if (ds_email.Tables[0].Rows.Count > 0)
                    {
                        string username = ds_email.Tables[0].Rows[0]["Username"].ToString();
                        string password = ds_email.Tables[0].Rows[0]["Password"].ToString();
                        string id = ds_email.Tables[0].Rows[0]["id"].ToString();
                        string recode = ds_email.Tables[0].Rows[0]["Recode"].ToString();
                        if (ASSystem != null)
                        {
                            sitename = ASSystem.sitename;
                            mailfrom = ASSystem.mailfrom;
                            mailhost = ASSystem.mailhost;
                        }
                        // This takes the scheme, host and port of the current request, without any
                        // path, and passes them to the template as wwwprefix.
                        wwwprefix = Request.Url.GetLeftPart(UriPartial.Authority);
                        NameValueCollection templateValues = new NameValueCollection();


                        templateValues.Add("username", username);
                        templateValues.Add("sitename", sitename);
                        templateValues.Add("wwwprefix", wwwprefix);
                        // The template also receives the stored Recode. initRecod matches the code
                        // parameter against that same column.
                        templateValues.Add("recode", recode);





                        string body = WebSiteHelper.LoadTemplate("~/template/mail_verify.html", templateValues);
                        string Subject = "感谢注册" + ASSystem.sitename + "，请验证Email以获取更多服务";
                        string Body = body;
                        List<string> tos = new List<string>();
                        tos.Add(email);
                        string errMsg = string.Empty;
                        // Success and failure each store a message and redirect to verify.aspx
                        // without query parameters, which ends this request. errMsg itself is not
                        // shown to the user.
                        bool issend = SendMail(tos, Subject, Body, out errMsg);
                        if (issend)
                        {
                            this.SetSuccess("邮件发送成功！");
                            Response.Redirect("verify.aspx");
                        }
                        else
                        {
                            this.SetError("邮件发送失败！请检查SMTP设置");
                            Response.Redirect("verify.aspx");
                        }
                    }
                }
            }

        }

        //开通账户
        private void initRecod(Maticsoft.BLL.UserInfo userBll)
        {
            string recode = Request["code"].ToString();
            // An unknown code, or one already cleared below, matches no row, and nothing happens.
            DataSet ds_recode = userBll.GetList("Recode='" + recode.Replace("'", "''") + "'");
            if (ds_recode != null)
            {
                if (ds_recode.Tables.Count > 0)
                {
                    if (ds_recode.Tables[0].Rows.Count > 0)
                    {
                        string username = ds_recode.Tables[0].Rows[0]["Username"].ToString();
                        string password = ds_recode.Tables[0].Rows[0]["Password"].ToString();
                        string id = ds_recode.Tables[0].Rows[0]["id"].ToString();
                        string manager = ds_recode.Tables[0].Rows[0]["Manager"].ToString();
                        // The account is enabled before its code is cleared and before the sign-in
                        // steps below.
                        userBll.UpdateEnable(int.Parse(id), "Y");
                        //激活码只能用一次
                        Maticsoft.Model.UserInfo model = userBll.GetModel(int.Parse(id));
                        model.Recode = "";
                        userBll.Update(model);
                        // Signs the user in with a persistent forms cookie and mirrors the name in
                        // session. The login IP and the current time are then recorded.
                        FormsAuthentication.SetAuthCookie(username, true);
                        Session["UserName"] = username;
                        string userIP = Request.UserHostAddress;
                        userBll.UpdateLoginInfo(int.Parse(id), userIP, System.DateTime.Now.ToString());
                        // The Manager flag is compared case-insensitively. For managers, the row
                        // id is also stored in session under the key held by admin.
                        if (manager.ToUpper() == "Y")
                        {
                            Session[admin] = id;
                        }
                        SetSuccess("您的帐号激活成功！");
                        Response.Redirect("/index.aspx");
                    }
                }
            }

        }
    }
}
