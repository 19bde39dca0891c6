using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Location
	/// </summary>
	public partial class Location
	{
		public Location()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Location");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Location model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Location(");
			strSql.Append("locationname,pageurl,image,location,createdate,visibility,type,width,");
			strSql.Append("height,begintime,endtime,decpriction)");
			strSql.Append(" values (");
			strSql.Append("@locationname,@pageurl,@image,@location,@createdate,@visibility,@type,@width,");
			strSql.Append("@height,@begintime,@endtime,@decpriction)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@locationname", SqlDbType.NVarChar,128),
					new SqlParameter("@pageurl", SqlDbType.NVarChar,255),
					new SqlParameter("@image", SqlDbType.NVarChar,255),
					new SqlParameter("@location", SqlDbType.Int,4),
					new SqlParameter("@createdate", SqlDbType.DateTime),
					new SqlParameter("@visibility", SqlDbType.Int,4),
					new SqlParameter("@type", SqlDbType.Int,4),
					new SqlParameter("@width", SqlDbType.NVarChar,128),
					new SqlParameter("@height", SqlDbType.NVarChar,50),
					new SqlParameter("@begintime", SqlDbType.DateTime),
					new SqlParameter("@endtime", SqlDbType.DateTime),
					new SqlParameter("@decpriction", SqlDbType.NVarChar,500)};
			parameters[0].Value = model.locationname;
			parameters[1].Value = model.pageurl;
			parameters[2].Value = model.image;
			parameters[3].Value = model.location;
			parameters[4].Value = model.createdate;
			parameters[5].Value = model.visibility;
			parameters[6].Value = model.type;
			parameters[7].Value = model.width;
			parameters[8].Value = model.height;
			parameters[9].Value = model.Begintime;
			parameters[10].Value = model.Endtime;
			parameters[11].Value = model.decpriction;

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
		public bool Update(Maticsoft.Model.Location model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Location set ");
			strSql.Append("locationname=@locationname,");
			strSql.Append("pageurl=@pageurl,");
			strSql.Append("image=@image,");
			strSql.Append("location=@location,");
			strSql.Append("createdate=@createdate,");
			strSql.Append("visibility=@visibility,");
			strSql.Append("type=@type,");
			strSql.Append("width=@width,");
			strSql.Append("height=@height,");
			strSql.Append("begintime=@begintime,");
			strSql.Append("endtime=@endtime,");
			strSql.Append("decpriction=@decpriction");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@locationname", SqlDbType.NVarChar,128),
					new SqlParameter("@pageurl", SqlDbType.NVarChar,255),
					new SqlParameter("@image", SqlDbType.NVarChar,255),
					new SqlParameter("@location", SqlDbType.Int,4),
					new SqlParameter("@createdate", SqlDbType.DateTime),
					new SqlParameter("@visibility", SqlDbType.Int,4),
					new SqlParameter("@type", SqlDbType.Int,4),
					new SqlParameter("@width", SqlDbType.NVarChar,128),
					new SqlParameter("@height", SqlDbType.NVarChar,50),
					new SqlParameter("@begintime", SqlDbType.DateTime),
					new SqlParameter("@endtime", SqlDbType.DateTime),
					new SqlParameter("@decpriction", SqlDbType.NVarChar,500),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.locationname;
			parameters[1].Value = model.pageurl;
			parameters[2].Value = model.image;
			parameters[3].Value = model.location;
			parameters[4].Value = model.createdate;
			parameters[5].Value = model.visibility;
			parameters[6].Value = model.type;
			parameters[7].Value = model.width;
			parameters[8].Value = model.height;
			parameters[9].Value = model.Begintime;
			parameters[10].Value = model.Endtime;
			parameters[11].Value = model.decpriction;
			parameters[12].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Location ");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Location GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Location ");
			strSql.Append(" where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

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
		public Maticsoft.Model.Location DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Location model=new Maticsoft.Model.Location();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				model.locationname=row["locationname"].ToString();
				model.pageurl=row["pageurl"].ToString();
				model.image=row["image"].ToString();
				if(row["location"].ToString()!="")
				{
					model.location=int.Parse(row["location"].ToString());
				}
				if(row["createdate"].ToString()!="")
				{
					model.createdate=DateTime.Parse(row["createdate"].ToString());
				}
				if(row["visibility"].ToString()!="")
				{
					model.visibility=int.Parse(row["visibility"].ToString());
				}
				if(row["type"].ToString()!="")
				{
					model.type=int.Parse(row["type"].ToString());
				}
				model.width=row["width"].ToString();
				model.height=row["height"].ToString();
				if(row["begintime"].ToString()!="")
				{
					model.Begintime=DateTime.Parse(row["begintime"].ToString());
				}
				if(row["endtime"].ToString()!="")
				{
					model.Endtime=DateTime.Parse(row["endtime"].ToString());
				}
				model.decpriction=row["decpriction"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM Location ");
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
			strSql.Append(" * FROM Location ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 按广告位置 (location) 得到一个对象实体, 没有则返回 null
		/// </summary>
		public Maticsoft.Model.Location Getlocation(int location)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Location ");
			strSql.Append(" where location=@location");
			strSql.Append(" order by id desc");
			SqlParameter[] parameters = {
					new SqlParameter("@location", SqlDbType.Int,4)
			};
			parameters[0].Value = location;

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

		#endregion  ExtensionMethod
	}
}
