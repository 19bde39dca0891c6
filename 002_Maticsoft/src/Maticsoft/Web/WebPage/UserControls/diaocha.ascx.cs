/*
 * Converts the string set on Select into a number in the public value field when the control
 * loads.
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
    public partial class DiaoCha : System.Web.UI.UserControl
    {
        public int value;
        private string _Select;
        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Select must be set before OnLoad. Matching is exact and case-sensitive, so "index"
            // gives 1 while "Index", null or any other text falls to 4.
            switch (Select)
            {
                case "index":
                    value = 1;
                    break;
                case "Fankui":
                    value = 2;
                    break;
                case "Wenti":
                    value = 3;
                    break;
                default:
                    value = 4;
                    break;
            }
        }
    }
}
