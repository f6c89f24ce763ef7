/*
 * Copies property values between objects by reflection and describes differences between them.
 * Convert pairs each destination property with the first source property whose name matches
 * ignoring case, and copies the value across. ConvertToInfo and ConvertToEntity first run Convert,
 * then read an XML mapping file under the application base directory and copy extra pairs whose
 * names differ between source and destination. GetDiffDesc and FindPropertiesWithNull only read
 * values and return text. Every call reflects over public instance properties, so the cost grows
 * with the product of the two property counts.
 */
using System;
using System.Text;
using System.Reflection;
using FennoNex.Framework.Common;

namespace FennoNex.Common.Util
{
    public static class ObjectConvertHelper
    {
        /// <summary>
        /// 将结果集行转换为类的属性(相同实体类间的转换)
        /// </summary>
        /// <param name="source">源类</param>
        /// <param name="dest">目的类</param>
        public static void Convert(object source, object dest)
        {
            // A null source or destination is ignored silently rather than reported.
            if (source == null || dest == null)
            {
                return;
            }
            Type sourceType = source.GetType();
            Type destType = dest.GetType();

            PropertyInfo[] sourcePropertyInfo = sourceType.GetProperties();
            PropertyInfo[] propertyInfo = destType.GetProperties();

            foreach (PropertyInfo item in propertyInfo)
            {
                foreach (PropertyInfo item2 in sourcePropertyInfo)
                {
                    // Names are lowercased before comparing, so a source Name fills a destination
                    // NAME; the break means only the first matching source property is used.
                    if (item2.Name.ToLower() == item.Name.ToLower())
                    {
                        // Reflection throws if the destination property has no setter or the
                        // source value's type cannot be assigned to it, and the copy stops partway
                        // with earlier properties already set.
                        item.SetValue(dest, item2.GetValue(source, null), null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 找出空的属性
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string FindPropertiesWithNull(Object obj)
        {
            StringBuilder sb = new StringBuilder();
            // A null obj throws here; nothing guards it.
            Type type = obj.GetType();
            PropertyInfo[] propertyInfo = type.GetProperties();
            foreach (PropertyInfo item in propertyInfo)
            {
                if (item.GetValue(obj, null) == null)
                {
                    // Names are joined with no separator, so null Name and Age give "无 Name无 Age".
                    sb.Append("无 " + item.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 比较对象值得不同
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static string GetDiffDesc(Object source, Object dest)
        {
            StringBuilder sb = new StringBuilder();
            Type sourceType = source.GetType();
            Type destType = dest.GetType();

            PropertyInfo[] sourcePropertyInfo = sourceType.GetProperties();
            PropertyInfo[] propertyInfo = destType.GetProperties();

            foreach (PropertyInfo item in propertyInfo)
            {
                foreach (PropertyInfo item2 in sourcePropertyInfo)
                {
                    // Unlike Convert, names must match exactly including case, and properties
                    // named updatetime, updateby or updateby_int in any case are never compared.
                    if (item2.Name.ToLower()!="updatetime" && item2.Name.ToLower() != "updateby" && item2.Name.ToLower() != "updateby_int" && item2.Name == item.Name)
                    {
                        // Both values go through ConvertHelper.ToString before comparing, so the
                        // result depends on how that helper renders each type rather than on
                        // reference or Equals checks.
                        if (ConvertHelper.ToString(item2.GetValue(source, null)) != ConvertHelper.ToString(item.GetValue(dest, null)))
                        {
                            // Source is treated as the old value and dest as the new one: Name
                            // changing from a to b appends "Name从a改为b,", and the trailing comma is
                            // kept in the result.
                            sb.AppendFormat("{0}从{1}改为{2},", item2.Name, item2.GetValue(source, null), item.GetValue(dest, null));
                        }
                        // Stops after the first name match whether or not the values differed, so
                        // each destination property is reported at most once.
                        break;
                    }
                }
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// 将结果集行转换为类的属性
        /// </summary>
        /// <param name="tabName">要从数据库表转换类的表名</param>
        /// <param name="source">数据源</param>
        /// <param name="dest">要转换对象的类</param>
        /// <returns>类的属性名=="表的字段名"</returns>
        public static void ConvertToInfo(String tabName, Object source, Object dest)
        {
            if (String.IsNullOrEmpty(tabName) || source == null || dest == null)
            {
                return;
            }
            // Same-named properties are copied first, so a mapping from the XML file overwrites
            // any value Convert already set on that destination property.
            Convert(source, dest);
            Type sourceType = source.GetType();
            Type destType = dest.GetType();

            PropertyInfo[] sourcePropertyInfo = sourceType.GetProperties();
            PropertyInfo[] propertyInfo = destType.GetProperties();

            System.Xml.XmlDocument myxd = new System.Xml.XmlDocument();
            // With no resolver, the document loader does not fetch external DTDs or entities
            // referenced by the file.
            myxd.XmlResolver = null;
            // The file is read from disk on every call, and Load throws if it is missing or
            // malformed.
            myxd.Load(AppDomain.CurrentDomain.BaseDirectory + "Service/Autogenerate/infoToProperties.xml");
            System.Xml.XmlNode rootNode = myxd.SelectSingleNode("infoToProperties");
            System.Xml.XmlNodeList list = rootNode.SelectNodes("table");
            foreach (System.Xml.XmlNode xn in list)
            {
                // Table names are matched exactly, including case; if no table matches, only the
                // Convert copy above takes effect.
                if (xn.SelectSingleNode("name").InnerText == tabName)
                {
                    System.Xml.XmlNodeList propertysList = xn.SelectNodes("propertys");
                    foreach (System.Xml.XmlNode property in propertysList)
                    {
                        bool isSet = false;
                        foreach (PropertyInfo item in propertyInfo)
                        {
                            foreach (PropertyInfo item2 in sourcePropertyInfo)
                            {
                                // TableName names the source property and ModelName the
                                // destination property, both compared ignoring case; for example
                                // TableName="user_name", ModelName="UserName" copies
                                // source.user_name into dest.UserName. A propertys node missing
                                // either attribute throws a NullReferenceException here.
                                if (item2.Name.ToLower() == property.Attributes["TableName"].Value.ToLower() &&
                                    property.Attributes["ModelName"].Value.ToLower() == item.Name.ToLower())
                                {
                                    item.SetValue(dest, item2.GetValue(source, null), null);
                                    isSet = true;
                                    break;
                                }
                            }
                            // Once one pair is copied for this mapping entry, the search over
                            // destination properties ends and the next entry is taken.
                            if (isSet)
                            {
                                break;
                            }
                        }
                    }
                    // Only the first table element with a matching name is applied.
                    break;
                }
            }
        }

        /// <summary>
        /// 将结果集行转换为类的属性
        /// </summary>
        /// <param name="tabName">要从数据库表转换类的表名</param>
        /// <param name="source">数据源</param>
        /// <param name="dest">要转换对象的类</param>
        /// <returns>类的属性名=="表的字段名"</returns>
        public static void ConvertToEntity(String tabName, Object source, Object dest)
        {
            if (String.IsNullOrEmpty(tabName) || source == null || dest == null)
            {
                return;
            }
            Convert(source, dest);
            Type sourceType = source.GetType();
            Type destType = dest.GetType();

            PropertyInfo[] sourcePropertyInfo = sourceType.GetProperties();
            PropertyInfo[] propertyInfo = destType.GetProperties();

            System.Xml.XmlDocument myxd = new System.Xml.XmlDocument();
            myxd.XmlResolver = null;
            // Same procedure as ConvertToInfo, but the mappings come from a different file whose
            // root element is PropertiesToEntity.
            myxd.Load(AppDomain.CurrentDomain.BaseDirectory + "Service/Autogenerate/PropertiesToEntity.xml");
            System.Xml.XmlNode rootNode = myxd.SelectSingleNode("PropertiesToEntity");
            System.Xml.XmlNodeList list = rootNode.SelectNodes("table");
            foreach (System.Xml.XmlNode xn in list)
            {
                if (xn.SelectSingleNode("name").InnerText == tabName)
                {
                    System.Xml.XmlNodeList propertysList = xn.SelectNodes("propertys");
                    foreach (System.Xml.XmlNode property in propertysList)
                    {
                        bool isSet = false;
                        foreach (PropertyInfo item in propertyInfo)
                        {
                            foreach (PropertyInfo item2 in sourcePropertyInfo)
                            {
                                if (item2.Name.ToLower() == property.Attributes["TableName"].Value.ToLower() &&
                                    property.Attributes["ModelName"].Value.ToLower() == item.Name.ToLower())
                                {
                                    item.SetValue(dest, item2.GetValue(source, null), null);
                                    isSet = true;
                                    break;
                                }
                            }
                            if (isSet)
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
    }
}
