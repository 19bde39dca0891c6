using System;
using System.Collections.Generic;
using System.Web.Security;

namespace Maticsoft.Web.account
{
    /// <summary>
    /// 登录 (/account/Login.aspx): 用户名或 Email 加密码, 按注册时的方式校验 (MD5(密码+PassWordKey), Enable='Y'),
    /// 成功后回到 SetRefer 记下的地址
    /// </summary>
    public class login : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTitle("登录");
            if (Request.HttpMethod != "POST") return;
            string name = Server.HtmlEncode(Utils.Helper.GetString(Request.Form["username"], "").Trim());
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile(Utils.Helper.GetString(Request.Form["password"], "") + PassWordKey, "md5");
            BLL.UserInfo bll = new BLL.UserInfo();
            List<Model.UserInfo> list = bll.GetModelList("(Username=@Name or Email=@Name) and Password=@Password and Enable='Y'",
                new System.Data.SqlClient.SqlParameter("@Name", name), new System.Data.SqlClient.SqlParameter("@Password", password));
            if (list.Count == 0)
            {
                SetError("用户名或密码错误");
                Response.Redirect("Login.aspx");
            }
            Model.UserInfo user = list[0];
            FormsAuthentication.SetAuthCookie(user.Username, false);
            Session["UserName"] = user.Username;
            bll.UpdateLoginInfo(user.Id, Request.UserHostAddress, DateTime.Now.ToString());
            Session[admin] = user.Manager == "Y" ? user.Id.ToString() : null;
            Response.Redirect(Utils.WebSiteHelper.GetReferUrl());
        }
    }
}
