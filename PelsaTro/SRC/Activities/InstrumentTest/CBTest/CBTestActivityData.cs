/*
 * Defines a ViewPager whose touch paging is switched by a private flag, and a plain holder for
 * four PDF documents, a report file name and a few state values.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;

namespace PelsaTro.SRC.Activities.InstrumentTest.CBTest
{
    public class CustomViewPager : ViewPager
    {
        public CustomViewPager(Context context) : base(context) { }
        public CustomViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The field is private, starts false and is never assigned in this class, so swipes never
        /// move the pager.
        /// </summary>
        bool isTouchEnabled = false;

        public override bool OnTouchEvent(MotionEvent evt)
        {
            // The short-circuit skips the base handler while disabled, so the pager returns false
            // and consumes no touches.
            return this.isTouchEnabled && base.OnTouchEvent(evt);
        }
        public override bool OnInterceptTouchEvent(MotionEvent evt)
        {
            return this.isTouchEnabled && base.OnInterceptTouchEvent(evt);
        }
    }



    public class CBTestActivityData
    {
        /// <summary>
        /// Each document is created when the holder is constructed.
        /// </summary>
        public PdfDocument docTestObject = new PdfDocument();
        public PdfDocument docTimeTest = new PdfDocument();
        public PdfDocument docContactResistance = new PdfDocument();
        public PdfDocument docMinVoltage = new PdfDocument();

        public string fileReportName = "";

        public bool isStartEndTest { get; set; }
        public bool isExportReportPdf;

        public string contactResistanceFragmentRbBin;
    }


}
