using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Card
	/// </summary>
	public partial class Card
	{
		public Card()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Card model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Card set ");
			strSql.Append("Code=@Code,");
			strSql.Append("Partner_id=@Partner_id,");
			strSql.Append("Team_id=@Team_id,");
			strSql.Append("Order_id=@Order_id,");
			strSql.Append("Credit=@Credit,");
			strSql.Append("consume=@consume,");
			strSql.Append("Begin_time=@Begin_time,");
			strSql.Append("End_time=@End_time");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Code", SqlDbType.NVarChar,50),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Credit", SqlDbType.Decimal,9),
					new SqlParameter("@consume", SqlDbType.NVarChar,1),
					new SqlParameter("@Begin_time", SqlDbType.DateTime),
					new SqlParameter("@End_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.Code;
			parameters[1].Value = model.Partner_id;
			parameters[2].Value = model.Team_id;
			parameters[3].Value = model.Order_id;
			parameters[4].Value = model.Credit;
			parameters[5].Value = model.consume;
			parameters[6].Value = model.Begin_time;
			parameters[7].Value = model.End_time;
			parameters[8].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Card ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50)			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Card GetModel(string Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Card ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50)			};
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
		public Maticsoft.Model.Card DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Card model=new Maticsoft.Model.Card();
			if (row != null)
			{
				model.Id=row["Id"].ToString();
				model.Code=row["Code"].ToString();
				if(row["Partner_id"].ToString()!="")
				{
					model.Partner_id=int.Parse(row["Partner_id"].ToString());
				}
				if(row["Team_id"].ToString()!="")
				{
					model.Team_id=int.Parse(row["Team_id"].ToString());
				}
				if(row["Order_id"].ToString()!="")
				{
					model.Order_id=int.Parse(row["Order_id"].ToString());
				}
				if(row["Credit"].ToString()!="")
				{
					model.Credit=decimal.Parse(row["Credit"].ToString());
				}
				model.consume=row["consume"].ToString();
				if(row["Begin_time"].ToString()!="")
				{
					model.Begin_time=DateTime.Parse(row["Begin_time"].ToString());
				}
				if(row["End_time"].ToString()!="")
				{
					model.End_time=DateTime.Parse(row["End_time"].ToString());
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
			strSql.Append("select * FROM Card ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 得到某订单在某项目上使用的代金券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Card GetTeamid(int teamid,int orderid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;
			parameters[1].Value = orderid;

			DataSet ds=DbHelperSQL.Query("select top 1 * from Card where Team_id=@Team_id and Order_id=@Order_id", parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		#endregion  ExtensionMethod
	}
}
