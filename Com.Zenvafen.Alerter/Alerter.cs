using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Com.Zenvafen.Alerter
{
    /// <summary>
    /// Builds an Alert and shows it at the top of an activity's window:
    /// Alerter.Create(activity).SetTitle(..).SetText(..).SetBackgroundColorRes(..).Show().
    /// A managed builder, so it does not depend on a Java static factory. The alert shows its title
    /// and text, replaces an alert already shown and goes away after three seconds.
    /// </summary>
    public sealed class Alerter
    {
        private readonly Activity activity;
        private readonly Alert alert;
        private string title, text;

        private Alerter(Activity activity)
        {
            this.activity = activity;
            alert = new Alert(activity);
        }

        /// <summary>
        /// Milliseconds the alert stays on screen.
        /// </summary>
        private const long Duration = 3000;

        public static Alerter Create(Activity activity)
        {
            if (activity == null)
                throw new ArgumentException("Activity cannot be null!");
            return new Alerter(activity);
        }

        public Alerter SetTitle(string title)
        {
            this.title = title;
            alert.SetTitle(title);
            return this;
        }

        public Alerter SetText(string text)
        {
            this.text = text;
            alert.SetText(text);
            return this;
        }

        /// <summary>
        /// Background colour from a colour resource of the app (resolved now, so an unknown
        /// resource fails here).
        /// </summary>
        public Alerter SetBackgroundColorRes(int colorResId)
        {
            int color = activity.Resources.GetColor(colorResId);
            alert.SetAlertBackgroundColor(color);
            alert.SetBackgroundColor(new Color(color));
            return this;
        }

        /// <summary>
        /// Puts the alert on the activity's window from the UI thread, in place of one shown before.
        /// </summary>
        public Alert Show()
        {
            activity.RunOnUiThread(() =>
            {
                var decor = (ViewGroup)activity.Window.DecorView;
                for (int i = decor.ChildCount - 1; i >= 0; i--)
                    if (decor.GetChildAt(i) is Alert old)
                        decor.RemoveView(old);
                alert.RemoveAllViews();
                if (title != null)
                    alert.AddView(new TextView(activity) { Text = title });
                if (text != null)
                    alert.AddView(new TextView(activity) { Text = text });
                decor.AddView(alert);
                alert.PostDelayed(() => (alert.Parent as ViewGroup)?.RemoveView(alert), Duration);
            });
            return alert;
        }
    }
}
