/*
 * Marks one menu item as current. The hosting page sets Select before load, and Page_Load adds the
 * class "current" to the matching element. A null or unrecognized value highlights the order item.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DallaVan.Web.UserControls
{
    public class MyWebside : System.Web.UI.UserControl
    {
        protected HtmlGenericControl coupon;
        protected HtmlGenericControl order;
        protected HtmlGenericControl account;
        protected HtmlGenericControl credit;
        protected HtmlGenericControl settings;
        public string style = "";
        private string _Select;
        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            switch (Select)
            {
                case "coupon":
                    coupon.Attributes.Add("class", "current");
                    break;
                case "order":
                    order.Attributes.Add("class", "current");
                    break;
                // The "refer" key highlights the account element, not an element named after the
                // key.
                case "refer":
                    account.Attributes.Add("class", "current");
                    break;
                case "credit":
                    credit.Attributes.Add("class", "current");
                    break;
                case "settings":
                    settings.Attributes.Add("class", "current");
                    break;
                // The default branch covers null and any unknown key, so exactly one item is
                // always marked.
                default:
                    order.Attributes.Add("class", "current");
                    break;
            }

        }
    }
}
