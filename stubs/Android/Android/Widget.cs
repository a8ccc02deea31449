// Stand-in for Android.Widget and Android.Text of Mono.Android: the framework widgets keeping their
// state (text, hint, checked, image source) and raising their events and text watchers, Toast (recorded
// for the device's screen) and Filter (filtering on a worker thread, publishing on the main thread).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class Space : View
    {
        public Space(Context context) : base(context)
        {
        }
    }

    public class TextView : View
    {
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        private string text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get => text;
            set => ChangeText(value ?? string.Empty);
        }

        public virtual string Hint { get; set; }

        public void SetText(string text, BufferType type)
        {
            // The buffer type is ignored in this stub.
            Text = text;
        }

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        private void ChangeText(string value)
        {
            CheckThread();
            var old = text;
            foreach (var watcher in watchers.ToList())
            {
                watcher.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            }
            text = value;
            foreach (var watcher in watchers.ToList())
            {
                watcher.OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            }
            TextChanged?.Invoke(this, new TextChangedEventArgs());
            var editable = new Editable(value);
            foreach (var watcher in watchers.ToList())
            {
                watcher.AfterTextChanged(editable);
            }
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        public sealed class BufferType : Java.Lang.Object
        {
            private BufferType()
            {
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Clickable = true;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }
    }

    public abstract class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked { get; set; }

        public override bool PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        private string source;

        /// <summary>What the view shows (an address, a file, a drawable reference), for the device's screen,
        /// which draws it: a recycled bitmap can't be drawn.</summary>
        public string Source
        {
            get => (Drawable as BitmapDrawable)?.Bitmap.IsRecycled == true ? throw new InvalidOperationException("Canvas: trying to use a recycled bitmap") : source;
            internal set => source = value;
        }

        public void SetImageURI(Net.Uri uri)
        {
            var path = uri.FilePath;
            Source = "file://" + path;
            Drawable = File.Exists(path) && new FileInfo(path).Length > 0 ? new BitmapDrawable(Bitmap.Decode(path)) : null;
        }
    }

    public enum ToastLength
    {
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            if (!Looper.OnMainThread)
            {
                throw new InvalidOperationException("Can't toast on a thread that has not called Looper.prepare()");
            }
            return new Toast(text);
        }

        public void Show()
        {
            // The length given to MakeText is not kept; only the text is recorded, where Android
            // shows the toast on screen for that duration.
            ActivityThread.AddEvent("toast", text);
        }
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        /// <summary>Filters on a worker thread and publishes the results on the main thread, as Android does.</summary>
        public void InvokeFilter(string constraint)
        {
            var text = constraint == null ? null : new Java.Lang.String(constraint);
            // Each call here runs on its own pool thread and none is cancelled, so filters can
            // overlap and publish out of order; Android runs them one at a time and drops requests
            // still waiting when a new one comes.
            Task.Run(() =>
            {
                FilterResults results = null;
                try
                {
                    results = PerformFiltering(text);
                }
                catch (System.Exception)
                {
                    // Android logs the failure and publishes no results.
                }
                // When PerformFiltering throws, PublishResults gets null here, whereas Android
                // passes an empty FilterResults.
                Looper.MainLooper.Enqueue(() => PublishResults(text, results), 0);
            });
        }

        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }

            public int Count { get; set; }
        }
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence
    {
    }

    public interface ITextWatcher
    {
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);

        void AfterTextChanged(IEditable s);
    }

    public class TextChangedEventArgs : EventArgs
    {
        internal TextChangedEventArgs()
        {
        }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        internal AfterTextChangedEventArgs()
        {
        }
    }

    internal sealed class Editable : Java.Lang.Object, IEditable
    {
        private readonly string text;

        public Editable(string text)
        {
            this.text = text;
        }

        public int Length()
        {
            return text.Length;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
