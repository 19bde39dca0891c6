using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace Utils
{
	/// <summary>
	/// 数据库访问(与 DbHelperSQL 同一连接字符串), 一个实例共用一个连接, 用完 Dispose
	/// </summary>
	public class DallaVanDataBase : IDisposable
	{
		private readonly SqlConnection conn;

		/// <param name="transaction">是否使用事务(调用方都传 false, 未实现)</param>
		public DallaVanDataBase(bool transaction)
		{
			conn = new SqlConnection(DbHelperSQL.connectionString);
		}
		/// <summary>
		/// 执行查询, 返回 DataTable
		/// </summary>
		public DataTable SqlExecDatatable(string sql)
		{
			if (conn.State != ConnectionState.Open) conn.Open();
			DataTable dt = new DataTable();
			using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
			{
				da.Fill(dt);
			}
			return dt;
		}
		/// <summary>
		/// 执行查询, 返回第一行; 没有记录时返回 null
		/// </summary>
		public DataRowObject SqlExecDataRow(string sql)
		{
			DataTable dt = SqlExecDatatable(sql);
			return dt.Rows.Count == 0 ? null : new DataRowObject(dt.Rows[0]);
		}
		/// <summary>
		/// 关闭连接
		/// </summary>
		public void Dispose()
		{
			conn.Dispose();
		}
	}
}
