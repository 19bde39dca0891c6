/*
 * Gives callers access to System records by forwarding each call to one data-access object, and
 * adds a cached single-record read and the conversion of query results into typed lists.
 * GetModelByCache consults a shared cache under a key built from the Id and goes to the data layer
 * only on a miss. The list methods pass the first table of the returned DataSet to
 * DataTableToList, which does most of the work here. It copies every listed column of each row
 * into a model and parses numeric columns only when their text is non-empty, while a few columns
 * follow stricter or looser rules of their own.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// System
	/// </summary>
	public class System
	{
		/// <summary>
		/// Created per instance and shared by all forwarding methods; nothing else is stored.
		/// </summary>
		private readonly Maticsoft.DAL.System dal=new Maticsoft.DAL.System();
		public System()
		{}
		#region  BasicMethod
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			return dal.Exists(Id);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.System model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.System model)
		{
			dal.Update(model);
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
		public Maticsoft.Model.System GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.System GetModelByCache(int Id)
		{
			
			// Id 1 gives the key "SystemModel-1"; a miss triggers a load from the data layer.
			string CacheKey = "SystemModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					// A null model is never stored, so a missing Id is queried again on each call;
					// a found one gets an expiry of now plus 'ModelCache' minutes, so a setting of
					// 10 means ten minutes from this call.
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// Any exception in the try block is swallowed, so this returns null when GetModel
			// threw and the loaded model when only SetCache failed.
			return (Maticsoft.Model.System)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere is handed to the data layer unchanged; this layer adds no filtering.
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.System> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// GetModelList and the paged GetList both end in DataTableToList, so every column rule
			// below applies to them too.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		public List<Maticsoft.Model.System> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.System> modelList = new List<Maticsoft.Model.System>();
			// A table with no rows yields an empty list rather than null.
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{  
				Maticsoft.Model.System model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.System();
					// For guarded columns, a DBNull value turns into empty text, so the property
					// keeps its default instead of int.Parse throwing; non-empty text must still
					// parse as an integer in the current culture.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					// Text columns are copied unconditionally, and DBNull becomes an empty string,
					// never null.
					model.sitename= dt.Rows[n]["sitename"].ToString();
					model.sitetitle= dt.Rows[n]["sitetitle"].ToString();
					model.abbreviation= dt.Rows[n]["abbreviation"].ToString();
					model.Couponname= dt.Rows[n]["Couponname"].ToString();
					model.Currency= dt.Rows[n]["Currency"].ToString();
					model.Currencyname= dt.Rows[n]["Currencyname"].ToString();
					// Invitecredit is parsed as decimal, so a fractional value keeps its fraction
					// where the int columns would throw.
					if(dt.Rows[n]["Invitecredit"].ToString()!="")
					{
						model.Invitecredit=decimal.Parse(dt.Rows[n]["Invitecredit"].ToString());
					}
					if(dt.Rows[n]["Sideteam"].ToString()!="")
					{
						model.Sideteam=int.Parse(dt.Rows[n]["Sideteam"].ToString());
					}
					model.headlogo= dt.Rows[n]["headlogo"].ToString();
					model.Footlogo= dt.Rows[n]["Footlogo"].ToString();
					model.Emaillogo= dt.Rows[n]["Emaillogo"].ToString();
					model.Printlogo= dt.Rows[n]["Printlogo"].ToString();
					if(dt.Rows[n]["conduser"].ToString()!="")
					{
						model.conduser=int.Parse(dt.Rows[n]["conduser"].ToString());
					}
					if(dt.Rows[n]["partnerdown"].ToString()!="")
					{
						model.partnerdown=int.Parse(dt.Rows[n]["partnerdown"].ToString());
					}
					model.kefuqq= dt.Rows[n]["kefuqq"].ToString();
					model.Kefumsn= dt.Rows[n]["Kefumsn"].ToString();
					model.Icp= dt.Rows[n]["Icp"].ToString();
					model.Statcode= dt.Rows[n]["Statcode"].ToString();
					if(dt.Rows[n]["Navpartner"].ToString()!="")
					{
						model.Navpartner=int.Parse(dt.Rows[n]["Navpartner"].ToString());
					}
					if(dt.Rows[n]["Navseconds"].ToString()!="")
					{
						model.Navseconds=int.Parse(dt.Rows[n]["Navseconds"].ToString());
					}
					if(dt.Rows[n]["Navgoods"].ToString()!="")
					{
						model.Navgoods=int.Parse(dt.Rows[n]["Navgoods"].ToString());
					}
					if(dt.Rows[n]["navforum"].ToString()!="")
					{
						model.navforum=int.Parse(dt.Rows[n]["navforum"].ToString());
					}
					if(dt.Rows[n]["Displayfailure"].ToString()!="")
					{
						model.Displayfailure=int.Parse(dt.Rows[n]["Displayfailure"].ToString());
					}
					if(dt.Rows[n]["Teamask"].ToString()!="")
					{
						model.Teamask=int.Parse(dt.Rows[n]["Teamask"].ToString());
					}
					if(dt.Rows[n]["Creditseconds"].ToString()!="")
					{
						model.Creditseconds=int.Parse(dt.Rows[n]["Creditseconds"].ToString());
					}
					if(dt.Rows[n]["Smssubscribe"].ToString()!="")
					{
						model.Smssubscribe=int.Parse(dt.Rows[n]["Smssubscribe"].ToString());
					}
					if(dt.Rows[n]["Trsimple"].ToString()!="")
					{
						model.Trsimple=int.Parse(dt.Rows[n]["Trsimple"].ToString());
					}
					if(dt.Rows[n]["Moneysave"].ToString()!="")
					{
						model.Moneysave=int.Parse(dt.Rows[n]["Moneysave"].ToString());
					}
					if(dt.Rows[n]["teamwhole"].ToString()!="")
					{
						model.teamwhole=int.Parse(dt.Rows[n]["teamwhole"].ToString());
					}
					if(dt.Rows[n]["encodeid"].ToString()!="")
					{
						model.encodeid=int.Parse(dt.Rows[n]["encodeid"].ToString());
					}
					if(dt.Rows[n]["cateteam"].ToString()!="")
					{
						model.cateteam=int.Parse(dt.Rows[n]["cateteam"].ToString());
					}
					if(dt.Rows[n]["Catepartner"].ToString()!="")
					{
						model.Catepartner=int.Parse(dt.Rows[n]["Catepartner"].ToString());
					}
					if(dt.Rows[n]["Citypartner"].ToString()!="")
					{
						model.Citypartner=int.Parse(dt.Rows[n]["Citypartner"].ToString());
					}
					if(dt.Rows[n]["Cateseconds"].ToString()!="")
					{
						model.Cateseconds=int.Parse(dt.Rows[n]["Cateseconds"].ToString());
					}
					if(dt.Rows[n]["Categoods"].ToString()!="")
					{
						model.Categoods=int.Parse(dt.Rows[n]["Categoods"].ToString());
					}
					if(dt.Rows[n]["Emailverify"].ToString()!="")
					{
						model.Emailverify=int.Parse(dt.Rows[n]["Emailverify"].ToString());
					}
					if(dt.Rows[n]["Needmobile"].ToString()!="")
					{
						model.Needmobile=int.Parse(dt.Rows[n]["Needmobile"].ToString());
					}
					// The remaining text columns, including the payment and mail settings, are
					// copied as plain strings with no parsing or validation.
					model.Gobalbulletin= dt.Rows[n]["Gobalbulletin"].ToString();
					model.bulletin= dt.Rows[n]["bulletin"].ToString();
					model.alipaymid= dt.Rows[n]["alipaymid"].ToString();
					model.Alipaysec= dt.Rows[n]["Alipaysec"].ToString();
					model.alipayacc= dt.Rows[n]["alipayacc"].ToString();
					model.yeepaymid= dt.Rows[n]["yeepaymid"].ToString();
					model.yeepaysec= dt.Rows[n]["yeepaysec"].ToString();
					model.chinabankmid= dt.Rows[n]["chinabankmid"].ToString();
					model.chinabanksec= dt.Rows[n]["chinabanksec"].ToString();
					model.tenpaymid= dt.Rows[n]["tenpaymid"].ToString();
					model.tenpaysec= dt.Rows[n]["tenpaysec"].ToString();
					model.billmid= dt.Rows[n]["billmid"].ToString();
					model.billsec= dt.Rows[n]["billsec"].ToString();
					model.paypalmid= dt.Rows[n]["paypalmid"].ToString();
					model.paypalsec= dt.Rows[n]["paypalsec"].ToString();
					model.mailhost= dt.Rows[n]["mailhost"].ToString();
					model.mailport= dt.Rows[n]["mailport"].ToString();
					model.mailuser= dt.Rows[n]["mailuser"].ToString();
					model.mailpass= dt.Rows[n]["mailpass"].ToString();
					model.mailfrom= dt.Rows[n]["mailfrom"].ToString();
					model.mailreply= dt.Rows[n]["mailreply"].ToString();
					if(dt.Rows[n]["mailinterval"].ToString()!="")
					{
						model.mailinterval=int.Parse(dt.Rows[n]["mailinterval"].ToString());
					}
					model.subscribehelpphone= dt.Rows[n]["subscribehelpphone"].ToString();
					model.subscribehelpemail= dt.Rows[n]["subscribehelpemail"].ToString();
					model.smsuser= dt.Rows[n]["smsuser"].ToString();
					model.smspass= dt.Rows[n]["smspass"].ToString();
					// smsinterval is kept as text, unlike mailinterval above, which is parsed to
					// an int.
					model.smsinterval= dt.Rows[n]["smsinterval"].ToString();
					model.skintheme= dt.Rows[n]["skintheme"].ToString();
					if(dt.Rows[n]["Siteversion"].ToString()!="")
					{
						// Siteversion is parsed as decimal, so a fractional value survives intact.
						model.Siteversion=decimal.Parse(dt.Rows[n]["Siteversion"].ToString());
					}
					model.Sinablog= dt.Rows[n]["sinablog"].ToString();
					model.Qqblog= dt.Rows[n]["qqblog"].ToString();
					// Convert.ToBoolean accepts a bool or text such as "True", but a DBNull in
					// mailssl throws InvalidCastException, so this column must hold a value in
					// every row.
					model.MailSSL=Convert.ToBoolean(dt.Rows[n]["mailssl"]);
				    model.Jobtime = dt.Rows[n]["jobtime"].ToString();
					model.Title= dt.Rows[n]["title"].ToString();
					model.KeyWord = dt.Rows[n]["keyword"].ToString();
					model.Description = dt.Rows[n]["description"].ToString();
					// gouwuche has no empty check, so every row must hold an integer there; an
					// empty value makes int.Parse throw FormatException.
					model.GouwuChe = int.Parse(dt.Rows[n]["gouwuche"].ToString());
                    // needmoretuan and guowushu fall back to 0 when empty, so these properties get
                    // a defined value on every row.
                    if (dt.Rows[n]["needmoretuan"] !=null && dt.Rows[n]["needmoretuan"].ToString() != "")
                    {
                        model.Needmoretuan = int.Parse(dt.Rows[n]["needmoretuan"].ToString());
                    }
                    else
                    {
                        model.Needmoretuan = 0;
                    }
                    if (dt.Rows[n]["guowushu"] != null && dt.Rows[n]["guowushu"].ToString() != "")
                    {
                        model.Guowushu = int.Parse(dt.Rows[n]["guowushu"].ToString());
                    }
                    else
                    {
                        model.Guowushu = 0;
                    }
					// Each row produces exactly one model, in table order.
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// An empty filter string goes to the data layer as is.
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.System> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// The paging arguments are passed through unchanged, and the first table of the result
			// is converted row by row.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
