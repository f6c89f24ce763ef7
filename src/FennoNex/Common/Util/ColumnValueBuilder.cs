/*
 * Gathers column name-to-value pairs into one dictionary that a caller can hand on as a set.
 */
using System.Collections.Generic;

namespace FennoNex.Common.Util
{
    public class ColumnValueBuilder
    {
        private Dictionary<string, object> columnCollection;
        public ColumnValueBuilder()
        {
            columnCollection = new Dictionary<string, object>();
        }
        public void SetColumnValue(string columnName, object columnValue)
        {
            // Dictionary.Add throws ArgumentException when the same column name is set twice, and
            // ArgumentNullException when the name is null.
            columnCollection.Add(columnName, columnValue);
        }
        public Dictionary<string, object> GetColumnValueCollection()
        {
            // Returns the live dictionary, not a copy, so later SetColumnValue calls show up in
            // it.
            return columnCollection;
        }
    }
}
