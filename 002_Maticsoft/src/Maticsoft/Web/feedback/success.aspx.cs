/*
 * Feedback confirmation page with no logic of its own: OnLoad only runs the base page load, and
 * the class declares the form, header and footer controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.feedback
{
    public class success : FBasePage
    {
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);       
        }
    }
}
