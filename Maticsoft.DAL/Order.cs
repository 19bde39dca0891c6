using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Order
	/// </summary>
	public partial class Order
	{
		public Order()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// 调用者 (buy.aspx, shopcart/show.aspx) 在 Add 之后用它取刚加入的订单 Id, 所以返回 max(Id), 不加 1
			object obj = DbHelperSQL.GetSingle("select max(Id) from [Order]");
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
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from [Order]");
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
		public int Add(Maticsoft.Model.Order model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [Order](");
			strSql.Append("Pay_id,Service,User_id,Admin_id,Team_id,City_id,Card_id,State,");
			strSql.Append("Quantity,Realname,Mobile,Zipcode,Address,Express,Express_xx,Express_id,");
			strSql.Append("Express_no,Price,Money,Origin,Credit,Card,Fare,Remark,");
			strSql.Append("Create_time,Pay_time,IP_Address,Result,Refundtype)");
			strSql.Append(" values (");
			strSql.Append("@Pay_id,@Service,@User_id,@Admin_id,@Team_id,@City_id,@Card_id,@State,");
			strSql.Append("@Quantity,@Realname,@Mobile,@Zipcode,@Address,@Express,@Express_xx,@Express_id,");
			strSql.Append("@Express_no,@Price,@Money,@Origin,@Credit,@Card,@Fare,@Remark,");
			strSql.Append("@Create_time,@Pay_time,@IP_Address,@Result,@Refundtype)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Pay_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Card_id", SqlDbType.NVarChar,50),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Zipcode", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@Express", SqlDbType.NVarChar,10),
					new SqlParameter("@Express_xx", SqlDbType.NVarChar,255),
					new SqlParameter("@Express_id", SqlDbType.Int,4),
					new SqlParameter("@Express_no", SqlDbType.NVarChar,128),
					new SqlParameter("@Price", SqlDbType.Decimal,9),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Origin", SqlDbType.Decimal,9),
					new SqlParameter("@Credit", SqlDbType.Decimal,9),
					new SqlParameter("@Card", SqlDbType.Decimal,9),
					new SqlParameter("@Fare", SqlDbType.Decimal,9),
					new SqlParameter("@Remark", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Pay_time", SqlDbType.DateTime),
					new SqlParameter("@IP_Address", SqlDbType.NVarChar,500),
					new SqlParameter("@Result", SqlDbType.NVarChar,255),
					new SqlParameter("@Refundtype", SqlDbType.Int,4)};
			parameters[0].Value = model.Pay_id;
			parameters[1].Value = model.Service;
			parameters[2].Value = model.User_id;
			parameters[3].Value = model.Admin_id;
			parameters[4].Value = model.Team_id;
			parameters[5].Value = model.City_id;
			parameters[6].Value = model.Card_id;
			parameters[7].Value = model.State;
			parameters[8].Value = model.Quantity;
			parameters[9].Value = model.Realname;
			parameters[10].Value = model.Mobile;
			parameters[11].Value = model.Zipcode;
			parameters[12].Value = model.Address;
			parameters[13].Value = model.Express;
			parameters[14].Value = model.Express_xx;
			parameters[15].Value = model.Express_id;
			parameters[16].Value = model.Express_no;
			parameters[17].Value = model.Price;
			parameters[18].Value = model.Money;
			parameters[19].Value = model.Origin;
			parameters[20].Value = model.Credit;
			parameters[21].Value = model.Card;
			parameters[22].Value = model.Fare;
			parameters[23].Value = model.Remark;
			parameters[24].Value = model.Create_time;
			parameters[25].Value = model.Pay_time;
			parameters[26].Value = model.Ip_Address;
			parameters[27].Value = model.Result;
			parameters[28].Value = model.Refundtype;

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
		public bool Update(Maticsoft.Model.Order model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [Order] set ");
			strSql.Append("Pay_id=@Pay_id,");
			strSql.Append("Service=@Service,");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Admin_id=@Admin_id,");
			strSql.Append("Team_id=@Team_id,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Card_id=@Card_id,");
			strSql.Append("State=@State,");
			strSql.Append("Quantity=@Quantity,");
			strSql.Append("Realname=@Realname,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("Zipcode=@Zipcode,");
			strSql.Append("Address=@Address,");
			strSql.Append("Express=@Express,");
			strSql.Append("Express_xx=@Express_xx,");
			strSql.Append("Express_id=@Express_id,");
			strSql.Append("Express_no=@Express_no,");
			strSql.Append("Price=@Price,");
			strSql.Append("Money=@Money,");
			strSql.Append("Origin=@Origin,");
			strSql.Append("Credit=@Credit,");
			strSql.Append("Card=@Card,");
			strSql.Append("Fare=@Fare,");
			strSql.Append("Remark=@Remark,");
			strSql.Append("Create_time=@Create_time,");
			strSql.Append("Pay_time=@Pay_time,");
			strSql.Append("IP_Address=@IP_Address,");
			strSql.Append("Result=@Result,");
			strSql.Append("Refundtype=@Refundtype");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Pay_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Admin_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Card_id", SqlDbType.NVarChar,50),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Zipcode", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@Express", SqlDbType.NVarChar,10),
					new SqlParameter("@Express_xx", SqlDbType.NVarChar,255),
					new SqlParameter("@Express_id", SqlDbType.Int,4),
					new SqlParameter("@Express_no", SqlDbType.NVarChar,128),
					new SqlParameter("@Price", SqlDbType.Decimal,9),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Origin", SqlDbType.Decimal,9),
					new SqlParameter("@Credit", SqlDbType.Decimal,9),
					new SqlParameter("@Card", SqlDbType.Decimal,9),
					new SqlParameter("@Fare", SqlDbType.Decimal,9),
					new SqlParameter("@Remark", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Pay_time", SqlDbType.DateTime),
					new SqlParameter("@IP_Address", SqlDbType.NVarChar,500),
					new SqlParameter("@Result", SqlDbType.NVarChar,255),
					new SqlParameter("@Refundtype", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Pay_id;
			parameters[1].Value = model.Service;
			parameters[2].Value = model.User_id;
			parameters[3].Value = model.Admin_id;
			parameters[4].Value = model.Team_id;
			parameters[5].Value = model.City_id;
			parameters[6].Value = model.Card_id;
			parameters[7].Value = model.State;
			parameters[8].Value = model.Quantity;
			parameters[9].Value = model.Realname;
			parameters[10].Value = model.Mobile;
			parameters[11].Value = model.Zipcode;
			parameters[12].Value = model.Address;
			parameters[13].Value = model.Express;
			parameters[14].Value = model.Express_xx;
			parameters[15].Value = model.Express_id;
			parameters[16].Value = model.Express_no;
			parameters[17].Value = model.Price;
			parameters[18].Value = model.Money;
			parameters[19].Value = model.Origin;
			parameters[20].Value = model.Credit;
			parameters[21].Value = model.Card;
			parameters[22].Value = model.Fare;
			parameters[23].Value = model.Remark;
			parameters[24].Value = model.Create_time;
			parameters[25].Value = model.Pay_time;
			parameters[26].Value = model.Ip_Address;
			parameters[27].Value = model.Result;
			parameters[28].Value = model.Refundtype;
			parameters[29].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [Order] ");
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
		public Maticsoft.Model.Order GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from [Order] ");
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
		public Maticsoft.Model.Order DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Order model=new Maticsoft.Model.Order();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Pay_id=row["Pay_id"].ToString();
				model.Service=row["Service"].ToString();
				if(row["User_id"].ToString()!="")
				{
					model.User_id=int.Parse(row["User_id"].ToString());
				}
				if(row["Admin_id"].ToString()!="")
				{
					model.Admin_id=int.Parse(row["Admin_id"].ToString());
				}
				if(row["Team_id"].ToString()!="")
				{
					model.Team_id=int.Parse(row["Team_id"].ToString());
				}
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				model.Card_id=row["Card_id"].ToString();
				model.State=row["State"].ToString();
				if(row["Quantity"].ToString()!="")
				{
					model.Quantity=int.Parse(row["Quantity"].ToString());
				}
				model.Realname=row["Realname"].ToString();
				model.Mobile=row["Mobile"].ToString();
				model.Zipcode=row["Zipcode"].ToString();
				model.Address=row["Address"].ToString();
				model.Express=row["Express"].ToString();
				model.Express_xx=row["Express_xx"].ToString();
				if(row["Express_id"].ToString()!="")
				{
					model.Express_id=int.Parse(row["Express_id"].ToString());
				}
				model.Express_no=row["Express_no"].ToString();
				if(row["Price"].ToString()!="")
				{
					model.Price=decimal.Parse(row["Price"].ToString());
				}
				if(row["Money"].ToString()!="")
				{
					model.Money=decimal.Parse(row["Money"].ToString());
				}
				if(row["Origin"].ToString()!="")
				{
					model.Origin=decimal.Parse(row["Origin"].ToString());
				}
				if(row["Credit"].ToString()!="")
				{
					model.Credit=decimal.Parse(row["Credit"].ToString());
				}
				if(row["Card"].ToString()!="")
				{
					model.Card=decimal.Parse(row["Card"].ToString());
				}
				if(row["Fare"].ToString()!="")
				{
					model.Fare=decimal.Parse(row["Fare"].ToString());
				}
				model.Remark=row["Remark"].ToString();
				if(row["Create_time"].ToString()!="")
				{
					model.Create_time=DateTime.Parse(row["Create_time"].ToString());
				}
				if(row["Pay_time"].ToString()!="")
				{
					model.Pay_time=DateTime.Parse(row["Pay_time"].ToString());
				}
				model.Ip_Address=row["IP_Address"].ToString();
				model.Result=row["Result"].ToString();
				if(row["Refundtype"].ToString()!="")
				{
					model.Refundtype=int.Parse(row["Refundtype"].ToString());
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
			strSql.Append("select * FROM [Order] ");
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
			strSql.Append(" * FROM [Order] ");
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
			// 调用者把分页条件 (Id not in (select top …)) 写进 strWhere, 这里只取前 PageSize 条
			return GetList(PageSize, strWhere, "Id desc");
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 获得数据总数 (strCount 如 count(*)、sum(Quantity)); 空值返回 "0"
		/// </summary>
		public string GetCount(string strCount, string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select "+strCount+" FROM [Order] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
			if (obj == null)
			{
				return "0";
			}
			else
			{
				return obj.ToString();
			}
		}

		/// <summary>
		/// 获得某用户某项目的未付款订单 (新的在前)
		/// </summary>
		public DataTable GetUnpayModel(int userid, int teamid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM [Order] ");
			strSql.Append(" where User_id=@User_id and Team_id=@Team_id and State='unpay'");
			strSql.Append(" order by Id desc");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = userid;
			parameters[1].Value = teamid;

			return DbHelperSQL.Query(strSql.ToString(),parameters).Tables[0];
		}

		/// <summary>
		/// 获得某项目的已付款订单 (发放优惠券用)
		/// </summary>
		public List<Maticsoft.Model.Order> GetByTeamid(int teamid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM [Order] ");
			strSql.Append(" where Team_id=@Team_id and State='pay'");
			strSql.Append(" order by Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;

			return DataTableToList(DbHelperSQL.Query(strSql.ToString(),parameters).Tables[0]);
		}

		/// <summary>
		/// 获得某用户对某项目的全部订单
		/// </summary>
		public List<Maticsoft.Model.Order> GetByUserid(int userid, int teamid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM [Order] ");
			strSql.Append(" where User_id=@User_id and Team_id=@Team_id");
			strSql.Append(" order by Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = userid;
			parameters[1].Value = teamid;

			return DataTableToList(DbHelperSQL.Query(strSql.ToString(),parameters).Tables[0]);
		}

		/// <summary>
		/// 分页搜索订单, count 带回记录总数; orderString 为空时按 Id desc
		/// </summary>
		public List<Maticsoft.Model.Order> SearchOrder(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			if (orderString == null || orderString.Trim() == "")
			{
				orderString = "Id desc";
			}
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "[Order]", whereString, orderString, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 分页搜索订单, tablename 可以是表名、联接或 (子查询) 别名
		/// </summary>
		public List<Maticsoft.Model.Order> SearchOrder1(int pageSize, int currentPage, string fields, string orderString, string whereString, string tablename, out int count)
		{
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, tablename, whereString, orderString, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 支付成功: 记下在线支付金额、余额支付金额、支付单号和支付方式, 订单改为已付款
		/// </summary>
		public void updatebyorder(int order_id, decimal money, decimal credit, string pay_id, string service)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [Order] set ");
			strSql.Append("Money=@Money,");
			strSql.Append("Credit=@Credit,");
			strSql.Append("Pay_id=@Pay_id,");
			strSql.Append("Service=@Service,");
			strSql.Append("State='pay',");
			strSql.Append("Pay_time=@Pay_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Credit", SqlDbType.Decimal,9),
					new SqlParameter("@Pay_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@Pay_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = money;
			parameters[1].Value = credit;
			parameters[2].Value = pay_id;
			parameters[3].Value = service;
			parameters[4].Value = DateTime.Now;
			parameters[5].Value = order_id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按支付单号修改订单金额和余额支付金额
		/// </summary>
		public void updatebyorder(string orderid, decimal money, decimal credit)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [Order] set ");
			strSql.Append("Money=@Money,");
			strSql.Append("Credit=@Credit");
			strSql.Append(" where Pay_id=@Pay_id");
			SqlParameter[] parameters = {
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Credit", SqlDbType.Decimal,9),
					new SqlParameter("@Pay_id", SqlDbType.NVarChar,128)};
			parameters[0].Value = money;
			parameters[1].Value = credit;
			parameters[2].Value = orderid;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 去付款前: 记下支付方式、新的支付单号和订单总额 (orderid 为订单 Id)
		/// </summary>
		public void updatebyservice(string orderid, string service, string order, decimal money)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [Order] set ");
			strSql.Append("Service=@Service,");
			strSql.Append("Pay_id=@Pay_id,");
			strSql.Append("Origin=@Origin");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Service", SqlDbType.NVarChar,50),
					new SqlParameter("@Pay_id", SqlDbType.NVarChar,128),
					new SqlParameter("@Origin", SqlDbType.Decimal,9),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = service;
			parameters[1].Value = order;
			parameters[2].Value = money;
			parameters[3].Value = int.Parse(orderid);

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 修改订单 (购买页再次提交: 数量、收货信息、备注和总额)
		/// </summary>
		public void UpdateOrder(int id, int Quantity, string Realname, string Mobile, string Zipcode, string Address, string Remark, string strOrigin)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [Order] set ");
			strSql.Append("Quantity=@Quantity,");
			strSql.Append("Realname=@Realname,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("Zipcode=@Zipcode,");
			strSql.Append("Address=@Address,");
			strSql.Append("Remark=@Remark,");
			strSql.Append("Origin=@Origin");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Zipcode", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@Remark", SqlDbType.NText),
					new SqlParameter("@Origin", SqlDbType.Decimal,9),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Quantity;
			parameters[1].Value = Realname;
			parameters[2].Value = Mobile;
			parameters[3].Value = Zipcode;
			parameters[4].Value = Address;
			parameters[5].Value = Remark;
			parameters[6].Value = decimal.Parse(strOrigin);
			parameters[7].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按支付单号 (团购id as 用户id as 订单id as 时分秒) 得到订单, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Order GetOrderid(string orderid)
		{
			return GetTop1("Pay_id", SqlDbType.NVarChar, 128, orderid, "Id desc");
		}

		/// <summary>
		/// 得到用户的第一个已付款订单 (邀请返利用), 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Order GetSuccessorder(int User_id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from [Order] ");
			strSql.Append(" where User_id=@User_id and State='pay'");
			strSql.Append(" order by Id");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4)};
			parameters[0].Value = User_id;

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
		/// 按快递单号得到订单, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Order GetExpressno(string expressno)
		{
			return GetTop1("Express_no", SqlDbType.NVarChar, 128, expressno, "Id desc");
		}

		private Maticsoft.Model.Order GetTop1(string column, SqlDbType type, int size, object value, string order)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from [Order] ");
			strSql.Append(" where "+column+"=@"+column);
			strSql.Append(" order by "+order);
			SqlParameter[] parameters = {
					new SqlParameter("@"+column, type, size)};
			parameters[0].Value = value;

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

		private List<Maticsoft.Model.Order> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Order> modelList = new List<Maticsoft.Model.Order>();
			foreach (DataRow row in dt.Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		#endregion  ExtensionMethod
	}
}
