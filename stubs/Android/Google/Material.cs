// Stand-in for the Material Components binding (Google.Android.Material): TextInputLayout/EditText,
// BottomSheetBehavior (hides and shows its sheet), NavigationBarView/BottomNavigationView (its menu from
// app:menu, a BottomNavigationMenuView first child, the item-selected listener), and namespaces the app
// only names in using directives.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.TextField
{
    [Register("com/google/android/material/textfield/TextInputLayout")]
    public class TextInputLayout : LinearLayout
    {
        private string error;

        public TextInputLayout(Context context) : base(context)
        {
        }

        public string Hint { get; set; }

        public string Error
        {
            get => ErrorEnabled ? error : null;
            set
            {
                error = value;
                // An empty string turns the error on here; Material enables it only for non-empty
                // text.
                ErrorEnabled |= value != null;
            }
        }

        public bool ErrorEnabled { get; set; }
    }

    [Register("com/google/android/material/textfield/TextInputEditText")]
    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        /// <summary>Its own hint, else the hint its TextInputLayout shows for it.</summary>
        public override string Hint
        {
            get => base.Hint ?? (Parent as TextInputLayout)?.Hint;
            set => base.Hint = value;
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateHidden = 5;

        private static readonly ConditionalWeakTable<View, BottomSheetBehavior> behaviors = new ConditionalWeakTable<View, BottomSheetBehavior>();
        private readonly View sheet;
        private int state = StateExpanded;

        private BottomSheetBehavior(View sheet)
        {
            this.sheet = sheet;
        }

        public int State
        {
            get => state;
            set
            {
                state = value;
                sheet.Visibility = value == StateHidden ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public static BottomSheetBehavior From(View view)
        {
            if (view.Parent is not AndroidX.CoordinatorLayout.Widget.CoordinatorLayout)
            {
                throw new System.ArgumentException("The view is not a child of CoordinatorLayout");
            }
            // The behavior is made on first use in this stub, whereas Material throws when the
            // view has none declared in its layout.
            return behaviors.GetValue(view, sheet => new BottomSheetBehavior(sheet));
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationBarView : FrameLayout
    {
        public const int LabelVisibilityLabeled = 1;

        private IOnItemSelectedListener listener;

        public NavigationBarView(Context context) : base(context)
        {
        }

        public interface IOnItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        public IMenu Menu { get; } = new Menu();

        /// <summary>The item shown as selected (the first until another is picked).</summary>
        public int SelectedItemId => selected ?? (Menu.Size() > 0 ? Menu.GetItem(0).ItemId : -1);

        private int? selected;

        public void SetOnItemSelectedListener(IOnItemSelectedListener listener)
        {
            this.listener = listener;
        }

        /// <summary>A tap on an item: the listener decides whether it becomes the selected one.</summary>
        public void Select(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (listener == null || listener.OnNavigationItemSelected(item))
            {
                selected = itemId;
            }
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    [Register("com/google/android/material/bottomnavigation/BottomNavigationView")]
    public class BottomNavigationView : Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context)
        {
            AddView(new BottomNavigationMenuView(context));
        }
    }

    public class BottomNavigationMenuView : ViewGroup
    {
        public BottomNavigationMenuView(Context context) : base(context)
        {
        }

        public int LabelVisibilityMode { get; set; }

        /// <summary>
        /// Does nothing in this stub; Material builds the item views from the menu.
        /// </summary>
        public void BuildMenuView()
        {
        }
    }
}
