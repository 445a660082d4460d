// Stand-in for PhotoView (uk.co.senab.photoview.PhotoView, Xamarin binding ImageViews.Photo): an image
// view that can be zoomed and panned. A tap raises PhotoTap when the view shows an image, else
// OutsidePhotoTap, then the view's own click; SingleFling comes from fling gestures.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace ImageViews.Photo
{
    [Register("uk/co/senab/photoview/PhotoView", DoNotGenerateAcw = true)]
    public class PhotoView : ImageView
    {
        public PhotoView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<PhotoTapEventArgs> PhotoTap;

        public event EventHandler<OutsidePhotoTapEventArgs> OutsidePhotoTap;

#pragma warning disable CS0067 // raised by fling gestures, which the stand-in's touches (taps) never make
        public event EventHandler<SingleFlingEventArgs> SingleFling;
#pragma warning restore CS0067

        /// <summary>PhotoView takes every touch: a tap lands on the photo if it shows one, else outside it.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && e.Action == MotionEventActions.Up)
            {
                if (Drawable != null)
                    PhotoTap?.Invoke(this, new PhotoTapEventArgs());
                else
                    OutsidePhotoTap?.Invoke(this, new OutsidePhotoTapEventArgs());
            }
            base.OnTouchEvent(e);
            return true;
        }
    }

    public class PhotoTapEventArgs : EventArgs
    {
    }

    public class OutsidePhotoTapEventArgs : EventArgs
    {
    }

    public class SingleFlingEventArgs : EventArgs
    {
        /// <summary>Set by a handler that consumed the fling.</summary>
        public bool Handled { get; set; }
    }
}
