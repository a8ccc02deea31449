/*
 * Fetches a sales report for one store from api/salereports and maps it to SalesReportModel. The
 * store is identified by three query values taken from the StoreModel, and the token goes in the
 * Authorization header.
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
    ///     This repository access to a sales reports endpoint.
    /// </summary>
    public class SalesReportRepositoryRemote : ISalesReportRepositoryRemote
    {
        private readonly IMapper mapper;
        string salesReportEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public SalesReportRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            salesReportEndpoint = "api/salereports";
        }

        public SalesReportModel FetchSalesReport(string tokenType, string token, StoreModel store)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // store must not be null. Its values go in unencoded, so StoreId "5", DistrictCode
            // "D1" and Facility "F" give "api/salereports?storeId=5&districtCode=D1&facility=F"
            // after BaseUrl.
            var request = $"{ConstantsServices.BaseUrl + salesReportEndpoint}?storeId={store.StoreId}&districtCode={store.DistrictCode}&facility={store.Facility}";
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, SalesReportDto>(header);
            // Yields the same "TokenType Token" value as the other repositories, for example
            // "Bearer abc".
            var tokenService = $"{header.TokenType} {header.Token }";
            var response = restConsumer.ConsumeRestService(request, HttpMethod.Get, tokenService);
            return mapper.Map<SalesReportModel>(response);
        }
    }
}
