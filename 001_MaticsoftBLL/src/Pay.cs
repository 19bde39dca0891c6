/*
 * Gives callers access to Pay records by forwarding each call to one data-access object, and adds
 * a cached single-record read and the conversion of query results into typed lists.
 * GetModelByCache asks the data layer only when the shared cache holds nothing under the key built
 * from the Id. The list methods hand the first table of the returned DataSet to DataTableToList,
 * which builds one model per row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Pay
	/// </summary>
	public class Pay
	{
		/// <summary>
		/// One data-access object is created per instance and used by every forwarding method; the
		/// class keeps no other state.
		/// </summary>
		private readonly Maticsoft.DAL.Pay dal=new Maticsoft.DAL.Pay();
		public Pay()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Id)
		{
			return dal.Exists(Id);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Pay model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Pay model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string Id)
		{
			
			dal.Delete(Id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Pay GetModel(string Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.Pay GetModelByCache(string Id)
		{
			
			string CacheKey = "PayModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					// Null results are not stored, so an Id with no record reaches the data layer
					// on every call.
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						// The expiry passed is now plus the configured 'ModelCache' minutes; for
						// example, 30 means half an hour from this call.
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// The catch above swallows every exception, so this returns null if GetModel threw, or
			// the loaded model if only SetCache failed.
			return (Maticsoft.Model.Pay)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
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
		public List<Maticsoft.Model.Pay> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		public List<Maticsoft.Model.Pay> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Pay> modelList = new List<Maticsoft.Model.Pay>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{  
				Maticsoft.Model.Pay model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Pay();
					model.Id= dt.Rows[n]["Id"].ToString();
					// DBNull.ToString() yields an empty string, so a null Order_id, Money or
					// Create_time leaves that property at its default instead of failing to parse.
					if(dt.Rows[n]["Order_id"].ToString()!="")
					{
						model.Order_id=int.Parse(dt.Rows[n]["Order_id"].ToString());
					}
					model.Bank= dt.Rows[n]["Bank"].ToString();
					if(dt.Rows[n]["Money"].ToString()!="")
					{
						model.Money=decimal.Parse(dt.Rows[n]["Money"].ToString());
					}
					model.Currency= dt.Rows[n]["Currency"].ToString();
					model.Service= dt.Rows[n]["Service"].ToString();
					if(dt.Rows[n]["Create_time"].ToString()!="")
					{
						model.Create_time=DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
					}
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
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.Pay> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
