/*
 * Business-layer access to question-and-answer records, forwarding each call to one data-access
 * object. GetModelByCache adds a cache lookup keyed by id, and DataTableToList converts query rows
 * into model objects. The list, paged and model-list methods all run a data-layer query and then
 * map the first table of its result.
 */
namespace Maticsoft.BLL
{
	using global::System;
	using global::System.Data;
	using global::System.Collections.Generic;
	using Maticsoft.Model;
	///<summary>

	///问答记录
	///</summary>
	public class Ask
	{
		/// <summary>
		/// Every method on an Ask instance goes through this single data-access object.
		/// </summary>
		private readonly Maticsoft.DAL.Ask dal=new Maticsoft.DAL.Ask();
		public Ask()
		{}
        #region  BasicMethod
		///<summary>
		///得到最大ID
		///</summary>
		public int GetMaxId()
		{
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
		public int Add(Maticsoft.Model.Ask model)
		{
			return dal.Add(model);
		}
		///<summary>
		///更新一条数据
		///</summary>
		public void Update(Maticsoft.Model.Ask model)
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
        public Maticsoft.Model.Ask GetModel(int Id)
        {
            
            return dal.GetModel(Id);
        }

        ///<summary>
        ///得到一个对象实体，从缓存中
        ///</summary>
        public Maticsoft.Model.Ask GetModelByCache(int Id)
        {
			
			// The key is "AskModel-" plus the id, so 7 gives "AskModel-7". Only non-null models
			// are stored, with an expiry set from the "ModelCache" minutes setting; any exception
			// is swallowed and may leave null.
			string CacheKey = "AskModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.Ask)objModel;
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
			return dal.GetList(Top,strWhere,filedOrder);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Ask> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the DataSet is mapped.
			return DataTableToList(ds.Tables[0]);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Ask> DataTableToList(DataTable dt)
		{
			// An empty table gives an empty list rather than null.
			List<Maticsoft.Model.Ask> modelList = new List<Maticsoft.Model.Ask>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Ask model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Ask();
					// DBNull becomes "" through ToString, so null ids and dates keep their
					// defaults; non-numeric text makes int.Parse throw.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					if(dt.Rows[n]["User_id"].ToString()!="")
					{
						model.User_id=int.Parse(dt.Rows[n]["User_id"].ToString());
					}
					if(dt.Rows[n]["Team_id"].ToString()!="")
					{
						model.Team_id=int.Parse(dt.Rows[n]["Team_id"].ToString());
					}
					if(dt.Rows[n]["City_id"].ToString()!="")
					{
						model.City_id=int.Parse(dt.Rows[n]["City_id"].ToString());
					}
					// Content and Comment are copied as text, with DBNull becoming an empty
					// string.
					model.Content=dt.Rows[n]["Content"].ToString();
					model.Comment=dt.Rows[n]["Comment"].ToString();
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
		public List<Maticsoft.Model.Ask> GetList1(int PageSize,int PageIndex,string strWhere)
		{
			// Paged list under the name GetList1; page size, index and filter go straight to the
			// data layer.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
