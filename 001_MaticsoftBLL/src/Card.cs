using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Card
	/// </summary>
	public class Card
	{
		private readonly Maticsoft.DAL.Card dal=new Maticsoft.DAL.Card();
		public Card()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Card model)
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
		public Maticsoft.Model.Card GetModel(string Id)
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

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 得到某订单在某项目上使用的代金券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Card GetTeamid(int teamid, int orderid)
		{
			return dal.GetTeamid(teamid, orderid);
		}

		#endregion  ExtensionMethod
	}
}
