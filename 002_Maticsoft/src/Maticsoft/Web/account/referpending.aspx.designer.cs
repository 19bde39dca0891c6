namespace Maticsoft.Web.account
{
    public partial class referpending
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected global::System.Web.UI.WebControls.Literal ltRefer;
        protected global::Wuqi.Webdiyer.AspNetPager pager;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
