using Android.Runtime;

namespace Com.Zenvafen.Alerter
{
    /// <summary>
    /// Managed peer of the Java class com/zenvafen/alerter/SwipeDismissTouchListener, the touch
    /// listener that dismisses an alert swiped sideways. Only its callback interface is used here.
    /// </summary>
    [Register("com/zenvafen/alerter/SwipeDismissTouchListener", DoNotGenerateAcw = true)]
    public sealed class SwipeDismissTouchListener : Java.Lang.Object
    {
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
