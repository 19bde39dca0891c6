namespace Maticsoft.Web.biz
{
    public partial class settings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Maticsoft.Web.UserControls.bizhead bizhead1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreateusername;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword settingspassword;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword settingspasswordconfirm;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatetitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatehomepage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatecontact;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreateaddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatephone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatemobile;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea partnercreatelocation;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea partnercreateother;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatebankname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatebankuser;
        protected global::System.Web.UI.HtmlControls.HtmlInputText partnercreatebankno;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit partnersubmit;
        protected global::System.Web.UI.WebControls.HiddenField hfPwd;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
