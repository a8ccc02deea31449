/*
 * Maps the status code of a failed response to the exception that BaseRestConsumer then throws.
 * The code is fixed at construction, and HandleRequest returns the exception rather than throwing
 * it, so the caller does the raising.
 */
using System;
using System.Net;
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Resources;

namespace SyraVex.Core.DataAccess.Remote
{
    public class HttpErrorHandler
    {
        private readonly HttpStatusCode statusCode;

        public HttpErrorHandler(HttpStatusCode statusCode)
        {
            this.statusCode = statusCode;
        }

        /// <summary>
        ///     Function to check Http Errors and inits a exception related.
        /// </summary>
        /// <returns>A exception with the type that descibe the http error.</returns>
        public Exception HandleRequest()
        {
            // Only BadRequest and GatewayTimeout get their own exception types; Unauthorized,
            // Forbidden, 500 and any other code, such as 404, yield InternalServerException.
            switch (statusCode)
            {
                case HttpStatusCode.InternalServerError:
                    return new InternalServerException();
                case HttpStatusCode.BadRequest:
                    return new UserAuthenticationException();
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    return new InternalServerException();
                case HttpStatusCode.GatewayTimeout:
                    return new TimeoutException(GeneralStrings.TimeoutErrorMessage);
                default:
                    return new InternalServerException();
            }
        }
    }
}
