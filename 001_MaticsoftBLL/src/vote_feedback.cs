using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// vote_feedback
	/// </summary>
	public class vote_feedback
	{
		private readonly Maticsoft.DAL.vote_feedback dal=new Maticsoft.DAL.vote_feedback();
		public vote_feedback()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.vote_feedback model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.vote_feedback> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		private List<Maticsoft.Model.vote_feedback> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.vote_feedback> modelList = new List<Maticsoft.Model.vote_feedback>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.vote_feedback model;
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
	}
}
