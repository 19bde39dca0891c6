using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback_input
	/// </summary>
	public partial class vote_feedback_input
	{
		public vote_feedback_input()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_feedback_input model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into vote_feedback_input(");
			strSql.Append("feedback_id,options_id,value)");
			strSql.Append(" values (");
			strSql.Append("@feedback_id,@options_id,@value)");
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@feedback_id", SqlDbType.Int,4),
					new SqlParameter("@options_id", SqlDbType.Int,4),
					new SqlParameter("@value", SqlDbType.NText)};
			parameters[0].Value = model.feedback_id;
			parameters[1].Value = model.options_id;
			parameters[2].Value = model.value;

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

		#endregion  BasicMethod
	}
}
