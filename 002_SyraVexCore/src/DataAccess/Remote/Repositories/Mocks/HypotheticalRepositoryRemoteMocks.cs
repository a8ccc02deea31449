/*
 * Returns two fixed hypothetical inventory rows for store number "00001", whatever storeNumber,
 * token type or token is passed in.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class HypotheticalRepositoryRemoteMocks : IHypotheticalInventoryRepositoryRemote
	{
		public DataHypotheticalModel FetchHypothetical(string tokenType, string token, string storeNumber)
		{
			DataHypotheticalModel response = new DataHypotheticalModel();

			// Each row sets only the Id, UPC, store number and the minimum and maximum quantities,
			// here 50 to 100 and 20 to 80. Every other field keeps its default.
			HypotheticalModel hypothetical1 = new HypotheticalModel {
				Id = 234567,
				MaximumQuantity = 100,
				MinimunQuantity = 50,
				Upc = "ergthjyu6",
				StoreNumber = "00001"
			};

			HypotheticalModel hypothetical2 = new HypotheticalModel
			{
				Id = 234587,
				MaximumQuantity = 80,
				MinimunQuantity = 20,
				Upc = "ergthjyuwe6",
				StoreNumber = "00001"
			};

			IEnumerable<HypotheticalModel> hypoteticalList = new List<HypotheticalModel> { hypothetical1, hypothetical2 };
			response.Hypotheticals = hypoteticalList;
			return response;
		}
	}
}
