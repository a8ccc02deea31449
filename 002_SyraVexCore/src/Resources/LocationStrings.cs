/*
 * User-facing texts for picking a store by location: the greeting, the prompts to choose or
 * confirm a store, and the message shown when no location is available.
 */
namespace SyraVex.Core.Resources
{
    public static class LocationStrings
    {
        public const string cautionMessage = "You are at";
        public const string chooseStore = "Choose a store";
        public const string helloName = "Hello,";
        public const string locationNotAvailable = "The location is not available";
        public const string messageStarted = "Let's get started";
        public const string pleaseSelectStore = "Please select a store";
        public const string storeLocation = "Are you in this store?";
    }
}
