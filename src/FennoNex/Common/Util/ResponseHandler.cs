/*
 * Reads the parameters of an incoming HTTP request and checks their MD5 signature. The constructor
 * copies either the form fields (POST) or the query string (GET) into the parameters table through
 * SetParameter, so a later key replaces an earlier one. The key property must be set before
 * SignValidation, because it is appended to the signed text. Each check also leaves the signed
 * text and digest in DebugInfo. DoShow writes a string to the response and ends it.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FennoNex.Common.Util
{
    /// <summary>
    /// 应答处理类
    /// </summary>
    public class ResponseHandler
    {
        private string key;

        /// <summary>
        /// Maps parameter names to string values. It is public, so callers can change it directly;
        /// a null value stored here reads back from GetParameter as an empty string.
        /// </summary>
        public Hashtable parameters;

        private string debugInfo;

        protected HttpContext httpContext;

        //密钥
		public string GetKey
        {
            get { return key; }
            set { key = value; }
        }

        /** 应答请求参数 */
		public void SetParameter(string key, string value)
        {
            // Null or empty keys are dropped silently. Removing first lets a repeated key
            // overwrite the old value, since Hashtable.Add throws on a duplicate key.
            if (!String.IsNullOrEmpty(key))
            {
                if (parameters.Contains(key))
                {
                    parameters.Remove(key);
                }

                parameters.Add(key, value);
            }
        }
		public string GetParameter(string key)
        {
            string s = (string)parameters[key];
            // A missing key and a null value both yield String.Empty, so callers never get null.
            return (null == s) ? String.Empty : s;
        }

        /// <summary>
        /// DEBUG信息
        /// </summary>
        public string DebugInfo
        {
            get { return debugInfo; }
            set { debugInfo = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
		public ResponseHandler(HttpContext httpContext)
        {
            this.parameters = new Hashtable();
            this.httpContext = httpContext;

            // Any method other than POST or GET leaves this collection empty, so no parameters are
            // loaded.
            NameValueCollection nvc = new NameValueCollection();

            if (this.httpContext.Request.HttpMethod.ToUpper() == "POST")
            {
                nvc = this.httpContext.Request.Form;
            }
            else if (this.httpContext.Request.HttpMethod.ToUpper() == "GET")
            {
                nvc = this.httpContext.Request.QueryString;
            }

            foreach (string key in nvc)
            {
                string value = nvc[key];
                this.SetParameter(key, value);
            }
        }

        /// <summary>
        /// 签名验证,规则:将参数根据ASCII代码排序后拼接,再拼接密钥进行MD5运算
        /// </summary> 
		public virtual bool SignValidation()
        {
            ArrayList akeys = new ArrayList(this.parameters.Keys);
            return this.SignValidation(akeys);
        }

        /// <summary>
        /// 签名验证,规则:将参数根据ASCII代码排序后拼接,再拼接密钥进行MD5运算
        /// </summary> 
		public virtual bool SignValidation(ArrayList aKeys)
        {
            StringBuilder sb = new StringBuilder();

            // Sorts the caller's list in place, in ordinal (ASCII) order.
            aKeys.Sort(StringComparer.Ordinal);

            foreach (string k in aKeys)
            {
                string v = (string)this.parameters[k];

                // Keeps only non-empty values and leaves out sign, key and sign_type, so the
                // signature never covers itself; e.g. a=1, b= (empty), c=3 gives a=1&c=3&.
                if (v != null && "".CompareTo(v) != 0
                        && "sign".CompareTo(k) != 0
                        && "key".CompareTo(k) != 0
                        && "sign_type".CompareTo(k) != 0)
                {
                    sb.Append(k + "=" + v + "&");
                }
            }

            if (sb.Length > 0)
            {
                // Drops the trailing '&'. With no kept parameters, the signed text is just the
                // key.
                sb.Remove(sb.Length - 1, 1);
            }

            // The key follows the last value with no separator, e.g. a=1&c=3 with key K gives
            // a=1&c=3K.
            sb.Append(this.GetKey);

            string sign = MD5Util.GetMD5(sb.ToString(), "UTF-8").ToLower();

            this.DebugInfo = sb.ToString() + " => sign:" + sign;

            // String.Equals is case-sensitive, so the incoming sign must be lowercase to match the
            // lowered digest.
            return sign.Equals(this.GetParameter("sign"));
        }

        /// <summary>
        /// 获取编码
        /// </summary> 
		protected virtual string GetCharset()
        {
            // Returns the body name of the request's content encoding, for subclasses or callers
            // that need the charset.
            return this.httpContext.Request.ContentEncoding.BodyName;
        }

		public void DoShow(string show_url)
        {
            this.httpContext.Response.Write(show_url);
            // Response.End stops the rest of the request's processing, so code after a DoShow call
            // does not run.
            this.httpContext.Response.End();
        }
    }
}
