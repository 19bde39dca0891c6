using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Flow
	/// </summary>
	public partial class Flow
	{
		public Flow()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "Flow");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Flow");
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
		public int Add(Maticsoft.Model.Flow model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Flow(");
			strSql.Append("User_id,Admin_id,Detail_id,Detail,Direction,Money,Action,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Admin_id,@Detail_id,@Detail,@Direction,@Money,@Action,@Create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Detail_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Detail", SqlDbType.NText),
					new SqlParameter("@Direction", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Action", SqlDbType.NVarChar,50),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Admin_id;
			parameters[2].Value = model.Detail_id;
			parameters[3].Value = model.Detail;
			parameters[4].Value = model.Direction;
			parameters[5].Value = model.Money;
			parameters[6].Value = model.Action;
			parameters[7].Value = model.Create_time;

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
		public bool Update(Maticsoft.Model.Flow model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Flow set ");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Admin_id=@Admin_id,");
			strSql.Append("Detail_id=@Detail_id,");
			strSql.Append("Detail=@Detail,");
			strSql.Append("Direction=@Direction,");
			strSql.Append("Money=@Money,");
			strSql.Append("Action=@Action,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Detail_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Detail", SqlDbType.NText),
					new SqlParameter("@Direction", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Action", SqlDbType.NVarChar,50),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Admin_id;
			parameters[2].Value = model.Detail_id;
			parameters[3].Value = model.Detail;
			parameters[4].Value = model.Direction;
			parameters[5].Value = model.Money;
			parameters[6].Value = model.Action;
			parameters[7].Value = model.Create_time;
			parameters[8].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Flow ");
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
		public Maticsoft.Model.Flow GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Flow ");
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
		public Maticsoft.Model.Flow DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Flow model=new Maticsoft.Model.Flow();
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
				model.Detail_id=row["Detail_id"].ToString();
				model.Detail=row["Detail"].ToString();
				model.Direction=row["Direction"].ToString();
				if(row["Money"].ToString()!="")
				{
					model.Money=decimal.Parse(row["Money"].ToString());
				}
				model.Action=row["Action"].ToString();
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
			strSql.Append("select * FROM Flow ");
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
			strSql.Append(" * FROM Flow ");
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
			return DbHelperSQL.Page(PageSize, PageIndex, "Flow", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 分页搜索流水记录, count 带回记录总数 (orderString 可写 "order by X desc" 或 "X desc")
		/// </summary>
		public List<Maticsoft.Model.Flow> SearchFlow(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			List<Maticsoft.Model.Flow> modelList = new List<Maticsoft.Model.Flow>();
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Flow", whereString, orderString, fields, out count);
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		#endregion  ExtensionMethod
	}
}
