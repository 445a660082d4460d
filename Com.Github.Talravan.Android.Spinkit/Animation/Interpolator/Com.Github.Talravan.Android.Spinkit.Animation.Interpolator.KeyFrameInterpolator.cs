/*
 * Wraps a Java interpolator built from a time interpolator plus key-frame fractions, and exposes
 * it to managed code as IInterpolator. The constructor and the easeInOut and pathInterpolator
 * factories copy float arrays into temporary Java arrays. Afterwards they copy those arrays back,
 * so any edits made on the Java side reach the caller's array. getInterpolation and setFractions
 * also work in the other direction. When a managed subclass overrides them, Java calls arrive
 * through the n_ callbacks, which find the managed peer and dispatch to the override.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Animation.Interpolator {

	/// <java-name>
	/// com/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator", DoNotGenerateAcw=true)]
	public class KeyFrameInterpolator : global::Java.Lang.Object, global::Android.Views.Animations.IInterpolator {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this identifies the Java class and managed type of this
		/// binding for the runtime's dispatch checks.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer says whether the peer
		/// takes over the given reference.
		/// </summary>
		protected KeyFrameInterpolator (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Public constructor for combine path interpolator and keyFrame</summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Landroid/animation/TimeInterpolator;[F)V", "")]
		public unsafe KeyFrameInterpolator (global::Android.Animation.ITimeInterpolator p0, params float[] p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// p1 is copied into a new Java float array before the call; because p1 is params,
			// calling with no fractions passes an empty array.
			var __p1 = JNIEnv.NewArray (p1);
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null p0 becomes a null Java reference; otherwise the cast to Java.Lang.Object
				// throws if p0 is not backed by a Java object.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (__p1);
				// StartCreateInstance is given the runtime type, so a managed subclass gets a Java
				// instance matching that subclass rather than the base class.
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Landroid/animation/TimeInterpolator;[F)V", GetType (), __args);
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/animation/TimeInterpolator;[F)V", this, __args);
			} finally {
				// Whether or not the constructor threw, Java's changes to the fraction array are
				// copied back into p1 and the temporary reference is released; both steps are
				// skipped when p1 is null.
				if (p1 != null) {
					JNIEnv.CopyArray (__p1, p1);
					JNIEnv.DeleteLocalRef (__p1);
				}
			}
		}

		/// <java-name>
		/// easeInOut
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("easeInOut", "([F)Lcom/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator;", "")]
		public unsafe static KeyFrameInterpolator EaseInOut (params float[] p0)
		{
			// Uses the same array round trip as the constructor: EaseInOut(0f, 0.5f, 1f) sends a
			// three-element Java array, then copies its final contents back into the caller's
			// array.
			var __p0 = JNIEnv.NewArray (p0);
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("easeInOut.([F)Lcom/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator;", __args);
				return global::Java.Lang.Object.GetObject<KeyFrameInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (__p0, p0);
					JNIEnv.DeleteLocalRef (__p0);
				}
			}
		}

		/// <summary>
		/// Holds the getInterpolation callback delegate, which is created on the first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_getInterpolation_F;
#pragma warning disable 0169
		/// <summary>
		/// This handler is named in the Register attribute on GetInterpolation and the runtime
		/// finds it by that name, which is why the unused-member warning is suppressed here.
		/// </summary>
		static Delegate GetGetInterpolation_FHandler ()
		{
			if (cb_getInterpolation_F == null)
				cb_getInterpolation_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, float>) n_GetInterpolation_F);
			return cb_getInterpolation_F;
		}

		/// <summary>
		/// Handles Java calls to getInterpolation on a managed subclass instance. It finds the peer
		/// without taking ownership of native__this, since that reference belongs to the Java
		/// caller, then runs the possibly overridden GetInterpolation.
		/// </summary>
		static float n_GetInterpolation_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Animation.Interpolator.KeyFrameInterpolator __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Animation.Interpolator.KeyFrameInterpolator> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.GetInterpolation (p0);
		}
#pragma warning restore 0169

		/// <java-name>
		/// getInterpolation
		/// </java-name>
		[global::Android.Runtime.Register ("getInterpolation", "(F)F", "GetGetInterpolation_FHandler")]
		public virtual unsafe float GetInterpolation (float p0)
		{
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// The float goes to Java by value and the float result is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod ("getInterpolation.(F)F", this, __args);
				return __rm;
			} finally {
			}
		}

		/// <java-name>
		/// setFractions
		/// </java-name>
		[global::Android.Runtime.Register ("setFractions", "([F)V", "GetSetFractions_arrayFHandler")]
		public virtual unsafe void SetFractions (params float[] p0)
		{
			var __p0 = JNIEnv.NewArray (p0);
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (__p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setFractions.([F)V", this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (__p0, p0);
					JNIEnv.DeleteLocalRef (__p0);
				}
			}
		}

		/// <java-name>
		/// pathInterpolator
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("pathInterpolator", "(FFFF[F)Lcom/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator;", "")]
		public unsafe static KeyFrameInterpolator PathInterpolator (float p0, float p1, float p2, float p3, params float[] p4)
		{
			// The four floats go by value in slots 0 to 3, with the array last, matching the
			// (FFFF[F) signature; the argument order must stay in step with that string.
			var __p4 = JNIEnv.NewArray (p4);
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (__p4);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("pathInterpolator.(FFFF[F)Lcom/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator;", __args);
				return global::Java.Lang.Object.GetObject<KeyFrameInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				if (p4 != null) {
					JNIEnv.CopyArray (__p4, p4);
					JNIEnv.DeleteLocalRef (__p4);
				}
			}
		}

		/// <summary>
		/// Holds the setFractions callback delegate, built once on first request in the same way as
		/// cb_getInterpolation_F.
		/// </summary>
		static Delegate cb_setFractions_arrayF;
#pragma warning disable 0169
		static Delegate GetSetFractions_arrayFHandler ()
		{
			if (cb_setFractions_arrayF == null)
				cb_setFractions_arrayF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFractions_arrayF);
			return cb_setFractions_arrayF;
		}

		static void n_SetFractions_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Talravan.Android.Spinkit.Animation.Interpolator.KeyFrameInterpolator __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Animation.Interpolator.KeyFrameInterpolator> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java array is copied into a managed array so the override can read it, while the
			// Java caller keeps ownership of native_p0.
			float[] p0 = (float[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (float));
			__this.SetFractions (p0);
			// Any changes the override made to p0 are written back into the Java array, so
			// in-place edits are visible to the Java caller.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169
		/// <summary>
		/// Ties the JNI class name to this managed type; every constructor and method above
		/// resolves its Java member through this table.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/animation/interpolator/KeyFrameInterpolator", typeof (KeyFrameInterpolator));
	}
}
