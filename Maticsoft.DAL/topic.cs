using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:topic
	/// </summary>
	public partial class topic
	{
		public topic()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.topic model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into topic(");
			strSql.Append("User_id,Title,Content,Parent_id,Public_id,Head,Reply_number,View_number,Last_time,create_time)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Title,@Content,@Parent_id,@Public_id,@Head,@Reply_number,@View_number,@Last_time,@create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,500),
					new SqlParameter("@Content", SqlDbType.NText),
					new SqlParameter("@Parent_id", SqlDbType.Int,4),
					new SqlParameter("@Public_id", SqlDbType.Int,4),
					new SqlParameter("@Head", SqlDbType.Int,4),
					new SqlParameter("@Reply_number", SqlDbType.Int,4),
					new SqlParameter("@View_number", SqlDbType.Int,4),
					new SqlParameter("@Last_time", SqlDbType.DateTime),
					new SqlParameter("@create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Title;
			parameters[2].Value = model.Content;
			parameters[3].Value = model.Parent_id;
			parameters[4].Value = model.Public_id;
			parameters[5].Value = model.Head;
			parameters[6].Value = model.Reply_number;
			parameters[7].Value = model.View_number;
			parameters[8].Value = model.Last_time;
			parameters[9].Value = model.create_time;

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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from topic ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.topic GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from topic ");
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
		public Maticsoft.Model.topic DataRowToModel(DataRow row)
		{
			Maticsoft.Model.topic model=new Maticsoft.Model.topic();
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
				model.Title=row["Title"].ToString();
				model.Content=row["Content"].ToString();
				if(row["Parent_id"].ToString()!="")
				{
					model.Parent_id=int.Parse(row["Parent_id"].ToString());
				}
				if(row["Public_id"].ToString()!="")
				{
					model.Public_id=int.Parse(row["Public_id"].ToString());
				}
				if(row["Head"].ToString()!="")
				{
					model.Head=int.Parse(row["Head"].ToString());
				}
				if(row["Reply_number"].ToString()!="")
				{
					model.Reply_number=int.Parse(row["Reply_number"].ToString());
				}
				if(row["View_number"].ToString()!="")
				{
					model.View_number=int.Parse(row["View_number"].ToString());
				}
				if(row["Last_time"].ToString()!="")
				{
					model.Last_time=DateTime.Parse(row["Last_time"].ToString());
				}
				if(row["create_time"].ToString()!="")
				{
					model.create_time=DateTime.Parse(row["create_time"].ToString());
				}
			}
			return model;
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 回复后: 回复数加一, 更新最后回复时间
		/// </summary>
		public void update(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update topic set ");
			strSql.Append("Reply_number=Reply_number+1,");
			strSql.Append("Last_time=@Last_time");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Last_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = DateTime.Now;
			parameters[1].Value = Id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 浏览数加一
		/// </summary>
		public void View_update(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update topic set ");
			strSql.Append("View_number=View_number+1");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 置顶: Head 设为 sec (非 0 即置顶), 返回影响行数
		/// </summary>
		public int updatetop(int sec, int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update topic set ");
			strSql.Append("Head=@Head");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Head", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = sec;
			parameters[1].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 取消置顶: Head 设为 0, 返回影响行数
		/// </summary>
		public int deletetop(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update topic set ");
			strSql.Append("Head=0");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按发帖人、标题和发帖时间取得话题编号, 没有则返回 0
		/// </summary>
		public int Getbbsid(int User_id, string Title, DateTime create_time)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select top 1 Id from topic ");
			strSql.Append(" where User_id=@User_id and Title=@Title and create_time=@create_time order by Id desc ");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,500),
					new SqlParameter("@create_time", SqlDbType.DateTime)};
			parameters[0].Value = User_id;
			parameters[1].Value = Title;
			parameters[2].Value = create_time;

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
		/// 分页搜索话题
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return Searchtopic1(pageSize, currentPage, fields, orderString, whereString, out count, "topic");
		}

		/// <summary>
		/// 分页搜索话题, 表可以是 (子查询) 别名
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic1(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count, string tablename)
		{
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, tablename, whereString, orderString, fields, out count);
			List<Maticsoft.Model.topic> modelList = new List<Maticsoft.Model.topic>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		#endregion  ExtensionMethod
	}
}
