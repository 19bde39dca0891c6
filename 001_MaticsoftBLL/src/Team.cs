using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Team
	/// </summary>
	public class Team
	{
		private readonly Maticsoft.DAL.Team dal=new Maticsoft.DAL.Team();
		public Team()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Team model)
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
		public Maticsoft.Model.Team GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Team> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Team> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Team> modelList = new List<Maticsoft.Model.Team>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Team model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 统计 (如 count(*), sum(Now_number)), 没有值时为 "0"
		/// </summary>
		public string GetCount(string expr, string strWhere)
		{
			return dal.GetCount(expr, strWhere);
		}

		/// <summary>
		/// 是否已成团: 当前人数达到最低成团人数
		/// </summary>
		public static bool istuan(int now_number, int min_number)
		{
			return now_number >= min_number;
		}

		/// <summary>
		/// 用户已购买该项目的数量 (已支付订单)
		/// </summary>
		public int GetBuyCount(int userId, int teamId)
		{
			return dal.GetBuyCount(userId, teamId);
		}

		/// <summary>
		/// 搜索项目
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTeam(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return dal.SearchTeam(pageSize, currentPage, fields, orderString, whereString, out count);
		}
		/// <summary>
		/// 搜索项目, 供以 ref 传入总数的调用者使用
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTeam(int pageSize, int currentPage, string fields, string orderString, string whereString, ref int count, bool byRef = true)
		{
			return SearchTeam(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		/// <summary>
		/// 搜索今日推荐项目
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTodayTeam(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return dal.SearchTeam(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		/// <summary>
		/// 修改 Close_time 或 Reach_time (value 为空则置空)
		/// </summary>
		public void updateValue(string id, string column, string value)
		{
			dal.updateValue(id, column, value);
		}

		/// <summary>
		/// 删除图片 (1 为 Image1, 2 为 Image2)
		/// </summary>
		public void UpdateImg(int id, int image)
		{
			dal.UpdateImg(id, image);
		}

		#endregion  ExtensionMethod
	
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Team model)
		{
			return dal.Add(model);
		}
	}
}
