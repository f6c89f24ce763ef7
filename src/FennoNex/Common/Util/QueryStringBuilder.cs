/*
 * Gathers query conditions by operator into eight dictionaries: like, equal, not equal,
 * greater-or-equal, smaller-or-equal, smaller-than, in and not in. Each dictionary ignores key
 * case, so adding a key again under any casing replaces the earlier value instead of adding a
 * second condition. ToString walks the dictionaries in a fixed order, passes each value through
 * SecurityUtil.SecuritySql, drops entries whose result is empty, and joins the rest with '&'.
 * AddDateRangeQueryString turns a begin and end date into a greater-or-equal and a smaller-than
 * bound on one name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using FennoNex.Framework.Common;
using NHibernate.Criterion;

namespace FennoNex.Common.Util
{
    public class QueryStringBuilder
    {
        /// <summary>
        /// Like entries are written by ToString as plain name=value pairs with no quotes and no
        /// comparison operator.
        /// </summary>
        private Dictionary<string, string> likeStringCollection;

        public Dictionary<string, string> LikeStringCollection
        {
            get { return likeStringCollection; }
        }

        private Dictionary<string, string> equalStringCollection;

        public Dictionary<string, string> EqualStringCollection
        {
            get { return equalStringCollection; }
        }

        private Dictionary<string, string> notEqualStringCollection;

        public Dictionary<string, string> NotEqualStringCollection
        {
            get { return notEqualStringCollection; }
        }

        private Dictionary<string, string> lagerOrEqualQueryStringCollection;

        public Dictionary<string, string> LagerOrEqualQueryStringCollection
        {
            get { return lagerOrEqualQueryStringCollection; }
        }

        private Dictionary<string, string> smallerOrEqualQueryStringCollection;

        public Dictionary<string, string> SmallerOrEqualQueryStringCollection
        {
            get { return smallerOrEqualQueryStringCollection; }
        }

        private Dictionary<string, string> smallerThanQueryStringCollection;

        public Dictionary<string, string> SmallerThanQueryStringCollection
        {
            get { return smallerThanQueryStringCollection; }
        }

        private Dictionary<string, string> inQueryStringCollection;

        public Dictionary<string, string> InQueryStringCollection
        {
            get { return inQueryStringCollection; }
        }

        private Dictionary<string, string> notInQueryStringCollection;

        public Dictionary<string, string> NotInQueryStringCollection
        {
            get { return notInQueryStringCollection; }
        }

        public QueryStringBuilder()
        {
            // Each dictionary gets its own comparer instance, so lookups, overwrites and removals
            // all ignore case in the same way.
            likeStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            equalStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            notEqualStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            lagerOrEqualQueryStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            smallerOrEqualQueryStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            smallerThanQueryStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            inQueryStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
            notInQueryStringCollection = new Dictionary<string, string>(new CaseInsensitiveStringEqualityComparer());
        }

        public QueryStringBuilder(NameValueCollection queryString)
            : this()
        {
            // A null collection yields an empty builder, and every key it does hold becomes a like
            // condition.
            if (queryString != null)
            {
                foreach (string key in queryString.AllKeys)
                {
                    // A null key is skipped by the empty-name check in AddLikeQueryString, and a
                    // key with several values arrives as one comma-joined string from the
                    // collection's indexer.
                    AddLikeQueryString(key, queryString[key]);
                }
            }
        }
        
        /// <summary>
        /// Empty or null names are ignored, and a repeated name overwrites its earlier value
        /// instead of throwing; every other Add method below follows the same rule.
        /// </summary>
        public void AddLikeQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            likeStringCollection[paramName] = paramValue;
        }

        public void AddEqualQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            equalStringCollection[paramName] = paramValue;
        }

        public void AddNotEqualQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            notEqualStringCollection[paramName] = paramValue;
        }

        public void AddLagerOrEqualQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            lagerOrEqualQueryStringCollection[paramName] = paramValue;
        }

        public void AddSmallerOrEqualQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            smallerOrEqualQueryStringCollection[paramName] = paramValue;
        }

        public void AddDateRangeQueryString(string paramName, string beginDate, string endDate)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            // ConvertHelper.ToDateTime returning DateTime.MinValue is treated as no date, so an
            // unparsable begin value adds no lower bound.
            if (!string.IsNullOrEmpty(beginDate) && ConvertHelper.ToDateTime(beginDate) != DateTime.MinValue)
            {
                lagerOrEqualQueryStringCollection[paramName] = ConvertHelper.ToDateTime(beginDate).ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            // This end value is stored without adding a day, because one day past the last day
            // DateTime can hold would be out of range and AddDays would throw.
            if (endDate == "9999-12-31")
            {
                smallerThanQueryStringCollection[paramName] = ConvertHelper.ToDateTime(endDate).ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            else if (!string.IsNullOrEmpty(endDate) && ConvertHelper.ToDateTime(endDate) != DateTime.MinValue)
            {
                // Adding one day and using a strict less-than includes every time on the end day
                // itself, since the stored bound is midnight of the following day.
                smallerThanQueryStringCollection[paramName] = ConvertHelper.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }

        public void AddSmallerThanQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            smallerThanQueryStringCollection[paramName] = paramValue;
        }

        /// <summary>
        /// 等同 paramName in ('523','51232')
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        public void AddInQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            inQueryStringCollection[paramName] = paramValue;
        }

        /// <summary>
        /// 等同 paramName not in ('523','51232')
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        public void AddNotInQueryString(string paramName, string paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            notInQueryStringCollection[paramName] = paramValue;
        }

        public void RemoveLikeQueryString(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }
            likeStringCollection.Remove(paramName);
        }

        /// <summary>
        /// Returns "" both for an empty name and for a missing key, so callers cannot tell those
        /// two cases apart.
        /// </summary>
        public string GetAndRemoveEqualQueryString(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return "";
            }
            string str;
            if (!equalStringCollection.TryGetValue(paramName, out str))
            {
                return "";
            }
            // Removing the entry keeps the consumed value out of any later ToString output.
            equalStringCollection.Remove(paramName);
            return str;
        }

        public void Clear()
        {
            likeStringCollection.Clear();
            equalStringCollection.Clear();
            notEqualStringCollection.Clear();
            lagerOrEqualQueryStringCollection.Clear();
            smallerOrEqualQueryStringCollection.Clear();
            smallerThanQueryStringCollection.Clear();
            inQueryStringCollection.Clear();
            notInQueryStringCollection.Clear();
        }
        
        /// <summary>
        /// Sections are written in a fixed order: like, &gt;=, &lt;=, &lt;, =, !=, in, not in;
        /// spacing around operators and the '&amp;' differs from section to section.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in likeStringCollection)
            {
                // An entry whose value is empty after SecurityUtil.SecuritySql is left out
                // entirely rather than written with an empty value.
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append("=" + safeValue + "&");
                }
            }
            foreach (var item in lagerOrEqualQueryStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    // Bound and equality values are wrapped in single quotes, so name=2 in the
                    // equal dictionary is written as name='2' &.
                    sb.Append(">='" + safeValue + "'&");
                }
            }
            foreach (var item in smallerOrEqualQueryStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append(" <= '" + safeValue + "' &");
                }
            }
            foreach (var item in smallerThanQueryStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append(" < '" + safeValue + "' &");
                }
            }
            foreach (var item in equalStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append("='" + safeValue + "' &");
                }
            }
            foreach (var item in notEqualStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append("!='" + safeValue + "' &");
                }
            }
            foreach (var item in inQueryStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append(" in (");
                    // The value is split on commas and each piece is quoted separately: "1,2"
                    // becomes name in ('1','2')&.
                    string[] content = safeValue.Split(',');
                    string valueString = string.Empty;
                    foreach (string value in content)
                    {
                        valueString += "," + "'" + value + "'";
                    }
                    // Substring(1) drops the comma in front of the first quoted piece; the
                    // non-empty check above ensures there is at least one piece.
                    sb.Append(valueString.Substring(1));

                    sb.Append(")&");
                }
            }
            foreach (var item in notInQueryStringCollection)
            {
                string safeValue = SecurityUtil.SecuritySql(item.Value);
                if (!string.IsNullOrEmpty(safeValue))
                {
                    sb.Append(item.Key);
                    sb.Append(" not in (");
                    string[] content = safeValue.Split(',');
                    string valueString = string.Empty;
                    foreach (string value in content)
                    {
                        valueString += "," + "'" + value + "'";
                    }
                    sb.Append(valueString.Substring(1));

                    sb.Append(")&");
                }
            }
            // Trim removes the space left by sections that end in " &" before TrimEnd drops the
            // final '&', and any newline characters are then deleted from the whole text.
            return sb.ToString().Trim().TrimEnd('&').Replace("\n", "");
        }
        /// <summary>
        /// Counts only like entries; conditions in the other seven dictionaries do not change this
        /// value.
        /// </summary>
        public int ParameterCount
        {
            get { return likeStringCollection.Count; }
        }

        public void AddQueryString(string p, string p_2)
        {
            throw new Exception("兼容");
        }
    }
    /// <summary>
    /// Compares strings ignoring case, so dictionary keys that differ only in letter case are
    /// treated as the same key.
    /// </summary>
    internal class CaseInsensitiveStringEqualityComparer : IEqualityComparer<string>
    {
        #region IEqualityComparer<string> Members

        public bool Equals(string x, string y)
        {
            return string.Compare(x, y, true) == 0;
        }

        public int GetHashCode(string obj)
        {
            // Upper-casing before hashing gives every casing of a key the same hash, matching the
            // case-insensitive Equals; a null key throws here.
            return obj.ToUpper().GetHashCode();
        }

        #endregion
    }
}
