using System;
using System.Text.RegularExpressions;

namespace Utils
{
	/// <summary>
	/// 杂项工具
	/// </summary>
	public class Utility
	{
		/// <summary>
		/// 是否全为数字 0-9; 空串视为数字(调用方以空串表示"未指定"), null 为 false
		/// </summary>
		public static bool IsNum(string s)
		{
			return s != null && Regex.IsMatch(s, "^[0-9]*$");
		}
		/// <summary>
		/// 生成优惠券密码(6 位数字)
		/// </summary>
		public static string GetCouponpass()
		{
			return CreateValidateNumber(6);
		}
		/// <summary>
		/// 数组降序排列 (购物车取第一项为最高运费)
		/// </summary>
		public static decimal[] sort(decimal[] arr)
		{
			if (arr != null)
			{
				Array.Sort(arr);
				Array.Reverse(arr);
			}
			return arr;
		}
		/// <summary>
		/// 生成指定位数的随机数字串
		/// </summary>
		public static string CreateValidateNumber(int len)
		{
			return Helper.RandomChars("0123456789", len);
		}
	}
}
