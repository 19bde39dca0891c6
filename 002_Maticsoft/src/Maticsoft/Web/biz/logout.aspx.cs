/*
 * On first load it calls ClearCookie, queues a success message and redirects to the merchant login
 * page.
 */
using System;
using Utils;
namespace Maticsoft.Web.biz
{
    public partial class logout : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                this.ClearCookie();
                SetSuccess("退出商户管理成功！");
                Response.Redirect("login.aspx");
            }

        }
    }
}
