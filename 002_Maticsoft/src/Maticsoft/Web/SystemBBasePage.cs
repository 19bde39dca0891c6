using System;

namespace Maticsoft.Web
{
    /// <summary>
    /// 系统设置类后台页面的基类: 只有超级管理员可以进入
    /// </summary>
    public class SystemBBasePage : BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(Utils.WebSiteHelper.GetReferUrl());
                Response.End();
            }
        }
    }
}
