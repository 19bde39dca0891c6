namespace Maticsoft.Web.account
{
    public partial class signuped
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
