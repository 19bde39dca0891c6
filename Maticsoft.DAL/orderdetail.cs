using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:orderdetail
	/// </summary>
	public partial class orderdetail
	{
		public orderdetail()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.orderdetail model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into orderdetail(");
			strSql.Append("Order_id,Teamid,Num,Teamprice,Result)");
			strSql.Append(" values (");
			strSql.Append("@Order_id,@Teamid,@Num,@Teamprice,@Result)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Teamid", SqlDbType.Int,4),
					new SqlParameter("@Num", SqlDbType.Int,4),
					new SqlParameter("@Teamprice", SqlDbType.Decimal,9),
					new SqlParameter("@Result", SqlDbType.NVarChar,1000)};
			parameters[0].Value = model.Order_id;
			parameters[1].Value = model.Teamid;
			parameters[2].Value = model.Num;
			parameters[3].Value = model.Teamprice;
			parameters[4].Value = model.Result;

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
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.orderdetail DataRowToModel(DataRow row)
		{
			Maticsoft.Model.orderdetail model=new Maticsoft.Model.orderdetail();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				if(row["Order_id"].ToString()!="")
				{
					model.Order_id=int.Parse(row["Order_id"].ToString());
				}
				if(row["Teamid"].ToString()!="")
				{
					model.Teamid=int.Parse(row["Teamid"].ToString());
				}
				if(row["Num"].ToString()!="")
				{
					model.Num=int.Parse(row["Num"].ToString());
				}
				if(row["Teamprice"].ToString()!="")
				{
					model.Teamprice=decimal.Parse(row["Teamprice"].ToString());
				}
				model.Result=row["Result"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM orderdetail ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 一个订单(购物车订单)的全部明细
		/// </summary>
		public List<Maticsoft.Model.orderdetail> Searchorderdetail(int Order_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM orderdetail ");
			strSql.Append(" where Order_id=@Order_id order by Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Order_id", SqlDbType.Int,4)			};
			parameters[0].Value = Order_id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			List<Maticsoft.Model.orderdetail> modelList = new List<Maticsoft.Model.orderdetail>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		#endregion  ExtensionMethod
	}
}
