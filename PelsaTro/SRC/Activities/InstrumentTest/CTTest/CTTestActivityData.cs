/*
 * Provides a view pager whose swiping can be switched off, and a plain container of shared test
 * state: four PDF documents created up front, a report file name, a radio-button value string, an
 * export flag and a start/end flag.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Syncfusion.Pdf;
using static Android.Views.View;

namespace PelsaTro.SRC.Activities.InstrumentTest.CTTest
{
    public class CustomViewPager : Android.Support.V4.View.ViewPager
    {
        /// <summary>
        /// Defaults to false; while false the pager neither handles nor intercepts touches, so
        /// swipes never change pages and child views keep their events.
        /// </summary>
        private bool isTouchEnabled;

        public CustomViewPager(Android.Content.Context context) : base(context)
        {
        }

        public CustomViewPager(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnTouchEvent(MotionEvent evt)
        {
            // The && short-circuits, so the base pager's drag tracking runs only while touch is
            // enabled.
            return this.isTouchEnabled && base.OnTouchEvent(evt);
        }

        public override bool OnInterceptTouchEvent(MotionEvent evt)
        {
            return this.isTouchEnabled && base.OnInterceptTouchEvent(evt);

        }
    }

    public class CTTestActivityData
    {
        /// <summary>
        /// Each document is created along with the data object.
        /// </summary>
        public PdfDocument docTestObject = new PdfDocument();
        public PdfDocument docTimeTest = new PdfDocument();
        public PdfDocument docContactResistance = new PdfDocument();
        public PdfDocument docMinVoltage = new PdfDocument();
        public bool isStartEndTest { get; set; }
        public string fileReportName = "";
        public string contactResistanceFragmentRbBin;
        public bool isExportReportPdf = false;
    }
}
