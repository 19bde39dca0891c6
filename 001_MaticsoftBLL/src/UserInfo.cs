using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// UserInfo (表 [User])
	/// </summary>
	public class UserInfo
	{
		private readonly Maticsoft.DAL.UserInfo dal=new Maticsoft.DAL.UserInfo();
		public UserInfo()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Maticsoft.Model.UserInfo model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.UserInfo model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo GetModel(int Id)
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
		public List<Maticsoft.Model.UserInfo> GetModelList(string strWhere, params global::System.Data.SqlClient.SqlParameter[] cmdParms)
		{
			DataSet ds = dal.GetList(strWhere, cmdParms);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		private List<Maticsoft.Model.UserInfo> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.UserInfo> modelList = new List<Maticsoft.Model.UserInfo>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.UserInfo model;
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

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.UserInfo> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 统计 (如 count(*)), 没有值时为 "0"
		/// </summary>
		public string GetCount(string expr, string strWhere)
		{
			return dal.GetCount(expr, strWhere);
		}

		/// <summary>
		/// 按用户名得到用户Id, 没有为 0
		/// </summary>
		public int Getuserid(string username)
		{
			return dal.Getuserid(username);
		}

		/// <summary>
		/// 按用户名得到用户, 没有为 null
		/// </summary>
		public Maticsoft.Model.UserInfo Getusername(string username)
		{
			return dal.Getusername(username);
		}

		/// <summary>
		/// 按Email得到用户, 没有为 null
		/// </summary>
		public Maticsoft.Model.UserInfo GetEmail(string email)
		{
			return dal.GetEmail(email);
		}

		/// <summary>
		/// 修改余额为两数之和 (调用者传入当前余额和变动额, 顺序不限)
		/// </summary>
		public void Updatemoney(int id, decimal money, decimal credit)
		{
			dal.Updatemoney(id, money, credit);
		}

		/// <summary>
		/// 记录登录IP和时间
		/// </summary>
		public void UpdateLoginInfo(int id, string ip, string loginTime)
		{
			dal.UpdateLoginInfo(id, ip, loginTime);
		}

		/// <summary>
		/// 修改启用状态
		/// </summary>
		public void UpdateEnable(int id, string enable)
		{
			dal.UpdateEnable(id, enable);
		}

		/// <summary>
		/// 修改重设密码的验证码
		/// </summary>
		public void UpdateSecret(int id, string secret)
		{
			dal.UpdateSecret(id, secret);
		}

		/// <summary>
		/// 修改新用户状态 (Newbie)
		/// </summary>
		public void updatestate(int id, string newbie)
		{
			dal.updatestate(id, newbie);
		}

		#endregion  ExtensionMethod
	}
}
