/*
 * Wrapper for the category list returned by CategoriesDomain.Fetch.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
	public class DataCategoryModel
	{
		public IEnumerable<CategoryModel> Categories { get; set; }
	}
}
