/*
 * Renders the contact page of the about section. On the first request it builds the section's
 * navigation list into strNav, with the contact item marked current. It also loads the stored
 * contact content into strValue for the markup to print. Both fields start empty on each request
 * and stay empty on postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Text;

namespace Maticsoft.Web.about
{
	/// <summary>
    /// contact 的摘要说明
	/// </summary>
    public partial class contact : FBasePage
	{
        public string strValue = "";
        public string strNav = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                initNavigation();
                initPage();
            }
        }

        private void initNavigation()
        {
            string strAbbreviation = "";
            // Without site settings, the first link shows only its prefix text with no
            // abbreviation.
            if (ASSystem != null)
            {
                strAbbreviation = ASSystem.abbreviation;
            }

            StringBuilder strNavigation = new StringBuilder();
            strNavigation.Append("<li>");
            strNavigation.Append("<a href=\"/about/us.aspx\">关于" + strAbbreviation + "</a><span></span>");
            strNavigation.Append("</li>");
            strNavigation.Append("<li class=\"current\">");
            strNavigation.Append("<a href=\"/about/contact.aspx\">联系方式</a><span></span>");
            strNavigation.Append("</li>");
            strNavigation.Append("<li><a href=\"/about/job.aspx\">工作机会</a><span></span></li>");
            strNavigation.Append("<li><a href=\"/about/terms.aspx\">用户协议</a><span></span></li>");
            strNavigation.Append("<li><a href=\"/about/privacy.aspx\">隐私声明</a><span></span></li>");
            strNav = strNavigation.ToString();
        }

        private void initPage()
        {
            Maticsoft.BLL.Page pbll = new Maticsoft.BLL.Page();
            // The content row is keyed by the fixed id about_contact.
            string strWhere = " id='about_contact'";

            DataSet ds = pbll.GetList(strWhere);

            // Each level is checked so that a missing result, table or row leaves strValue empty;
            // only the first row's Value column is used.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strValue = ds.Tables[0].Rows[0]["Value"].ToString();
                    }
                }
            }

        }
	}
}
