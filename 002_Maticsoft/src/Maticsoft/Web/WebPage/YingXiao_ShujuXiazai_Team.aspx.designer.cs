namespace Maticsoft.Web.WebPage
{
    public partial class YingXiao_ShujuXiazai_Team
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected global::DallaVan.Web.WebPage.UserControls.YingXiao YingXiao1;
        protected UserControls_FooterControl FooterControl1;
    }
}
