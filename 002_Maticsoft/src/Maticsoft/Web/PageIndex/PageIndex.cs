namespace Maticsoft.Web.PageIndex
{
    /// <summary>
    /// 分页基本信息
    /// </summary>
    public enum PageIndex
    {
        /// <summary>
        /// Read as ints: 30 rows per page and 5 page links in the pager.
        /// </summary>
        pageIndex = 30,//每页显示30
        pageSum = 5,//底部显示分页记录的页数
    }
}
