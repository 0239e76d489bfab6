/*
 * Static helpers that turn a string into an MD5 hex digest in three forms: 16 uppercase
 * characters, 32 uppercase and 32 lowercase. The 16-character form encodes the string with
 * Encoding.Default and the others with UTF-8. For non-ASCII input, its characters therefore need
 * not match a slice of the 32-character digests.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace MarketingAdministrationCommon.Common
{
    public class Md5Secret
    {
        /// <summary>
        /// C#中16位md5大写加密
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <returns></returns>
        public static string Md5EncryptBy16Bit(string sourceStr)
        {
            var md5 = new MD5CryptoServiceProvider();
            // Formats only bytes 4 through 11 of the 16-byte hash as dash-separated uppercase
            // pairs, giving 16 characters once dashes are removed.
            var result = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(sourceStr)), 4, 8);//16位加密  
            result = result.Replace("-", "");
            return result;
        }

        /// <summary>
        /// C#中32位md5大写加密
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <returns></returns>
        public static string Md5EncryptBy32Bit(string sourceStr)
        {
            string str = sourceStr;
            MD5 md5Hash = MD5.Create();
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(str));
            // "X2" writes each of the 16 bytes as two uppercase hex digits, giving 32 characters.
            return data.Aggregate("", (current, t) => current + t.ToString("X2"));
        }

        /// <summary>
        /// C#中32位md5小写加密
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <returns></returns>
        public static string Md5HexEncryptBy32Bit(string sourceStr)
        {
            string str = sourceStr;
            MD5 md5Hash = MD5.Create();
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(str));
            // Same as the uppercase form except "x2" yields lowercase digits.
            return data.Aggregate("", (current, t) => current + t.ToString("x2"));
        }
    }
}
