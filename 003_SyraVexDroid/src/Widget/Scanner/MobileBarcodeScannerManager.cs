/*
 * Opens ZXing's default scanner screen with caller-supplied top and bottom text and the given
 * options, and returns the decoded result.
 */
using System.Threading.Tasks;
using ZXing;
using ZXing.Mobile;

namespace SyraVex.Droid.Widget.Scanner
{
    public class MobileBarcodeScannerManager : IMobileBarcodeScannerManager
    {
        public async Task<Result> InitScannerAsync(string tittleTopText, string tittleBottomText, MobileBarcodeScanningOptions mobileBarcodeScannerConfigurations)
        {
            var scanner = new MobileBarcodeScanner
            {
                UseCustomOverlay = false,
                TopText = tittleTopText,
                BottomText = tittleBottomText
            };

            //Start Scanning
            var result = await scanner.Scan(mobileBarcodeScannerConfigurations).ConfigureAwait(false);
            // Cancel is called once Scan has finished, whatever result it produced.
            scanner.Cancel();

            return result;
        }
    }
}
