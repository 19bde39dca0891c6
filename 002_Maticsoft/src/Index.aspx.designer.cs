public partial class WebPage_Index_Index
{
    protected global::UserControls_HeaderControl HeaderControl1;
}
