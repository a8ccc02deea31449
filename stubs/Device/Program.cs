// The device: stands in for the phone that runs the app (see README). It starts the app through
// the Android stand-in's host (Android.App.ActivityThread), reads commands from standard input, runs the
// app until idle after each, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Navigation;
using Google.Android.Material.TextField;

namespace SyraVex.Stubs.Device
{
    public static class Program
    {
        /// <summary>The screen. What the app writes to the console goes to standard error, as to a phone's log.</summary>
        private static TextWriter screen;

        public static int Main(string[] args)
        {
            var data = Path.GetFullPath(args.Length >= 2 && args[0] == "--data" ? args[1] : ".device");
            Directory.CreateDirectory(Path.Combine(data, "cache"));
            Environment.SetEnvironmentVariable("HOME", data);
            Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(data, "cache"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            screen = Console.Out;
            Console.SetOut(Console.Error);
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                PrintCrash((Exception)e.ExceptionObject);
                Environment.Exit(1);
            };
            ActivityThread.Launch("SyraVex.Droid", data);
            if (!PrintScreen())
            {
                return 1;
            }
            for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith('#'))
                {
                    continue;
                }
                string error;
                try
                {
                    error = Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception exception) when (ActivityThread.Crash == null)
                {
                    error = "the device failed: " + exception.Message;
                }
                if (error != null)
                {
                    screen.WriteLine("error: " + error);
                }
                else if (!PrintScreen())
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>Carries out one command; returns why it could not, or null.</summary>
        private static string Execute(string[] words)
        {
            string command = words[0], rest = string.Join(' ', words.Skip(1)), last = words[^1];
            var activity = ActivityThread.TopActivity;
            if (command == "screen")
            {
                return null;
            }
            if (activity == null)
            {
                return "the app is not running";
            }
            switch (command)
            {
                case "back":
                    ActivityThread.PressBack();
                    return null;
                case "network" when rest is "on" or "off":
                    ActivityThread.SetNetwork(rest == "on");
                    return null;
                case "gps" when words.Length == 3 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                                                   && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude):
                    ActivityThread.SendLocation(latitude, longitude);
                    return null;
                case "allow" or "deny":
                    return ActivityThread.PermissionRequest == null ? "no permission request is open" : Run(() => ActivityThread.AnswerPermissionRequest(command == "allow"));
                case "scan" when words.Length == 2:
                    return ActivityThread.Scanner == null ? "the scanner is not open" : Run(() => ActivityThread.ScanCode(last));
                case "camera":
                    return !ActivityThread.CameraOpen ? "the camera is not open" : Run(ActivityThread.TakePicture);
            }
            if (ActivityThread.PermissionRequest != null || ActivityThread.Scanner != null || ActivityThread.CameraOpen)
            {
                return "the app is covered by the " + (ActivityThread.PermissionRequest != null ? "permission request" : ActivityThread.CameraOpen ? "camera" : "scanner");
            }
            var dialog = ActivityThread.OpenDialog;
            var roots = new[] { dialog?.View, activity.Window.DecorView };
            View view = null;
            var missing = words.Length >= 2 ? Find(roots, words[1], out view) : null;
            switch (command)
            {
                case "tap" or "check" or "type" when missing != null || words.Length < 2:
                    return missing ?? command + " needs an id";
                case "tap" or "type" when view is RecyclerView list && words.Length >= 3 && int.TryParse(words[2], out var index):
                    if (list.GetChildAt(index) is not View row)
                    {
                        return words[1] + " has no row " + index;
                    }
                    if (words.Length == 3)
                    {
                        var clickable = Views(row).FirstOrDefault(candidate => candidate.Clickable);
                        return command == "type" ? "type " + words[1] + " " + index + " needs the id of a view in the row"
                            : clickable == null ? "row " + index + " of " + words[1] + " is not clickable" : Tap(clickable, words[1]);
                    }
                    return Find(new[] { row }, words[3], out view) ?? (command == "tap" ? Tap(view, words[3]) : Type(view, words[3], string.Join(' ', words.Skip(4))));
                case "tap":
                    return words.Length == 2 ? Tap(view, words[1]) : words[1] + " is not a RecyclerView with row " + words[2];
                case "type":
                    return Type(view, words[1], string.Join(' ', words.Skip(2)));
                case "check":
                    return view is CompoundButton ? Tap(view, words[1]) : words[1] + " is not a CheckBox";
                case "menu" when rest == "home":
                    return !ActivityThread.HasUpArrow ? "the action bar shows no up arrow" : Run(() => ActivityThread.SelectMenuItem(Android.Resource.Id.Home));
                case "menu" when words.Length == 2:
                    var item = MenuItems().FirstOrDefault(candidate => ActivityThread.IdName(candidate.ItemId) == last);
                    return item == null ? "no menu item " + last : Run(() => ActivityThread.SelectMenuItem(item.ItemId));
                case "nav" when words.Length == 2:
                    var navigation = Views(activity.Window.DecorView).OfType<NavigationBarView>().FirstOrDefault();
                    var id = ActivityThread.IdByName(last);
                    return navigation?.Menu.FindItem(id) == null ? "no bottom-navigation item " + last : Run(() => ActivityThread.Run(() => navigation.Select(id)));
                case "search":
                    var search = MenuItems().Select(menuItem => menuItem.ActionView).Concat(Views(activity.Window.DecorView)).OfType<SearchView>().FirstOrDefault();
                    return search == null ? "no search view is open" : Run(() => ActivityThread.Run(() => search.SetQuery(rest, false)));
                case "dialog" when rest is "positive" or "negative":
                    var button = rest == "positive" ? dialog?.PositiveButton : dialog?.NegativeButton;
                    return button == null ? (dialog == null ? "no dialog is open" : "the dialog has no " + rest + " button")
                        : !button.Enabled ? "the " + rest + " button is disabled"
                        : Run(() => ActivityThread.PressDialogButton(dialog, rest == "positive" ? DialogButtonType.Positive : DialogButtonType.Negative));
            }
            return "unknown command: " + string.Join(' ', words);
        }

        private static string Run(Action action)
        {
            action();
            return null;
        }

        private static string Tap(View view, string idName)
        {
            var refused = ActivityThread.Tap(view);
            return refused == null ? null : idName + " " + refused;
        }

        private static string Type(View view, string idName, string text)
        {
            return view is not EditText edit ? idName + " is not an EditText"
                : !edit.Enabled ? idName + " is disabled"
                : Run(() => ActivityThread.Run(() => edit.Text = text));
        }

        /// <summary>The shown view with that id name in the first tree that has one (the open dialog, then the screen).</summary>
        private static string Find(View[] roots, string idName, out View view)
        {
            var id = ActivityThread.IdByName(idName);
            view = roots.SelectMany(root => Views(root)).FirstOrDefault(candidate => candidate.Id == id && id != -1);
            return view != null ? null : roots.SelectMany(root => Views(root, true)).Any(candidate => candidate.Id == id && id != -1) ? idName + " is not shown" : "no view " + idName;
        }

        /// <summary>The shown views of a tree in order (all of them when asked).</summary>
        private static IEnumerable<View> Views(View root, bool hidden = false)
        {
            if (root == null || (!hidden && root.Visibility != ViewStates.Visible))
            {
                return Enumerable.Empty<View>();
            }
            var group = root as ViewGroup;
            return new[] { root }.Concat(Enumerable.Range(0, group?.ChildCount ?? 0).SelectMany(i => Views(group.GetChildAt(i), hidden)));
        }

        private static IEnumerable<IMenuItem> MenuItems()
        {
            var menu = ActivityThread.OptionsMenu;
            return Enumerable.Range(0, menu?.Size() ?? 0).Select(i => menu.GetItem(i)).Where(item => item.IsVisible);
        }

        /// <summary>Prints the screen; false (after printing the crash) when the app crashed.</summary>
        private static bool PrintScreen()
        {
            if (ActivityThread.Crash != null)
            {
                PrintCrash(ActivityThread.Crash);
                return false;
            }
            var output = new List<string>();
            var activity = ActivityThread.TopActivity;
            if (activity != null)
            {
                var title = ActivityThread.TitleOf(activity);
                output.Add("== " + activity.GetType().Name + (title != null ? " " + Quote(title) : ""));
                Describe(activity.Window.DecorView, 1, output);
                var items = MenuItems().Select(item => ActivityThread.IdName(item.ItemId) + (item.TitleFormatted != null ? " " + Quote(item.TitleFormatted.ToString()) : "")
                    + (item.ActionView is SearchView search && search.Query.Length > 0 ? " search " + Quote(search.Query) : ""));
                items = ActivityThread.HasUpArrow ? items.Prepend("home") : items;
                if (items.Any())
                {
                    output.Add("menu: " + string.Join(" ", items));
                }
                if (ActivityThread.OpenDialog is AlertDialog dialog)
                {
                    output.Add("dialog" + (dialog.Title != null ? " " + Quote(dialog.Title) : "") + ":" + (dialog.Message != null ? " " + Quote(dialog.Message) : "")
                        + Button("positive", dialog.PositiveButton) + Button("negative", dialog.NegativeButton));
                    Describe(dialog.View, 1, output);
                }
            }
            output.AddRange(ActivityThread.TakeEvents().Select(e => e.Kind == "toast" ? "toast " + Quote(e.Text) : e.Kind == "dialog" ? "dialog closed with its screen: " + Quote(e.Text) : "left the app: " + e.Text));
            if (ActivityThread.Scanner is (string top, string bottom))
            {
                output.Add("scanner open " + Quote(top) + " / " + Quote(bottom));
            }
            if (ActivityThread.CameraOpen)
            {
                output.Add("camera open");
            }
            if (ActivityThread.PermissionRequest is string[] permissions)
            {
                output.Add("permission request: " + string.Join(" ", permissions.Select(permission => permission.Replace("android.permission.", ""))));
            }
            output.ForEach(screen.WriteLine);
            return true;
        }

        private static string Button(string which, Button button)
        {
            return button == null ? "" : " [" + which + " " + Quote(button.Text) + (button.Enabled ? "" : " disabled") + "]";
        }

        /// <summary>Adds the lines of a shown view and its children, indented by nesting; a RecyclerView's
        /// children are its rows, [N].</summary>
        private static void Describe(View view, int depth, List<string> output)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var indent = new string(' ', depth * 2);
            if (Line(view) is string line)
            {
                output.Add(indent + line);
                indent += "  ";
                depth++;
            }
            if (view is NavigationBarView navigation)
            {
                output.AddRange(Enumerable.Range(0, navigation.Menu.Size()).Select(i => navigation.Menu.GetItem(i)).Select(item => indent + "item " + ActivityThread.IdName(item.ItemId)
                    + " " + Quote(item.TitleFormatted?.ToString()) + (item.ItemId == navigation.SelectedItemId ? " selected" : "")));
                return;
            }
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                if (view is not RecyclerView)
                {
                    Describe(group.GetChildAt(i), depth, output);
                    continue;
                }
                var row = new List<string>();
                Describe(group.GetChildAt(i), 0, row);
                var oneView = row.Count(rowLine => !rowLine.StartsWith(' ')) == 1;
                output.Add(indent + "[" + i + "]" + (oneView ? " " + row[0] : ""));
                output.AddRange(row.Skip(oneView ? 1 : 0).Select(rowLine => indent + (oneView ? "" : "  ") + rowLine));
            }
        }

        /// <summary>Type, id name, text (checked state, source, page text), hint, error and "disabled".</summary>
        private static string Line(View view)
        {
            var parts = new List<string> { view.GetType().Name, ActivityThread.IdName(view.Id) };
            parts.Add(view switch
            {
                CompoundButton button => (button.Checked ? "[x] " : "[ ] ") + Quote(button.Text),
                TextView text when text.Text.Length > 0 || view is EditText || parts[1] != null => Quote(text.Text),
                ImageView image when image.Source != null => "src " + image.Source,
                WebView web when web.PageText != null => Quote(web.PageText),
                AndroidX.AppCompat.Widget.Toolbar toolbar when toolbar.Title != null => Quote(toolbar.Title),
                _ => null
            });
            parts.Add(view is TextView { Hint: not null } hinted ? "hint " + Quote(hinted.Hint) : null);
            parts.Add(view is TextInputLayout { Error: not null } layout ? "error " + Quote(layout.Error) : null);
            parts.Add(view.Enabled ? null : "disabled");
            return parts.Skip(1).All(part => part == null) ? null : string.Join(" ", parts.Where(part => part != null));
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }

        /// <summary>The app crashed: its exception and the first frame of the app's own code.</summary>
        private static void PrintCrash(Exception exception)
        {
            while (exception is System.Reflection.TargetInvocationException or AggregateException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            screen.WriteLine("crash: " + exception.GetType().FullName + ": " + exception.Message);
            var frame = (exception.StackTrace ?? "").Split('\n').Select(text => text.Trim()).FirstOrDefault(text => text.StartsWith("at SyraVex."));
            if (frame != null)
            {
                screen.WriteLine("  " + frame);
            }
        }
    }
}
