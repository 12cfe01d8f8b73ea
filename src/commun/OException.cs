/*
 * Exception type with the three usual constructors, each passing its arguments straight to
 * System.Exception.
 */
using System;

namespace commun
{
    public class OException : System.Exception
    {
        public OException()
        {
        }

        public OException(string message)
            : base(message)
        {
        }

        public OException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
