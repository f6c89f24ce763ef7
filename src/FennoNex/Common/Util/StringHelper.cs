/*
 * Static helpers for validating user input, generating random codes and converting or trimming
 * values. Most validators are a single regex or length check that returns a bool. CreateCode,
 * BuildRandomStr and CreateRandomNum draw from a RNGCryptoServiceProvider, the last two through
 * NextRandomInt, which reduces four random bytes to a range. Apart from the password and user-name
 * checks, the string checks dereference their argument, so a null string throws rather than
 * returning false.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;


namespace FennoNex.Common.Util
{
    public class StringHelper
    {  
        /// <summary>
        /// 验证密码是否合法（密码必须大于六位）
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool IsValidatedPassword(string pwd)
        {
            // Six characters already pass; null returns false.
            if (pwd != null && pwd.Length >= 6)
            {
                return true;
            }
            return false;
        }      

        /// <summary>
        /// 验证用户名是否合法
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool IsValidatedUserName(string userName)
        {
            if (userName != null && userName.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 验证是否为Boolean类型
        /// </summary>
        /// <param name="validatedString"></param>
        /// <returns></returns>
        public static bool IsBoolean(string validatedString)
        {
            // Case-insensitive, so "TRUE" and "false" pass, but " true" with a leading space does
            // not.
            return (validatedString.ToUpper() == bool.TrueString.ToUpper() || validatedString.ToUpper() == bool.FalseString.ToUpper());
        }
        /// <summary>
        /// 验证是否为数值类型
        /// </summary>
        /// <param name="validatedString"></param>
        /// <returns></returns>
        public static bool IsNumeric(string validatedString)
        {
            // \G anchors the match at the start, so the whole string must be digits with an
            // optional fraction: "12" and "12.5" pass, "12." and "-3" do not.
            return Regex.IsMatch(validatedString, @"\G\d+(\.\d+)?$");
        }

        /// <summary>
        /// 验证是否为整数类型
        /// </summary>
        /// <param name="validatedString"></param>
        /// <returns></returns>
        public static bool IsDigits(string validatedString)
        {
            // Only unsigned digit strings pass, so "007" is true and "+7" is false; length is
            // unbounded, so a true result does not mean the value fits in an int.
            return Regex.IsMatch(validatedString, @"\G\d+$");
        }
        /// <summary>
        /// 验证是否为日期类型
        /// </summary>
        /// <param name="validatedString"></param>
        /// <returns></returns>
        public static bool IsDateTime(string validatedString)
        {
            // Only digit counts are checked, not ranges, so month 13 or hour 99 still matches; the
            // space before the time is optional.
            return Regex.IsMatch(validatedString, @"^(\d{4})\-(\d{1,2})\-(\d{1,2})\s*(\d{1,2}):(\d{1,2}):(\d{1,2})$");
        }

        /// <summary>
        /// 生成六位短信验证码
        /// </summary>
        public static string CreateCode()
        {
            string Code = "";
            using (RNGCryptoServiceProvider RandomCode = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < 6; i++)
                {
                    RandomCode.GetBytes(buffer);
                    // Each digit comes from a fresh 32-bit value taken modulo 10, so the code can
                    // start with zero and is kept as text.
                    int val = (int)(BitConverter.ToUInt32(buffer, 0) % 10);
                    Code += val.ToString();
                }
            }
            return Code;

        }
        /// <summary>
        /// 生成指定位数字符串
        /// </summary>
        /// <param name="length">字符串长度</param>
        public static string BuildRandomStr(int length)
        {
            string reval = string.Empty;
            int val;
            using (RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider())
            {
                // val lies in 0 to int.MaxValue - 1, so it has at most ten digits.
                val = NextRandomInt(rand, int.MaxValue);
            }
            reval = val.ToString();

            // Example: val 48213 with length 8 gives gv 3 and "00048213"; with length 3 it gives
            // "482".
            int gv = length - reval.Length;
            if (gv < 0)
            {
                reval = reval.Substring(0, length);
            }
            else if (gv > 0)
            {
                for (; gv > 0; gv--)
                {
                    reval = reval.Insert(0, "0");
                }
            }
            return reval;
        }

        public static decimal ToDecimal(object objdecimal)
        {
            return ToDecimal(objdecimal, 0);
        }
        public static decimal ToDecimal(object objdecimal, decimal defaultValue)
        {
            // null and any value Convert.ToDecimal rejects, such as "abc" or DBNull, both end in
            // defaultValue.
            if (objdecimal == null)
                return defaultValue;

            try
            {
                return System.Convert.ToDecimal(objdecimal);
            }
            catch
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// 去重
        /// </summary>
        /// <param name="numCount"></param>
        /// <returns></returns>
        public static string CreateRandomNum(int numCount)
        {
            string allCode = "a,1,b,2,c,3,d,4,e,5,f,6,g,7,h,8,i,9,j,a,k,b,l,2,m,c,n,3,o,d,p,4,q,e,r,5,s,f,t,6,u,g,v,7,w,h,x,8,y,i,z,9,A,j,B,a,C,k,D,b,E,l,F,2,G,m,H,c,I,n,J,3,K,o,L,d,M,p,N,4,O,q,P,e,Q,r,R,5,S,s,T,f,U,t,V,6,W,u,X,g,Y,v,Z,7";
            string[] allCodeArray = allCode.Split(',');
            string result = string.Empty;
            int lastIndex = -1;
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                // A numCount of zero or less returns an empty string.
                for (int i = 0; i < numCount; i++)
                {
                    int index = NextRandomInt(random, allCodeArray.Length);
                    // Drawing the same index twice in a row restarts the whole code by recursion.
                    // Only indexes are compared, and several characters sit at more than one
                    // position, so the same character can still occur twice in a row.
                    if (lastIndex == index)
                    {
                        return CreateRandomNum(numCount);
                    }
                    lastIndex = index;
                    result += allCodeArray[lastIndex];
                }
            }
            return result;
        }

        private static int NextRandomInt(RandomNumberGenerator rng, int maxValue)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            // Reduces four random bytes to 0 through maxValue - 1, so the result always fits in an
            // int; a maxValue of zero throws DivideByZeroException.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }

        /// <summary>
        /// 根据字符长度切割字符串
        /// </summary>
        /// <param name="str">被切割的字符串</param>
        /// <param name="limitLength">限制切割长度</param>
        public static string CutStringToLimitLength(string str, int limitLength)
        {
            // Example: "abcdef" with limit 4 gives "abcd"; strings at or under the limit come back
            // unchanged.
            if (str.Length <= limitLength)
            {
                return str;
            }
            return str.Substring(0, limitLength);
        }

        /// <summary>
        /// 验证值是否在指定范围内
        /// </summary>
        /// <param name="amount">比较的值</param>
        /// <param name="maxValue">最大值</param>
        /// <param name="minValue">最小值</param>
        /// <returns></returns>
        public static bool ScopeValidation(object amount, object maxValue, object minValue,Type type)
        {
            // Types are matched by Name only; any type other than float, double, decimal and int
            // falls through and counts as in range.
            bool flag = true;
            if (type.Name.Equals(typeof(float).Name))
            {
                // Unboxing needs the exact boxed type, so passing a boxed int or double for float
                // throws InvalidCastException.
                float fAmount = (float)amount;
                float fMaxValue = (float)maxValue;
                float fMinValue = (float)minValue;
                // Both bounds are inclusive, and the parameter order is max before min.
                flag = fAmount >= fMinValue && fAmount <= fMaxValue;
            }
            else if (type.Name.Equals(typeof(Double).Name))
            {
                double dAmount = (double)amount;
                double dMaxValue = (double)maxValue;
                double dMinValue = (double)minValue;
                flag = dAmount >= dMinValue && dAmount <= dMaxValue;
            }
            else if (type.Name.Equals(typeof(Decimal).Name))
            {
                decimal decAmount = (decimal)amount;
                decimal decMaxValue = (decimal)maxValue;
                decimal decMinValue = (decimal)minValue;
                flag = decAmount >= decMinValue && decAmount <= decMaxValue;
            }
            else if (type.Name.Equals(typeof(int).Name))
            {
                int iAmount = (int)amount;
                int iMaxValue = (int)maxValue;
                int iMinValue = (int)minValue;
                flag = iAmount >= iMinValue && iAmount <= iMaxValue;
            }
            return flag;
        }
        /// <summary>
        /// 验证是否是合法的邮箱格式
        /// </summary>
        /// <param name="strEmail"></param>
        /// <returns></returns>
        public static bool IsEmailFormat(string strEmail)
        {
            // The domain is one or more dot-separated labels followed by a 2–6 letter suffix.
            return Regex.IsMatch(strEmail, @"^([\w-_]+(?:\.[\w-_]+)*)@((?:[a-zA-Z0-9]+(?:-[a-zA-Z0-9]+)*\.)+[a-zA-Z]{2,6})$");
        }
        /// <summary>
        /// 验证是否是合法的手机号码
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static bool IsPhoneNumber(string phone)
        {
            // Accepts exactly 11 digits starting with 13 or 15 whose third digit is neither 4 nor
            // 7.
            return Regex.IsMatch(phone, @"^(13|15)[0-35689][0-9]{8}$");
        }

        /// <summary>
        /// 验证字符串是只包含中文英文数字
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool ValidateEngligOrNumberSring(string text)
        {
            // Searches for any character outside ASCII letters, digits and the common CJK range
            // and negates the result, so an empty string returns true.
            return !Regex.IsMatch(text, @"[^0-9a-zA-Z\u4E00-\u9FA5]");
        }

        /// <summary>
        /// 验证字符串是英文
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool ValidateEngligSring(string text)
        {
            // Unlike the previous check this anchors the whole string and needs at least one
            // letter, so an empty string returns false.
            return Regex.IsMatch(text, @"^[a-zA-Z]+$");
        }

        /// <summary>
        /// 验证字符串在指定长度
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        public static bool IsSpecifiedLength(string inputStr,int minLength,int maxLength)
        {
            // Both limits are inclusive.
            return inputStr.Length >= minLength && inputStr.Length<=maxLength;
        }
        /// <summary>
        /// 切割字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sign"></param>
        /// <returns></returns>
        public static string[] SplitStrings(string str, string sign)
        {
            // StringSplitOptions.None keeps empty pieces: "a,,b" split on "," gives "a", "" and
            // "b".
            return str.Split(new string[]{sign}, StringSplitOptions.None);
        }
        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="dblnum"></param>
        /// <param name="numberprecision"></param>
        /// <returns></returns>
        public static double  GetRound(double dblnum, int numberprecision)
        {
            //修正对于借位的问题
            int changvalue = dblnum > 0 ? 5 : -5;
            // Scales so that the first dropped digit sits in the ones place, then adds ±5 to round
            // half away from zero: 1.25 with precision 1 gives 125 + 5 = 130.
            double tempvalue = Math.Truncate(dblnum * Math.Pow(10, numberprecision + 1)) + changvalue;
            // Dividing by ten and truncating drops that digit: 130 gives 13, then 1.3; -1.25 gives
            // -130, then -13 and -1.3.
            tempvalue = Math.Truncate(tempvalue / 10) / Math.Pow(10, numberprecision);
            return tempvalue;
        }
    }
}
