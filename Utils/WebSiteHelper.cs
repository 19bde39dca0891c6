using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Maticsoft.DBUtility;

namespace Utils
{
	/// <summary>
	/// 站点公用方法
	/// </summary>
	public class WebSiteHelper
	{
		#region ajax / 页面
		/// <summary>
		/// ajax 返回 {"data":body,"type":type}; type 为 dialog、alert 或 eval
		/// </summary>
		public static string GetJson(string body, string type)
		{
			return "{\"data\":" + Json.Quote(body) + ",\"type\":" + Json.Quote(type) + "}";
		}
		/// <summary>
		/// ajax 返回 {"data":...,"type":...,"error":...}
		/// </summary>
		public static string GetJson(Json json)
		{
			return "{\"data\":" + Json.Quote(json.data) + ",\"type\":" + Json.Quote(json.type) + ",\"error\":" + json.error + "}";
		}
		/// <summary>
		/// 执行站内页面(如 "~/ajaxpage/x.aspx?id=1"), 返回其输出的 HTML
		/// </summary>
		public static string LoadPageString(string url)
		{
			string path = url, query = string.Empty;
			int q = url.IndexOf('?');
			if (q >= 0)
			{
				path = url.Substring(0, q);
				query = url.Substring(q);
			}
			if (path.StartsWith("~")) path = VirtualPathUtility.ToAbsolute(path);
			using (StringWriter writer = new StringWriter())
			{
				HttpContext.Current.Server.Execute(path + query, writer);
				return writer.ToString();
			}
		}
		/// <summary>
		/// 读取模板文件(UTF-8), 将 {key} 替换为对应的值
		/// </summary>
		public static string LoadTemplate(string virtualPath, NameValueCollection values)
		{
			string text = File.ReadAllText(HttpContext.Current.Server.MapPath(virtualPath), Encoding.UTF8);
			foreach (string key in values.AllKeys)
			{
				text = text.Replace("{" + key + "}", values[key] ?? string.Empty);
			}
			return text;
		}
		/// <summary>
		/// 取 BasePage.SetRefer 保存的地址(Cookie "refer"), 没有时返回首页
		/// </summary>
		public static string GetReferUrl()
		{
			string url = CookieHelper.GetCookieValue("refer");
			return url.Length > 0 ? url : "/index.aspx";
		}
		/// <summary>
		/// 分页链接; url 中的 {0} 替换为页码(没有 {0} 时页码接在 url 后)
		/// </summary>
		public static string GetPagerHtml(int pageSize, int totalRecords, int pageIndex, string url)
		{
			if (pageSize <= 0) return string.Empty;
			int pageCount = (totalRecords + pageSize - 1) / pageSize;
			if (pageCount <= 1) return string.Empty;
			pageIndex = Math.Max(1, Math.Min(pageIndex, pageCount));
			int start = Math.Max(1, pageIndex - 5);
			int end = Math.Min(pageCount, start + 9);
			start = Math.Max(1, end - 9);
			StringBuilder sb = new StringBuilder("<ul class=\"paginator\">");
			if (pageIndex > 1) sb.Append(PagerItem(url, pageIndex - 1, "上一页", "prev"));
			if (start > 1) sb.Append(PagerItem(url, 1, "1", null)).Append(start > 2 ? "<li>...</li>" : "");
			for (int i = start; i <= end; i++)
			{
				sb.Append(i == pageIndex ? "<li class=\"current\">" + i + "</li>" : PagerItem(url, i, i.ToString(), null));
			}
			if (end < pageCount) sb.Append(end < pageCount - 1 ? "<li>...</li>" : "").Append(PagerItem(url, pageCount, pageCount.ToString(), null));
			if (pageIndex < pageCount) sb.Append(PagerItem(url, pageIndex + 1, "下一页", "next"));
			return sb.Append("</ul>").ToString();
		}
		private static string PagerItem(string url, int page, string text, string css)
		{
			string href = url.Contains("{0}") ? url.Replace("{0}", page.ToString()) : url + page;
			return "<li" + (css == null ? "" : " class=\"" + css + "\"") + "><a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\">" + text + "</a></li>";
		}
		#endregion

		#region 团购 / 支付
		/// <summary>
		/// 折扣, 如 "8.5折"(现价/原价*10, 保留一位小数); 原价不大于 0 时为 "10折"
		/// </summary>
		public static string GetDiscount(decimal marketPrice, decimal teamPrice)
		{
			if (marketPrice <= 0) return "10折";
			return Math.Round(teamPrice * 10 / marketPrice, 1).ToString("0.#", CultureInfo.InvariantCulture) + "折";
		}
		/// <summary>
		/// 订单 Service 字段转为支付方式
		/// </summary>
		public static PayType GetPayType(string service)
		{
			PayType type;
			if (service != null && Enum.TryParse(service.Trim(), true, out type) && Enum.IsDefined(typeof(PayType), type)) return type;
			return PayType.other;
		}
		/// <summary>
		/// 支付方式的中文名称
		/// </summary>
		public static string GetPayCnName(PayType type)
		{
			switch (type)
			{
				case PayType.alipay: return "支付宝";
				case PayType.tenpay: return "财付通";
				case PayType.yeepay: return "易宝";
				case PayType.chinabank: return "网银在线";
				case PayType.credit: return "余额付款";
				case PayType.cash: return "线下支付";
				case PayType.chinamobilepay: return "中国移动";
				default: return "其他";
			}
		}
		/// <summary>
		/// 公告 JSON {"城市id":"公告",...} 转为集合, "0" 为全部城市; 不是 JSON 对象时整段作为 "0" 的公告
		/// </summary>
		public static NameValueCollection BulletinJsonToList(string json)
		{
			NameValueCollection list = new NameValueCollection();
			if (string.IsNullOrEmpty(json) || json.Trim().Length == 0) return list;
			string s = json.Trim();
			try
			{
				if (s[0] != '{') throw new FormatException();
				int i = 1;
				while (true)
				{
					SkipSpace(s, ref i);
					if (s[i] == '}') break;
					string key = ReadString(s, ref i);
					SkipSpace(s, ref i);
					if (s[i++] != ':') throw new FormatException();
					SkipSpace(s, ref i);
					string value;
					if (s[i] == '"') value = ReadString(s, ref i);
					else
					{
						int j = i;
						while (s[i] != ',' && s[i] != '}') i++;
						value = s.Substring(j, i - j).Trim();
						if (value == "null") value = string.Empty;
					}
					list[key] = value;
					SkipSpace(s, ref i);
					if (s[i] == ',') i++;
					else if (s[i] != '}') throw new FormatException();
				}
			}
			catch (Exception)
			{
				list.Clear();
				list.Add("0", json);
			}
			return list;
		}
		private static void SkipSpace(string s, ref int i)
		{
			while (char.IsWhiteSpace(s[i])) i++;
		}
		private static string ReadString(string s, ref int i)
		{
			if (s[i++] != '"') throw new FormatException();
			StringBuilder sb = new StringBuilder();
			while (s[i] != '"')
			{
				char c = s[i++];
				if (c != '\\') { sb.Append(c); continue; }
				c = s[i++];
				switch (c)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
					default: sb.Append(c); break;
				}
			}
			i++;
			return sb.ToString();
		}
		#endregion

		#region 短信
		/// <summary>
		/// 发送短信: 以 SOAP 1.1 调用短信服务 SendSMS(username, password, context, receivephone);
		/// 服务地址取 appSettings "DallaVan_Web_DallaVanSMS_parametersOperate". 失败返回 false
		/// </summary>
		/// <param name="user">短信帐号</param>
		/// <param name="pass">短信密码</param>
		/// <param name="mobiles">手机号, 逗号分隔</param>
		/// <param name="content">内容</param>
		public static bool SendSms(string user, string pass, string mobiles, string content)
		{
			const string ns = "http://sms.dallavan.example/";
			try
			{
				string url = ConfigurationManager.AppSettings["DallaVan_Web_DallaVanSMS_parametersOperate"];
				if (string.IsNullOrEmpty(url)) url = "http://sms.dallavan.example/service.asmx";
				string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
					+ "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
					+ "<soap:Body><SendSMS xmlns=\"" + ns + "\">"
					+ "<username>" + SecurityElement.Escape(user ?? "") + "</username>"
					+ "<password>" + SecurityElement.Escape(pass ?? "") + "</password>"
					+ "<context>" + SecurityElement.Escape(content ?? "") + "</context>"
					+ "<receivephone>" + SecurityElement.Escape(mobiles ?? "") + "</receivephone>"
					+ "</SendSMS></soap:Body></soap:Envelope>";
				string result;
				using (WebClient client = new WebClient())
				{
					client.Encoding = Encoding.UTF8;
					client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
					client.Headers["SOAPAction"] = "\"" + ns + "SendSMS\"";
					result = client.UploadString(url, "POST", body);
				}
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(result);
				XmlNodeList nodes = doc.GetElementsByTagName("SendSMSResult", ns);
				return nodes.Count > 0 && XmlConvert.ToBoolean(nodes[0].InnerText.Trim());
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		#region 备份 / 恢复
		/// <summary>
		/// 备份全部数据表到 ~/backup/all_yyyyMMddHHmmss.sql
		/// </summary>
		public static void BackUpAll()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataRow row in DbHelperSQL.Query("select name from sysobjects where xtype='U' order by name").Tables[0].Rows)
			{
				BackUpTable(row[0].ToString(), sb);
			}
			WriteBackup("all", sb);
		}
		/// <summary>
		/// 备份一个数据表到 ~/backup/表名_yyyyMMddHHmmss.sql
		/// </summary>
		public static void BackUpSingle(string tableName)
		{
			StringBuilder sb = new StringBuilder();
			BackUpTable(tableName, sb);
			WriteBackup(tableName, sb);
		}
		/// <summary>
		/// 恢复数据: 参数为备份文件路径或 SQL 脚本; 脚本按单独一行的 GO 分批执行. 成功返回 true
		/// </summary>
		public static bool Restore(string pathOrSql)
		{
			try
			{
				string script = pathOrSql;
				if (pathOrSql.IndexOf('\n') < 0 && File.Exists(pathOrSql)) script = File.ReadAllText(pathOrSql, Encoding.UTF8);
				foreach (string batch in Regex.Split(script, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					if (batch.Trim().Length > 0) DbHelperSQL.ExecuteSql(batch);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// 一个表的恢复脚本: delete 后逐行 insert (自增列前后加 SET IDENTITY_INSERT), 以 GO 结束
		/// </summary>
		private static void BackUpTable(string table, StringBuilder sb)
		{
			string name = "[" + table.Replace("]", "]]") + "]";
			sb.Append("delete from ").Append(name).Append(";\r\n");
			using (SqlConnection conn = new SqlConnection(DbHelperSQL.connectionString))
			using (SqlCommand cmd = new SqlCommand("select * from " + name, conn))
			{
				conn.Open();
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					bool identity = false;
					DataTable schema = reader.GetSchemaTable();
					if (schema != null)
					{
						foreach (DataRow col in schema.Rows)
						{
							foreach (string flag in new string[] { "IsIdentity", "IsAutoIncrement" })
							{
								if (schema.Columns.Contains(flag) && col[flag] is bool && (bool)col[flag]) identity = true;
							}
						}
					}
					string[] cols = new string[reader.FieldCount];
					for (int i = 0; i < cols.Length; i++) cols[i] = "[" + reader.GetName(i).Replace("]", "]]") + "]";
					string insert = "insert into " + name + " (" + string.Join(",", cols) + ") values (";
					bool any = false;
					while (reader.Read())
					{
						if (!any && identity) sb.Append("SET IDENTITY_INSERT ").Append(name).Append(" ON;\r\n");
						any = true;
						sb.Append(insert);
						for (int i = 0; i < cols.Length; i++)
						{
							if (i > 0) sb.Append(',');
							sb.Append(SqlLiteral(reader.GetValue(i)));
						}
						sb.Append(");\r\n");
					}
					if (any && identity) sb.Append("SET IDENTITY_INSERT ").Append(name).Append(" OFF;\r\n");
				}
			}
			sb.Append("GO\r\n");
		}
		private static string SqlLiteral(object value)
		{
			if (value == null || value == DBNull.Value) return "NULL";
			if (value is string) return "N'" + ((string)value).Replace("'", "''") + "'";
			if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			if (value is bool) return (bool)value ? "1" : "0";
			if (value is byte[]) return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
			if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			TypeCode code = Type.GetTypeCode(value.GetType());
			if (code >= TypeCode.SByte && code <= TypeCode.Decimal) return Convert.ToString(value, CultureInfo.InvariantCulture);
			return "N'" + value.ToString().Replace("'", "''") + "'";
		}
		private static void WriteBackup(string name, StringBuilder sb)
		{
			string dir = HttpContext.Current.Server.MapPath("~/backup");
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".sql"), sb.ToString(), new UTF8Encoding(false));
		}
		#endregion
	}
}
