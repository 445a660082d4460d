/*
 * Prepares the timing-test form. ConstructorInit binds the spinners to adapters built from
 * string-array resources, and InitApp attaches focus, editor, touch, selection and check-change
 * handlers before it calls LoadData. The init button copies the form into the test template of
 * SplashActivity.OwnerController, inserts the test, asks for a graph refresh and redraws the
 * binary signal. A delete link opens a confirmation dialog. Its OK handler discards the
 * timing-test PDF built so far and zeroes three report counters, while Cancel only closes the
 * dialog.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using LorroVan;
using LorroVan.General;
using LorroVan.Room;
using QuareLia;
using Com.Zenvafen.Alerter;
using ImageViews.Photo;
using MySystem;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        //============================================ FIELD ==========================================================
        //=============================================== METODY ==========================================================
        private void ConstructorInit()
        {
            // Builds five adapters from string-array resources, using MainActivity.Instance as the
            // context. Each adapter uses the standard drop-down row layout for its open list. The
            // first three use the simple item layout for the closed spinner. The
            // external-power-unit and time-unit adapters use the drop-down row layout for both the
            // closed and the open state.
            adapterBinOutput = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.binaty_output, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinOutput.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterBinInput = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.binaty_input, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinInput.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeingTest = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.timing_test, Android.Resource.Layout.SimpleSpinnerItem);
            adapterTimeingTest.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterExternalPowerUnit = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.time_test_external_power_unit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterExternalPowerUnit.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeUnit = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.files, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeUnit.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Each of the four spinners above the time-unit group gets its own adapter, so their
            // lists are independent of one another.
            spBinOutput.Adapter = adapterBinOutput;
            spBinInput.Adapter = adapterBinInput;
            spTimingTest.Adapter = adapterTimeingTest;
            spExternalPowerUnit.Adapter = adapterExternalPowerUnit;
            // From here down, all 31 time-unit spinners share the single adapterTimeUnit instance.
            // They all list the same entries, and any change to that adapter's contents shows in
            // every one of them. Each spinner still keeps its own selected position.
            spCB_O_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_OpenTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_PostTimeUnit.Adapter = adapterTimeUnit;
            spCB_C_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_C_CloseTimeUnit.Adapter = adapterTimeUnit;
            spCB_C_PostTimeUnit.Adapter = adapterTimeUnit;
            spCB_OC_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_OC_OpenTimeUnit.Adapter = adapterTimeUnit;
            spCB_OC_DeadTimeUnit.Adapter = adapterTimeUnit;
            spCB_OC_CloseTimeUnit.Adapter = adapterTimeUnit;
            spCB_OC_PostTimeUnit.Adapter = adapterTimeUnit;
            spCB_CO_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_CO_CloseTimeUnit.Adapter = adapterTimeUnit;
            spCB_CO_DeadTimeUnit.Adapter = adapterTimeUnit;
            spCB_CO_OpenTimeUnit.Adapter = adapterTimeUnit;
            spCB_CO_PostTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_OpenTime1Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_DeadTime1Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_CloseTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_DeadTime2Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_OpenTime2Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_PostTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_PreTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_OpenTime1Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_DeadTime1Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_CloseTimeUnit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_DeadTime2Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_OpenTime2Unit.Adapter = adapterTimeUnit;
            spCB_O_CO_2_PostTimeUnit.Adapter = adapterTimeUnit;
            spTimingTestMinTimeUnit.Adapter = adapterTimeUnit;

            // Gives the image this string as its starting tag. Any code that reads
            // imgTimingTest.Tag sees this value until something replaces it.
            imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Series";
        }

        /// <summary>
        /// Every subscription in this method uses +=, so it is meant to run once for a given set of
        /// views. A second call would attach each handler again, and every event would then run its
        /// handler twice.
        /// </summary>
        private void InitApp()
        {
            // GetEntries is called for indexes 0 to 31, which covers 32 text entries. All of them
            // share the same focus-change and editor-action handlers, so any per-entry behaviour
            // in those handlers has to come from the sender.
            for (int i = 0; i < 32; i++)
            {
                // GetEntries(i) is evaluated separately for each subscription, so it must return
                // the same entry for the same index every time.
                GetEntries(i).FocusChange += CBTestPageEntries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }

            // Each spinner gets its own MyTouchListener instance, and each instance holds a
            // reference back to this fragment.
            spBinOutput.SetOnTouchListener(new MyTouchListener(this));
            spBinInput.SetOnTouchListener(new MyTouchListener(this));
            spTimingTest.SetOnTouchListener(new MyTouchListener(this));
            spExternalPowerUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_OpenTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_C_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_C_CloseTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_C_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_OC_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_OC_OpenTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_OC_DeadTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_OC_CloseTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_OC_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_CO_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_CO_CloseTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_CO_DeadTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_CO_OpenTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_CO_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_OpenTime1Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_DeadTime1Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_CloseTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_DeadTime2Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_OpenTime2Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_PreTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_OpenTime1Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_DeadTime1Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_CloseTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_DeadTime2Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_OpenTime2Unit.SetOnTouchListener(new MyTouchListener(this));
            spCB_O_CO_2_PostTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spTimingTestMinTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            // Only spBinOutput, spBinInput and spTimingTest have dedicated selection handlers.
            // spExternalPowerUnit and every time-unit spinner share Spinner_ItemSelected, which
            // therefore has to work out from the sender which spinner changed.
            spBinOutput.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spBinOutput_ItemSelected);
            spBinInput.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spBinInput_ItemSelected);
            spTimingTest.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spTimingTest_ItemSelected);
            spExternalPowerUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_OpenTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_C_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_C_CloseTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_C_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_OC_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_OC_OpenTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_OC_DeadTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_OC_CloseTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_OC_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_CO_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_CO_CloseTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_CO_DeadTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_CO_OpenTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_CO_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_OpenTime1Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_DeadTime1Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_CloseTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_DeadTime2Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_OpenTime2Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_PreTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_OpenTime1Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_DeadTime1Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_CloseTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_DeadTime2Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_OpenTime2Unit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_O_CO_2_PostTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spTimingTestMinTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);

            // Two radio buttons and one check box get separate check-change handlers. Each handler
            // runs whenever its control's checked state changes, and that includes changes made
            // from code as well as user taps.
            rbExternal.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ExternalRadioButton_Checked);
            rbAmt.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(AMTRadioButton_Checked);
            chCommandTermination.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ChCommandTermination_CheckedChange);

            // Order matters here: the test type is set first so that SaveChangesOfCBTest stores
            // the form as the timing test. The insert then runs, then the controller is told to refresh
            // the graph, and only then is the binary signal redrawn. This way the drawing reads
            // the test that was just saved.
            btnInitTestTimingTest.Click += delegate
            {
                // This makes the CB test the timing test (not contact resistance or minimum voltage).
                // The timing situation (O, C, OC, CO, O-CO) stays the one the spinner shows.
                SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType = CBTestTypes.TimeTest;
                SaveChangesOfCBTest();

                SplashActivity.OwnerController.InsertCBTest();
                SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.CBGraphRefresh });
                
                // CBTestActivity.signalViewFragment is reached through a static member, so this
                // click expects the signal view fragment to exist already when the button is
                // pressed.
                CBTestActivity.signalViewFragment.DrawDigitalSignalBinary();
            };

            lnDeleteReport.Click += delegate
            {
                // A new Dialog is created on every click, with CBTestActivity.Instance as its
                // context, and the popupDeleteReportDialog field is overwritten. As a result, the
                // OK and Cancel handlers always act on the most recently opened dialog.
                popupDeleteReportDialog = new Android.App.Dialog(CBTestActivity.Instance);
                popupDeleteReportDialog.SetContentView(Resource.Layout.popup_delete_report);
                popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupDeleteReportDialog.Show();
                // The sizes are set after Show so that they apply to the window that is shown: -1
                // is MATCH_PARENT for the width and -2 is WRAP_CONTENT for the height. The
                // transparent resource then replaces the dialog window's default background.
                popupDeleteReportDialog.Window.SetLayout(-1, -2);
                popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                // The buttons are looked up in the new dialog's content on each click. Subscribing
                // here therefore adds one handler to a fresh pair of buttons rather than stacking
                // handlers on the same buttons.
                btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btn_pp_report_delete_report_cancel);
                btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btn_pp_report_delete_report_ok);

                btnDeleteReportCancel.Click += BtnDeleteReportCancel_Click;
                btnDeleteReportOk.Click += BtnDeleteReportOk_Click;
            };

            // AddToReportTimingTest is attached once here. It is a named method, so it could also
            // be detached later with -=, which the anonymous delegates above cannot be.
            btnAddToReportTimingTest.Click += AddToReportTimingTest;

            // Taps on the photo and outside it are subscribed with empty bodies, so these gestures
            // cause no action in this fragment.
            imgOperationImageOpen.PhotoTap += delegate (object sender, PhotoTapEventArgs e)
            {
            };
            imgOperationImageOpen.OutsidePhotoTap += delegate (object sender, OutsidePhotoTapEventArgs e)
            {

            };
            // Setting Handled to true marks a single fling on the image as consumed by this
            // handler.
            imgOperationImageOpen.SingleFling += delegate (object sender, SingleFlingEventArgs e)
            {
                e.Handled = true;
            };

            // LoadData runs after every subscription above. Any spinner selection or checked state
            // it sets therefore goes through the handlers attached in this method.
            LoadData();
        }

        /// <summary>
        /// Dismiss closes the dialog, and Hide is then called on the same object. Replacing
        /// docTimeTest with a new PdfDocument drops every page that was added for the timing-test
        /// report. The three counters are zeroed together so that they match the emptied document
        /// again.
        /// </summary>
        private void BtnDeleteReportOk_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();

            cBTestActivityData.docTimeTest = new PdfDocument();

            counterReport1 = counterReport2 = counterReport3 = 0;

            // A green information alert is shown on CBTestActivity.Instance to confirm the
            // deletion. It appears only after the document and counters have already been reset.
            Alerter.Create(CBTestActivity.Instance)
                   .SetTitle("Information")
                       .SetText("The report was Deleted from the list")
                       .SetBackgroundColorRes(Resource.Color.appleGreenInformationAlerter)
                       .Show();
        }

        /// <summary>
        /// Cancel only closes the dialog. The report document and the three counters stay exactly
        /// as they were.
        /// </summary>
        private void BtnDeleteReportCancel_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
        }
    }
}
