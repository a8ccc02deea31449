/*
 * Reads file documents from api/filedocument in three ways, and each result is deserialized as
 * DocumentResponseDto and mapped to DocumentsTutorialModel. FetchDocuments uses the fixed query
 * typeFile=0, GetImages takes a numeric type plus a raw query suffix, and GetImagesJustDate takes
 * the type and a start date. Each call builds its own header and consumer, so the methods share
 * only the two endpoint strings and the mapper.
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
    ///     This repository access to a Docs endpoint.
    /// </summary>
    public class DocumentosRepositoryRemote : IDocTutorialRepositoryRemote
    {
        private readonly IMapper mapper;
        string tutorialsEndpoint;
        string docEndpoint;
        /// <summary>
        ///     Create a new instance of the repository.
        /// </summary>
        /// <param name="mapper">An IMapper interface to transform the objects.</param>
        public DocumentosRepositoryRemote(IMapper mapper)
        {
            this.mapper = mapper;
            // Already carries its query string, so any further parameter would have to start with
            // "&".
            tutorialsEndpoint = "api/filedocument?typeFile=0";
            docEndpoint = "api/filedocument";
        }

        public DocumentsTutorialModel FetchDocuments(string tokenType, string token)
        { 
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, DocumentResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + tutorialsEndpoint,HttpMethod.Get, tokenService);
            return mapper.Map<DocumentsTutorialModel>(response);
        }

        public DocumentsTutorialModel GetImages(string tokenType, string token, int typeFile, string urlNew)
        {
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, DocumentResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            // urlNew is appended as is after the type, so it must begin with "&" when it adds
            // parameters. For example, typeFile 2 and "&page=1" give BaseUrl +
            // "api/filedocument?typeFile=2&page=1", and an empty urlNew leaves only the type.
            var url = ConstantsServices.BaseUrl + docEndpoint + "?typeFile=" + typeFile + urlNew;
            var response = restConsumer.ConsumeRestService(url, HttpMethod.Get, tokenService);
            return mapper.Map<DocumentsTutorialModel>(response);
        }

        public DocumentsTutorialModel GetImagesJustDate(string tokenType, string token, string typeFile, string dateFrom)
        {
            var header = new AuthorizationHeader
            {
                TokenType = tokenType,
                Token = token
            };
            var restConsumer = new JsonRestConsumer<AuthorizationHeader, DocumentResponseDto>(header);
            var tokenService = $"{header.TokenType} {header.Token}";
            // Both values go in as given, without encoding, so dateFrom must already be in a form
            // the server accepts.
            var response = restConsumer.ConsumeRestService(ConstantsServices.BaseUrl + docEndpoint + "?typeFile=" + typeFile + "&dateFrom=" + dateFrom, HttpMethod.Get, tokenService);
            return mapper.Map<DocumentsTutorialModel>(response);
        }
    }
}
