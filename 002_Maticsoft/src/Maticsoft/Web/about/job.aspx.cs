/*
 * Renders the "job opportunities" page in the about section. On first load, initNavigation builds
 * the section's link list into strNav with this page marked current, and initPage loads the page
 * body into strValue. The body comes from the Value column of the Page row whose id is about_job.
 * The markup reads both public strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;


namespace Maticsoft.Web.about
{
    public class job : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// strValue stays empty when no matching Page row exists.
        /// </summary>
        public string strValue = "";
        public string strNav = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack)
            {
                initNavigation();
                initPage();
            }
        }

        private void initNavigation()
        {
            // The site abbreviation from the settings becomes part of the "About …" link text, and
            // it stays empty when ASSystem is null.
            string abbreviation = "";
            if (ASSystem != null)
            {
                abbreviation = ASSystem.abbreviation;
            }
            StringBuilder strHTML = new StringBuilder();
            strHTML.Append("<li>");
            strHTML.Append("<a href=\"/about/us.aspx\">关于" + abbreviation + "</a><span></span>");
            strHTML.Append("</li>");
            strHTML.Append("<li >");
            strHTML.Append("<a href=\"/about/contact.aspx\">联系方式</a><span></span>");
            strHTML.Append("</li>");
            // Only this item gets class="current", which marks the job page as the active one.
            strHTML.Append("<li class=\"current\"><a href=\"/about/job.aspx\">工作机会</a><span></span></li>");
            strHTML.Append("<li><a href=\"/about/terms.aspx\">用户协议</a><span></span></li>");
            strHTML.Append("<li><a href=\"/about/privacy.aspx\">隐私声明</a><span></span></li>");
            strNav = strHTML.ToString();
        }

        private void initPage()
        {
            Maticsoft.BLL.Page bll = new Maticsoft.BLL.Page();
            string strWhere = " id='about_job'";
            DataSet ds = bll.GetList(strWhere);
            // Each nested check covers a null DataSet, a DataSet with no tables, or a table with
            // no rows. Only the first row's Value column is used.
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
