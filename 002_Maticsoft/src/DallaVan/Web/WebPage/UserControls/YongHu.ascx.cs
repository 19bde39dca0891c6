using System;
using System.Web.UI;

namespace DallaVan.Web.WebPage.UserControls
{
    /// <summary>
    /// 用户栏目的子菜单 (YongHu.ascx): 用户列表, 管理员列表
    /// </summary>
    public class YongHu : System.Web.UI.UserControl
    {
    }
}
