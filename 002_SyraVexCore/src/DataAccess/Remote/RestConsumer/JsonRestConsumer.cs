using System.Net.Http;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.RestConsumer
{
    /// <summary>
    ///     This class represents a rest consumer with the condition of handle a JSON type Content in the request
    /// </summary>
    /// <typeparam name="PRequest">The type of the request to be sent</typeparam>
    /// <typeparam name="TResponse">The type of the response that expect to retrieve</typeparam>
    public class JsonRestConsumer<PRequest, TResponse> : BaseRestConsumer<PRequest, TResponse>
    {
        /// <summary>
        /// Serialized with Json.NET default settings when a body is sent.
        /// </summary>
        private readonly PRequest requestObject;

        public JsonRestConsumer(PRequest requestObject)
        {
            this.requestObject = requestObject;
        }
        
        protected override void SetServiceContent(HttpRequestMessage requestMessage)
        {
            // Only POST and PUT get a JSON body. For GET and other methods the request object is
            // ignored and may be null.
            if (requestMessage.Method == HttpMethod.Post ||
                requestMessage.Method == HttpMethod.Put)
            {
                var jsonContent = JsonConvert.SerializeObject(requestObject);
                requestMessage.Content = new StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
            }
        }
    }
}
