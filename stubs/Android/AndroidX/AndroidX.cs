// Stand-in for the AndroidX bindings the app uses: AppCompat (AppCompatActivity with its support action
// bar, Toolbar, SearchView), Fragment (fragments and their transactions), Lifecycle (ViewModel and its
// per-owner providers), Core (ContextCompat, ActivityCompat, FileProvider), CardView, ConstraintLayout
// and CoordinatorLayout.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(this, toolbar);
            ActivityThread.InvalidateOptionsMenu(this);
        }

        internal override void OnTitleChanged()
        {
            if (SupportActionBar != null)
            {
                SupportActionBar.Title = Title;
            }
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        private readonly Activity activity;
        private readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        internal ActionBar(Activity activity, AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            this.activity = activity;
            this.toolbar = toolbar;
            toolbar.Title = activity.Title;
        }

        internal string Title
        {
            get => toolbar.Title;
            set => toolbar.Title = value;
        }

        internal bool HomeAsUp { get; private set; }

        public void SetTitle(int resId)
        {
            Title = activity.GetString(resId);
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
        }

        /// <summary>
        /// Empty body, as is SetHomeAsUpIndicator below: neither the flag nor the indicator is
        /// stored, whereas Android applies them to the action bar.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetHomeAsUpIndicator(Drawable indicator)
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    [Register("androidx/appcompat/widget/Toolbar")]
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public string Title { get; set; }
    }

    [Register("androidx/appcompat/widget/SearchView")]
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
        }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public int MaxWidth { get; set; }

        public string Query { get; private set; } = string.Empty;

        public void SetSearchableInfo(SearchableInfo searchable)
        {
        }

        /// <summary>Types a query (listeners told of the change) and submits it when asked.</summary>
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? string.Empty;
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(Query));
            // Submits even an empty query; Android's SearchView submits only when the query text
            // is non-empty.
            if (submit)
            {
                QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs());
            }
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            internal QueryTextChangeEventArgs(string newText)
            {
                NewText = newText;
            }

            public string NewText { get; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            internal QueryTextSubmitEventArgs()
            {
            }

            public bool Handled { get; set; }
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        /// <summary>
        /// Each read makes a new FragmentManager, whereas Android returns the same one for the
        /// activity every time.
        /// </summary>
        public FragmentManager SupportFragmentManager => new FragmentManager(this);
    }

    public class Fragment : Java.Lang.Object
    {
        private bool hasOptionsMenu;

        public FragmentActivity Activity { get; private set; }

        public bool HasOptionsMenu
        {
            get => hasOptionsMenu;
            set
            {
                hasOptionsMenu = value;
                if (Activity != null)
                {
                    ActivityThread.InvalidateOptionsMenu(Activity);
                }
            }
        }

        internal int ContainerId { get; private set; }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        /// <summary>Puts the fragment into the container in place of the fragments there (a transaction).</summary>
        internal void Replace(FragmentActivity activity, int containerId)
        {
            var container = activity.FindViewById(containerId) as ViewGroup
                ?? throw new ArgumentException("No view found for id " + ActivityThread.IdName(containerId) + " for fragment " + GetType().Name);
            // Fragments taken out get no lifecycle callbacks and keep their Activity; Android
            // would pause, stop, destroy and detach them first.
            activity.Fragments.RemoveAll(fragment => fragment.ContainerId == containerId);
            container.RemoveAllViews();
            activity.Fragments.Add(this);
            Activity = activity;
            ContainerId = containerId;
            OnAttach(activity);
            var view = OnCreateView(LayoutInflater.From(activity), container, null);
            if (view != null)
            {
                container.AddView(view);
            }
            if (activity.Resumed)
            {
                OnResume();
            }
            ActivityThread.InvalidateOptionsMenu(activity);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity activity;

        internal FragmentManager(FragmentActivity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(activity);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentActivity activity;
        private readonly List<(int ContainerId, Fragment Fragment)> replacements = new List<(int, Fragment)>();

        internal FragmentTransaction(FragmentActivity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            replacements.Add((containerViewId, fragment));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            // Ignored: no back stack is kept, so pressing back never brings a replaced fragment
            // back as it would on Android.
            return this;
        }

        /// <summary>Runs the transaction once the current main-thread work is done, as Android does.</summary>
        public int Commit()
        {
            Looper.MainLooper.Enqueue(() => replacements.ForEach(replacement => replacement.Fragment.Replace(activity, replacement.ContainerId)), 0);
            // Always 0; Android returns the back stack entry id, or a negative number when
            // AddToBackStack was not called.
            return 0;
        }
    }
}

namespace AndroidX.Lifecycle
{
    public abstract class ViewModel : Java.Lang.Object
    {
    }

    public class ViewModelProvider : Java.Lang.Object
    {
        private static readonly ConditionalWeakTable<object, Dictionary<Type, ViewModel>> stores = new ConditionalWeakTable<object, Dictionary<Type, ViewModel>>();
        private readonly Dictionary<Type, ViewModel> store;

        internal ViewModelProvider(object owner)
        {
            store = stores.GetValue(owner, _ => new Dictionary<Type, ViewModel>());
        }

        /// <summary>The owner's one instance of that view-model class, created on first use.</summary>
        public Java.Lang.Object Get(Java.Lang.Class modelClass)
        {
            if (!store.TryGetValue(modelClass.Type, out var model))
            {
                model = (ViewModel)Activator.CreateInstance(modelClass.Type);
                store[modelClass.Type] = model;
            }
            return model;
        }
    }

    public static class ViewModelProviders
    {
        public static ViewModelProvider Of(FragmentActivity activity)
        {
            return new ViewModelProvider(activity);
        }

        public static ViewModelProvider Of(AndroidX.Fragment.App.Fragment fragment)
        {
            return new ViewModelProvider(fragment);
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int CheckSelfPermission(Context context, string permission)
        {
            return (int)(ActivityThread.IsGranted(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied);
        }

        public static int GetColor(Context context, int id)
        {
            return Android.Content.Res.Resources.GetColor(id);
        }

        public static Drawable GetDrawable(Context context, int id)
        {
            Android.Content.Res.Resources.CheckDrawable(id);
            // Only checks that the id names a drawable or colour and returns an empty Drawable;
            // Android loads and returns the actual drawable.
            return new Drawable();
        }
    }

    public static class FileProvider
    {
        /// <summary>A content uri for a file of the app, keeping the file's path.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // No path mapping or check is done: Android's FileProvider builds the uri from its
            // configured path roots and throws for files outside them.
            return Android.Net.Uri.ForFile(authority, file.AbsolutePath);
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            ActivityThread.RequestPermissions(activity, permissions, requestCode);
        }
    }
}

namespace AndroidX.CardView.Widget
{
    [Register("androidx/cardview/widget/CardView")]
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    [Register("androidx/constraintlayout/widget/ConstraintLayout")]
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    [Register("androidx/coordinatorlayout/widget/CoordinatorLayout")]
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }
    }
}
