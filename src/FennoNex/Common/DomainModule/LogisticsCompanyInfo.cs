/*
 * Data holder for a logistics company record with an integer ID, a code, a name and a Reg_mail_no
 * string. Each property stores and returns its backing field without checks. The parameterless
 * constructor leaves ID at zero and the strings null.
 */
namespace FennoNex.Common.DomainModule
{
    public class LogisticsCompanyInfo
    {
        private int id;
        private string code;
        private string name;
        private string reg_mail_no;

        public LogisticsCompanyInfo()
        { }
        /// <summary>
        /// Assigns all four fields through the properties; null strings are kept as given.
        /// </summary>
        public LogisticsCompanyInfo(int id,string code,string name,string reg_mail_no)
        {
            this.ID = id;
            this.Code = code;
            this.Name = name;
            this.Reg_mail_no = reg_mail_no;
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Reg_mail_no
        {
            get { return reg_mail_no; }
            set { reg_mail_no = value; }
        }
 
    }
}
