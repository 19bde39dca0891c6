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
    public partial class tour : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blockvote blockvote1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;

        public string strNav = "";
        public string strValue = "";
        public string strWebName = "";
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
           
            SetTitle("团购达人");

            if (!this.Page.IsPostBack)
            {
                initNavigation();
                initPage();
                initWebName();
            }

        }
        #endregion

        private void initNavigation()
        {
            StringBuilder sb = new StringBuilder();
            string abbreviation = "";
            if (ASSystem != null)
            {
                abbreviation = ASSystem.abbreviation;
            }
            sb.Append("<li  class=\"current\"  ><a href=\"/help/tour.aspx\">玩转"+abbreviation+"</a><span></span></li>");
            sb.Append("<li ><a href=\"/help/faqs.aspx\">常见问题</a><span></span></li>");
            sb.Append("<li><a href=\"/help/dallavan.aspx\">什么是" + abbreviation + "</a><span></span></li>");
            sb.Append("<li><a href=\"/help/api.aspx\">开发api</a><span></span></li>");
            strNav = sb.ToString();
        }

        /// <summary>
        /// 读取自定义页面信息
        /// </summary>
        private void initPage()
        {
            Maticsoft.BLL.Page bll = new Maticsoft.BLL.Page();
            string filter = " id='help_tour'";
            DataSet ds = bll.GetList(filter);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strValue = ds.Tables[0].Rows[0]["Value"].ToString().Replace("\\\"", "\"");
                    }
                }
            }
        }

        private void initWebName()
        {
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();
            string strFilter = "";
            DataSet ds = bll.GetList(strFilter);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows[0]["abbreviation"] == null || ds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                        {
                            strWebName = "示例团购";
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
