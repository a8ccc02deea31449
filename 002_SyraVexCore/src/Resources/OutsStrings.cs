/*
 * User-facing texts for recording out-of-stock products. MaxUPCMessage states twelve digits, the
 * same figure as ValidatorsConstants.maxLengthUPCNumber, so both must change together.
 */
namespace SyraVex.Core.Resources
{
    public static class OutsStrings
    {
        public const string AlertOuts = "Enter the quantity of each product out of stock";
        public const string EnterManuallyProducts = "Enter the product manually";
        public const string HeadFlowerName = "Flower name";
        public const string HeadQuantity = "Quantity";
        public const string HeadUpc = "UPC";
        public const string MaxUPCMessage = "The UPC must have 12 digits";
        public const string OutsDescription = "Add the products that are out of stock";
        public const string OutsTitle = "Outs";
    }
}
