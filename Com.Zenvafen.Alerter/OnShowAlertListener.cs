using System;
using Android.Runtime;

namespace Com.Zenvafen.Alerter
{
    /// <summary>
    /// Binding of the Java interface com/zenvafen/alerter/OnShowAlertListener: told when an alert
    /// has been shown.
    /// </summary>
    [Register("com/zenvafen/alerter/OnShowAlertListener", DoNotGenerateAcw = true)]
    public interface IOnShowAlertListener : IJavaObject
    {
        [Register("onShow", "()V", "")]
        void OnShow();
    }

    /// <summary>
    /// The listener object behind Alert's Show event: every handler added to the event goes into
    /// Handler, and OnShow raises it with the alert as sender.
    /// </summary>
    [Register("mono/com/zenvafen/alerter/OnShowAlertListenerImplementor", DoNotGenerateAcw = true)]
    internal sealed class IOnShowAlertListenerImplementor : Java.Lang.Object, IOnShowAlertListener
    {
        private readonly object sender;

        public EventHandler Handler;

        public IOnShowAlertListenerImplementor(object sender)
        {
            this.sender = sender;
        }

        public void OnShow()
        {
            Handler?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// True once the last handler is gone, so the Java listener can be cleared.
        /// </summary>
        internal static bool __IsEmpty(IOnShowAlertListenerImplementor value)
        {
            return value.Handler == null;
        }
    }
}
