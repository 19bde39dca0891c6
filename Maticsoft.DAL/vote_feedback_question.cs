using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback_question
	/// </summary>
	public partial class vote_feedback_question
	{
		public vote_feedback_question()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_feedback_question model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into vote_feedback_question(");
			strSql.Append("feedback_id,question_id,options_id)");
			strSql.Append(" values (");
			strSql.Append("@feedback_id,@question_id,@options_id)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@feedback_id", SqlDbType.Int,4),
					new SqlParameter("@question_id", SqlDbType.Int,4),
					new SqlParameter("@options_id", SqlDbType.Int,4)};
			parameters[0].Value = model.feedback_id;
			parameters[1].Value = model.question_id;
			parameters[2].Value = model.options_id;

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
		public Maticsoft.Model.vote_feedback_question DataRowToModel(DataRow row)
		{
			Maticsoft.Model.vote_feedback_question model=new Maticsoft.Model.vote_feedback_question();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				if(row["feedback_id"].ToString()!="")
				{
					model.feedback_id=int.Parse(row["feedback_id"].ToString());
				}
				if(row["question_id"].ToString()!="")
				{
					model.question_id=int.Parse(row["question_id"].ToString());
				}
				if(row["options_id"].ToString()!="")
				{
					model.options_id=int.Parse(row["options_id"].ToString());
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
			strSql.Append("select * FROM vote_feedback_question ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
