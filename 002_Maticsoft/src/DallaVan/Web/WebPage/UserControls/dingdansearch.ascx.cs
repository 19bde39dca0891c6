/*
 * A user control that turns order search inputs into a SQL WHERE fragment and a paging URL that
 * keeps the same filters. It also builds an HTML option list of express categories, each with a
 * count of paid express orders that lack the printed marker. GetWhereString reads the inputs from
 * the form on POST or from the query string otherwise, then fills the request_* fields, url and
 * express. GetUrl returns an empty string until GetWhereString has run. SearchExpress must be set
 * before GetWhereString for the express filter and the selected option to take effect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web;
using Maticsoft.Common;
using Utils;

namespace DallaVan.Web.WebPage.UserControls
{
    public class dingdansearch : System.Web.UI.UserControl
    {
        /// <summary>
        /// Parsed search inputs; -1 (or empty) means not given. They are protected, so the markup
        /// class derived from this control can read them.
        /// </summary>
        protected int request_time = -1;
        protected int request_selecttype=-1;
        protected int request_date=-1;
        protected string request_firstTime = string.Empty;
        protected string request_endTime = string.Empty;
        protected string request_content = string.Empty;
        protected int request_express = 0;

        /// <summary>
        /// Collects "&amp;name=value" pairs during GetWhereString and ends as an absolute URL with
        /// a "{0}" page placeholder.
        /// </summary>
        private string url = string.Empty;

        /// <summary>
        /// Cached option markup; an empty string means it has not been built yet.
        /// </summary>
        private string express = string.Empty;
        private bool searchexpress = false;
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 获取url
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            return url;
        }

        public string Express
        {
            get
            {
                // Builds the list once. Later reads return the cache, which GetWhereString may
                // already have rebuilt with a selected entry.
                if (express == string.Empty)
                {
                    DataTable dt = new DataTable();
                    using (DallaVanDataBase dataBase = new DallaVanDataBase(false))
                    {
                        // Counts orders per express category. Because the WHERE clause tests
                        // [Order] columns, categories with no matching order drop out despite the
                        // left join, and a null Express_xx counts as empty.
                        dt = dataBase.SqlExecDatatable("select t.Id,t.Name,COUNT(*) as num from (select id,name from Category where zone='express')t left join [Order] on(t.Id=[Order].Express_id) where [Order].State='pay' and express='Y' and [Order].Express_id>0 and isnull([Order].Express_xx,'')<>'已打印' group by t.Id,t.Name");
                    }
                    // The blank option has value 0, which is also the default of request_express
                    // and adds no filter.
                    express += "<option value='0'></option>";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRowObject row = new DataRowObject(dt.Rows[i]);
                        // For example, id 3, name X and num 12 give <option
                        // value='3'>X(12)</option>.
                        express += "<option value='" + row["id"] + "'>" + row["name"] + "(" + row["num"] + ")</option>";
                    }
                }
                return express;
            }
        }

        /// <summary>
        /// 是否搜索快递
        /// </summary>
        public bool SearchExpress
        {
            // Decides whether GetWhereString reads the express field, rebuilds the option list
            // with a selection and adds an express_id filter.
            set { searchexpress = value; }
            get { return searchexpress; }
        }

        /// <summary>
        /// 获取where字符串
        /// </summary>
        /// <returns></returns>
        public string GetWhereString()
        {
            // key defaults to 1 and is always written to url, so url is never empty when the
            // leading '&' is cut later.
            int key = Helper.GetInt(Request["key"], 1);
            url += "&key=" + key;
            string whereString = string.Empty;
            // A POSTed search and a GET paging link built from url carry the same field names, so
            // both give the same filters.
            if (Request.HttpMethod == "POST")
            { 
                request_time = Utils.Helper.GetInt(Request.Form["time"], -1);
                request_selecttype = Utils.Helper.GetInt(Request.Form["selecttype"], -1);
                request_date = Utils.Helper.GetInt(Request.Form["date"], -1);
                request_firstTime = Utils.Helper.GetString(Request.Form["firstTime"], string.Empty);
                request_endTime = Utils.Helper.GetString(Request.Form["endTime"], string.Empty);
                request_content = Utils.Helper.GetString(Request.Form["searchcontent"], string.Empty);
                if (SearchExpress)
                {
                    request_express = Utils.Helper.GetInt(Request.Form["express"], 0);
                }             
            }
            else
            { 
                request_time = Utils.Helper.GetInt(Request.QueryString["time"], -1);
                request_selecttype = Utils.Helper.GetInt(Request.QueryString["selecttype"], -1);
                request_date = Utils.Helper.GetInt(Request.QueryString["date"], -1);
                request_firstTime = Utils.Helper.GetString(Request.QueryString["firstTime"], string.Empty);
                request_endTime = Utils.Helper.GetString(Request.QueryString["endTime"], string.Empty);
                request_content = Utils.Helper.GetString(Request.QueryString["searchcontent"], string.Empty);
                if (SearchExpress)
                {
                    request_express = Utils.Helper.GetInt(Request.QueryString["express"], 0);
                }     
            }

            //时间
            if (request_date == 1)
            {
                url += "&date=1";
                // A text that fails to parse yields MinValue, so that bound is skipped entirely.
                if (Helper.GetDateTime(request_firstTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    // An hour from 0 to 23 narrows the start to that hour. For example, time 9
                    // gives "yyyy-MM-dd 9:0:0"; otherwise the start is the beginning of the day.
                    if (request_time > -1 && request_time < 24)
                    {
                        // time goes into url only here, next to firstTime.
                        url += "&firstTime=" + request_firstTime + "&time=" + request_time;
                        whereString += " and order_create_time>='" + Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":0:0") + "'";
                    }
                    else
                    {
                        url += "&firstTime=" + request_firstTime;
                        whereString += " and order_create_time>='" + Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd 0:0:0") + "'";
                    }
                }
                if (Helper.GetDateTime(request_endTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    // With time 9 the end bound is 9:59:59 of the end day; without a valid hour it
                    // is 23:59:59.
                    if (request_time > -1 && request_time < 24)
                    {
                        url += "&endTime=" + request_endTime;
                        whereString += " and order_create_time<='" + Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":59:59") + "'";
                    }
                    else
                    {
                        url += "&endTime=" + request_endTime;
                        whereString += " and order_create_time<='" + Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd 23:59:59") + "'";
                    }
                }
            }
            // Same bounds as above, applied to pay_time.
            if (request_date == 2)
            {
                url += "&date=2";
                if (Helper.GetDateTime(request_firstTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    if (request_time > -1 && request_time < 24)
                    {
                        url += "&firstTime=" + request_firstTime + "&time=" + request_time;
                        whereString += " and pay_time>='" + Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":0:0") + "'";
                    }
                    else
                    {
                        url += "&firstTime=" + request_firstTime;
                        whereString += " and pay_time>='" + Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd 0:0:0") + "'";
                    }
                }
                if (Helper.GetDateTime(request_endTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    if (request_time > -1 && request_time < 24)
                    {
                        url += "&endTime=" + request_endTime;
                        whereString += " and pay_time<='" + Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":59:59") + "'";
                    }
                    else
                    {
                        url += "&endTime=" + request_endTime;
                        whereString += " and pay_time<='" + Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd 23:59:59") + "'";
                    }

                }
            }
            // Content filters apply only to non-empty text. An unknown selecttype adds no clause,
            // but selecttype and content are still written to url.
            if (request_content.Length > 0)
            {
                switch (request_selecttype)
                { 
                    // Text cases (1, 2, 7) use a prefix LIKE with quotes doubled. Numeric cases
                    // (3, 4) parse through GetInt, which falls back to 0.
                    case 1:
                        //用户名
                        whereString += " and user_id in(select id from [user] where Username like '" + request_content.Replace("'", "''") + "%')";
                        break;
                    case 2:
                        //邮箱
                        whereString +=" and user_id in(select id from [user] where email like '" + request_content.Replace("'", "''") +"%')";
                        break;
                    case 3:
                        //订单号
                        whereString +=" and order_id=" + Helper.GetInt(request_content, 0);
                        break;
                    // Matches orders whose own team_id is the value, or any order with an
                    // orderdetail row for that team.
                    case 4:
                        //团队Id
                        whereString += " and (team_id=" + Helper.GetInt(request_content, 0) + " or order_id in(select order_id from orderdetail where teamid=" + Helper.GetInt(request_content, 0) + "))";
                        break;
                    case 5:
                        //支付单号
                        string[] payIdParts = request_content.Replace("'", "''").Split(new string[] { "as" }, StringSplitOptions.RemoveEmptyEntries);
                        if (payIdParts.Length >= 3)
                        {
                            whereString += " and pay_id like '" + payIdParts[0] + "as" + payIdParts[1] + "as" + payIdParts[2] + "as%'";
                        }
                        break;
                    case 6:
                        //快递号
                        whereString += " and Express_no='"+request_content.Replace("'", "''")+"'";
                        break;
                    case 7:
                        whereString += " and order_mobile like '" + request_content.Replace("'", "''") + "%'";
                        break;
                }
                url += "&selecttype=" + request_selecttype;
                // The content is URL-encoded so it survives in the query string.
                url += "&searchcontent=" + Server.UrlEncode(request_content);
            }

            if (SearchExpress)
            {
                // Rebuilt on every call, replacing the cache, so that Express then returns the
                // list with the chosen entry marked.
                express = string.Empty;
                url += "&express="+request_express;
                DataTable dt = new DataTable();
                using (DallaVanDataBase dataBase = new DallaVanDataBase(false))
                {
                    dt = dataBase.SqlExecDatatable("select t.Id,t.Name,COUNT(*) as num from (select id,name from Category where zone='express')t left join [Order] on(t.Id=[Order].Express_id) where [Order].State='pay' and express='Y' and [Order].Express_id>0 and isnull([Order].Express_xx,'')<>'已打印' group by t.Id,t.Name");
                }
                express += "<option value='0'></option>";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRowObject row = new DataRowObject(dt.Rows[i]);
                    // The option whose id equals request_express is marked selected.
                    if(row.ToInt("id") == request_express)
                        express += "<option selected value='" + row["id"] + "'>" + row["name"] + "(" + row["num"] + ")</option>";
                    else
                        express += "<option value='" + row["id"] + "'>" + row["name"] + "(" + row["num"] + ")</option>";
                }
                // A value of 0, from the blank option or a missing field, applies no express
                // filter.
                if(request_express>0)
                    whereString += " and express_id=" + request_express;
            }           

            //url
            url += "&page={0}"; ;
            // Turns "&key=1&date=1&page={0}" into "?key=1&date=1&page={0}".
            url = "?" + url.Substring(1);
            // Swaps the current request's query for the built one and keeps scheme, host and path.
            // {0} remains a format placeholder for the page number.
            if (Request.Url.Query.Length > 0)
                url = Request.Url.AbsoluteUri.Replace(Request.Url.Query, "") + url;
            else
                url = Request.Url.AbsoluteUri + url;

            //whereString
            whereString = " 1=1 " + whereString;

            // The leading " 1=1 " lets every clause start with " and " and keeps an empty filter
            // set valid.
            return whereString;
        }
    }
}
