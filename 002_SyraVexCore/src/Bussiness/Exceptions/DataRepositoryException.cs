/*
 * Exception for data-layer failures; the second constructor keeps the underlying exception as
 * InnerException so the cause is not lost.
 */
using System;

namespace SyraVex.Core.Bussiness.Exceptions
{
    public class DataRepositoryException : Exception
    {
        public DataRepositoryException(string message) : base(message)
        {
        }

        public DataRepositoryException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
