/*
 * User-facing titles and descriptions for the main menu: audits, inventory and outs each have a
 * one-line description, plus home, news, reports, tutorials, and the prompt for opening an item.
 */
namespace SyraVex.Core.Resources
{
    public static class MenuStrings
    {
        public const string AuditsDescription = "Count the category items in the store and the warehouse";
        public const string AuditsTitle = "Audits";
        public const string Home = "Home";
        public const string InventoryDescription = "Count the products of the store";
        public const string InventoryTitle = "Inventory";
        public const string MessageVideosInformation = "Select an item to open it";
        public const string News = "News";
        public const string OptionsTitle = "What do you want to do?";
        public const string OutsDescription = "Register the products out of stock";
        public const string OutsTitle = "Outs";
        public const string Report = "Reports";
        public const string Tutorials = "Tutorials";
    }
}
