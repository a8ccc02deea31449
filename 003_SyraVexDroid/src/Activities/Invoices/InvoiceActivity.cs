/*
 * Captures an invoice photo with the camera and uploads it. OnCreate asks for write-storage
 * permission when it is not granted, then loads the user. The take button sets cacheName to a
 * cache file path and starts the camera with request code 88. OnActivityResult shows that file and
 * sets isPhoto. The send button works only once isPhoto is set: it scales the displayed bitmap to
 * 800x1100, PNG- and Base64-encodes it, and posts JSON with record type 1. A failure shows a
 * toast, and success shows a dialog that closes the activity.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Domain;
using Java.IO;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;

using SyraVex.Droid.Views.Activities.Base;
using Newtonsoft.Json;
using System;
using System.IO;

namespace SyraVex.Droid.Activities.Invoices
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden, Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InvoiceActivity : BaseActivity
    {
        public static readonly int PickImageId = 1000;

        [BindView(Resource.Id.toolbar)]
        readonly Toolbar toolbar;

        [BindView(Resource.Id.textview_caution_messageInvoice)]
        readonly TextView textview_caution_messageInvoice;

        [BindView(Resource.Id.image_invoice)]
        readonly ImageView imageInvoice;

        [BindView(Resource.Id.button_takeinvoice)]
        readonly Button button_takeinvoice;

        [BindView(Resource.Id.button_sendinvoice)]
        readonly Button button_sendinvoice;
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private readonly CategoriesDomain categoriesDomain = App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>();

        private UserModel userModel;
        /// <summary>
        /// Becomes true only after a successful capture. OnSendInvoice ignores taps while it is
        /// false.
        /// </summary>
        private bool isPhoto = false;
        private Bitmap image;
        private MemoryStream stream;
        /// <summary>
        /// Path shared between OnTakePhoto, which sets it, and OnActivityResult, which displays it.
        /// </summary>
        string cacheName;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.InvoiceLayout);

            Cheeseknife.Bind(this);

            // RequestPermissions is asynchronous, so OnCreate goes on to GetUser without waiting
            // for the user's answer.
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted)
            {
                //this should be the first time the app runs, we need access to storage
                ActivityCompat.RequestPermissions(this, new[] { Manifest.Permission.WriteExternalStorage }, 1);

            }
            GetUser();
        }

        private void GetUser()
        {
            userModel = sharedPreferences.GetUser();
        }



        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // 88 is the request code from OnTakePhoto. A cancelled capture leaves isPhoto false,
            // so sending stays blocked.
            if ((resultCode == Result.Ok) && (requestCode == 88))
            {
                // Shows the file the camera wrote at the path stored in cacheName.
                imageInvoice.SetImageURI(Android.Net.Uri.Parse(cacheName));
                isPhoto = true;
            }
        }

        [OnClick(Resource.Id.button_takeinvoice)]
        void OnTakePhoto(object sender, EventArgs e)
        {
            // Must be set before the camera starts, because OnActivityResult reads it when the
            // camera returns.
            cacheName = System.IO.Path.Combine(CacheDir.AbsolutePath, System.IO.Path.GetTempFileName());
            using (var f = new Java.IO.File(cacheName))
            using (var uri = FileProvider.GetUriForFile(this, PackageName + ".fileprovider", f))
            using (Intent intent = new Intent(MediaStore.ActionImageCapture))
            {
                // EXTRA_OUTPUT makes the camera write the full image to the FileProvider URI,
                // whose authority is the package name plus ".fileprovider".
                intent.PutExtra(MediaStore.ExtraOutput, uri);
                // start your activity for Result
                StartActivityForResult(intent, 88);
            }
        }

        /// <summary>
        /// Scales width and height separately toward the target size. For 800x1100, a 1600x2200
        /// image scales by 0.5 on both axes, but a 3000x4000 photo scales by about 0.267 and 0.275
        /// and is slightly stretched. The input is recycled.
        /// </summary>
        public Bitmap getResizedBitmap(Bitmap bm, int newWidth, int newHeight)
        {
            int width = bm.Width;
            int height = bm.Height;
            float scaleWidth = newWidth / (float)width;
            float scaleHeight = newHeight / (float)height;
            Matrix matrix = new Matrix();
            matrix.PostScale(scaleWidth, scaleHeight);
            Bitmap resizedBitmap = Bitmap.CreateBitmap(bm, 0, 0, width, height, matrix, false);
            bm.Recycle();
            return resizedBitmap;
        }


        [OnClick(Resource.Id.button_sendinvoice)]
        async void OnSendInvoice(object sender, EventArgs e)
        {
            // Without a captured photo the tap does nothing and shows no feedback.
            if (isPhoto)
            {
                stream = new MemoryStream();
                Android.Graphics.Drawables.BitmapDrawable invoiceDrawable = (Android.Graphics.Drawables.BitmapDrawable)imageInvoice.Drawable;
                var invoiceBitmap = invoiceDrawable.Bitmap;
                // Passes a copy because getResizedBitmap recycles its argument, so the bitmap
                // shown in the ImageView stays intact.
                invoiceBitmap = getResizedBitmap(invoiceBitmap.Copy(Bitmap.Config.Argb8888, false), 800, 1100);
                invoiceBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

                byte[] bitScaled = stream.ToArray();

                string base64 = Base64.EncodeToString(bitScaled, Base64Flags.Default);

                // The name joins store number and store name with a dash, so 12 and "Main" give
                // "12-Main.png". No category is added here.
                var formContent = new
                {
                    fileName = sharedPreferences.GetStore().StoreNumber + "-" + sharedPreferences.GetStore().StoreName + ".png",
                    storenumber = sharedPreferences.GetStore().StoreNumber,
                    base64 = base64
                };

                string json = JsonConvert.SerializeObject(formContent);

                try
                {
                    // Record type 1 here. DisplayPicturesActivity sends 2 with the same payload
                    // fields.
                    await categoriesDomain.AddItemImageRecordToAsync(json, 1, sharedPreferences.GetFCMToken());
                }
                catch (Exception ex)
                {
                    // Unlike the success path, a failure only shows a toast and leaves the
                    // activity open, so the user can send again.
                    Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                    return;
                }

                // On success, OK disposes the dialog builder and finishes the activity.
                AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
                dlgAlert.SetMessage($"Picture submitted successfully");
                dlgAlert.SetTitle("Great");
                dlgAlert.SetPositiveButton("OK", (dialogSender, args) => {
                    dlgAlert.Dispose();
                    Finish();
                });
                dlgAlert.Show();
            }




        }

    }
}
