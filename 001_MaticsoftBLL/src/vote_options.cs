/*
 * Gives callers access to vote_options records by forwarding each call to one data-access object,
 * and adds a cached read by id and the conversion of query results into typed lists.
 * GetModelByCache tries a shared cache first and loads from the data layer only on a miss.
 * DataTableToList builds one model per row of the first table the data layer returns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// vote_options
	/// </summary>
	public class vote_options
	{
		private readonly Maticsoft.DAL.vote_options dal=new Maticsoft.DAL.vote_options();
		public vote_options()
		{}
		#region  BasicMethod
        /// <summary>
        /// 获得最大的ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_options model)
		{
			// Returns the int that the data layer's Add gives back, unchanged.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.vote_options model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			
			dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.vote_options GetModel(int id)
		{
			
			return dal.GetModel(id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.vote_options GetModelByCache(int id)
		{
			
			// id 12 gives the key "vote_optionsModel-12"; only a non-null model is stored, with an
			// expiry of now plus 'ModelCache' minutes.
			string CacheKey = "vote_optionsModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// Exceptions from loading or storing are swallowed, so a failed load yields null.
			return (Maticsoft.Model.vote_options)objModel;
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
		public List<Maticsoft.Model.vote_options> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		public List<Maticsoft.Model.vote_options> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.vote_options> modelList = new List<Maticsoft.Model.vote_options>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{  
				Maticsoft.Model.vote_options model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.vote_options();
					// DBNull reads as empty text, so an empty id, is_br, is_input, is_show or
					// order leaves that property at its default.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					// question_id is parsed without the empty check, so every row needs an integer
					// there or int.Parse throws.
					model.question_id=int.Parse(dt.Rows[n]["question_id"].ToString());
					// name is set only when non-empty, so an empty column leaves the model's
					// default value rather than assigning "".
					if(dt.Rows[n]["name"].ToString()!="")
					{
					model.name=dt.Rows[n]["name"].ToString();
					}
					if(dt.Rows[n]["is_br"].ToString()!="")
					{
						model.is_br=int.Parse(dt.Rows[n]["is_br"].ToString());
					}
					if(dt.Rows[n]["is_input"].ToString()!="")
					{
						model.is_input=int.Parse(dt.Rows[n]["is_input"].ToString());
					}
					if(dt.Rows[n]["is_show"].ToString()!="")
					{
						model.is_show=int.Parse(dt.Rows[n]["is_show"].ToString());
					}
					if(dt.Rows[n]["order"].ToString()!="")
					{
						model.order=int.Parse(dt.Rows[n]["order"].ToString());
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
		public List<Maticsoft.Model.vote_options> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			// The paging arguments pass to the data layer unchanged, and DataTableToList converts
			// the result's first table.
			return DataTableToList(ds.Tables[0]);
		}
		#endregion  BasicMethod
	}
}
