public partial class WebPage_Dingdan_WeifuDingdan
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::UserControls_HeaderControl HeaderControl1;

    protected global::DallaVan.Web.WebPage.UserControls.ordermenu ordermenu1;

    protected global::System.Web.UI.WebControls.TextBox firstTime;

    protected global::System.Web.UI.WebControls.TextBox endTime;

    protected global::System.Web.UI.WebControls.DropDownList ddlstate;

    protected global::System.Web.UI.WebControls.TextBox txtcontent;

    protected global::System.Web.UI.WebControls.Literal Literal1;

    protected global::System.Web.UI.WebControls.Literal Literal2;

    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;

    protected global::UserControls_FooterControl FooterControl1;
}
