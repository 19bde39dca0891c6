/*
 * Shows the signed-in user's pending invitations, meaning Invite rows with Pay='N', ten per page.
 * initText redirects anonymous visitors to Login.aspx and resolves the username to a user ID. It
 * then calls initList to render the rows and the pager count, and sets strWebSite for the markup.
 * Paging reruns initText, so the same lookup feeds the newly chosen page.
 */
using System;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Text;
using System.Data;
using System.Web;

namespace Maticsoft.Web.account
{
	/// <summary>
    /// referpending 的摘要说明
	/// </summary>
    public partial class referpending : FBasePage
	{

        public string strWebSite = "";
        public string strUserID = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MyWebside1.Select = "refer";
            //在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                initText();
            }
        }

        private void initText()
        {
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                // Response.Redirect ends the current response by default, so the lookup below runs
                // only for a named user.
                Response.Redirect("Login.aspx");
            }

            DataSet ds = new DataSet();
            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
            string strUsername = Page.User.Identity.Name;
            string strUrl = Request.Url.AbsolutePath;

            // Single quotes in the name are doubled before going into the filter text; if no row
            // matches, strUserID stays empty.
            ds = ubll.GetList(" Username='" + strUsername.Replace("'", "''") + "'");

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strUserID = ds.Tables[0].Rows[0]["ID"].ToString();
                    }
                }
            }

            initList(strUserID);

            // This is the scheme, host and port of the current request, without the path.
            strWebSite = Request.Url.GetLeftPart(UriPartial.Authority);
        }

        private void initList(string strUserID)
        {
            StringBuilder strList = new StringBuilder();
            strList.Append("<tr>");
            strList.Append("<th class=\"style1\">用户</th>");
            strList.Append("<th width=\"200\">邀请时间</th>");
            strList.Append("<th width=\"200\">过期时间</th>");
            strList.Append("</tr>");

            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();

            int totalCount;
            string sqlWhere = " Pay='N' and User_id=" + strUserID;
            // Requests ten rows for the pager's current page, ordered by Create_time descending;
            // totalCount later sets the pager's record count.
            DataSet ds = DbHelperSQL.Page(10, pager.CurrentPageIndex, "Invite", sqlWhere, " Create_time desc", "*", out totalCount);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            // Row styling alternates: even indexes, starting with the first row,
                            // get class alt.
                            if (i % 2 != 0)
                                strList.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                            else
                                strList.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");

                            //绑定用户名
                            Maticsoft.Model.UserInfo invitedUser = ubll.GetModel(int.Parse(dr["Other_user_id"].ToString()));
                            if (invitedUser != null)
                            { strList.Append("<td class=\"style1\">" + HttpUtility.HtmlEncode(invitedUser.Username) + "</td>"); }
                            else
                            { strList.Append("<td class=\"style1\"></td>"); }
                            strList.Append("<td>" + dr["Create_time"].ToString() + "</td>");
                            // The expiry shown is seven days after creation, e.g. created on the
                            // 1st means expiring on the 8th at the same time of day.
                            strList.Append("<td>" + DateTime.Parse(dr["Create_time"].ToString()).AddDays(7).ToString() + "</td>");

                            strList.Append("</tr>");

                        }

                    }
                }
            }

            ltRefer.Text = strList.ToString();

            pager.RecordCount = totalCount;
        }

        /// <summary>
        /// Rebuilds the list so initList reads the pager's CurrentPageIndex for the page just
        /// chosen.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initText();
        }
	}
}
