using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Model;

namespace Maticsoft.Web.AjaxPage
{
    public partial class manage_ajax_dialog_miscsms : SystemBBasePage
    {
        public string mobile = "";
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Request["v"] != null)
            {
                mobile = Request["v"].ToString();
            }            

        }
        #endregion
    }
}
