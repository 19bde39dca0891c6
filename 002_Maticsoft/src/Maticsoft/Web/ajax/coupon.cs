using System;
using System.Collections.Generic;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// 后台优惠券: action=sms 把优惠券编号和密码重新以短信发给持券用户 (/ajax/coupon.aspx?action=sms&amp;id=)
    /// </summary>
    public class coupon : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (GetCookie(admin) == string.Empty)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
                return;
            }
            if (Request["action"] != "sms") return;
            List<Maticsoft.Model.Coupon> list = new Maticsoft.BLL.Coupon().GetModelList("Id=@Id", new System.Data.SqlClient.SqlParameter("@Id", Helper.GetString(Request["id"], string.Empty)));
            if (list.Count == 0)
            {
                Response.Write(WebSiteHelper.GetJson("优惠券不存在", "alert"));
                return;
            }
            Maticsoft.Model.Coupon c = list[0];
            Maticsoft.Model.UserInfo user = new Maticsoft.BLL.UserInfo().GetModel(c.User_id);
            Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(c.Team_id);
            List<string> mobiles = new List<string>();
            mobiles.Add(user == null ? "" : user.Mobile);
            string content = "您好，你在" + (ASSystem == null ? "" : ASSystem.sitename) + "获得" + (team == null ? "" : team.Title) + "的优惠券：" + c.Id + "密码: " + c.Secret + " 有效期至: " + c.Expire_time.ToString("yyyy年MM月dd日") + " 请及时使用";
            Response.Write(WebSiteHelper.GetJson(SendSMS(mobiles, content) ? "短信发送成功" : "短信发送失败", "alert"));
        }
    }
}
