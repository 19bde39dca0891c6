/*
 * Turns on paging for a PagedDataSource with the given page size and returns the same instance it
 * was passed, so the caller's object is changed too.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.upLoad
{
    public class PageSet
    {
        //分页设置：设置每页显示条数
        public static PagedDataSource setPage(int pageSize,PagedDataSource pds)
        {
            PagedDataSource paged = pds;
            paged.PageSize = pageSize;
            paged.AllowPaging = true;//用该符号属性进行对数据进行分页
            return paged;
        }
    }
}
