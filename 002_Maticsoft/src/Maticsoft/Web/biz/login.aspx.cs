using System;
using System.Collections.Generic;
using System.Web.Security;

namespace Maticsoft.Web.biz
{
    /// <summary>
    /// 商户登录: 核对 Partner 的用户名和密码, 写入 Cookie partnerid
    /// </summary>
    public class login : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.HttpMethod != "POST") return;
            string username = Utils.Helper.GetString(Request.Form["username"], string.Empty);
            string password = Utils.Helper.GetString(Request.Form["password"], string.Empty);
            List<Maticsoft.Model.Partner> list = new Maticsoft.BLL.Partner().GetModelList("Username=@Username", new System.Data.SqlClient.SqlParameter("@Username", username));
            // biz/settings 和后台商户编辑都存 md5(密码+PassWordKey)
            if (list.Count > 0 && password != "" && list[0].Password == FormsAuthentication.HashPasswordForStoringInConfigFile(password + PassWordKey, "md5"))
            {
                Utils.CookieHelper.SetCookie("partnerid", list[0].Id.ToString());
                Response.Redirect("index.aspx");
            }
            SetError("用户名或密码错误");
            Response.Redirect("login.aspx");
        }
    }
}
