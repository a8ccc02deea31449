/*
 * Posts to api/filedocument with typeFile=1 using the caller's token and returns the reply as a
 * string. Because the method is POST, JsonRestConsumer serializes its request object, the
 * AuthorizationHeader, as the JSON body. tokenService is also sent in the Authorization header.
 */
using System.Net.Http;
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.DataAccess.Remote.Dto;
using SyraVex.Core.DataAccess.Remote.RestConsumer;

namespace SyraVex.Core.DataAccess.Remote.Repositories
{
    /// <summary>
    ///     This repository access to a file documents endpoint to send invoices.
    /// </summary>
    public class InvoiceRepository : IInvoiceRepository
    {
        private readonly IMapper mapper;
        public InvoiceRepository(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public string sendInvoice(string tokenType, string token, string image, string storeId)
        {
            var request = new System.Collections.Generic.Dictionary<string, string>();
            request.Add("file", "");
            request.Add("name", storeId);
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // This is the same resource that DocumentosRepositoryRemote reads, with typeFile 1
            // here instead of 0.
            string invoiceEndpoint = "api/filedocument?typeFile=1";
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, string>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + invoiceEndpoint, HttpMethod.Post, tokenService);
            // The JSON reply must deserialize to a string, such as a quoted JSON text, or
            // ConsumeRestService throws InternalServerException.
            return mapper.Map<string>(response);
        }
    }
}
