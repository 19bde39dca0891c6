using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Partner
	/// </summary>
	public partial class Partner
	{
		public Partner()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Partner model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Partner set ");
			strSql.Append("Username=@Username,");
			strSql.Append("Password=@Password,");
			strSql.Append("Title=@Title,");
			strSql.Append("Group_id=@Group_id,");
			strSql.Append("Homepage=@Homepage,");
			strSql.Append("City_id=@City_id,");
			strSql.Append("Bank_name=@Bank_name,");
			strSql.Append("Bank_no=@Bank_no,");
			strSql.Append("Bank_user=@Bank_user,");
			strSql.Append("Location=@Location,");
			strSql.Append("Contact=@Contact,");
			strSql.Append("Image=@Image,");
			strSql.Append("Image1=@Image1,");
			strSql.Append("Image2=@Image2,");
			strSql.Append("Phone=@Phone,");
			strSql.Append("Address=@Address,");
			strSql.Append("Other=@Other,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("[Open]=@Open,");
			strSql.Append("User_id=@User_id,");
			strSql.Append("Head=@Head,");
			strSql.Append("Create_time=@Create_time");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,50),
					new SqlParameter("@Password", SqlDbType.NVarChar,128),
					new SqlParameter("@Title", SqlDbType.NVarChar,200),
					new SqlParameter("@Group_id", SqlDbType.Int,4),
					new SqlParameter("@Homepage", SqlDbType.NVarChar,255),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Bank_name", SqlDbType.NVarChar,128),
					new SqlParameter("@Bank_no", SqlDbType.NVarChar,128),
					new SqlParameter("@Bank_user", SqlDbType.NVarChar,128),
					new SqlParameter("@Location", SqlDbType.NText),
					new SqlParameter("@Contact", SqlDbType.NVarChar,50),
					new SqlParameter("@Image", SqlDbType.NVarChar,255),
					new SqlParameter("@Image1", SqlDbType.NVarChar,255),
					new SqlParameter("@Image2", SqlDbType.NVarChar,255),
					new SqlParameter("@Phone", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@Other", SqlDbType.NText),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Open", SqlDbType.NVarChar,1),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Head", SqlDbType.Int,4),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Username;
			parameters[1].Value = model.Password;
			parameters[2].Value = model.Title;
			parameters[3].Value = model.Group_id;
			parameters[4].Value = model.Homepage;
			parameters[5].Value = model.City_id;
			parameters[6].Value = model.Bank_name;
			parameters[7].Value = model.Bank_no;
			parameters[8].Value = model.Bank_user;
			parameters[9].Value = model.Location;
			parameters[10].Value = model.Contact;
			parameters[11].Value = model.Image;
			parameters[12].Value = model.Image1;
			parameters[13].Value = model.Image2;
			parameters[14].Value = model.Phone;
			parameters[15].Value = model.Address;
			parameters[16].Value = model.Other;
			parameters[17].Value = model.Mobile;
			parameters[18].Value = model.Open;
			parameters[19].Value = model.User_id;
			parameters[20].Value = model.Head;
			// 没有读到创建时间 (空值) 时保持为空
			parameters[21].Value = model.Create_time == DateTime.MinValue ? (object)DBNull.Value : model.Create_time;
			parameters[22].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Partner GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Partner ");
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
		public Maticsoft.Model.Partner DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Partner model=new Maticsoft.Model.Partner();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Username=row["Username"].ToString();
				model.Password=row["Password"].ToString();
				model.Title=row["Title"].ToString();
				if(row["Group_id"].ToString()!="")
				{
					model.Group_id=int.Parse(row["Group_id"].ToString());
				}
				model.Homepage=row["Homepage"].ToString();
				if(row["City_id"].ToString()!="")
				{
					model.City_id=int.Parse(row["City_id"].ToString());
				}
				model.Bank_name=row["Bank_name"].ToString();
				model.Bank_no=row["Bank_no"].ToString();
				model.Bank_user=row["Bank_user"].ToString();
				model.Location=row["Location"].ToString();
				model.Contact=row["Contact"].ToString();
				model.Image=row["Image"].ToString();
				model.Image1=row["Image1"].ToString();
				model.Image2=row["Image2"].ToString();
				model.Phone=row["Phone"].ToString();
				model.Address=row["Address"].ToString();
				model.Other=row["Other"].ToString();
				model.Mobile=row["Mobile"].ToString();
				model.Open=row["Open"].ToString();
				if(row["User_id"].ToString()!="")
				{
					model.User_id=int.Parse(row["User_id"].ToString());
				}
				if(row["Head"].ToString()!="")
				{
					model.Head=int.Parse(row["Head"].ToString());
				}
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
			strSql.Append("select * FROM Partner ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString(), cmdParms);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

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
			strSql.Append("update Partner set "+column+"=''");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		#endregion  ExtensionMethod
	
		/// <summary>
		/// 增加一条数据 (新建商户: 其余字段由随后的 Update 写入)
		/// </summary>
		public int Add(Maticsoft.Model.Partner model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Partner(");
			strSql.Append("Username)");
			strSql.Append(" values (");
			strSql.Append("@Username)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.Username;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
	}
}
