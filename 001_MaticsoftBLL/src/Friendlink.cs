using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Friendlink
	/// </summary>
	public class Friendlink
	{
		private readonly Maticsoft.DAL.Friendlink dal=new Maticsoft.DAL.Friendlink();
		public Friendlink()
		{}
		#region  BasicMethod

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			
			dal.Delete(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		public List<Maticsoft.Model.Friendlink> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Friendlink> modelList = new List<Maticsoft.Model.Friendlink>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Friendlink model;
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

		#region  友情链接对话框
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Friendlink model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Friendlink model)
		{
			return dal.Update(model);
		}
		#endregion
	}
}
