/*
 * Sets up the hardware configuration screen: its spinners, tab buttons, rows, checkboxes, status
 * lights and keyboard handling. ConstructorInit builds ArrayAdapters from string-array resources,
 * using MainActivity.Instance as context. It attaches each adapter, along with a MyTouchListener
 * and an ItemSelected handler, to one or more spinners. InitApp then hooks the remaining events,
 * opens the voltage output tab, loads saved values into every panel, and colors the status lights
 * from SplashActivity.OwnerController. InitApp's spinner selection depends on the adapters
 * attached by ConstructorInit, so ConstructorInit has to run first. EditText_EditorAction
 * dismisses the keyboard when the threshold field's Done key is pressed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.Master;
using System;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Gives every spinner its item list and handlers. Each adapter uses SimpleSpinnerItem for
        /// the closed spinner and SimpleSpinnerDropDownItem for the open list. Handlers are added
        /// with +=, so calling this method twice subscribes each handler twice and every selection
        /// then runs it twice.
        /// </summary>
        void ConstructorInit()
        {
            // The voltage type spinner gets its own adapter and handler. Unlike the per-channel
            // spinners below, it gets no MyTouchListener.
            adapterVoltageType = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_voltage_type, Android.Resource.Layout.SimpleSpinnerItem);
            adapterVoltageType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spVoltageType.Adapter = adapterVoltageType;
            spVoltageType.ItemSelected += SpVoltageType_ItemSelected;

            // One adapter instance is shared by the X1, X2, X3 and Y1 voltage spinners. A change
            // to this adapter's contents therefore shows in all four, while each spinner keeps its
            // own selected position.
            adapterVoltage = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_voltage, Android.Resource.Layout.SimpleSpinnerItem);
            adapterVoltage.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spVoltageX1.Adapter = adapterVoltage;
            spVoltageX1.SetOnTouchListener(new MyTouchListener(this));
            // Each voltage channel has its own ItemSelected handler, so the event alone tells
            // which channel changed.
            spVoltageX1.ItemSelected += SpinnerVX1_ItemSelected;

            spVoltageX2.Adapter = adapterVoltage;
            spVoltageX2.SetOnTouchListener(new MyTouchListener(this));
            spVoltageX2.ItemSelected += SpinnerVX2_ItemSelected;

            spVoltageX3.Adapter = adapterVoltage;
            spVoltageX3.SetOnTouchListener(new MyTouchListener(this));
            spVoltageX3.ItemSelected += SpinnerVX3_ItemSelected;

            spVoltageY1.Adapter = adapterVoltage;
            spVoltageY1.SetOnTouchListener(new MyTouchListener(this));
            spVoltageY1.ItemSelected += SpinnerVY1_ItemSelected;

            adapterCurrentType = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_current_type, Android.Resource.Layout.SimpleSpinnerItem);
            adapterCurrentType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spCurrentType.Adapter = adapterCurrentType;
            spCurrentType.ItemSelected += SpCurrentType_ItemSelected;

            // One shared adapter serves all six current channel spinners, X1 to X3 and Y1 to Y3.
            adapterCurrent = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_current, Android.Resource.Layout.SimpleSpinnerItem);
            adapterCurrent.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spCurrentX1.Adapter = adapterCurrent;
            spCurrentX1.SetOnTouchListener(new MyTouchListener(this));
            // Every current channel spinner uses the same Spinner_ItemSelected handler. That
            // handler also serves most binary input spinners, so the sender argument is the only
            // way it can tell them apart.
            spCurrentX1.ItemSelected += Spinner_ItemSelected;

            spCurrentX2.Adapter = adapterCurrent;
            spCurrentX2.SetOnTouchListener(new MyTouchListener(this));
            spCurrentX2.ItemSelected += Spinner_ItemSelected;

            spCurrentX3.Adapter = adapterCurrent;
            spCurrentX3.SetOnTouchListener(new MyTouchListener(this));
            spCurrentX3.ItemSelected += Spinner_ItemSelected;

            spCurrentY1.Adapter = adapterCurrent;
            spCurrentY1.SetOnTouchListener(new MyTouchListener(this));
            spCurrentY1.ItemSelected += Spinner_ItemSelected;

            spCurrentY2.Adapter = adapterCurrent;
            spCurrentY2.SetOnTouchListener(new MyTouchListener(this));
            spCurrentY2.ItemSelected += Spinner_ItemSelected;

            spCurrentY3.Adapter = adapterCurrent;
            spCurrentY3.SetOnTouchListener(new MyTouchListener(this));
            spCurrentY3.ItemSelected += Spinner_ItemSelected;

            // The four binary output target spinners share this adapter, and each has its own
            // numbered handler.
            adapterBinaryOutputTarget = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_target, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryOutputTarget.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryOutputTarget1.Adapter = adapterBinaryOutputTarget;
            spBinaryOutputTarget1.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputTarget1.ItemSelected += SpinnerBinOut1_ItemSelected;

            spBinaryOutputTarget2.Adapter = adapterBinaryOutputTarget;
            spBinaryOutputTarget2.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputTarget2.ItemSelected += SpinnerBinOut2_ItemSelected;

            spBinaryOutputTarget3.Adapter = adapterBinaryOutputTarget;
            spBinaryOutputTarget3.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputTarget3.ItemSelected += SpinnerBinOut3_ItemSelected;

            spBinaryOutputTarget4.Adapter = adapterBinaryOutputTarget;
            spBinaryOutputTarget4.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputTarget4.ItemSelected += SpinnerBinOut4_ItemSelected;

            // A separate adapter instance built from the same array resource as the target
            // adapter. The four output label spinners share it and use the common
            // Spinner_ItemSelected handler.
            adapterBinaryOutputLabel = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_target, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryOutputLabel.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryOutputLabel1.Adapter = adapterBinaryOutputLabel;
            spBinaryOutputLabel1.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputLabel1.ItemSelected += Spinner_ItemSelected;

            spBinaryOutputLabel2.Adapter = adapterBinaryOutputLabel;
            spBinaryOutputLabel2.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputLabel2.ItemSelected += Spinner_ItemSelected;

            spBinaryOutputLabel3.Adapter = adapterBinaryOutputLabel;
            spBinaryOutputLabel3.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputLabel3.ItemSelected += Spinner_ItemSelected;

            spBinaryOutputLabel4.Adapter = adapterBinaryOutputLabel;
            spBinaryOutputLabel4.SetOnTouchListener(new MyTouchListener(this));
            spBinaryOutputLabel4.ItemSelected += Spinner_ItemSelected;

            // The binary input spinners (target, label, type, reverse, show actual, show result)
            // each get an adapter from their own array resource. All of them report through
            // Spinner_ItemSelected.
            adapterBinaryInputTarget = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_target1, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputTarget.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputTarget.Adapter = adapterBinaryInputTarget;
            spBinaryInputTarget.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputTarget.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputLabel = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_label1, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputLabel.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputLabel.Adapter = adapterBinaryInputLabel;
            spBinaryInputLabel.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputLabel.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputType = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_input, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputType.Adapter = adapterBinaryInputType;
            spBinaryInputType.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputType.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputReverse = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_reverse, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputReverse.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputReverse.Adapter = adapterBinaryInputReverse;
            spBinaryInputReverse.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputReverse.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputShowAct = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_showAct, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputShowAct.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputShowActual.Adapter = adapterBinaryInputShowAct;
            spBinaryInputShowActual.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputShowActual.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputShowResult = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_showResult, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputShowResult.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputShowResult.Adapter = adapterBinaryInputShowResult;
            spBinaryInputShowResult.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputShowResult.ItemSelected += Spinner_ItemSelected;

            // The threshold unit spinner has a dedicated handler,
            // SpBinaryThresholdUnit_ItemSelected. InitApp later preselects its third entry.
            adapterThresholdUnit = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfigUnit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterThresholdUnit.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryThresholdUnit.Adapter = adapterThresholdUnit;
            spBinaryThresholdUnit.SetOnTouchListener(new MyTouchListener(this));
            spBinaryThresholdUnit.ItemSelected += SpBinaryThresholdUnit_ItemSelected;

            // The measurement variants of the binary input spinners follow the same pattern, each
            // with a separate adapter and the shared handler.
            adapterBinaryInputTargetMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_target_meas, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputTargetMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputTargetMeas.Adapter = adapterBinaryInputTargetMeas;
            spBinaryInputTargetMeas.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputTargetMeas.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputLabelMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_label_meas, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputLabelMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputLabelMeas.Adapter = adapterBinaryInputLabelMeas;
            spBinaryInputLabelMeas.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputLabelMeas.ItemSelected += Spinner_ItemSelected;

            adapterBinaryInputTypeMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_type_meas, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputTypeMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputTypeMeas.Adapter = adapterBinaryInputTypeMeas;
            spBinaryInputTypeMeas.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputTypeMeas.ItemSelected += Spinner_ItemSelected;

            // A separate adapter over the same hwConfig_binary_showAct array used for the
            // non-measurement show-actual spinner. The two spinners therefore list the same
            // entries without sharing an adapter object.
            adapterBinaryInputShowActMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.hwConfig_binary_showAct, Android.Resource.Layout.SimpleSpinnerItem);
            adapterBinaryInputShowActMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            spBinaryInputShowActualMeas.Adapter = adapterBinaryInputShowActMeas;
            spBinaryInputShowActualMeas.SetOnTouchListener(new MyTouchListener(this));
            spBinaryInputShowActualMeas.ItemSelected += Spinner_ItemSelected;

        }

        /// <summary>
        /// Brings the screen to its opening state after ConstructorInit. It wires the threshold
        /// field, tab buttons, binary rows and checkboxes, shows the voltage output tab, and loads
        /// stored data into each panel. It also sets the five status lights once from the
        /// controller's current state; nothing in this method updates them later.
        /// </summary>
        void InitApp()
        {
            // The threshold field reacts both to focus changes and to the keyboard's action key.
            // EditText_EditorAction clears focus on Done, so HardWareEntries_Focused also runs at
            // that point.
            edtBinaryThreshold.FocusChange += HardWareEntries_Focused;
            edtBinaryThreshold.EditorAction += EditText_EditorAction;

            // Starting view: only the voltage output card and the voltage/current image card are
            // visible. All binary input, binary output, measurement and current cards are hidden.
            cvVoltageOutput.Visibility = ViewStates.Visible;
            cvCurrentOutput.Visibility = ViewStates.Gone;
            cvBinaryOutput.Visibility = ViewStates.Gone;
            cvBinaryInput.Visibility = ViewStates.Gone;
            cvBinaryInputImage.Visibility = ViewStates.Gone;
            cvVoltageCurrentImage.Visibility = ViewStates.Visible;
            cvBinaryInputMeas.Visibility = ViewStates.Gone;
            cvBinaryInputImageMeas.Visibility = ViewStates.Gone;

            // Tab button backgrounds match the visible card. The voltage tab gets the selected
            // left-edge border and the other four get the plain middle border.
            btnVoltageOutput.SetBackgroundResource(Resource.Drawable.border_tabpage_left_select);
            btnCurrentOutput.SetBackgroundResource(Resource.Drawable.border_tabpage_middle);
            btnBinaryOutput.SetBackgroundResource(Resource.Drawable.border_tabpage_middle);
            btnBinaryInput.SetBackgroundResource(Resource.Drawable.border_tabpage_middle);
            btnBinaryInputMeasure.SetBackgroundResource(Resource.Drawable.border_tabpage_middle);

            // Picks index 2, the third entry of the hwConfigUnit array. This requires the adapter
            // from ConstructorInit to be attached already and to hold at least three items.
            spBinaryThresholdUnit.SetSelection(2);

            // All five tab buttons share Btn_Click, which receives the pressed button as sender.
            btnVoltageOutput.Click += Btn_Click;
            btnCurrentOutput.Click += Btn_Click;
            btnBinaryOutput.Click += Btn_Click;
            btnBinaryInput.Click += Btn_Click;
            btnBinaryInputMeasure.Click += Btn_Click;

            // All ten binary rows, lnBinary1 to lnBinary10, share LnBinary_Click.
            lnBinary1.Click += LnBinary_Click;
            lnBinary2.Click += LnBinary_Click;
            lnBinary3.Click += LnBinary_Click;
            lnBinary4.Click += LnBinary_Click;
            lnBinary5.Click += LnBinary_Click;
            lnBinary6.Click += LnBinary_Click;
            lnBinary7.Click += LnBinary_Click;
            lnBinary8.Click += LnBinary_Click;
            lnBinary9.Click += LnBinary_Click;
            lnBinary10.Click += LnBinary_Click;

            // Light Panel
            for (int i = 0; i < 8; i++)
            {
                // Called for indices 0 through 7, which is eight calls in total.
                pannelLight(i);    
            }

            // Fills the binary input panel for index 0 and the measurement panel for indices 8 and
            // 9. After that it fills the output, voltage and current panels and lights their
            // indicator panels.
            loadBinaryInputData(0);
            loadBinaryInputMeasData(8);
            loadBinaryInputMeasData(9);
            loadBinaryOutputData();
            loadVoltageOutputData();
            loadCurrentOutputData();
            VoltagePanelLight();
            CurrentPanelLight();
            BinOutPanelLight();

            // The checkbox handlers are attached only after the load calls above. So if those
            // loads set a checkbox's checked state, chActual_CheckedChange and
            // ChActualCurrent_CheckedChange are not triggered by it.
            chActualVoltageX1.CheckedChange += chActual_CheckedChange;
            chActualVoltageX2.CheckedChange += chActual_CheckedChange;
            chActualVoltageX3.CheckedChange += chActual_CheckedChange;
            chActualVoltageY1.CheckedChange += chActual_CheckedChange;

            // The six current checkboxes share one handler, and the four voltage checkboxes above
            // share another.
            chActualCurrentX1.CheckedChange += ChActualCurrent_CheckedChange;
            chActualCurrentX2.CheckedChange += ChActualCurrent_CheckedChange;
            chActualCurrentX3.CheckedChange += ChActualCurrent_CheckedChange;
            chActualCurrentY1.CheckedChange += ChActualCurrent_CheckedChange;
            chActualCurrentY2.CheckedChange += ChActualCurrent_CheckedChange;
            chActualCurrentY3.CheckedChange += ChActualCurrent_CheckedChange;

            // When the server is connected, the power, connected and main relay lights all show
            // yellow (#FFFF00). When it is not, the power light turns red and the other two turn
            // translucent black (#90000000).
            lnPowerLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Color.ParseColor("#FFFF00") : Color.ParseColor("#FF0000"));
            lnConnectedLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Color.ParseColor("#FFFF00") : Color.ParseColor("#90000000"));
            lnMainRelayLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Color.ParseColor("#FFFF00") : Color.ParseColor("#90000000"));
            // The error light is yellow whenever ErrorsListShow holds at least one entry. It is
            // translucent black when that list is empty.
            lnErrorLight.SetBackgroundColor(SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count == 0 ? Color.ParseColor("#90000000") : Color.ParseColor("#FFFF00"));
            // Lights the Vdc panel when the fourth voltage channel's Target converts to a nonzero
            // int. ChannelsForDTBL must have at least four entries, or the index throws. If Target
            // is a double, Convert.ToInt32 rounds to the nearest value: 0.4 stays dark and 0.6
            // lights the panel.
            lnVdcPanelLight.SetBackgroundColor(Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target) == 0 ? Color.ParseColor("#90000000") : Color.ParseColor("#FFFF00"));
        }


        /// <summary>
        /// Reacts only to the Done action; any other editor action does nothing here. The cast
        /// requires the sender to be an EditText, which holds for edtBinaryThreshold, the only
        /// field wired to this handler here.
        /// </summary>
        void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                EditText editText = (EditText)sender;
                // Focus is cleared before the keyboard is hidden, so the FocusChange handler sees
                // the field lose focus first.
                editText.ClearFocus();

                // The keyboard is hidden through the field's own window token, which works because
                // the field is still attached to the window.
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(editText.WindowToken, HideSoftInputFlags.None);
            }
        }



    }
}
