using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class SalesReportRepositoryMocks : ISalesReportRepositoryRemote
	{
		/// <summary>
		/// Returns a sales report whose Data is a fixed string literal, ignoring the token type,
		/// token and store passed in.
		/// </summary>
		public SalesReportModel FetchSalesReport(string tokenType, string token, StoreModel store)
		{
			SalesReportModel response = new SalesReportModel();
			response.Data = "wrehtdjyfukgihojpkuy87t6drtsljhugyftghkjlhgfnmh,jkhvmgcjh";  
			return response;
		}
	}
}
