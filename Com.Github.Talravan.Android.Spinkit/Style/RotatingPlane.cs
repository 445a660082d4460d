/*
 * Binds the Java class com/github/talravan/android/spinkit/style/RotatingPlane, a RectSprite that
 * adds no methods of its own, to C# through JNI. Its static _members table supplies the class
 * handle and constructor lookup, and the public constructor creates the Java object and attaches
 * it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.talravan.android.spinkit.style']/class[@name='RotatingPlane']"
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/style/RotatingPlane", DoNotGenerateAcw=true)]
	public class RotatingPlane : global::Com.Github.Talravan.Android.Spinkit.Sprite.RectSprite {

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

		protected RotatingPlane (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/style/RotatingPlane", typeof (RotatingPlane));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RotatingPlane () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when a Java object is already attached, so no second one is created
			// for this managed object.
			if (Handle != IntPtr.Zero)
				return;
			try {

				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef passes ownership of the new local reference to this object.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
