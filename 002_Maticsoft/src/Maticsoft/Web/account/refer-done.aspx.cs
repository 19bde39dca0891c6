/*
 * Lists a signed-in user's successful referrals. It finds the user's id from the login name, then
 * reads one page of that user's Invite rows with a non-zero Credit, newest first. These are
 * rendered as table rows into ltRefer. Each row shows the invited user's name and the deal title,
 * both looked up per row, plus the purchase time and credit. A page change reruns the same path
 * from initText.
 */
using System;
using System.Data;
using Maticsoft.DBUtility;
using System.Text;

namespace Maticsoft.Web.account
{
    /// <summary>
    /// 成功邀请人员
    /// </summary>
    public class referdone : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected System.Web.UI.WebControls.Literal ltRefer;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected UserControls_CFooterControl CFooterControl1;

        public string strWebSite = "";
        public string strUserID = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set on every request, postbacks included, so the side menu marks the refer entry.
            MyWebside1.Select = "refer";
            if (!Page.IsPostBack)
            {
                initText();
            }
        }

        /// <summary>
        /// 页面的初始化
        /// </summary>
        private void initText()
        {
            // Visitors who are not authenticated are sent to Login.aspx before any lookup.
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            DataSet ds = new DataSet();
            BLL.UserInfo bll = new BLL.UserInfo();
            string strUserName = Page.User.Identity.Name;
            string strurl = Request.Url.AbsolutePath;

            ds = bll.GetList(" Username='" + strUserName.Replace("'", "''") + "'");
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is used. With no match, strUserID stays
                        // empty and is passed on as it is.
                        strUserID = ds.Tables[0].Rows[0]["ID"].ToString();
                    }
                }
            }
            initList(strUserID);

            strWebSite = Request.Url.GetLeftPart(UriPartial.Authority);
        }

        private void initList(string strUserID)
        {
            StringBuilder strbList = new StringBuilder();
            strbList.Append("<tr>");
            strbList.Append("<th width=\"120\">被邀用户</th>");
            strbList.Append("<th width=\"305\">项目名称</th>");
            strbList.Append("<th width=\"150\">购买时间</th>");
            strbList.Append("<th width=\"40\">返利</th>");
            strbList.Append("</tr>");
            BLL.UserInfo bllUser = new BLL.UserInfo();
            BLL.Team bllTeam = new BLL.Team();
            int itotalrecords = 0;

            // Only invites that earned a credit are listed. The user id is appended to the filter
            // unquoted.
            string strWhere = "   Credit !=0 and User_id=" + strUserID;
            // Fetches 10 rows for the pager's current page, ordered by Create_time descending.
            // itotalrecords receives the total number of matching rows.
            DataSet ds = DbHelperSQL.Page(10, pager.CurrentPageIndex, "Invite", strWhere, " Create_time desc", "*", ref itotalrecords);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            //取出每用户信息
                            DataRow inviteRow = ds.Tables[0].Rows[i];

                            //如果是单数行
                            if (i % 2 != 0)
                            {
                                // Odd indexes get a plain row and even ones the alt class, so the
                                // first row (index 0) carries alt. The invite id becomes part of
                                // the row's element id.
                                strbList.Append("<tr  id='team-list-id-" + inviteRow["id"] + "'>");
                            }
                            //如果是双数行
                            else
                            {
                                strbList.Append("<tr class=\"alt\"  id='team-list-id-" + inviteRow["id"] + "'>");
                            }

                            #region 用户
                            // Each row costs one user lookup and one deal lookup. A missing model
                            // leaves its cell empty.
                            Model.UserInfo modelUserInfo = bllUser.GetModel(int.Parse(inviteRow["Other_user_id"].ToString()));
                            if (modelUserInfo != null)
                            {
                                // Names and titles are HTML-encoded, while Buy_time and Credit are
                                // written in their plain string form.
                                strbList.Append("<td class=\"style1\">" + Server.HtmlEncode(modelUserInfo.Username) + "</td>");
                            }
                            else
                            {
                                strbList.Append("<td class=\"style1\"></td>");
                            }
                            #endregion

                            #region 项目
                            Model.Team modelTeam = bllTeam.GetModel(int.Parse(inviteRow["Team_id"].ToString()));
                            if (modelTeam != null)
                            {
                                strbList.Append("<td>" + Server.HtmlEncode(modelTeam.Title) + "</td>");
                            }
                            else
                            {
                                strbList.Append("<td></td>");
                            }
                            #endregion

                            strbList.Append("<td>" + inviteRow["Buy_time"].ToString() + "</td>");
                            strbList.Append("<td>" + inviteRow["Credit"].ToString()+ "</td>");
                            strbList.Append("</tr>");
                        }
                    }
                }
            }
            // Set after the loop, so the pager gets the total even when no rows came back.
            pager.RecordCount = itotalrecords;
            ltRefer.Text = strbList.ToString();
        }
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // Reruns the whole lookup, this time with the pager's new CurrentPageIndex.
            initText();
        }
    }
}
