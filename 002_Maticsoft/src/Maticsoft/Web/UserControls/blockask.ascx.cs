/*
 * Side panel for product questions. OnLoad shows the question form only to authenticated users,
 * and UpdateView loads the three newest answered questions and the contact fields.
 * submit_ServerClick posts a new question for the team stored by UpdateView. Only UpdateView sets
 * teammodel, so the hosting page must call it during its own load, before the postback event runs;
 * otherwise submission fails with the empty-project message.
 */
using System;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using System.Collections.Generic;

namespace Maticsoft.Web.UserControls
{
    using Team = Maticsoft.Model.Team;
    /// <summary>
    /// 显示咨询侧边板块
    /// </summary>
    public class blockask : BaseUserControl
    {
        protected System.Web.UI.WebControls.Panel pask;
        protected System.Web.UI.HtmlControls.HtmlTextArea consult_content;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit commit;
        protected System.Web.UI.WebControls.Panel msg;
        protected System.Web.UI.WebControls.Literal ltMsg;
        protected string team_id = string.Empty;//项目ID

        protected string kefumsn = string.Empty;//QQmsn

        protected string kefuqq = string.Empty;//QQ号
        
        protected string sitename = string.Empty;//站点名称

        protected int askcount = 0;//咨询次数

        protected List<Ask> asks = new List<Ask>();//咨询描述

        protected Team teammodel = null;//项目信息
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both branches hide msg; only the authentication state decides whether the form panel
            // pask is shown.
            if (!this.Page.User.Identity.IsAuthenticated)
            {
                pask.Visible = false;
                msg.Visible = false;
            }
            else
            {
                pask.Visible = true;
                msg.Visible = false;
            }

        }

        /// <summary>
        /// 页面更新
        /// </summary>
        /// <param name="team">项目模型</param>
        /// <param name="show_all">是否显示</param>
        public void UpdateView(Team team, bool show_all)
        {
            if (team != null)
            {
                team_id = team.Id.ToString();
            }
            // The base filter keeps only questions that have a reply.
            string strWhere = "comment is not null ";
            if (team != null)
            {
                if (ASSystem != null)
                {
                    kefumsn = ASSystem.Kefumsn;//QQmsn
                    kefuqq = ASSystem.kefuqq;//客服QQ
                    sitename = ASSystem.sitename;//站点名称
                }
                // The list is limited to this team only when Teamask is 0 and show_all is false;
                // otherwise answered questions from every team are listed.
                if (ASSystem.Teamask == 0 && !show_all)
                    strWhere += " and team_id=" + team_id;//项目咨询或者首页的产品咨询
            }
            // Reads page 1 with a page size of 3 from the ask table, newest first. TotalRecords
            // counts every matching row, so 10 answered questions give askcount 10 while asks
            // holds 3 entries.
            Maticsoft.DBUtility.Pagers pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", strWhere, "Create_time desc", 1, 3,"ask");//按照首页的数量显示咨询次数
            teammodel = team;//项目更新
            askcount = pager.TotalRecords;//咨询数量
            Maticsoft.BLL.Ask bll = new Maticsoft.BLL.Ask();
            asks = bll.DataTableToList(pager.MyData);//转换为咨询列表
        }
        /// <summary>
        /// 提交咨询
        /// </summary>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            string strerror = string.Empty;
            // Without a current user record the question is refused.
            if (AsUser == null)
            {
                strerror = "用户名失效,请重新登录！";
            }
            else
            {
                if (teammodel != null)
                {
                    int cityid = 0;
                    if (CurrentCity != null)
                        cityid = CurrentCity.Id;
                    // Content containing either angle bracket is rejected before it is submitted.
                    if (consult_content.Value.IndexOf("<") != -1 || consult_content.Value.IndexOf(">") != -1)
                    {
                        strerror = "不允许输入非法字符，提交失败!";
                    }
                    else
                    {
                        strerror = Utils.ActionHelper.User_SubmitAsk(teammodel.Id, AsUser.Id, cityid, consult_content.Value);//进行咨询
                    }
                }
                else
                {
                    strerror = "项目不能为空";
                }
            }
            // An empty string from User_SubmitAsk means success; any other text is shown as the
            // error.
            if (strerror == string.Empty)//提交成功
            {
                pask.Visible = false;
                msg.Visible = true;
                SetSuccess("您的问题已成功提交，客服很快就会回复的，稍等一会儿再来看吧。");
                // Redirecting to the same URL turns the postback into a fresh request, so a
                // refresh does not resubmit. The panel visibility set above does not survive,
                // since OnLoad runs again.
                Response.Redirect(Request.Url.AbsoluteUri);
                Response.End();
            }
            else
            {
                SetError(strerror);
                Response.Redirect(Request.Url.AbsoluteUri);//重新载入当前页
                Response.End();
            }
        }
    }
}
