using System.Net.Http;
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.DataAccess.Remote.Dto;
using SyraVex.Core.DataAccess.Remote.RestConsumer;

namespace SyraVex.Core.DataAccess.Remote.Repositories
{
    /// <summary>
    ///     This repository access to a message boards endpoint.
    /// </summary>
    public class MessageRepositoryRemote : IMessageRepositoryRemote
    {
        private readonly IMapper mapper;
        string messageEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public MessageRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            messageEndpoint = "api/messageboards";
        }

        /// <summary>
        /// Sends the Authorization value as "TokenType Token", e.g. "Bearer abc". The header object
        /// is not sent as a body because the call is a GET.
        /// </summary>
        public DataMessageModel FetchMessages(string tokenType, string token)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, MessagesResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            // The relative path is appended to ConstantsServices.BaseUrl.
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + messageEndpoint,HttpMethod.Get, tokenService);
            return mapper.Map<DataMessageModel>(response);
        }
    }
}
