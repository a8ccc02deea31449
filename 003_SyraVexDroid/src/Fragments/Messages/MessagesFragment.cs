/*
 * Lists the signed-in user's messages in a RecyclerView and filters them from a search box in the
 * toolbar menu. Creating the view binds the layout, hands the toolbar to the main menu handler,
 * and starts the load through a view model. The view model's results come back to
 * OnMessagesSuccess or OnMessagesError. The adapter exists only after a successful load, and the
 * search box filters through it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.App;
using SyraVex.Droid.Fragments.Base;
using SyraVex.Droid.Fragments.IEventHandler;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewModels;
using System;
using System.Linq;

namespace SyraVex.Droid.Fragments.Messages
{
    public class MessagesFragment : BaseFragment
    {
        readonly IEventHandlerMainMenuActivity eventHandlerMainMenuActivity;
        /// <summary>
        /// Resolved from the app's container when the fragment is constructed, whichever
        /// constructor is used.
        /// </summary>
        readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private MessagesViewModel messagesViewModel;
        private MessagesAdapter adapter;

        [BindView(Resource.Id.toolbar)]
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        [BindView(Resource.Id.recyclerview_messages)]
        readonly RecyclerView recyclerviewMessages;

        public MessagesFragment(IEventHandlerMainMenuActivity eventHandlerMainMenuActivity)
        {
            this.eventHandlerMainMenuActivity = eventHandlerMainMenuActivity;
        }

        /// <summary>
        /// Used when Android recreates the fragment; the handler then stays null.
        /// </summary>
        public MessagesFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_messages, container, false);
            Cheeseknife.Bind(this, view);
            // Turning on the options menu makes the host call OnCreateOptionsMenu. When no handler
            // was injected, the next line casts the host activity instead, which throws if it does
            // not implement IEventHandlerMainMenuActivity.
            HasOptionsMenu = true;
            (eventHandlerMainMenuActivity ?? (IEventHandlerMainMenuActivity)Activity).SetSupportActionBarFragment(toolbar);
            GetMessages();
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.menu_messages, menu);
            var searchView = (AndroidX.AppCompat.Widget.SearchView)menu.FindItem(Resource.Id.action_search).ActionView;
            searchView.QueryTextChange += (s, e) =>
            {
                // Before the first successful load the adapter is null, so typed text is ignored.
                adapter?.Filter.InvokeFilter(e.NewText);
            };
            base.OnCreateOptionsMenu(menu, inflater);
        }

        private void GetMessages()
        {
            var viewModelManager = new ViewModelManager();
            messagesViewModel = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(MessagesViewModel))) as MessagesViewModel;
            viewModelManager.AddViewModel(messagesViewModel, OnMessagesSuccess, OnMessagesError);

            UserModel userModel = sharedPreferences.GetUser();
            // Requires a stored user; if GetUser returns null, this line throws.
            messagesViewModel.SetParams(userModel.TokenType, userModel.AccessToken);
            messagesViewModel.InitObserver();
        }

        private void OnMessagesError(Exception obj)
        {
            Toast.MakeText(Activity, obj.Message, ToastLength.Long).Show();
        }

        private void OnMessagesSuccess(DataMessageModel obj)
        {
            // Each success builds a new adapter over a copied list, so text typed earlier is not
            // reapplied to it.
            adapter = new MessagesAdapter(obj.Messages.ToList());
            recyclerviewMessages.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerviewMessages.SetAdapter(adapter);
        }
    }
}
