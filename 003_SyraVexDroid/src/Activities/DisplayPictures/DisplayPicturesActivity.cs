/*
 * Lets the user take a photo for a category named in the launching intent, show it, and upload it.
 * OnCreate loads the user from preferences and reads the "cat" extra. A missing or null category
 * opens the error dialog, and its OK button closes the activity. The take button stores a cache
 * file path in cacheName and starts the camera with request code 88. OnActivityResult loads that
 * same path into the image view and sets isPhoto, which the send button checks before
 * UploadBitmapAsync reads the bitmap back from the view, scales it, PNG- and Base64-encodes it,
 * and posts it as JSON with record type 2.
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
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.ViewModels;
using SyraVex.Droid.Views.Activities.Base;
using Newtonsoft.Json;
using System;
using System.IO;

namespace SyraVex.Droid.Activities.DisplayPictures
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden, Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, Label = "Display Pictures")]
    public class DisplayPicturesActivity : BaseActivity
    {
        [BindView(Resource.Id.image_invoice)]
        readonly ImageView imagePicture;
        [BindView(Resource.Id.textview_caution_messageInvoice)]
        readonly TextView textview_caution_messageInvoice;

        [BindView(Resource.Id.button_sendinvoice)]
        readonly Button button_sendinvoice;

        private UserModel userModel;
        /// <summary>
        /// Set only after the camera returns Ok for request 88. Until then OnSendInvoice does
        /// nothing.
        /// </summary>
        private bool isPhoto = false;
        private Bitmap image;
        /// <summary>
        /// Path the camera writes into. OnTakePhoto sets it before launching the camera, and
        /// OnActivityResult reads it to display the result.
        /// </summary>
        string cacheName;
        private MemoryStream stream;
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private readonly CategoriesDomain categoriesDomain = App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>();
        /// <summary>
        /// Category name from the "cat" extra. It is added to the uploaded file name.
        /// </summary>
        private string selectedCategory = "";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.InvoiceLayout);
                Cheeseknife.Bind(this);

                GetUser();

                // Every failure in this check, including an exception, ends in ShowErrorMessage,
                // so the activity closes once the dialog is acknowledged.
                if (Intent.HasExtra("cat"))
                {
                    selectedCategory = Intent.GetStringExtra("cat");
                    if (selectedCategory != null)
                    {
                        textview_caution_messageInvoice.Text = "Category Selected: " + selectedCategory;
                        button_sendinvoice.Text = "Send Picture";
                    }
                    else
                    {
                        ShowErrorMessage("Category value is null.");
                    }
                }
                else
                {
                    ShowErrorMessage("Intent does not contain extra 'cat'.");
                }
            }
            catch (Exception ex)
            {
                ShowErrorMessage("An error occurred: " + ex.Message);
            }
        }

        private void GetUser()
        {
            userModel = sharedPreferences.GetUser();
        }



        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {


            try
            {
                // 88 matches the request code used in OnTakePhoto. A cancelled capture or any
                // other result is ignored without a message.
                if ((resultCode == Result.Ok) && (requestCode == 88))
                {
                    if (!string.IsNullOrEmpty(cacheName))
                    {
                        Android.Net.Uri imageUri = Android.Net.Uri.Parse(cacheName);
                        if (imageUri != null)
                        {
                            imagePicture.SetImageURI(imageUri);
                            isPhoto = true;
                        }
                        else
                        {
                            ShowErrorMessage("Uri is null.");
                        }
                    }
                    else
                    {
                        ShowErrorMessage("Cache name is null or empty.");
                    }
                }
            }
            catch (Exception ex)
            {
                ShowErrorMessage("An error occurred in OnActivityResult: " + ex.Message);
            }
        }

        [OnClick(Resource.Id.button_takeinvoice)]
        void OnTakePhoto(object sender, EventArgs e)
        {
            // Stored in a field because the camera activity returns later, and OnActivityResult
            // needs the same path.
            cacheName = System.IO.Path.Combine(CacheDir.AbsolutePath, System.IO.Path.GetTempFileName());
            using (var f = new Java.IO.File(cacheName))
            using (var uri = FileProvider.GetUriForFile(this, PackageName + ".fileprovider", f))
            using (Intent intent = new Intent(MediaStore.ActionImageCapture))
            {
                // With EXTRA_OUTPUT the camera writes the full image to this FileProvider URI
                // instead of returning a thumbnail. The authority is the package name plus
                // ".fileprovider", so it must match the provider declared for the app.
                intent.PutExtra(MediaStore.ExtraOutput, uri);
                // start your activity for Result
                StartActivityForResult(intent, 88);
            }
        }
        [OnClick(Resource.Id.button_sendinvoice)]
        void OnSendInvoice(object sender, EventArgs e)
        {
            if (isPhoto)
            {
                UploadBitmapAsync(image);
            }
        }
        /// <summary>
        /// Each axis is scaled separately, so the aspect ratio is not kept. For example, 1500x1600
        /// gives factors 0.5 and 0.5 and becomes 750x800, while 3000x4000 gives 0.25 and 0.2 and is
        /// stretched to 750x800. The input bitmap is recycled, so callers pass a copy.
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
        public async void UploadBitmapAsync(Bitmap bitmap)
        {
            stream = new MemoryStream();
            // Reads the picture from the image view, so it depends on OnActivityResult having set
            // it. The cast assumes the view holds a BitmapDrawable.
            Android.Graphics.Drawables.BitmapDrawable pictureDrawable = (Android.Graphics.Drawables.BitmapDrawable)imagePicture.Drawable;
            var pictureBitmap = pictureDrawable.Bitmap;
            // Copying to ARGB_8888 first keeps the displayed bitmap usable, because
            // getResizedBitmap recycles the bitmap it receives.
            pictureBitmap = getResizedBitmap(pictureBitmap.Copy(Bitmap.Config.Argb8888, false), 750, 800);
            // PNG is lossless, so the quality value 100 has no effect on the output.
            pictureBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

            byte[] bitScaled = stream.ToArray();

            string base64 = Base64.EncodeToString(bitScaled, Base64Flags.Default);

            // File name example: store number 12, store name "Main" and category "Produce" give
            // "12-Main-Produce.png".
            var formContent = new
            {
                fileName = sharedPreferences.GetStore().StoreNumber + "-" + sharedPreferences.GetStore().StoreName + "-" + selectedCategory + ".png",
                storenumber = sharedPreferences.GetStore().StoreNumber,
                base64 = base64
            };

            string json = JsonConvert.SerializeObject(formContent);

            try
            {
                // Sends record type 2 and the FCM token from preferences. InvoiceActivity sends
                // the same payload shape with type 1.
                await categoriesDomain.AddItemImageRecordToAsync(json, 2, sharedPreferences.GetFCMToken());
            }
            catch (Exception ex)
            {
                // On failure the success dialog is skipped, and this error dialog closes the
                // activity when OK is pressed.
                ShowErrorMessage("An error occurred: " + ex.Message);
                return;
            }

            // Success dialog. OK disposes the builder and finishes the activity, returning to the
            // screen that started it.
            AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
            dlgAlert.SetMessage($"Picture submitted successfully");
            dlgAlert.SetTitle("Great");
            dlgAlert.SetPositiveButton("OK", (sender, e) => {
                dlgAlert.Dispose();
                Finish();
            });
            dlgAlert.Show();


        }
        /// <summary>
        /// Error dialog used by every error path in this activity. Pressing OK finishes the
        /// activity, so after an error the user leaves this screen.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
            dlgAlert.SetMessage(message);
            dlgAlert.SetTitle("Atention");
            dlgAlert.SetPositiveButton("OK", (sender, e) =>
            {
                dlgAlert.Dispose();
                Finish();
            });
            dlgAlert.Show();
        }
    }
}
