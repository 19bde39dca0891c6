using System;
using System.Collections.Generic;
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
                case "teamsubscribe": Response.Write(WebSiteHelper.GetJson("已发送" + SendTeamMail(Helper.GetInt(Request["id"], 0)) + "封订阅邮件", "alert")); return;
                default: return;
            }
            Response.Write(WebSiteHelper.GetJson(WebSiteHelper.LoadPageString(dialog + "?" + Request.QueryString), "dialog"));
        }

        /// <summary>
        /// 群发订阅: 把项目邮件 (mail_subscribe_team.aspx) 发给项目所在城市的邮件订阅者, 返回发出的封数
        /// </summary>
        private int SendTeamMail(int teamid)
        {
            Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(teamid);
            if (team == null) return 0;
            int sent = 0;
            string error;
            foreach (Maticsoft.Model.Mailer m in new Maticsoft.BLL.Mailer().GetModelList(team.City_id != 0 ? " city_id=" + team.City_id : " 1=1"))
            {
                string body = WebSiteHelper.LoadPageString("~/mail_subscribe_team.aspx?mailid=" + m.Id + "&teamid=" + team.Id);
                if (SendMail(new List<string> { m.Email }, "今日团购：" + team.Title, body, out error)) sent++;
            }
            return sent;
        }
    }
}
