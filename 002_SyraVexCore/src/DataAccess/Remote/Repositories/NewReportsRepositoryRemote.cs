/*
 * Fetches the merchandiser report for one store and maps it to NewReportModel. The store is added
 * as a path segment rather than a query parameter, and the token travels in the Authorization
 * header built from tokenType and token.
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
    ///     This repository access to a merchandiser report endpoint.
    /// </summary>
    public class NewReportsRepositoryRemote : INewReportsRepositoryRemote
    {
        private readonly IMapper mapper;
        string newReportEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public NewReportsRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            // The trailing slash lets the store value be appended directly as the last path
            // segment.
            newReportEndpoint = "api/merchandiserreport/";
        }

        public NewReportModel FetchNewReport(string tokenType, string token, string store)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // Store "12" gives BaseUrl + "api/merchandiserreport/12"; an empty store leaves the
            // bare endpoint with its trailing slash.
            var request = $"{ConstantsServices.BaseUrl + newReportEndpoint + store}";
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, NewReportDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(request, HttpMethod.Get, tokenService);
            return mapper.Map<NewReportModel>(response);
        }
    }
}
