using System;
using System.Web;
using System.Web.Caching;

namespace LTP.Common
{
	/// <summary>
	/// 缓存(HttpRuntime.Cache)
	/// </summary>
	public class DataCache
	{
		/// <summary>
		/// 获取缓存对象, 没有时返回 null
		/// </summary>
		public static object GetCache(string CacheKey)
		{
			return HttpRuntime.Cache[CacheKey];
		}
		/// <summary>
		/// 设置缓存对象(null 和到期时间已过的不缓存: Mono 的缓存计时器处理立即过期的项时会使进程崩溃)
		/// </summary>
		public static void SetCache(string CacheKey, object objObject, DateTime absoluteExpiration, TimeSpan slidingExpiration)
		{
			if (objObject == null || absoluteExpiration <= DateTime.Now) return;
			HttpRuntime.Cache.Insert(CacheKey, objObject, null, absoluteExpiration, slidingExpiration);
		}
	}
}
