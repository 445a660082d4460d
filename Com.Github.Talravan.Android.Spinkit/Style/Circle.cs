/*
 * Binds the Java class com/github/talravan/android/spinkit/style/Circle and its nested Dot to C#
 * over JNI, and each type resolves its members against its own static _members table. The public
 * constructor creates the Java object and attaches its handle, while the protected one wraps a
 * Java object that already exists. OnCreateChild crosses in both directions: managed calls reach
 * Java through InvokeVirtualObjectMethod, and Java calls reach the managed override through the
 * delegate that GetOnCreateChildHandler caches around n_OnCreateChild.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='Circle']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/Circle", DoNotGenerateAcw=true)]
	public class Circle : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleLayoutContainer {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='Circle.Dot']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/Circle$Dot", DoNotGenerateAcw=true)]
		public class Dot : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite {
			/// <summary>
			/// Dot declares only the handle-wrapping constructor, so its instances come from
			/// wrapping existing Java objects. This class_ref reads Dot's own _members, not
			/// Circle's.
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

			protected Dot (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/Circle$Dot", typeof (Dot));
		}

		/// <summary>
		/// Stays null until GetOnCreateChildHandler first runs; after that, the same delegate is
		/// returned on every later request.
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
			// DoNotTransfer leaves the incoming reference with the Java caller, which owns it for
			// the length of this call.
			global::Com.Github.Talravan.Android.Spinkit.Style.Circle __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.Circle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/Circle", typeof (Circle));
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

		protected Circle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Circle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is attached, so creating another
			// here would replace it.
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Passing GetType() instead of typeof(Circle) makes a managed subclass instantiate
				// its own Java class. SetHandle must come before FinishCreateInstance, which runs
				// the Java ()V constructor on the attached object.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
