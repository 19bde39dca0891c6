using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Page
	/// </summary>
	public partial class Page
	{
		public Page()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.Page model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Page set ");
			strSql.Append("Value=@Value");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Value", SqlDbType.NText),
					new SqlParameter("@Id", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.Value;
			parameters[1].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Page DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Page model=new Maticsoft.Model.Page();
			if (row != null)
			{
				model.Id=row["Id"].ToString();
				model.Value=row["Value"].ToString();
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM Page ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
