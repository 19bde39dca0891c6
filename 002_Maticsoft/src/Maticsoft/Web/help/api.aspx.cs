/*
 * Renders the developer API help page. It sets the title, builds the help sidebar with the API
 * entry marked current, and loads the page body stored under id help_api. Both results are public
 * fields printed by the markup, and both are filled only on the first request, not on postbacks.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Utils;

namespace Maticsoft.Web.help
{
    public partial class api : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTitle("团购达人");
            if (!this.Page.IsPostBack)
            {
                initNavigation();
                initPage();
            }
        }
        public string strNav = "";
        public string strValue = "";
        /// <summary>
        ///  初始化页面左侧导航
        /// </summary>
        private void initNavigation()
        {
            StringBuilder strNavBuilder = new StringBuilder();
            string abbreviation="";
            // With no system record the abbreviation stays empty, so two of the labels show only
            // their fixed prefixes.
            if (ASSystem != null)
            {
                abbreviation = ASSystem.abbreviation;
            }
            
                    strNavBuilder.Append("<li ><a href=\"/help/tour.aspx\">玩转"+abbreviation+"</a><span></span></li>");
                    strNavBuilder.Append("<li ><a href=\"/help/faqs.aspx\">常见问题</a><span></span></li>");
                    strNavBuilder.Append("<li ><a href=\"/help/dallavan.aspx\">什么是"+abbreviation+"</a><span></span></li>");
                    strNavBuilder.Append("<li  class=\"current\" ><a href=\"/help/api.aspx\">开发api</a><span></span></li>");
            strNav = strNavBuilder.ToString();
        }
        private void initPage()
        {
            Maticsoft.BLL.Page pageBll = new Maticsoft.BLL.Page();
            string strWhere = " id='help_api'";
            // Each nested check guards against an empty result; with no help_api row, strValue
            // stays empty.
            DataSet ds = pageBll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.strValue = ds.Tables[0].Rows[0]["Value"].ToString();
                    }
                }
            }
        }
    }
}
