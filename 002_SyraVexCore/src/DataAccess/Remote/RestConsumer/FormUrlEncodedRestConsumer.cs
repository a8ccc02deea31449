using System.Collections.Generic;
using System.Net.Http;

namespace SyraVex.Core.DataAccess.Remote.RestConsumer
{
    /// <summary>
    ///     This class represents a rest consumer with the condition of handle a Form Urlencoded type Content in the request
    /// </summary>
    /// <typeparam name="PRequest">The type of the request to be sent</typeparam>
    /// <typeparam name="TResponse">The type of the response that expect to retrieve</typeparam>
    public class FormUrlEncodedRestConsumer<PRequest, TResponse> : BaseRestConsumer<PRequest, TResponse>
    {
        /// <summary>
        /// Encoded as the request body on every call, whatever the HTTP method.
        /// </summary>
        private readonly Dictionary<string, string> requestObject;

        public FormUrlEncodedRestConsumer(Dictionary<string, string> requestObject)
        {
            this.requestObject = requestObject;
        }

        protected override void SetServiceContent(HttpRequestMessage requestMessage)
        {
            // Produces application/x-www-form-urlencoded content, with keys and values escaped by
            // FormUrlEncodedContent.
            requestMessage.Content = new FormUrlEncodedContent(requestObject);
        }
    }
}
