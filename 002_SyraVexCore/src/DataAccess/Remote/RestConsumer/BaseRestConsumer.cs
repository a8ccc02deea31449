using System;
using System.Net.Http;
using SyraVex.Core.Bussiness.Exceptions;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.RestConsumer
{
    /// <summary>
    ///     This class manages all request to the remote data source like a rest http endpoint
    /// </summary>
    /// <typeparam name="PRequest">The type of the request to be sent</typeparam>
    /// <typeparam name="TResponse">The type of the response that expect to retrieve</typeparam>
    public abstract class BaseRestConsumer<PRequest, TResponse>
    {
        /// <summary>
        ///     This method consumest the rest service, evaluates and manage possible errors that might
        ///     arrive with the request.
        /// </summary>
        /// <param name="url">The url of the endpoint to be asked.</param>
        /// <param name="method">The specific http verb that represents the action to the endpoint. Ej: GET, POST, PUT or DELETE</param>
        /// <param name="headers">Specific headers to add to the request</param>
        /// <param name="timeOutInSeconds">Specific time out to the call service</param>
        /// <returns>A object response type TResponse, that wrapps the result from the remote resource.</returns>
        public TResponse ConsumeRestService(string url, HttpMethod method, string headers = null, double timeOutInSeconds = 22d)
        {
            // Content is attached before sending, because subclasses decide on the body from the
            // request method.
            var requestMessage = new HttpRequestMessage(method, url);
            SetServiceContent(requestMessage);
            // A new HttpClient is created per call and disposed on return. The timeout defaults to
            // 22 seconds.
            using (var httpClient = new HttpClient {Timeout = TimeSpan.FromSeconds(timeOutInSeconds)})
            {
                if (headers != null)
                {
                    // headers is the whole Authorization value, e.g. "Bearer abc". A null value
                    // sends no Authorization header.
                    httpClient.DefaultRequestHeaders.Add("Authorization", headers);
                }
                HttpResponseMessage response;
                try
                {
                    // This blocks on SendAsync. Any send failure, including a timeout, is replaced
                    // by InternalServerException.
                    response = httpClient.SendAsync(requestMessage).Result;
                }
                catch (Exception)
                {
                    throw new InternalServerException();
                }
                return ManageResponseMessages(response);
            }
        }

        /// <summary>
        /// Subclasses attach the request body here. This runs before the request is sent.
        /// </summary>
        protected abstract void SetServiceContent(HttpRequestMessage requestMessage);

        private static TResponse ManageResponseMessages(HttpResponseMessage response)
        {
            // The body is read before the status check, but on error it is discarded.
            var resultContent = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                var handlerError = new HttpErrorHandler(response.StatusCode);
                var exception = handlerError.HandleRequest();
                throw exception;
            }
            try
            {
                // Malformed JSON becomes InternalServerException. An empty body yields null
                // instead of throwing.
                var resultValue = JsonConvert.DeserializeObject<TResponse>(resultContent);
                return resultValue;
            }
            catch (Exception)
            {
                throw new InternalServerException();
            }
        }
    }
}
