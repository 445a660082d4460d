using System;
using Android.Runtime;

namespace Soldania.Fab
{
    /// <summary>
    /// Managed peer of the Java class com/github/soldania/fab/FloatingActionButton: one button of a
    /// floating action menu. Click, Enabled, Id and Visibility come from the Android view it extends.
    /// </summary>
    [Register("com/github/soldania/fab/FloatingActionButton", DoNotGenerateAcw = true)]
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        /// <summary>
        /// Wraps an existing Java object (a button the layout inflater made).
        /// </summary>
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
