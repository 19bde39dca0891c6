namespace Maticsoft.Web.WebPage
{
    public partial class Project_BianjiXiangmu
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.Project Project1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.DropDownList projectType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl label1;
        protected global::System.Web.UI.WebControls.DropDownList city;
        protected global::System.Web.UI.WebControls.DropDownList groupType;
        protected global::System.Web.UI.WebControls.DropDownList Conduse;
        protected global::System.Web.UI.WebControls.DropDownList Buyonce;
        protected global::System.Web.UI.HtmlControls.HtmlInputText title;
        protected global::System.Web.UI.HtmlControls.HtmlInputText market_price;
        protected global::System.Web.UI.HtmlControls.HtmlInputText teamPrice;
        protected global::System.Web.UI.HtmlControls.HtmlInputText minnumber;
        protected global::System.Web.UI.HtmlControls.HtmlInputText maxnumber;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pernumber;
        protected global::System.Web.UI.HtmlControls.HtmlInputText begintime;
        protected global::System.Web.UI.HtmlControls.HtmlInputText endtime;
        protected global::System.Web.UI.HtmlControls.HtmlInputText expiretime;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SPAN1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Reach_time;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SPAN3;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea createsummary;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea creatnotice;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createsort_order;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.WebControls.DropDownList shanghu;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createcard;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createbonus;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createproduct;
        protected global::System.Web.UI.WebControls.FileUpload Image;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ImageSet;
        protected global::System.Web.UI.WebControls.FileUpload Image1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblImg1;
        protected global::System.Web.UI.WebControls.FileUpload Image2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblImg2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createflv;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SPAN2;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea createdetail;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea createuserreview;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea creatsystemreview;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createcredit;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createmobile;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createaddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createfare;
        protected global::System.Web.UI.HtmlControls.HtmlInputText createfarefree;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea createexpress;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.HiddenField hfimg1;
        protected global::System.Web.UI.WebControls.HiddenField hfimg2;
        protected global::UserControls_FooterControl CFooterControl1;
    }
}
