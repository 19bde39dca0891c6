/*
 * Shows the help FAQ page. On the first request it builds the help navigation list with the FAQ
 * entry marked as current. It also loads the page body stored under the id "help_faqs". Both
 * results are kept in public strings that the markup outputs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Maticsoft.Web.UserControls;

namespace Maticsoft.Web.help
{
    public class faqs : FBasePage
    {
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        public string strNav = "";
        public string strValue = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The title is set on every request, including postbacks.
            SetTitle("团购达人");
            if (!Page.IsPostBack)
            {
                initNavigation();
                initPage();
            }
        }

        void initNavigation()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string abbreviation = "";
            // The site abbreviation fills two navigation labels and stays empty when the system
            // settings are missing.
            if (ASSystem != null)
            {
                abbreviation = ASSystem.abbreviation;
            }
            sb.Append("<li  ><a href=\"/help/tour.aspx\">玩转" + abbreviation + "</a><span></span></li>");
            sb.Append("<li  class=\"current\" ><a href=\"/help/faqs.aspx\">常见问题</a><span></span></li>");
            sb.Append("<li ><a href=\"/help/dallavan.aspx\">什么是" + abbreviation + "</a><span></span></li>");
            sb.Append("<li  ><a href=\"/help/api.aspx\">开发api</a><span></span></li>");
            strNav = sb.ToString();

        }

        void initPage()
        {
            Maticsoft.BLL.Page bll = new Maticsoft.BLL.Page();

            // The body text is keyed by a string id; strValue stays empty when no row matches.
            string strWhere = " id='help_faqs'";
            DataSet ds = bll.GetList(strWhere);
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
