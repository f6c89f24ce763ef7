/*
 * Converts objects between public-property bags, NameValueCollections, a flagged binary layout and
 * XML text. The two reflection methods match public properties to collection entries by name. The
 * byte-array pair shares one layout through WriteNullableString and ReadNullableString, so null
 * keys and values survive the round trip. The XML pair wraps XmlSerializer over UTF-8 bytes held
 * in memory.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace Ctrip.Common.Utility
{
    public class Serializer
    {
        /// <summary>
        /// Adds one entry per public property whose value is not null, using its ToString text; a
        /// null t adds nothing, and Add appends to existing keys rather than replacing them.
        /// </summary>
        public static void CastFlatObjectToNameValueCollection<T>(T t, NameValueCollection data)
        {
            if (t == null) return;
            Type tpe = t.GetType();
            System.Reflection.PropertyInfo[] pis = tpe.GetProperties();
            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                object o = pi.GetValue(t, null);
                if (o != null)
                {
                    data.Add(pi.Name, o.ToString());
                }
            }
        }
        /// <summary>
        /// Fills t's public properties from entries with the same name and skips missing or empty
        /// values; since t is passed by value, only a reference type shows the changes to the
        /// caller.
        /// </summary>
        public static void CastNameValueCollectionToFlatObject<T>(T t, NameValueCollection data)
        {
            if (data == null)
            {
                t = default(T);
                return;
            }
            Type tpe = t.GetType();
            System.Reflection.PropertyInfo[] pis = tpe.GetProperties();
            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                string s = data[pi.Name];
                if (!string.IsNullOrEmpty(s))
                {
                    Type type = pi.PropertyType;
                    // Enum.Parse accepts either a member name or its numeric text, such as "1".
                    if (type.IsEnum)
                    {
                        pi.SetValue(t, Enum.Parse(type, s), null);
                        continue;
                    }
                    // For Nullable<int>, the target becomes int, because Convert.ChangeType cannot
                    // convert to Nullable directly.
                    if (type.IsGenericType)
                    {
                        type = type.GetGenericArguments()[0];
                    }
                    pi.SetValue(t, Convert.ChangeType(s, type), null);
                }
            }
        }
        /// <summary>
        /// Layout: an Int32 entry count, then for each entry the key, an Int32 value count (-1 when
        /// GetValues returns null) and each value.
        /// </summary>
        public static byte[] CastNameValueCollectionToByteArray(NameValueCollection data)
        {
            if (data == null) return null;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms, System.Text.Encoding.UTF8);
            bw.Write(data.Count);
            for (int i = 0; i < data.Count; i++)
            {
                WriteNullableString(bw, data.GetKey(i));
                string[] values = data.GetValues(i);
                bw.Write(values == null ? -1 : values.Length);
                if (values != null)
                {
                    foreach (string value in values)
                    {
                        WriteNullableString(bw, value);
                    }
                }
            }
            bw.Flush();
            byte[] buffer = ms.ToArray();
            ms.Close();
            return buffer;
        }
        /// <summary>
        /// Reads the layout written by CastNameValueCollectionToByteArray; a null or empty array,
        /// or any read error such as truncated data, returns null.
        /// </summary>
        public static NameValueCollection CastByteArrayToNameValueCollection(byte[] b)
        {
            if (b == null) return null;
            if(b.Length==0) return null;
            try
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(b, 0, b.Length);
                ms.Position = 0;
                BinaryReader br = new BinaryReader(ms, System.Text.Encoding.UTF8);
                NameValueCollection data = new NameValueCollection();
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string key = ReadNullableString(br);
                    int valueCount = br.ReadInt32();
                    // A count of 0 or -1 comes back as one null value under the key, so the key
                    // itself is kept.
                    if (valueCount <= 0)
                    {
                        data.Add(key, null);
                        continue;
                    }
                    for (int j = 0; j < valueCount; j++)
                    {
                        data.Add(key, ReadNullableString(br));
                    }
                }
                ms.Close();
                return data;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// The leading bool lets ReadNullableString tell a null apart from an empty string.
        /// </summary>
        private static void WriteNullableString(BinaryWriter bw, string value)
        {
            bw.Write(value != null);
            if (value != null)
            {
                bw.Write(value);
            }
        }

        private static string ReadNullableString(BinaryReader br)
        {
            return br.ReadBoolean() ? br.ReadString() : null;
        }

        public static string SerialObject(object obj, Type type)
        {
            MemoryStream fs = new MemoryStream();
            System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(type);
            System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace keeps the default xsi and xsd
            // declarations off the root element.
            ns.Add("", "");

            s.Serialize(fs, obj,ns);
            // GetBuffer can be longer than the written data, so only fs.Length bytes are decoded.
            return System.Text.Encoding.UTF8.GetString(fs.GetBuffer(), 0, (int)fs.Length);

        }
        /// <param name="type">返回对象类型，结果请显示转换为强类型　</param>
        public static object SerialXML(string strXml, Type type)
        {
            // The text is encoded back into UTF-8 bytes for XmlSerializer; the caller casts the
            // result to type.
            MemoryStream fs = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strXml));
            System.Xml.Serialization.XmlSerializer s= new System.Xml.Serialization.XmlSerializer(type);
            return s.Deserialize(fs);
        }
    }

}
