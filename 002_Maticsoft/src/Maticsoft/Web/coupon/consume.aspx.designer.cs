namespace Maticsoft.Web.coupon
{
    public partial class consume
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
