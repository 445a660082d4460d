/*
 * Makes the Java class com/github/talravan/android/spinkit/style/FoldingCube and its nested Cube
 * usable from C# through JNI. Both types carry a static _members table naming their Java class,
 * and every handle, method lookup and construction call in them goes through it. Managed code
 * creates a FoldingCube with the public constructor and asks the Java side for its child sprites
 * with OnCreateChild. Java calls to onCreateChild come back through the cached delegate into
 * n_OnCreateChild.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FoldingCube']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/FoldingCube", DoNotGenerateAcw=true)]
	public class FoldingCube : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FoldingCube.Cube']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/FoldingCube$Cube", DoNotGenerateAcw=true)]
		public class Cube : global::Com.Github.Talravan.Android.Spinkit.Sprite.RectSprite {
			/// <summary>
			/// Cube declares only the constructor that wraps an existing handle, so managed code
			/// receives Cube instances rather than building them.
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

			protected Cube (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/FoldingCube$Cube", typeof (Cube));
		}

		/// <summary>
		/// Cached so that the JNI wrapper delegate is built once, on the first
		/// GetOnCreateChildHandler call.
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
			global::Com.Github.Talravan.Android.Spinkit.Style.FoldingCube __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.FoldingCube> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The returned sprites are copied into a fresh Java array, and that array's handle is
			// what the Java caller receives.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Shared by all FoldingCube instances; class_ref and ThresholdClass both read the Java
		/// class handle from here.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/FoldingCube", typeof (FoldingCube));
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
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes
		/// ownership of javaReference.
		/// </summary>
		protected FoldingCube (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FoldingCube () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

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
				// Dispatch is virtual on the Java side, so if the Java object's class overrides
				// onCreateChild, that override runs.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
