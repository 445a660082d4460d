using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Talravan.Android.Spinkit {
	/// <summary>
	/// The progress bar that shows a SpinKit sprite as its indeterminate drawable.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/SpinKitView", DoNotGenerateAcw=true)]
	public class SpinKitView : global::Android.Widget.ProgressBar {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/talravan/android/spinkit/SpinKitView", typeof (SpinKitView));
		internal static IntPtr class_ref {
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
		/// Wraps an existing Java object (a view the layout inflater made).
		/// </summary>
		protected SpinKitView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
