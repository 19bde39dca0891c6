/*
 * Business-layer access to feedback records, forwarding to one data-access object. Alongside the
 * usual add, update, delete and lookup, it exposes UpdateFeedBackUser for setting a record's user
 * id. GetModelByCache adds caching, and the list methods run a data-layer query before
 * DataTableToList maps its first table into models.
 */
namespace Maticsoft.BLL
{
	using global::System;
	using global::System.Data;
	using global::System.Collections.Generic;
	using Maticsoft.Model;
	///<summary>

	///意见反馈
	///</summary>
	public class Feedback
	{
		/// <summary>
		/// All instance calls share this one data-access object.
		/// </summary>
		private readonly Maticsoft.DAL.Feedback dal=new Maticsoft.DAL.Feedback();
		public Feedback()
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
		public int Add(Maticsoft.Model.Feedback model)
		{
			return dal.Add(model);
		}
		///<summary>
		///更新一条数据
		///</summary>
		public void Update(Maticsoft.Model.Feedback model)
		{
			dal.Update(model);
		}

        ///<summary>
        ///更新反馈用户ID
        ///</summary>
        public void UpdateFeedBackUser(int id, int user_id)
        {
            // Forwards the record id and the new user id unchanged; the update itself is done by
            // the data layer.
            dal.UpdateFeedBackUser(id, user_id);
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
        public Maticsoft.Model.Feedback GetModel(int Id)
        {
            
            return dal.GetModel(Id);
        }

        ///<summary>
        ///得到一个对象实体，从缓存中
        ///</summary>
        public Maticsoft.Model.Feedback GetModelByCache(int Id)
        {
			
			// The key is "FeedbackModel-" plus the id. A miss loads from the data layer and caches
			// only a non-null result for the configured "ModelCache" minutes. Errors are
			// swallowed, so a failed load returns null.
			string CacheKey = "FeedbackModel-" + Id;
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
			return (Maticsoft.Model.Feedback)objModel;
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
		public List<Maticsoft.Model.Feedback> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the query result is converted.
			return DataTableToList(ds.Tables[0]);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Feedback> DataTableToList(DataTable dt)
		{
			// With zero rows, the returned list is empty, not null.
			List<Maticsoft.Model.Feedback> modelList = new List<Maticsoft.Model.Feedback>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Feedback model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Feedback();
					// Null cells become "" and are skipped, leaving defaults; any non-empty value
					// that is not a number makes int.Parse throw.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					if(dt.Rows[n]["City_id"].ToString()!="")
					{
						model.City_id=int.Parse(dt.Rows[n]["City_id"].ToString());
					}
					if(dt.Rows[n]["User_id"].ToString()!="")
					{
						model.User_id=int.Parse(dt.Rows[n]["User_id"].ToString());
					}
					// Category, title, Contact and Content are copied as strings, with DBNull
					// turning into "".
					model.Category=dt.Rows[n]["Category"].ToString();
					model.title=dt.Rows[n]["title"].ToString();
					model.Contact=dt.Rows[n]["Contact"].ToString();
					model.Content=dt.Rows[n]["Content"].ToString();
					if(dt.Rows[n]["Create_time"].ToString()!="")
					{
						// DateTime.Parse reads the text using the current culture.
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
		public List<Maticsoft.Model.Feedback> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// The data layer applies page size, index and filter, and the first table is mapped to
			// models.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
