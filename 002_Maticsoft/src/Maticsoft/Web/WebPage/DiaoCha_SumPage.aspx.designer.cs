namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_SumPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::UserControls_HeaderControl CHeaderControl1;

        protected global::Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;

        protected global::UserControls_FooterControl FooterControl2;
    }
}
