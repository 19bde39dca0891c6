public partial class WebPage_User_guanliyuanbiao
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::DallaVan.Web.WebPage.UserControls.YongHu YongHu1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::Wuqi.Webdiyer.AspNetPager pager;
    protected global::UserControls_FooterControl FooterControl1;
}
