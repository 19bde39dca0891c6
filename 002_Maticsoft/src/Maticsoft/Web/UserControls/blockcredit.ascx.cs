/*
 * A user control whose only load behaviour is the base class's.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Maticsoft.BLL;




namespace Maticsoft.Web.UserControls
{
    public class blockcredit : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
