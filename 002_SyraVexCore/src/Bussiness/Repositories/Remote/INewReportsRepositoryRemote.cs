/*
 * Fetches a new report for a store identified by a string.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface INewReportsRepositoryRemote
    {
        NewReportModel FetchNewReport(string tokenType, string token, string store);
    }
}
