namespace Maticsoft.Web.feedback
{
    public partial class seller
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText feedbackfullname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText feedbackemailaddress;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea feedbacksuggest;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit feedbacksubmit;
        protected global::System.Web.UI.WebControls.HiddenField hfUID;
        protected global::System.Web.UI.WebControls.HiddenField hfCityID;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
