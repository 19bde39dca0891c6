using System.Text;

namespace Utils
{
	/// <summary>
	/// ajax 返回的 JSON 对象 {"data":..., "type":..., "error":...}
	/// </summary>
	public class Json
	{
		public string data;
		public string type;
		public int error;
		public Json(string data, string type)
		{
			this.data = data;
			this.type = type;
		}
		/// <summary>
		/// 字符串转为带引号并转义的 JSON 字符串
		/// </summary>
		public static string Quote(string s)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in s ?? "")
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20 || c == '\u2028' || c == '\u2029') sb.AppendFormat("\\u{0:x4}", (int)c);
						else sb.Append(c);
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}
}
