/*
 * Sets value to a class attribute string on load when Select equals one exact key, and to an empty
 * string otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.WebPage.UserControls
{
    public partial class Index : System.Web.UI.UserControl
    {

        public string value;
        private string _Select;
        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);//数据备份
            // Any other Select, including null or empty, leaves value as an empty string, so no
            // attribute text is produced.
            if (Select != null && Select != "" && Select == ("Index_ShujuBeifen"))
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
