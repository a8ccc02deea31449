/*
 * User-facing texts for scanning a store cooler's QR code: the prompt, the button, the scanner
 * hints, and the message shown when the code belongs to another store.
 */
namespace SyraVex.Core.Resources
{
    public static class CoolerStrings
    {
        public const string LocationNotMatch = "The QR code does not belong to this store";
        public const string ScanTheQr = "Scan the QR";
        public const string ScanTheQrButton = "Scan";
        public const string ScanTheQrDescription = "Scan the QR code of the store's cooler";
        public const string ScannerBottomText = "Wait for the code to be read";
        public const string ScannerTopText = "Place the code inside the frame";
    }
}
