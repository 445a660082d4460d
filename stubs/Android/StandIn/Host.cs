// Stand-in for Android's side of a running app: the activity manager (launch, StartActivity, Finish,
// back, ClearTop), the window manager's dialogs, permission answers, toasts, the soft keyboard and the
// device's folders and display. This is what the host program drives; it runs the main loop (MainLoop)
// on its own thread and uses the members here to start the launcher, find views and use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.StandIn
{
    public static class Host
    {
        private static readonly List<Activity> activities = new List<Activity>();
        private static readonly List<Dialog> dialogs = new List<Dialog>();
        private static readonly HashSet<string> granted = new HashSet<string>();

        // ---- device ----

        /// <summary>The package name (default: the namespace of the app's Resource class, lower case).</summary>
        public static string PackageName
        {
            get => packageName ?? ResourceTable.ResourceClass?.Namespace?.ToLowerInvariant() ?? "app";
            set => packageName = value;
        }

        private static string packageName;

        /// <summary>The app's private data folder (files/, shared_prefs/, cache/); default "data" beside the program.</summary>
        public static string DataDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        /// <summary>External storage; default "sdcard" beside the program.</summary>
        public static string ExternalStorageDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sdcard");

        /// <summary>The API level the device reports.</summary>
        public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;

        /// <summary>A 1080 x 1920 phone screen at 480 dpi.</summary>
        public static DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics
        {
            WidthPixels = 1080,
            HeightPixels = 1920,
            Density = 3f,
            ScaledDensity = 3f,
        };

        internal static IWindowManager WindowManager { get; } = new WindowManagerImpl();

        private sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }

        /// <summary>A folder as a Java file, made if missing; a relative name is under DataDirectory.</summary>
        internal static Java.IO.File Directory(string name)
        {
            string path = Path.IsPathRooted(name) ? name : Path.Combine(DataDirectory, name);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        // ---- soft keyboard ----

        public static bool KeyboardShown { get; private set; }

        /// <summary>Pixels the keyboard takes from the bottom of the visible frame while shown.</summary>
        public static int KeyboardHeight => KeyboardShown ? 800 : 0;

        /// <summary>Shows or hides the keyboard; the top window runs a layout pass afterwards.</summary>
        public static void SetKeyboard(bool shown)
        {
            if (KeyboardShown == shown)
                return;
            KeyboardShown = shown;
            MainLoop.Post(() => TopWindow?.DispatchGlobalLayout());
        }

        // ---- activities ----

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get { lock (activities) return activities.ToList(); }
        }

        /// <summary>The activity on top (the one shown).</summary>
        public static Activity CurrentActivity
        {
            get { lock (activities) return activities.LastOrDefault(); }
        }

        /// <summary>Raised (on the main loop) when an activity has come to the top and resumed.</summary>
        public static event Action<Activity> ActivityResumed;

        /// <summary>Intents without an activity class of the app (browser, dialer, chooser …), as started.</summary>
        public static event Action<Intent> ExternalIntentStarted;

        /// <summary>The class of the activity the app declares as launcher ([Activity(MainLauncher = true)]).</summary>
        public static Type FindLauncher(Assembly app)
            => app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);

        /// <summary>Starts an activity as the launcher does (posted to the main loop).</summary>
        public static void Launch(Type activityType) => StartActivity(null, new Intent(Application.Context, activityType));

        internal static void StartActivity(Context from, Intent intent)
        {
            if (intent.Component == null)
            {
                MainLoop.Post(() => ExternalIntentStarted?.Invoke(intent));
                return;
            }
            MainLoop.Post(() => Start(intent));
        }

        private static void Start(Intent intent)
        {
            Activity existing;
            lock (activities)
                existing = (intent.Flags & ActivityFlags.ClearTop) != 0 ? activities.LastOrDefault(a => a.GetType() == intent.Component && !a.IsFinishing) : null;
            if (existing != null)
            {
                // ClearTop: the activities above it finish; a standard activity is made anew
                foreach (Activity a in Activities.Reverse().TakeWhile(a => a != existing))
                    Destroy(a);
                Destroy(existing);
            }
            Activity previous = CurrentActivity;
            KeyboardShown = false;
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            lock (activities)
                activities.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
            {
                Destroy(activity);
                ResumeTop(previous);
                return;
            }
            activity.PerformResume();
            CreateOptionsMenu(activity);
            ActivityResumed?.Invoke(activity);
            MainLoop.Post(() => activity.Window.DispatchGlobalLayout());
        }

        private static void CreateOptionsMenu(Activity activity)
        {
            var menu = new Android.Views.Menu();
            if (activity.OnCreateOptionsMenu(menu))
                activity.OptionsMenu = menu;
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            MainLoop.Post(() =>
            {
                bool wasTop = CurrentActivity == activity;
                Destroy(activity);
                if (wasTop)
                    ResumeTop(null);
            });
        }

        private static void ResumeTop(Activity stopped)
        {
            Activity top = CurrentActivity;
            if (top == null || top == stopped)
                return;
            top.PerformResume();
            ActivityResumed?.Invoke(top);
        }

        private static void Destroy(Activity activity)
        {
            bool listed;
            lock (activities)
                listed = activities.Remove(activity);
            if (!listed)
                return;
            activity.IsFinishing = true;
            foreach (Dialog d in dialogs.Where(d => d.OwnerActivity == activity).ToList())
                d.Dismiss();
            (activity as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.DestroyAll();
            activity.PerformDestroy();
        }

        /// <summary>The back key: hides the keyboard, else cancels the top dialog, else the activity's OnBackPressed.</summary>
        public static void Back()
        {
            if (KeyboardShown)
            {
                SetKeyboard(false);
                return;
            }
            Dialog top = ShowingDialogs.LastOrDefault();
            if (top != null)
                top.OnBackPressed();
            else
                CurrentActivity?.OnBackPressed();
        }

        // ---- dialogs and windows ----

        /// <summary>Dialogs shown now over the current activity, bottom first.</summary>
        public static IReadOnlyList<Dialog> ShowingDialogs
        {
            get
            {
                Activity a = CurrentActivity;
                lock (dialogs)
                    return dialogs.Where(d => d.IsShowing && (d.OwnerActivity == null || d.OwnerActivity == a)).ToList();
            }
        }

        internal static void DialogShown(Dialog d)
        {
            lock (dialogs)
            {
                dialogs.Remove(d);
                dialogs.Add(d);
            }
            MainLoop.Post(() => d.Window.DispatchGlobalLayout());
        }

        /// <summary>Hides (or removes) a dialog; true if it was known.</summary>
        internal static bool DialogHidden(Dialog d, bool remove)
        {
            bool known;
            lock (dialogs)
                known = remove ? dialogs.Remove(d) : dialogs.Contains(d);
            d.Window.CurrentFocus?.ClearFocus();
            SetKeyboard(false);
            return known;
        }

        /// <summary>The window on top: the last showing dialog, else the current activity.</summary>
        public static Window TopWindow => ShowingDialogs.LastOrDefault()?.Window ?? CurrentActivity?.Window;

        /// <summary>The root view of the window on top.</summary>
        public static View TopView => TopWindow?.DecorView;

        /// <summary>Finds a view by id in the top window (dialog first, then the activity).</summary>
        public static View FindView(int id)
        {
            foreach (Dialog d in ShowingDialogs.Reverse())
                if (d.Window.FindViewById(id) is View v)
                    return v;
            return CurrentActivity?.Window.FindViewById(id);
        }

        /// <summary>Finds a view by the name of its id ("btnConnect").</summary>
        public static View FindView(string idName)
        {
            int id = ResourceTable.IdOf("id", idName);
            return id == 0 ? null : FindView(id);
        }

        /// <summary>The views a person can see under a root, depth first: only visible ones, of a view
        /// pager only the page shown, of a closed drawer layout only the content.</summary>
        public static IEnumerable<View> VisibleViews(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible)
                yield break;
            yield return root;
            if (!(root is ViewGroup g))
                yield break;
            var pager = root as Android.Support.V4.View.ViewPager;
            var drawer = root as Android.Support.V4.Widget.DrawerLayout;
            for (int i = 0; i < g.ChildCount; i++)
            {
                View c = g.GetChildAt(i);
                if ((pager != null && !pager.IsCurrentPage(c)) || (drawer != null && !drawer.IsOpen && i > 0))
                    continue;
                foreach (View v in VisibleViews(c))
                    yield return v;
            }
        }

        /// <summary>Every view under a root, shown or not.</summary>
        public static IEnumerable<View> AllViews(View root)
        {
            if (root == null)
                yield break;
            yield return root;
            if (root is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (View v in AllViews(g.GetChildAt(i)))
                        yield return v;
        }

        // ---- using views ----

        /// <summary>A tap (touch down and up) on a shown view; false if it is not shown.</summary>
        public static bool Tap(View view)
        {
            if (view == null || !view.IsShown)
                return false;
            long t = MainLoop.Now;
            view.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, 0, 0, MetaKeyStates.None));
            view.DispatchTouchEvent(MotionEvent.Obtain(t, t + 50, MotionEventActions.Up, 0, 0, MetaKeyStates.None));
            return true;
        }

        /// <summary>A long press on a shown, enabled view.</summary>
        public static bool LongTap(View view)
        {
            if (view == null || !view.IsShown || !view.Enabled)
                return false;
            return view.PerformLongClick();
        }

        /// <summary>Taps an edit field (focus, keyboard) and types text into it (replacing what it held).</summary>
        public static bool TypeText(EditText field, string text)
        {
            if (!Tap(field) || !field.Enabled)
                return false;
            field.Text = text;
            return true;
        }

        /// <summary>The IME action key (Done …) on the focused field.</summary>
        public static bool PressImeAction(TextView field, ImeAction action)
        {
            if (field == null || !field.IsShown)
                return false;
            field.OnEditorAction(action);
            return true;
        }

        /// <summary>Opens a spinner by a tap and picks an item.</summary>
        public static bool Pick(AbsSpinner spinner, int position)
        {
            if (!Tap(spinner) || !spinner.Enabled)
                return false;
            spinner.SetSelection(position);
            return true;
        }

        /// <summary>Picks a menu item by id: a navigation drawer (open or not) or toolbar menu of the top
        /// window, else the activity's options menu.</summary>
        public static bool SelectMenuItem(int itemId)
        {
            foreach (View v in AllViews(TopView))
            {
                if (v is Android.Support.Design.Widget.NavigationView nav && nav.Menu.FindItem(itemId) is IMenuItem n)
                    return nav.Select(n);
                if (v is Android.Support.V7.Widget.Toolbar bar && bar.Menu.FindItem(itemId) is IMenuItem b)
                    return bar.Select(b);
            }
            Activity a = CurrentActivity;
            IMenuItem item = a?.OptionsMenu?.FindItem(itemId);
            return item != null && a.OnOptionsItemSelected(item);
        }

        // ---- permissions ----

        /// <summary>Answers permission requests (permissions → granted or not); null grants all.</summary>
        public static Func<string[], bool[]> PermissionAnswer { get; set; }

        internal static bool IsGranted(string permission)
        {
            lock (granted)
                return granted.Contains(permission);
        }

        /// <summary>Android's groups of the dangerous permissions the app asks for (STORAGE).</summary>
        private static readonly string[][] permissionGroups =
        {
            new[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage },
        };

        private static string[] GroupOf(string permission)
            => permissionGroups.FirstOrDefault(g => g.Contains(permission)) ?? new[] { permission };

        /// <summary>As Android: before API 26 a grant covers the permission's whole group; from 26 on only the
        /// permission asked for, but one of a group already granted is granted without asking.</summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            MainLoop.Post(() =>
            {
                bool wholeGroup = (int)SdkInt < 26;
                string[] ask = permissions.Where(p => wholeGroup || !GroupOf(p).Any(IsGranted)).ToArray();
                bool[] answer = ask.Length == 0 ? new bool[0] : PermissionAnswer?.Invoke(ask) ?? ask.Select(p => true).ToArray();
                var results = new Permission[permissions.Length];
                lock (granted)
                    for (int i = 0; i < permissions.Length; i++)
                    {
                        int a = Array.IndexOf(ask, permissions[i]);
                        results[i] = a < 0 || (a < answer.Length && answer[a]) ? Permission.Granted : Permission.Denied;
                        if (results[i] == Permission.Granted)
                            granted.UnionWith(wholeGroup ? GroupOf(permissions[i]) : new[] { permissions[i] });
                    }
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }

        // ---- toasts ----

        public static event Action<Toast> ToastShown;

        internal static void ShowToast(Toast t) => ToastShown?.Invoke(t);
    }
}
