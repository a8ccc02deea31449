/*
 * Fetches the message list from the remote repository using the caller's token type and token,
 * guarded by a connectivity check. With no connection the method throws InternetException instead
 * of calling the repository. This class does not cache the messages locally.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class MessageDomain
    {
        private readonly IMessageRepositoryRemote messageRepositoryRemote;
        private readonly INetworkManager networkManager;

        public MessageDomain(IMessageRepositoryRemote messageRepositoryRemote, INetworkManager networkManager)
        {
            this.messageRepositoryRemote = messageRepositoryRemote;
            this.networkManager = networkManager;
        }

        public DataMessageModel Fetch(string tokenType,string token)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return messageRepositoryRemote.FetchMessages(tokenType,token);
            }

            throw new InternetException();
        }
    }
}
