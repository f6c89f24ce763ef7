/*
 * Copies the current request's query string on GET, or its form fields on POST, into a separate
 * NameValueCollection. Lookups on that copy return an empty string instead of null.
 */
using System.Collections.Specialized;
using System.Web;

namespace FennoNex.Common.Util
{
    public class RequestGetKeyValue
    {
        private NameValueCollection collection;
        public NameValueCollection Collection
        {
            get { return collection; }
            set { collection = value; }
        }
        
        public RequestGetKeyValue()
        {
            Collection = new NameValueCollection();
            // Needs HttpContext.Current; any other HTTP method leaves the collection empty.
            if (HttpContext.Current.Request.HttpMethod.ToUpper() == "GET")
            {
                Collection.Add(HttpContext.Current.Request.QueryString);
            }
            else if (HttpContext.Current.Request.HttpMethod.ToUpper() == "POST")
            {
                Collection.Add(HttpContext.Current.Request.Form);
            }

        }
        public void SetKeyValue(string key,string value)
        {
            // Changes only the copied collection, never the request itself.
            Collection[key] = value;
        }
        public string GetKeyValue(string key)
        {
            if (Collection.Count == 0)
            {
                return string.Empty;
            }

            if (Collection[key] ==null)
            {
                return string.Empty;
            }
          // A key sent several times comes back as its values joined with commas, as
          // NameValueCollection does.
          return Collection[key].ToString();
        }
        public string this[string name]
        {
            get
            {
                return GetKeyValue(name);
            }
        }
    }
}
