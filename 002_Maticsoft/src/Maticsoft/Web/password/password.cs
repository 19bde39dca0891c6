/*
 * Hashes a password for storage by appending a fixed suffix and passing the result to
 * FormsAuthentication's MD5 hashing, which returns the digest as uppercase hexadecimal text.
 */
using System.Web.Security;

namespace Maticsoft.Web.password
{
    /// <summary>
    /// 密码的管理类
    /// </summary>
    public class PassWord
    {
        /// <summary>
        /// 对密码进行MD5加密
        /// </summary>
        /// <param name="password">要加密的密码</param>
        /// <returns>加密后的密码</returns>
        public static string MD5(string password)
        {
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password + "PASSWORD_SALT_PLACEHOLDER", "Md5");
        }
    }
}
