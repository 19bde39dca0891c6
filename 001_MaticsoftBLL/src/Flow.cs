/*
 * Business-layer access to account flow records, which mostly forwards to a data-access object and
 * adds two extra jobs. The first is turning query results into model lists, with an optional
 * cached single-record lookup. The second is building HTML fragments for a flow listing: a pager,
 * a header row and one body row per record. The header and body builders both switch on the same
 * action strings ("store", "charge", "cash", "refund"), so a caller must pass the same action to
 * GetHead and to every GetContent call for the columns to line up. The static builders create
 * their own business objects per call and share no state with an instance.
 */
namespace Maticsoft.BLL
{
	using global::System;
	using global::System.Data;
	using global::System.Collections.Generic;
	using Maticsoft.Model;
    using global::System.Text;
    using global::System.Net;
    using Utils;
	///<summary>
	///账户流水记录
	///</summary>
	public class Flow
	{
		/// <summary>
		/// Each Flow instance owns one data-access object, and every instance data method goes
		/// through it; the static HTML builders do not use it.
		/// </summary>
		private readonly Maticsoft.DAL.Flow dal=new Maticsoft.DAL.Flow();
		public Flow()
		{}
        #region  BasicMethod
		///<summary>
		///得到最大ID
		///</summary>
		public int GetMaxId()
		{
		// Returned straight from the data layer, with no caching or adjustment.
		return dal.GetMaxId();
		}
		///<summary>
		///是否存在该记录
		///</summary>
		public bool Exists(int Id)
		{
			return dal.Exists(Id);
		}

		///<summary>
		///增加一条数据
		///</summary>
		public int Add(Maticsoft.Model.Flow model)
		{
			// The returned int is whatever the data layer's Add produces; this layer does not
			// inspect it.
			return dal.Add(model);
		}
		///<summary>
		///更新一条数据
		///</summary>
		public void Update(Maticsoft.Model.Flow model)
		{
			dal.Update(model);
		}
		///<summary>
		///删除一条数据
		///</summary>
		public void Delete(int Id)
		{
			
			dal.Delete(Id);
		}

        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public Maticsoft.Model.Flow GetModel(int Id)
        {
            
            // Uncached lookup; GetModelByCache below calls the same data-layer method on a cache
            // miss.
            return dal.GetModel(Id);
        }

        ///<summary>
        ///得到一个对象实体，从缓存中
        ///</summary>
        public Maticsoft.Model.Flow GetModelByCache(int Id)
        {
			
			// The key joins a type prefix and the id, so Id 42 gives "FlowModel-42" and cannot
			// collide with the Ask, Feedback or Location keys built the same way.
			string CacheKey = "FlowModel-" + Id;
			// A null here means a miss, so a record that does not exist is looked up in the
			// database again on every call.
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// The empty catch swallows every failure. If GetModel throws, objModel stays null
				// and null is returned. If only the config read or SetCache throws, the loaded
				// model is still returned, just not cached.
				try
				{
					objModel = dal.GetModel(Id);
					if (objModel != null)
					{
						// The lifetime in minutes comes from the "ModelCache" setting; with a
						// value of 10, an entry cached now expires ten minutes later, and
						// TimeSpan.Zero is passed as the sliding argument.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// A null objModel casts to a null model, so callers must handle a missing record.
			return (Maticsoft.Model.Flow)objModel;
        }

		///<summary>
		///获得数据列表
		///</summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		///<summary>
		///获得前几行数据
		///</summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			// Top, the filter and the order text are passed through unchanged to the data layer.
			return dal.GetList(Top,strWhere,filedOrder);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Flow> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned DataSet is mapped; any further tables are
			// ignored.
			return DataTableToList(ds.Tables[0]);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Flow> DataTableToList(DataTable dt)
		{
			// An empty table yields an empty list, never null.
			List<Maticsoft.Model.Flow> modelList = new List<Maticsoft.Model.Flow>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Flow model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Flow();
					// A DBNull cell turns into "" through ToString, so a null column leaves the
					// model property at its default. A non-empty value that is not a number makes
					// int.Parse throw and abandons the whole list.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					if(dt.Rows[n]["User_id"].ToString()!="")
					{
						model.User_id=int.Parse(dt.Rows[n]["User_id"].ToString());
					}
					if(dt.Rows[n]["Admin_id"].ToString()!="")
					{
						model.Admin_id=int.Parse(dt.Rows[n]["Admin_id"].ToString());
					}
					// Text columns are copied as-is, and DBNull becomes an empty string.
					model.Detail_id=dt.Rows[n]["Detail_id"].ToString();
					model.Detail=dt.Rows[n]["Detail"].ToString();
					model.Direction=dt.Rows[n]["Direction"].ToString();
					if(dt.Rows[n]["Money"].ToString()!="")
					{
						// decimal.Parse and DateTime.Parse below use the current culture, so the
						// stored text must match it.
						model.Money=decimal.Parse(dt.Rows[n]["Money"].ToString());
					}
					model.Action=dt.Rows[n]["Action"].ToString();
					if(dt.Rows[n]["Create_time"].ToString()!="")
					{
						model.Create_time=DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}

        //获取页码
        public string GetflowPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder chstr = new StringBuilder();
            // Page count is a ceiling division: count 25 with acinum 10 gives 2 remainder 5, so 3
            // pages. An acinum of 0 throws DivideByZeroException, and count 0 produces no page
            // items.
            int pagecount = count / acinum;
            int pageremainder = count % acinum;
            if (pageremainder > 0)
            {
                pagecount = pagecount + 1;
            }
            // Every page link targets index.aspx with the page number in pgnum.
            chstr.Append("<UL class=paginator>");
            for (int i = 1; i <= pagecount; i++)
            {
                // pagenum is 1-based. Only the matching link gets the "current" class, so a
                // pagenum outside 1..pagecount highlights none.
                if (i == pagenum)
                {
                    chstr.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                }
                else
                {
                    chstr.Append("<LI><a href='index.aspx?pgnum=" + i + "'>" + i + "</a></li>");
                }
            }
            // The ">>" anchor is always appended after the last page item and points at '#',
            // whatever the current page is.
            chstr.Append("<a href='#'>>></a>");
            chstr.Append("</ul>");
            return chstr.ToString();
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
        public List<Maticsoft.Model.Flow> SearchFlow(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
        {
            // The total count comes back through the out parameter, filled by the data layer along
            // with the page of models.
            return dal.SearchFlow(pageSize, currentPage, fields, orderString, whereString, out count);
        }


        /// <summary>
        /// 取得action显示字符
        /// </summary>
        public static string GetAction(string action)
        {
            // Maps an action code to its display label; any code not listed, including null, gives
            // an empty string. GetContent uses this for its action column.
            string actionstr = "";
            switch (action)
            {
                case "buy":
                    actionstr = "购买";
                    break;
                case "charge":
                    actionstr = "在线充值";
                    break;
                case "coupon":
                    actionstr = "优惠券返利";
                    break;
                case "invite":
                    actionstr = "邀请好友";
                    break;
                case "store":
                    actionstr = "线下充值";
                    break;
                case "cash":
                    actionstr = "现金支付";
                    break;
                case "refund":
                    actionstr = "退款";
                    break;
            }
            return actionstr;
        }


        //生成表格主体
        public static StringBuilder GetContent(int userid, string action, decimal money, int adminid, DateTime createtime, string orderid, int i)
        {
            // Fresh business objects and a user lookup are made for each call, so each rendered
            // row performs its own database reads.
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            List<Maticsoft.Model.orderdetail> odlist = new List<Maticsoft.Model.orderdetail>();
            Maticsoft.BLL.orderdetail od = new Maticsoft.BLL.orderdetail();
            Maticsoft.Model.UserInfo user = userbll.GetModel(userid);

            StringBuilder str = new StringBuilder();
            // i is the caller's row counter: odd i gives a plain row and even i gives the 'alt'
            // class, so rows 1, 2, 3 render plain, alt, plain.
            if (i % 2 != 0)
            {
                str.Append("<tr>");
            }
            else
            {
                str.Append("<tr class='alt'>");
            }
            // Each case emits the same number of cells as GetHead's matching case. An action with
            // no case yields an empty "<tr></tr>" row.
            switch (action)
            {
                case "store":
                    if (user != null)
                    {
                        // Email and username are HTML-encoded before insertion; money and
                        // createtime use their default ToString formatting.
                        str.Append("<td width='200'>" + WebUtility.HtmlEncode(user.Email) + "/" + WebUtility.HtmlEncode(user.Username) + "</td>");
                    }
                    else
                    {
                        str.Append("<td></td>");
                    }
                    str.Append("<td width='100'>" + GetAction(action) + "</td>");
                    // Money is appended with the decimal's default formatting, with no currency or
                    // rounding applied.
                    str.Append("<td width='160'>" + money + "</td>");
                    // The operator column shows the user found by adminid; when none is found the
                    // cell is left empty.
                    if (userbll.GetModel(adminid) != null)
                    {
                        str.Append("<td width='200'>" + WebUtility.HtmlEncode(userbll.GetModel(adminid).Username) + "</td>");
                    }
                    else
                    {
                        str.Append("<td width='200'></td>");
                    }
                    str.Append("<td width='200'>" + createtime + "</td>");

                    break;
                case "charge":
                    if (user != null)
                    {
                        str.Append("<td width='200'>" + WebUtility.HtmlEncode(user.Email) + "/" + WebUtility.HtmlEncode(user.Username) + "</td>");
                    }
                    else
                    {
                        str.Append("<td></td>");
                    }
                    str.Append("<td width='100'>" + GetAction(action) + "</td>");
                    str.Append("<td width='160'>" + money + "</td>");
                    // The order is found by its order-number string. Its Service value is mapped
                    // to a pay type and then to a display name for the payment-method column.
                    if (orderbll.GetOrderid(orderid) != null)
                    {
                        str.Append("<td width='200'>" + Utils.WebSiteHelper.GetPayCnName(Utils.WebSiteHelper.GetPayType(orderbll.GetOrderid(orderid).Service)) + "</td>");
                    }
                    else
                    {
                        str.Append("<td width='200'></td>");
                    }
                    str.Append("<td width='200'>" + createtime + "</td>");
                    break;
                case "cash":

                    // The project cell first tries the single team on the order; without an order
                    // the cell holds only a non-breaking space.
                    if (orderbll.GetOrderid(orderid) != null)
                    {
                        // When the order's Team_id does not resolve to a team, the cell lists the
                        // order's detail lines instead.
                        if (teambll.GetModel(orderbll.GetOrderid(orderid).Team_id) != null)
                        {
                            str.Append("<td width='200'><a class='deal-title' href='../team.aspx?id=" + teambll.GetModel(orderbll.GetOrderid(orderid).Team_id).Id + "' target='_blank'> " + WebUtility.HtmlEncode(teambll.GetModel(orderbll.GetOrderid(orderid).Team_id).Title) + "</td>");

                        }
                        else
                        {
                            // Details are numbered from 1, so an order with two lines renders
                            // "(1:title)" then "(2:title)". Each links to its team id, and the
                            // title is empty when that team no longer exists.
                            odlist = od.Searchorderdetail(orderbll.GetOrderid(orderid).Id);
                            str.Append("<td>&nbsp;");
                            int j = 0;
                            foreach (var mm in odlist)
                            {
                                Maticsoft.Model.orderdetail m = mm;
                                j++;
                                str.Append("(<a class='deal-title' href='../team.aspx?id=" + m.Teamid + "' target='_blank'>" + j + ":");
                                str.Append(WebUtility.HtmlEncode(teambll.GetModel(m.Teamid) == null ? "" : teambll.GetModel(m.Teamid).Title) + "</a>)<br>");
                            }
                            str.Append("</td>");
                        }
                    }
                    else
                    {
                        str.Append("<td width='200'>&nbsp;</td>");
                    }
                    // User cell for cash rows, wrapped in a 200px div with overflow hidden to clip
                    // long text.
                    if (user != null)
                    {
                        str.Append("<td width='200'><div style='overflow: hidden; width:200px;'>" + WebUtility.HtmlEncode(user.Email) + "/" + WebUtility.HtmlEncode(user.Username) + "</div></td>");
                    }
                    else
                    {
                        str.Append("<td>&nbsp;</td>");
                    }
                    str.Append("<td width='100'>" + GetAction(action) + "</td>");
                    // Cash rows use a 50px money column, matching GetHead's "cash" header.
                    str.Append("<td width='50'>" + money + "</td>");
                    if (userbll.GetModel(adminid) != null)
                    {
                        str.Append("<td width='200'>" + WebUtility.HtmlEncode(userbll.GetModel(adminid).Username) + "</td>");
                    }
                    else
                    {
                        str.Append("<td width='200'></td>");
                    }
                    str.Append("<td width='200'>" + createtime + "</td>");
                    break;
                case "refund":
                    // Unlike charge and cash, refund treats orderid as the numeric primary key. A
                    // non-numeric orderid makes int.Parse throw FormatException.
                    Maticsoft.Model.Order ordertmp = orderbll.GetModel(int.Parse(orderid));
                    Maticsoft.Model.Team teamtmp = null;
                    Maticsoft.Model.UserInfo usertmp = null;
                    if (ordertmp != null)
                        teamtmp = teambll.GetModel(ordertmp.Team_id);

                    // The admin is looked up only for a positive adminid; otherwise adminname is
                    // empty.
                    if (adminid > 0)
                        usertmp = userbll.GetModel(adminid);

                    string adminname = usertmp == null ? string.Empty : usertmp.Username;
                    // Same fallback as cash: the team title when the order has a resolvable team,
                    // numbered detail lines when it does not, and an empty cell when there is no
                    // order.
                    if (teamtmp == null)
                    {
                        if (ordertmp != null)
                        {
                            odlist = od.Searchorderdetail(ordertmp.Id);
                            str.Append("<td width='200'>&nbsp;");
                            int j = 0;
                            foreach (var mm in odlist)
                            {
                                Maticsoft.Model.orderdetail m = mm;
                                j++;
                                str.Append("(<a class='deal-title' href='../team.aspx?id=" + m.Teamid + "' target='_blank'>" + j + ":");
                                str.Append(WebUtility.HtmlEncode(teambll.GetModel(m.Teamid) == null ? "" : teambll.GetModel(m.Teamid).Title) + "</a>)<br>");
                            }
                            str.Append("</td>");
                        }
                        else
                        {
                            str.Append("<td width='200'></td>");
                        }

                    }
                    else
                    {
                        // Unlike the cash branch, this single-team link is closed with </a>.
                        str.Append("<td width='200'><a class='deal-title' href='../team.aspx?id=" + teamtmp.Id + "' target='_blank'>" + WebUtility.HtmlEncode(teamtmp.Title) + "</a></td>");
                    }
                    if (user != null)
                    {
                        str.Append("<td width='100'>" + WebUtility.HtmlEncode(user.Email) + "/" + WebUtility.HtmlEncode(user.Username) + "</td>");
                    }
                    else
                    {
                        str.Append("<td></td>");
                    }
                    str.Append("<td width='100'>" + GetAction(action) + "</td>");
                    str.Append("<td width='100'>" + money + "</td>");
                    // The operator name is HTML-encoded; it is empty when no admin was found.
                    str.Append("<td width='50'>" + WebUtility.HtmlEncode(adminname) + "</td>");

                    str.Append("<td width='200'>" + createtime + "</td>");
                    break;
            }
            // The row is always closed, even when no case matched.
            str.Append("</tr>");
            return str;
        }

        /// <summary>
        /// 生成表格头部
        /// </summary>
        public static StringBuilder GetHead(string action)
        {
            // Column order and widths mirror GetContent for the same action; cash and refund put
            // the project name first.
            StringBuilder str = new StringBuilder();
            str.Append("<tr >");
            // An unmatched action gives a header row with no cells.
            switch (action)
            {
                case "store":
                    str.Append("<th width='200'>Email/用户名</th>");
                    str.Append("<th width='100'>动作</th>");
                    str.Append("<th width='160'>金额</th>");
                    str.Append("<th width='200'>操作员</th>");
                    str.Append("<th width='200'>线下充值时间</th>");
                    break;
                case "charge":
                    str.Append("<th width='200'>Email/用户名</th>");
                    str.Append("<th width='100'>动作</th>");
                    str.Append("<th width='160'>金额</th>");
                    str.Append("<th width='200'>支付方式</th>");
                    str.Append("<th width='200'>时间</th>");
                    break;
                case "cash":
                    str.Append("<th width='200'>项目名称</th>");
                    str.Append("<th width='200'>Email/用户名</th>");
                    str.Append("<th width='100'>动作</th>");
                    str.Append("<th width='50'>金额</th>");
                    str.Append("<th width='200'>操作员</th>");

                    str.Append("<th width='200'>订单时间</th>");
                    break;
                case "refund":
                    str.Append("<th width='200'>项目名称</th>");
                    str.Append("<th width='200'>Email/用户名</th>");
                    str.Append("<th width='100'>动作</th>");
                    str.Append("<th width='160'>金额</th>");
                    str.Append("<th width='200'>操作员</th>");

                    str.Append("<th width='200'>退款时间</th>");
                    break;
            }
            str.Append("</tr>");
            return str;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Delegates with an empty filter string; what that selects is decided by the data
			// layer.
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.Flow> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// Paging is done by the data layer, and only the first table of its result is mapped
			// into models.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
