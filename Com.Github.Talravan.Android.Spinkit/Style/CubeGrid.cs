/*
 * Binds the Java class com/github/talravan/android/spinkit/style/CubeGrid, a SpriteContainer, and
 * its nested GridItem, a RectSprite, to C# through JNI. Each type points class_ref, JniPeerMembers
 * and the threshold properties at its own static _members table, so lookups go to its own Java
 * class. OnCreateChild is the one bridged method. Managed callers invoke the Java method
 * virtually, and Java callers land in n_OnCreateChild, which the runtime finds through
 * GetOnCreateChildHandler as named in the Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='CubeGrid']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/CubeGrid", DoNotGenerateAcw=true)]
	public class CubeGrid : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='CubeGrid.GridItem']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/CubeGrid$GridItem", DoNotGenerateAcw=true)]
		public class GridItem : global::Com.Github.Talravan.Android.Spinkit.Sprite.RectSprite {
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType give the base peer code GridItem's own Java class
			/// and managed type rather than those of RectSprite.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected GridItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/CubeGrid$GridItem", typeof (GridItem));
		}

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
			global::Com.Github.Talravan.Android.Spinkit.Style.CubeGrid __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.CubeGrid> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Because OnCreateChild is virtual, a managed override, if there is one, supplies the
			// sprites. NewArray copies them into a new Java array whose handle is returned to
			// Java.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/CubeGrid", typeof (CubeGrid));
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

		protected CubeGrid (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CubeGrid () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, so the constructor never
			// builds a second one for the same managed object.
			if (Handle != IntPtr.Zero)
				return;
			try {

				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the new local reference to this object, which takes over
				// ownership of the handle.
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
				// The Java call returns a local reference; TransferLocalRef lets GetArray copy its
				// elements into a managed Sprite array and then release that reference.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
