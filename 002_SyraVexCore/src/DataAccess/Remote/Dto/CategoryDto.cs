/*
 * One remote category record linking a buyer item code and a product to a category code and name.
 * Its dates stay as strings.
 */
using System;
namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class CategoryDto
	{
        public Guid Id { get; set; }
        public string DateCreated { get; set; }
        public string DateModified { get; set; }
        public string BuyerItemCode { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string CategoryCode { get; set; }
        public string CategoryName { get; set; }
	}
}
