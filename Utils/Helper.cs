using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Utils
{
	/// <summary>
	/// 通用转换辅助类: null、DBNull、空串或无法转换时返回默认值
	/// </summary>
	public class Helper
	{
		private static readonly RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

		/// <summary>
		/// 转换为整数
		/// </summary>
		public static int GetInt(object value, int def)
		{
			if (value == null || value == DBNull.Value) return def;
			string s = value as string;
			if (s != null)
			{
				int i;
				return int.TryParse(s.Trim(), out i) ? i : def;
			}
			try { return Convert.ToInt32(value); }
			catch { return def; }
		}
		/// <summary>
		/// 转换为字符串
		/// </summary>
		public static string GetString(object value, string def)
		{
			if (value == null || value == DBNull.Value) return def;
			string s = value.ToString();
			return s.Length == 0 ? def : s;
		}
		/// <summary>
		/// 转换为 decimal
		/// </summary>
		public static decimal GetDecimal(object value, decimal def)
		{
			if (value == null || value == DBNull.Value) return def;
			string s = value as string;
			if (s != null)
			{
				decimal d;
				return decimal.TryParse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : def;
			}
			try { return Convert.ToDecimal(value); }
			catch { return def; }
		}
		/// <summary>
		/// 转换为日期
		/// </summary>
		public static DateTime GetDateTime(string value, DateTime def)
		{
			DateTime d;
			return (value != null && DateTime.TryParse(value.Trim(), out d)) ? d : def;
		}
		/// <summary>
		/// 转换为布尔值: true/1/y/yes/on 为真, false/0/n/no/off 为假
		/// </summary>
		public static bool GetBool(string value, bool def)
		{
			switch ((value ?? "").Trim().ToLowerInvariant())
			{
				case "true": case "1": case "y": case "yes": case "on": return true;
				case "false": case "0": case "n": case "no": case "off": return false;
				default: return def;
			}
		}
		/// <summary>
		/// 随机字符串(小写字母+数字)
		/// </summary>
		public static string GetRandomString(int length)
		{
			return RandomChars("abcdefghijklmnopqrstuvwxyz0123456789", length);
		}
		/// <summary>
		/// 从给定字符集中取随机字符
		/// </summary>
		internal static string RandomChars(string chars, int length)
		{
			StringBuilder sb = new StringBuilder(length);
			int limit = 256 - 256 % chars.Length;
			byte[] b = new byte[1];
			while (sb.Length < length)
			{
				rng.GetBytes(b);
				if (b[0] < limit) sb.Append(chars[b[0] % chars.Length]);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Unix 时间戳(秒), 本地时间按本地时区换算
		/// </summary>
		public static long GetTimeFix(DateTime time)
		{
			return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}
		/// <summary>
		/// 按字节长度截取字符串(汉字算 2 个字节)
		/// </summary>
		public static string SubString(string s, int len)
		{
			if (string.IsNullOrEmpty(s)) return string.Empty;
			int n = 0;
			for (int i = 0; i < s.Length; i++)
			{
				n += s[i] > 0x7f ? 2 : 1;
				if (n > len) return s.Substring(0, i);
			}
			return s;
		}
		/// <summary>
		/// 对象的全部公共属性转为 名称-值 集合(名称不区分大小写, null 为空串)
		/// </summary>
		public static NameValueCollection GetObjectProtery(object model)
		{
			NameValueCollection list = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
			if (model == null) return list;
			foreach (PropertyInfo p in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (p.GetIndexParameters().Length > 0) continue;
				list[p.Name] = ValueToString(p.GetValue(model, null));
			}
			return list;
		}
		/// <summary>
		/// DataTable 的一行转为 列名-值 集合(列名不区分大小写); 行不存在时返回空集合
		/// </summary>
		public static NameValueCollection GetObjectProteryByDataTable(DataTable dt, int rowIndex)
		{
			NameValueCollection list = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
			if (dt == null || rowIndex < 0 || rowIndex >= dt.Rows.Count) return list;
			foreach (DataColumn col in dt.Columns)
			{
				list[col.ColumnName] = ValueToString(dt.Rows[rowIndex][col]);
			}
			return list;
		}
		private static string ValueToString(object value)
		{
			if (value == null || value == DBNull.Value) return string.Empty;
			if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
			return value.ToString();
		}
	}
}
