/*
 * Base exception type with only the parameterless and message constructors of Exception.
 */
using System;

namespace FennoNex.Common.FennoNexException
{
    public class BaseException : Exception
    {
        public BaseException()
            : base()
        {
        }

        public BaseException(string message)
            : base(message)
        {
        }
    }
}
