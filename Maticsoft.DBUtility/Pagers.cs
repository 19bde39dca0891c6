using System.Data;

namespace Maticsoft.DBUtility
{
	/// <summary>
	/// 一页数据及记录总数
	/// </summary>
	public class Pagers
	{
		/// <summary>
		/// 本页数据
		/// </summary>
		public DataTable MyData { get; set; }
		/// <summary>
		/// 记录总数
		/// </summary>
		public int TotalRecords { get; set; }
	}
}
