using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// orderdetail
	/// </summary>
	public class orderdetail
	{
		private readonly Maticsoft.DAL.orderdetail dal=new Maticsoft.DAL.orderdetail();
		public orderdetail()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.orderdetail model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.orderdetail> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把查询结果填充到结果列表中
		/// </summary>
		private List<Maticsoft.Model.orderdetail> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.orderdetail> modelList = new List<Maticsoft.Model.orderdetail>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.orderdetail model;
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
		/// 一个订单的全部明细(购物车订单的各个项目)
		/// </summary>
		public List<Maticsoft.Model.orderdetail> Searchorderdetail(int orderid)
		{
			return dal.Searchorderdetail(orderid);
		}

		#endregion  ExtensionMethod
	}
}
