using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using Maticsoft.BLL;
using System.Text;
using System.Data;
using Maticsoft.DBUtility;

using Maticsoft.Model;
using Utils;
using Maticsoft.BLL.Tools;

namespace Maticsoft.Web.team
{
    public class ask : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Maticsoft.Web.UserControls.blockshare blockshare1;
        protected System.Web.UI.WebControls.Literal ltAsk;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.Panel pask;
        protected System.Web.UI.HtmlControls.HtmlInputHidden parent_id;
        protected System.Web.UI.HtmlControls.HtmlTextArea consult_content;
        protected System.Web.UI.HtmlControls.HtmlInputHidden team_id;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit commit;
        protected System.Web.UI.WebControls.Literal ltMsg;
        protected System.Web.UI.WebControls.Panel PLogin;
        protected Maticsoft.Web.UserControls.blockinvite blockinvite1;
        protected UserControls_CFooterControl CFooterControl1;

        protected NameValueCollection order = new NameValueCollection();

        public string strAbbreviation = "";

        public string strTeamID = "";

        public string strTeamTitle = "";
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();


        public Maticsoft.Model.Team m_team = null;


        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                if (this.Page.User.Identity.Name == "")
                {
                    pask.Visible = false;
                    PLogin.Visible = true;
                }
                else
                {
                    pask.Visible = true;
                    PLogin.Visible = false;
                }
                initWebName();
                initPage();
            }
        }
        private void initPage()
        {
            if ((Request["id"] == null) || (Request["id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
            }
            else
            {
                if (Utility.IsNum(Request["id"].ToString()))
                {
                    strTeamID = Request["id"].ToString();
                }
                else
                {
                    
                    SetSuccess("您输入的参数非法");
                    Response.Redirect("/index.aspx");
                    return;

                }
            }
            if ((Request["type"] != null) && (Request["type"].ToString() != ""))
            {
                pask.Visible = false;
                ltMsg.Text = "<div id=\"consult-add-succ\" ><p>您的问题已成功提交，客服MM很快就会回复的，稍等一会儿再来看吧。</p><p><a href=\"/team.aspx?id=" + strTeamID + "\">返回本团购</a>，或<a id=\"consult-add-more\" href=\"ask.aspx?id=" + strTeamID + "\">还有其他问题？</a></p></div>";
            }
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            m_team = bll.GetModel(int.Parse(strTeamID));
            if (m_team != null)
            {
                strTeamTitle = m_team.Title;
                team_id.Value = strTeamID;
            }

            initList(strTeamID);

        }
        private void initList(string strTeamID)
        {
            string strWhere = "";
            if (ASSystem.Teamask == 0)
                strWhere = "Team_id=" + strTeamID;
            else
            {
                strWhere = "  Comment is not null ";
            }
            StringBuilder strHtml = new StringBuilder();
            int recordCount = 0;
            DataSet ds = DbHelperSQL.Page(10, pager.CurrentPageIndex, "ask", strWhere, " Create_time desc", "*", out recordCount);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            if ((dr["Comment"] != null) && (dr["Comment"].ToString() != ""))
                            {
                                strHtml.Append("<li id=\"ask-entry-" + dr["id"].ToString() + "\" >");
                                strHtml.Append("<div class=\"item\">");
                                Maticsoft.BLL.UserInfo userInfoBll = new Maticsoft.BLL.UserInfo();
                                Maticsoft.Model.UserInfo usermodel = userInfoBll.GetModel(int.Parse(dr["User_id"].ToString()));
                                strHtml.Append("<p class=\"user\"><strong>" + usermodel.Username + "</strong><span>" + DateTime.Parse(dr["Create_time"].ToString()).ToString("yy-MM-dd") + "</span></p>");
                                strHtml.Append("<div class=\"clear\"></div>");
                                strHtml.Append("<p class=\"text\">" + Server.HtmlEncode(dr["Content"].ToString()) + "</p>");
                                strHtml.Append("<p class=\"reply\"><strong>回复：</strong>" + dr["Comment"] + "</p>");
                                strHtml.Append("</div>");
                                strHtml.Append("</li>");
                            }
                        }
                    }
                }
            }
            ltAsk.Text = strHtml.ToString();
            pager.RecordCount = recordCount;
        }
        private void initWebName()
        {
            Maticsoft.BLL.System sysBll = new Maticsoft.BLL.System();
            string strWhere = "";
            DataSet ds = sysBll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if ((ds.Tables[0].Rows[0]["abbreviation"] == null) || (ds.Tables[0].Rows[0]["abbreviation"].ToString() == ""))
                        {
                            strAbbreviation = "示例商城";
                        }
                        else
                        {
                            strAbbreviation = ds.Tables[0].Rows[0]["abbreviation"].ToString();
                        }
                    }
                }
            }
        }
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            if (consult_content.Value == "")
            {
                SetError("问题不能为空，请输入您的问题！");
                Response.Redirect("ask.aspx?id=" + team_id.Value);
            }
            else
            {
                Maticsoft.BLL.Ask bll = new Maticsoft.BLL.Ask();
                Maticsoft.Model.Ask model = new Maticsoft.Model.Ask();
                model.Team_id = int.Parse(team_id.Value);
                string strUsername = this.Page.User.Identity.Name;
                Maticsoft.BLL.UserInfo userInfoBll = new Maticsoft.BLL.UserInfo();
                string strWhere = "";
                strWhere = string.Format(" Username='{0}'", (strUsername ?? string.Empty).Replace("'", "''"));

                DataSet ds = userInfoBll.GetList(strWhere);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            model.User_id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                        }
                    }
                }
                model.Content = consult_content.Value;

                if ((consult_content.Value.IndexOf("<") != -1) || (consult_content.Value.IndexOf(">") != -1))
                {
                    SetError("输入非法字符，提交失败!");
                    Response.Redirect("ask.aspx?id=" + team_id.Value);
                }
                else
                {
                    model.Create_time = DateTime.Now;
                    bll.Add(model);
                    Response.Redirect("ask.aspx?id=" + team_id.Value + "&type=0");
                }
            }
        }
    }
}
