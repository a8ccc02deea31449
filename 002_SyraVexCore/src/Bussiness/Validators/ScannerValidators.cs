/*
 * Compares the store-number slice of a scanned code with the expected store number; a null
 * argument or a code shorter than untilIndexStoreNumber returns false.
 */
using SyraVex.Core.Bussiness.Constants;

namespace SyraVex.Core.Bussiness.Validators
{
    public class ScannerValidators
    {
        public static bool IsEqualCode(string actualCode,string storeNumber)
        {
            return actualCode!=null && storeNumber!=null && actualCode.Length >= ValidatorsConstants.untilIndexStoreNumber && actualCode.Substring(ValidatorsConstants.initialIndexStoreNumber, ValidatorsConstants.untilIndexStoreNumber).Equals(storeNumber);
        }
    }
}
