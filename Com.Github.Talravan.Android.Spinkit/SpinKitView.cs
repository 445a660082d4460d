using System;
using Android.Runtime;

namespace Com.Github.Talravan.Android.Spinkit {
	/// <summary>
	/// The progress bar that shows a SpinKit sprite as its indeterminate drawable.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/talravan/android/spinkit/SpinKitView", DoNotGenerateAcw=true)]
	public class SpinKitView : global::Android.Widget.ProgressBar {

		/// <summary>
		/// Wraps an existing Java object (a view the layout inflater made).
		/// </summary>
		protected SpinKitView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
