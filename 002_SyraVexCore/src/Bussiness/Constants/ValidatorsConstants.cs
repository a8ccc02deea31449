/*
 * Shared numeric limits, indexes and request codes, kept in one place so validators and screens
 * read the same values.
 */
namespace SyraVex.Core.Bussiness.Constants
{
    public static class ValidatorsConstants
    {
        public const int zero = 0;
        public const int initialIndexFirstLetterUsername = 1;
        public const int finalIndexLetterUsername = 1;
        public const int initialIndexStoreNumber = 0;
        public const int untilIndexStoreNumber = 4;
        public const int initialIndexItemList = 1;
        public const int restAdapterPositionLastItem = 2;
        public const int itemCacheSize = 50;
        /// <summary>
        /// Twelve, the same figure that OutsStrings.MaxUPCMessage states to the user, so change
        /// both together.
        /// </summary>
        public const int maxLengthUPCNumber = 12;
        public const int minResultsPermissions = 1;
        public const long minTimeLocationLoad = 1000;
        public const float minDistanceLocation = 10;
        /// <summary>
        /// The three request codes are distinct values; keep any new code distinct from them too.
        /// </summary>
        public const int requestCodePermissionAll = 100;
        public const int requestCodePermissionCamera = 101;
        public const int requestCodeSearchLocation = 102;
    }
}
