public partial class WebPage_SheZhi_YeMian
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea pageContent;
    protected global::System.Web.UI.WebControls.Button save;
    protected global::UserControls_FooterControl FooterControl1;
}
