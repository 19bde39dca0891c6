using System;
using System.Data;
using System.IO;

namespace Utils
{
	/// <summary>
	/// 文件相关
	/// </summary>
	public class FileHelper
	{
		/// <summary>
		/// 目录下的文件, 按修改时间倒序(最新在前). 列: name(文件名) string, size(字节) long, time(修改时间) DateTime;
		/// 目录不存在时返回空数组
		/// </summary>
		public static DataRow[] GetFilesByTime(string dir)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("name", typeof(string));
			dt.Columns.Add("size", typeof(long));
			dt.Columns.Add("time", typeof(DateTime));
			if (Directory.Exists(dir))
			{
				foreach (FileInfo file in new DirectoryInfo(dir).GetFiles())
				{
					dt.Rows.Add(file.Name, file.Length, file.LastWriteTime);
				}
			}
			return dt.Select("", "time desc");
		}
	}
}
