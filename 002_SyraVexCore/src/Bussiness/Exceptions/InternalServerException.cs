/*
 * Exception whose Message always returns the general error resource string, whatever it was
 * constructed with.
 */
using System;
using SyraVex.Core.Resources;

namespace SyraVex.Core.Bussiness.Exceptions
{
    public class InternalServerException : Exception
    {
        public override string Message
        {
            get
            {
                return GeneralStrings.ErrorMessage;
            }
        }
    }
}
