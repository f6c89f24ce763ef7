/*
 * Static helpers for HTTP work in a web app: URL-encoding text, sending GET or form-encoded POST
 * requests and reading the reply as a string, fetching a remote stream or page, and working out a
 * client IP from request headers and server variables. The request senders narrow through
 * overloads to the four-argument SendRequest, which picks the charset for form values and for
 * decoding the reply. The IP helpers share GetFormIpByTransmit, which reads X-FORWARDED-FOR; the
 * others add fallbacks to UserHostAddress or REMOTE_ADDR. Most network failures are caught,
 * printed to the console, and turned into an empty or default result.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;

namespace FennoNex.Common.Util
{
    /// <summary>
    /// HTTP工具类
    /// </summary>
    public abstract class HttpUtils
    {
        public HttpUtils()
        {
        }

        /// <summary>  
        /// UTF-8 URL编码  
        /// </summary>  
        /// <param name="context">编码内容</param>  
        /// <returns>编码后内容</returns>  
        public static string GetUrlEncode(string context)
        {
            return GetUrlEncode(context, Encoding.GetEncoding("UTF-8"));
        }

        /// <summary>  
        /// URL编码  
        /// </summary>  
        /// <param name="context">编码内容</param>
        /// <param name="encode">使用格式，如GB2312,Encoding.UTF8, Encoding.GetEncoding("GB2312")</param>  
        /// <returns>编码后内容</returns>  
        public static string GetUrlEncode(string context, Encoding encode)
        {
            // HttpUtility.UrlEncode turns spaces into '+' and other unsafe characters into %XX of
            // their bytes in the given encoding, e.g. "a b" becomes "a+b".
            return HttpUtility.UrlEncode(context, encode);
        }

        /// <summary>  
        /// 以get或post方式发送请求，返回响应  
        /// </summary>  
        /// <param name="method">不为post就是get</param>  
        /// <param name="url">可不含参数,可含参数(get方式)</param>  
        /// <param name="encode">使用格式，如GB2312,Encoding.UTF8, Encoding.GetEncoding("GB2312")</param>  
        /// <param name="parameters">参数列表，验证参数前确保已经URL编码(post方式)</param>  
        /// <returns>响应</returns>  
        public static string SendRequest(string url, Hashtable parameters, string method, Encoding encode)
        {
            // Empty string is the result for a null or empty url, a method other than GET or POST,
            // and any caught failure, so callers can't tell these apart from an empty reply.
            string result = string.Empty;

            if (string.IsNullOrEmpty(url))
            {
                return result;
            }

            // A null or empty method means GET, which is how SendRequest(url) sends a plain GET.
            if (string.IsNullOrEmpty(method))
            {
                method = "get";
            }

            // ToUpper makes the match case-insensitive, so "get", "Get" and "GET" all match; the
            // parameters table isn't read on this path, so it may be null for GET.
            if (("GET") == method.ToUpper())
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url); //打开链接  
                request.Method = "Get";//显式指明为GET方式  

                try
                {
                    
                    using (HttpWebResponse rsp = (HttpWebResponse)request.GetResponse()) //读取回应  
                    using (Stream stream = rsp.GetResponseStream())
                    {
                        // The reply is decoded with encode whatever charset the server declares.
                        StreamReader reader = new StreamReader(stream, encode);
                        result = reader.ReadToEnd(); //获取返回的数据资料  
                    }
                }
                catch (Exception e)
                {
                    // Failures such as a non-success status, network or DNS errors are only
                    // printed; result stays empty.
                    Console.WriteLine(e.Message);
                }
            }
            else if (("POST") == method.ToUpper())
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url); //打开链接  
                request.Method = "post";
                request.ContentType = "application/x-www-form-urlencoded";
               
                //创建receive_url接收页面能够处理的post内容(其中key的拼写要跟receive_url接收页面解析的拼写一致)  
                System.Text.StringBuilder builder = new StringBuilder();
                // Keys are copied out first; each key is written as it stands, only its value is
                // URL-encoded with encode, and pairs with a null value are skipped. E.g. {name: "a
                // b", x: null} with UTF-8 gives "name=a+b". Pair order follows Hashtable
                // enumeration and isn't fixed.
                ArrayList akeys = new ArrayList(parameters.Keys);
                foreach (string k in akeys)
                {
                    // Values must be strings; any other value type throws InvalidCastException.
                    string v = (string)parameters[k];
                    if (v != null)
                    {
                        builder.Append(k + "=" + HttpUtility.UrlEncode(v, encode) + "&");
                    }
                }
                
                {
                    byte[] data = null;

                    if (builder.Length > 0)
                    {
                        // Only reached when at least one pair was appended, so a trailing '&' is
                        // always present here.
                        builder.Remove(builder.Length - 1, 1);  //去掉最后一个&符号  
                        // Values are ASCII after URL-encoding, but keys are not encoded, so any
                        // non-ASCII key bytes follow Encoding.Default; ContentLength must equal
                        // the byte count written.
                        data = System.Text.Encoding.Default.GetBytes(builder.ToString());
                        request.ContentLength = data.Length;
                        // Opening and writing the body sits outside the try below, so a failure
                        // here reaches the caller instead of being printed.
                        using (Stream stream = request.GetRequestStream())
                        {
                            stream.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        // With no pairs the POST goes out with an empty body and a zero
                        // Content-Length.
                        request.ContentLength = 0;
                    }

                    try
                    {
                        using (HttpWebResponse rsp = (HttpWebResponse)request.GetResponse()) //读取回应  
                        using (Stream stream = rsp.GetResponseStream())
                        {
                            StreamReader reader = new StreamReader(stream, encode);
                            result = reader.ReadToEnd(); //获取返回的数据资料  
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }

            return result;
        }

        /// <summary>  
        /// 以get方式发送请求，返回响应  
        /// </summary>  
        /// <param name="url">可不含参数,可含参数(get方式)</param>  
        /// <param name="encode">使用格式，如GB2312,Encoding.UTF8, Encoding.GetEncoding("GB2312")</param>  
        /// <param name="parameters">参数列表，验证参数前确保已经URL编码(post方式)</param>  
        /// <param name="method">不为post就是get</param>  
        /// <returns>响应</returns>  
        public static string SendRequest(string url, Hashtable parameters, string method)
        {
            return SendRequest(url, parameters, method, Encoding.GetEncoding("UTF-8"));
        }

        /// <summary>  
        /// 以url参数方式发送请求，返回响应  
        /// </summary> 
        /// <param name="url">可不含参数,可含参数(get方式)</param>  
        /// <returns>响应</returns>  
        public static string SendRequest(string url)
        {
            // The empty method defaults to GET, and null parameters aren't read on that path.
            return SendRequest(url, null, string.Empty);
        }

        /// <summary>
        /// 获取访问者IP
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static String GetFormIpByTransmit(HttpRequest request)
        {
            string IP = string.Empty;
            // X-FORWARDED-FOR may hold several comma-separated addresses.
            IP = request.Headers["X-FORWARDED-FOR"];
            if (string.IsNullOrEmpty(IP))
            {
                // No forwarded header, so the request's own UserHostAddress is used.
                IP = request.UserHostAddress;
            }
            else
            {
                if (IP.IndexOf(",") >= 0)
                {
                    string[] str = StringHelper.SplitStrings(IP, ",");
                    IP = str[str.Length - 1].Trim();
                }
            }
            return IP;
        }

        /// <summary>
        /// 获得用户IP
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string GetUserIP(HttpRequest request)
        {
            try
            {
                // Checks the HTTP_X_FORWARDED_FOR server variable rather than the header directly;
                // when it is absent UserHostAddress is returned.
                if (request.ServerVariables["HTTP_X_FORWARDED_FOR"] == null)
                {
                    return request.UserHostAddress;
                }
                else
                {
                    return GetFormIpByTransmit(request);
                }
            }
            catch (Exception)
            {
                // Any exception while reading the request yields the loopback address rather than
                // propagating.
                return "127.0.0.1";
            }
        }

        /// <summary>  
        /// 获取客户端IP地址（无视代理)  
        /// </summary>  
        /// <returns>若失败则返回回送地址</returns>  
        public static string GetCustomIp(HttpRequest request)
        {
            string ip = GetFormIpByTransmit(request);
            // GetFormIpByTransmit already falls back to UserHostAddress, so REMOTE_ADDR is read
            // only when both the header and UserHostAddress are empty.
            if (string.IsNullOrEmpty(ip))
            {
                ip = request.ServerVariables["REMOTE_ADDR"];
            }
            return ip;
        }

        /// <summary>  
        /// 转换服务器对象  
        /// </summary>  
        /// <param name="request"></param>
        /// <returns></returns>  
        public static string GetMemberIP(HttpRequest request)
        {
            string ip = string.Empty;
            // The forwarded header is consulted only when an HTTP_VIA variable is present;
            // otherwise REMOTE_ADDR is used directly.
            if (request.ServerVariables["HTTP_VIA"] != null)
            {
                try
                {
                    ip = GetFormIpByTransmit(request);
                }
                catch (Exception)
                {
                    ip = request.ServerVariables["REMOTE_ADDR"].ToString();
                }
            }
            else
            {
                ip = request.ServerVariables["REMOTE_ADDR"].ToString();
            }

            return ip == "::1" ? "127.0.0.1" : ip;
        }

        /// <summary>
        /// 获取远程的图片流
        /// </summary>
        /// <param name="urlStr"></param>
        /// <returns></returns>
        public static Stream GetImageStream(string urlStr)
        {
            Stream stream = null;

            try
            {
                // new Uri rejects relative or malformed strings with an exception, which the catch
                // below turns into a null result.
                Uri url = new Uri(urlStr);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // The response isn't disposed here; the returned stream keeps it open, so the
                // caller owns the stream and should dispose it. Null comes back on any failure.
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                stream = rsp.GetResponseStream();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return stream;
        }

        /// <summary>
        /// 获取当前IP地址
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string GetClientIPv4(HttpRequest request)
        {
            string IPv4 = string.Empty;

            // UserHostAddress is resolved through DNS and the first IPv4 entry ("InterNetwork" is
            // the AddressFamily name for IPv4) is taken; an IPv6 client such as "::1" yields none
            // and falls through. DNS exceptions are not caught.
            foreach (IPAddress address in Dns.GetHostAddresses(request.UserHostAddress))
            {
                if (address.AddressFamily.ToString() == "InterNetwork")
                {
                    IPv4 = address.ToString();
                    break;
                }
            }

            if (IPv4 != string.Empty)
            {
                return IPv4;
            }

            // Fallback: the first IPv4 address of this server's own host name, or an empty string
            // if it has none.
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (address.AddressFamily.ToString() == "InterNetwork")
                {
                    IPv4 = address.ToString();
                    break;
                }
            }

            return IPv4;
        }

        /// <summary>
        /// 根据Url获取网页内容
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetPageInfo(string url)
        {
            WebResponse webRes = null;
            StringBuilder sb = new StringBuilder();

            try
            {
                WebRequest web = WebRequest.Create(url);
                webRes = web.GetResponse();
                Stream stream = webRes.GetResponseStream();
                // The page is always decoded as GB2312 regardless of the charset the server
                // declares.
                Encoding encoding = Encoding.GetEncoding("gb2312");
                StreamReader reader = new StreamReader(stream, encoding);
                Char[] readBuff = new Char[256];
                // Reads in 256-char chunks until Read returns 0 at end of stream.
                int count = reader.Read(readBuff, 0, 256);
                while (count > 0)
                {
                    String str = new String(readBuff, 0, count);
                    sb.Append(str);
                    count = reader.Read(readBuff, 0, 256);
                }
            }
            catch (Exception)
            {
                // The fixed error message is appended after whatever had already been read, so a
                // failure midway returns partial content followed by the message.
                sb.Append("访问该网页出错！该站点禁止用户访问！");
            }
            finally
            {
                if (webRes != null)
                {
                    // Closing the response in finally releases it whether or not reading
                    // succeeded; the reader and stream are not disposed separately.
                    webRes.Close();
                }
            }

            return sb.ToString();
        }
    }
}
