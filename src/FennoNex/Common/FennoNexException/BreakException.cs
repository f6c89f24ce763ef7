/*
 * Exception type that only passes its message on to BaseException.
 */
namespace FennoNex.Common.FennoNexException
{
    public class BreakException : BaseException
    {
        public BreakException(string message) : base(message)
        { 
        }
    }
}
