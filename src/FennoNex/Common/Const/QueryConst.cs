/*
 * Holds shared query values for a page index, a page size and a minimum DateTime; as non-readonly
 * statics, any code can reassign them.
 */
using System;


namespace FennoNex.Common.Const
{
    /// <summary>
    /// 查询相关的常量
    /// </summary>
    public class QueryConst
    {
        public static int DEFAULT_PAGEINDEX = 1;
        public static int MAX_PAGESIZE = 1000;

        public static DateTime MIN_DATETIME = new DateTime(1900,1,1);
    }
}
