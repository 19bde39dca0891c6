using System;
using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// 邮件相关
	/// </summary>
	public class MailHelper
	{
		private static readonly Dictionary<string, string> loginUrls = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "qq.com", "http://mail.qq.com" },
			{ "vip.qq.com", "http://mail.qq.com" },
			{ "foxmail.com", "http://mail.qq.com" },
			{ "163.com", "http://mail.163.com" },
			{ "126.com", "http://mail.126.com" },
			{ "yeah.net", "http://www.yeah.net" },
			{ "sina.com", "http://mail.sina.com.cn" },
			{ "sina.cn", "http://mail.sina.com.cn" },
			{ "sohu.com", "http://mail.sohu.com" },
			{ "139.com", "http://mail.10086.cn" },
			{ "189.cn", "http://webmail.189.cn" },
			{ "yahoo.com.cn", "http://mail.cn.yahoo.com" },
			{ "yahoo.cn", "http://mail.cn.yahoo.com" },
			{ "gmail.com", "http://mail.google.com" },
			{ "hotmail.com", "http://www.hotmail.com" },
			{ "live.com", "http://www.hotmail.com" },
			{ "live.cn", "http://www.hotmail.com" },
		};

		/// <summary>
		/// 按邮箱域名取网页邮箱登录地址; 未知域名为 http://mail.域名, 无域名时为空串
		/// </summary>
		public static string GetEMailLoginUrl(string email)
		{
			int at = (email ?? "").LastIndexOf('@');
			if (at < 0 || at == email.Length - 1) return string.Empty;
			string domain = email.Substring(at + 1).Trim().ToLowerInvariant();
			string url;
			return loginUrls.TryGetValue(domain, out url) ? url : "http://mail." + domain;
		}
	}
}
