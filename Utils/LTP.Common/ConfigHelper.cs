using System.Configuration;

namespace LTP.Common
{
	/// <summary>
	/// 读取 appSettings
	/// </summary>
	public class ConfigHelper
	{
		/// <summary>
		/// 取整数配置, 没有或无效时为 0
		/// </summary>
		public static int GetConfigInt(string key)
		{
			int i;
			return int.TryParse(ConfigurationManager.AppSettings[key], out i) ? i : 0;
		}
	}
}
