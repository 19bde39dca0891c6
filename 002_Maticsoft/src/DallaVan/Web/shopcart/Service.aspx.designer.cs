namespace DallaVan.Web.shopcart
{
    public partial class Service
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.WebControls.HiddenField hiorderid;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtremark;
        protected UserControls_CFooterControl CFooterControl1;
    }
}
