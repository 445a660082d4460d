/*
 * Exposes a Java TextView subclass and its nested Drawable to .NET by wrapping Java peer objects
 * and routing every call through JNI. Both types keep one static JniPeerMembers keyed by the Java
 * class name, and all of their members use it. The Label constructors create the Java instance in
 * two steps and attach the returned reference to the managed object. Shadow works in both
 * directions: its overrides call the Java methods by JNI signature, and its static n_ callbacks
 * let Java reach the managed overrides. Those callbacks are handed to the runtime through lazily
 * cached delegates.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Soldania.Fab
{
    /// <summary>
    /// DoNotGenerateAcw means no Java wrapper class is produced for this type, so the named Java
    /// class must already exist.
    /// </summary>
    [Register("com/github/soldania/fab/Label", DoNotGenerateAcw = true)]
    public class Label : TextView
    {
        /// <summary>
        /// This is the only lookup table for the Java class, its constructors and its methods, so
        /// every JNI call below depends on this name matching.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/github/soldania/fab/Label", typeof(Label));

        /// <summary>
        /// This is the raw JNI class handle, read from the shared peer members each time it is
        /// requested.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// The base object compares against this class and type to tell whether an instance is
        /// exactly the bound Java class or a managed subclass, which decides how virtual calls are
        /// dispatched.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this constructor to wrap a Java object that already exists. The
        /// transfer argument says whether this wrapper takes over the given reference.
        /// </summary>
        protected Label(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The other constructors follow the same pattern with fewer arguments. Null context or
        /// attrs become a null JNI reference instead of throwing.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe Label(Context context, IAttributeSet attrs, int p2) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
            // When the runtime builds this object for a Java instance it already has, the handle
            // is set before this body runs. Returning here avoids creating a second Java object.
            if (Handle != IntPtr.Zero)
                return;

            // The arguments live on the stack only for the duration of the two create calls. The
            // order must match the JNI signature: context, attrs, then p2 as an int.
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
            args[1] = new JniArgumentValue(attrs == null ? IntPtr.Zero : attrs.Handle);
            args[2] = new JniArgumentValue(p2);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(id, GetType(), args);
            // The handle is attached between the start and finish calls so the Java object is tied
            // to this instance before construction completes. TransferLocalRef hands the local
            // reference over to this wrapper.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(id, this, args);
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe Label(Context context, IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
            args[1] = new JniArgumentValue(attrs == null ? IntPtr.Zero : attrs.Handle);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(id, GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(id, this, args);
        }

        /// <summary>
        /// With a single argument, the args buffer holds only the context reference.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe Label(Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string id = "(Landroid/content/Context;)V";
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(id, GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(id, this, args);
        }

        /// <summary>
        /// Creates a drawable to draw the shadow
        /// </summary>
        [Register("com/github/soldania/fab/Label$Shadow", DoNotGenerateAcw = true)]
        public class Shadow : Drawable
        {
            /// <summary>
            /// This table is separate from Label's, keyed by the nested Java class name with its $
            /// separator.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/github/soldania/fab/Label$Shadow", typeof(Label.Shadow));

            /// <summary>
            /// Each delegate starts null and is built on first request by its Get...Handler method,
            /// then reused for every later request.
            /// </summary>
            private static Delegate cb_getOpacity;
            private static Delegate cb_draw_Landroid_graphics_Canvas_;
            private static Delegate cb_setAlpha_I;
            private static Delegate cb_setColorFilter_Landroid_graphics_ColorFilter_;

            internal static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get
                {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override Type ThresholdType
            {
                get
                {
                    return _members.ManagedPeerType;
                }
            }

            protected Shadow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The Register attribute on Opacity names this method, so the runtime calls it to get
            /// the native callback when it binds getOpacity.
            /// </summary>
            private static Delegate GetGetOpacityHandler()
            {
                if (cb_getOpacity == null)
                    cb_getOpacity = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetOpacity));
                return cb_getOpacity;
            }

            /// <summary>
            /// Java calls this with its own object pointer. GetObject maps that pointer to the
            /// managed peer without taking ownership of the caller's reference, and the Opacity
            /// override then supplies the result.
            /// </summary>
            private static int n_GetOpacity(IntPtr jnienv, IntPtr native__this)
            {
                Label.Shadow self = Java.Lang.Object.GetObject<Label.Shadow>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return self.Opacity;
            }

            private static Delegate GetDraw_Landroid_graphics_Canvas_Handler()
            {
                if (cb_draw_Landroid_graphics_Canvas_ == null)
                    cb_draw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_Draw_Landroid_graphics_Canvas_));
                return cb_draw_Landroid_graphics_Canvas_;
            }

            private static void n_Draw_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                Label.Shadow self = Java.Lang.Object.GetObject<Label.Shadow>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The canvas reference belongs to the Java caller, so it is wrapped with
                // DoNotTransfer rather than owned.
                Canvas canvas = Java.Lang.Object.GetObject<Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
                self.Draw(canvas);
            }

            /// <summary>
            /// From managed code this forwards to the Java draw method. A managed subclass that
            /// overrides Draw is reached from Java through n_Draw_Landroid_graphics_Canvas_.
            /// </summary>
            [Register("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
            public override unsafe void Draw(Canvas p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("draw.(Landroid/graphics/Canvas;)V", this, args);
            }

            public override unsafe int Opacity
            {
                // getOpacity takes no arguments, so null is passed instead of an argument buffer.
                [Register("getOpacity", "()I", "GetGetOpacityHandler")]
                get
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method("getOpacity.()I", this, null);
                }
            }

            private static Delegate GetSetAlpha_IHandler()
            {
                if (cb_setAlpha_I == null)
                    cb_setAlpha_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetAlpha_I));
                return cb_setAlpha_I;
            }

            /// <summary>
            /// Java's setAlpha arrives here, and the int is passed through unchanged.
            /// </summary>
            private static void n_SetAlpha_I(IntPtr jnienv, IntPtr native__this, int p0)
            {
                Label.Shadow self = Java.Lang.Object.GetObject<Label.Shadow>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                self.SetAlpha(p0);
            }

            /// <summary>
            /// The alpha value is passed to Java as given, with no range check on the managed side.
            /// </summary>
            [Register("setAlpha", "(I)V", "GetSetAlpha_IHandler")]
            public override unsafe void SetAlpha(int p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setAlpha.(I)V", this, args);
            }

            private static Delegate GetSetColorFilter_Landroid_graphics_ColorFilter_Handler()
            {
                if (cb_setColorFilter_Landroid_graphics_ColorFilter_ == null)
                    cb_setColorFilter_Landroid_graphics_ColorFilter_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetColorFilter_Landroid_graphics_ColorFilter_));
                return cb_setColorFilter_Landroid_graphics_ColorFilter_;
            }

            /// <summary>
            /// Both references come from the Java caller, and neither is owned by the wrappers
            /// created here.
            /// </summary>
            private static void n_SetColorFilter_Landroid_graphics_ColorFilter_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                Label.Shadow self = Java.Lang.Object.GetObject<Label.Shadow>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                ColorFilter filter = Java.Lang.Object.GetObject<ColorFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
                self.SetColorFilter(filter);
            }

            [Register("setColorFilter", "(Landroid/graphics/ColorFilter;)V", "GetSetColorFilter_Landroid_graphics_ColorFilter_Handler")]
            public override unsafe void SetColorFilter(ColorFilter p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null filter is sent as a null JNI reference, so Java receives null.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setColorFilter.(Landroid/graphics/ColorFilter;)V", this, args);
            }
        }
    }
}
