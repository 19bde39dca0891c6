namespace Maticsoft.Web
{
    public partial class install
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
