namespace Maticsoft.Web.order
{
    public partial class check
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.WebControls.HiddenField hiorderid;
        protected global::Maticsoft.Web.UserControls.blockcard blockcard1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
