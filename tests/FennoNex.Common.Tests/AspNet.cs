/*
 * Lets xunit tests run code inside one ASP.NET application domain, created on first use over the
 * test output folder, and fake the request that this code sees. Run and Get pass a delegate and
 * its argument to the shared host instance, which invokes it there. The host returns either the
 * result or the exception text, and the test side rethrows that text as a test failure. Request,
 * called inside such a delegate, sets HttpContext.Current to a GET or POST built by the nested
 * worker from a query, a form body and header lines, and captures the response in Output. Invoke
 * clears the context afterwards, so no request carries over into the next call.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace FennoNex.Common.Tests
{
    /// <summary>
    /// Runs test code inside an ASP.NET application domain over the test output folder, as a web server would.
    /// </summary>
    public class AspNet : MarshalByRefObject
    {
        /// <summary>
        /// Proxy to the instance in the application domain. It is created once and reused by every
        /// later call in this test process.
        /// </summary>
        private static AspNet host;

        public static void Run(Action<object> body, object arg = null)
        {
            Call(body, arg);
        }

        public static object Get(Func<object, object> body, object arg = null)
        {
            return Call(body, arg);
        }

        /// <summary>
        /// Both entry points come here. The delegate, its argument and its result are passed across
        /// the application domain boundary.
        /// </summary>
        private static object Call(Delegate body, object arg)
        {
            if (host == null)
            {
                // The trailing slashes are trimmed and one is added back, so the physical path
                // ends with exactly one '/'.
                host = (AspNet)ApplicationHost.CreateApplicationHost(typeof(AspNet), "/", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            }
            object[] outcome = host.Invoke(body, arg);
            // Only the exception text comes back, so the failure message carries the inner stack
            // trace from the site domain.
            if (outcome[1] != null)
            {
                throw new Xunit.Sdk.XunitException((string)outcome[1]);
            }
            return outcome[0];
        }

        public object[] Invoke(Delegate body, object arg)
        {
            try
            {
                // DynamicInvoke wraps anything the body throws, failed assertions included, in
                // TargetInvocationException, which the catch unwraps. An Action body yields a null
                // result.
                return new[] { body.DynamicInvoke(arg), null };
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                return new object[] { null, e.InnerException.ToString() };
            }
            finally
            {
                // Cleared on success and on failure, so the next call starts with no request left
                // over from AspNet.Request.
                HttpContext.Current = null;
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remote host object alive between tests instead of letting it
            // expire.
            return null;
        }

        /// <summary>What the response of the last request made by Request wrote.</summary>
        public static StringWriter Output;

        /// <summary>
        /// Gives upper-case hex digits with no separators: BitConverter writes pairs such as
        /// "0A-1B", and the dashes are removed.
        /// </summary>
        public static string Md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }

        /// <summary>Makes HttpContext.Current a GET (form == null) or POST request of page with the given query, form body and headers ("Name: value").</summary>
        public static HttpContext Request(string query, string form = null, params string[] headers)
        {
            // A fresh writer for each request, so Output holds only the latest response.
            Output = new StringWriter();
            var worker = new Worker("page.aspx", query, Output, form, headers);
            HttpContext.Current = new HttpContext(worker);
            return HttpContext.Current;
        }

        /// <summary>
        /// Supplies what HttpRequest reads from its host: the verb, the client address, the body
        /// and the headers, all taken from the Request arguments.
        /// </summary>
        private class Worker : SimpleWorkerRequest
        {
            private readonly byte[] body;
            private readonly string[] headers;

            public Worker(string page, string query, TextWriter output, string form, string[] headers) : base(page, query, output)
            {
                // Form text becomes a UTF-8 body, which matches the charset declared in the
                // content type below. A null form means GET.
                this.body = form == null ? null : Encoding.UTF8.GetBytes(form);
                this.headers = headers;
            }

            public override string GetHttpVerbName() => body == null ? "GET" : "POST";

            /// <summary>
            /// A REMOTE_ADDR header line sets the client address; without one, the loopback address
            /// is used.
            /// </summary>
            public override string GetRemoteAddress() => Header("REMOTE_ADDR") ?? "127.0.0.1";

            public override byte[] GetPreloadedEntityBody() => body;

            /// <summary>
            /// The whole body is handed over up front, so ASP.NET does not ask the worker for more.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override string GetKnownRequestHeader(int index)
            {
                switch (index)
                {
                    // Only content type, length and cookie are answered as known headers. Others,
                    // such as forwarding headers, come from the unknown-header list.
                    case HeaderContentType: return body == null ? null : "application/x-www-form-urlencoded; charset=utf-8";
                    case HeaderContentLength: return body == null ? null : body.Length.ToString();
                    case HeaderCookie: return Header("Cookie");
                }
                return null;
            }

            public override string GetUnknownRequestHeader(string name) => Header(name);


            public override string[][] GetUnknownRequestHeaders()
            {
                // Each header line is split at the first ": " into a name and a value. REMOTE_ADDR
                // lines are included as well.
                return Array.ConvertAll(headers, h => h.Split(new[] { ": " }, 2, StringSplitOptions.None));
            }

            private string Header(string name)
            {
                foreach (string h in headers)
                {
                    // Names match case-insensitively, and the first matching line wins.
                    if (h.StartsWith(name + ": ", StringComparison.OrdinalIgnoreCase))
                    {
                        return h.Substring(name.Length + 2);
                    }
                }
                return null;
            }
        }
    }
}
