using System.Data;

namespace Utils
{
	/// <summary>
	/// DataRow 的包装, 带类型转换(列名不区分大小写)
	/// </summary>
	public class DataRowObject
	{
		private readonly DataRow row;
		public DataRowObject(DataRow row)
		{
			this.row = row;
		}
		/// <summary>
		/// 列值
		/// </summary>
		public object this[string column]
		{
			get { return row[column]; }
		}
		/// <summary>
		/// 列值转为整数, 空值为 0
		/// </summary>
		public int ToInt(string column)
		{
			return Helper.GetInt(row[column], 0);
		}
		/// <summary>
		/// 列值转为 decimal, 空值为 0
		/// </summary>
		public decimal ToDecimal(string column)
		{
			return Helper.GetDecimal(row[column], 0);
		}
	}
}
