/*
 * Setting keys, held as constants so every lookup uses the same spelling.
 */
namespace SyraVex.Core.Bussiness.Constants
{
    public static class ParametersSettingsConstants
    {
        public const string AppVersionA = "AndroidVersion";
        public const string TorvovioNumber = "TorvovioNumber";
    }
}
