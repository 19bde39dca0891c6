/*
 * Side panel for business contact details; on load it copies the site name from ASSystem into
 * sitename when ASSystem is present, otherwise leaving it empty.
 */
using System;
using System.Web.UI.WebControls;
using Maticsoft.Model;

namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// 显示商家联系信息的侧边模块。
    /// </summary>
    public class blockbusiness : BaseUserControl
    {
         protected string sitename = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                sitename = ASSystem.sitename;
            }
        }
    }
}
