// Stand-in for Android.Views of Mono.Android: View and ViewGroup keeping their state and listeners, the
// window, options menus, and LayoutInflater/MenuInflater building views and menus from the app's
// Resources/layout and Resources/menu XML (tags per the Android stand-in's tag list).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;

namespace Android.Views
{
    /// <summary>
    /// Only Visible and Gone are defined; Android's ViewStates also has Invisible (4).
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    [Flags]
    public enum WindowManagerFlags
    {
        NotTouchable = 16
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        AdjustResize = 16,
        AdjustPan = 32
    }

    public class View : Java.Lang.Object
    {
        private ViewStates visibility;
        private bool enabled = true;
        private EventHandler click;

        public View(Context context)
        {
            Context = context;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnLongClickListener
        {
            bool OnLongClick(View v);
        }

        public Context Context { get; }

        public int Id { get; set; } = -1;

        internal ViewGroup Parent { get; set; }

        public ViewStates Visibility
        {
            get => visibility;
            set
            {
                CheckThread();
                visibility = value;
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                CheckThread();
                enabled = value;
            }
        }

        public bool Clickable { get; set; }

        internal IOnTouchListener TouchListener { get; private set; }

        public event EventHandler Click
        {
            add
            {
                click += value;
                Clickable = true;
            }
            remove => click -= value;
        }

        public virtual bool PerformClick()
        {
            if (click == null)
            {
                return false;
            }
            click(this, EventArgs.Empty);
            return true;
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            TouchListener = listener;
        }

        public void SetOnLongClickListener(IOnLongClickListener listener)
        {
            // The device has no long press: the listener is never called.
        }

        /// <summary>
        /// Empty body: the resource is ignored, while Android sets it as the view's background
        /// drawable.
        /// </summary>
        public void SetBackgroundResource(int resid)
        {
        }

        /// <summary>
        /// Empty body: Android would paint the background in this colour; here nothing changes.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        public bool RequestFocus()
        {
            // No focus state is kept and focusability is not checked; Android also requires the
            // view to be focusable and then moves focus to it.
            return Visibility == ViewStates.Visible && Enabled;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return id == -1 ? null : Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        /// <summary>As on Android, a view shown on screen may only be changed on the main thread.</summary>
        protected void CheckThread()
        {
            if (Looper.MainLooper != null && !Looper.OnMainThread)
            {
                throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
            }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public virtual void AddView(View child)
        {
            CheckThread();
            // A child that already has a parent is moved here; Android throws
            // IllegalStateException unless the child is first removed from its parent.
            child.Parent?.children.Remove(child);
            child.Parent = this;
            children.Add(child);
        }

        internal void RemoveAllViews()
        {
            CheckThread();
            children.ForEach(child => child.Parent = null);
            children.Clear();
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? children.Select(child => child.Find(id)).FirstOrDefault(found => found != null);
        }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent()
        {
        }
    }

    public sealed class Window : Java.Lang.Object
    {
        internal Window()
        {
        }

        /// <summary>The activity's content frame holding its layout.</summary>
        public View DecorView { get; internal set; }

        /// <summary>
        /// Both window flag methods ignore their arguments; on Android they change the window's
        /// layout parameters, such as whether it takes touches.
        /// </summary>
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        View ActionView { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        bool IsVisible { get; }

        IMenuItem SetTitle(string title);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id)
        {
            return Items.FirstOrDefault(item => item.ItemId == id);
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public int Size()
        {
            return Items.Count;
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        private string title;

        public MenuItem(int id, string title)
        {
            ItemId = id;
            this.title = title;
        }

        public int ItemId { get; }

        public View ActionView { get; set; }

        public Java.Lang.ICharSequence TitleFormatted => title == null ? null : new Java.Lang.String(title);

        /// <summary>
        /// Always true: the menu XML's visible attribute is not read, so items that Android would
        /// hide still report as visible.
        /// </summary>
        public bool IsVisible => true;

        public IMenuItem SetTitle(string title)
        {
            this.title = title;
            return this;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        internal MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var items = ((Menu)menu).Items;
            // Descendants also picks up items inside nested submenus and adds them flat to this
            // menu, where Android builds a SubMenu for them.
            foreach (var element in Resources.Xml(menuRes, "menu").Root.Descendants("item"))
            {
                var item = new MenuItem(Resources.IdOf(LayoutInflater.Attribute(element, "id")), Resources.Text(LayoutInflater.Attribute(element, "title")));
                var actionView = LayoutInflater.Attribute(element, "actionViewClass");
                if (actionView != null)
                {
                    item.ActionView = (View)Activator.CreateInstance(LayoutInflater.ViewType(actionView, element), context);
                }
                items.Add(item);
            }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static Dictionary<string, Type> registered;
        private readonly Context context;

        private LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(Resources.Xml(resource, "layout").Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Create(XElement element)
        {
            var view = (View)Activator.CreateInstance(ViewType(element.Name.LocalName, element), context);
            foreach (var attribute in element.Attributes())
            {
                Apply(view, attribute.Name.LocalName, attribute.Value);
            }
            foreach (var child in element.Elements())
            {
                if (view is not ViewGroup group)
                {
                    throw new InflateException(Where(child) + ": " + element.Name.LocalName + " cannot hold child views");
                }
                group.AddView(Create(child));
            }
            return view;
        }

        private void Apply(View view, string name, string value)
        {
            switch (name)
            {
                case "id":
                    view.Id = Resources.IdOf(value);
                    break;
                case "visibility":
                    // Any value other than gone, including invisible, gives Visible here; Android
                    // would hide an invisible view while keeping its space.
                    view.Visibility = value == "gone" ? ViewStates.Gone : ViewStates.Visible;
                    break;
                case "text" when view is Widget.TextView textView:
                    textView.Text = Resources.Text(value);
                    break;
                case "hint" when view is Widget.TextView textView:
                    textView.Hint = Resources.Text(value);
                    break;
                case "menu" when view is Google.Android.Material.Navigation.NavigationBarView navigation:
                    new MenuInflater(context).Inflate(Resources.IdOf(value), navigation.Menu);
                    break;
            }
        }

        internal static string Attribute(XElement element, string name)
        {
            return element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == name)?.Value;
        }

        /// <summary>The stand-in class for a layout tag: a framework widget by its short name, or a Java class
        /// name (with dots) by its [Register] name, else through the bindings' type map.</summary>
        internal static Type ViewType(string tag, XElement where)
        {
            var assembly = typeof(View).Assembly;
            registered ??= assembly.GetTypes()
                .Where(type => type.IsDefined(typeof(Runtime.RegisterAttribute)))
                .ToDictionary(type => type.GetCustomAttribute<Runtime.RegisterAttribute>().Name.Replace('/', '.'));
            var type = tag.Contains('.')
                ? registered.GetValueOrDefault(tag) ?? Java.Interop.TypeManager.GetJavaToManagedType(tag.Replace('.', '/'))
                : assembly.GetType("Android.Widget." + tag) ?? assembly.GetType("Android.Webkit." + tag);
            if (type == null || !typeof(View).IsAssignableFrom(type))
            {
                throw new InflateException(Where(where) + ": Error inflating class " + tag);
            }
            return type;
        }

        private static string Where(XElement element)
        {
            return "Binary XML file " + System.IO.Path.GetFileName(element.Document?.BaseUri ?? "") + " line #" + ((System.Xml.IXmlLineInfo)element).LineNumber;
        }
    }
}
