using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_options
	/// </summary>
	public partial class vote_options
	{
		public vote_options()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("id", "vote_options");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from vote_options");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_options model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into vote_options(");
			strSql.Append("question_id,name,is_br,is_input,is_show,[order])");
			strSql.Append(" values (");
			strSql.Append("@question_id,@name,@is_br,@is_input,@is_show,@order)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@question_id", SqlDbType.Int,4),
					new SqlParameter("@name", SqlDbType.NVarChar,255),
					new SqlParameter("@is_br", SqlDbType.Int,4),
					new SqlParameter("@is_input", SqlDbType.Int,4),
					new SqlParameter("@is_show", SqlDbType.Int,4),
					new SqlParameter("@order", SqlDbType.Int,4)};
			parameters[0].Value = model.question_id;
			parameters[1].Value = model.name;
			parameters[2].Value = model.is_br;
			parameters[3].Value = model.is_input;
			parameters[4].Value = model.is_show;
			parameters[5].Value = model.order;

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
		public bool Update(Maticsoft.Model.vote_options model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update vote_options set ");
			strSql.Append("question_id=@question_id,");
			strSql.Append("name=@name,");
			strSql.Append("is_br=@is_br,");
			strSql.Append("is_input=@is_input,");
			strSql.Append("is_show=@is_show,");
			strSql.Append("[order]=@order");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@question_id", SqlDbType.Int,4),
					new SqlParameter("@name", SqlDbType.NVarChar,255),
					new SqlParameter("@is_br", SqlDbType.Int,4),
					new SqlParameter("@is_input", SqlDbType.Int,4),
					new SqlParameter("@is_show", SqlDbType.Int,4),
					new SqlParameter("@order", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.question_id;
			parameters[1].Value = model.name;
			parameters[2].Value = model.is_br;
			parameters[3].Value = model.is_input;
			parameters[4].Value = model.is_show;
			parameters[5].Value = model.order;
			parameters[6].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from vote_options ");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.vote_options GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from vote_options ");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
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
		public Maticsoft.Model.vote_options DataRowToModel(DataRow row)
		{
			Maticsoft.Model.vote_options model=new Maticsoft.Model.vote_options();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["question_id"].ToString()!="")
				{
					model.question_id=int.Parse(row["question_id"].ToString());
				}
				model.name=row["name"].ToString();
				if(row["is_br"].ToString()!="")
				{
					model.is_br=int.Parse(row["is_br"].ToString());
				}
				if(row["is_input"].ToString()!="")
				{
					model.is_input=int.Parse(row["is_input"].ToString());
				}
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
			strSql.Append("select * FROM vote_options ");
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
			strSql.Append(" * FROM vote_options ");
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
			return DbHelperSQL.Page(PageSize, PageIndex, "vote_options", strWhere, "id desc", "*", out int total);
		}

		#endregion  BasicMethod
	}
}
