/*
 * Binds the Java class com/github/talravan/android/spinkit/style/Wave, a SpriteContainer, and its
 * nested WaveItem, a RectSprite, to C# through JNI. Each type holds a static _members table naming
 * its Java class, which its handle properties, construction and method calls read. Child sprites
 * cross the boundary through OnCreateChild. Managed code calls the Java method and converts the
 * returned array, and Java reaches the managed override via the delegate cached by
 * GetOnCreateChildHandler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='Wave']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/Wave", DoNotGenerateAcw=true)]
	public class Wave : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='Wave.WaveItem']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/Wave$WaveItem", DoNotGenerateAcw=true)]
		public class WaveItem : global::Com.Github.Talravan.Android.Spinkit.Sprite.RectSprite {
			/// <summary>
			/// WaveItem has only the handle-wrapping constructor, so its instances come from
			/// existing Java objects. Its class_ref uses WaveItem's table, not Wave's.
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

			protected WaveItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/Wave$WaveItem", typeof (WaveItem));
		}

		/// <summary>
		/// Null until the handler is first requested, then kept for reuse.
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
			// Uses DoNotTransfer because the Java caller keeps ownership of native__this.
			global::Com.Github.Talravan.Android.Spinkit.Style.Wave __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.Wave> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}
#pragma warning restore 0169

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/Wave", typeof (Wave));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report Wave's own Java class and managed type to the
		/// base peer code instead of SpriteContainer's.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Wave (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Wave () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation if a Java object is already attached to this wrapper.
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
				// Invoked by JNI signature string; because dispatch is virtual, a Java subclass's
				// override of onCreateChild runs.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// GetArray copies the elements into a managed Sprite array and, per
				// TransferLocalRef, frees the local reference.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}
	}
}
