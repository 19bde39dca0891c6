/*
 * Gives callers access to SMS subscription records, mostly by forwarding to one data-access
 * object, and adds checks keyed by mobile number. isState, isSecret and Returnmobile each fetch
 * the record through GetMobile and test one field of it, while isverifycode compares two strings
 * without touching the data layer. GetModelByCache reads through a shared cache keyed by Id, and
 * the list methods turn the first table of a DataSet into models through DataTableToList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Smssubscribe
	/// </summary>
	public class Smssubscribe
	{
		/// <summary>
		/// Used by every method that reaches the database; the class has no other state.
		/// </summary>
		private readonly Maticsoft.DAL.Smssubscribe dal=new Maticsoft.DAL.Smssubscribe();
		public Smssubscribe()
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

        public bool isState(string mobile)
        {
            // The returned model is read without a null check, so this needs GetMobile to yield an
            // object for the number.
            Maticsoft.Model.Smssubscribe model = dal.GetMobile(mobile);
            // The match is ordinal and case-sensitive: only "Y" gives true, while "y", "N", an
            // empty value or null give false.
            if (model.Enable == "Y")
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool isverifycode(string verifycode,string  code)
        {
            bool isbool = false;
            // Both sides are upper-cased with the current culture before comparing, so "ab3k"
            // matches "AB3K"; a null argument throws.
            if (verifycode.ToUpper() == code.ToUpper())
            {
                isbool = true;
            }
            else
            {
                isbool = false;
            }
            return isbool;
        }
        public void UpdateState(string enable,string mobile)
        {
            dal.UpdateState(enable, mobile);
        }

        public bool isSecret(string secret,string mobile)
        {
            Maticsoft.Model.Smssubscribe model = dal.GetMobile(mobile);
            // This is an exact, case-sensitive comparison against the stored Secret; like isState,
            // it reads GetMobile's result directly.
            if (model.Secret == secret)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool Add(Maticsoft.Model.Smssubscribe model)
		{
			return dal.Add(model);
		}
		
        public bool Returnmobile(string mobile)
        {

            Maticsoft.Model.Smssubscribe model = dal.GetMobile(mobile);
            // Any Mobile other than the empty string counts as present, and that includes null.
            if (model.Mobile != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void deletebymobile(string mobile)
        {
            dal.deletebymobile(mobile);
        }
        public bool isMobile(string mobile)
        {
            return dal.isMobile(mobile);
        }
        /// <summary>
        /// The caller gets whatever GetMobile returns.
        /// </summary>
        public Maticsoft.Model.Smssubscribe GetMobile(string mobile)
        {
            return dal.GetMobile(mobile);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Smssubscribe model)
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
		public Maticsoft.Model.Smssubscribe GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.Smssubscribe GetModelByCache(int Id)
		{
			
			// Id 7 gives the key "SmssubscribeModel-7"; only non-null models are stored, with an
			// expiry of now plus the configured 'ModelCache' minutes.
			string CacheKey = "SmssubscribeModel-" + Id;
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
			// Exceptions from loading or storing are swallowed, so this yields null when GetModel
			// threw.
			return (Maticsoft.Model.Smssubscribe)objModel;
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
		public List<Maticsoft.Model.Smssubscribe> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		public List<Maticsoft.Model.Smssubscribe> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Smssubscribe> modelList = new List<Maticsoft.Model.Smssubscribe>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{  
				Maticsoft.Model.Smssubscribe model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Smssubscribe();
					// Empty text, which is what DBNull gives, leaves Id and City_id at their
					// defaults; Mobile, Secret and Enable are copied as text and are empty when
					// null.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					model.Mobile= dt.Rows[n]["Mobile"].ToString();
					if(dt.Rows[n]["City_id"].ToString()!="")
					{
						model.City_id=int.Parse(dt.Rows[n]["City_id"].ToString());
					}
					model.Secret= dt.Rows[n]["Secret"].ToString();
					model.Enable= dt.Rows[n]["Enable"].ToString();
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
		public List<Maticsoft.Model.Smssubscribe> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// PageSize and PageIndex go to the data layer as given, and the first table of its
			// result becomes the list.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
