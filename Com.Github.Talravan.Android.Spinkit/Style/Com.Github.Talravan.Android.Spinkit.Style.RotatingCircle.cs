/*
 * Wraps the Java RotatingCircle circle sprite; the parameterless constructor builds the Java
 * object and attaches it here, and all other behaviour comes from the base circle sprite.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Style {

	/// <java-name>
	/// com/github/talravan/android/spinkit/style/RotatingCircle
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/RotatingCircle", DoNotGenerateAcw=true)]
	public class RotatingCircle : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite {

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
		/// Wraps an existing Java RotatingCircle; transfer decides who releases that reference.
		/// </summary>
		protected RotatingCircle (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Public constructor.</summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe RotatingCircle () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A peer that already has a handle wraps an existing Java object, so construction
			// returns early.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// This peer takes over the new local reference, and that must happen before the
				// Java constructor runs on it.
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/style/RotatingCircle", typeof (RotatingCircle));
	}
}
