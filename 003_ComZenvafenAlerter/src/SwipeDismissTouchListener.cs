using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenvafen.Alerter
{
    /// <summary>
    /// Managed peer of the Java class com/zenvafen/alerter/SwipeDismissTouchListener, the touch
    /// listener that dismisses an alert swiped sideways. Only its callback interface is used here.
    /// </summary>
    [Register("com/zenvafen/alerter/SwipeDismissTouchListener", DoNotGenerateAcw = true)]
    public sealed class SwipeDismissTouchListener : Java.Lang.Object
    {
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/zenvafen/alerter/SwipeDismissTouchListener", typeof(SwipeDismissTouchListener));

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        internal SwipeDismissTouchListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// What a swiped view is asked and told: whether it may go, that it went, and each touch.
        /// </summary>
        [Register("com/zenvafen/alerter/SwipeDismissTouchListener$DismissCallbacks", DoNotGenerateAcw = true)]
        public interface IDismissCallbacks : IJavaObject
        {
            [Register("canDismiss", "()Z", "")]
            bool CanDismiss();

            [Register("onDismiss", "(Landroid/view/View;)V", "")]
            void OnDismiss(global::Android.Views.View view);

            [Register("onTouch", "(Landroid/view/View;Z)V", "")]
            void OnTouch(global::Android.Views.View view, bool touch);
        }
    }
}
