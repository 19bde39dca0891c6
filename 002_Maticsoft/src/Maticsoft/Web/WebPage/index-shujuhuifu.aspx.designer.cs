namespace Maticsoft.Web.WebPage
{
    public partial class Index_ShuJuHuiFu
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.Index Index1;
        protected global::UserControls_FooterControl FooterControl1;
    }
}
