using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Coupon
	/// </summary>
	public partial class Coupon
	{
		public Coupon()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Coupon model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Coupon(");
			strSql.Append("Id,User_id,Partner_id,Team_id,Order_id,Type,Credit,Secret,Consume,Sms,Expire_time,Create_time,Consume_time,start_time,Sms_time)");
			strSql.Append(" values (");
			strSql.Append("@Id,@User_id,@Partner_id,@Team_id,@Order_id,@Type,@Credit,@Secret,@Consume,@Sms,@Expire_time,@Create_time,@Consume_time,@start_time,@Sms_time)");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.NVarChar,50),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Type", SqlDbType.NVarChar,50),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Secret", SqlDbType.NVarChar,50),
					new SqlParameter("@Consume", SqlDbType.NVarChar,1),
					new SqlParameter("@Sms", SqlDbType.Int,4),
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Consume_time", SqlDbType.DateTime),
					new SqlParameter("@start_time", SqlDbType.DateTime),
					new SqlParameter("@Sms_time", SqlDbType.DateTime)};
			parameters[0].Value = model.Id;
			parameters[1].Value = model.User_id;
			parameters[2].Value = model.Partner_id;
			parameters[3].Value = model.Team_id;
			parameters[4].Value = model.Order_id;
			parameters[5].Value = model.Type;
			parameters[6].Value = model.Credit;
			parameters[7].Value = model.Secret;
			parameters[8].Value = model.Consume;
			parameters[9].Value = model.Sms;
			parameters[10].Value = model.Expire_time;
			parameters[11].Value = model.Create_time;
			parameters[12].Value = model.Consume_time;
			parameters[13].Value = model.start_time;
			// 有的调用者不设短信时间, 这时保持为空
			parameters[14].Value = model.Sms_time == DateTime.MinValue ? (object)DBNull.Value : model.Sms_time;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Coupon DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Coupon model=new Maticsoft.Model.Coupon();
			if (row != null)
			{
				model.Id=row["Id"].ToString();
				if(row["User_id"].ToString()!="")
				{
					model.User_id=int.Parse(row["User_id"].ToString());
				}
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
				model.Type=row["Type"].ToString();
				if(row["Credit"].ToString()!="")
				{
					model.Credit=int.Parse(row["Credit"].ToString());
				}
				model.Secret=row["Secret"].ToString();
				model.Consume=row["Consume"].ToString();
				if(row["Sms"].ToString()!="")
				{
					model.Sms=int.Parse(row["Sms"].ToString());
				}
				if(row["Expire_time"].ToString()!="")
				{
					model.Expire_time=DateTime.Parse(row["Expire_time"].ToString());
				}
				if(row["Create_time"].ToString()!="")
				{
					model.Create_time=DateTime.Parse(row["Create_time"].ToString());
				}
				if(row["Consume_time"].ToString()!="")
				{
					model.Consume_time=DateTime.Parse(row["Consume_time"].ToString());
				}
				if(row["start_time"].ToString()!="")
				{
					model.start_time=DateTime.Parse(row["start_time"].ToString());
				}
				if(row["Sms_time"].ToString()!="")
				{
					model.Sms_time=DateTime.Parse(row["Sms_time"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere, params SqlParameter[] cmdParms)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM Coupon ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString(), cmdParms);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 搜索优惠券 (分页, 总数由 count 带回)
		/// </summary>
		public List<Maticsoft.Model.Coupon> SearchCoupon(int pageSize,int pageIndex,string fields,string orderString,string whereString,out int count)
		{
			DataSet ds = DbHelperSQL.Page(pageSize, pageIndex, "Coupon", whereString, orderString, fields, out count);
			List<Maticsoft.Model.Coupon> modelList = new List<Maticsoft.Model.Coupon>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		/// <summary>
		/// 得到该项目的第一张优惠券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Coupon GetCouponTeamid(int teamid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;
			return GetFirst("select top 1 * from Coupon where Team_id=@Team_id", parameters);
		}

		/// <summary>
		/// 得到该订单的第一张优惠券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Coupon Getorderid(int orderid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Order_id", SqlDbType.Int,4)};
			parameters[0].Value = orderid;
			return GetFirst("select top 1 * from Coupon where Order_id=@Order_id", parameters);
		}

		/// <summary>
		/// 修改该项目全部优惠券的过期时间
		/// </summary>
		public void updatetime(int teamid,DateTime expireTime)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = expireTime;
			parameters[1].Value = teamid;
			DbHelperSQL.ExecuteSql("update Coupon set Expire_time=@Expire_time where Team_id=@Team_id", parameters);
		}

		/// <summary>
		/// 第一行转为对象实体, 没有为 null
		/// </summary>
		private Maticsoft.Model.Coupon GetFirst(string sql,SqlParameter[] parameters)
		{
			DataSet ds=DbHelperSQL.Query(sql,parameters);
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
