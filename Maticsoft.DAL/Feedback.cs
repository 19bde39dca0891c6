using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Feedback
	/// </summary>
	public partial class Feedback
	{
		public Feedback()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "Feedback");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Feedback");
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
		public int Add(Maticsoft.Model.Feedback model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Feedback(");
			strSql.Append("City_id,User_id,Category,title,Contact,Content,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@City_id,@User_id,@Category,@title,@Contact,@Content,@Create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Category", SqlDbType.NVarChar,50),
					new SqlParameter("@title", SqlDbType.NVarChar,128),
					new SqlParameter("@Contact", SqlDbType.NVarChar,255),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.City_id;
			parameters[1].Value = model.User_id;
			parameters[2].Value = model.Category;
			parameters[3].Value = model.title;
			parameters[4].Value = model.Contact;
			parameters[5].Value = model.Content;
			parameters[6].Value = model.Create_time;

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
		public bool Update(Maticsoft.Model.Feedback model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Feedback set ");
			strSql.Append("City_id=@City_id,");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Category=@Category,");
			strSql.Append("title=@title,");
			strSql.Append("Contact=@Contact,");
			strSql.Append("Content=@Content,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Category", SqlDbType.NVarChar,50),
					new SqlParameter("@title", SqlDbType.NVarChar,128),
					new SqlParameter("@Contact", SqlDbType.NVarChar,255),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.City_id;
			parameters[1].Value = model.User_id;
			parameters[2].Value = model.Category;
			parameters[3].Value = model.title;
			parameters[4].Value = model.Contact;
			parameters[5].Value = model.Content;
			parameters[6].Value = model.Create_time;
			parameters[7].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Feedback ");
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
		public Maticsoft.Model.Feedback GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Feedback ");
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
		public Maticsoft.Model.Feedback DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Feedback model=new Maticsoft.Model.Feedback();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				if(row["User_id"].ToString()!="")
				{
					model.User_id=int.Parse(row["User_id"].ToString());
				}
				model.Category=row["Category"].ToString();
				model.title=row["title"].ToString();
				model.Contact=row["Contact"].ToString();
				model.Content=row["Content"].ToString();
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
			strSql.Append("select * FROM Feedback ");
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
			strSql.Append(" * FROM Feedback ");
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
			return DbHelperSQL.Page(PageSize, PageIndex, "Feedback", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 更新反馈用户ID (处理人)
		/// </summary>
		public void UpdateFeedBackUser(int id, int user_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Feedback set ");
			strSql.Append("User_id=@User_id");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = user_id;
			parameters[1].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		#endregion  ExtensionMethod
	}
}
