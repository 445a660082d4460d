// Stand-in for Android.Views.Window, IWindowManager, Display, SoftInput, the
// menus (IMenu, IMenuItem, MenuInflater reading Resources/menu/*.xml) and Android.Views.InputMethods
// of Mono.Android. A window holds a decor view with the content frame, the focused view and a token.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    [Register("android/view/Window", DoNotGenerateAcw = true)]
    public class Window : Java.Lang.Object
    {
        private readonly Context context;
        private View focused;
        private Drawable background;

        internal Window(Context context)
        {
            this.context = context;
            var decor = new FrameLayout(context);
            decor.window = this;
            DecorView = decor;
            ContentParent = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(ContentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public View DecorView { get; }

        /// <summary>The frame SetContentView fills (android:id/content).</summary>
        internal FrameLayout ContentParent { get; private set; }

        /// <summary>Set by a dialog that wraps its content (bottom sheet).</summary>
        internal void ReplaceContentParent(FrameLayout parent) => ContentParent = parent;

        /// <summary>The layout's views (built with the window's context) replace the content.</summary>
        internal void SetContentView(int layoutResID)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.From(context).Inflate(layoutResID, ContentParent, true);
        }

        internal void SetContentView(View view)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view);
        }

        internal IBinder Token { get; } = new Binder();

        public View CurrentFocus => focused;

        internal void SetFocus(View v)
        {
            if (focused == v)
                return;
            View old = focused;
            focused = v;
            old?.OnFocusChanged(false);
            v?.OnFocusChanged(true);
        }

        public IWindowManager WindowManager => Host.WindowManager;

        /// <summary>
        /// SetLayout ignores both sizes in this stub, unlike Android, where it sets the width and
        /// height in the window's layout attributes and the window is laid out again.
        /// </summary>
        public void SetLayout(int width, int height) { }

        public void SetBackgroundDrawableResource(int resId) => background = Drawable.FromResource(resId);

        public void SetBackgroundDrawable(Drawable drawable) => background = drawable;

        /// <summary>
        /// The mode is ignored in this stub, unlike Android, which stores it in the window's
        /// attributes to decide whether the keyboard starts hidden and whether the window resizes
        /// around it.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }

        internal View FindViewById(int id) => DecorView.FindViewById(id);

        internal T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

        /// <summary>A layout pass: global layout listeners of the window's tree run.</summary>
        internal void DispatchGlobalLayout() => DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    [Register("android/view/Display", DoNotGenerateAcw = true)]
    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.SetTo(Host.DisplayMetrics);
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        StateAlwaysHidden = 3,
        AdjustResize = 16,
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
    }

    /// <summary>A menu built from Resources/menu/*.xml (items with id and title, also inside groups).</summary>
    internal class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> items = new List<MenuItem>();

        public int Size() => items.Count;

        public IMenuItem GetItem(int index) => items[index];

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        internal void Inflate(XElement root)
        {
            foreach (XElement e in root.Elements())
            {
                if (e.Name.LocalName == "group")
                    Inflate(e);
                else if (e.Name.LocalName == "item")
                    items.Add(new MenuItem(ResourceTable.Resolve((string)e.Attribute(ResourceTable.AndroidNs + "id")),
                        ResourceTable.Text((string)e.Attribute(ResourceTable.AndroidNs + "title"))));
            }
        }

        private sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int id, string title)
            {
                ItemId = id;
                TitleFormatted = new Java.Lang.String(title);
            }

            public int ItemId { get; }

            public Java.Lang.ICharSequence TitleFormatted { get; }

            public override string ToString() => TitleFormatted.ToString();
        }
    }

    [Register("android/view/MenuInflater", DoNotGenerateAcw = true)]
    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }

        /// <summary>
        /// Only IMenu objects of the internal Menu class work here, because the cast throws
        /// InvalidCastException for any other kind. Android's inflater fills whatever Menu it is
        /// given, and it also reads item attributes beyond the id and the title.
        /// </summary>
        public void Inflate(int menuRes, IMenu menu) => ((Menu)menu).Inflate(ResourceTable.LoadXml(menuRes));
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Done = 6,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
    }

    /// <summary>The soft keyboard: shown when an edit field takes focus by a tap, hidden here; each change
    /// is a layout pass of the window (global layout listeners run).</summary>
    [Register("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        private InputMethodManager() { }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || !Host.KeyboardShown)
                return false;
            Host.SetKeyboard(false);
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => HideSoftInputFromWindow(windowToken, (HideSoftInputFlags)flags);

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (view == null || !view.IsFocused)
                return false;
            Host.SetKeyboard(true);
            return true;
        }
    }
}
