// Stand-in for Android.Views.View and ViewGroup of Mono.Android: views keep their state (id, visibility,
// enabled, tag, background, focus, layout params) and raise their events (Click, LongClick, the touch listener,
// FocusChange) when the host taps them (DispatchTouchEvent / PerformClick); ViewGroup holds children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private Context context;
        private ViewStates visibility = ViewStates.Visible;
        private bool enabled = true;
        private ViewTreeObserver observer;
        private IOnTouchListener touchListener;

        public View(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The attribute set and style are ignored here, whereas Android's constructor reads them.
        /// Only the attributes the inflater applies after construction take effect.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The context (set by the inflater for views built through a binding constructor).</summary>
        public Context Context
        {
            // A view with no context of its own borrows its parent's. Android does not do this:
            // getContext returns the context given to the constructor.
            get => context ?? (Parent as View)?.Context;
            internal set => context = value;
        }

        public Resources Resources => (Context ?? Android.App.Application.Context).Resources;

        public virtual int Id { get; set; } = NoId;

        public virtual Java.Lang.Object Tag { get; set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            // Hiding a focused view leaves its focus in place in this stub, whereas Android clears
            // the focus of a view made gone or invisible.
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public virtual bool Clickable { get; set; }

        public virtual bool LongClickable { get; set; }

        public virtual bool FocusableInTouchMode { get; set; }

        public virtual bool Selected { get; set; }

        public virtual float Alpha { get; set; } = 1f;

        /// <summary>
        /// No layout pass measures views here. Width and height come from the nearest parent, and
        /// the root takes the display size, whereas Android returns the laid-out size, which is
        /// zero before layout.
        /// </summary>
        public virtual int Width => Parent is View p ? p.Width : Host.DisplayMetrics.WidthPixels;

        public virtual int Height => Parent is View p ? p.Height : Host.DisplayMetrics.HeightPixels;

        public virtual StatusBarVisibility SystemUiVisibility { get; set; }

        public IViewParent Parent { get; internal set; }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>The background set last: a drawable, or the resource id of SetBackgroundResource.</summary>
        public virtual Drawable Background { get; set; }

        /// <summary>Resource id given to SetBackgroundResource (0 if the background came otherwise).</summary>
        public int BackgroundResourceId { get; private set; }

        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundResourceId = resid;
            Background = resid == 0 ? null : Drawable.FromResource(resid);
        }

        public virtual void SetBackgroundColor(Color color)
        {
            BackgroundResourceId = 0;
            Background = new ColorDrawable(color);
        }

        public virtual void SetBackgroundDrawable(Drawable d)
        {
            BackgroundResourceId = 0;
            Background = d;
        }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p)
                    v = p;
                return v;
            }
        }

        /// <summary>The window this view is shown in (null while it is not attached).</summary>
        internal Window Window => RootView.window;

        internal Window window;

        public IBinder WindowToken => Window?.Token;

        /// <summary>Visible itself and in every ancestor, and attached.</summary>
        public bool IsShown
        {
            get
            {
                View v = this;
                while (true)
                {
                    if (v.Visibility != ViewStates.Visible)
                        return false;
                    if (!(v.Parent is View p))
                        return v.window != null;
                    v = p;
                }
            }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                View root = RootView;
                return root.observer ?? (root.observer = new ViewTreeObserver());
            }
        }

        /// <summary>On attaching to a parent, the listeners added before join the new root's observer.</summary>
        internal void MergeObserverInto(View root)
        {
            if (observer == null || root == this)
                return;
            root.ViewTreeObserver.Merge(observer);
            observer = null;
        }

        public virtual void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            DisplayMetrics m = Host.DisplayMetrics;
            outRect.Set(0, 0, m.WidthPixels, m.HeightPixels - Host.KeyboardHeight);
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        // ---- focus ----

        public bool IsFocused => Window != null && Window.CurrentFocus == this;

        public bool RequestFocus()
        {
            // Focusability is not checked, only Enabled, Visibility and attachment, whereas
            // Android refuses focus to a view that is not focusable.
            if (!Enabled || Visibility != ViewStates.Visible)
                return false;
            Window w = Window;
            if (w == null)
                return false;
            w.SetFocus(this);
            return true;
        }

        /// <summary>Clears the focus of this view or (as ViewGroup.clearFocus) of the focused view under it.</summary>
        public virtual void ClearFocus()
        {
            Window w = Window;
            View focused = w?.CurrentFocus;
            while (focused != null && focused != this)
                focused = focused.Parent as View;
            if (focused != null)
                w.SetFocus(null);
        }

        public View FindFocus() => Window?.CurrentFocus;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal void OnFocusChanged(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

        // ---- click / long click / touch ----

        public event EventHandler Click
        {
            add
            {
                Clickable = true;
                click += value;
            }
            remove { click -= value; }
        }

        private EventHandler click;

        /// <summary>Calls the click handlers (as Android's performClick, which does not look at Enabled).</summary>
        public virtual bool PerformClick()
        {
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add
            {
                LongClickable = true;
                longClick += value;
            }
            remove { longClick -= value; }
        }

        private EventHandler<LongClickEventArgs> longClick;

        public virtual bool PerformLongClick()
        {
            if (longClick == null)
                return false;
            var e = new LongClickEventArgs(true);
            longClick(this, e);
            return e.Handled;
        }

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        /// <summary>Touch listener first (as Android), then OnTouchEvent; true if consumed.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Enabled && touchListener != null && touchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        /// <summary>Android's default: a tap (up) on an enabled, clickable view takes focus if it can and clicks.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
                return Clickable || LongClickable;
            if (e.Action == MotionEventActions.Up)
            {
                // A tap that takes focus still clicks here, whereas Android skips the click on the
                // tap that first focuses a focusable-in-touch-mode view. Touches never trigger a
                // long press in this stub.
                if (FocusableInTouchMode && !IsFocused)
                    RequestFocus();
                if (Clickable)
                    PerformClick();
            }
            return Clickable || LongClickable || FocusableInTouchMode;
        }

        // ---- misc ----

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public bool PostDelayed(Action action, long delayMillis)
        {
            MainLoop.PostDelayed(action, delayMillis);
            return true;
        }

        public override string ToString()
        {
            // The text is the type name plus the id name, shorter than Android's form, which also
            // holds the hash code, flags and bounds.
            string id = Id == NoId ? null : ResourceTable.NameOf(Id);
            return GetType().Name + (id != null ? "#" + id : "");
        }

        // ---- nested types ----

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // An index past the end is moved to the end here, where Android throws
            // IndexOutOfBoundsException.
            if (index < 0 || index > children.Count)
                index = children.Count;
            children.Insert(index, child);
            child.Parent = this;
            if (child.LayoutParameters == null)
                child.LayoutParameters = GenerateDefaultLayoutParams();
            child.MergeObserverInto(RootView);
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, -1);
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                if (view.IsFocused || (view.FindFocus() != null && IsDescendant(view, view.FindFocus())))
                    view.FindFocus().ClearFocus();
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (View v in children.ToArray())
                RemoveView(v);
        }

        private static bool IsDescendant(View ancestor, View v)
        {
            for (View x = v; x != null; x = x.Parent as View)
                if (x == ancestor)
                    return true;
            return false;
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (View c in children)
            {
                View v = c.FindViewTraversal(id);
                if (v != null)
                    return v;
            }
            return null;
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Children never receive the event: when the group does not intercept, the event goes
            // to the group's own touch handling. Android hands it to the child under the touch
            // point.
            if (OnInterceptTouchEvent(e))
                return OnTouchEvent(e);
            return base.DispatchTouchEvent(e);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        protected virtual bool OnRequestFocusInDescendants(int direction, Rect previouslyFocusedRect) => false;

        [Register("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    /// <summary>Global layout listeners of one view tree; the stand-in runs a layout pass when a window is
    /// shown and when the soft keyboard comes or goes.</summary>
    [Register("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => listeners.Add(listener);

        internal void Merge(ViewTreeObserver other) => listeners.AddRange(other.listeners);

        public void DispatchOnGlobalLayout()
        {
            foreach (IOnGlobalLayoutListener l in listeners.ToArray())
                l.OnGlobalLayout();
        }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>View.Animate(): properties are set at once (no frames are drawn).</summary>
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;
        private float? alpha;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            alpha = value;
            return this;
        }

        /// <summary>
        /// The duration argument is ignored.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;

        public void Start()
        {
            if (alpha.HasValue)
                view.Alpha = alpha.Value;
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
    }

    [Register("android/view/MotionEvent", DoNotGenerateAcw = true)]
    public sealed class MotionEvent : Java.Lang.Object
    {
        private MotionEvent() { }

        public MotionEventActions Action { get; private set; }

        /// <summary>A touch at the view (the stand-in does not place views, so the point is not kept).</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
            => new MotionEvent { Action = action };
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
    }

    [Register("android/view/KeyEvent", DoNotGenerateAcw = true)]
    public class KeyEvent : Java.Lang.Object
    {
    }

    [Flags]
    public enum SystemUiFlags
    {
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        ImmersiveSticky = 4096,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
    }
}
