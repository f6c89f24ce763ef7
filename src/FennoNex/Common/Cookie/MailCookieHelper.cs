/*
 * Exposes the mail-sending cookie values as read-only string properties. Each property passes its
 * MAILP_ key from CookieNameManager to the inherited GetCookieValue. Writes go through SetValue,
 * which forwards any name and value to SetCookieValue. Reading, writing and what a missing cookie
 * yields are all handled by the CookieStateManager base class.
 */
using System.Web;
using System.Web.UI;

namespace FennoNex.Common.Cookie
{
    public class MailCookieHelper : CookieStateManager
    {

        /// <summary>
        /// Each getter asks the base class again on every access, and nothing is cached here.
        /// </summary>
        public string MailP_EmailTo
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_EmailTo);
            }
        }

        public string MailP_OrderId
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_OrderId);
            }
        }

        public string MailP_Provider
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_Provider);
            }
        }

        public string MailP_Eid
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_Eid);
            }
        }

        public string MailP_Tips
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_Tips);
            }

        }

        public string MailP_EmailCc
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_EmailCc);
            }

        }

        public string MailP_OptionId
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_OptionId);
            }
        }

        public string MailP_SelectedClient
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_SelectedClient);
            }
        }

        public string MailP_SelectedFlight
        {
            get
            {
                return this.GetCookieValue(CookieNameManager.MailP_SelectedFlight);
            }
 
        }

        /// <summary>
        /// Any cookie name is accepted, not only MAILP_ keys. Callers should pass a
        /// CookieNameManager constant so the getters above find the value under the same key.
        /// </summary>
        public void SetValue(string cookieName, string cookieValue)
        {
            this.SetCookieValue(cookieName, cookieValue);
        }


    }

}
