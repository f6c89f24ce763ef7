/*
 * Signs and checks requests with an MD5 digest over a shared key. For a parameter dictionary, the
 * entries are sorted by key. Entries with null or empty values are dropped, as are the sign and
 * key entries. The rest are joined as key=value with &, a key is appended, and the lower-case hex
 * MD5 of that string is the signature. GetSignedParas and GetSignedUrl sign with ClientKey, while
 * both SignValidation overloads check against ServerKey and compare through FixedTimeEquals.
 * GetPropertyNameValues flattens an object's properties into such a dictionary.
 */
using System;
using System.Text;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Security;
using System.Security.Cryptography;
namespace FennoNex.Common.Util
{
    public class SignUtils
    {
        /// <summary>
        /// Static, so one value is shared by all callers in the process. If it is never set,
        /// StringBuilder.Append(null) adds nothing, and the signature then covers the parameters
        /// alone.
        /// </summary>
        private static string clientKey;
        /// <summary>
        /// 调用方key
        /// </summary>
        public static string ClientKey
        {
            set { clientKey = value; }
            get { return clientKey; }
        }
        /// <summary>
        /// 服务端key
        /// </summary>
        public static string ServerKey
        {
            // Read from the opens_service_key app setting on every access. It is null when the
            // setting is absent.
            get { return ConfigurationManager.AppSettings["opens_service_key"]; }
        }
        /// <summary>
        /// 获取报文签名结果
        /// </summary>
        /// <param name="paras"></param>
        /// <returns></returns>
        public static string GetSignedUrl(Dictionary<string, string> paras, string url)
        {

            // GetSignedParas writes the sign entry into the caller's own dictionary, so paras is
            // changed as well as being used for the URL.
            Dictionary<string, string> sPara = GetSignedParas(paras);
            StringBuilder sbHtml = new StringBuilder();
            System.Collections.ArrayList keys = new System.Collections.ArrayList(sPara.Keys);
            // This orders the query text only. The signature was already computed by
            // GetSignedParas with its own ordinal sort.
            keys.Sort();
            string value;
            foreach (string key in keys)
            {
                value = sPara[key];
                // Null values are left out of the URL, but empty values still appear as "key=".
                // The signing string drops both kinds.
                if (value != null)
                {
                    // Values are URL-encoded as UTF-8, while keys are appended unchanged.
                    sbHtml.Append(key + "=" + HttpUtility.UrlEncode(value, System.Text.Encoding.GetEncoding("UTF-8")) + "&");
                }

            }
            if (sbHtml.Length > 0)
            {
                sbHtml.Remove(sbHtml.Length - 1, 1);
            }
            // With no non-null values, the result is the url followed by a bare "?".
            return url + "?" + sbHtml.ToString();
        }

        /// <summary>
        /// 返回带签名的字典集合
        /// </summary>
        /// <param name="paras"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetSignedParas(Dictionary<string, string> paras)
        {
            StringBuilder sbHtml = GetSignedParasStringBuilder(paras, ClientKey);
            // Any existing sign entry is overwritten. Because sign is excluded from the signing
            // string, signing the same dictionary again gives the same value.
            paras["sign"] = MD5Util.GetMD5(sbHtml.ToString(), "utf-8").ToLower();

            return paras;
        }

        /// <summary>
        /// 返回MD5唯一字符串
        /// </summary>
        /// <returns></returns>
        public static StringBuilder GetSignedParasStringBuilder(Dictionary<string, string> paras, string clientKey)
        {
            StringBuilder sbHtml = new StringBuilder();
            System.Collections.ArrayList keys = new System.Collections.ArrayList(paras.Keys);
            // The ordinal sort orders by character code, so "B" sorts before "a". Both sides must
            // sort the same way to build the same string.
            keys.Sort(StringComparer.Ordinal);
            string value;
            foreach (string key in keys)
            {
                value = paras[key];
                // Example: {id="7", amount="5", note="", sign="x"} gives "amount=5&id=7". Here
                // note is dropped as empty and sign as excluded.
                if (value != null && ("".CompareTo(value)) != 0 && "sign".CompareTo(key) != 0 && "key".CompareTo(key) != 0)
                {
                    sbHtml.Append(key + "=" + value + "&");
                }
            }

            if (sbHtml.Length > 0)
            {
                sbHtml.Remove(sbHtml.Length - 1, 1);
            }

            // The key follows the last value with no separator, as in "amount=5&id=7" followed by
            // the key. With no kept entries, the string is the key alone.
            sbHtml.Append(clientKey);

            return sbHtml;
        }

        /// <summary>
        /// md5加密
        /// </summary>
        /// <param name="encypStr"></param>
        /// <param name="charset"></param>
        /// <returns></returns>
        private static string GetMD5(string encypStr, string charset)
        {
            string retStr;

            MD5CryptoServiceProvider md5 =
                      new MD5CryptoServiceProvider();

            //创建md5对象
            byte[] inputBytes;
            byte[] outputBytes;

            try
            {
                inputBytes = Encoding.GetEncoding(charset).GetBytes(encypStr);
            }
            catch (Exception ex)
            {
                inputBytes = Encoding.GetEncoding("GB2312").GetBytes(encypStr);
            }
            outputBytes = md5.ComputeHash(inputBytes);
            md5.Dispose();

            retStr = System.BitConverter.ToString(outputBytes);
            retStr = retStr.Replace("-", "").ToUpper();

            return retStr;
        }

        /// <summary>
        /// 传输签名校验
        /// </summary>
        public static bool SignValidation(Dictionary<string, string> paras, string requestSign)
        {
            StringBuilder sbHtml = new StringBuilder();
            System.Collections.ArrayList keys = new System.Collections.ArrayList(paras.Keys);

            keys.Sort(StringComparer.Ordinal);

            string value;
            foreach (string key in keys)
            {
                value = paras[key];
                // Matches GetSignedParasStringBuilder except that jtnid is also excluded and
                // ServerKey replaces ClientKey. A sender can therefore add jtnid without it
                // entering the signature.
                if (value != null && ("".CompareTo(value)) != 0 && "sign".CompareTo(key) != 0 && "key".CompareTo(key) != 0 && "jtnid".CompareTo(key) != 0)
                {
                    sbHtml.Append(key + "=" + value + "&");
                }

            }
            if (sbHtml.Length > 0)
            {
                sbHtml.Remove(sbHtml.Length - 1, 1);
            }
            sbHtml.Append(ServerKey);

            // The computed sign is lower-cased and the comparison is exact, so requestSign must be
            // lower-case hex to pass.
            string mySign = MD5Util.GetMD5(sbHtml.ToString(), "utf-8").ToLower();
            if (FixedTimeEquals(mySign, requestSign))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据报文内容生成签名
        /// </summary>
        /// <param name="requestBody"></param>
        /// <param name="serverKey"></param>
        /// <returns></returns>
        public static string CreateSign(string requestBody, string serverKey)
        {
            StringBuilder sbHtml = new StringBuilder();
            // Every occurrence of the three STRIP_TOKEN strings is removed before hashing, so a
            // body with or without them gets the same sign. The serverKey is then appended with no
            // separator.
            sbHtml.Append(requestBody.Replace("STRIP_TOKEN_1", "").Replace("STRIP_TOKEN_2", "").Replace("STRIP_TOKEN_3", ""));
            sbHtml.Append(serverKey);

            string sign = MD5Util.GetMD5(sbHtml.ToString(), "utf-8").ToLower();
            return sign;
        }

        /// <summary>
        /// 报文内容签名校验
        /// </summary>
        public static bool SignValidation(string requestBody, string requestSign)
        {
            StringBuilder sbHtml = new StringBuilder();
            // This strips the same strings as CreateSign, so a body signed there with ServerKey
            // validates here.
            sbHtml.Append(requestBody.Replace("STRIP_TOKEN_1", "").Replace("STRIP_TOKEN_2", "").Replace("STRIP_TOKEN_3", ""));
            sbHtml.Append(ServerKey);

            string mySign = MD5Util.GetMD5(sbHtml.ToString(), "utf-8").ToLower();
            return FixedTimeEquals(mySign, requestSign);
        }

        private static bool FixedTimeEquals(string a, string b)
        {
            // A null on either side fails, even when both are null.
            if (a == null || b == null)
            {
                return false;
            }
            // XOR of the lengths makes diff non-zero on any length mismatch. The loop covers the
            // shared length in full, whatever the position of the first difference. Example: "ab"
            // against "ac" gives 0 from the lengths, then 'b'^'c' = 1, so the result is false.
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= a[i] ^ b[i];
            }
            return diff == 0;
        }

        /// <summary>
        /// 该方法已多处使用，因给调用方使用，若修改方法签名则对所使用的地方会有影响
        /// </summary>
        /// <param name="objInfo"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetPropertyNameValues(object objInfo)
        {
            Dictionary<string, string> propertyStr = new Dictionary<string, string>();
            // A null object returns null, and AddMissingNameValues skips null during recursion.
            if (objInfo == null)
            {
                return null;
            }
            Type objType = objInfo.GetType();
            System.Reflection.PropertyInfo[] objPropertys = objType.GetProperties();
            // Only generic types, such as List<T>, have their elements walked, and the first
            // element's values win on duplicate names. The collection's own value-type properties,
            // such as Count, are then written with the indexer and replace any element value of
            // the same name.
            if (objType.IsGenericType)
            {
                var objInfoList = objInfo as System.Collections.ICollection;
                if (objInfoList != null)
                {
                    foreach (var item in objInfoList)
                    {
                        AddMissingNameValues(propertyStr, GetPropertyNameValues(item));
                    }
                }
            }

            foreach (System.Reflection.PropertyInfo info in objPropertys)
            {
                // 索引器没有单一的值
                if (info.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                string PropertyName = info.Name;
                string PropertyType = info.PropertyType.Name;
                object PropertyValue = info.GetValue(objInfo, null);

                // Value types, and types whose name starts with "String" in any case, are stored
                // as text. Convert.ToString turns a null into an empty string. Direct properties
                // overwrite, while nested ones only fill gaps. So with order.Id="1" and
                // order.Client.Id="9", Id ends as "1" in either property order.
                if (info.PropertyType.IsValueType || PropertyType.ToUpper().StartsWith("String".ToUpper()))
                {
                    propertyStr[PropertyName] = Convert.ToString(PropertyValue);
                }
                else
                {
                    // Other reference types recurse, and a null value adds nothing.
                    AddMissingNameValues(propertyStr, GetPropertyNameValues(PropertyValue));
                }
            }

            return propertyStr;
        }

        /// <summary>
        /// 把嵌套对象的属性值并入结果,已有的同名属性保持不变
        /// </summary>
        private static void AddMissingNameValues(Dictionary<string, string> propertyStr, Dictionary<string, string> nameValues)
        {
            if (nameValues == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> nameValue in nameValues)
            {
                // Existing keys are kept, so names already set at the outer level or by earlier
                // items win.
                if (!propertyStr.ContainsKey(nameValue.Key))
                {
                    propertyStr.Add(nameValue.Key, nameValue.Value);
                }
            }
        }





    }
}
