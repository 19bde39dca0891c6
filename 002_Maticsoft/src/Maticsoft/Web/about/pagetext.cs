using System;
using System.Data;
using System.Text;

namespace Maticsoft.Web.about
{
    /// <summary>
    /// 关于我们(us.aspx)和用户协议(terms.aspx): 显示 Page 表中 about_页面名 的内容
    /// </summary>
    public class pagetext : FBasePage
    {
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;

        public string strValue = "";
        public string strNav = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string name = Request.FilePath.ToLower().EndsWith("/terms.aspx") ? "terms" : "us";
            string[,] links = { { "us", "关于" + (ASSystem != null ? ASSystem.abbreviation : "") }, { "contact", "联系方式" }, { "job", "工作机会" }, { "terms", "用户协议" }, { "privacy", "隐私声明" } };
            StringBuilder strHTML = new StringBuilder();
            for (int i = 0; i < links.GetLength(0); i++)
            {
                strHTML.Append("<li" + (links[i, 0] == name ? " class=\"current\"" : "") + "><a href=\"/about/" + links[i, 0] + ".aspx\">" + links[i, 1] + "</a><span></span></li>");
            }
            strNav = strHTML.ToString();
            DataSet ds = new Maticsoft.BLL.Page().GetList(" id='about_" + name + "'");
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                strValue = ds.Tables[0].Rows[0]["Value"].ToString();
            }
        }
    }
}
