/*
 * Binds the Java WanderingCubes style and its nested Cube rectangle sprite to managed code through
 * JNI. The parameterless constructor creates the Java peer. OnCreateChild calls Java's
 * onCreateChild and wraps each returned element as a managed Sprite, while n_OnCreateChild lets
 * Java callers reach a managed override of the same method. Cube is a Java inner class, so
 * creating one from managed code needs its outer WanderingCubes instance and an int, and both are
 * passed to the Java constructor. Each class keeps its JNI class handle and method lookups in its
 * own static _members table.
 */
using Android.Runtime;
using Com.Github.Talravan.Android.Spinkit.Sprite;
using Java.Interop;
using System;

namespace Com.Github.Talravan.Android.Spinkit.Style
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='WanderingCubes']"
	[global::Android.Runtime.Register("com/github/talravan/android/spinkit/style/WanderingCubes", DoNotGenerateAcw = true)]
	public class WanderingCubes : global::Com.Github.Talravan.Android.Spinkit.Sprite.SpriteContainer
	{
		/// <summary>
		/// Holds the cached JNI delegate for onCreateChild. It is null until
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

		protected WanderingCubes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='WanderingCubes']/constructor[@name='WanderingCubes' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe WanderingCubes () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Java peer already exists when Handle is set, so creating another one here would
			// leave the wrapper pointing at a second, unrelated Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The name of this method is given in the Register attribute on OnCreateChild, so JNI
		/// registration can find the native callback through it.
		/// </summary>
		static Delegate GetOnCreateChildHandler ()
		{
			// The delegate is made lazily and then kept, so every registration gets the same
			// delegate.
			if (cb_onCreateChild == null)
				cb_onCreateChild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OnCreateChild);
			return cb_onCreateChild;
		}

		static IntPtr n_OnCreateChild (IntPtr jnienv, IntPtr native__this)
		{
			// The wrapper is looked up or created for the Java object that received the call. The
			// reference is not transferred because the caller owns it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Github.Talravan.Android.Spinkit.Style.WanderingCubes> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.OnCreateChild ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='WanderingCubes']/method[@name='onCreateChild' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onCreateChild", "()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", "GetOnCreateChildHandler")]
		public override unsafe global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[] OnCreateChild ()
		{
			try {
				// The JNI lookup key joins the Java method name and signature, which takes no
				// arguments and returns an array of Sprite.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateChild.()[Lcom/github/talravan/android/spinkit/sprite/Sprite;", this, null);
				return (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Github.Talravan.Android.Spinkit.Sprite.Sprite));
			} finally {
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/WanderingCubes", typeof (WanderingCubes));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='WanderingCubes.Cube']"
		[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/WanderingCubes$Cube", DoNotGenerateAcw = true)]
		public class Cube : global::Com.Github.Talravan.Android.Spinkit.Sprite.RectSprite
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

			protected Cube (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='WanderingCubes.Cube']/constructor[@name='WanderingCubes.Cube' and count(parameter)=2 and parameter[1][@type='com.github.talravan.android.spinkit.style.WanderingCubes'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/github/talravan/android/spinkit/style/WanderingCubes;I)V", "")]
			public unsafe Cube (global::Com.Github.Talravan.Android.Spinkit.Style.WanderingCubes __self, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// For Cube itself, the JNI name of the declaring type gives the signature
				// (Lcom/github/talravan/android/spinkit/style/WanderingCubes;I)V, which matches
				// the Register attribute.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";I)V";
				// A handle is already set when this object wraps an existing Java peer, so the
				// constructor stops before creating a new one.
				if (Handle != IntPtr.Zero)
					return;
		
				try {
					// There are two JNI arguments, the outer instance and the int, and they live
					// on the stack only for this call.
					var __args = stackalloc JniArgumentValue [2];
					// A null outer instance is passed as a zero handle, and the Java side receives
					// a null outer reference.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (p1);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance receives the same signature and arguments that
					// StartCreateInstance used, after this wrapper has taken the new handle.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
				}
			}

			/// <summary>
			/// This lookup table is Cube's own and uses the Java binary name with a dollar sign,
			/// which is how Java names nested classes.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/WanderingCubes$Cube", typeof (Cube));
		}
	}
}
