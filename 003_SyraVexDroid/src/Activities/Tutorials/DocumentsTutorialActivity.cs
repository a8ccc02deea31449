/*
 * Lists documents from a view model in a RecyclerView and opens a chosen one with an ACTION_VIEW
 * intent. OnCreate shows the progress bar, sets the caution text, and creates the view model with
 * its callbacks. It then loads the user, and only after that calls GetTutorials, which needs both
 * the view model and the user's token. On success the documents are copied into tutorialsModels
 * and the list is built. An empty list or an error hides the progress bar and shows the
 * empty-state image and a toast.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewModels;
using SyraVex.Droid.Views.Activities.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SyraVex.Droid.Activities.Tutorials
{
    [Activity(Label = "Documents Tutorial")]
    public class documentsTutorialActivity : BaseActivity
    {
        [BindView(Resource.Id.textview_caution_message)]
        readonly TextView TextViewCautionMessage;

        [BindView(Resource.Id.recyclerview_content)]
        readonly RecyclerView recyclerviewTutorials;

        [BindView(Resource.Id.imageview_background_empty_state)]
        readonly ImageView imageViewBackgroundEmptyState;

        [BindView(Resource.Id.linearlayout_tittle_header)]
        readonly LinearLayout contentTittleHeader;

        [BindView(Resource.Id.progressbar)]
        readonly ProgressBar progressBar;

        /// <summary>
        /// Filled by OnTutorialsSuccess before InitRecyclerView reads it. InitRecyclerView must not
        /// run earlier.
        /// </summary>
        private Collection<DocumentsModel> tutorialsModels;

        private DocumentsViewModel tutorialsViewModel;

        private UserModel userModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.DocsTutorial);

            Cheeseknife.Bind(this);

            ShowProgressBar();

            AddTexts();

            InitViewModels();

            GetUser();

            GetTutorials();
        }

        private void AddTexts()
        {
            // Uses the same MessageVideosInformation text as the videos tutorial screen.
            TextViewCautionMessage.Text = MenuStrings.MessageVideosInformation;
        }

        private void InitRecyclerView()
        {
            HideProgressBar();

            // For an empty list the progress bar is already hidden, and the header and list stay
            // hidden while the empty state and a toast are shown.
            if (tutorialsModels.Count == ValidatorsConstants.zero)
            {
                DataResponseEmpty();

                return;
            }

            ShowContentTittleHeader();

            // OpenVideo, which takes a Uri, is handed to the adapter as its callback.
            var adapter = new TutorialDocumentAdapter(tutorialsModels, OpenVideo);

            recyclerviewTutorials.SetLayoutManager(new LinearLayoutManager(this));

            recyclerviewTutorials.SetAdapter(adapter);

            // The list is made visible only after the adapter is set.
            recyclerviewTutorials.Visibility = ViewStates.Visible;
        }

        private void ShowProgressBar()
        {
            progressBar.Visibility = ViewStates.Visible;
        }

        private void HideProgressBar()
        {
            progressBar.Visibility = ViewStates.Gone;
        }

        private void ShowEmptyState()
        {
            imageViewBackgroundEmptyState.Visibility = ViewStates.Visible;
        }

        private void ShowContentTittleHeader()
        {
            contentTittleHeader.Visibility = ViewStates.Visible;
        }

        private void InitViewModels()
        {
            var viewModelManager = new ViewModelManager();

            // ViewModelProviders keeps the view model scoped to this activity.
            tutorialsViewModel = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(DocumentsViewModel))) as DocumentsViewModel;

            viewModelManager.AddViewModel(tutorialsViewModel, OnTutorialsSuccess, OnTutorialsError);
        }

        private void GetTutorials()
        {
            // Needs userModel, so GetUser must run before this in OnCreate.
            tutorialsViewModel.SetParams(userModel.TokenType, userModel.AccessToken);

            tutorialsViewModel.InitObserver();
        }

        private void OnTutorialsError(Exception obj)
        {
            HideProgressBar();

            ShowEmptyState();

            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }

        private void OnTutorialsSuccess(DocumentsTutorialModel obj)
        {
            // A null result changes nothing, so the progress bar stays visible.
            if (obj != null)
            {
                // Copies the documents with ToList into a new Collection that backs the adapter.
                tutorialsModels = new Collection<DocumentsModel>(obj.Documents.ToList());

                InitRecyclerView();
            }
        }

        /// <summary>
        /// ACTION_VIEW lets the system pick an app that can open the given URI.
        /// </summary>
        public void OpenVideo(Android.Net.Uri uri)
        {
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            this.StartActivity(intent);
        }

        private void DataResponseEmpty()
        {
            ShowEmptyState();

            Toast.MakeText(this, GeneralStrings.ErrorEmptyDataMessage, ToastLength.Long).Show();
        }

        private void GetUser()
        {
            // Resolves the preferences manager from the container on each call instead of keeping
            // it in a field.
            userModel = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>().GetUser();
        }
    }
}
