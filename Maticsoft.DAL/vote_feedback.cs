using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback
	/// </summary>
	public partial class vote_feedback
	{
		public vote_feedback()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_feedback model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into vote_feedback(");
			strSql.Append("User_id,Username,Ip,Addtime)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Username,@Ip,@Addtime)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Username", SqlDbType.NVarChar,100),
					new SqlParameter("@Ip", SqlDbType.NVarChar,50),
					new SqlParameter("@Addtime", SqlDbType.DateTime)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Username;
			parameters[2].Value = model.Ip;
			parameters[3].Value = model.Addtime;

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
		public Maticsoft.Model.vote_feedback DataRowToModel(DataRow row)
		{
			Maticsoft.Model.vote_feedback model=new Maticsoft.Model.vote_feedback();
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
				model.Username=row["Username"].ToString();
				model.Ip=row["Ip"].ToString();
				if(row["Addtime"].ToString()!="")
				{
					model.Addtime=DateTime.Parse(row["Addtime"].ToString());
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
			strSql.Append("select * FROM vote_feedback ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
