/*
 * Guards team-section pages: after the base load, a user who fails both
 * CheckUserAuth(BasePage.team) and IsSupper gets an error and is redirected back.
 */
using System;

namespace Maticsoft.Web
{
    public class TeamBBasePage : BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!CheckUserAuth(BasePage.team)&&!IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(Utils.WebSiteHelper.GetReferUrl());
                Response.End();
            }
        }
    }
}
