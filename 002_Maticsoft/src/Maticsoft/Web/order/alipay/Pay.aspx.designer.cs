namespace Maticsoft.Web.order.alipay
{
    public partial class pay
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
