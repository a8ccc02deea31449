/*
 * Retrieves tutorial documents and images from the remote repository, with each call guarded by
 * the network manager's connection check. When no connection is reported, both methods throw
 * InternetException before the remote repository is touched. Results come back as
 * DocumentsTutorialModel and are not cached here.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class DocumentsDomain
    {
        private readonly IDocTutorialRepositoryRemote tutorialsRepositoryRemote;
        private readonly INetworkManager networkManager;

        public DocumentsDomain(IDocTutorialRepositoryRemote tutorialsRepositoryRemote,INetworkManager networkManager)
        {
            this.tutorialsRepositoryRemote = tutorialsRepositoryRemote;
            this.networkManager = networkManager;
        }
        public DocumentsTutorialModel Fetch(string tokenType,string token)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return tutorialsRepositoryRemote.FetchDocuments(tokenType,token);
            }

            throw new InternetException();
        }
        /// <summary>
        /// typeFile and url are forwarded unchanged to GetImages, after the token type and token.
        /// </summary>
        public DocumentsTutorialModel FetchImages(string tokenType, string token, int typeFile,string url)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return tutorialsRepositoryRemote.GetImages(tokenType, token, typeFile,url);
            }

            throw new InternetException();
        }
    }
}
