/*
 * User control code-behind whose Page_Load is empty, so the control adds no server-side behaviour
 * of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.DBUtility;

namespace DallaVan.Web.WebPage.UserControls
{
    public class SheZhi_GuangGao : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
