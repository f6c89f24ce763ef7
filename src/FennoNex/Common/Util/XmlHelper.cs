/*
 * Copies objects through XmlSerializer. Serialize writes an indented UTF-8 document into memory
 * and reads it back as a string. DeSerialize parses a string into an instance of the given type.
 * CloneObject chains the two, so the copy holds only what XmlSerializer writes and reads, and
 * types need a public parameterless constructor.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
namespace FennoNex.Common.Util
{
    public sealed class XmlHelper
    {
        public static string Serialize(object obj)
        {
            string result = string.Empty;
            // obj must not be null, since its runtime type selects the serializer.
            var xmlSerializer = new XmlSerializer(obj.GetType());
            using (var memoryStream = new MemoryStream())
            {
                using (var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
                    xmlSerializer.Serialize(xmlTextWriter, obj);
                    // Rewinds the stream so the reader starts at the first byte written.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    var streamReader = new StreamReader(memoryStream);

                    result = streamReader.ReadToEnd();

                }
            }

            return result;

        }

        public static object DeSerialize(string xmlObj,Type type)
        {
            object myObject = null;
            XmlSerializer xml = new XmlSerializer(type);
            using (StringReader read = new StringReader(xmlObj))
            {
                myObject = xml.Deserialize(read);                              
            }            
            return myObject;
        }

        /// <summary>
        /// Returns a new object of source's runtime type, deserialized from source's XML.
        /// </summary>
        public static object CloneObject(object source)
        {
            return XmlHelper.DeSerialize(XmlHelper.Serialize(source),source.GetType());
        }

    }
}
