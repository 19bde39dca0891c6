using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Team
	/// </summary>
	public partial class Team
	{
		public Team()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Team model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Team set ");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Title=@Title,");
			strSql.Append("Summary=@Summary,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Group_id=@Group_id,");
			strSql.Append("Partner_id=@Partner_id,");
			strSql.Append("[System]=@System,");
			strSql.Append("Team_price=@Team_price,");
			strSql.Append("Market_price=@Market_price,");
			strSql.Append("Product=@Product,");
			strSql.Append("Per_number=@Per_number,");
			strSql.Append("Min_number=@Min_number,");
			strSql.Append("Max_number=@Max_number,");
			strSql.Append("Now_number=@Now_number,");
			strSql.Append("Image=@Image,");
			strSql.Append("Image1=@Image1,");
			strSql.Append("Image2=@Image2,");
			strSql.Append("Flv=@Flv,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("Credit=@Credit,");
			strSql.Append("Card=@Card,");
			strSql.Append("Fare=@Fare,");
			strSql.Append("Farefree=@Farefree,");
			strSql.Append("Bonus=@Bonus,");
			strSql.Append("Address=@Address,");
			strSql.Append("Detail=@Detail,");
			strSql.Append("Systemreview=@Systemreview,");
			strSql.Append("Userreview=@Userreview,");
			strSql.Append("Notice=@Notice,");
			strSql.Append("Express=@Express,");
			strSql.Append("Delivery=@Delivery,");
			strSql.Append("State=@State,");
			strSql.Append("Conduser=@Conduser,");
			strSql.Append("Buyonce=@Buyonce,");
			strSql.Append("Team_type=@Team_type,");
			strSql.Append("Sort_order=@Sort_order,");
			strSql.Append("Manualupdate=@Manualupdate,");
			strSql.Append("Expire_time=@Expire_time,");
			strSql.Append("Begin_time=@Begin_time,");
			strSql.Append("End_time=@End_time,");
			strSql.Append("Reach_time=@Reach_time,");
			strSql.Append("Close_time=@Close_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,500),
					new SqlParameter("@Summary", SqlDbType.NText),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Group_id", SqlDbType.Int,4),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@System", SqlDbType.NVarChar,1),
					new SqlParameter("@Team_price", SqlDbType.Decimal,9),
					new SqlParameter("@Market_price", SqlDbType.Decimal,9),
					new SqlParameter("@Product", SqlDbType.NVarChar,500),
					new SqlParameter("@Per_number", SqlDbType.Int,4),
					new SqlParameter("@Min_number", SqlDbType.Int,4),
					new SqlParameter("@Max_number", SqlDbType.Int,4),
					new SqlParameter("@Now_number", SqlDbType.Int,4),
					new SqlParameter("@Image", SqlDbType.NVarChar,255),
					new SqlParameter("@Image1", SqlDbType.NVarChar,255),
					new SqlParameter("@Image2", SqlDbType.NVarChar,255),
					new SqlParameter("@Flv", SqlDbType.NVarChar,255),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Card", SqlDbType.Int,4),
					new SqlParameter("@Fare", SqlDbType.Int,4),
					new SqlParameter("@Farefree", SqlDbType.Int,4),
					new SqlParameter("@Bonus", SqlDbType.Int,4),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@Detail", SqlDbType.NText),
					new SqlParameter("@Systemreview", SqlDbType.NText),
					new SqlParameter("@Userreview", SqlDbType.NText),
					new SqlParameter("@Notice", SqlDbType.NText),
					new SqlParameter("@Express", SqlDbType.NVarChar,500),
					new SqlParameter("@Delivery", SqlDbType.NVarChar,50),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Conduser", SqlDbType.NVarChar,1),
					new SqlParameter("@Buyonce", SqlDbType.NVarChar,1),
					new SqlParameter("@Team_type", SqlDbType.NVarChar,50),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Manualupdate", SqlDbType.Int,4),
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Begin_time", SqlDbType.DateTime),
					new SqlParameter("@End_time", SqlDbType.DateTime),
					new SqlParameter("@Reach_time", SqlDbType.DateTime),
					new SqlParameter("@Close_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Title;
			parameters[2].Value = model.Summary;
			parameters[3].Value = model.City_id;
			parameters[4].Value = model.Group_id;
			parameters[5].Value = model.Partner_id;
			parameters[6].Value = model.System;
			parameters[7].Value = model.Team_price;
			parameters[8].Value = model.Market_price;
			parameters[9].Value = model.Product;
			parameters[10].Value = model.Per_number;
			parameters[11].Value = model.Min_number;
			parameters[12].Value = model.Max_number;
			parameters[13].Value = model.Now_number;
			parameters[14].Value = model.Image;
			parameters[15].Value = model.Image1;
			parameters[16].Value = model.Image2;
			parameters[17].Value = model.Flv;
			parameters[18].Value = model.Mobile;
			parameters[19].Value = model.Credit;
			parameters[20].Value = model.Card;
			parameters[21].Value = model.Fare;
			parameters[22].Value = model.Farefree;
			parameters[23].Value = model.Bonus;
			parameters[24].Value = model.Address;
			parameters[25].Value = model.Detail;
			parameters[26].Value = model.Systemreview;
			parameters[27].Value = model.Userreview;
			parameters[28].Value = model.Notice;
			parameters[29].Value = model.Express;
			parameters[30].Value = model.Delivery;
			parameters[31].Value = model.State;
			parameters[32].Value = model.Conduser;
			parameters[33].Value = model.Buyonce;
			parameters[34].Value = model.Team_type;
			parameters[35].Value = model.Sort_order;
			parameters[36].Value = model.Manualupdate;
			parameters[37].Value = model.Expire_time;
			parameters[38].Value = model.Begin_time;
			parameters[39].Value = model.End_time;
			parameters[40].Value = model.Reach_time;
			parameters[41].Value = model.Close_time;
			parameters[42].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Team ");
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
		public Maticsoft.Model.Team GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Team ");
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
		public Maticsoft.Model.Team DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Team model=new Maticsoft.Model.Team();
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
				model.Summary=row["Summary"].ToString();
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				if(row["Group_id"].ToString()!="")
				{
					model.Group_id=int.Parse(row["Group_id"].ToString());
				}
				if(row["Partner_id"].ToString()!="")
				{
					model.Partner_id=int.Parse(row["Partner_id"].ToString());
				}
				model.System=row["System"].ToString();
				if(row["Team_price"].ToString()!="")
				{
					model.Team_price=decimal.Parse(row["Team_price"].ToString());
				}
				if(row["Market_price"].ToString()!="")
				{
					model.Market_price=decimal.Parse(row["Market_price"].ToString());
				}
				model.Product=row["Product"].ToString();
				if(row["Per_number"].ToString()!="")
				{
					model.Per_number=int.Parse(row["Per_number"].ToString());
				}
				if(row["Min_number"].ToString()!="")
				{
					model.Min_number=int.Parse(row["Min_number"].ToString());
				}
				if(row["Max_number"].ToString()!="")
				{
					model.Max_number=int.Parse(row["Max_number"].ToString());
				}
				if(row["Now_number"].ToString()!="")
				{
					model.Now_number=int.Parse(row["Now_number"].ToString());
				}
				model.Image=row["Image"].ToString();
				model.Image1=row["Image1"].ToString();
				model.Image2=row["Image2"].ToString();
				model.Flv=row["Flv"].ToString();
				model.Mobile=row["Mobile"].ToString();
				if(row["Credit"].ToString()!="")
				{
					model.Credit=int.Parse(row["Credit"].ToString());
				}
				if(row["Card"].ToString()!="")
				{
					model.Card=int.Parse(row["Card"].ToString());
				}
				if(row["Fare"].ToString()!="")
				{
					model.Fare=int.Parse(row["Fare"].ToString());
				}
				if(row["Farefree"].ToString()!="")
				{
					model.Farefree=int.Parse(row["Farefree"].ToString());
				}
				if(row["Bonus"].ToString()!="")
				{
					model.Bonus=int.Parse(row["Bonus"].ToString());
				}
				model.Address=row["Address"].ToString();
				model.Detail=row["Detail"].ToString();
				model.Systemreview=row["Systemreview"].ToString();
				model.Userreview=row["Userreview"].ToString();
				model.Notice=row["Notice"].ToString();
				model.Express=row["Express"].ToString();
				model.Delivery=row["Delivery"].ToString();
				model.State=row["State"].ToString();
				model.Conduser=row["Conduser"].ToString();
				model.Buyonce=row["Buyonce"].ToString();
				model.Team_type=row["Team_type"].ToString();
				if(row["Sort_order"].ToString()!="")
				{
					model.Sort_order=int.Parse(row["Sort_order"].ToString());
				}
				if(row["Manualupdate"].ToString()!="")
				{
					model.Manualupdate=int.Parse(row["Manualupdate"].ToString());
				}
				if(row["Expire_time"].ToString()!="")
				{
					model.Expire_time=DateTime.Parse(row["Expire_time"].ToString());
				}
				if(row["Begin_time"].ToString()!="")
				{
					model.Begin_time=DateTime.Parse(row["Begin_time"].ToString());
				}
				if(row["End_time"].ToString()!="")
				{
					model.End_time=DateTime.Parse(row["End_time"].ToString());
				}
				if(row["Reach_time"].ToString()!="")
				{
					model.Reach_time=DateTime.Parse(row["Reach_time"].ToString());
				}
				if(row["Close_time"].ToString()!="")
				{
					model.Close_time=DateTime.Parse(row["Close_time"].ToString());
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
			strSql.Append("select * FROM Team ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 统计: select expr from Team where strWhere, 没有值时为 "0"
		/// </summary>
		public string GetCount(string expr,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select "+expr+" FROM Team ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
			return obj == null ? "0" : obj.ToString();
		}

		/// <summary>
		/// 搜索项目 (分页, 总数由 count 带回)
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTeam(int pageSize,int pageIndex,string fields,string orderString,string whereString,out int count)
		{
			DataSet ds = DbHelperSQL.Page(pageSize, pageIndex, "Team", whereString, orderString, fields, out count);
			List<Maticsoft.Model.Team> modelList = new List<Maticsoft.Model.Team>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		/// <summary>
		/// 用户已购买该项目的数量: 已支付单项目订单的 Quantity 加上已支付购物车订单明细的 Num
		/// </summary>
		public int GetBuyCount(int userId,int teamId)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = userId;
			parameters[1].Value = teamId;
			object single = DbHelperSQL.GetSingle("select sum(Quantity) from [Order] where User_id=@User_id and Team_id=@Team_id and State='pay'", parameters);

			SqlParameter[] parameters1 = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters1[0].Value = userId;
			parameters1[1].Value = teamId;
			object cart = DbHelperSQL.GetSingle("select sum(orderdetail.Num) from orderdetail inner join [Order] on orderdetail.Order_id=[Order].Id where [Order].User_id=@User_id and orderdetail.Teamid=@Team_id and [Order].State='pay'", parameters1);

			return (single == null ? 0 : Convert.ToInt32(single)) + (cart == null ? 0 : Convert.ToInt32(cart));
		}

		/// <summary>
		/// 修改成团时间或结束时间 (column 只能是 Close_time 或 Reach_time, value 为空则置空)
		/// </summary>
		public void updateValue(string id,string column,string value)
		{
			if (column != "Close_time" && column != "Reach_time")
			{
				return;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Team set "+column+"=@Value");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Value", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : DateTime.Parse(value);
			parameters[1].Value = int.Parse(id);

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除图片: 0 为 Image, 1 为 Image1, 2 为 Image2
		/// </summary>
		public void UpdateImg(int id,int image)
		{
			if (image < 0 || image > 2)
			{
				return;
			}
			string column = image == 0 ? "Image" : "Image" + image;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Team set "+column+"=''");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 项目是否发放优惠券 (Delivery='coupon')
		/// </summary>
		public static bool isConpon(int teamid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;
			return DbHelperSQL.Exists("select count(1) from Team where Id=@Id and Delivery='coupon'", parameters);
		}

		/// <summary>
		/// 已发放的优惠券数, 用作新优惠券号码的起点
		/// </summary>
		public static int GetTeamcount()
		{
			object obj = DbHelperSQL.GetSingle("select count(1) from Coupon");
			return obj == null ? 0 : Convert.ToInt32(obj);
		}

		#endregion  ExtensionMethod
	
		/// <summary>
		/// 增加一条数据 (新建项目: 其余字段由随后的 Update 写入)
		/// </summary>
		public int Add(Maticsoft.Model.Team model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Team(");
			strSql.Append("User_id,Title)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Title)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.NVarChar,500)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Title;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
	}
}
