using System;

namespace Maticsoft.Web
{
    /// <summary>
    /// 后台页面的基类: 只有管理员可以进入, 其他人转到登录页
    /// </summary>
    public class BBasepage : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsManage)
            {
                SetError("请先以管理员身份登录");
                SetRefer(Request.Url.AbsoluteUri);
                Response.Redirect("~/account/Login.aspx");
                Response.End();
            }
        }
    }
}
