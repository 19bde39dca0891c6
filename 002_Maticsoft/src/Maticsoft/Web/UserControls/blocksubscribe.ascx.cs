/*
 * A user control that adds nothing to load beyond what BaseUserControl does.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



namespace Maticsoft.Web.UserControls
{
    public class blocksubscribe : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
       



    }
}
