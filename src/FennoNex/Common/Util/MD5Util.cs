/*
 * Computes MD5 digests of strings as hex text in several shapes. GetMD5 hashes in a caller-chosen
 * encoding and returns 32 upper-case hex digits. SignTopRequest hashes UTF-8 and returns 32
 * lower-case digits. The two FormsAuthentication methods return all 32 upper-case digits or a
 * 16-digit slice of them. SignUtils and GopayResponseHandler lower-case GetMD5's result before
 * comparing.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Web.Security;

namespace FennoNex.Common.Util
{
    public class MD5Util
    {
        /// <summary>
        /// MD5 加密字符串
        /// </summary>
        /// <param name="encypStr"></param>
        /// <returns></returns>
        public static string GetMD5(String encypStr, string charset)
        {
            string retStr;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] inputBytes;
            byte[] outputBytes;
            try
            {
                // An unknown charset name, or a null one, throws here and the catch falls back to
                // GB2312. A null encypStr throws again inside the catch.
                inputBytes = Encoding.GetEncoding(charset).GetBytes(encypStr);
            }
            catch
            {
                inputBytes = Encoding.GetEncoding("GB2312").GetBytes(encypStr);
            }
            outputBytes = md5.ComputeHash(inputBytes);
            md5.Dispose();
            retStr = System.BitConverter.ToString(outputBytes);
            // BitConverter gives text like "0A-FF-..."; with the dashes dropped, the 16-byte hash
            // becomes 32 hex characters.
            retStr = retStr.Replace("-", "").ToUpper();
            return retStr;
        }
        public static string SignTopRequest(string code)
        {
            MD5 md5 = MD5.Create();

            byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(code));
            md5.Dispose();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Format "x" drops a leading zero, so byte 0x0A gives "a". The padding turns that
                // into "0a", keeping two digits per byte.
                string item = hash[i].ToString("x");
                if (item.Length == 1) sb.Append("0");
                sb.Append(item);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 16位MD5
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string CreateMD5(string code)
        {
            // Substring(8, 16) keeps characters 8 through 23 of the 32-digit hash, which are its
            // middle 16 digits.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(code, "MD5").ToUpper().Substring(8, 16);
        }

        public static string Create32MD5(string code)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(code, "MD5").ToUpper();
        }

    }
}
