/*
 * One product record used by the inventory and outs repositories; StoreQuantity is a string, and
 * Catalog and Url accompany the name and codes.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class ProductModel
    {
        public string Id { get; set; }

        public string Upc { get; set; }

        public string ProductName { get; set; }

        public string BuyerItemCode { get; set; }

        public string CategoryName { get; set; }

        public string StoreQuantity { get; set; }

        public bool Catalog { get; set; }

        public string Url { get; set; }
    }
}
