/*
 * Binds the Java class com/github/talravan/android/spinkit/style/MultiplePulseRing, a
 * SpriteContainer with no nested types, to C# through JNI. Its static _members table names the
 * Java class used by construction and by OnCreateChild. Managed code calls OnCreateChild into
 * Java, while Java calls land in n_OnCreateChild via the delegate from GetOnCreateChildHandler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='MultiplePulseRing']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/MultiplePulseRing", DoNotGenerateAcw=true)]
	public class MultiplePulseRing : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {
		/// <summary>
		/// Created lazily on first request and then reused, so repeated registration does not build
		/// new wrapper delegates.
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
			// The Java reference is only borrowed for this call, hence DoNotTransfer; the managed
			// peer for that object is looked up or created.
			global::Com.Github.Talravan.Android.Spinkit.Style.MultiplePulseRing __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.MultiplePulseRing> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/MultiplePulseRing", typeof (MultiplePulseRing));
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

		protected MultiplePulseRing (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe MultiplePulseRing () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Creation targets the class of GetType(), so a managed subclass gets its own Java
				// class instantiated rather than MultiplePulseRing's.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor only after SetHandle, so the object is
				// attached before any Java code executes.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// GetArray converts the returned local reference into a managed Sprite array and
				// frees that reference.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
