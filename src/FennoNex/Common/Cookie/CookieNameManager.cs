/*
 * Holds the string keys under which fax-sending and mail-sending form values are kept as cookies,
 * so that every reader and writer uses one spelling per key. Fax keys carry the FAXP_ prefix and
 * mail keys the MAILP_ prefix. All are const, so the text is compiled into each calling assembly.
 */
namespace FennoNex.Common.Cookie
{
    public class CookieNameManager
    {
        //Fax Cookie Key Name
        public const string FaxP_Tips = "FAXP_TIPS";
        public const string FaxP_OrderId = "FAXP_ORDERID";
        public const string FaxP_Provider = "FAXP_PROVIDER";
        public const string FaxP_ResourceId = "FAXP_RESOURCEID";
        public const string FaxP_ResourceType = "FAXP_RESOURCETYPE";
        public const string FaxP_Eid = "FAXP_EID";
        public const string FaxP_ResourceValue = "FAXP_RESOURCEVALUE";
        public const string FaxP_ResourceText = "FAXP_RESOURCETEXT";
        public const string FaxP_ProviderName = "FAXP_PROVIDERNAME";
        public const string FaxP_FaxNumber = "FAXP_FAXNUMBER";
        public const string FaxP_ContactName = "FAXP_CONTACTNAME";
        public const string FaxP_TakeoffDate = "FAXP_TAKEOFFDATE";
        public const string FaxP_ReturnDate = "FAXP_RETURNDATE";
        public const string FaxP_ContactTel = "FAXP_CONTACTTEL";
        public const string FaxP_Remark = "FAXP_REMARK";
        public const string FaxP_SendType = "FAXP_SENDTYPE";
        public const string FaxP_Display = "FAXP_DISPLAY";
      

        //mail Cookie Key Name
        public const string MailP_EmailTo = "MAILP_EMAILTO";
        /// <summary>
        /// MailCookieHelper reads each of these MAILP_ keys through a property of the same name.
        /// </summary>
        public const string MailP_OrderId = "MAILP_ORDERID";
        public const string MailP_Provider = "MAILP_PROVIDER";
        public const string MailP_Eid = "MAILP_EID";
        public const string MailP_Tips = "MAILP_TIPS";
        public const string MailP_EmailCc = "MAILP_EMAILCC";
        public const string MailP_OptionId = "MAILP_OPTIONID";
        public const string MailP_SelectedClient = "MAILP_SELECTEDCLIENT";
        public const string MailP_SelectedFlight = "MAILP_SELECTEDFLIGHT";
		
      /// <summary>
      /// Unlike the others, this key's text matches its member name exactly, in mixed case, with no
      /// FAXP_ or MAILP_ prefix.
      /// </summary>
      public const string SwtichFlag= "SwtichFlag";
 

        
    }
}
