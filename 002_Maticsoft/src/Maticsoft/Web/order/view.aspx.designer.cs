namespace Maticsoft.Web.order
{
    public partial class view
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected global::System.Web.UI.WebControls.Literal ltCard;
        protected global::System.Web.UI.WebControls.Literal ltExpress;
        protected global::System.Web.UI.WebControls.Literal ltState;
        protected global::System.Web.UI.WebControls.Literal ltCoupon;
        protected global::System.Web.UI.WebControls.Literal ltExpressInfo;
        protected global::System.Web.UI.WebControls.Literal ltPickUp;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
