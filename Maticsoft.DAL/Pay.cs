using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Pay
	/// </summary>
	public partial class Pay
	{
		public Pay()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Pay");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50)			};
			parameters[0].Value = Id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Pay model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Pay(");
			strSql.Append("Id,Order_id,Bank,Money,Currency,Service,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@Id,@Order_id,@Bank,@Money,@Currency,@Service,@Create_time)");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50),
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Bank", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Currency", SqlDbType.NVarChar,50),
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.Id;
			parameters[1].Value = model.Order_id;
			parameters[2].Value = model.Bank;
			parameters[3].Value = model.Money;
			parameters[4].Value = model.Currency;
			parameters[5].Value = model.Service;
			parameters[6].Value = model.Create_time;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Pay model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Pay set ");
			strSql.Append("Order_id=@Order_id,");
			strSql.Append("Bank=@Bank,");
			strSql.Append("Money=@Money,");
			strSql.Append("Currency=@Currency,");
			strSql.Append("Service=@Service,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Bank", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Currency", SqlDbType.NVarChar,50),
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.Order_id;
			parameters[1].Value = model.Bank;
			parameters[2].Value = model.Money;
			parameters[3].Value = model.Currency;
			parameters[4].Value = model.Service;
			parameters[5].Value = model.Create_time;
			parameters[6].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Pay ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50)			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Pay GetModel(string Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Pay ");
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
		public Maticsoft.Model.Pay DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Pay model=new Maticsoft.Model.Pay();
			if (row != null)
			{
				model.Id=row["Id"].ToString();
				if(row["Order_id"].ToString()!="")
				{
					model.Order_id=int.Parse(row["Order_id"].ToString());
				}
				model.Bank=row["Bank"].ToString();
				if(row["Money"].ToString()!="")
				{
					model.Money=decimal.Parse(row["Money"].ToString());
				}
				model.Currency=row["Currency"].ToString();
				model.Service=row["Service"].ToString();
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
			strSql.Append("select * FROM Pay ");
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
			strSql.Append(" * FROM Pay ");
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
			return DbHelperSQL.Page(PageSize, PageIndex, "Pay", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
	}
}
