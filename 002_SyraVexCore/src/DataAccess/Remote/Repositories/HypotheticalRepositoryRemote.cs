/*
 * Fetches the hypothetical inventory for one store from api/hypotheticalinventory and maps the
 * reply to DataHypotheticalModel. It differs from CategoryHypotheticalRepositoryRemote only in its
 * path and in its DTO and model types. The store number goes in the query and the token goes in
 * the Authorization header.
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
    ///     This repository access to a hypothetical inventory endpoint.
    /// </summary>
    public class HypotheticalRepositoryRemote : IHypotheticalInventoryRepositoryRemote
    {
        private readonly IMapper mapper;
        string hypotheticalInventoryEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public HypotheticalRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            hypotheticalInventoryEndpoint = "api/hypotheticalinventory";
        }

        public DataHypotheticalModel FetchHypothetical(string tokenType, string token, string storeNumber)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // With store "0123" the request is BaseUrl +
            // "api/hypotheticalinventory?storeNumber=0123"; the number is not encoded, so it must
            // be URL-safe.
            var request = $"{ConstantsServices.BaseUrl + hypotheticalInventoryEndpoint}?storeNumber={storeNumber}";
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, HypotheticalResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            // A non-success status throws the exception chosen by HttpErrorHandler, so callers
            // never receive a mapped error reply.
            var response = restConsumer.ConsumeRestService(request, HttpMethod.Get, tokenService);
            return mapper.Map<DataHypotheticalModel>(response);
        }
    }
}
