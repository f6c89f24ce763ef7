/*
 * Null becomes an empty string, and "O'Neil" becomes "O''Neil".
 */
namespace FennoNex.Framework.Common
{
    /// <summary>
    /// SQL安全处理
    /// </summary>
    public class SecurityUtil
    {
        /// <summary>
        /// 单引号加倍,使值可放入以单引号括起的SQL文本中
        /// </summary>
        public static string SecuritySql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    }
}
