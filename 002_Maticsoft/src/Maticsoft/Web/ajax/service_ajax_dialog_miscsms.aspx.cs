/*
 * Dispatches small admin AJAX requests by action and answers each with a JSON command. Requests
 * without the admin cookie get a login alert. sms returns a rendered dialog page. smssend texts
 * the content to the number in v and calls call_succ or call_fail. link returns the friendly-link
 * dialog, for an existing link when id is positive, but only to users with the help right or super
 * status. Any other action writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;


namespace Maticsoft.Web.ajax
{
    public partial class misc : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Missing values fall back to an empty string or 0, so a request without id opens the
            // link dialog with no id.
            string vAction = Helper.GetString(Request["action"], string.Empty);
            int vId = Helper.GetInt(Request["id"], 0);
            string vValue = Helper.GetString(Request["v"], string.Empty);
            // Login is judged only by whether the cookie named by admin is non-empty.
            if (GetCookie(admin) == string.Empty)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
            }
            else
            {
                string strDialog;
                if ("sms" == vAction)
                {
                    strDialog = WebSiteHelper.LoadPageString("~/ajaxpage/manage_ajax_dialog_miscsms.aspx?v=" + vValue);
                    Response.Write(WebSiteHelper.GetJson(strDialog, "dialog"));
                }
                else if ("smssend" == vAction)
                {
                    string strmobile = vValue; //得到手机号码
                    string strcontent = Convert.ToString(Request["content"]); //短信内容
                    List<string> list = new List<string>();
                    list.Add(strmobile);
                    // SendSMS receives a one-entry list that holds the number from v.
                    if (SendSMS(list, strcontent) == true)
                    {
                        Response.Write(WebSiteHelper.GetJson("call_succ()", "eval"));
                    }
                    else
                    {
                        Response.Write(WebSiteHelper.GetJson("call_fail('短信发送失败')", "eval"));
                    }
                }
                else if ("link"==vAction)
                {
                    // Access is refused only when the user has neither the help right nor super
                    // status.
                    if (!CheckUserAuth(BasePage.help) && !IsSupper)
                    {
                        Response.Write(WebSiteHelper.GetJson("您不具备客服管理员权限", "alert"));
                    }
                    else
                    {
                        if (vId > 0)
                        {
                            strDialog = WebSiteHelper.LoadPageString("~/webpage/ajaxPage/YouqingLianjie.aspx?id=" + vId);
                            Response.Write(WebSiteHelper.GetJson(strDialog, "dialog"));
                        }
                        else
                        {
                            strDialog = WebSiteHelper.LoadPageString("~/webpage/ajaxPage/YouqingLianjie.aspx");
                            Response.Write(WebSiteHelper.GetJson(strDialog, "dialog"));
                        }
                    }
                }
            }
        }
    }
}
