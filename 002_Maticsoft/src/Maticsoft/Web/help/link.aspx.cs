/*
 * Renders the friend-links help page. On first load, initTitle writes every link with a non-empty
 * title into ltTitle as a text link. initImg writes every link with a non-empty Logo into ltImg as
 * an image link. Both queries order by Sort_order descending, so higher sort values come first.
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

namespace Maticsoft.Web.help
{
    public class link : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.WebControls.Literal ltImg;
        protected System.Web.UI.WebControls.Literal ltTitle;
        protected UserControls_CFooterControl CFooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack)
            {
                initTitle();
                initImg();
            }
        }

        private void initTitle()
        {
            Maticsoft.BLL.Friendlink bll = new Maticsoft.BLL.Friendlink();
            StringBuilder content = new StringBuilder();
            // The filter string holds the ordering clause as well as the condition, so GetList
            // receives both in one argument.
            string strWhere = " title !='' order by Sort_order desc ";
            DataSet ds = bll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string title = ds.Tables[0].Rows[i]["Title"].ToString();
                            string url = ds.Tables[0].Rows[i]["url"].ToString();
                            // Rows whose Title reads back empty are skipped again here, so an
                            // empty list item is never written.
                            if (title != "")
                            {
                                // Each text link opens in a new window; the url goes into a
                                // single-quoted href attribute.
                                content.Append("<li><a href='" + url + "' target=\"_blank\">" + title + "</a></li>");
                            }
                        }

                    }
                }

            }


            ltTitle.Text = content.ToString();
        }

        private void initImg()
        {
            Maticsoft.BLL.Friendlink bll = new Maticsoft.BLL.Friendlink();
            StringBuilder content = new StringBuilder();
            string strWhere = "  Logo !='' order by Sort_order desc ";
            DataSet ds = bll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string title = ds.Tables[0].Rows[i]["Title"].ToString();
                            string url = ds.Tables[0].Rows[i]["url"].ToString();
                            string logo = ds.Tables[0].Rows[i]["Logo"].ToString();
                            if (logo != "")
                            {
                                // The title is used both as the link tooltip and as the image's
                                // alt text.
                                content.Append("<li><a href=\"" + url + "\" title=\"" + title + "\" target=\"_blank\"><img src=\"" + logo + "\" alt=\"" + title + "\" /></a></li>");
                            }
                        }

                    }
                }

            }

            // With no matching rows the literal is set to an empty string.
            ltImg.Text = content.ToString();
        }
    }
}
