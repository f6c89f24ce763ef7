/*
 * Converts loosely typed values by parsing their string form, and falls back to a default value
 * instead of throwing.
 */
using System;

namespace FennoNex.Framework.Common
{
    /// <summary>
    /// 类型转换,值缺失或无法转换时返回默认值
    /// </summary>
    public class ConvertHelper
    {
        public static string ToString(object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        public static bool ToBoolean(object obj)
        {
            bool result;
            // Null, anything other than true or false (in any case), and "false" itself all give
            // false.
            return bool.TryParse(ToString(obj), out result) && result;
        }

        public static int ToInt32(object obj)
        {
            int result;
            // Null, overflowing text or a decimal such as "1.5" all give 0.
            return int.TryParse(ToString(obj), out result) ? result : 0;
        }

        public static DateTime ToDateTime(object obj)
        {
            DateTime result;
            // Parsing follows the current culture, and a failure gives DateTime.MinValue.
            return DateTime.TryParse(ToString(obj), out result) ? result : DateTime.MinValue;
        }
    }
}
