using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.AjaxPage
{
    public partial class ajax_dialog_smssuc : FBasePage
    {
        protected string cityname = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            if (CurrentCity != null)
            {
                cityname = CurrentCity.Name;
            }
        }
    }
}
