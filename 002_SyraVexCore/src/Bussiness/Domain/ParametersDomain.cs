/*
 * Wraps the remote parameters lookup with a connectivity check. Fetch first asks the network
 * manager; only when it reports a connection does it return what the remote repository gives for
 * the token type and token. Offline, it throws InternetException without touching the repository.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class ParametersDomain
    {
        private readonly IParametersRepositoryRemote parametersRepositoryRemote;
        private readonly INetworkManager networkManager;

        public ParametersDomain(IParametersRepositoryRemote parametersRepositoryRemote, INetworkManager networkManager)
        {
            this.parametersRepositoryRemote = parametersRepositoryRemote;
            this.networkManager = networkManager;
        }

        public ParametersModel Fetch(string tokenType, string token)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return parametersRepositoryRemote.RetrievePreference(tokenType, token);
            }

            throw new InternetException();
        }
    }
}
