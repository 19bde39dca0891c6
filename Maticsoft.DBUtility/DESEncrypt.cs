using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Maticsoft.DBUtility
{
	/// <summary>
	/// DES 加密/解密; 密文为十六进制, 可直接放进 URL
	/// </summary>
	public class DESEncrypt
	{
		/// <summary>
		/// 加密数据
		/// </summary>
		public static string Encrypt(string Text, string sKey)
		{
			byte[] input = Encoding.UTF8.GetBytes(Text);
			byte[] output = Transform(input, sKey, true);
			StringBuilder ret = new StringBuilder();
			foreach (byte b in output)
			{
				ret.AppendFormat("{0:X2}", b);
			}
			return ret.ToString();
		}
		/// <summary>
		/// 解密数据
		/// </summary>
		public static string Decrypt(string Text, string sKey)
		{
			byte[] input = new byte[Text.Length / 2];
			for (int x = 0; x < input.Length; x++)
			{
				input[x] = Convert.ToByte(Text.Substring(x * 2, 2), 16);
			}
			return Encoding.UTF8.GetString(Transform(input, sKey, false));
		}
		private static byte[] Transform(byte[] input, string sKey, bool encrypt)
		{
			using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sKey));
				byte[] key = new byte[8];
				Array.Copy(hash, key, 8);
				des.Key = key;
				des.IV = key;
				MemoryStream ms = new MemoryStream();
				using (CryptoStream cs = new CryptoStream(ms, encrypt ? des.CreateEncryptor() : des.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(input, 0, input.Length);
				}
				return ms.ToArray();
			}
		}
	}
}
