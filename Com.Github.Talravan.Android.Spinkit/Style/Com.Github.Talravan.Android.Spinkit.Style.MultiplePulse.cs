/*
 * Wraps the Java MultiplePulse sprite container. The parameterless constructor builds and attaches
 * the Java object. OnCreateChild fetches the Java child Sprite array as managed wrappers. When a
 * managed subclass overrides OnCreateChild, Java calls it through n_OnCreateChild and receives the
 * override's result as a new Java array.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Style {

	/// <java-name>
	/// com/github/talravan/android/spinkit/style/MultiplePulse
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/MultiplePulse", DoNotGenerateAcw=true)]
	public class MultiplePulse : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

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

		protected MultiplePulse (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Public constructor.</summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe MultiplePulse () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A peer that already has a handle was built around an existing Java object, so no new
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// The Java ()V constructor runs only after SetHandle has attached the new object
				// to this peer.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the callback delegate, which is created on the first request and shared
		/// afterwards.
		/// </summary>
		static Delegate cb_onCreateChild;
#pragma warning disable 0169
		static Delegate GetOnCreateChildHandler ()
		{
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			// The peer is looked up without taking ownership, because native__this belongs to the
			// Java caller.
			global::Com.Github.Talravan.Android.Spinkit.Style.MultiplePulse __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.MultiplePulse> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override's Sprite array becomes a new Java array, and that array is the value
			// returned to Java.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// The Java array is copied into managed Sprite wrappers, and the local reference
				// is then released.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/style/MultiplePulse", typeof (MultiplePulse));
	}
}
