namespace Maticsoft.Web.partner
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.WebControls.Literal ltpartne;
        protected global::Wuqi.Webdiyer.AspNetPager pager;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
