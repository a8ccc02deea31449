// Stand-in for Android.App of Mono.Android: Application, Activity (its lifecycle is driven by the host,
// ActivityThread), the [Activity]/[Application] attributes, and AlertDialog/Dialog shown over their
// activity.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }

        public string Label { get; set; }

        public string Theme { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        public static Android.Content.Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        private string title;

        public Intent Intent { get; internal set; }

        public Application Application => ActivityThread.App;

        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);

        public bool IsFinishing { get; internal set; }

        public Window Window { get; } = new Window();

        public MenuInflater MenuInflater => new MenuInflater(this);

        public string Title
        {
            get => title ?? ActivityThread.LabelOf(this);
            set
            {
                title = value;
                OnTitleChanged();
            }
        }

        internal Activity Caller { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        internal bool Resumed { get; set; }

        internal IMenu OptionsMenu { get; set; }

        internal List<Dialog> Dialogs { get; } = new List<Dialog>();

        internal List<AndroidX.Fragment.App.Fragment> Fragments { get; } = new List<AndroidX.Fragment.App.Fragment>();

        public void SetTitle(int titleId)
        {
            Title = GetString(titleId);
        }

        public void SetContentView(int layoutResID)
        {
            var content = new FrameLayout(this) { Id = Resource.Id.Content };
            LayoutInflater.From(this).Inflate(layoutResID, content, true);
            Window.DecorView = content;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView?.FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.OnMainThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Enqueue(action, 0);
            }
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityThread.StartActivity(this, intent, requestCode);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            ActivityThread.Finish(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal virtual void OnTitleChanged()
        {
        }

        /// <summary>
        /// The saved state is always null here, unlike Android, which passes the saved Bundle when
        /// it recreates an activity.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);

        internal void PerformResume() => OnResume();

        internal void PerformPause() => OnPause();

        internal void PerformDestroy() => OnDestroy();

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnShowListener
    {
        void OnShow(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Negative = -2,
        Positive = -1
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs()
        {
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private IDialogInterfaceOnShowListener showListener;

        internal Dialog(Context context)
        {
            // A context that is not an activity throws as soon as the dialog is built, unlike
            // Android, where the error comes from Show as a WindowManager.BadTokenException.
            Owner = context as Activity ?? throw new InvalidOperationException("Unable to add window -- token null is not for an application");
        }

        public bool IsShowing { get; private set; }

        internal Activity Owner { get; }

        public void Show()
        {
            if (IsShowing)
            {
                return;
            }
            IsShowing = true;
            Owner.Dialogs.Add(this);
            var listener = showListener;
            if (listener != null)
            {
                Looper.MainLooper.Enqueue(() => listener.OnShow(this), 0);
            }
        }

        public event EventHandler DismissEvent;

        public void Dismiss()
        {
            // DismissEvent is raised here even for a dialog that is not showing, unlike Android,
            // which does nothing in that case.
            IsShowing = false;
            Owner.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The setting is ignored, unlike Android, where a touch outside then cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetOnShowListener(IDialogInterfaceOnShowListener listener)
        {
            showListener = listener;
        }
    }

    public class AlertDialog : Dialog
    {
        private readonly EventHandler<DialogClickEventArgs> positiveHandler;
        private readonly EventHandler<DialogClickEventArgs> negativeHandler;

        private AlertDialog(Builder builder) : base(builder.Context)
        {
            Title = builder.Title;
            Message = builder.Message;
            View = builder.View;
            PositiveButton = builder.PositiveText == null ? null : new Button(builder.Context) { Text = builder.PositiveText };
            NegativeButton = builder.NegativeText == null ? null : new Button(builder.Context) { Text = builder.NegativeText };
            positiveHandler = builder.PositiveHandler;
            negativeHandler = builder.NegativeHandler;
        }

        /// <summary>The title, message, custom view and buttons, for the device's screen.</summary>
        public string Title { get; }

        public string Message { get; }

        public View View { get; }

        public Button PositiveButton { get; }

        public Button NegativeButton { get; }

        public Button GetButton(int whichButton)
        {
            return whichButton == (int)DialogButtonType.Positive ? PositiveButton : whichButton == (int)DialogButtonType.Negative ? NegativeButton : null;
        }

        /// <summary>A press on a button: its handler runs, then the dialog goes.</summary>
        internal void Press(DialogButtonType which)
        {
            (which == DialogButtonType.Positive ? positiveHandler : negativeHandler)?.Invoke(this, new DialogClickEventArgs());
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
                Context = context;
            }

            internal Context Context { get; }

            internal string Title { get; private set; }

            internal string Message { get; private set; }

            internal View View { get; private set; }

            internal string PositiveText { get; private set; }

            internal string NegativeText { get; private set; }

            internal EventHandler<DialogClickEventArgs> PositiveHandler { get; private set; }

            internal EventHandler<DialogClickEventArgs> NegativeHandler { get; private set; }

            public Builder SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                View = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                PositiveText = text;
                PositiveHandler = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                NegativeText = text;
                NegativeHandler = handler;
                return this;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(this);
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
