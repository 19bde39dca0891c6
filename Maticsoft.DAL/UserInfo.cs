using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:UserInfo (表 [User])
	/// </summary>
	public partial class UserInfo
	{
		public UserInfo()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// 注册页在 Add 之后用它取新用户的 Id, 所以返回 max(Id), 不加 1
			object obj = DbHelperSQL.GetSingle("select max(Id) from [User]");
			return obj == null ? 0 : Convert.ToInt32(obj);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.UserInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [User](");
			strSql.Append("Email,Username,Realname,Password,Avatar,Gender,Newbie,Mobile,Qq,Money,Score,Zipcode,Address,City_id,Enable,Manager,Secret,Recode,IP,IP_Address,Auth,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@Email,@Username,@Realname,@Password,@Avatar,@Gender,@Newbie,@Mobile,@Qq,@Money,@Score,@Zipcode,@Address,@City_id,@Enable,@Manager,@Secret,@Recode,@IP,@IP_Address,@Auth,@Create_time)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Email", SqlDbType.NVarChar,128),
					new SqlParameter("@Username", SqlDbType.NVarChar,50),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Password", SqlDbType.NVarChar,128),
					new SqlParameter("@Avatar", SqlDbType.NVarChar,255),
					new SqlParameter("@Gender", SqlDbType.NVarChar,1),
					new SqlParameter("@Newbie", SqlDbType.NVarChar,1),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Qq", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Score", SqlDbType.Int,4),
					new SqlParameter("@Zipcode", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Enable", SqlDbType.NVarChar,1),
					new SqlParameter("@Manager", SqlDbType.NVarChar,1),
					new SqlParameter("@Secret", SqlDbType.NVarChar,128),
					new SqlParameter("@Recode", SqlDbType.NVarChar,128),
					new SqlParameter("@IP", SqlDbType.NVarChar,50),
					new SqlParameter("@IP_Address", SqlDbType.NVarChar,500),
					new SqlParameter("@Auth", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime)};
			parameters[0].Value = model.Email;
			parameters[1].Value = model.Username;
			parameters[2].Value = model.Realname;
			parameters[3].Value = model.Password;
			parameters[4].Value = model.Avatar;
			parameters[5].Value = model.Gender;
			parameters[6].Value = model.Newbie;
			parameters[7].Value = model.Mobile;
			parameters[8].Value = model.Qq;
			parameters[9].Value = model.Money;
			parameters[10].Value = model.Score;
			parameters[11].Value = model.Zipcode;
			parameters[12].Value = model.Address;
			parameters[13].Value = model.City_id;
			parameters[14].Value = model.Enable;
			parameters[15].Value = model.Manager;
			parameters[16].Value = model.Secret;
			parameters[17].Value = model.Recode;
			parameters[18].Value = model.IP;
			parameters[19].Value = model.IP_Address;
			parameters[20].Value = model.Auth;
			parameters[21].Value = model.Create_time;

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
		public bool Update(Maticsoft.Model.UserInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [User] set ");
			strSql.Append("Email=@Email,");
			strSql.Append("Username=@Username,");
			strSql.Append("Realname=@Realname,");
			strSql.Append("Password=@Password,");
			strSql.Append("Avatar=@Avatar,");
			strSql.Append("Gender=@Gender,");
			strSql.Append("Newbie=@Newbie,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("Qq=@Qq,");
			strSql.Append("Money=@Money,");
			strSql.Append("Score=@Score,");
			strSql.Append("Zipcode=@Zipcode,");
			strSql.Append("Address=@Address,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Enable=@Enable,");
			strSql.Append("Manager=@Manager,");
			strSql.Append("Secret=@Secret,");
			strSql.Append("Recode=@Recode,");
			strSql.Append("IP=@IP,");
			strSql.Append("IP_Address=@IP_Address,");
			strSql.Append("Auth=@Auth,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Email", SqlDbType.NVarChar,128),
					new SqlParameter("@Username", SqlDbType.NVarChar,50),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Password", SqlDbType.NVarChar,128),
					new SqlParameter("@Avatar", SqlDbType.NVarChar,255),
					new SqlParameter("@Gender", SqlDbType.NVarChar,1),
					new SqlParameter("@Newbie", SqlDbType.NVarChar,1),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Qq", SqlDbType.NVarChar,50),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Score", SqlDbType.Int,4),
					new SqlParameter("@Zipcode", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Enable", SqlDbType.NVarChar,1),
					new SqlParameter("@Manager", SqlDbType.NVarChar,1),
					new SqlParameter("@Secret", SqlDbType.NVarChar,128),
					new SqlParameter("@Recode", SqlDbType.NVarChar,128),
					new SqlParameter("@IP", SqlDbType.NVarChar,50),
					new SqlParameter("@IP_Address", SqlDbType.NVarChar,500),
					new SqlParameter("@Auth", SqlDbType.NText),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Email;
			parameters[1].Value = model.Username;
			parameters[2].Value = model.Realname;
			parameters[3].Value = model.Password;
			parameters[4].Value = model.Avatar;
			parameters[5].Value = model.Gender;
			parameters[6].Value = model.Newbie;
			parameters[7].Value = model.Mobile;
			parameters[8].Value = model.Qq;
			parameters[9].Value = model.Money;
			parameters[10].Value = model.Score;
			parameters[11].Value = model.Zipcode;
			parameters[12].Value = model.Address;
			parameters[13].Value = model.City_id;
			parameters[14].Value = model.Enable;
			parameters[15].Value = model.Manager;
			parameters[16].Value = model.Secret;
			parameters[17].Value = model.Recode;
			parameters[18].Value = model.IP;
			parameters[19].Value = model.IP_Address;
			parameters[20].Value = model.Auth;
			parameters[21].Value = model.Create_time;
			parameters[22].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from [User] ");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			return GetFirst(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo DataRowToModel(DataRow row)
		{
			Maticsoft.Model.UserInfo model=new Maticsoft.Model.UserInfo();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Email=row["Email"].ToString();
				model.Username=row["Username"].ToString();
				model.Realname=row["Realname"].ToString();
				model.Password=row["Password"].ToString();
				model.Avatar=row["Avatar"].ToString();
				model.Gender=row["Gender"].ToString();
				model.Newbie=row["Newbie"].ToString();
				model.Mobile=row["Mobile"].ToString();
				model.Qq=row["Qq"].ToString();
				if(row["Money"].ToString()!="")
				{
					model.Money=decimal.Parse(row["Money"].ToString());
				}
				if(row["Score"].ToString()!="")
				{
					model.Score=int.Parse(row["Score"].ToString());
				}
				model.Zipcode=row["Zipcode"].ToString();
				model.Address=row["Address"].ToString();
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				model.Enable=row["Enable"].ToString();
				model.Manager=row["Manager"].ToString();
				model.Secret=row["Secret"].ToString();
				model.Recode=row["Recode"].ToString();
				model.IP=row["IP"].ToString();
				model.IP_Address=row["IP_Address"].ToString();
				model.Auth=row["Auth"].ToString();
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
		public DataSet GetList(string strWhere, params SqlParameter[] cmdParms)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM [User] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString(), cmdParms);
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			// 调用者把分页条件 (Id not in (select top …)) 写进 strWhere, 这里只取前 PageSize 条
			return DbHelperSQL.Query("select top " + PageSize + " * from [User]" + (strWhere.Trim() != "" ? " where " + strWhere : "") + " order by Id desc");
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 统计: select expr from [User] where strWhere, 没有值时为 "0"
		/// </summary>
		public string GetCount(string expr,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select "+expr+" FROM [User] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
			return obj == null ? "0" : obj.ToString();
		}

		/// <summary>
		/// 按用户名得到用户Id, 没有为 0
		/// </summary>
		public int Getuserid(string username)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,50)};
			parameters[0].Value = username;
			object obj = DbHelperSQL.GetSingle("select top 1 Id from [User] where Username=@Username", parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}

		/// <summary>
		/// 按用户名得到一个对象实体, 没有为 null
		/// </summary>
		public Maticsoft.Model.UserInfo Getusername(string username)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,50)};
			parameters[0].Value = username;
			return GetFirst("select top 1 * from [User] where Username=@Username", parameters);
		}

		/// <summary>
		/// 按Email得到一个对象实体, 没有为 null
		/// </summary>
		public Maticsoft.Model.UserInfo GetEmail(string email)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Email", SqlDbType.NVarChar,128)};
			parameters[0].Value = email;
			return GetFirst("select top 1 * from [User] where Email=@Email", parameters);
		}

		/// <summary>
		/// 修改余额: Money = money + credit (两个加数, 调用者一个传当前余额, 一个传变动额)
		/// </summary>
		public void Updatemoney(int id,decimal money,decimal credit)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = money + credit;
			parameters[1].Value = id;
			DbHelperSQL.ExecuteSql("update [User] set Money=@Money where Id=@Id", parameters);
		}

		/// <summary>
		/// 记录登录IP和时间
		/// </summary>
		public void UpdateLoginInfo(int id,string ip,string loginTime)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@IP", SqlDbType.NVarChar,50),
					new SqlParameter("@Login_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = ip;
			parameters[1].Value = string.IsNullOrEmpty(loginTime) ? (object)DBNull.Value : DateTime.Parse(loginTime);
			parameters[2].Value = id;
			DbHelperSQL.ExecuteSql("update [User] set IP=@IP,Login_time=@Login_time where Id=@Id", parameters);
		}

		/// <summary>
		/// 修改一个文本列 (列名由本类给出, 值为参数)
		/// </summary>
		private void UpdateColumn(int id,string column,string value)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Value", SqlDbType.NVarChar,128),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = value;
			parameters[1].Value = id;
			DbHelperSQL.ExecuteSql("update [User] set " + column + "=@Value where Id=@Id", parameters);
		}

		/// <summary>
		/// 修改启用状态 (Y/N)
		/// </summary>
		public void UpdateEnable(int id,string enable)
		{
			UpdateColumn(id, "Enable", enable);
		}

		/// <summary>
		/// 修改重设密码的验证码
		/// </summary>
		public void UpdateSecret(int id,string secret)
		{
			UpdateColumn(id, "Secret", secret);
		}

		/// <summary>
		/// 修改新用户状态 (Newbie: Y/N/C)
		/// </summary>
		public void updatestate(int id,string newbie)
		{
			UpdateColumn(id, "Newbie", newbie);
		}

		/// <summary>
		/// 第一行转为对象实体, 没有为 null
		/// </summary>
		private Maticsoft.Model.UserInfo GetFirst(string sql,SqlParameter[] parameters)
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
