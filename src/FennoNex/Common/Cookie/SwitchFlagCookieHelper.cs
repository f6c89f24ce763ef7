using System.Web;

namespace FennoNex.Common.Cookie
{
    /// <summary>
    /// Reads the CookieNameManager.SwtichFlag cookie; SetValue takes the name without the COOKIE_ prefix.
    /// </summary>
    public class SwitchFlagCookieHelper:CookieStateManager
    {
        public SwitchFlagCookieHelper()
        { }

        /// <summary>
        /// 经营转开关
        /// </summary>
        public string SwtichFlag
        {
            // Empty string when the cookie is absent.
            get { return GetCookieValue(CookieNameManager.SwtichFlag); }
        }

         /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="cookieName"></param>
        /// <param name="cookieValue"></param>
        public void SetValue(string cookieName, string cookieValue)
        {
            // Pass CookieNameManager.SwtichFlag here to set what SwtichFlag reads, since the prefix is added
            // below.
            this.SetCookieValue(cookieName,cookieValue);
        }
    }
}
