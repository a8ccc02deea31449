/*
 * Supplies ZXing scanning options, one for QR codes and one for linear product codes.
 */
using System.Collections.Generic;
using ZXing;
using ZXing.Mobile;

namespace SyraVex.Droid.Widget.Scanner
{
    public static class MobileBarcodeScannerConfigurations
    {
        /// <summary>
        /// Because these are expression-bodied properties, each read builds a new options object,
        /// so a caller can change it without affecting others.
        /// </summary>
        public static MobileBarcodeScanningOptions GetBarcodeScanningOptionsQRCode => new MobileBarcodeScanningOptions
        {
            PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE },
            AutoRotate = false
        };

        /// <summary>
        /// Accepts ITF, Code 128 and UPC-A only, so a QR code is not decoded with these options.
        /// </summary>
        public static MobileBarcodeScanningOptions GetBarcodeScanningOptionsUpcCode => new MobileBarcodeScanningOptions
        {
            PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.ITF, BarcodeFormat.CODE_128, BarcodeFormat.UPC_A },
            AutoRotate = false
        };
    }
}
