/*
 * Shows a screen that asks the user to scan a QR code and checks the scan against the stored store
 * number. The button first checks the camera permission. If it is missing, the permission is
 * requested and the scan resumes from OnRequestPermissionsResult; otherwise the scanner opens at
 * once. A match saves the store confirmation, opens the screen chosen by the "nextActivity" intent
 * extra and closes this one. A mismatch shows a warning dialog and keeps the user here to scan
 * again.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.Core.Content;
using CheeseBind;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;
using SyraVex.Droid.Widget.Scanner;
using ZXing.Mobile;
using System;
using SyraVex.Droid.Views.Activities.Base;
using Autofac;
using AndroidX.Core.App;
using static Android.Widget.Toast;

namespace SyraVex.Droid.Views.Activities.Cooler
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CoolerActivity : BaseActivity
    {
        #region Components

        [BindView(Resource.Id.textview_scan_the_qr)]
        private readonly TextView textviewScanTheCooler;

        [BindView(Resource.Id.textview_scanning_the_qr)]
        private readonly TextView textviewScanningTheCooler;

        [BindView(Resource.Id.button_scan_qr)]
        private readonly Button buttonScanQr;

        #endregion

        /// <summary>
        /// Resolved in a field initializer, so this runs when the activity object is constructed,
        /// before OnCreate. The App container must be ready by then.
        /// </summary>
        readonly IPreferencesManager sharedPreferences =
            App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_cooler);
            // Binding must follow SetContentView because the bound views are looked up in the
            // inflated layout. AddText, on the next line, writes to those fields.
            Cheeseknife.Bind(this);
            AddText();
            ValidateTypeLaunch();
            // Scanner setup is done here, so it has run before the button can start a scan.
            MobileBarcodeScanner.Initialize(Application);
        }

        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // A null array or one shorter than minResultsPermissions shows the camera toast. An
            // empty array counts as too short.
            if (grantResults == null || grantResults.Length < ValidatorsConstants.minResultsPermissions)
            {
                MakeText(this, GeneralStrings.MessageNeedCameraPermission, ToastLength.Long).Show();
            }

            // Only null stops here. An empty array goes on to the loop, which then runs zero
            // times.
            if (grantResults == null) return;

            foreach (var grandResult in grantResults)
            {
                // A denied entry under the camera request code shows the toast and is skipped.
                // Every other entry falls through to start the scanner.
                if (grandResult != Permission.Granted && requestCode == requestCodePermissionCamera)
                {
                    MakeText(this, GeneralStrings.MessageNeedCameraPermission, ToastLength.Long).Show();
                    continue;
                }

                // The scanner is awaited once for each entry that reaches this line, one scan
                // after another.
                await InitScannerAsync();
            }
        }

        #region Private Methods
        /// <summary>
        /// Add text for all field of the activity.
        /// </summary>
        private void AddText()
        {
            textviewScanTheCooler.Text = CoolerStrings.ScanTheQr;
            textviewScanningTheCooler.Text = CoolerStrings.ScanTheQrDescription;
            buttonScanQr.Text = CoolerStrings.ScanTheQrButton;
        }

        [OnClick(Resource.Id.button_scan_qr)]
        void ButtonScanQrOnClick(object sender, EventArgs e)
        {
            CheckCameraPermissions();
        }

        private async System.Threading.Tasks.Task InitScannerAsync()
        {
            ZXing.Result result =
                                    await App.App.GetInstance.GetResolver.Resolve<IMobileBarcodeScannerManager>()
                                    .InitScannerAsync(CoolerStrings.ScannerTopText,
                                     CoolerStrings.ScannerBottomText,
                                      MobileBarcodeScannerConfigurations.GetBarcodeScanningOptionsQRCode
                                    );

            // Only a non-null result is checked against the store. A null result shows the
            // not-read toast instead.
            if (result != null)
            {
                HandleResultScanner(result.Text);
            }
            else
            {
                MakeText(this, GeneralStrings.CodeNotRead + result, ToastLength.Long).Show();
            }
        }

        private async void CheckCameraPermissions()
        {
            // When the permission is missing, the scan is not started here. The request is sent,
            // and the scan continues in OnRequestPermissionsResult with the same request code.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != (int)Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, requestCodePermissionCamera);
                return;
            }
            await InitScannerAsync();
        }

        private void GoToNextActivity(int nextActivity)
        {
            // Maps the layout id of a menu option to its activity. Any value not listed opens
            // OutsActivity, including the ValidatorsConstants.zero fallback used when the extra is
            // absent, unless that value happens to match a case.
            switch (nextActivity)
            {
                case Resource.Id.linearlayout_option_inventory:
                    StartActivity(Java.Lang.Class.FromType(typeof(Inventory.InventoryActivity)));
                    break;
                case Resource.Id.linearlayout_option_audits:
                    StartActivity(Java.Lang.Class.FromType(typeof(Audits.AuditsActivity)));
                    break;
                case Resource.Id.linearlayout_option_invoices:
                    StartActivity(Java.Lang.Class.FromType(typeof(SyraVex.Droid.Activities.Invoices.InvoiceActivity)));
                    break;
                case Resource.Id.linearlayout_option_pictures:
                    StartActivity(Java.Lang.Class.FromType(typeof(SyraVex.Droid.Activities.DisplayPictures.PicturesOptionsActivity)));
                    break;
                default:
                    StartActivity(Java.Lang.Class.FromType(typeof(Outs.OutsActivity)));
                    break;
            }
        }

        private void ValidateTypeLaunch()
        {
        }


        /// <summary>
        /// A Toast message is displayed if the result of a scan is not equals to Codes.
        /// </summary>
        /// <param name="result">Result of a barcode or qrcode reader string.</param>
        private void HandleResultScanner(string result)
        {
            // The scanned text is compared with the store number from preferences. Only a match
            // saves the confirmation and moves on.
            if (ScannerValidators.IsEqualCode(result, sharedPreferences.GetStore().StoreNumber))
            {
                sharedPreferences.SaveConfirmationStore(true);
                // The target screen comes from the intent that started this activity. If the extra
                // is absent, the value is ValidatorsConstants.zero.
                int nextActivity = this.Intent.GetIntExtra("nextActivity", ValidatorsConstants.zero);
                GoToNextActivity(nextActivity);
                // Finishing after StartActivity takes this screen off the back stack, so Back from
                // the next screen does not return here.
                this.Finish();
                return;
            }

            // On a mismatch nothing is saved, and the activity stays open so the user can scan
            // again.
            new SimpleDialog().CreateDialog(this, GeneralStrings.Warning, CoolerStrings.LocationNotMatch, GeneralStrings.Ok).Show();
        }

        #endregion
    }
}
