/*
 * One product as sent by the remote service: UPC, name, buyer item code and category name, plus a
 * Catalog flag and a Url.
 */
using System;
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class ProductDto
    {
        public Guid Id { get; set; }

        public string Upc { get; set; }

        public string ProductName { get; set; }

        public string BuyerItemCode { get; set; }

        public string CategoryName { get; set; }

        public bool Catalog { get; set; }
        public string Url { get; set; }

    }
}
