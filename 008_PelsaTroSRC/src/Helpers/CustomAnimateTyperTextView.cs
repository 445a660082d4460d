using System.Timers;
using Android.Content;
using Android.Util;
using Android.Widget;
using Java.Lang;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace PelsaTro.SRC.Helpers
{
    public class CustomAnimateTyperTextView : TextView
    {
        /// <summary>
        /// Static, so every instance shares one text; starting an animation on one view replaces
        /// the text that another view is typing.
        /// </summary>
        private static ICharSequence mText;
        private int mIndex;

        public CustomAnimateTyperTextView(Context context) : base(context)
        {
        }

        public CustomAnimateTyperTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Types the text one more character every 150 ms. async void means callers cannot await it
        /// and exceptions are not returned to them.
        /// </summary>
        public async virtual void AnimateText(ICharSequence text)
        {
            mText = text;
            mIndex = 0;
            await Task.Run(async () =>
            {
                while (true)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The index is incremented on the main thread while the loop checks it on
                        // a background thread, so the check may see a stale count and the loop can
                        // repeat an update.
                        base.SetText(mText.ToString().ToCharArray(), 0, mIndex++);
                    });
                    // Stops once the index reaches the text length; for empty text it stops after
                    // the first update.
                    if (mIndex >= mText.ToString().Length)
                        break;
                    await Task.Delay(150);
                }
            });
        }
    }
}
