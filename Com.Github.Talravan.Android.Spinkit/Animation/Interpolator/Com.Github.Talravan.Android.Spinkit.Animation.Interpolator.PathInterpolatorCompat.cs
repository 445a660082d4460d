/*
 * Exposes the Java PathInterpolatorCompat factories to managed code. Each of the three static
 * Create overloads makes one JNI static call and wraps the returned Java object as an
 * IInterpolator. Each overload passes a JNI signature string that selects the matching Java
 * overload, so the managed parameter list and that string must agree. Only the protected handle
 * constructor is declared, so managed code reaches this class through its static members or by
 * wrapping an existing Java object.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Animation.Interpolator {

	/// <summary>
	/// <para>Provides default path interpolators. </para>
	/// </summary>
	/// <java-name>
	/// com/github/talravan/android/spinkit/animation/interpolator/PathInterpolatorCompat
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/animation/interpolator/PathInterpolatorCompat", DoNotGenerateAcw=true)]
	public class PathInterpolatorCompat : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the peer takes over that
		/// reference.
		/// </summary>
		protected PathInterpolatorCompat (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <java-name>
		/// create
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("create", "(Landroid/graphics/Path;)Landroid/view/animation/Interpolator;", "")]
		public unsafe static global::Android.Views.Animations.IInterpolator Create (global::Android.Graphics.Path p0)
		{
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Path is passed as a null Java reference, and nothing on the managed side
				// stops it.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Landroid/graphics/Path;)Landroid/view/animation/Interpolator;", __args);
				// TransferLocalRef lets the wrapper own the returned local reference and release
				// it.
				return global::Java.Lang.Object.GetObject<global::Android.Views.Animations.IInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <java-name>
		/// create
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("create", "(FF)Landroid/view/animation/Interpolator;", "")]
		public unsafe static global::Android.Views.Animations.IInterpolator Create (float p0, float p1)
		{
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The two floats go by value in slots 0 and 1, in call order, matching the (FF)
				// signature.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(FF)Landroid/view/animation/Interpolator;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Views.Animations.IInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <java-name>
		/// create
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("create", "(FFFF)Landroid/view/animation/Interpolator;", "")]
		public unsafe static global::Android.Views.Animations.IInterpolator Create (float p0, float p1, float p2, float p3)
		{
			try {
				 global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// The four floats fill slots 0 to 3 in call order; swapping two of them would
				// change what the Java side receives without raising any error.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(FFFF)Landroid/view/animation/Interpolator;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Views.Animations.IInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		
		
		/// <summary>
		/// This table is shared by all three Create overloads to look up their static Java methods.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/animation/interpolator/PathInterpolatorCompat", typeof (PathInterpolatorCompat));
	}
}
