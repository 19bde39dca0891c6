using System;

namespace DallaVan.Web.WebPage.UserControls
{
    /// <summary>
    /// 优惠券子菜单 (Youhui.ascx): the coupon and card pages declare it; its tabs are plain links.
    /// </summary>
    public class Youhui : System.Web.UI.UserControl
    {
    }
}
