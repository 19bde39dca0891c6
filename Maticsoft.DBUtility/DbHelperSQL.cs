using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;

namespace Maticsoft.DBUtility
{
	/// <summary>
	/// 数据访问抽象基础类
	/// </summary>
	public abstract class DbHelperSQL
	{
		private static string configText;
		private static DateTime configTime;
		/// <summary>
		/// 数据库连接字符串, appSettings 的 ConnectionString (~/database.config).
		/// 安装页在站点运行时改写 database.config, 而 Mono 不会因此重启站点, 所以文件变了就重新读取
		/// </summary>
		public static string connectionString
		{
			get
			{
				string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "database.config");
				if (!File.Exists(file)) return ConfigurationManager.AppSettings["ConnectionString"];
				DateTime time = File.GetLastWriteTimeUtc(file);
				if (configText == null || time != configTime)
				{
					XmlDocument xml = new XmlDocument();
					xml.Load(file);
					configText = xml.SelectSingleNode("//add[@key='ConnectionString']").Attributes["value"].Value;
					configTime = time;
				}
				return configText;
			}
		}

		#region 公用方法
		/// <summary>
		/// 得到最大值
		/// </summary>
		public static int GetMaxID(string FieldName, string TableName)
		{
			object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
			return obj == null ? 1 : int.Parse(obj.ToString());
		}
		/// <summary>
		/// 是否存在
		/// </summary>
		public static bool Exists(string strSql, params SqlParameter[] cmdParms)
		{
			object obj = GetSingle(strSql, cmdParms);
			return obj != null && Convert.ToInt32(obj) != 0;
		}
		#endregion

		#region  执行简单SQL语句
		/// <summary>
		/// 执行SQL语句，返回影响的记录数
		/// </summary>
		public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand cmd = new SqlCommand())
			{
				PrepareCommand(cmd, connection, SQLString, cmdParms);
				return cmd.ExecuteNonQuery();
			}
		}
		/// <summary>
		/// 执行一条计算查询结果语句，返回查询结果（object）, 空值返回 null
		/// </summary>
		public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand cmd = new SqlCommand())
			{
				PrepareCommand(cmd, connection, SQLString, cmdParms);
				object obj = cmd.ExecuteScalar();
				return (obj == null || obj == DBNull.Value) ? null : obj;
			}
		}
		/// <summary>
		/// 执行查询语句，返回DataSet
		/// </summary>
		public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand cmd = new SqlCommand())
			{
				PrepareCommand(cmd, connection, SQLString, cmdParms);
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds, "ds");
				return ds;
			}
		}
		private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
		{
			conn.Open();
			cmd.Connection = conn;
			cmd.CommandText = cmdText;
			cmd.CommandType = CommandType.Text;
			if (cmdParms != null)
			{
				foreach (SqlParameter parameter in cmdParms)
				{
					if (parameter.Value == null)
					{
						parameter.Value = DBNull.Value;
					}
					cmd.Parameters.Add(parameter);
				}
			}
		}
		#endregion

		#region 分页
		/// <summary>
		/// 按条件取出全部记录; strWhere 与 strOrder 可为空, 表可以是 (子查询) 别名
		/// </summary>
		public static DataTable SelectByFilter(string fields, string strWhere, string strOrder, string table)
		{
			return Query("select " + fields + " from " + table + Where(strWhere) + OrderBy(strOrder, "")).Tables[0];
		}
		/// <summary>
		/// 分页取出记录(页码从 1 开始)
		/// </summary>
		public static Pagers SelectByPager(string fields, string strWhere, string strOrder, int pageIndex, int pageSize, string table)
		{
			int total;
			DataTable dt = GetPage(pageSize, pageIndex, table, strWhere, strOrder, fields, out total).Tables[0];
			return new Pagers { MyData = dt, TotalRecords = total };
		}
		/// <summary>
		/// 分页取出记录; 最后两个参数不再使用
		/// </summary>
		public static Pagers SelectByPager(string fields, string strWhere, string strOrder, int pageIndex, int pageSize, string table, string unused1, string unused2)
		{
			return SelectByPager(fields, strWhere, strOrder, pageIndex, pageSize, table);
		}
		/// <summary>
		/// 分页取出记录, 总数由 total 带回
		/// </summary>
		public static DataSet Page(int pageSize, int pageIndex, string table, string strWhere, string strOrder, string fields, out int total)
		{
			return GetPage(pageSize, pageIndex, table, strWhere, strOrder, fields, out total);
		}
		/// <summary>
		/// 同上, 供以 ref 传入总数的调用者使用
		/// </summary>
		public static DataSet Page(int pageSize, int pageIndex, string table, string strWhere, string strOrder, string fields, ref int total, bool byRef = true)
		{
			return Page(pageSize, pageIndex, table, strWhere, strOrder, fields, out total);
		}
		/// <summary>
		/// 分页取出记录, 总数由 total 带回
		/// </summary>
		public static DataTable GetDataTableByPager(int pageSize, int pageIndex, string strOrder, string strWhere, string table, out int total)
		{
			return GetPage(pageSize, pageIndex, table, strWhere, strOrder, "*", out total).Tables[0];
		}
		/// <summary>
		/// 同上, 供以 ref 传入总数的调用者使用
		/// </summary>
		public static DataTable GetDataTableByPager(int pageSize, int pageIndex, string strOrder, string strWhere, string table, ref int total, bool byRef = true)
		{
			return GetDataTableByPager(pageSize, pageIndex, strOrder, strWhere, table, out total);
		}
		private static DataSet GetPage(int pageSize, int pageIndex, string table, string strWhere, string strOrder, string fields, out int total)
		{
			if (pageIndex < 1) pageIndex = 1;
			total = Convert.ToInt32(GetSingle("select count(*) from " + table + Where(strWhere)));
			string sql = "select * from (select " + fields + ",ROW_NUMBER() over(" + OrderBy(strOrder, "(select 0)") + ") as RowNumber from " + table + Where(strWhere)
				+ ") as PageTable where RowNumber between " + ((pageIndex - 1) * pageSize + 1) + " and " + (pageIndex * pageSize) + " order by RowNumber";
			return Query(sql);
		}
		private static string Where(string strWhere)
		{
			return string.IsNullOrEmpty(strWhere) || strWhere.Trim() == "" ? "" : " where " + strWhere;
		}
		/// <summary>
		/// 排序可写作 "order by X desc" 或 "X desc"
		/// </summary>
		private static string OrderBy(string strOrder, string def)
		{
			string order = (strOrder ?? "").Trim();
			if (order.StartsWith("order by", StringComparison.OrdinalIgnoreCase)) order = order.Substring(8).Trim();
			if (order == "") order = def;
			return order == "" ? "" : " order by " + order;
		}
		#endregion
	}
}
