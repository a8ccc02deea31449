/*
 * Fetches the sales report for the given store, authenticated by the token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface ISalesReportRepositoryRemote
    {
        SalesReportModel FetchSalesReport(string tokenType, string token, StoreModel store);
    }
}
