/*
 * Exchanges a user name and password for a token at ConstantsServices.LoginEndpoint and maps the
 * reply to TokenModel.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.DataAccess.Remote.Dto;
using SyraVex.Core.DataAccess.Remote.RestConsumer;
using System.Collections.Generic;
using System.Net.Http;

namespace SyraVex.Core.DataAccess.Remote.Repositories
{
    public class LoginRepositoryRemote : ILoginRepositoryRemote
    {
        private readonly IMapper mapper;

        /// <summary>
        ///     Create a new instance of the Login repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public LoginRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public TokenModel Login(string userName, string password)
        {
            // The dictionary is sent as a form-urlencoded POST body together with the fixed values
            // from ConnectionConstants. No Authorization header is added, because none is passed
            // to ConsumeRestService.
            var restConsumer = new FormUrlEncodedRestConsumer<TokenResponseDto, TokenResponseDto>(new Dictionary<string, string>
            {
                ["username"] = userName,
                ["password"] = password,
                ["grant_type"] = ConnectionConstants.GrantType,
                ["scope"] = ConnectionConstants.Scope,
                ["client_id"] = ConnectionConstants.ClientId,
                ["response_type"] = ConnectionConstants.ResponseType
            });
            // A 400 reply becomes UserAuthenticationException, a 504 becomes TimeoutException, and
            // any other failure becomes InternalServerException, all thrown from this call.
            var response = restConsumer.ConsumeRestService(ConstantsServices.LoginEndpoint, HttpMethod.Post);
            return mapper.Map<TokenModel>(response);
        }
    }
}
