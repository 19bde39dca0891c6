namespace DallaVan.Web.WebPage
{
    public partial class upload_pic
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lb2;
        protected global::System.Web.UI.WebControls.FileUpload cstp;
        protected global::System.Web.UI.WebControls.Button btnupload;
        protected global::System.Web.UI.WebControls.HiddenField hidImgurl;
    }
}
