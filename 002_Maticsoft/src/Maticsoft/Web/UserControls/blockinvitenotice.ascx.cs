/*
 * A user control whose load handler only calls the base control's OnLoad and adds no behaviour of
 * its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public partial class blockinvitenotice : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
