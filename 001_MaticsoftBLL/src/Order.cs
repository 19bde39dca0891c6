/*
 * Provides the business layer for orders, mostly by passing calls through to a DAL order object.
 * It also maps order rows to models, builds HTML pager strings, and queries an express-tracking
 * web API. Payment handling starts from a composite id made of segments joined by "as".
 * Updateorder splits that id and takes one of two paths. A third segment of "0" credits a recharge
 * to the user's balance. Any other value settles a purchase, then updates team counts, coupons,
 * cash-flow, payment and invite records through AddFlow, AddPay, UpdateNumber and GetCoupon, in
 * that order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.Text;

using LTP.Common;
using Maticsoft.Model;
using Maticsoft.DBUtility;

namespace Maticsoft.BLL
{
	/// <summary>
	/// Order
	/// </summary>
	public class Order
	{
		/// <summary>
		/// Each BLL instance creates its own DAL object. The static helpers below therefore
		/// construct new Order instances whenever they need data access.
		/// </summary>
		private readonly Maticsoft.DAL.Order dal=new Maticsoft.DAL.Order();
        public Order()
		{}
        #region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
        // Only forwards to the DAL. The BLL applies no caching or offset to the result.
        return dal.GetMaxId();
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			// The lookup is by the numeric primary key, not by the composite "as"-joined order id
			// string that GetOrderid uses.
			return dal.Exists(Id);
		}

        // <summary>
        /// 格式化bulletin
        /// </summary>
        public static string Getbulletin(string bulletin)
        {
            // An empty input skips the replacements and returns the initial empty string.
            string bull="";
            if (bulletin != "")
            {
                // Removes every brace and square bracket and turns each pipe into a comma. For
                // example, "{a|b}[c]" becomes "a,bc".
                bull = bulletin.Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", ",");
            }
            return bull;
        }

        /// <summary>
        /// Get页面连接 
        /// </summary>
        public static string GetHttpPage(string url)
        {
            try
            {
                // Sends an empty UTF-8 body as a form-encoded POST rather than a GET. The response
                // bytes are decoded as UTF-8.
                WebClient wc = new WebClient();
                wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                WebHeaderCollection myWebHeaderCollection = wc.Headers;
                Encoding myEncoding = Encoding.GetEncoding("utf-8");
                byte[] POST = myEncoding.GetBytes("");
                byte[] retData = wc.UploadData(url, "POST", POST);
                return myEncoding.GetString(retData);

            }
            catch (Exception ex)
            {
                // On any failure the exception's message text is returned in place of the page.
                // The caller therefore receives a string either way and never sees an exception
                // from here.
                return ex.Message;
            };
        }

        /// <summary>
        /// 返回物流信息
        /// </summary>
        /// <param name="ename">物流公司拼写</param>
        /// <param name="expressno">物流单号</param>
        /// <param name="type">返回物流类型</param>
        /// <returns>物流信息</returns>
        public static string Getxml(string ename, string expressno, string type)
        {

            // The company code and tracking number are concatenated into the query string
            // unencoded. The show=1 parameter is sent with every request.
            string strPage = "http://api.kuaidi100.com/apione?com=" + ename + "&nu=" + expressno + "&show=1";
            string str = "";

            // Whatever GetHttpPage returns, including an exception message, is handed to the XML
            // parser. Text that does not parse makes this method return an empty string.
            string strXml = GetHttpPage(strPage);
            XmlDocument xml = new XmlDocument();
            // A null XmlResolver stops the parser from fetching any external DTDs or entities
            // referenced by the response.
            xml.XmlResolver = null;
            try
            {
                xml.LoadXml(strXml);
            }
            catch (Exception)
            {
                // Unparseable responses produce an empty string, the same result as an unknown
                // type or a non-"1" status.
                return str;
            }

            // Absolute XPath expressions are used, so the root element must be named xml. Only the
            // first matching status, time and context nodes are read below.
            XmlNodeList nodest = xml.DocumentElement.SelectNodes("/xml/status");
            XmlNodeList nodest_time = xml.DocumentElement.SelectNodes("/xml/data/time");
            XmlNodeList nodest_context = xml.DocumentElement.SelectNodes("/xml/data/context");
            // A status of "1" is the only case that yields output. Any other status leaves the
            // result empty.
            if (nodest.Item(0).InnerText == "1")
            {
                // Type "0" wraps the first time and context entries in a single HTML table row.
                if (type == "0")
                {

                    str += "<tr>";
                    str += "<th>物流信息：</th>";
                    str += "<td>" + nodest_time.Item(0).InnerText + "</td>";
                    str += "<td>" + nodest_context.Item(0).InnerText + "</td>";
                    str += "</tr>";
                }
                else if (type == "1")
                {
                    // Type "1" returns plain text, for example "time,context". Any other type
                    // value yields the empty string.
                    str = nodest_time.Item(0).InnerText + "," + nodest_context.Item(0).InnerText;
                }

            }
            return str;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Maticsoft.Model.Order model)
        {
            // Returns whatever the DAL returns from the insert. Callers use this integer as the
            // new record's result.
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Maticsoft.Model.Order model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 更新订单
        /// </summary>
        public void UpdateOrder(int id, int Quantity,
            string Realname, string Mobile, string Zipcode, string Address, string Remark, string strOrigin)
        {
            // Changes only the quantity, contact, address, remark and origin fields, unlike
            // Update, which writes a full model.
            dal.UpdateOrder(id, Quantity, Realname, Mobile, Zipcode, Address, Remark, strOrigin);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int Id)
        {

            dal.Delete(Id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Maticsoft.Model.Order GetModel(int Id)
        {
            return dal.GetModel(Id);
        }

		/// <summary>
        /// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.Order GetModelByCache(int Id)
		{
			
			// Each order id has its own cache entry, for example "OrderModel-42".
			string CacheKey = "OrderModel-" + Id;
			// A cache hit skips the database entirely, so changes made through Update or Delete
			// are not seen until the entry expires.
			object objModel = DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					// Null results are never cached. A missing id therefore hits the database on
					// every call.
					if (objModel != null)
					{
						int ModelCache = ConfigHelper.GetConfigInt("ModelCache");
						// The entry expires at an absolute time, now plus the configured
						// "ModelCache" minutes. TimeSpan.Zero means reads do not extend that time.
						DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// Any exception from the DAL or the configuration read is swallowed, and the method
			// returns null as for a missing record.
			return (Maticsoft.Model.Order)objModel;
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得数据总数
        /// </summary>
        public string GetCount(string strCount, string strWhere)
        {
            return dal.GetCount(strCount, strWhere);
        }


        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Order> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the DataSet is mapped.
			return DataTableToList(ds.Tables[0]);
		}
        /// <summary>
        /// 获得未付款的对象列表
        /// </summary>
        public static List<Maticsoft.Model.Order> GetUnpayModel(int userid,int teamid)
        {
            // A static method has no dal field, so a fresh BLL instance is made to reach
            // DataTableToList and a fresh DAL instance to run the query.
            Order ordc = new Order();
            Maticsoft.DAL.Order ord = new Maticsoft.DAL.Order();
            return ordc.DataTableToList(ord.GetUnpayModel(userid,teamid));
        }
        /// <summary>
        /// 获得数据表格的对象列表
        /// </summary>
        public List<Maticsoft.Model.Order> DataTableToList(DataTable dt)
        {
            // Returns an empty list, never null, when the table has no rows.
            List<Maticsoft.Model.Order> modelList = new List<Maticsoft.Model.Order>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Maticsoft.Model.Order model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Maticsoft.Model.Order();
                    // A DBNull cell converts to "", so each empty check leaves the model's default
                    // value in place. A non-empty value that is not a valid number or date makes
                    // Parse throw and aborts the whole conversion.
                    if (dt.Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(dt.Rows[n]["Id"].ToString());
                    }
                    // String columns are copied as text with no empty check. DBNull therefore
                    // becomes an empty string.
                    model.Pay_id = dt.Rows[n]["Pay_id"].ToString();
                    model.Service = dt.Rows[n]["Service"].ToString();
                    if (dt.Rows[n]["User_id"].ToString() != "")
                    {
                        model.User_id = int.Parse(dt.Rows[n]["User_id"].ToString());
                    }
                    if (dt.Rows[n]["Admin_id"].ToString() != "")
                    {
                        model.Admin_id = int.Parse(dt.Rows[n]["Admin_id"].ToString());
                    }
                    if (dt.Rows[n]["Team_id"].ToString() != "")
                    {
                        model.Team_id = int.Parse(dt.Rows[n]["Team_id"].ToString());
                    }
                    if (dt.Rows[n]["City_id"].ToString() != "")
                    {
                        model.City_id = int.Parse(dt.Rows[n]["City_id"].ToString());
                    }
                    model.Card_id = dt.Rows[n]["Card_id"].ToString();
                    model.State = dt.Rows[n]["State"].ToString();
                    if (dt.Rows[n]["Quantity"].ToString() != "")
                    {
                        model.Quantity = int.Parse(dt.Rows[n]["Quantity"].ToString());
                    }
                    model.Realname = dt.Rows[n]["Realname"].ToString();
                    model.Mobile = dt.Rows[n]["Mobile"].ToString();
                    model.Zipcode = dt.Rows[n]["Zipcode"].ToString();
                    model.Address = dt.Rows[n]["Address"].ToString();
                    model.Express = dt.Rows[n]["Express"].ToString();
                    model.Express_xx = dt.Rows[n]["Express_xx"].ToString();
                    if (dt.Rows[n]["Express_id"].ToString() != "")
                    {
                        model.Express_id = int.Parse(dt.Rows[n]["Express_id"].ToString());
                    }
                    model.Express_no = dt.Rows[n]["Express_no"].ToString();
                    if (dt.Rows[n]["Price"].ToString() != "")
                    {
                        // Money columns are parsed as decimal under the current culture's number
                        // format.
                        model.Price = decimal.Parse(dt.Rows[n]["Price"].ToString());
                    }
                    if (dt.Rows[n]["Money"].ToString() != "")
                    {
                        model.Money = decimal.Parse(dt.Rows[n]["Money"].ToString());
                    }
                    if (dt.Rows[n]["Origin"].ToString() != "")
                    {
                        model.Origin = decimal.Parse(dt.Rows[n]["Origin"].ToString());
                    }
                    if (dt.Rows[n]["Credit"].ToString() != "")
                    {
                        model.Credit = decimal.Parse(dt.Rows[n]["Credit"].ToString());
                    }
                    if (dt.Rows[n]["Card"].ToString() != "")
                    {
                        model.Card = decimal.Parse(dt.Rows[n]["Card"].ToString());
                    }
                    if (dt.Rows[n]["Fare"].ToString() != "")
                    {
                        model.Fare = decimal.Parse(dt.Rows[n]["Fare"].ToString());
                    }
                    model.Remark = dt.Rows[n]["Remark"].ToString();
                    if (dt.Rows[n]["Create_time"].ToString() != "")
                    {
                        // Timestamps are parsed under the current culture, so the database's date
                        // text must match that format.
                        model.Create_time = DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
                    }
                    if (dt.Rows[n]["Pay_time"].ToString() != "")
                    {
                        model.Pay_time = DateTime.Parse(dt.Rows[n]["Pay_time"].ToString());
                    }
                    // The column is read as "IP_Address" and stored in the property spelled
                    // Ip_Address.
                    model.Ip_Address = dt.Rows[n]["IP_Address"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得团的结构的订单列表
        /// </summary>
        public List<Maticsoft.Model.Order> GetByTeamid(int teamid)
        {
            // Unlike GetModelList, the DAL returns typed models directly here, so DataTableToList
            // is not involved.
            return dal.GetByTeamid(teamid);
        }
        /// <summary>
        /// 获得个人对于团购的订单数据
        /// </summary>
        public  List<Maticsoft.Model.Order> GetByUserid(int userid, int teamid)
        {
            return dal.GetByUserid(userid, teamid);
        }
        /// <summary>
        /// 计算涉及到的价格
        /// </summary>
        public double Getmoney(double price, double quantity)
        {
            // Uses double arithmetic. For example, 19.9 times 3 gives a value near 59.7 that may
            // not be exact, unlike the decimal math elsewhere.
            return price * quantity; 
        }

        /// <summary>
        /// 计算余额
        /// </summary>
        public decimal Getyumoney(decimal yumoney, decimal summoney)
        {
                // The second argument minus the first, so the argument order matters. With yumoney
                // 30 and summoney 100 the result is 70.
                return summoney-yumoney;
        }
	
		/// <summary>
		/// 搜索订单
		/// </summary>
		public List<Maticsoft.Model.Order> SearchOrder1(int pageSize, int currentPage, string fields, string orderString, string whereString,string tablename, out int count)
		{
			// The count of all matching rows comes back through the out parameter. The returned
			// list holds only the requested page.
			return dal.SearchOrder1(pageSize, currentPage, fields, orderString, whereString, tablename,out count);
		}
        /// <summary>
        /// 搜索订单
        /// </summary>
        public List<Maticsoft.Model.Order> SearchOrder(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
        {
            return dal.SearchOrder(pageSize, currentPage, fields, orderString, whereString, out  count);
        }

        /// <summary>
        /// 修改定单金额和折扣金额。orderid
        /// </summary>
        /// <param name="money">金额</param>
        /// <param name="credit">金额</param>

        public void updatebyorder(string orderid, decimal money, decimal credit)
        {
            // Addresses the order by its string id, unlike the overload further down that takes
            // the numeric id plus a pay id and service.
            dal.updatebyorder(orderid,money, credit);
        }

        /// <summary>
        /// 修改定单金额和折扣金额。orderid
        /// </summary>
        /// <param name="money">金额</param>
        /// <param name="service">支付类型</param>
        public void updatebyservice(string orderid,string service,string order,decimal money)
        {
            dal.updatebyservice(orderid, service, order, money);
        }
        /// <summary>
        /// 计算有多少页(order页面)
        /// </summary>
        public string GetOrderPageStr(int count, int pagenum, int acinum,string pay)
        {
            StringBuilder sbPager = new StringBuilder();
            // acinum is the page size and must be non-zero. For example, count 95 with acinum 10
            // gives 9 full pages, and the remainder of 5 adds a 10th.
            int pagecount = count / acinum;
            int rem = count % acinum;
            if (rem > 0) pagecount += 1;
            int firstnum = 1;
            // The window only slides when there are more than 11 pages and the current page is
            // past 6. It then starts 5 pages before the current one. With pagenum 10 and 30 pages,
            // links 5 to 16 are drawn.
            if (pagecount > 11)
            {
                if (pagenum > 6) firstnum = pagenum - 5;
            }
            // The pay filter is URL-escaped once and reused in every link. A null filter becomes
            // an empty value.
            string payParam = Uri.EscapeDataString(pay ?? "");
            sbPager.Append("<UL class=paginator>");
            sbPager.Append("<a href='index.aspx?pgnum=1&pay="+payParam+"'><<</a>");
            // The loop spans 12 numbers from firstnum, and numbers above pagecount are skipped.
            // Fewer than 12 links appear when the window reaches the last page.
            for (int i = firstnum; i <= 11 + firstnum; i++)
            { if (i <= pagecount)
              {
                 
                      // The current page gets the "current" class and a font wrapper. Every other
                      // page number is a plain link.
                      if (i == pagenum) sbPager.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "&pay="+payParam+"'><font>" + i + "</font></a></li>");
                      else sbPager.Append("<LI><a href='index.aspx?pgnum=" + i + "&pay=" + payParam + "'>" + i + "</a></li>");
              }
            }
            // The ">>" link jumps to the last page. With a count of 0 it points to page 0.
            sbPager.Append("<a href='index.aspx?pgnum=" + pagecount + "&pay=" + payParam + "'>>></a>");
            sbPager.Append("</ul>");
            return sbPager.ToString();
        }
        /// <summary>
        /// 计算有多少页(check_order页面)
        /// </summary>
        public string GetOrderPageStr1(int count, int pagenum, int acinum)
        {
            StringBuilder sbPager = new StringBuilder();
            // Same ceiling division as GetOrderPageStr, and acinum must be non-zero here too.
            int pagecount = count / acinum;
            int rem = count % acinum;
            if (rem > 0) pagecount += 1;
            sbPager.Append("<UL class=paginator>");
            // Unlike GetOrderPageStr, every page from 1 to pagecount is listed with no sliding
            // window, and there is no "<<" link.
            for (int i = 1; i <= pagecount; i++)
            {
                if (i == pagenum) sbPager.Append("<LI class=current><a href='check.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                else sbPager.Append("<LI><a href='check.aspx?pgnum=" + i + "'>" + i + "</a></li>");
            }
            // The trailing ">>" link points to "#", so it does not navigate to another page.
            sbPager.Append("<a href='#'>>></a>");
            sbPager.Append("</ul>");
            return sbPager.ToString();
        }
        /// <summary>
        /// 计算有多少页(Admin_order页面)
        /// </summary>
        public string GetAdminOrder(string page,int count, int pagenum, int acinum)
        {
            StringBuilder sbPager = new StringBuilder();
            int pagecount = count / acinum;
            int rem = count % acinum;
            if (rem > 0) pagecount += 1;
            sbPager.Append("<UL class=paginator>");
            // Works like GetOrderPageStr1, but the link target page is supplied by the caller. The
            // value is inserted into the href without encoding.
            for (int i = 1; i <= pagecount; i++)
            {
                if (i == pagenum) sbPager.Append("<LI class=current><a href='" + page + "?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                else sbPager.Append("<LI><a href='"+page+"?pgnum=" + i + "'>" + i + "</a></li>");
            }
            sbPager.Append("<a href='#'>>></a>");
            sbPager.Append("</ul>");
            return sbPager.ToString();
        }
        /// <summary>
        /// 得到订单编号
        /// </summary>
        /// <param name="userid"></param>
        public static string orderid(string userid)
        {
            string orderid0;
           
             // The middle segment is the literal "0". Updateorder, AddFlow and GetPayType treat a
             // third segment of "0" as a recharge rather than an order payment.
             orderid0 = "0as" + userid + "as0as" + DateTime.Now.ToString("yyyyMMddHHmmss");
            
            return orderid0;
        }
        /// <summary>
        /// 得到订单编号
        /// </summary>
        public string Getorder(int userid, int teamid,int orderid)
        {
            // A new BLL instance is created to run the lookup, although this method already has
            // its own dal.
            Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
            string orderid0;
            // Format is team id, user id and order id, each followed by "as", then a
            // second-precision timestamp, such as "5as15as120as" plus the time.
            orderid0 = teamid+ "as" + userid + "as"+orderid+"as"+ DateTime.Now.ToString("yyyyMMddHHmmss");
            // When an order with this exact id already exists, the method calls itself again. The
            // rebuilt id only differs once the clock has moved to the next second.
            if ( order.GetOrderid(orderid0)!=null)
                return Getorder(userid,teamid,orderid);
            else
                return orderid0;
        }
        /// <summary>
        /// 判断余额是否为负或者金额
        /// </summary>
        public static bool isjudge(decimal yumoney, decimal summoney)
        {
            bool ss = false;
            // Equal amounts count as sufficient. For example, 50 against 50 returns true.
            if (yumoney >= summoney)
                ss = true;
            else
                ss = false;
            return ss;
        }
        /// <summary>
        /// 银行在线支付成功后更改订单状态
        /// </summary>
        public static void Updateorder(string orderid,string amt,string service)
        {
            // Replacing each "as" with a comma before splitting yields the segments. num[0] is the
            // team id, num[1] the user id, and num[2] the order id, or "0" for a recharge.
            string _orderid=orderid.Replace("as", ",");
            string[] num = _orderid.Split(',');
            Order ord = new Order();
            UserInfo usr = new UserInfo();
            // The user is loaded once, before any balance change. The later Updatemoney calls
            // receive this pre-payment Money value.
            Maticsoft.Model.UserInfo model = usr.GetModel(Convert.ToInt32(num[1]));
            if (num[2] == "0")//充值
            {
                Pay pay = new Pay();
                // The Pay table is checked by the full composite id. A repeated callback for a
                // recharge that is already recorded changes nothing.
                Maticsoft.Model.Pay model1 = pay.GetModel(orderid);
               if(model1==null)
                {//增加订单 增加充值数据流水
                    // The recharge writes three records in this order: an income/charge flow, a
                    // Pay row, and then the balance increase by amt.
                    AddFlow(Convert.ToInt32(num[1]), orderid, "income",decimal.Parse(amt), "charge");
                    //增加充值数据支付数据
                    AddPay(num[2], orderid, Utils.WebSiteHelper.GetPayCnName(Utils.WebSiteHelper.GetPayType(service)), decimal.Parse(amt), "CNY", service);
                     //修改用户表的金额
                    usr.Updatemoney(Convert.ToInt32(num[1]), decimal.Parse(amt),model.Money);
                }
            }
            else
            {
                // num[2] must parse as an int here. The order is loaded by that numeric id.
                Maticsoft.Model.Order model1 = ord.GetModel(Convert.ToInt32(num[2]));
                // The order is only settled while it is still "unpay" and the user's balance
                // covers the part not paid online. For example, origin 100 with amt 60 needs a
                // balance of at least 40.
                if (model1.State == "unpay" && model.Money >= model1.Origin - decimal.Parse(amt))
                     {
                        // yumoney is the part taken from the stored balance. Passing 0 - yumoney
                        // to Updatemoney lowers the balance by it, so 100 - 60 removes 40.
                        decimal yumoney = model1.Origin - decimal.Parse(amt);
                        //修改用户表的金额
                        usr.Updatemoney(Convert.ToInt32(num[1]),0-yumoney,model.Money);
                        //增加充值数据流水
                        AddFlow(Convert.ToInt32(num[1]), orderid, "expense",model1.Origin, "buy");
                        //增加充值数据支付数据
                        AddPay(num[2], orderid, Utils.WebSiteHelper.GetPayCnName(Utils.WebSiteHelper.GetPayType(model1.Service)), decimal.Parse(amt), "CNY", model1.Service);
                        //修改订单
                        ord.updatebyorder(model1.Id,decimal.Parse(amt), yumoney,orderid, service);
                        // The user is marked "C" only after AddFlow has run. AddFlow therefore
                        // still sees the user's previous Newbie value.
                        usr.updatestate(model.Id, "C");
                        Team tea= new Team();
                        // This first Team lookup is replaced in both branches below before its
                        // fields are read.
                        Maticsoft.Model.Team bmodel = tea.GetModel(model1.Team_id);
                        // A Team_id of 0 means a multi-item order whose teams are listed in
                        // orderdetail. Each of those teams is counted separately, and this branch
                        // issues no coupons.
                        if(model1.Team_id==0||model1.Team_id.ToString()=="")
                        {
                            orderdetail order = new orderdetail();
                            List<Maticsoft.Model.orderdetail> mod = new List<Maticsoft.Model.orderdetail>();
                            if (model1.Team_id == 0 || model1.Team_id.ToString() == "")
                            {
                                mod = order.Searchorderdetail(model1.Id);
                                foreach (Maticsoft.Model.orderdetail item in mod)
                                {
                                    // UpdateNumber increments the team's count first. The team is
                                    // then reloaded so that the threshold checks below see the new
                                    // count.
                                    UpdateNumber(item.Teamid,item.Num);
                                    bmodel = tea.GetModel(item.Teamid);
                                    int min = bmodel.Min_number;
                                    int max1 = bmodel.Max_number;
                                    int num1 = bmodel.Now_number;
                                    // A team that has reached its maximum gets a Close_time, but
                                    // only if none is set. An earlier closing time is never
                                    // overwritten.
                                    if (num1 >= max1)
                                    if (bmodel.Close_time==null||bmodel.Close_time.ToString()=="")
                                    tea.updateValue(item.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                                    // Reaching the minimum stamps Reach_time once, in the same
                                    // way. Both checks can fire on the same purchase.
                                    if (num1 >= min)
                                        if (bmodel.Reach_time == null || bmodel.Reach_time.ToString() == "")
                                        tea.updateValue(item.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                                }
                            }
                        }
                        else
                        {
                            //优惠券的领取
                            GetCoupon(Convert.ToInt32(num[0]),model1.Quantity, Convert.ToInt32(num[1]), Convert.ToInt32(num[2]));
                            // GetCoupon has already called UpdateNumber for this team. The reload
                            // is needed so that the thresholds use the updated count.
                            bmodel = tea.GetModel(model1.Team_id);
                            int min = bmodel.Min_number;
                            int max1 = bmodel.Max_number;
                            int num1 = bmodel.Now_number;
                            if (num1 >= max1)
                                if (bmodel.Close_time == null || bmodel.Close_time.ToString() == "")
                            tea.updateValue(model1.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                            if (num1 >= min)
                                if (bmodel.Reach_time == null || bmodel.Reach_time.ToString() == "")
                            tea.updateValue(model1.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                        }
                    }
            }
       }
        /// <summary>
        /// This overload records the amount paid online, the balance-funded credit, the pay id and
        /// the service against the numeric order id.
        /// </summary>
        public void updatebyorder(int order_id, decimal money, decimal credit, string pay_id, string service)
        {
            dal.updatebyorder(order_id, money, credit, pay_id, service);
        }
        public Maticsoft.Model.Order GetSuccessorder(int User_id)
        {
            return dal.GetSuccessorder(User_id);
        }
        public Maticsoft.Model.Order GetExpressno(string expressno)
        {
            return dal.GetExpressno(expressno);
        }
            /// <summary>
            /// Conduser decides how the count grows. "Y" adds 1 per purchase, and "N" adds the
            /// purchased quantity. Any other value leaves the count unchanged.
            /// </summary>
            public  static void UpdateNumber(int teamid,int num)
            {
                            Team tgs = new Team();
                            Maticsoft.Model.Team model1 = tgs.GetModel(teamid);
                            //如果是团队团费则更改团的状态值
                            if (Team.istuan(model1.Now_number, model1.Min_number))
                            {
                                // The success test in Team.istuan uses the count from before this
                                // purchase is added.
                                if (model1.Conduser == "Y")//1代表每个人的
                                {
                                    model1.State = "success"; model1.Now_number = model1.Now_number + 1;
                                }
                                else if (model1.Conduser == "N")//订单数累加
                                { model1.State = "success"; model1.Now_number = model1.Now_number + num; }//每次都添一个单位的量
                            }
                            else
                            { if (model1.Conduser == "Y") //只加一次购买数
                                model1.Now_number = model1.Now_number + 1;
                            else if (model1.Conduser == "N")//加购买一次的量
                                model1.Now_number = model1.Now_number + num;
                            }
                            // The whole team model is written back, not just the count and state.
                            tgs.Update(model1);
            }
         public static void GetCoupon(int teamid,int num,int userid,int orderid)
            {
                    // This overload issues coupons. The integer-only GetCoupon overload further
                    // down builds a code string instead.
                    Team tg = new Team();
                            Maticsoft.Model.Team model1 = new Maticsoft.Model.Team();
                            UserInfo user = new UserInfo();
                            Order ord = new Order();
                            // The team's orders are loaded before the count is updated, for use by
                            // the first-time coupon sweep below.
                            List<Model.Order> ordl = ord.GetByTeamid(teamid);
                            // The count must be updated before the team is reloaded, so that the
                            // istuan check sees this purchase.
                            UpdateNumber(teamid, num);
                            model1 = tg.GetModel(teamid);
                            // Coupons are only issued for teams that DAL.Team.isConpon accepts and
                            // only once the team reaches success.
                            if(DAL.Team.isConpon(teamid))
                            {
                            Coupon con = new Coupon();
                            if (Team.istuan(model1.Now_number, model1.Min_number))
                            {
                                // When no coupon exists for the team yet, the success has just
                                // been reached. Every earlier order of the team that has no
                                // coupons is then given its coupons at once.
                                if (con.GetCouponTeamid(teamid) == null)
                                {
                                    if (ordl.Count > 0)
                                    {
                                        foreach (Model.Order ord1 in ordl)
                                        {
                                            if (con.Getorderid(ord1.Id) == null)
                                            {
                                                if (ord1.Quantity > 0)
                                                {
                                                    // One coupon is created per unit of the order's
                                                    // quantity. For example, a quantity of 3 produces
                                                    // three coupons and three SMS messages.
                                                    for (int i = 0; i < ord1.Quantity; i++)
                                                    {
                                                        Maticsoft.Model.Coupon model4 = new Maticsoft.Model.Coupon();
                                                        model4.Team_id = ord1.Team_id;
                                                        model4.Order_id = ord1.Id;
                                                        model4.Type = "consume";
                                                        model4.Credit = model1.Credit;
                                                        model4.Consume = "N";
                                                        model4.User_id = ord1.User_id;
                                                        model4.Create_time = DateTime.Now;
                                                        model4.Expire_time = model1.Expire_time;
                                                        model4.Partner_id = model1.Partner_id;
                                                        // The coupon id is a random 12-character string, and
                                                        // the secret comes from Utils.Utility.GetCouponpass.
                                                        // Both are sent to the buyer in the SMS.
                                                        model4.Id = Utils.Helper.GetRandomString(12);
                                                        model4.Secret =Utils.Utility.GetCouponpass();
                                                        model4.Sms = 1;
                                                        model4.Sms_time = DateTime.Now;
                                                        con.Add(model4);
                                                        // Site settings are record 1 read through the cache.
                                                        // If that record is missing, the site name in the
                                                        // message stays empty.
                                                        Maticsoft.Model.System bs = new System().GetModelByCache(1);
                                                        List<string> mobiles = new List<string>();
                                                        string sysname = "";
                                                        if (bs != null)
                                                        {
                                                            sysname = bs.sitename;
                                                        }
                                                        mobiles.Add(user.GetModel(ord1.User_id).Mobile);
                                                        string content = "您好，你在" + sysname + "获得" + model1.Title + "的优惠券：" + model4.Id + "密码: " + model4.Secret + " 有效期至: " + model4.Expire_time.ToString("yyyy年MM月dd日") + " 请及时使用";
                                                        // Each coupon sends its own SMS to the order owner's
                                                        // mobile. The boolean result is ignored, so a failed
                                                        // send does not stop the coupon loop.
                                                        SendSMS(mobiles, content);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Once the team already has coupons, only the current purchase
                                    // gets num new coupons. These go to the paying user and this
                                    // order id.
                                    if (num > 0)
                                    {
                                        for (int i = 0; i < num; i++)
                                        {
                                            Maticsoft.Model.Coupon model4 = new Maticsoft.Model.Coupon();
                                            model4.Team_id = teamid;
                                            model4.Order_id = orderid;
                                            model4.Type = "consume";
                                            model4.Credit = model1.Credit;
                                            model4.Consume = "N";
                                            model4.User_id = userid;
                                            model4.Sms = 1;
                                            model4.Sms_time = DateTime.Now;
                                            model4.Create_time = DateTime.Now;
                                            model4.Expire_time = model1.Expire_time;
                                            model4.Partner_id = model1.Partner_id;
                                            model4.Id = Utils.Helper.GetRandomString(12);
                                            model4.Secret = Utils.Utility.GetCouponpass();
                                            con.Add(model4);
                                            Maticsoft.Model.System bs = new System().GetModelByCache(1);
                                            List<string> mobiles = new List<string>();
                                            string sysname = "";
                                            if (bs != null)
                                            {
                                                sysname = bs.sitename;
                                            }
                                            mobiles.Add(user.GetModel(userid).Mobile);
                                            string content = "您好，你在" + sysname + "获得" + model1.Title + "的优惠券：" + model4.Id + "密码: " + model4.Secret + " 有效期至: " + model4.Expire_time.ToString("yyyy年MM月dd日") + " 请及时使用";
                                            SendSMS(mobiles, content);
                                        }
                                    }
                                }
                            }
                            }
            }
            /// <summary>
            /// 提供群发短信方法，满100自动分片发送（存在额外消费），手机号以英文逗号（,）分割
            /// </summary>
            /// <param name="mobiles">手机号</param>
            /// <param name="content">内容</param>
         public static bool SendSMS(List<string> mobiles, string content) //会员信息 
            {
                // SMS credentials come from site settings record 1. If either the user or the
                // password is empty, the method returns false without sending.
                bool flag = false;
                Maticsoft.Model.System bs = new System().GetModelByCache(1);
                if (bs.smsuser == string.Empty || bs.smspass == string.Empty) return false;
                string mob = string.Empty;
                for (int i = 0; i < mobiles.Count; i++)
                {
                    // Each number is prefixed with a comma and the first comma is then dropped.
                    // For example, ["a","b"] becomes ",a,b" and then "a,b".
                    mob += "," + mobiles[i];
                }
                if (mob != string.Empty) mob = mob.Substring(1);
                // An empty list leaves mob empty, so nothing is sent and the result stays false.
                if (mob != string.Empty) flag = Utils.WebSiteHelper.SendSms(bs.smsuser, bs.smspass, mob, content);
                return flag;
            }

            /*
             * 说明：userid 用户id，
             *  orderid 订单id
             *  Direction 交易方向income/expense 收入/支出
             *  money 交易金额
             *  action 交易类型：charge/buy/present/back充值/购买/赠送/退款
             */
            public static void AddFlow(int userid, string orderid, string Direction, decimal money, string action)
            {
                // Splits the composite id the same way as Updateorder. num[2] is checked below to
                // tell a recharge from a purchase.
                string _orderid = orderid.Replace("as", ",");
                string[] num = _orderid.Split(',');  //num[0]团队id，num[1]用户id 

                Maticsoft.Model.Flow model = new Maticsoft.Model.Flow();
                Flow fow = new Flow();
                Invite invite = new Invite();
                Maticsoft.Model.Invite invite1 = new Maticsoft.Model.Invite();
                Order ord = new Order();
                // The order is looked up by the full composite id, and it is only used when an
                // invite is updated.
                Maticsoft.Model.Order model1 = ord.GetOrderid(orderid);
                UserInfo user = new UserInfo();
                Maticsoft.Model.UserInfo model2 = user.GetModel(userid);
                model.User_id = userid;
                model.Detail_id = orderid;
                model.Direction = Direction;
                model.Money = money;
                model.Action = action;
                model.Create_time = DateTime.Now;
                // Recharges skip the newbie and invite handling. Only purchases can mark a
                // referral as paid.
                if (num[2] != "0")
                {
                // A user not yet marked "C" is set to "Y", which lets the invite check below treat
                // this purchase as a first one.
                if (model2.Newbie != "C")
                {
                    user.updatestate(userid, "Y");
                    
                }
                    if (Getinvite(userid))
                    {
                        //修改定单数据 
                        invite1 = invite.GetByfrom(userid);
                        // The user is re-read so that the "Y" written just above is seen. A user
                        // already at "C" does not update the invite again.
                        if (user.GetModel(userid).Newbie == "Y")
                        { invite1.Pay = "Y";
                        // For a multi-item order, the query credits the referral to the team in
                        // the order's details with the largest Bonus.
                        if(model1.Team_id==0)
                        {invite1.Team_id = Convert.ToInt32(DbHelperSQL.Query("select top 1 max(Bonus) as bon,Id from Team where Id in (select Teamid from orderdetail where Order_id="+model1.Id+") group by Id order by max(Bonus) desc").Tables[0].Rows[0]["Id"].ToString());
                        }
                        else
                        invite1.Team_id = model1.Team_id;
                            // The buy time is stamped with the current time and the invite is
                            // saved.
                            invite1.Buy_time =  DateTime.Now;
                            invite.Update(invite1);
                        }
                    }
                }
                // The flow record is added last and on every path, whether or not an invite was
                // updated.
                fow.Add(model);
            }

            public static bool Getinvite(int userid)
            {
                // Returns true exactly when an invite record exists whose inviter field is this
                // user.
                bool a = false;
                Invite inv = new Invite();
                Maticsoft.Model.Invite model = inv.GetByfrom(userid);
                if (model != null)
                    a = true;
                else
                    a = false;
                return a;
            }
            /// <summary>
            ///领取优惠券时，如果优惠券号已经存在，则计算新的号码
            /// </summary>
            public static string GetCoupon(int sum)
            {
                string coupon = "";
                // The team count plus the offset forms the start of the code. For example, 120
                // teams plus 5 gives "125".
                int count = DAL.Team.GetTeamcount();
                coupon = (count+sum).ToString();
                // Codes shorter than 8 characters are padded with
                // Utils.Utility.CreateValidateNumber output. "125" gets 5 more characters, and
                // longer codes are left as they are.
                if (coupon.Length < 8)//如果不够补齐，则随机数
                {
                    int a = 8 - coupon.Length;
                    coupon = coupon + Utils.Utility.CreateValidateNumber(a);
                }
                return coupon;
            }
            /// <summary>
            /// 根据支付单号获取实际支付金额
            /// </summary>
            /// <param name="payid"></param>
            /// <returns></returns>
            public static decimal GetPayPrice(string payid)
            {
                string msg = string.Empty;
                decimal re = 999999;
                // An empty pay id, or one with no matching order, sets a message that ends in an
                // exception at the end of the method.
                if (payid.Length == 0) msg = "交易单号不能为空";
                else
                {
                    Utils.DataRowObject row = null;
                    using (Utils.DallaVanDataBase cn = new Utils.DallaVanDataBase(false))
                    {
                        // The pay id passes through Utils.Helper.GetString, and its single quotes
                        // are doubled before it goes into the SQL literal. The join reads the
                        // order's origin together with its owner's balance.
                        row = cn.SqlExecDataRow("select origin,[user].money as user_money from [order] inner join [user] on([order].user_id=[user].id) where pay_id='" + Utils.Helper.GetString(payid, "fdsafdsafdasfdas").Replace("'", "''") + "'");
                    }
                    if (row == null) msg = "不存在此交易单号的订单";
                    else
                    {
                        decimal um = row.ToDecimal("user_money");
                        decimal op = row.ToDecimal("origin");
                        // Only a positive balance that falls short of the origin is subtracted.
                        // For example, origin 100 with balance 30 gives 70, while a balance of 0
                        // or 150 gives the full 100.
                        if (um > 0 && um < op) re = op - um;
                        else re = op;
                    }
                }
                if (msg.Length > 0) throw new Exception(msg);
                return re;
            }

            /// <summary>添加支付信息（提供支付功能需要调用此方法）</summary>
            public static void AddPay(string orderid, string payid, string bank, decimal money, string Currency, string service)
            {
                Maticsoft.Model.Pay model = new Maticsoft.Model.Pay();
                Pay bll = new Pay();
                int orderid1 = Utils.Helper.GetInt(orderid, 0);
                // && binds before ||. The record is added when the order id parses to 0, including
                // non-numeric text, or when it is positive and no Pay record is found for it.
                if (orderid1 > 0 && (bll.GetModel(orderid) == null) || orderid1 == 0)
                {
                    model.Id = payid;
                    // The Pay row is keyed by the pay id, and the order id is stored as its parsed
                    // integer.
                    model.Order_id = Utils.Helper.GetInt(orderid, 0);
                    model.Bank = bank;
                    model.Currency = Currency;
                    model.Service = service;
                    model.Create_time = DateTime.Now;
                    model.Money = money;
                    bll.Add(model);
                }
            }
            /// <summary>
            /// 获得指定记录
            /// </summary>
            /// <param name="orderid"></param>
            /// <returns></returns>
            public Maticsoft.Model.Order GetOrderid(string orderid)
            {
                return dal.GetOrderid(orderid);
            }

            /// <summary>
            /// 获得数据列表
            /// </summary>
            public DataSet GetAllList()
            {
                // An empty filter is passed through, so the DAL decides what an unfiltered list
                // returns.
                return GetList("");
            }
        /// <summary>
        /// 用于回调函数判断是否是在线支付
        /// </summary>
        public static bool GetPayType(string payid)
        {
            if (payid.Length > 0)
            {
                // Empty segments are dropped. For example, "5as15as0as" plus a timestamp splits
                // into 5, 15, 0 and the timestamp.
                string[] arr = payid.Split(new string[] { "as" }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length >= 3)
                {
                    // Only a third segment of "0", which marks a recharge id as built by orderid,
                    // returns false. Empty or shorter ids count as online payments.
                    if (arr[2] == "0") return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Maticsoft.Model.Order> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			// PageIndex and PageSize are applied by the DAL. Only the first table of the result is
			// mapped to models.
			return DataTableToList(ds.Tables[0]);
		}

        #endregion  BasicMethod
    }
}
