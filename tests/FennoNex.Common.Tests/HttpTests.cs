/*
 * Exercises the HTTP helpers against a listener on a free loopback port. It also tests the
 * client-address, request-value and cookie helpers inside the ASP.NET domain with faked requests.
 * The listener echoes the method, path and body and encodes its answer in GB2312, so each
 * assertion shows both what a helper sent and how it decoded the reply. Once the listener is
 * disposed, a freed port shows how each helper reports an unreachable site.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using FennoNex.Common.Cookie;
using FennoNex.Common.Util;
using Xunit;

namespace FennoNex.Common.Tests
{
    public class HttpTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The port is released at once so the caller
            // can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Serves each request on 127.0.0.1 with the bytes that answer gives; returns the site's address.</summary>
        private static string Serve(HttpListener listener, Func<HttpListenerRequest, byte[]> answer)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            // Declared before it is assigned, so the lambda can re-arm the listener with a
            // reference to itself.
            AsyncCallback serve = null;
            serve = ar =>
            {
                var context = listener.EndGetContext(ar);
                // Re-armed before answering, so the next request can be accepted while this one is
                // written.
                listener.BeginGetContext(serve, null);
                byte[] body = answer(context.Request);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            };
            listener.BeginGetContext(serve, null);
            return url;
        }

        [Fact]
        public void RequestsReachTheSiteAndDecodeItsAnswer()
        {
            using (var listener = new HttpListener())
            {
                string site = Serve(listener, request =>
                {
                    string text = request.HttpMethod + " " + request.Url.PathAndQuery;
                    if (request.HasEntityBody)
                    {
                        text += " " + new StreamReader(request.InputStream).ReadToEnd();
                    }
                    // The answer contains Chinese text in GB2312, so a helper that decoded with
                    // another encoding would fail the comparison.
                    return Encoding.GetEncoding("gb2312").GetBytes(text + " 中文");
                });
                Encoding gb = Encoding.GetEncoding("gb2312");
                // With no parameters and a null method the request is a GET, and the reply is
                // decoded with the given encoding.
                Assert.Equal("GET /q?a=1 中文", HttpUtils.SendRequest(site + "q?a=1", null, null, gb));
                // Posted values are URL-encoded in the given encoding, with spaces as '+', and the
                // entry with a null value is left out.
                Assert.Equal("POST /form name=%d5%c5+%c8%fd 中文", HttpUtils.SendRequest(site + "form", new Hashtable { { "name", "张 三" }, { "skip", null } }, "post", gb));
                // GetPageInfo decodes the same GB2312 reply correctly without an encoding
                // argument.
                Assert.Equal("GET /page 中文", HttpUtils.GetPageInfo(site + "page"));
                // The image stream yields the raw reply bytes, not decoded text.
                Assert.Equal(gb.GetBytes("GET /img 中文"), ReadAll(HttpUtils.GetImageStream(site + "img")));
                Assert.StartsWith("GET /jyt", GetJYTInfo.GetData(site + "jyt"));
                // Without an encoding, UTF-8 is used with lower-case hex; with one, that
                // encoding's bytes are escaped.
                Assert.Equal("%e5%bc%a0+%e4%b8%89", HttpUtils.GetUrlEncode("张 三"));
                Assert.Equal("%d5%c5+%c8%fd", HttpUtils.GetUrlEncode("张 三", gb));
            }
            // Nothing listens on the freed port, so the connection fails. GetPageInfo returns a
            // fixed error text, SendRequest returns an empty string, and GetImageStream returns
            // null.
            string closed = "http://127.0.0.1:" + FreePort() + "/";
            Assert.Equal("访问该网页出错！该站点禁止用户访问！", HttpUtils.GetPageInfo(closed));
            Assert.Equal("", HttpUtils.SendRequest(closed));
            Assert.Null(HttpUtils.GetImageStream(closed));
        }

        private static byte[] ReadAll(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public void ClientAddressesComeFromForwardingHeadersOrTheRemoteAddress()
        {
            AspNet.Run(_ =>
            {
                // With only a remote address, all five helpers return it.
                HttpRequest direct = AspNet.Request("", null, "REMOTE_ADDR: 192.0.2.7").Request;
                Assert.Equal("192.0.2.7", HttpUtils.GetFormIpByTransmit(direct));
                Assert.Equal("192.0.2.7", HttpUtils.GetUserIP(direct));
                Assert.Equal("192.0.2.7", HttpUtils.GetCustomIp(direct));
                Assert.Equal("192.0.2.7", HttpUtils.GetMemberIP(direct));
                Assert.Equal("192.0.2.7", HttpUtils.GetClientIPv4(direct));

                // With a forwarding list, the helpers take its last entry.
                HttpRequest proxied = AspNet.Request("", null, "REMOTE_ADDR: 192.0.2.7", "X-Forwarded-For: 198.51.100.1, 198.51.100.2", "Via: 1.1 proxy").Request;
                Assert.Equal("198.51.100.2", HttpUtils.GetFormIpByTransmit(proxied));
                Assert.Equal("198.51.100.2", HttpUtils.GetUserIP(proxied));
                Assert.Equal("198.51.100.2", HttpUtils.GetCustomIp(proxied));
                Assert.Equal("198.51.100.2", HttpUtils.GetMemberIP(proxied));
                Assert.Equal("198.51.100.1", HttpUtils.GetFormIpByTransmit(AspNet.Request("", null, "X-Forwarded-For: 198.51.100.1").Request));
                // A Via header with no forwarding list falls back to the remote address, and IPv6
                // loopback is reported as IPv4 loopback.
                Assert.Equal("192.0.2.7", HttpUtils.GetMemberIP(AspNet.Request("", null, "REMOTE_ADDR: 192.0.2.7", "Via: 1.1 proxy").Request));
                Assert.Equal("127.0.0.1", HttpUtils.GetMemberIP(AspNet.Request("", null, "REMOTE_ADDR: ::1").Request));
            });
        }

        [Fact]
        public void RequestValuesComeFromTheQueryOrTheForm()
        {
            AspNet.Run(_ =>
            {
                // GET query values are read. A missing key reads as empty, and SetKeyValue
                // overrides what is read back.
                AspNet.Request("a=1&b=2");
                var get = new RequestGetKeyValue();
                Assert.Equal("1", get["a"]);
                Assert.Equal("", get["missing"]);
                get.SetKeyValue("a", "9");
                Assert.Equal("9", get.GetKeyValue("a"));

                // For a POST only the form values are read, so the query's "a" comes back empty.
                AspNet.Request("a=1", "c=3");
                var post = new RequestGetKeyValue();
                Assert.Equal("3", post["c"]);
                Assert.Equal("", post["a"]);
            });
        }

        [Fact]
        public void CookieHelpersReadPrefixedCookiesAndWriteThem()
        {
            AspNet.Run(_ =>
            {
                // The helpers read cookies whose names carry the COOKIE_ prefix; a cookie without
                // the prefix is not seen.
                AspNet.Request("", null, "Cookie: COOKIE_FaxP_OrderId=42; COOKIE_MAILP_EMAILTO=a@shop.test; COOKIE_SwtichFlag=on; FaxP_Tips=bare");
                var fax = new FaxCookieHelper();
                Assert.Equal("42", fax.FaxP_OrderId);
                Assert.Equal("", fax.FaxP_Tips);
                Assert.Equal("a@shop.test", new MailCookieHelper().MailP_EmailTo);
                var flag = new SwitchFlagCookieHelper();
                Assert.Equal("on", flag.SwtichFlag);
                // SetValue writes the prefixed cookie onto the current response, whether the name
                // comes from CookieNameManager or from a literal.
                flag.SetValue(CookieNameManager.SwtichFlag, "off");
                fax.SetValue("FaxP_Remark", "urgent");
                Assert.Equal("off", HttpContext.Current.Response.Cookies["COOKIE_SwtichFlag"].Value);
                Assert.Equal("urgent", HttpContext.Current.Response.Cookies["COOKIE_FaxP_Remark"].Value);
            });
        }
    }
}
