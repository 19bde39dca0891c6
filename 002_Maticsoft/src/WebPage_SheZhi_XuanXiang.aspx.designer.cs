public partial class WebPage_SheZhi_XuanXiang
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected global::System.Web.UI.WebControls.DropDownList navpartner;
    protected global::System.Web.UI.WebControls.DropDownList navseconds;
    protected global::System.Web.UI.WebControls.DropDownList navgoods;
    protected global::System.Web.UI.WebControls.DropDownList navforum;
    protected global::System.Web.UI.WebControls.DropDownList gouwuChe;
    protected global::System.Web.UI.WebControls.DropDownList displayfailure;
    protected global::System.Web.UI.WebControls.DropDownList teamask;
    protected global::System.Web.UI.WebControls.DropDownList creditseconds;
    protected global::System.Web.UI.WebControls.DropDownList smssubscribe;
    protected global::System.Web.UI.WebControls.DropDownList trsimple;
    protected global::System.Web.UI.WebControls.DropDownList moneysave;
    protected global::System.Web.UI.WebControls.DropDownList cateteam;
    protected global::System.Web.UI.WebControls.DropDownList catepartner;
    protected global::System.Web.UI.WebControls.DropDownList citypartner;
    protected global::System.Web.UI.WebControls.DropDownList cateseconds;
    protected global::System.Web.UI.WebControls.DropDownList categoods;
    protected global::System.Web.UI.WebControls.DropDownList emailverify;
    protected global::System.Web.UI.WebControls.DropDownList needmobile;
    protected global::System.Web.UI.WebControls.Button commit;
    protected global::UserControls_FooterControl FooterControl1;
}
