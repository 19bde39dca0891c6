using System;

namespace Maticsoft.Web.WebPage.UserControls
{
    /// <summary>
    /// 项目管理子菜单 (Project.ascx): the deal pages declare it; its tabs are plain links.
    /// </summary>
    public class Project : System.Web.UI.UserControl
    {
    }
}
