using System;
using Android.Runtime;
using Java.Interop;

namespace Soldania.Fab
{
    /// <summary>
    /// Managed peer of the Java class com/github/soldania/fab/FloatingActionButton: one button of a
    /// floating action menu. Click, Enabled, Id and Visibility come from the Android view it extends.
    /// </summary>
    [Register("com/github/soldania/fab/FloatingActionButton", DoNotGenerateAcw = true)]
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/github/soldania/fab/FloatingActionButton", typeof(FloatingActionButton));

        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object (a button the layout inflater made).
        /// </summary>
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
