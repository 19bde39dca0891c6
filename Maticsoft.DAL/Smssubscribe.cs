using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Smssubscribe
	/// </summary>
	public partial class Smssubscribe
	{
		public Smssubscribe()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "Smssubscribe");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Smssubscribe");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(Maticsoft.Model.Smssubscribe model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Smssubscribe(");
			strSql.Append("Mobile,City_id,Secret,Enable)");
			strSql.Append(" values (");
			strSql.Append("@Mobile,@City_id,@Secret,@Enable)");
			SqlParameter[] parameters = {
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Secret", SqlDbType.NVarChar,50),
					new SqlParameter("@Enable", SqlDbType.NVarChar,10)};
			parameters[0].Value = model.Mobile;
			parameters[1].Value = model.City_id;
			parameters[2].Value = model.Secret;
			parameters[3].Value = model.Enable;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Smssubscribe model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Smssubscribe set ");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Secret=@Secret,");
			strSql.Append("Enable=@Enable");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Secret", SqlDbType.NVarChar,50),
					new SqlParameter("@Enable", SqlDbType.NVarChar,10),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Mobile;
			parameters[1].Value = model.City_id;
			parameters[2].Value = model.Secret;
			parameters[3].Value = model.Enable;
			parameters[4].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Smssubscribe ");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Smssubscribe GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Smssubscribe ");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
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
		public Maticsoft.Model.Smssubscribe DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Smssubscribe model=new Maticsoft.Model.Smssubscribe();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Mobile=row["Mobile"].ToString();
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				model.Secret=row["Secret"].ToString();
				model.Enable=row["Enable"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM Smssubscribe ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * FROM Smssubscribe ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			return DbHelperSQL.Page(PageSize, PageIndex, "Smssubscribe", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 按手机号得到一个对象实体, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Smssubscribe GetMobile(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Smssubscribe ");
			strSql.Append(" where Mobile=@Mobile");
			SqlParameter[] parameters = {
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50)
			};
			parameters[0].Value = mobile;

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
		/// 该手机号是否已订阅
		/// </summary>
		public bool isMobile(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Smssubscribe");
			strSql.Append(" where Mobile=@Mobile");
			SqlParameter[] parameters = {
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50)
			};
			parameters[0].Value = mobile;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按手机号删除
		/// </summary>
		public void deletebymobile(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Smssubscribe ");
			strSql.Append(" where Mobile=@Mobile");
			SqlParameter[] parameters = {
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50)
			};
			parameters[0].Value = mobile;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按手机号修改订阅状态 (Y/N)
		/// </summary>
		public void UpdateState(string enable, string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Smssubscribe set ");
			strSql.Append("Enable=@Enable");
			strSql.Append(" where Mobile=@Mobile");
			SqlParameter[] parameters = {
					new SqlParameter("@Enable", SqlDbType.NVarChar,10),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50)};
			parameters[0].Value = enable;
			parameters[1].Value = mobile;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		#endregion  ExtensionMethod
	}
}
