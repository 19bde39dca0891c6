using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Partner
	/// </summary>
	public class Partner
	{
		private readonly Maticsoft.DAL.Partner dal=new Maticsoft.DAL.Partner();
		public Partner()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Partner model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Partner GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Partner> GetModelList(string strWhere, params global::System.Data.SqlClient.SqlParameter[] cmdParms)
		{
			DataSet ds = dal.GetList(strWhere, cmdParms);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		private List<Maticsoft.Model.Partner> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Partner> modelList = new List<Maticsoft.Model.Partner>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Partner model;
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
		public int Add(Maticsoft.Model.Partner model)
		{
			return dal.Add(model);
		}
	}
}
