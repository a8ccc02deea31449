/*
 * Signals a missing network connection. Because Message is overridden, both constructors report
 * the connection-error resource string; the one-argument form also keeps the caught exception as
 * InnerException.
 */
using System;
using SyraVex.Core.Resources;

namespace SyraVex.Core.Bussiness.Exceptions
{
    public class InternetException : Exception
    {
        public InternetException(Exception exception) : base(GeneralStrings.MessageConnectionError, exception)
        {
        }

        public InternetException()
        {
        }

        public override string Message
        {
            get
            {
                return GeneralStrings.MessageConnectionError;
            }
        }
    }
}
