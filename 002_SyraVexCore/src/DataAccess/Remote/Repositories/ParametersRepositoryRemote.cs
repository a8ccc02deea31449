/*
 * Retrieves the parameters from api/parameters with the caller's token and maps them to
 * ParametersModel.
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
    ///     This repository access to a parameters endpoint.
    /// </summary>
    public class ParametersRepositoryRemote : IParametersRepositoryRemote
    {
        private readonly IMapper mapper;
        string parametersEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public ParametersRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            parametersEndpoint = "api/parameters";
        }

        /// <summary>
        /// Builds a new header and consumer on each call, so nothing is cached and every call goes
        /// to the server.
        /// </summary>
        public ParametersModel RetrievePreference(string tokenType, string token)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // As a GET this sends no body; only the Authorization header carries the token, and
            // ConsumeRestService applies its default 22-second timeout.
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, ParametersResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + parametersEndpoint, HttpMethod.Get, tokenService);
            // A failed status, or JSON that does not fit ParametersResponseDto, throws before
            // mapping, so this line only sees a deserialized reply.
            return mapper.Map<ParametersModel>(response);
        }
    }
}
