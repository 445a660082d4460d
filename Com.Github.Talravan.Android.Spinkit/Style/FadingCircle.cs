/*
 * Binds the Java FadingCircle style and its nested Dot sprite to managed code through JNI.
 * Creating a FadingCircle builds its Java peer, and OnCreateChild calls the Java onCreateChild and
 * turns the returned array into managed Sprite objects. When Java calls onCreateChild on an
 * instance, the registered handler sends the call through n_OnCreateChild to the managed
 * OnCreateChild, so a managed override runs instead. Each class keeps its JNI class handle and
 * method lookups in its own static _members table, which the other members read.
 */
using Android.Runtime;
using Com.Github.Talravan.Android.Spinkit.Sprite;
using Java.Interop;
using System;

namespace Com.Github.Talravan.Android.Spinkit.Style
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FadingCircle']"
	[global::Android.Runtime.Register("com/github/talravan/android/spinkit/style/FadingCircle", DoNotGenerateAcw = true)]
	public class FadingCircle : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleLayoutContainer
	{
		/// <summary>
		/// Holds the delegate given to JNI for onCreateChild. It stays null until
		/// GetOnCreateChildHandler first runs.
		/// </summary>
		static Delegate? cb_onCreateChild;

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
		/// Wraps an existing Java object. The transfer value says whether this wrapper takes over
		/// the JNI reference.
		/// </summary>
		protected FadingCircle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FadingCircle']/constructor[@name='FadingCircle' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FadingCircle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a peer is already attached, for example when the runtime
			// wraps an object that Java created. In that case no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// This wrapper takes ownership of the local reference that construction returned
				// and keeps it as its handle.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetOnCreateChildHandler ()
		{
			// The delegate is built once and then reused, so the same instance stays referenced on
			// the managed side while Java holds it.
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the calling Java frame and
			// must not be released here.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.FadingCircle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result goes into a new Java array, and that array is what the Java
			// caller receives.
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FadingCircle']/method[@name='onCreateChild' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				// Each element of the Java array becomes a managed Sprite wrapper, and the wrapper
				// conversion owns the array's local reference.
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/FadingCircle", typeof (FadingCircle));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='FadingCircle.Dot']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/FadingCircle$Dot", DoNotGenerateAcw = true)]
		public class Dot : global::Com.Github.Talravan.Android.Spinkit.Sprite.CircleSprite
		{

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
			/// This is the only constructor Dot declares, so managed code gets Dot objects only by
			/// wrapping existing Java instances.
			/// </summary>
			protected Dot (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/FadingCircle$Dot", typeof (Dot));
		}
	}
}
