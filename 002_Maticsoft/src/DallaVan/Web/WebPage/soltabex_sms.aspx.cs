/*
 * Sets the header's "fuwu" tab, then asks a parametersOperate SMS service for HTML using the
 * configured SMS user and password. When both credentials are non-empty, it also checks the
 * account status and fetches the credit.
 */
using System;
using System.Web.Security;
using System.Web;
using DallaVan.Web.DallaVanSMS;

namespace DallaVan.Web.WebPage
{
    public class soltabex_sms : Maticsoft.Web.SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected UserControls_FooterControl FooterControl1;

        protected string html = string.Empty;
        protected int assmsuser = 0;
        protected string assmspoint = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "fuwu";
            try
            {
                parametersOperate smsService = new parametersOperate();
                html = smsService.GetHtml(ASSystem.smsuser, ASSystem.smspass);
                // If either credential is empty, assmsuser stays 0 and assmspoint stays empty, but
                // GetHtml has already been called.
                if (ASSystem.smspass.Length > 0 && ASSystem.smsuser.Length > 0)
                {
                    assmsuser = smsService.ASSMSUser(ASSystem.smsuser, ASSystem.smspass);
                    // Status 2 is the only value that leads to a credit query; any other status is
                    // turned into 1 with a not-activated message.
                    if (assmsuser == 2)
                    {
                        assmspoint = smsService.SelectCredit(ASSystem.smsuser, ASSystem.smspass);
                    }
                    else
                    {
                        assmsuser = 1;
                        assmspoint = "您当前的账户还没有激活，不能正常使用。请与我们的客服联系";
                    }
                }
            }
            catch
            {
                // Any exception in these calls replaces html with an access-failure message;
                // assmsuser and assmspoint keep whatever they held when it was thrown.
                html = "服务器访问失败";
            }
        }
    }
}
