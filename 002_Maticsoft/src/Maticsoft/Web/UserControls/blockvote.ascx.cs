/*
 * Vote side panel whose code adds nothing beyond the base control's load behavior.
 */
using System;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using System.Web;
using Maticsoft.Web.Advert;

namespace Maticsoft.Web.UserControls
{
    public class blockvote : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 
        }
    }
}
