/*
 * Fetches the training video list from api/trainingvideos and maps it to DataTutorialsModel. Like
 * the other GET repositories, it sends no body and passes the token as the Authorization header in
 * the form "TokenType Token". Any failed status or unreadable JSON propagates as an exception.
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
    ///     This repository access to a tutorials endpoint.
    /// </summary>
    public class TutorialsRepositoryRemote : ITutorialsRepositoryRemote
    {
        private readonly IMapper mapper;
        string tutorialsEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public TutorialsRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            tutorialsEndpoint = "api/trainingvideos";
        }

        public DataTutorialsModel FetchTutorials(string tokenType, string token)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            // The header object here only supplies the token, since JsonRestConsumer writes a body
            // only for POST and PUT.
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, TutorialsResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + tutorialsEndpoint,HttpMethod.Get, tokenService);
            return mapper.Map<DataTutorialsModel>(response);
        }
    }
}
