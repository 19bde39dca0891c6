/*
 * User control whose OnLoad only calls the base implementation, adding no behaviour of its own.
 */
namespace Maticsoft.Web.WebPage
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Dingdan : System.Web.UI.UserControl
    {
        protected override void OnLoad(EventArgs e)
                {

                    base.OnLoad(e);

                }}}
