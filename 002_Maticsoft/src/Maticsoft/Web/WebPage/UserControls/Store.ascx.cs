/*
 * User control whose load handler only hands off to the base UserControl load and adds no behavior
 * of its own.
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
    /// <summary>
    /// 商户中心
    /// </summary>
    public class ShangHu : System.Web.UI.UserControl
    {
        /// <summary>
        /// 页面的初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Calling the base keeps the Load event raised for any handlers attached to it.
            base.OnLoad(e);
          
        }
    }
}
