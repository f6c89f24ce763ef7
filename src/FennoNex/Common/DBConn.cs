/*
 * String constants named for select, log4netdb insert and back uses, with each _PRD entry as its
 * own key. Each value repeats the constant's name, but the Select constants spell it SELECT.
 */
namespace FennoNex.Common
{
    public class DBConn
    {
        public const string CommDB_SELECT = "CommDB_SELECT";

        public const string Common_Select = "Common_SELECT";
        public const string JBGH_Order_Select = "JBGH_Order_SELECT";
        public const string JBGH_Order_PRD_Select = "JBGH_Order_PRD_SELECT";
        public const string log4netdb_INSERT = "log4netdb_INSERT";
        public const string log4netdb_PRD_INSERT = "log4netdb_PRD_INSERT";
        public const string JBGH_Back = "JBGH_Back";
        
    }
}
