/*
 * Exposes a fixed set of fax-related cookies as read-only string properties and lets callers write
 * any cookie by name. The actual cookie reads and writes are left to the inherited
 * CookieStateManager methods.
 */
using FennoNex.Framework.Common;

namespace FennoNex.Common.Cookie
{
    public class FaxCookieHelper : CookieStateManager
    {
        /// <summary>
        /// Each property name is the same as the cookie key it reads. To write a value that these
        /// properties will later see, pass that same key string to SetValue.
        /// </summary>
        public string FaxP_Tips => GetCookieValue("FaxP_Tips");
        public string FaxP_OrderId => GetCookieValue("FaxP_OrderId");
        public string FaxP_Provider => GetCookieValue("FaxP_Provider");
        public string FaxP_ResourceId => GetCookieValue("FaxP_ResourceId");
        public string FaxP_ResourceType => GetCookieValue("FaxP_ResourceType");
        public string FaxP_Eid => GetCookieValue("FaxP_Eid");
        
        public string FaxP_ResourceValue => GetCookieValue("FaxP_ResourceValue");
         
        public string FaxP_ResourceText => GetCookieValue("FaxP_ResourceText");
         
        public string FaxP_ProviderName => GetCookieValue("FaxP_ProviderName");
         
        public string FaxP_FaxNumber => GetCookieValue("FaxP_FaxNumber");
         
        public string FaxP_ContactName => GetCookieValue("FaxP_ContactName");
         
        public string FaxP_TakeoffDate => GetCookieValue("FaxP_TakeoffDate");
         
        public string FaxP_ReturnDate => GetCookieValue("FaxP_ReturnDate");
         
        public string FaxP_ContactTel => GetCookieValue("FaxP_ContactTel");
         
        public string FaxP_Remark => GetCookieValue("FaxP_Remark");
         
        public string FaxP_SendType => GetCookieValue("FaxP_SendType");

        public string FaxP_Display => GetCookieValue("FaxP_Display");

        /// <summary>
        /// Thin public wrapper over the inherited SetCookieValue; the name is not checked against
        /// the keys read above.
        /// </summary>
        public void  SetValue(string cookieName,string cookieValue)
        {
            SetCookieValue(cookieName,cookieValue);
        }
    }
}
