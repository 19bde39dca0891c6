using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Invite
	/// </summary>
	public class Invite
	{
		private readonly Maticsoft.DAL.Invite dal=new Maticsoft.DAL.Invite();
		public Invite()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Invite model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Invite model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Invite GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 被邀请用户尚未返利的邀请记录, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Invite GetByfrom(int userid)
		{
			return dal.GetByfrom(userid);
		}

		/// <summary>
		/// 统计邀请记录, 如 GetCount("Count(*)", " User_id=1"); 空值返回 "0"
		/// </summary>
		public string GetCount(string strExpr, string strWhere)
		{
			return dal.GetCount(strExpr, strWhere);
		}

		/// <summary>
		/// 搜索邀请记录
		/// </summary>
		public List<Maticsoft.Model.Invite> SearchInvite(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return dal.SearchInvite(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		#endregion  ExtensionMethod
	}
}
