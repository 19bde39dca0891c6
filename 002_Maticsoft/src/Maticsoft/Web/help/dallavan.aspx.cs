/*
 * Shows a help page about the site. On the first GET it builds the help navigation list as HTML,
 * loads the stored page body with id help_dallavan, and reads the site abbreviation from the
 * system table. The results are kept in three public strings. On a postback none of the three
 * loaders run, so all three strings stay empty.
 */
using System;
using System.Text;
using System.Web;

namespace Maticsoft.Web.help
{
    public class dallavan : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blockvote blockvote1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// HTML li items for the help menu, built by initNavigation.
        /// </summary>
        public string strNav = "";
        /// <summary>
        /// Raw page body from the Value column; it is not encoded here, so any markup it holds is
        /// kept as written.
        /// </summary>
        public string strValue = "";
        /// <summary>
        /// Site short name from the first system row, or the fixed default when that column is
        /// empty.
        /// </summary>
        public string strWebName = "";


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SetTitle("团购达人");
            // The loaders run only on the first request; the strings are not kept across a
            // postback.
            if (!this.Page.IsPostBack)
            {
                this.initNavigation();
                this.initPage();
                this.initWebName();
            }
        }

        /// <summary>
        /// 初始化导航
        /// </summary>
        private void initNavigation()
        {
            StringBuilder strLi = new StringBuilder();
            string sysName = "";
            // With no ASSystem, the menu labels are built with an empty name in place of the
            // abbreviation.
            if (ASSystem != null)
            {
                sysName = ASSystem.abbreviation;
            }
            strLi.Append("<li  ><a href=\"/help/tour.aspx\">玩转" + sysName + "</a><span></span></li>");
            strLi.Append("<li><a href=\"/help/faqs.aspx\">常见问题</a><span></span></li>");
            // The current class marks this page's own entry in the menu.
            strLi.Append("<li class=\"current\" ><a href=\"/help/dallavan.aspx\">什么是" + sysName + "</a><span></span></li>");
            strLi.Append("<li ><a href=\"/help/api.aspx\">开发api</a><span></span></li>");
            strNav = strLi.ToString();
        }

        private void initPage()
        {
            Maticsoft.BLL.Page bll = new Maticsoft.BLL.Page();
            // The filter text is handed to GetList as a where clause; it selects the one stored
            // page with this id.
            string strwhere = " id='help_dallavan'";
            System.Data.DataSet ds = bll.GetList(strwhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used; no row, table or DataSet leaves strValue
                        // empty.
                        strValue = ds.Tables[0].Rows[0]["Value"].ToString();
                    }
                }
            }
        }
        private void initWebName()
        {
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();

            // An empty filter asks GetList for every system row; only the first is read below.
            string strwhere = "";

            System.Data.DataSet ds = bll.GetList(strwhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A DataRow indexer gives DBNull rather than null for a database NULL, and
                        // DBNull.ToString() is empty, so the second test is the one that catches
                        // NULL.
                        if (ds.Tables[0].Rows[0]["abbreviation"] == null || ds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                        {
                            strWebName = "示例网站";
                        }
                        else
                        {
                            strWebName = ds.Tables[0].Rows[0]["abbreviation"].ToString();
                        }
                    }
                }
            }

        }

    }
}
