/*
 * Builds a signed gateway request address from a parameter table. Subclasses fill the table in
 * init and add a signature in CreateSign, and callers set and read values through SetParameter and
 * GetParameter. GetRequestURL signs first and then joins the table into a sorted, URL-encoded
 * query after the gateway address. The key is a plain settable property that subclasses can read
 * while signing. The URL-encoding character set comes from the current request's content encoding
 * unless a subclass overrides GetCharset.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;

namespace FennoNex.Common.Util
{
    /// <summary>
    /// 请求处理类
    /// </summary>
    public abstract class RequestHandler
    {
        private string gateUrl;

        private string key;

        /// <summary>
        /// Keys are unique because SetParameter replaces existing entries; it is protected so a
        /// subclass can read every entry when it computes the signature.
        /// </summary>
        protected Hashtable parameters;

        private string debugInfo;

        /// <summary>
        /// Read by GetCharset, so it must not be null unless a subclass overrides GetCharset.
        /// </summary>
        protected HttpContext httpContext;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RequestHandler(HttpContext httpContext)
        {
            this.parameters = new Hashtable();
            this.httpContext = httpContext;
        }

        //网关地址,不包含参数
        public string GetUrl
        {
            get { return gateUrl; }
            set { gateUrl = value; }
        }

        //密钥
        public string GetKey
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// DEBUG信息
        /// </summary>
        public string DebugInfo
        {
            get { return debugInfo; }
            set { debugInfo = value; }
        }

        /** 初始化请求参数 */
        public abstract void init();

        /** 创建签名 */
        public abstract void CreateSign();

        /** 设置参数值 */
        public void SetParameter(string key, string value)
        {
            // A null or empty name is ignored without error. An existing entry is removed first so
            // Add cannot throw on a duplicate, and the last value set wins.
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
            // A missing name and a null value both read back as an empty string.
            return (null == s) ? String.Empty : s;
        }

        /// <summary>
        /// 签名后生成带参数的请求地址,参数按名称排序,值按请求编码进行URL编码
        /// </summary>
        public string GetRequestURL()
        {
            // Signing comes first so that anything CreateSign sets in the table is written into
            // the URL.
            this.CreateSign();

            StringBuilder sb = new StringBuilder();
            ArrayList akeys = new ArrayList(this.parameters.Keys);
            // Keys are sorted with the default comparer, so keys set as sign, amount and body come
            // out as amount=…&body=…&sign=….
            akeys.Sort();

            foreach (string k in akeys)
            {
                string v = (string)this.parameters[k];
                // An entry whose value is null is left out entirely rather than written as an
                // empty value.
                if (v != null)
                {
                    sb.Append(k + "=" + HttpUtility.UrlEncode(v, Encoding.GetEncoding(this.GetCharset())) + "&");
                }
            }

            if (sb.Length > 0)
            {
                // Drops the trailing '&'. With no values, the result is the gateway address
                // followed by a bare '?'.
                sb.Remove(sb.Length - 1, 1);
            }

            return this.GetUrl + "?" + sb.ToString();
        }

        /// <summary>
        /// 获取编码
        /// </summary>
        protected virtual string GetCharset()
        {
            return this.httpContext.Request.ContentEncoding.BodyName;
        }
    }
}
