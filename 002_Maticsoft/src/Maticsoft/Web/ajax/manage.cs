using System;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// 后台弹出框: 按 action 载入对应的对话框页, 原样转交参数
    /// </summary>
    public class manage : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (GetCookie(admin) == string.Empty)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
                return;
            }
            string dialog;
            switch (Helper.GetString(Request["action"], string.Empty))
            {
                case "orderview": dialog = "~/webpage/ajaxPage/WebForm1.aspx"; break;
                case "userview": dialog = "~/webpage/ajaxPage/ajax_user.aspx"; break;
                case "categoryedit": dialog = "~/webpage/ajaxPage/NewType.aspx"; break;
                case "authorization": dialog = "~/webpage/ajaxPage/Ajax_Manager_Type.aspx"; break;
                case "teamdetail": dialog = "~/ajaxpage/manage_ajax_dialog_teamdetail.aspx"; break;
                default: return;
            }
            Response.Write(WebSiteHelper.GetJson(WebSiteHelper.LoadPageString(dialog + "?" + Request.QueryString), "dialog"));
        }
    }
}
