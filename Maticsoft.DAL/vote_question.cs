using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_question
	/// </summary>
	public partial class vote_question
	{
		public vote_question()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_question model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into vote_question(");
			strSql.Append("Title,Type,is_show,[order])");
			strSql.Append(" values (");
			strSql.Append("@Title,@Type,@is_show,@order)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Title", SqlDbType.NVarChar,500),
					new SqlParameter("@Type", SqlDbType.NVarChar,20),
					new SqlParameter("@is_show", SqlDbType.Int,4),
					new SqlParameter("@order", SqlDbType.Int,4)};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.Type;
			parameters[2].Value = model.is_show;
			parameters[3].Value = model.order;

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
		public bool Update(Maticsoft.Model.vote_question model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update vote_question set ");
			strSql.Append("Title=@Title,");
			strSql.Append("Type=@Type,");
			strSql.Append("is_show=@is_show,");
			strSql.Append("[order]=@order");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Title", SqlDbType.NVarChar,500),
					new SqlParameter("@Type", SqlDbType.NVarChar,20),
					new SqlParameter("@is_show", SqlDbType.Int,4),
					new SqlParameter("@order", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.Type;
			parameters[2].Value = model.is_show;
			parameters[3].Value = model.order;
			parameters[4].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from vote_question ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.vote_question GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from vote_question ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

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
		public Maticsoft.Model.vote_question DataRowToModel(DataRow row)
		{
			Maticsoft.Model.vote_question model=new Maticsoft.Model.vote_question();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				model.Title=row["Title"].ToString();
				model.Type=row["Type"].ToString();
				if(row["is_show"].ToString()!="")
				{
					model.is_show=int.Parse(row["is_show"].ToString());
				}
				if(row["order"].ToString()!="")
				{
					model.order=int.Parse(row["order"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM vote_question ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
