using System;
using System.Text;
using System.Web;

namespace Utils
{
	/// <summary>
	/// Cookie 读写; 值按 UTF-8 做 URL 编码, 中文可安全保存
	/// </summary>
	public class CookieHelper
	{
		/// <summary>
		/// 读取 Cookie 值, 不存在时返回空串; 本次请求中已写入的值优先
		/// </summary>
		public static string GetCookieValue(string name)
		{
			HttpContext context = HttpContext.Current;
			if (context == null) return string.Empty;
			HttpCookie cookie = Array.IndexOf(context.Response.Cookies.AllKeys, name) >= 0
				? context.Response.Cookies[name] : context.Request.Cookies[name];
			if (cookie == null || cookie.Value == null) return string.Empty;
			if (cookie.Expires != DateTime.MinValue && cookie.Expires < DateTime.Now) return string.Empty;
			return HttpUtility.UrlDecode(cookie.Value, Encoding.UTF8);
		}
		/// <summary>
		/// 写入会话 Cookie
		/// </summary>
		public static void SetCookie(string name, string value)
		{
			SetCookie(name, value, DateTime.MinValue);
		}
		/// <summary>
		/// 写入 Cookie, 指定过期时间
		/// </summary>
		public static void SetCookie(string name, string value, DateTime expires)
		{
			HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(value ?? string.Empty, Encoding.UTF8));
			cookie.Path = "/";
			if (expires != DateTime.MinValue) cookie.Expires = expires;
			HttpContext.Current.Response.Cookies.Set(cookie);
		}
	}
}
