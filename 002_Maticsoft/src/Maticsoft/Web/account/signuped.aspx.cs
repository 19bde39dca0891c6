/*
 * Shows the address kept in session during sign-up, with a mail login link that Utils.MailHelper
 * derives from it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Maticsoft.Web.account
{
    public partial class signuped : FBasePage
    {
        public string strEmail = "";
        public string strLink = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Session["useremail"] != null)
            {
                strEmail = Session["useremail"].ToString();
            }
            // This runs even without a session address, and then receives an empty string.
            strLink = Utils.MailHelper.GetEMailLoginUrl(strEmail);
        }
    }
}
