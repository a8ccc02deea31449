/*
 * Lists the picture categories stored in preferences and opens DisplayPicturesActivity for the
 * chosen one, passing it as the "cat" extra. The adapter reports a selection through the
 * OnCategorySelected callback. Any exception during OnCreate is shown in an error dialog, and the
 * activity stays open.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.App;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.Views.Activities.Base;
using System;
using System.Collections.Generic;

namespace SyraVex.Droid.Activities.DisplayPictures
{
    [Activity(Label = "Pictures Category")]
    public class PicturesOptionsActivity : BaseActivity
    {
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();

        [BindView(Resource.Id.recyclerview_options)]
        private readonly RecyclerView recyclerviewOptions;

        private IList<string> options;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Without an application context, the activity finishes before setting a layout or
                // binding views.
                if (ApplicationContext != null)
                {
                    SetContentView(Resource.Layout.activity_pictures_options);
                    Cheeseknife.Bind(this);
                    options = sharedPreferences.GetPictureCategories();
                    InitRecyclerView();
                }
                else
                {
                    Finish();
                }
            }
            catch (Exception ex)
            {
                // Both dialog buttons only dismiss the dialog, and the return in the lambda simply
                // ends it.
                RunOnUiThread(() =>
                {
                    AlertDialog.Builder alerta = new AlertDialog.Builder(this);
                    alerta.SetTitle("Error");
                    alerta.SetMessage("An error has occurred: " + ex.Message);
                    alerta.SetPositiveButton("Accept", (senderAlert, args) => { });
                    alerta.SetNegativeButton("Cancel", (senderAlert, args) => { });
                    alerta.Show();
                    return;
                });
            }
        }

        private void InitRecyclerView()
        {
            // OnCategorySelected is handed to the adapter, which calls it with the tapped category
            // string.
            var optionsAdapter = new OptionsAdapter(options, OnCategorySelected);
            recyclerviewOptions.SetLayoutManager(new LinearLayoutManager(this));
            recyclerviewOptions.SetAdapter(optionsAdapter);
        }

        private void OnCategorySelected(string category)
        {
            using Intent intent = new Intent(this, typeof(DisplayPicturesActivity));
            // DisplayPicturesActivity receives the category under the key "cat". The using
            // declaration disposes the Intent when the method ends, after StartActivity.
            intent.PutExtra("cat", category);
            StartActivity(intent);
        }
    }
}
