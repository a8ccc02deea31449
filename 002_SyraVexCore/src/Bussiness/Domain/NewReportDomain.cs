/*
 * Fetches a new-report payload for a given store from the remote repository, passing the token
 * type and token through. The connectivity check runs first; when it fails, InternetException is
 * thrown and the repository is not called. The result's Data is a single string.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
	public class NewReportDomain
	{
		private readonly INewReportsRepositoryRemote newReportRepositoryRemote;
        private readonly INetworkManager networkManager;

        public NewReportDomain(INewReportsRepositoryRemote newReportRepositoryRemote, INetworkManager networkManager)
		{
			this.newReportRepositoryRemote = newReportRepositoryRemote;
            this.networkManager = networkManager;
		}

		public NewReportModel Fetch(string tokenType, string token, string store)
		{
            if (networkManager.CheckNetworkConnection()) {
                return newReportRepositoryRemote.FetchNewReport(tokenType, token, store);
            }

            throw new InternetException();
		}
	}
}
