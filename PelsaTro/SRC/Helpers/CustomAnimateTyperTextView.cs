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
        /// The text this view is typing; each instance keeps its own.
        /// </summary>
        private ICharSequence mText;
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
                    int count = mIndex++;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The count is taken on the background thread, so each update uses its own value.
                        base.SetText(mText.ToString().ToCharArray(), 0, count);
                    });
                    // Stops once the whole text has been posted; for empty text it stops after
                    // the first update.
                    if (mIndex > mText.ToString().Length)
                        break;
                    await Task.Delay(150);
                }
            });
        }
    }
}
