/*
 * Exception carrying an integer code alongside its message; ToString joins both, so message "fail"
 * with code 3 gives "fail__ExceptionCode=3__".
 */
namespace FennoNex.Common.FennoNexException
{
    public class FennoNexOperateException : BreakException
    {
        private int customerExceptionCode;

        public FennoNexOperateException(string message,int exCode)
            : base(message)
        {
           customerExceptionCode=exCode;//自定义异常类型码，标识业务相关
        }

        public override string ToString()
        {
            return Message+"__"+"ExceptionCode="+customerExceptionCode+"__";
        }
    }
}
