/*
 * Exposes the Java class com/github/talravan/android/spinkit/style/ThreeBounce and its nested
 * Bounce, a CircleSprite, to C# through JNI. Every property and call in each type resolves against
 * that type's own static _members table. The public constructor attaches a freshly created Java
 * object to the managed one. OnCreateChild forwards managed calls to the Java method, and the
 * registered handler routes Java calls back to the managed override through n_OnCreateChild.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='ThreeBounce']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/ThreeBounce", DoNotGenerateAcw=true)]
	public class ThreeBounce : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='ThreeBounce.Bounce']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/ThreeBounce$Bounce", DoNotGenerateAcw=true)]
		public class Bounce : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite {
			/// <summary>
			/// Reads the Java class handle from Bounce's table, which is a different table from the
			/// one ThreeBounce uses.
			/// </summary>
			internal new static IntPtr class_ref {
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
			/// The only constructor on Bounce; it wraps a Java object that already exists, and
			/// transfer decides who owns javaReference.
			/// </summary>
			protected Bounce (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/ThreeBounce$Bounce", typeof (Bounce));
		}

		static Delegate cb_onCreateChild;
#pragma warning disable 0169
		static Delegate GetOnCreateChildHandler ()
		{
			// Built on the first call only; later calls return the cached delegate.
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Talravan.Android.Spinkit.Style.ThreeBounce __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.ThreeBounce> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// OnCreateChild is virtual, so a managed subclass's override supplies the array that
			// NewArray turns into a Java array for the caller.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/ThreeBounce", typeof (ThreeBounce));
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

		protected ThreeBounce (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ThreeBounce () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Passing GetType() makes a managed subclass create an instance of its own Java
				// class rather than ThreeBounce's.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Must follow SetHandle, because the Java ()V constructor runs against the object
				// already attached here.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// The result arrives as a local reference; TransferLocalRef lets GetArray release
				// it after copying the elements into a Sprite array.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
