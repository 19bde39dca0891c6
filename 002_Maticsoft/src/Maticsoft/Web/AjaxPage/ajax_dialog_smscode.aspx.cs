using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Web;

namespace Maticsoft.Web.AjaxPage
{
    public partial class ajax_dialog_smscode : FBasePage
    {
        public string strMobile = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            strMobile = Request["mobile"];
        }
    }
}
