using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Java.Interop;

namespace Com.Zenvafen.Alerter
{
    /// <summary>
    /// Managed peer bound to the Java class com/zenvafen/alerter/Alert. DoNotGenerateAcw means no
    /// Java callable wrapper is generated, so the Java type must already exist in the app; every
    /// member here forwards to it through JNI rather than holding state of its own.
    /// </summary>
    [Register("com/zenvafen/alerter/Alert", DoNotGenerateAcw = true)]
    public sealed class Alert : global::Android.Widget.FrameLayout, global::Android.Views.View.IOnClickListener, Animation.IAnimationListener, SwipeDismissTouchListener.IDismissCallbacks
    {
        /// <summary>
        /// One shared member table caches the Java class and the method IDs, keyed by
        /// "name.signature" strings. A misspelt key or signature fails only at runtime, when the
        /// method lookup is made.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/zenvafen/alerter/Alert", typeof(Alert));

        /// <summary>
        /// Holds the listener implementor weakly so the event add and remove accessors can find and
        /// reuse the same implementor without this field keeping it alive.
        /// </summary>
        private WeakReference weak_implementor_SetOnShowListener;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType let the runtime tell whether a subclass overrides a
        /// member. Both must point at this binding's own Java class and managed type.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object. The transfer value decides whether
        /// this wrapper takes over the incoming JNI reference.
        /// </summary>
        internal Alert(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe Alert(Context p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // When a managed subclass is created from the Java side, the handle is already set
            // before this body runs. Creating a second Java instance here would orphan the first,
            // so the body returns early.
            if (Handle != IntPtr.Zero)
                return;
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null context is passed as a null Java reference. Whatever the Java constructor
            // does with it is left to that constructor.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            // Creation happens in two steps. StartCreateInstance allocates the Java object, then
            // SetHandle must bind it to this wrapper before FinishCreateInstance runs the Java
            // constructor, so that any callbacks made during construction reach this instance.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), args);
            // The local reference returned by StartCreateInstance is handed over to the wrapper,
            // which owns it from here on.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, args);
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe Alert(Context p0, IAttributeSet p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as the single-argument constructor. It prevents a second Java
            // allocation when the peer already exists.
            if (Handle != IntPtr.Zero)
                return;
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            args[1] = new JniArgumentValue(p1 == null ? IntPtr.Zero : p1.Handle);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, args);
        }

        /// <summary>
        /// Three-argument form. defStyle is passed through unchanged as a Java int; it is not
        /// checked here.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe Alert(Context context, IAttributeSet attrs, int defStyle) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;
            // The order of the args must match the JNI signature below: Context, AttributeSet,
            // then int.
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
            args[1] = new JniArgumentValue(attrs == null ? IntPtr.Zero : attrs.Handle);
            args[2] = new JniArgumentValue(defStyle);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, args);
        }

        /// <summary>
        /// Gravity of the alert content, read from and written to the Java view on every access.
        /// Nothing is cached on the managed side.
        /// </summary>
        public unsafe int ContentGravity
        {
            [Register("getContentGravity", "()I", "")]
            get
            {
                // Nonvirtual calls go straight to Alert's own Java implementation. This is allowed
                // because both the class and the Java peer are sealed against overriding.
                return _members.InstanceMethods.InvokeNonvirtualInt32Method("getContentGravity.()I", this, null);
            }
            [Register("setContentGravity", "(I)V", "")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setContentGravity.(I)V", this, args);
            }
        }

        /// <summary>
        /// Read-only. Dismissal is turned on or off through SetDismissible, not through a setter on
        /// this property.
        /// </summary>
        public unsafe bool IsDismissable
        {
            [Register("isDismissable", "()Z", "")]
            get
            {
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("isDismissable.()Z", this, null);
            }
        }

        /// <summary>
        /// For setting the seting the alert background color using a color resource
        /// </summary>
        /// <param name="color">Color resource</param>
        [Register("setAlertBackgroundColor", "(I)V", "")]
        public unsafe void SetAlertBackgroundColor(int color)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(color);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setAlertBackgroundColor.(I)V", this, args);
        }

        /// <summary>
        /// For setting the custom text title typeface
        /// </summary>
        /// <param name="typeface">Typeface</param>
        [Register("setTitleTypeface", "(Landroid/graphics/Typeface;)V", "")]
        public unsafe void SetTitleTypeface(Typeface typeface)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // Passing null clears the argument to a null Java reference instead of throwing on the
            // managed side.
            args[0] = new JniArgumentValue((typeface == null) ? IntPtr.Zero : typeface.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTitleTypeface.(Landroid/graphics/Typeface;)V", this, args);
        }

        /// <summary>
        /// For setting the custom text title appearance
        /// </summary>
        /// <param name="textAppearance">text appearance</param>
        [Register("setTitleAppearance", "(I)V", "")]
        public unsafe void SetTitleAppearance(int textAppearance)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(textAppearance);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTitleAppearance.(I)V", this, args);
        }

        /// <summary>
        /// For setting the custom text typeface
        /// </summary>
        /// <param name="typeface">Typeface</param>
        [Register("setTextTypeface", "(Landroid/graphics/Typeface;)V", "")]
        public unsafe void SetTextTypeface(Typeface typeface)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((typeface == null) ? IntPtr.Zero : typeface.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTextTypeface.(Landroid/graphics/Typeface;)V", this, args);
        }

        /// <summary>
        /// For setting the custom text appearance
        /// </summary>
        /// <param name="textAppearance">text appearance</param>
        [Register("setTextAppearance", "(I)V", "")]
        public unsafe void SetTextAppearance(int textAppearance)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(textAppearance);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTextAppearance.(I)V", this, args);
        }

        /// <summary>
        /// For setting the icon to an ImageView using a Bitmap
        /// </summary>
        /// <param name="bitmap">Bitmap to set Icon to</param>
        [Register("setIcon", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void SetIcon(Bitmap bitmap)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((bitmap == null) ? IntPtr.Zero : bitmap.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIcon.(Landroid/graphics/Bitmap;)V", this, args);
        }

        /// <summary>
        /// For setting the icon to an ImageView using a Drawable
        /// </summary>
        /// <param name="drawable">Drawable to set Icon to</param>
        [Register("setIcon", "(Landroid/graphics/drawable/Drawable;)V", "")]
        public unsafe void SetIcon(Drawable drawable)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((drawable == null) ? IntPtr.Zero : drawable.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIcon.(Landroid/graphics/drawable/Drawable;)V", this, args);
        }

        /// <summary>
        /// For setting the icon to an ImageView using a Resource ID
        /// </summary>
        /// <param name="iconId">ResourceID to set Icon to</param>
        [Register("setIcon", "(I)V", "")]
        public unsafe void SetIcon(int iconId)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(iconId);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIcon.(I)V", this, args);
        }

        /// <summary>
        /// For setting the ColorFilter of an icon using a ColorFilter
        /// </summary>
        /// <param name="colorFilter">ColorFilter to set for Icon</param>
        [Register("setIconColorFilter", "(Landroid/graphics/ColorFilter;)V", "")]
        public unsafe void SetIconColorFilter(ColorFilter colorFilter)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((colorFilter == null) ? IntPtr.Zero : colorFilter.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIconColorFilter.(Landroid/graphics/ColorFilter;)V", this, args);
        }

        /// <summary>
        /// For setting the ColorFilter of an icon using a Color number
        /// </summary>
        /// <param name="color">Color to use as ColorFilter for Icon</param>
        [Register("setIconColorFilter", "(I)V", "")]
        public unsafe void SetIconColorFilter(int color)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(color);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIconColorFilter.(I)V", this, args);
        }

        /// <summary>
        /// For setting the ColorFilter of an icon using a Color number with a PorterDuff.Mode
        /// </summary>
        /// <param name="color">Color to use as ColorFilter for Icon</param>
        /// <param name="mode">Color to use as PorterDuff.Mode for Icon</param>
        [Register("setIconColorFilter", "(ILandroid/graphics/PorterDuff$Mode;)V", "")]
        public unsafe void SetIconColorFilter(int color, PorterDuff.Mode mode)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(color);
            // PorterDuff.Mode is a Java enum object, so it is passed by handle. A null mode
            // becomes a null Java reference.
            args[1] = new JniArgumentValue((mode == null) ? IntPtr.Zero : mode.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setIconColorFilter.(ILandroid/graphics/PorterDuff$Mode;)V", this, args);
        }

        /// <summary>
        /// For setting the message text using a Resource ID
        /// </summary>
        /// <param name="textId">Resource ID</param>
        [Register("setText", "(I)V", "")]
        public unsafe void SetText(int textId)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(textId);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setText.(I)V", this, args);
        }

        /// <summary>
        /// For setting the message text using a String
        /// </summary>
        /// <param name="text">String to be used as message text</param>
        [Register("setText", "(Ljava/lang/String;)V", "")]
        public unsafe void SetText(string text)
        {
            // Creates a JNI local reference to a new Java string. The finally block must free it,
            // because local references are limited per native frame and would pile up under
            // repeated calls.
            IntPtr intPtr = JNIEnv.NewString(text);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(intPtr);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setText.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                // Runs even when the Java call throws, so the local string reference is never
                // leaked.
                JNIEnv.DeleteLocalRef(intPtr);
            }
        }

        /// <summary>
        /// For setting the title text using a Resource ID
        /// </summary>
        /// <param name="titleId">Resource ID</param>
        [Register("setTitle", "(I)V", "")]
        public unsafe void SetTitle(int titleId)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(titleId);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTitle.(I)V", this, args);
        }

        /// <summary>
        /// For setting the title text using a String
        /// </summary>
        /// <param name="title">String to be used as title text</param>
        [Register("setTitle", "(Ljava/lang/String;)V", "")]
        public unsafe void SetTitle(string title)
        {
            // Same string lifetime rule as SetText. The Java string lives only for the length of
            // the call.
            IntPtr intPtr = JNIEnv.NewString(title);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(intPtr);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setTitle.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(intPtr);
            }
        }

        /// <summary>
        /// For setting the color of the progress bar by color integer
        /// </summary>
        /// <param name="color">Color int</param>
        [Register("setProgressColorInt", "(I)V", "")]
        public unsafe void SetProgressColorInt(int color)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(color);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setProgressColorInt.(I)V", this, args);
        }

        /// <summary>
        /// For setting the color of the progress bar by color id
        /// </summary>
        /// <param name="color">Color identifier</param>
        [Register("setProgressColorRes", "(I)V", "")]
        public unsafe void SetProgressColorRes(int color)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(color);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setProgressColorRes.(I)V", this, args);
        }

        /// <summary>
        /// For setting the Drawable you wish to use as the alert background
        /// </summary>
        /// <param name="drawable">Drawable for the background</param>
        [Register("setAlertBackgroundDrawable", "(Landroid/graphics/drawable/Drawable;)V", "")]
        public unsafe void SetAlertBackgroundDrawable(Drawable drawable)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((drawable == null) ? IntPtr.Zero : drawable.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setAlertBackgroundDrawable.(Landroid/graphics/drawable/Drawable;)V", this, args);
        }

        /// <summary>
        /// For setting the background resource you wish to use as the alert background
        /// </summary>
        /// <param name="resource">Resource identifier</param>
        [Register("setAlertBackgroundResource", "(I)V", "")]
        public unsafe void SetAlertBackgroundResource(int resource)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(resource);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setAlertBackgroundResource.(I)V", this, args);
        }

        /// <summary>
        /// For enabling or disabling alert dismissal
        /// </summary>
        /// <param name="dismissible">If true, alert dismisses after specified duration</param>
        [Register("setDismissible", "(Z)V", "")]
        public unsafe void SetDismissible(bool dismissible)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(dismissible);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setDismissible.(Z)V", this, args);
        }

        /// <summary>
        /// For enabling vibration or not
        /// </summary>
        /// <param name="vibrationEnabled">If true, vibrate is enabled. False to disable.</param>
        [Register("setVibrationEnabled", "(Z)V", "")]
        public unsafe void SetVibrationEnabled(bool vibrationEnabled)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(vibrationEnabled);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setVibrationEnabled.(Z)V", this, args);
        }

        /// <summary>
        /// For showing or hiding progress
        /// </summary>
        /// <param name="enableProgress">If false, hides the progress</param>
        [Register("setEnableProgress", "(Z)V", "")]
        public unsafe void SetEnableProgress(bool enableProgress)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(enableProgress);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setEnableProgress.(Z)V", this, args);
        }

        /// <summary>
        /// For enabling the infinite duration of the alert
        /// </summary>
        /// <param name="enableInfiniteDuration">Enable infinite duration or not, default false</param>
        [Register("setEnableInfiniteDuration", "(Z)V", "")]
        public unsafe void SetEnableInfiniteDuration(bool enableInfiniteDuration)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(enableInfiniteDuration);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setEnableInfiniteDuration.(Z)V", this, args);
        }

        /// <summary>
        /// For showing or hiding the Alert icon
        /// </summary>
        /// <param name="showIcon">Toggles whether icon is shown</param>
        [Register("showIcon", "(Z)V", "")]
        public unsafe void ShowIcon(bool showIcon)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(showIcon);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("showIcon.(Z)V", this, args);
        }

        /// <summary>
        /// For pulsing the icon being displayed in the Alert
        /// </summary>
        /// <param name="shouldPulse">
        /// Default is false. Set true to have the icon pulse.
        /// </param>
        [Register("pulseIcon", "(Z)V", "")]
        public unsafe void PulseIcon(bool shouldPulse)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(shouldPulse);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("pulseIcon.(Z)V", this, args);
        }

        /// <summary>
        /// Adds a button to the display dialog with custom onClickListeners.
        /// Do not set the view on which the onClickListener will be assigned.
        /// </summary>
        /// <param name="text">Text for the button.</param>
        /// <param name="style">Style for the button, use one of the provided <see cref="ButtonStyle"/> or create a customer one.</param>
        /// <param name="onClick">Function to trigger on button press.</param>
        [Register("addButton", "(Ljava/lang/String;ILandroid/view/View$OnClickListener;)V", "")]
        public unsafe void AddButton(string text, int style, global::Android.Views.View.IOnClickListener onClick)
        {
            // Only the text string is created and freed here. The listener's handle is passed as
            // it is, and its lifetime stays with the caller's managed object.
            var intPtr = JNIEnv.NewString(text);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(intPtr);
                args[1] = new JniArgumentValue(style);
                // A null listener is sent as a null Java reference. What a button with no listener
                // does is up to the Java side.
                args[2] = new JniArgumentValue((onClick == null) ? IntPtr.Zero : onClick.Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("addButton.(Ljava/lang/String;ILandroid/view/View$OnClickListener;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(intPtr);
            }
        }

        /// <summary>
        /// The callback members from here on use abstract (virtual) dispatch, not nonvirtual calls,
        /// because they implement Java interfaces. They let managed code invoke the Java view's own
        /// handlers directly.
        /// </summary>
        [Register("canDismiss", "()Z", "")]
        public unsafe bool CanDismiss()
        {
            // Part of the swipe-dismiss callback contract. The Java side decides whether a swipe
            // is allowed to dismiss the alert.
            return _members.InstanceMethods.InvokeAbstractBooleanMethod("canDismiss.()Z", this, null);
        }

        [Register("disableOutsideTouch", "()V", "")]
        public unsafe void DisableOutsideTouch()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("disableOutsideTouch.()V", this, null);
        }

        [Register("enableSwipeToDismiss", "()V", "")]
        public unsafe void EnableSwipeToDismiss()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("enableSwipeToDismiss.()V", this, null);
        }

        /// <summary>
        /// Implements Animation.IAnimationListener by forwarding to the Java view. Calling it by
        /// hand runs the view's end-of-animation logic.
        /// </summary>
        [Register("onAnimationEnd", "(Landroid/view/animation/Animation;)V", "")]
        public unsafe void OnAnimationEnd(Animation animation)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((animation == null) ? IntPtr.Zero : animation.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onAnimationEnd.(Landroid/view/animation/Animation;)V", this, args);
        }

        [Register("onAnimationRepeat", "(Landroid/view/animation/Animation;)V", "")]
        public unsafe void OnAnimationRepeat(Animation animation)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((animation == null) ? IntPtr.Zero : animation.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onAnimationRepeat.(Landroid/view/animation/Animation;)V", this, args);
        }

        [Register("onAnimationStart", "(Landroid/view/animation/Animation;)V", "")]
        public unsafe void OnAnimationStart(Animation animation)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((animation == null) ? IntPtr.Zero : animation.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onAnimationStart.(Landroid/view/animation/Animation;)V", this, args);
        }

        /// <summary>
        /// Implements View.IOnClickListener. The Java view handles its own click logic.
        /// </summary>
        [Register("onClick", "(Landroid/view/View;)V", "")]
        public unsafe void OnClick(View v)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((v == null) ? IntPtr.Zero : v.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onClick.(Landroid/view/View;)V", this, args);
        }

        /// <summary>
        /// Swipe-dismiss callback. It forwards the dismissed view to the Java implementation.
        /// </summary>
        [Register("onDismiss", "(Landroid/view/View;)V", "")]
        public unsafe void OnDismiss(View view)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((view == null) ? IntPtr.Zero : view.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onDismiss.(Landroid/view/View;)V", this, args);
        }

        /// <summary>
        /// Swipe-dismiss touch callback. The bool is passed through as a Java boolean.
        /// </summary>
        [Register("onTouch", "(Landroid/view/View;Z)V", "")]
        public unsafe void OnTouch(View view, bool touch)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue((view == null) ? IntPtr.Zero : view.Handle);
            args[1] = new JniArgumentValue(touch);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onTouch.(Landroid/view/View;Z)V", this, args);
        }

        /// <summary>
        /// Replaces any listener that was set before with this one. Passing null clears it on the
        /// Java side. Calling this directly goes around the Show event's bookkeeping, so the two
        /// should not be mixed.
        /// </summary>
        [Register("setOnShowListener", "(Lcom/zenvafen/alerter/OnShowAlertListener;)V", "")]
        public unsafe void SetOnShowListener(IOnShowAlertListener listener)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue((listener == null) ? IntPtr.Zero : listener.Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("setOnShowListener.(Lcom/zenvafen/alerter/OnShowAlertListener;)V", this, args);
        }

        /// <summary>
        /// C# event wrapper over the single-listener Java API. Every handler shares one implementor
        /// object, which is registered with Java only once.
        /// </summary>
        public event EventHandler Show
        {
            add
            {
                // The helper reuses the weakly held implementor if it is still alive. Otherwise it
                // creates one and registers it through SetOnShowListener, then adds this handler
                // to it.
                EventHelper.AddEventHandler<IOnShowAlertListener, IOnShowAlertListenerImplementor>(ref weak_implementor_SetOnShowListener, __CreateIOnShowAlertListenerImplementor, SetOnShowListener, delegate (IOnShowAlertListenerImplementor __h)
                {
                    __h.Handler += value;
                });
            }
            remove
            {
                // Removes the handler. Once the implementor has no handlers left (__IsEmpty), the
                // Java listener is cleared with null so that an empty implementor is no longer
                // called.
                EventHelper.RemoveEventHandler<IOnShowAlertListener, IOnShowAlertListenerImplementor>(ref weak_implementor_SetOnShowListener, IOnShowAlertListenerImplementor.__IsEmpty, delegate (IOnShowAlertListener __v)
                {
                    SetOnShowListener(null);
                }, delegate (IOnShowAlertListenerImplementor __h)
                {
                    __h.Handler -= value;
                });
            }
        }

        /// <summary>
        /// Factory the event helper uses. It passes this alert as the sender for the handlers.
        /// </summary>
        private IOnShowAlertListenerImplementor __CreateIOnShowAlertListenerImplementor()
        {
            return new IOnShowAlertListenerImplementor(this);
        }

        /// <summary>
        /// Peer for the Java nested class Alert$Companion. It exposes no members of its own here.
        /// </summary>
        [Register("com/zenvafen/alerter/Alert$Companion", DoNotGenerateAcw = true)]
        public sealed class Companion : global::Java.Lang.Object
        {
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/zenvafen/alerter/Alert$Companion", typeof(Companion));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Created only by the runtime, to wrap an existing Java Companion reference.
            /// </summary>
            internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }
}
