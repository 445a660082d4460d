/*
 * Provides a ViewPager that ignores touch, since the private isTouchEnabled is never set to true,
 * so its pages change only from code. It also provides a holder of public mutable state: a thread,
 * a delay, a PDF document, a report name and flags.
 */
using Android.Content;
using Android.Support.V4.App;
using Android.Support.V4.View;
using System.Threading;

namespace PelsaTro.SRC.Activities.GeneralTest.QuickTest
{
    public class CustomViewPager : ViewPager
    {
        private bool isTouchEnabled = false;
        public CustomViewPager(Context context) : base(context)
        {

        }

        public CustomViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override bool OnTouchEvent(Android.Views.MotionEvent evt)
        {
            // Returning false leaves the touch unconsumed, so swipes never scroll pages.
            return isTouchEnabled ? base.OnTouchEvent(evt) : isTouchEnabled;
        }

        public override bool OnInterceptTouchEvent(Android.Views.MotionEvent evt)
        {
            // Not intercepting lets child views on the page still get taps.
            return isTouchEnabled ? base.OnInterceptTouchEvent(evt) : isTouchEnabled;
        }
    }

    public class QuickTestActivityData
    {
        public bool isStartEndTest { get; set; }
        public int DelayTimeSignalView { get; set; } = 200;
        public Thread signalViewFragmentThread; 
        public string contactResistanceFragmentRbBin;
        public Syncfusion.Pdf.PdfDocument docSetting = new Syncfusion.Pdf.PdfDocument();
        public string fileReportName = "";
        public bool isExportReportPdf;
    }
}
