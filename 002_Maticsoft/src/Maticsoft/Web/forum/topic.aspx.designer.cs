namespace Maticsoft.Web.forum
{
    public partial class topic
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.WebControls.HiddenField hidbbsid;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
    }
}
