// The person's commands, read from the terminal one line at a time and run on the main loop; after each
// the loop runs on a moment and the screen is printed if it changed. Also Android's two dialogs the app
// waits on: the permission dialog (answered by `allow` / `deny`) and the file picker (`file <path>`).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace AppHost
{
    internal static class Commands
    {
        private const string Help = @"Commands (<id> is a view's id name as printed after '#', or its text in quotes):
  screen [all]              print the screen (all: every view, also hidden ones)
  tap <id>                  tap a view (button, image, tab, field)
  long <id>                 long-press a view
  type <id> <text>          tap an edit field and type text into it (replacing its text)
  done <id>                 the keyboard's Done key on an edit field
  check <id> [on|off]       tick or untick a check box / radio button (a tap if it must change)
  pick <id> [n|item]        a spinner's items, or pick item number n (from 0) or by its text
  menu [<item>]             the menus, or pick a drawer/toolbar/options menu item by id or title
  drawer                    the toolbar's drawer button (opens or closes the drawer)
  tab <n|title>             tap a tab of the tab strip
  allow | deny              answer the permission dialog (or the next one to come)
  file <path> | file cancel answer the file picker
  back                      the back key
  start <Activity> [k=v]..  start an activity by class name, with string extras (as `am start`)
  wait <text> [s]           run until the screen shows text (default 30 s); `wait <s>` runs s seconds
  quit";

        private static Action<bool> permissionPending;
        private static readonly Queue<bool> permissionAnswers = new Queue<bool>();
        private static TaskCompletionSource<string> fileRequest;

        /// <summary>The terminal thread: each line is run on the main loop; the next is read when it is done.</summary>
        internal static void Read()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                using (var done = new ManualResetEventSlim())
                {
                    string command = line;
                    MainLoop.Post(() => Run(command, done.Set));
                    done.Wait();
                }
            }
            MainLoop.Post(() => Program.Quit = true);
        }

        private static void Run(string line, Action finish)
        {
            string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words[0].ToLowerInvariant();
            string arg = words.Length > 1 ? Unquote(line.Substring(line.IndexOf(' ')).Trim()) : null;
            if (permissionPending != null && verb != "allow" && verb != "deny" && verb != "screen" && verb != "quit")
            {
                Program.Say("The permission dialog is shown: answer `allow` or `deny` first.");
                finish();
                return;
            }
            try
            {
                switch (verb)
                {
                    case "help": Program.Say(Help); finish(); return;
                    case "screen": Screen.Show(true, arg == "all"); finish(); return;
                    case "quit":
                    case "exit": Environment.Exit(0); return;
                    case "allow":
                    case "deny": Answer(verb == "allow", finish); return;
                    case "wait": Wait(arg, finish); return;
                    case "tap": Need(Host.Tap(Find(arg)), "not shown"); break;
                    case "long": Need(Host.LongTap(Find(arg)), "not shown, disabled or not long-pressable"); break;
                    case "type": Need(Host.TypeText(Find(words.Length > 1 ? words[1] : null) as EditText ?? throw Fail(words[1] + " is no edit field"), words.Length > 2 ? Unquote(words[2]) : ""), "not shown or disabled"); break;
                    case "done": Need(Host.PressImeAction(Find(arg) as TextView, ImeAction.Done), "not shown"); break;
                    case "check": Check(words); break;
                    case "pick": Pick(words); break;
                    case "menu": Menu(arg); break;
                    case "drawer": Drawer(); break;
                    case "tab": Tab(arg); break;
                    case "file": File(arg); break;
                    case "back": Host.Back(); break;
                    case "start": Start(words); break;
                    default: throw Fail("unknown command `" + verb + "` (help lists them)");
                }
            }
            catch (CommandException e)
            {
                Program.Say(e.Message);
                finish();
                return;
            }
            catch (Exception e)
            {
                Program.Say("[crash] (on a phone the app would close here) " + e);
            }
            Settle(finish);
        }

        /// <summary>Runs the loop a moment (the app's posts, a new activity), prints the screen, then takes the
        /// next command.</summary>
        private static void Settle(Action finish)
        {
            MainLoop.PostDelayed(() =>
            {
                try
                {
                    if (!Screen.Show())
                        Program.Say("(the screen is unchanged)");
                }
                finally
                {
                    finish();
                }
            }, 300);
        }

        private sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        private static CommandException Fail(string message) => new CommandException(message);

        private static void Need(bool ok, string why)
        {
            if (!ok)
                throw Fail("Nothing happened: " + why + ".");
        }

        private static string Unquote(string s)
            => s.Length >= 2 && (s[0] == '\'' || s[0] == '"') && s[s.Length - 1] == s[0] ? s.Substring(1, s.Length - 2) : s;

        /// <summary>A view of the top window by id name (a shown one first, as ids repeat across the
        /// pages of a pager), else a shown view with that text.</summary>
        private static View Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw Fail("Which view? (an id or a text)");
            name = Unquote(name);
            int id = ResourceTable.IdOf("id", name);
            View v = (id == 0 ? null : Host.VisibleViews(Host.TopView).FirstOrDefault(x => x.Id == id)) ?? Host.FindView(name);
            if (v != null)
                return v;
            v = Host.VisibleViews(Host.TopView).OfType<TextView>().FirstOrDefault(t => string.Equals(t.Text, name, StringComparison.OrdinalIgnoreCase));
            return v ?? throw Fail("No view " + name + " on this screen.");
        }

        private static void Check(string[] words)
        {
            var box = Find(words.Length > 1 ? words[1] : null) as CompoundButton ?? throw Fail(words[1] + " is no check box");
            bool on = words.Length < 3 || words[2] != "off";
            if (box.Checked == on)
                throw Fail(words[1] + " is already " + (on ? "ticked" : "unticked") + ".");
            Need(Host.Tap(box), "not shown");
        }

        private static void Pick(string[] words)
        {
            var spinner = Find(words.Length > 1 ? words[1] : null) as AbsSpinner ?? throw Fail(words[1] + " is no spinner");
            var items = Enumerable.Range(0, spinner.Count).Select(i => spinner.GetItemAtPosition(i)?.ToString()).ToList();
            if (words.Length < 3)
                throw Fail(string.Join("\n", items.Select((s, i) => "  " + i + ": " + s)));
            string want = Unquote(words[2]);
            int n = int.TryParse(want, NumberStyles.Integer, CultureInfo.InvariantCulture, out int k) ? k
                : items.FindIndex(s => string.Equals(s, want, StringComparison.OrdinalIgnoreCase));
            if (n < 0 || n >= items.Count)
                throw Fail("No item " + want + " (pick " + words[1] + " lists them).");
            Need(Host.Pick(spinner, n), "not shown or disabled");
        }

        private static void Menu(string item)
        {
            if (item == null)
            {
                string lines = string.Join("\n", Screen.Render(false).Split('\n').Where(l => l.StartsWith("drawer menu") || l.StartsWith("toolbar menu")));
                throw Fail(lines.Length > 0 ? lines : "No menu on this screen.");
            }
            var menus = Host.AllViews(Host.TopView).Select(v => (v as Android.Support.Design.Widget.NavigationView)?.Menu ?? (v as Android.Support.V7.Widget.Toolbar)?.Menu).Where(m => m != null);
            IMenuItem found = menus.SelectMany(m => Enumerable.Range(0, m.Size()).Select(m.GetItem)).FirstOrDefault(i =>
                ResourceTable.NameOf(i.ItemId) == item || string.Equals(i.TitleFormatted?.ToString(), item, StringComparison.OrdinalIgnoreCase));
            // else an item of the activity's options menu, by id
            int id = found?.ItemId ?? ResourceTable.IdOf("id", item);
            if (id == 0)
                throw Fail("No menu item " + item + ".");
            Need(Host.SelectMenuItem(id), "no menu here holds " + item + ", or the app did not handle it");
        }

        private static void Drawer()
        {
            var bar = Host.VisibleViews(Host.TopView).OfType<Android.Support.V7.Widget.Toolbar>().FirstOrDefault()
                ?? throw Fail("No toolbar on this screen.");
            bar.PerformNavigationClick();
        }

        private static void Tab(string tab)
        {
            ViewGroup strip = Host.VisibleViews(Host.TopView).OfType<ViewGroup>().FirstOrDefault(v => v.GetType().Name == "PagerSlidingTabStrip")
                ?? throw Fail("No tab strip on this screen.");
            var tabs = Host.VisibleViews(strip).OfType<TextView>().ToList();
            View target = int.TryParse(tab, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) && n >= 0 && n < tabs.Count ? tabs[n]
                : tabs.FirstOrDefault(t => string.Equals(t.Text, tab, StringComparison.OrdinalIgnoreCase));
            Need(Host.Tap(target ?? throw Fail("No tab " + tab + ".")), "not shown");
        }

        private static void Start(string[] words)
        {
            string name = words.Length > 1 ? words[1] : throw Fail("Which activity?");
            Type type = Program.App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.Name == name || t.FullName == name))
                ?? throw Fail("The app has no activity " + name + ".");
            var intent = new Intent(Application.Context, type);
            foreach (string extra in words.Length > 2 ? words[2].Split(' ') : new string[0])
            {
                int eq = extra.IndexOf('=');
                if (eq <= 0)
                    throw Fail("An extra is key=value: " + extra);
                intent.PutExtra(extra.Substring(0, eq), extra.Substring(eq + 1));
            }
            Application.Context.StartActivity(intent);
        }

        private static void Wait(string arg, Action finish)
        {
            string text = arg ?? "";
            double seconds = 30;
            int space = text.LastIndexOf(' ');
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double only))
            {
                text = null;
                seconds = only;
            }
            else if (space > 0 && double.TryParse(text.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out double s))
            {
                text = Unquote(text.Substring(0, space).Trim());
                seconds = s;
            }
            else
                text = Unquote(text);
            long end = MainLoop.Now + (long)(seconds * 1000);
            void Poll()
            {
                bool seen = text != null && Screen.Render(false).Contains(text);
                if (!seen && MainLoop.Now < end)
                {
                    MainLoop.PostDelayed(Poll, 100);
                    return;
                }
                if (text != null && !seen)
                    Program.Say("[wait] '" + text + "' did not show in " + seconds + " s.");
                Settle(finish);
            }
            Poll();
        }

        // ---- the permission dialog ----

        /// <summary>Host.PermissionAnswer: shows Android's dialog and waits (the main loop running on) for the
        /// person's answer; an answer typed before the dialog came is taken at once.</summary>
        internal static bool[] AskPermission(string[] permissions)
        {
            Screen.Show();
            Activity asker = Host.CurrentActivity;
            Program.Say("[permission] " + asker?.GetType().Name + " asks to be allowed: " + string.Join(", ", permissions) + " (answer `allow` or `deny`)");
            bool? answer = null;
            if (permissionAnswers.Count > 0)
                answer = permissionAnswers.Dequeue();
            else
            {
                permissionPending = a => answer = a;
                while (answer == null && !Program.Quit)
                    Program.RunOnce(100);
                permissionPending = null;
            }
            Program.Say("[permission] " + (answer == true ? "allowed" : "denied"));
            // One answer is given for every permission in the request, whereas Android's dialog
            // lets the person grant or deny each permission on its own.
            return permissions.Select(p => answer == true).ToArray();
        }

        private static void Answer(bool allow, Action finish)
        {
            if (permissionPending != null)
            {
                permissionPending(allow);
                Settle(finish);
                return;
            }
            permissionAnswers.Enqueue(allow);
            long end = MainLoop.Now + 30000;
            void Poll()
            {
                if (permissionAnswers.Count == 0)
                {
                    Settle(finish);
                    return;
                }
                if (MainLoop.Now >= end)
                {
                    permissionAnswers.Clear();
                    Program.Say("No permission dialog came in 30 s.");
                    finish();
                    return;
                }
                MainLoop.PostDelayed(Poll, 100);
            }
            Poll();
        }

        // ---- the file picker ----

        /// <summary>FilePickerImplementation.PathAnswer: the app waits until the person names a file.</summary>
        internal static Task<string> AskFile()
        {
            Program.Say("[file] The app asks for a file: answer `file <path>` or `file cancel`.");
            fileRequest = new TaskCompletionSource<string>();
            return fileRequest.Task;
        }

        private static void File(string path)
        {
            TaskCompletionSource<string> request = fileRequest ?? throw Fail("The app is not asking for a file.");
            if (path == null)
                throw Fail("Which file? (file <path> or file cancel)");
            if (path != "cancel" && !System.IO.File.Exists(path))
                throw Fail("No file " + Path.GetFullPath(path) + ".");
            fileRequest = null;
            request.SetResult(path == "cancel" ? null : Path.GetFullPath(path));
        }
    }
}
