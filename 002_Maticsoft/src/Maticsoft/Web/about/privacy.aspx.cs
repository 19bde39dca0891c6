/*
 * Fills two public strings on the first, non-postback request. strNav gets the about-section
 * navigation list with the privacy link marked as current. strValue gets the body text from the
 * page row whose id is about_privacy. Postbacks leave both strings empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace Maticsoft.Web.about
{
    public class privacy : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        public string strNav = "";
        public string strValue = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            if (!Page.IsPostBack)
            {
                initNavigation();
                initPage();
            }
        }

        /// <summary>
        /// 导航的初始化
        /// </summary>
        private void initNavigation()
        {
            string strAbbreviation = "";
            // Without ASSystem, the first link shows only its fixed prefix and no site
            // abbreviation.
            if (ASSystem != null)
            {
                strAbbreviation = ASSystem.abbreviation;
            }

            StringBuilder strbHThead = new StringBuilder();
            strbHThead.Append("<li>");
            strbHThead.Append("<a href=\"/about/us.aspx\">关于" + strAbbreviation + "</a><span></span>");
            strbHThead.Append("</li>");
            strbHThead.Append("<li >");
            strbHThead.Append("<a href=\"/about/contact.aspx\">联系方式</a><span></span>");
            strbHThead.Append("</li>");
            strbHThead.Append("<li><a href=\"/about/job.aspx\">工作机会</a><span></span></li>");
            strbHThead.Append("<li><a href=\"/about/terms.aspx\">用户协议</a><span></span></li>");
            // Only this item carries the current class, so the privacy entry is the highlighted
            // one.
            strbHThead.Append("<li class=\"current\"><a href=\"/about/privacy.aspx\">隐私声明</a><span></span></li>");
            strNav = strbHThead.ToString();
        }
        /// <summary>
        /// 页面的初始化
        /// </summary>
        private void initPage()
        {
            BLL.Page bll = new BLL.Page();
            string sqlwhere = " id='about_privacy'";
            DataSet dsAbout = bll.GetList(sqlwhere);
            // Each level is checked, so a null result, no tables or no rows all leave strValue
            // empty. Only the first row's Value column is used.
            if (dsAbout != null)
            {
                if (dsAbout.Tables.Count > 0)
                {
                    if (dsAbout.Tables[0].Rows.Count > 0)
                    {
                        strValue = dsAbout.Tables[0].Rows[0]["Value"].ToString();
                    }
                }
            }
        }
    }        
}
