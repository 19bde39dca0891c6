namespace Maticsoft.Web.WebPage.ajaxPage
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl username;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl email;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl title;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl quantity;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl state;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pay_id;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl credit;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl service;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl money;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl card;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl date;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hid;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl mobile;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl qq;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msn;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl remark;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl realname1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl mobileName1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl address1;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr3;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl express1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText express_no1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl realname;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl mobileName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl address;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl express;

        protected global::System.Web.UI.HtmlControls.HtmlInputText express_no;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl optionfund;
    }
}
