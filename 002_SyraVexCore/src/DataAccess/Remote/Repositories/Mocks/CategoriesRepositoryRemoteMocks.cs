/*
 * Returns a fixed DataCategoryModel for any token type and token, without contacting a server, and
 * builds new objects on each call.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class CategoriesRepositoryRemoteMocks : ICategoriesRepositoryRemote
	{
		public DataCategoryModel Fetch(string tokenType, string token)
		{
			DataCategoryModel response = new DataCategoryModel();

			// Both categories carry identical values, so a reader of this result sees the same
			// buyer item code and category code twice. DateModified is null on each.
			CategoryModel category1 = new CategoryModel 
			{
				ProductName = "CV WE 6-30",
				BuyerItemCode = "180192",
				CategoryName = "Arrangement",
				DateCreated = "May-23-2019",
				DateModified = null,
				ProductCode = "8010",
				CategoryCode = "123456789"
			};

			CategoryModel category2 = new CategoryModel
			{
				ProductName = "CV WE 6-30",
				BuyerItemCode = "180192",
				CategoryName = "Arrangement",
				DateCreated = "May-23-2019",
				DateModified = null,
				ProductCode = "8010",
				CategoryCode = "123456789"
			};

			IEnumerable<CategoryModel> categoriesList = new List<CategoryModel> { category1, category2 };
			response.Categories = categoriesList;
			return response;
		}
	}
}
