/*
 * A quantity for one category name at one store number.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class CategoryHypotheticalInventoryDto
    {
        public string CategoryName { get; set; }
        public string StoreNumber { get; set; }
        public int Quantity { get; set; }

    }
}
