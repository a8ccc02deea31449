/*
 * Fetches the message list, authenticated by token type and token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IMessageRepositoryRemote
    {
        DataMessageModel FetchMessages(string tokenType, string token);
    }
}
