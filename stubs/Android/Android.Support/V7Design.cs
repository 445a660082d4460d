// Stand-in for the Android support libraries v7 (AppCompatActivity, ActionBarDrawerToggle, Toolbar with
// its menu, CardView, RecyclerView's types) and Design (NavigationView with its menu, CoordinatorLayout,
// BottomSheetBehavior, BottomSheetDialog, BottomSheetDialogFragment) of Xamarin.Android.Support.
// Menu items picked by the host raise the menus' events.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    [Register("android/support/v7/app/AppCompatActivity", DoNotGenerateAcw = true)]
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public AppCompatActivity() { }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Does nothing; AppCompat makes the toolbar the activity's action bar, showing its title
        /// and the options menu.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    /// <summary>Ties the toolbar's navigation button to the drawer: a tap opens or closes it.</summary>
    [Register("android/support/v7/app/ActionBarDrawerToggle", DoNotGenerateAcw = true)]
    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            toolbar?.SetNavigationAction(() =>
            {
                if (drawerLayout.IsOpen)
                    drawerLayout.CloseDrawers();
                else
                    drawerLayout.OpenDrawer(0);
            });
        }

        /// <summary>
        /// Empty here; the library syncs the navigation icon with the drawer's state and updates it
        /// in OnDrawerOpened and OnDrawerClosed, which are empty too.
        /// </summary>
        public void SyncState() { }

        public virtual void OnDrawerClosed(Android.Views.View drawerView) { }

        public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    [Register("android/support/v7/widget/Toolbar", DoNotGenerateAcw = true)]
    public class Toolbar : ViewGroup
    {
        private readonly Android.Views.Menu menu = new Android.Views.Menu();
        private IOnMenuItemClickListener listener;
        private Action navigation;

        public Toolbar(Context context) : base(context) { }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IMenu Menu => menu;

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, menu);

        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => this.listener = listener;

        internal void SetNavigationAction(Action action) => navigation = action;

        /// <summary>The navigation (drawer) button of the toolbar.</summary>
        public void PerformNavigationClick() => navigation?.Invoke();

        internal bool Select(IMenuItem item) => listener != null && listener.OnMenuItemClick(item);

        public interface IOnMenuItemClickListener : IJavaObject
        {
            bool OnMenuItemClick(IMenuItem item);
        }
    }

    [Register("android/support/v7/widget/RecyclerView", DoNotGenerateAcw = true)]
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context) { }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        [Register("android/support/v7/widget/RecyclerView$LayoutManager", DoNotGenerateAcw = true)]
        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        [Register("android/support/v7/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);
        }

        [Register("android/support/v7/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
        public abstract class ViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// The view is checked but not kept; the library keeps it as ItemView.
            /// </summary>
            protected ViewHolder(View itemView)
            {
                if (itemView == null)
                    throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public int LayoutPosition { get; internal set; } = -1;

            public bool IsRecyclable { get; set; } = true;
        }
    }

    [Register("android/support/v7/widget/LinearLayoutManager", DoNotGenerateAcw = true)]
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    [Register("android/support/v7/widget/CardView", DoNotGenerateAcw = true)]
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }

        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    [Register("android/support/design/widget/NavigationView", DoNotGenerateAcw = true)]
    public class NavigationView : FrameLayout
    {
        private readonly Android.Views.Menu menu = new Android.Views.Menu();

        public NavigationView(Context context) : base(context) { }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IMenu Menu => menu;

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, menu);

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        internal bool Select(IMenuItem item)
        {
            if (NavigationItemSelected == null)
                return false;
            var e = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected(this, e);
            return e.Handled;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; }
        }
    }

    [Register("android/support/design/widget/CoordinatorLayout", DoNotGenerateAcw = true)]
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        [Register("android/support/design/widget/CoordinatorLayout$LayoutParams", DoNotGenerateAcw = true)]
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public Behavior Behavior { get; set; }
        }

        [Register("android/support/design/widget/CoordinatorLayout$Behavior", DoNotGenerateAcw = true)]
        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
        }
    }

    /// <summary>The state of a bottom sheet; a change of State is reported to the callback.</summary>
    [Register("android/support/design/widget/BottomSheetBehavior", DoNotGenerateAcw = true)]
    public class BottomSheetBehavior : CoordinatorLayout.Behavior
    {
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;

        private BottomSheetCallback callback;
        private int state = StateCollapsed;

        public BottomSheetBehavior() { }

        internal View Sheet { get; set; }

        public int State
        {
            get => state;
            set
            {
                if (state == value)
                    return;
                // The new state is reported at once and OnSlide is never called; for a collapse or
                // expand, the library first reports StateSettling and calls OnSlide while the
                // sheet moves.
                state = value;
                callback?.OnStateChanged(Sheet, value);
            }
        }

        public void SetBottomSheetCallback(BottomSheetCallback callback) => this.callback = callback;

        [Register("android/support/design/widget/BottomSheetBehavior$BottomSheetCallback", DoNotGenerateAcw = true)]
        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            protected BottomSheetCallback() { }

            public abstract void OnSlide(View bottomSheet, float slideOffset);

            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }

    /// <summary>A dialog whose content sits in a bottom sheet: coordinator › sheet (with BottomSheetBehavior) › content.
    /// Hiding the sheet cancels the dialog.</summary>
    [Register("android/support/design/widget/BottomSheetDialog", DoNotGenerateAcw = true)]
    public class BottomSheetDialog : Dialog
    {
        private readonly BottomSheetBehavior behavior = new BottomSheetBehavior();

        public BottomSheetDialog(Context context) : base(context)
        {
            var coordinator = new CoordinatorLayout(context);
            var sheet = new FrameLayout(context);
            behavior.Sheet = sheet;
            behavior.SetBottomSheetCallback(new CancelOnHide(this));
            coordinator.AddView(sheet, new CoordinatorLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) { Behavior = behavior });
            Window.ContentParent.AddView(coordinator);
            Window.ReplaceContentParent(sheet);
        }

        private sealed class CancelOnHide : BottomSheetBehavior.BottomSheetCallback
        {
            private readonly BottomSheetDialog dialog;

            public CancelOnHide(BottomSheetDialog dialog)
            {
                this.dialog = dialog;
            }

            public override void OnSlide(View bottomSheet, float slideOffset) { }

            public override void OnStateChanged(View bottomSheet, int newState)
            {
                if (newState == BottomSheetBehavior.StateHidden)
                    dialog.Cancel();
            }
        }
    }

    [Register("android/support/design/widget/BottomSheetDialogFragment", DoNotGenerateAcw = true)]
    public class BottomSheetDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public BottomSheetDialogFragment() { }

        /// <summary>
        /// The library passes the fragment's theme as well; here the dialog gets only the context.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(Context);
    }
}
