/*
 * Signs the user out of forms authentication, removes the admin entry from the session and
 * redirects to the home page.
 */
using System;
using System.Web.Security;
namespace Maticsoft.Web.WebPage
{
    public class logout : System.Web.UI.Page
	{        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FormsAuthentication.SignOut();
            Session.Remove(BasePage.admin);
            Response.Redirect("~/index.aspx");
            Response.End();

        }
	}
}
