/*
 * Wrapper for the per-category expected quantities returned by the remote repository.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class DataCategoryHypotheticalModel
    {
        public IEnumerable<CategoryHypotheticalModel> HypotheticalCategories { get; set; }
    }
}
