using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Category
	/// </summary>
	public partial class Category
	{
		public Category()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Category model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Category(");
			strSql.Append("Zone,Czone,Name,Ename,Letter,Sort_order,Display)");
			strSql.Append(" values (");
			strSql.Append("@Zone,@Czone,@Name,@Ename,@Letter,@Sort_order,@Display)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Zone", SqlDbType.NVarChar,50),
					new SqlParameter("@Czone", SqlDbType.NVarChar,50),
					new SqlParameter("@Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Ename", SqlDbType.NVarChar,100),
					new SqlParameter("@Letter", SqlDbType.NVarChar,1),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Display", SqlDbType.NVarChar,1)};
			parameters[0].Value = model.Zone;
			parameters[1].Value = model.Czone;
			parameters[2].Value = model.Name;
			parameters[3].Value = model.Ename;
			parameters[4].Value = model.Letter;
			parameters[5].Value = model.Sort_order;
			parameters[6].Value = model.Display;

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
		public bool Update(Maticsoft.Model.Category model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Category set ");
			strSql.Append("Zone=@Zone,");
			strSql.Append("Czone=@Czone,");
			strSql.Append("Name=@Name,");
			strSql.Append("Ename=@Ename,");
			strSql.Append("Letter=@Letter,");
			strSql.Append("Sort_order=@Sort_order,");
			strSql.Append("Display=@Display");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Zone", SqlDbType.NVarChar,50),
					new SqlParameter("@Czone", SqlDbType.NVarChar,50),
					new SqlParameter("@Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Ename", SqlDbType.NVarChar,100),
					new SqlParameter("@Letter", SqlDbType.NVarChar,1),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Display", SqlDbType.NVarChar,1),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Zone;
			parameters[1].Value = model.Czone;
			parameters[2].Value = model.Name;
			parameters[3].Value = model.Ename;
			parameters[4].Value = model.Letter;
			parameters[5].Value = model.Sort_order;
			parameters[6].Value = model.Display;
			parameters[7].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Category ");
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
		public Maticsoft.Model.Category GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Category ");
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
		public Maticsoft.Model.Category DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Category model=new Maticsoft.Model.Category();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Zone=row["Zone"].ToString();
				model.Czone=row["Czone"].ToString();
				model.Name=row["Name"].ToString();
				model.Ename=row["Ename"].ToString();
				model.Letter=row["Letter"].ToString();
				if(row["Sort_order"].ToString()!="")
				{
					model.Sort_order=int.Parse(row["Sort_order"].ToString());
				}
				model.Display=row["Display"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM Category ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 按英文名得到名称, 没有为 ""
		/// </summary>
		public string Get_name(string ename)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Ename", SqlDbType.NVarChar,100)};
			parameters[0].Value = ename;
			object obj = DbHelperSQL.GetSingle("select top 1 Name from Category where Ename=@Ename", parameters);
			return obj == null ? "" : obj.ToString();
		}

		#endregion  ExtensionMethod
	}
}
