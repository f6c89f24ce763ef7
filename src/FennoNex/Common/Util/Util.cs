/*
 * Holds two helpers: a Dictionary that XmlSerializer can write and read, and a static HTTP GET
 * that returns a response body as text. WriteXml emits each entry as a Key element followed by a
 * Value element, each wrapping the serialized key or value. ReadXml expects that same alternating
 * layout inside the wrapper element and adds the pairs back in document order. GetData sends the
 * process's default network credentials and waits up to ten seconds.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace FennoNex.Common.Util
{
    #region SerializableDictionary
    /// <summary>
    /// XmlRoot names the outer element Dictionary when this type is serialized as the root.
    /// </summary>
    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
                    : base(dictionary)
        {
        }

        public SerializableDictionary(IEqualityComparer<TKey> comparer)
                    : base(comparer)
        {
        }

        public SerializableDictionary(int capacity)
                    : base(capacity)
        {
        }

        public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer)
                    : base(capacity, comparer)
        {
        }

        /// <summary>
        /// Lets the runtime serialization path of the base Dictionary rebuild this subclass.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context)
                    : base(info, context)
        {
        }

        #region IXmlSerializable 成员

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // IsEmptyElement must be read before Read moves past the start tag. An empty wrapper
            // yields no entries, and the reader is already past it.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            // Each pass consumes one Key and one Value element in that order, so an unpaired or
            // reordered element makes ReadStartElement throw.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("Value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a duplicate key, so XML with a repeated key fails part way
                // through, with the earlier entries already added.
                this.Add(key, value);

                // MoveToContent skips whitespace so the loop test sees the next element or the
                // wrapper's end tag.
                reader.MoveToContent();
            }

            // Consumes the wrapper's end tag so the caller's reader continues after this element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Writes only the entries; the caller writes the surrounding element. With int keys
            // and string values, an entry 1 → "a" becomes
            // <Key><int>1</int></Key><Value><string>a</string></Value>.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("Key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
    #endregion
    /// <summary>
    /// 读取京通宝状态信息
    /// </summary>
    public class GetJYTInfo
    {
        /// <summary>
        /// 以GET方式请求指定地址并返回响应内容
        /// </summary>
		public static string GetData(string url)
        {
            // WebRequest.Create picks a handler by URL scheme, and the cast throws
            // InvalidCastException for a scheme that is not http or https.
            HttpWebRequest httpwebrequest = (HttpWebRequest)WebRequest.Create(url);

            //赋予身份验证证书 
            httpwebrequest.Credentials = CredentialCache.DefaultNetworkCredentials;
            httpwebrequest.Method = "GET";
            httpwebrequest.ContentType = "application/x-www-form-urlencoded";
            // Timeout is in milliseconds, so this is ten seconds. GetResponse throws a
            // WebException on timeout and on error status codes.
            httpwebrequest.Timeout = 10000;
            string buff = "";

            //获取返回的数据 
            // Decodes with the machine's default code page and ignores any charset the server
            // sends.
            using (HttpWebResponse httpwebresponse = (HttpWebResponse)httpwebrequest.GetResponse())
            using (Stream stream = httpwebresponse.GetResponseStream())
            using (StreamReader streamReader = new StreamReader(stream, Encoding.Default))
            {
                buff = streamReader.ReadToEnd();
            }
            return buff;
        }
    }
}
