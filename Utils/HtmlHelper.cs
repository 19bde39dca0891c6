using System.Data;
using System.Text;
using System.Web;

namespace Utils
{
	/// <summary>
	/// HTML 生成
	/// </summary>
	public class HtmlHelper
	{
		/// <summary>
		/// 生成 select 下拉框; 值或文本等于 selected 的项为选中项, id/cssClass 为空时不输出该属性
		/// </summary>
		public static string AppendSelectControl(string id, string name, string cssClass, DataTable data, string textField, string valueField, string selected)
		{
			StringBuilder sb = new StringBuilder("<select");
			if (!string.IsNullOrEmpty(id)) sb.Append(" id=\"").Append(HttpUtility.HtmlAttributeEncode(id)).Append('"');
			sb.Append(" name=\"").Append(HttpUtility.HtmlAttributeEncode(name)).Append('"');
			if (!string.IsNullOrEmpty(cssClass)) sb.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(cssClass)).Append('"');
			sb.Append('>');
			if (data != null)
			{
				foreach (DataRow row in data.Rows)
				{
					string text = row[textField].ToString();
					string value = row[valueField].ToString();
					sb.Append("<option value=\"").Append(HttpUtility.HtmlAttributeEncode(value)).Append('"');
					if (selected != null && (value == selected || text == selected)) sb.Append(" selected=\"selected\"");
					sb.Append('>').Append(HttpUtility.HtmlEncode(text)).Append("</option>");
				}
			}
			return sb.Append("</select>").ToString();
		}
	}
}
