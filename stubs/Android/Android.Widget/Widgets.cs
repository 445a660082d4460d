// Stand-in for the Android.Widget views of Mono.Android: text views and edit fields (Text,
// EditorAction), buttons, image views, compound buttons (Checked, CheckedChange;
// a radio button only checks), layouts, progress bars and Toast (shown toasts go to the host).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Text
        {
            get => text;
            set => text = value ?? "";
        }

        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);

        /// <summary>
        /// The colour is ignored in this stub, unlike Android, which applies it to the text.
        /// </summary>
        public void SetTextColor(Color color) { }

        public virtual float TextSize { get; set; } = 14f;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>The IME action key (Done, Next …) on this field: the EditorAction handlers run; Done
        /// not handled hides the soft keyboard, as Android does.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            var e = new EditorActionEventArgs(false, actionCode, null);
            EditorAction?.Invoke(this, e);
            if (!e.Handled && actionCode == ImeAction.Done)
                InputMethodManager.Instance.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent @event)
            {
                Handled = handled;
                ActionId = actionId;
                Event = @event;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }
    }

    [Register("android/widget/EditText", DoNotGenerateAcw = true)]
    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        private void Init()
        {
            FocusableInTouchMode = true;
            Clickable = true;
        }

        /// <summary>A tap focuses the field and brings up the soft keyboard.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            bool r = base.OnTouchEvent(e);
            if (Enabled && e.Action == MotionEventActions.Up && IsFocused)
                InputMethodManager.Instance.ShowSoftInput(this, ShowFlags.Implicit);
            return r;
        }
    }

    [Register("android/widget/Button", DoNotGenerateAcw = true)]
    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    [Register("android/widget/ImageView", DoNotGenerateAcw = true)]
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Resource id given to SetImageResource (0 if the image came otherwise).</summary>
        public int ImageResourceId { get; private set; }

        public Drawable Drawable { get; private set; }

        public virtual void SetImageResource(int resId)
        {
            ImageResourceId = resId;
            Drawable = resId == 0 ? null : Drawable.FromResource(resId);
        }
    }

    [Register("android/widget/ImageButton", DoNotGenerateAcw = true)]
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    [Register("android/widget/CompoundButton", DoNotGenerateAcw = true)]
    public abstract class CompoundButton : Button
    {
        private bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Changing it raises CheckedChange at once (as Android's setChecked).</summary>
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles, then clicks (Android's performClick of a compound button).</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    [Register("android/widget/CheckBox", DoNotGenerateAcw = true)]
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/RadioButton", DoNotGenerateAcw = true)]
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button only checks on a tap, never unchecks.</summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    [Register("android/widget/FrameLayout", DoNotGenerateAcw = true)]
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/LinearLayout", DoNotGenerateAcw = true)]
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }
    }

    [Register("android/widget/HorizontalScrollView", DoNotGenerateAcw = true)]
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/ProgressBar", DoNotGenerateAcw = true)]
    public class ProgressBar : View
    {
        private int progress, secondary, max = 100;

        public ProgressBar(Context context) : base(context) { }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int Max
        {
            get => max;
            set
            {
                max = Math.Max(0, value);
                Progress = progress;
                SecondaryProgress = secondary;
            }
        }

        public virtual int Progress
        {
            get => progress;
            set => progress = Math.Max(0, Math.Min(max, value));
        }

        public virtual int SecondaryProgress
        {
            get => secondary;
            set => secondary = Math.Max(0, Math.Min(max, value));
        }

        /// <summary>The drawable shown while indeterminate (e.g. a SpinKit style).</summary>
        public virtual Drawable IndeterminateDrawable { get; set; }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    [Register("android/widget/Toast", DoNotGenerateAcw = true)]
    public class Toast : Java.Lang.Object
    {
        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        /// <summary>
        /// The context is ignored in this stub. Android uses it to inflate the toast's view.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        /// <summary>
        /// The toast is handed to the host and never drawn in this stub, unlike Android, where Show
        /// queues it with the system to be displayed for its duration.
        /// </summary>
        public virtual void Show() => Host.ShowToast(this);
    }
}
