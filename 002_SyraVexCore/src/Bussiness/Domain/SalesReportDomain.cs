/*
 * Fetches a store's sales report from the remote repository only when the network check passes.
 * Otherwise it throws InternetException without attempting the call, so callers must handle that
 * exception and will not get a null result. The token type and token are passed through unchanged.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class SalesReportDomain
    {
        private readonly ISalesReportRepositoryRemote salesReportRepositoryRemote;
        private readonly INetworkManager networkManager;

        public SalesReportDomain(ISalesReportRepositoryRemote salesReportRepositoryRemote, INetworkManager networkManager)
        {
            this.salesReportRepositoryRemote = salesReportRepositoryRemote;
            this.networkManager = networkManager;
        }

        public SalesReportModel Fetch(string tokenType, string token, StoreModel store)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return salesReportRepositoryRemote.FetchSalesReport(tokenType, token, store);
            }

            throw new InternetException();
        }
    }
}
