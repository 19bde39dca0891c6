using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Invite
	/// </summary>
	public partial class Invite
	{
		public Invite()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Invite model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Invite(");
			strSql.Append("User_id,Admin_id,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Admin_id,@Other_user_id,@Other_user_ip,@Team_id,@Pay,@Credit,@Buy_time,@Create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Other_user_id", SqlDbType.Int,4),
					new SqlParameter("@Other_user_ip", SqlDbType.NVarChar,50),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Pay", SqlDbType.NVarChar,1),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Buy_time", SqlDbType.DateTime),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Admin_id;
			parameters[2].Value = model.Other_user_id;
			parameters[3].Value = model.Other_user_ip;
			parameters[4].Value = model.Team_id;
			parameters[5].Value = model.Pay;
			parameters[6].Value = model.Credit;
			// 未购买时 Buy_time 为空
			parameters[7].Value = model.Buy_time == DateTime.MinValue ? (object)DBNull.Value : model.Buy_time;
			parameters[8].Value = model.Create_time;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Invite model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Invite set ");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Admin_id=@Admin_id,");
			strSql.Append("Other_user_id=@Other_user_id,");
			strSql.Append("Other_user_ip=@Other_user_ip,");
			strSql.Append("Team_id=@Team_id,");
			strSql.Append("Pay=@Pay,");
			strSql.Append("Credit=@Credit,");
			strSql.Append("Buy_time=@Buy_time,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Other_user_id", SqlDbType.Int,4),
					new SqlParameter("@Other_user_ip", SqlDbType.NVarChar,50),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Pay", SqlDbType.NVarChar,1),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Buy_time", SqlDbType.DateTime),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Admin_id;
			parameters[2].Value = model.Other_user_id;
			parameters[3].Value = model.Other_user_ip;
			parameters[4].Value = model.Team_id;
			parameters[5].Value = model.Pay;
			parameters[6].Value = model.Credit;
			parameters[7].Value = model.Buy_time == DateTime.MinValue ? (object)DBNull.Value : model.Buy_time;
			parameters[8].Value = model.Create_time;
			parameters[9].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Invite GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Invite ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Invite DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Invite model=new Maticsoft.Model.Invite();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				if(row["User_id"].ToString()!="")
				{
					model.User_id=int.Parse(row["User_id"].ToString());
				}
				if(row["Admin_id"].ToString()!="")
				{
					model.Admin_id=int.Parse(row["Admin_id"].ToString());
				}
				if(row["Other_user_id"].ToString()!="")
				{
					model.Other_user_id=int.Parse(row["Other_user_id"].ToString());
				}
				model.Other_user_ip=row["Other_user_ip"].ToString();
				if(row["Team_id"].ToString()!="")
				{
					model.Team_id=int.Parse(row["Team_id"].ToString());
				}
				model.Pay=row["Pay"].ToString();
				if(row["Credit"].ToString()!="")
				{
					model.Credit=int.Parse(row["Credit"].ToString());
				}
				if(row["Buy_time"].ToString()!="")
				{
					model.Buy_time=DateTime.Parse(row["Buy_time"].ToString());
				}
				if(row["Create_time"].ToString()!="")
				{
					model.Create_time=DateTime.Parse(row["Create_time"].ToString());
				}
			}
			return model;
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 被邀请人(Other_user_id)尚未返利(Pay='N')的邀请记录, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Invite GetByfrom(int Other_user_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Invite ");
			strSql.Append(" where Other_user_id=@Other_user_id and Pay='N' order by Id desc ");
			SqlParameter[] parameters = {
					new SqlParameter("@Other_user_id", SqlDbType.Int,4)			};
			parameters[0].Value = Other_user_id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 统计 (如 "count(*)"), 空值返回 "0"
		/// </summary>
		public string GetCount(string strExpr, string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select "+strExpr+" FROM Invite ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
			return obj == null ? "0" : obj.ToString();
		}

		/// <summary>
		/// 分页搜索邀请记录; 关联主动用户([User]), 条件可以按 email 过滤
		/// </summary>
		public List<Maticsoft.Model.Invite> SearchInvite(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Invite left join [User] on Invite.User_id=[User].Id", whereString, orderString, fields, out count);
			List<Maticsoft.Model.Invite> modelList = new List<Maticsoft.Model.Invite>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		#endregion  ExtensionMethod
	}
}
