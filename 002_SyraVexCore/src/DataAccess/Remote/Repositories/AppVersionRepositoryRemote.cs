using System.Net.Http;
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.DataAccess.Remote.Dto;
using SyraVex.Core.DataAccess.Remote.RestConsumer;

namespace SyraVex.Core.DataAccess.Remote.Repositories
{
    /// <summary>
    ///     This repository access to an app version endpoint.
    /// </summary>
    public class AppVersionRepositoryRemote : IAppVersionRepositoryRemote
    {
        private readonly IMapper mapper;
        string appVersionEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public AppVersionRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            // The path is relative and is appended to ConstantsServices.BaseUrl.
            appVersionEndpoint = "api/configurationsettings/getiosversion";
        }

        /// <summary>
        /// No token string is passed, so no Authorization header is sent. The null request object
        /// is never serialized because the call is a GET.
        /// </summary>
        public AppVersionResponseModel Fetch()
        { 
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, AppVersionResponseDto>(null);
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + appVersionEndpoint, HttpMethod.Get);
            return mapper.Map<AppVersionResponseModel>(response);
        }
    }
}
