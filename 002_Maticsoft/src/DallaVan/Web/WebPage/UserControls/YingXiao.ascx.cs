/*
 * Marks this navigation control's item as current. The host page sets Select before the control's
 * Load runs, because a page's OnLoad precedes its child controls' Load. Page_Load then turns
 * Select into an attribute string that the markup reads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DallaVan.Web.WebPage.UserControls
{
    public partial class YingXiao : System.Web.UI.UserControl
    {
        public string value;

        private string _Select;
        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Select == "shuju")
            {
                value = "class='current'";
            }
            else
            {
                value = "";
            }
        }
    }
}
