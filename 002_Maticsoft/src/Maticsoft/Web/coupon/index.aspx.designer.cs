namespace Maticsoft.Web.coupon
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected global::Maticsoft.Web.UserControls.blockaboutcoupon blockaboutcoupon1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
