using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;

namespace Maticsoft.Web.UserControls
{
    public class blockaboutorder : Maticsoft.Web.BaseUserControl
    {
        protected string couponname = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                couponname = ASSystem.Couponname;
            }
        }
    }
}
