/*
 * Holds the parts of a paged query: filter text, sort text, a lock name, page index and page size.
 * Filter text is built through the QueryStringBuilder exposed as QueryBuilder and read back
 * through Where. Paging starts from the QueryConst defaults until callers set it.
 */
namespace FennoNex.Common.Util
{
    public class QueryCondition
    {

        private string _where;
        private string _sortby;
        private string _lockName;
        private int _pageIndex;
        private int _pageSize;
        private QueryStringBuilder _queryStringBuilder;
        /// <summary>
        /// Has no setter and returns the builder's current text on each read, so conditions are
        /// added through QueryBuilder.
        /// </summary>
        public string Where { get { return _queryStringBuilder.ToString(); } }
        public string Sort { get { return _sortby; } set { _sortby = value; } }
        public int PageIndex { get { return _pageIndex; } set { _pageIndex = value; } }
        public int PageSize { get { return _pageSize; } set { _pageSize = value; } }
        public string LockName { get { return _lockName; } set { _lockName = value; } }
        public QueryStringBuilder QueryBuilder { get { return _queryStringBuilder; } }
        public QueryCondition()
        {
            _where = string.Empty;
            _sortby = string.Empty;
            _lockName = "";
            _pageIndex = FennoNex.Common.Const.QueryConst.DEFAULT_PAGEINDEX;
            // The page size starts at MAX_PAGESIZE, not a smaller page.
            _pageSize = FennoNex.Common.Const.QueryConst.MAX_PAGESIZE;
            _queryStringBuilder = new QueryStringBuilder();
        }
    }

}
