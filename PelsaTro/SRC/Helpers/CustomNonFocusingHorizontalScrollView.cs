/*
 * A horizontal scroll view that never passes focus on to its children when focus is requested for
 * it.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace PelsaTro.SRC.Helpers
{
    class CustomNonFocusingHorizontalScrollView : HorizontalScrollView
    {
        public CustomNonFocusingHorizontalScrollView(Context context) : base(context)
        {
        }

        public CustomNonFocusingHorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomNonFocusingHorizontalScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Returning true without calling the base method reports focus as already handled, so no
        /// child is asked to take it.
        /// </summary>
        protected override bool OnRequestFocusInDescendants(int direction, Rect previouslyFocusedRect)
        {
            return true;
        }
    }
}
