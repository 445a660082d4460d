// Stand-in for the Android support library v4 of Xamarin.Android.Support: Fragment with its lifecycle
// (run by the FragmentManager when a fragment is added by a pager adapter or DialogFragment.Show),
// FragmentActivity, FragmentPagerAdapter, ViewPager (pages are made around the
// current item, as Android does, at the next layout), DrawerLayout, ActivityCompat/ContextCompat
// (permissions answered by the host) and FileProvider.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    [Register("android/support/v4/app/Fragment", DoNotGenerateAcw = true)]
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Bundle Arguments { get; set; }

        public FragmentActivity Activity => FragmentManager?.Host;

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        public View View { get; internal set; }

        public bool IsAdded => FragmentManager != null && !removed;

        internal bool removed;

        public string Tag { get; internal set; }

        internal LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        /// <summary>
        /// With no host, Activity is null and this throws NullReferenceException; the support
        /// library throws IllegalStateException for a fragment not attached to an activity.
        /// </summary>
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }

        /// <summary>Android's order (create, view made and put into the container, view created).</summary>
        internal virtual void PerformAdd(ViewGroup container)
        {
            // Only OnCreate, OnCreateView and OnViewCreated run, each with a null bundle; the
            // support library also calls OnAttach, OnActivityCreated, OnStart and OnResume, which
            // this stub never calls.
            OnCreate(null);
            View view = OnCreateView(LayoutInflater, container, null);
            View = view;
            if (view != null)
            {
                container?.AddView(view);
                OnViewCreated(view, null);
            }
        }

        internal virtual void PerformRemove()
        {
            (View?.Parent as ViewGroup)?.RemoveView(View);
            View = null;
            removed = true;
        }
    }

    [Register("android/support/v4/app/FragmentManager", DoNotGenerateAcw = true)]
    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity host)
        {
            Host = host;
        }

        internal new FragmentActivity Host { get; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);

        /// <summary>Adds a fragment: its view (if any) goes into the container.</summary>
        internal void Add(Fragment f, ViewGroup container, string tag)
        {
            // Adding a fragment that is already added puts it in the list a second time here; the
            // support library throws IllegalStateException instead.
            f.FragmentManager = this;
            f.removed = false;
            f.Tag = tag;
            fragments.Add(f);
            f.PerformAdd(container);
        }

        internal void Remove(Fragment f)
        {
            if (fragments.Remove(f))
                f.PerformRemove();
        }

        internal void DestroyAll()
        {
            foreach (Fragment f in fragments.ToArray().Reverse())
                Remove(f);
        }
    }

    [Register("android/support/v4/app/FragmentTransaction", DoNotGenerateAcw = true)]
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> ops = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            ops.Add(() => manager.Add(fragment, null, tag));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() => manager.Remove(fragment));
            return this;
        }

        /// <summary>Runs the operations at the next turn of the main loop, as Android does.</summary>
        public int Commit()
        {
            MainLoop.Post(() => ops.ForEach(op => op()));
            // Returns 0 each time; the support library returns a negative number unless
            // AddToBackStack was called, and throws on a second Commit.
            return 0;
        }
    }

    [Register("android/support/v4/app/FragmentActivity", DoNotGenerateAcw = true)]
    public class FragmentActivity : Activity
    {
        private FragmentManager manager;

        public FragmentActivity() { }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => manager ?? (manager = new FragmentManager(this));
    }

    [Register("android/support/v4/app/DialogFragment", DoNotGenerateAcw = true)]
    public class DialogFragment : Fragment
    {
        public DialogFragment() { }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void SetupDialog(Dialog dialog, int style) { }

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual void Dismiss()
        {
            if (Dialog != null && Dialog.IsShowing)
                Dialog.Dismiss();
            if (IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        /// <summary>Support 27's order: create, dialog made and set up, the view (if any) set into the
        /// dialog, shown; dismissing the dialog removes the fragment.</summary>
        internal override void PerformAdd(ViewGroup container)
        {
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            SetupDialog(Dialog, 0);
            Dialog.DismissEvent += (s, e) =>
            {
                if (IsAdded)
                    FragmentManager.BeginTransaction().Remove(this).Commit();
            };
            View view = OnCreateView(LayoutInflater, null, null);
            View = view;
            if (view != null)
            {
                OnViewCreated(view, null);
                Dialog.SetContentView(view);
            }
            Dialog.Show();
        }

        internal override void PerformRemove()
        {
            if (Dialog != null && Dialog.IsShowing)
                Dialog.Dismiss();
            base.PerformRemove();
        }
    }

    [Register("android/support/v4/app/FragmentPagerAdapter", DoNotGenerateAcw = true)]
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        /// <summary>The page's fragment (kept by tag "android:switcher:pagerId:position" as Android does).</summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // Each new page's fragment is added at once, with the position itself in the tag; the
            // library uses GetItemId(position), queues adds and reattaches in a transaction, and
            // commits that transaction in FinishUpdate.
            string tag = "android:switcher:" + container.Id + ":" + position;
            Fragment f = manager.FindFragmentByTag(tag);
            if (f != null)
                return f;
            f = GetItem(position);
            manager.Add(f, container, tag);
            return f;
        }
    }

    public static class ActivityCompat
    {
        /// <summary>Asks the host; the answer comes to the activity's OnRequestPermissionsResult from the main loop.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
            => StandIn.Host.RequestPermissions(activity, permissions, requestCode);

        /// <summary>The host has no "don't ask again": a permission not granted is always asked again.</summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
            => !StandIn.Host.IsGranted(permission);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>Install-time (normal) permissions such as Internet are granted, before API 23 all the app
        /// declares; dangerous ones from API 23 once the host granted them.</summary>
        public static Permission CheckSelfPermission(Context context, string permission)
            => permission == Android.Manifest.Permission.Internet || (int)StandIn.Host.SdkInt < 23 || StandIn.Host.IsGranted(permission) ? Permission.Granted : Permission.Denied;
    }

    [Register("android/support/v4/content/FileProvider", DoNotGenerateAcw = true)]
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Any file gets a URI under a fixed root; the library maps the path through the roots in
        /// the provider's paths XML and throws IllegalArgumentException for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + "/root" + file.AbsolutePath.Replace('\\', '/'));
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    [Register("android/support/v4/view/PagerAdapter", DoNotGenerateAcw = true)]
    public abstract class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter() { }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }

        /// <summary>The title of a page (a tab strip shows it).</summary>
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");
    }

    [Register("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int current, offscreenLimit = 1;
        private readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private bool populatePosted, laidOut;

        public ViewPager(Context context) : base(context) { ViewTreeObserver.AddOnGlobalLayoutListener(new FirstLayout(this)); }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { ViewTreeObserver.AddOnGlobalLayoutListener(new FirstLayout(this)); }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private sealed class FirstLayout : Java.Lang.Object, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly ViewPager pager;

            public FirstLayout(ViewPager pager) { this.pager = pager; }

            public void OnGlobalLayout() => pager.laidOut = true;
        }

        /// <summary>Setting an adapter makes the pages around the current item at the next layout, or at once
        /// when the pager has been laid out already (Android's populate() in setAdapter).</summary>
        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                // Old pages are dropped without DestroyItem, so their fragments stay in the
                // FragmentManager; Android destroys each page of the previous adapter first.
                pages.Clear();
                current = 0;
                if (laidOut)
                    Populate();
                else if (!populatePosted)
                {
                    populatePosted = true;
                    MainLoop.Post(() =>
                    {
                        populatePosted = false;
                        Populate();
                    });
                }
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value);
        }

        public int OffscreenPageLimit
        {
            get => offscreenLimit;
            set
            {
                offscreenLimit = Math.Max(1, value);
                if (pages.Count > 0)
                    Populate();
            }
        }

        public int PageMargin { get; set; }

        private void SetCurrentItem(int item)
        {
            if (adapter == null || adapter.Count == 0)
                return;
            item = Math.Max(0, Math.Min(adapter.Count - 1, item));
            if (item == current && pages.Count > 0)
                return;
            current = item;
            Populate();
            // Only OnPageSelected is raised; Android also calls OnPageScrolled and
            // OnPageScrollStateChanged while the page moves, which this stub never does.
            foreach (IOnPageChangeListener l in listeners.ToArray())
                l.OnPageSelected(item);
        }

        private void Populate()
        {
            if (adapter == null)
                return;
            int count = adapter.Count;
            // Pages are only ever added; Android also destroys pages beyond the offscreen limit
            // with DestroyItem.
            for (int p = Math.Max(0, current - offscreenLimit); p <= Math.Min(count - 1, current + offscreenLimit); p++)
                if (!pages.ContainsKey(p))
                    pages[p] = adapter.InstantiateItem(this, p);
        }

        /// <summary>True if the child is the page shown now.</summary>
        internal bool IsCurrentPage(View child)
        {
            if (!pages.TryGetValue(current, out Java.Lang.Object item))
                return false;
            return item == child || (item is Android.Support.V4.App.Fragment f && f.View == child);
        }

        /// <summary>Told when the current page changes (a tab strip listens so).</summary>
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    [Register("android/support/v4/widget/DrawerLayout", DoNotGenerateAcw = true)]
    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>True while a drawer (a child after the first, the content) is open.</summary>
        public bool IsOpen { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);

        /// <summary>
        /// The gravity is ignored and listeners are told at once; Android opens the drawer at that
        /// gravity and calls OnDrawerOpened when its slide ends.
        /// </summary>
        public void OpenDrawer(int gravity) => SetOpen(true);

        public void CloseDrawers() => SetOpen(false);

        private void SetOpen(bool open)
        {
            if (IsOpen == open)
                return;
            IsOpen = open;
            View drawer = ChildCount > 1 ? GetChildAt(1) : null;
            foreach (IDrawerListener l in listeners.ToArray())
                if (open)
                    l.OnDrawerOpened(drawer);
                else
                    l.OnDrawerClosed(drawer);
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
        }
    }
}
