/*
 * Ajax endpoint whose load only runs the base page's load and writes nothing itself.
 */
using System;
using System.Data.SqlClient;
using Maticsoft.Web;
namespace Maticsoft.Web.ajax
{
    public class order : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
    }
}
