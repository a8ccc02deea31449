/*
 * Starts a ZXing barcode scan with top and bottom prompt texts and scanning options, yielding the
 * decoded Result asynchronously.
 */
using System.Threading.Tasks;
using ZXing;
using ZXing.Mobile;

namespace SyraVex.Droid.Widget.Scanner
{
    public interface IMobileBarcodeScannerManager
    {
        Task<Result> InitScannerAsync(string tittleTopText, string tittleBottomText, MobileBarcodeScanningOptions mobileBarcodeScannerConfigurations);
    }
}
