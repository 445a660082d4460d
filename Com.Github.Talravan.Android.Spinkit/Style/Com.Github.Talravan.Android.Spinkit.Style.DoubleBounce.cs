/*
 * Wraps the Java DoubleBounce sprite container and its nested Bounce circle sprite. The
 * parameterless constructor creates the Java object and attaches it to this peer. OnCreateChild
 * works in both directions. Managed callers invoke the Java method and get managed Sprite wrappers
 * back. Java calls on a managed subclass enter through n_OnCreateChild, which runs the override
 * and returns its result as a new Java array.
 */
using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit.Style {

	/// <java-name>
	/// com/github/talravan/android/spinkit/style/DoubleBounce
	/// </java-name>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/DoubleBounce", DoNotGenerateAcw=true)]
	public class DoubleBounce : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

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

		protected DoubleBounce (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>Public constructor.</summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe DoubleBounce () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object already backs this peer, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The peer takes over the new local reference; this must happen before
				// FinishCreateInstance runs the Java constructor.
				SetHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the lazily built callback delegate for onCreateChild; after the first call every
		/// lookup gets the same instance.
		/// </summary>
		static Delegate cb_onCreateChild;
#pragma warning disable 0169
		/// <summary>
		/// The runtime reaches this method only through the handler name in the Register attribute,
		/// which is why the unused-member warning is silenced.
		/// </summary>
		static Delegate GetOnCreateChildHandler ()
		{
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this is owned by the Java caller and must not
			// be released here.
			global::Com.Github.Talravan.Android.Spinkit.Style.DoubleBounce __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.DoubleBounce> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Whatever Sprite array the managed code returns is copied into a new Java array that
			// goes back to Java.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// The Java Sprite array is turned into managed wrappers, and its local reference
				// is released after the copy.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/style/DoubleBounce", typeof (DoubleBounce));

		/// <java-name>
		/// com/github/talravan/android/spinkit/style/DoubleBounce$Bounce
		/// </java-name>
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/DoubleBounce$Bounce", DoNotGenerateAcw=true)]
		public class Bounce : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite {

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
			/// Bounce has no public constructor, so managed code wraps Bounce objects that Java has
			/// already created.
			/// </summary>
			protected Bounce (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			/// <summary>
			/// This table is keyed by the nested Java name DoubleBounce$Bounce, so it resolves
			/// members separately from the outer class.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members =
				new global::Android.Runtime.XAPeerMembers ("com/github/talravan/android/spinkit/style/DoubleBounce$Bounce", typeof (DoubleBounce.Bounce));
		}
	}
}
