/*
 * Wraps ViewPager so that touch handling depends on a flag. Both touch overrides return false and
 * never reach the base pager unless isTouchEnabled is true, which blocks user swipes and leaves
 * paging to code.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace PelsaTro.SRC.Activities.GeneralTest.SequencerTest
{
    public class CustomViewPager : ViewPager
    {
        /// <summary>
        /// Starts as false, so swiping stays disabled until this is set to true.
        /// </summary>
        private bool isTouchEnabled;

        // For dynamically creating the CustomViewPager
        public CustomViewPager(Context context) : base(context)
        {

        }

        public CustomViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override bool OnTouchEvent(MotionEvent evt)
        {
            return this.isTouchEnabled && base.OnTouchEvent(evt);
        }

        public override bool OnInterceptTouchEvent(MotionEvent evt)
        {
            return this.isTouchEnabled && base.OnInterceptTouchEvent(evt);
        }
    }
}
