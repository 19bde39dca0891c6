public partial class WebPage_SheZhi_Jiben
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sitename;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sitetitle;
    protected global::System.Web.UI.HtmlControls.HtmlInputText abbreviation;
    protected global::System.Web.UI.HtmlControls.HtmlInputText title;
    protected global::System.Web.UI.HtmlControls.HtmlInputText keyword;
    protected global::System.Web.UI.HtmlControls.HtmlInputText description;
    protected global::System.Web.UI.HtmlControls.HtmlInputText jobtime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText couponname;
    protected global::System.Web.UI.HtmlControls.HtmlInputText currency;
    protected global::System.Web.UI.HtmlControls.HtmlInputText currencyname;
    protected global::System.Web.UI.HtmlControls.HtmlInputText invitecredit;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sideteam;
    protected global::System.Web.UI.WebControls.DropDownList ddlmore;
    protected global::System.Web.UI.WebControls.FileUpload headlogo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden headlogodef;
    protected global::System.Web.UI.WebControls.FileUpload footlogo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden footlogodef;
    protected global::System.Web.UI.WebControls.FileUpload printlogo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden printlogodef;
    protected global::System.Web.UI.WebControls.FileUpload emaillogo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden emaillogodef;
    protected global::System.Web.UI.HtmlControls.HtmlInputText conduser;
    protected global::System.Web.UI.HtmlControls.HtmlInputText partnerdown;
    protected global::System.Web.UI.HtmlControls.HtmlInputText kefuqq;
    protected global::System.Web.UI.HtmlControls.HtmlInputText kefumsn;
    protected global::System.Web.UI.HtmlControls.HtmlInputText icp;
    protected global::System.Web.UI.HtmlControls.HtmlInputText statcode;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sinajiwai;
    protected global::System.Web.UI.HtmlControls.HtmlInputText tencentjiwai;
    protected global::System.Web.UI.WebControls.Button save;
    protected global::UserControls_FooterControl FooterControl1;
}
