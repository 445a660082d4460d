using System;
using Android.Runtime;
using Java.Interop;

namespace Soldania.Fab
{
    /// <summary>
    /// Managed peer of the Java class com/github/soldania/fab/FloatingActionMenu: the round menu
    /// button that opens and closes its FloatingActionButton children.
    /// </summary>
    [Register("com/github/soldania/fab/FloatingActionMenu", DoNotGenerateAcw = true)]
    public class FloatingActionMenu : global::Android.Views.ViewGroup
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/github/soldania/fab/FloatingActionMenu", typeof(FloatingActionMenu));

        /// <summary>
        /// Wraps an existing Java object (a menu the layout inflater made).
        /// </summary>
        protected FloatingActionMenu(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Closes the menu, hiding its buttons; animate plays the closing animation.
        /// </summary>
        [Register("close", "(Z)V", "")]
        public unsafe void Close(bool animate)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(animate);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("close.(Z)V", this, args);
        }
    }
}
