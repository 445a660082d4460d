/*
 * Wraps the Java Ease class so managed code can call its static inOut factory or create an
 * instance. Every call resolves its Java member through the shared _members table, which ties the
 * JNI class name to this managed type. References that come back from Java are adopted with
 * TransferLocalRef, so the managed wrapper owns them and releases them later.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Animation.Interpolator {

	/// <java-name>
	/// com/github/talravan/android/spinkit/animation/interpolator/Ease
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/animation/interpolator/Ease", DoNotGenerateAcw=true)]
	public class Ease : global::Java.Lang.Object {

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

		protected Ease (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Public constructor.</summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe Ease () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer was built around
			// it, so creating a second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be set before FinishCreateInstance, because that call runs the
				// Java constructor against this peer.
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <java-name>
		/// inOut
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("inOut", "()Landroid/view/animation/Interpolator;", "")]
		public unsafe static global::Android.Views.Animations.IInterpolator InOut ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("inOut.()Landroid/view/animation/Interpolator;", null);
				// GetObject either reuses an existing managed peer for the returned object or
				// builds one that exposes it as IInterpolator.
				return global::Java.Lang.Object.GetObject<global::Android.Views.Animations.IInterpolator> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/animation/interpolator/Ease", typeof (Ease));
	}
}
