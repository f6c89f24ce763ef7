/*
 * Reads and writes cookies whose names get a "COOKIE_" prefix, so subclasses pass bare names.
 * Reads use the request cookie collection captured at construction, which needs a current
 * HttpContext, and writes go to the current response.
 */
using System.Web;


namespace FennoNex.Common.Cookie
{
    public class CookieStateManager
    {
        private const string cookieNameFormat = "COOKIE_{0}";
        private HttpCookieCollection cookieContext;
        public CookieStateManager()
        {
            cookieContext = System.Web.HttpContext.Current.Request.Cookies;
        }
        protected void SetCookieValue(string cookieName, string cookieValue)
        {
            string cookieAllName = string.Format(cookieNameFormat, cookieName);
            System.Web.HttpContext.Current.Response.Cookies[cookieAllName].Value = cookieValue;
        }
        protected string GetCookieValue(string cookieName)
        {
            if (cookieContext != null && cookieContext.Count > 0)
            {
                string cookieAllName = string.Format(cookieNameFormat, cookieName);
                HttpCookie c = cookieContext[cookieAllName];
                if (c != null)
                {
                    return c.Value;
                }
            }
            // Returned both for an empty collection and for an absent cookie, so callers cannot
            // tell a missing cookie from an empty value.
            return string.Empty;
        }
    }
}
