public partial class WebPage_Index_FankuiYijian
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected global::System.Web.UI.WebControls.TextBox likename;
    protected global::System.Web.UI.WebControls.DropDownList cate;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::UserControls_FooterControl FooterControl1;
}
