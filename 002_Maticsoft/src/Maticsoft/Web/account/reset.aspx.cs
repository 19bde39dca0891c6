using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.Security;

namespace Maticsoft.Web.account
{
    /// <summary>
    /// 重设密码: 找回密码邮件中的链接, code 为 repass.aspx 存下的 Secret
    /// </summary>
    public class reset : FBasePage
    {
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string code = Utils.Helper.GetString(Request["code"], string.Empty);
            BLL.UserInfo bll = new BLL.UserInfo();
            List<Model.UserInfo> users = new List<Model.UserInfo>();
            if (code != "") users = bll.GetModelList("Secret=@Secret", new SqlParameter("@Secret", code));
            if (users.Count == 0)
            {
                SetError("重设密码的链接无效！"); Response.Redirect("repass.aspx");
            }
            if (IsPostBack)
            {
                string strPassword = Utils.Helper.GetString(Request.Form["password"], string.Empty).Trim();
                if (strPassword == "" || !strPassword.Equals(Utils.Helper.GetString(Request.Form["passwordconfirm"], string.Empty).Trim()))
                {
                    SetError("密码不能为空，且两次输入须一致！"); Response.Redirect("reset.aspx?code=" + Server.UrlEncode(code));
                }
                users[0].Password = FormsAuthentication.HashPasswordForStoringInConfigFile(strPassword + PassWordKey, "md5");
                bll.Update(users[0]);
                SetSuccess("密码重设成功，请用新密码登录！"); Response.Redirect("Login.aspx");
            }
        }
    }
}
