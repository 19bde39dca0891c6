/*
 * User control with an empty Page_Load handler, so it adds no code-behind behavior.
 */
using System;
using System.Web.UI;

namespace DallaVan.Web.WebPage.UserControls
{
    public class Tongji : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
