/*
 * Fetches the category list from api/categoryitems and maps the JSON reply to DataCategoryModel.
 * Fetch wraps the token in an AuthorizationHeader, but JsonRestConsumer writes a body only for
 * POST and PUT, so this GET sends none. The token reaches the server through the Authorization
 * header built from tokenService.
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
    ///     This repository access to a categories endpoint.
    /// </summary>
    public class CategoriesRepositoryRemote : ICategoriesRepositoryRemote
    {
        private readonly IMapper mapper;
        string categoriesEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public CategoriesRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            categoriesEndpoint = "api/categoryitems";
        }

        public DataCategoryModel Fetch(string tokenType, string token)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, CategoriesResponseDto>(header);
            // Joins the type and the token with one space, so "Bearer" and "abc" give "Bearer
            // abc", which is the exact Authorization header value.
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + categoriesEndpoint,HttpMethod.Get, tokenService);
            return mapper.Map<DataCategoryModel>(response);
        }
    }
}
