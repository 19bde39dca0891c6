using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Ask
	/// </summary>
	public partial class Ask
	{
		public Ask()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "ask");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from ask");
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
		public int Add(Maticsoft.Model.Ask model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ask(");
			strSql.Append("User_id,Team_id,City_id,Content,Comment,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Team_id,@City_id,@Content,@Comment,@Create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@Comment", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Team_id;
			parameters[2].Value = model.City_id;
			parameters[3].Value = model.Content;
			parameters[4].Value = model.Comment;
			parameters[5].Value = model.Create_time;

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
		public bool Update(Maticsoft.Model.Ask model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update ask set ");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Team_id=@Team_id,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Content=@Content,");
			strSql.Append("Comment=@Comment,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@Comment", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Team_id;
			parameters[2].Value = model.City_id;
			parameters[3].Value = model.Content;
			parameters[4].Value = model.Comment;
			parameters[5].Value = model.Create_time;
			parameters[6].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ask ");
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
		public Maticsoft.Model.Ask GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from ask ");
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
		public Maticsoft.Model.Ask DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Ask model=new Maticsoft.Model.Ask();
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
				if(row["Team_id"].ToString()!="")
				{
					model.Team_id=int.Parse(row["Team_id"].ToString());
				}
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				model.Content=row["Content"].ToString();
				model.Comment=row["Comment"].ToString();
				if(row["Create_time"].ToString()!="")
				{
					model.Create_time=DateTime.Parse(row["Create_time"].ToString());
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
			strSql.Append("select * FROM ask ");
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
			strSql.Append(" * FROM ask ");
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
			return DbHelperSQL.Page(PageSize, PageIndex, "ask", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
	}
}
