/*
 * Expected quantity for one category in one store, matched through CategoryName lookups.
 */
using SyraVex.Core.Resources;

namespace SyraVex.Core.Bussiness.Model
{
    public class CategoryHypotheticalModel
    {
        public string CategoryName { get; set; }

        public string StoreNumber { get; set; }

        public int Quantity { get; set; }
    }
}
