using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Friendlink
	/// </summary>
	public partial class Friendlink
	{
		public Friendlink()
		{}
		#region  BasicMethod

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Friendlink ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Friendlink DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Friendlink model=new Maticsoft.Model.Friendlink();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.Title=row["Title"].ToString();
				model.url=row["url"].ToString();
				model.Logo=row["Logo"].ToString();
				if(row["Sort_order"].ToString()!="")
				{
					model.Sort_order=int.Parse(row["Sort_order"].ToString());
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
			strSql.Append("select * FROM Friendlink ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod

		#region  友情链接对话框
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Friendlink model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Friendlink(");
			strSql.Append("Title,url,Logo,Sort_order)");
			strSql.Append(" values (");
			strSql.Append("@Title,@url,@Logo,@Sort_order)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Title", SqlDbType.NVarChar,100),
					new SqlParameter("@url", SqlDbType.NVarChar,255),
					new SqlParameter("@Logo", SqlDbType.NVarChar,255),
					new SqlParameter("@Sort_order", SqlDbType.Int,4)};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.url;
			parameters[2].Value = model.Logo;
			parameters[3].Value = model.Sort_order;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Friendlink model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Friendlink set ");
			strSql.Append("Title=@Title,");
			strSql.Append("url=@url,");
			strSql.Append("Logo=@Logo,");
			strSql.Append("Sort_order=@Sort_order");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Title", SqlDbType.NVarChar,100),
					new SqlParameter("@url", SqlDbType.NVarChar,255),
					new SqlParameter("@Logo", SqlDbType.NVarChar,255),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.Title;
			parameters[1].Value = model.url;
			parameters[2].Value = model.Logo;
			parameters[3].Value = model.Sort_order;
			parameters[4].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}
		#endregion
	}
}
