/*
 * Handles taps and spinner choices on the hardware configuration screen, and keeps the matching
 * card views, highlights and stored settings in step. Tab buttons decide which of eight card views
 * is visible, paint the chosen button orange and the other four black, and load that section's
 * data. Taps on binary input rows store the chosen row index in numberOfBinaryInputSelected or
 * numberOfBinaryInputMeasSelected, and Spinner_ItemSelected later uses those indices when it
 * saves. Output spinners reset any other spinner that holds the same non-zero item, then save; the
 * voltage handlers and Spinner_ItemSelected do nothing unless spinnerTouched is true.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.Master;
using QuareLia;
using MySystem;
using System;
using PelsaTro.SRC;
using PelsaTro.SRC.Activities.Splash;
using static PelsaTro.SRC.Activities.Splash.SplashActivity;
namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Picks one binary input row from the tapped layout's id: it records the row index,
        /// repaints the row backgrounds and loads that row's data. Rows 1 to 8 and rows 9 to 10
        /// form two separate groups, each with its own index field and its own highlight.
        /// </summary>
        private void LnBinary_Click(object sender, EventArgs e)
        {
            // _player.Start() runs before the id is checked, so it runs on every tap, including
            // taps whose id matches no case.
            _player.Start();
            // The sender is cast straight to LinearLayout, so this handler must only be attached
            // to LinearLayout views; any other sender type throws InvalidCastException here.
            switch (((LinearLayout)sender).Id)
            {
                // Rows 1 to 8 map to zero-based indices 0 to 7; for example, tapping lnBinary3
                // stores 2 and loads row 2.
                case Resource.Id.lnBinary1:
                    numberOfBinaryInputSelected = 0;
                    // Exactly one of the eight rows gets the orange background and the other seven
                    // get black, so the highlight always matches numberOfBinaryInputSelected.
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    // The field is set before loading, so any later save through
                    // Spinner_ItemSelected writes to the row now on screen.
                    loadBinaryInputData(0);
                    break;
                case Resource.Id.lnBinary2:
                    numberOfBinaryInputSelected = 1;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(1);
                    break;
                case Resource.Id.lnBinary3:
                    numberOfBinaryInputSelected = 2;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(2);
                    break;
                case Resource.Id.lnBinary4:
                    numberOfBinaryInputSelected = 3;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(3);
                    break;
                case Resource.Id.lnBinary5:
                    numberOfBinaryInputSelected = 4;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(4);
                    break;
                case Resource.Id.lnBinary6:
                    numberOfBinaryInputSelected = 5;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(5);
                    break;
                case Resource.Id.lnBinary7:
                    numberOfBinaryInputSelected = 6;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(6);
                    break;
                case Resource.Id.lnBinary8:
                    numberOfBinaryInputSelected = 7;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    loadBinaryInputData(7);
                    break;
                // Rows 9 and 10 continue the numbering as indices 8 and 9 rather than 0 and 1, and
                // they go into numberOfBinaryInputMeasSelected, so tapping them leaves
                // numberOfBinaryInputSelected unchanged.
                case Resource.Id.lnBinary9:
                    numberOfBinaryInputMeasSelected = 8;
                    // Only rows 9 and 10 are repainted here, so the orange highlight on rows 1 to
                    // 8 stays as it was, and the reverse holds for those rows.
                    lnBinary9.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary10.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputMeasData(8);
                    break;
                case Resource.Id.lnBinary10:
                    numberOfBinaryInputMeasSelected = 9;
                    lnBinary9.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary10.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    loadBinaryInputMeasData(9);
                    break;
                // An unmatched id changes no index, highlight or data.
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches the visible configuration section from the tapped tab button. Each case sets
        /// all eight card views explicitly, so the result does not depend on which section was
        /// shown before. It then highlights the sender, blackens the other four tab buttons and
        /// loads the section's data.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            // The sender is cast to Button, so this handler must only receive Button views; the
            // cast object is used to set the highlight on the tapped button itself.
            Button _btn = (Button)sender;
            _player.Start();
            switch (_btn.Id)
            {
                // The current and voltage tabs both show cvVoltageCurrentImage; only the data card
                // differs between them.
                case Resource.Id.btnCurrentOutput:
                    cvVoltageOutput.Visibility = ViewStates.Gone;
                    cvCurrentOutput.Visibility = ViewStates.Visible;
                    cvBinaryOutput.Visibility = ViewStates.Gone;
                    cvBinaryInput.Visibility = ViewStates.Gone;
                    cvBinaryInputImage.Visibility = ViewStates.Gone;
                    cvVoltageCurrentImage.Visibility = ViewStates.Visible;
                    cvBinaryInputMeas.Visibility = ViewStates.Gone;
                    cvBinaryInputImageMeas.Visibility = ViewStates.Gone;
                    // _btn is btnCurrentOutput in this case, so only the other four tab buttons
                    // need to be set black.
                    _btn.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    btnVoltageOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);                    
                    btnBinaryOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInputMeasure.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    // The current output card has no row selection, so it is loaded without an
                    // index.
                    loadCurrentOutputData();
                    break;
                // Opening the binary input tab always starts at row 1, whatever row was chosen on
                // the previous visit.
                case Resource.Id.btnBinaryInput:
                    cvVoltageOutput.Visibility = ViewStates.Gone;
                    cvCurrentOutput.Visibility = ViewStates.Gone;
                    cvBinaryOutput.Visibility = ViewStates.Gone;
                    cvBinaryInput.Visibility = ViewStates.Visible;
                    cvBinaryInputImage.Visibility = ViewStates.Visible;
                    cvVoltageCurrentImage.Visibility = ViewStates.Gone;
                    cvBinaryInputMeas.Visibility = ViewStates.Gone;
                    cvBinaryInputImageMeas.Visibility = ViewStates.Gone;
                    _btn.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    btnVoltageOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnCurrentOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInputMeasure.SetBackgroundResource(Resource.Drawable.TouchBlackX1);                    
                    // This repeats the lnBinary1 branch of LnBinary_Click without its
                    // _player.Start() call: index 0, row 1 orange, rows 2 to 8 black, then row 0
                    // loaded.
                    numberOfBinaryInputSelected = 0;
                    lnBinary1.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary2.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary3.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary4.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary5.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary6.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary7.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    lnBinary8.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputData(0);
                    break;
                // The measurement tab shows its own pair of cards and starts at row 9, which has
                // index 8.
                case Resource.Id.btnBinaryInputMeasure:
                    cvVoltageOutput.Visibility = ViewStates.Gone;
                    cvCurrentOutput.Visibility = ViewStates.Gone;
                    cvBinaryOutput.Visibility = ViewStates.Gone;
                    cvBinaryInput.Visibility = ViewStates.Gone;
                    cvBinaryInputImage.Visibility = ViewStates.Gone;
                    cvVoltageCurrentImage.Visibility = ViewStates.Gone;
                    cvBinaryInputMeas.Visibility = ViewStates.Visible;
                    cvBinaryInputImageMeas.Visibility = ViewStates.Visible;
                    _btn.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    btnBinaryInput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnVoltageOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnCurrentOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    // 8 is the index used for lnBinary9 in LnBinary_Click, so the stored index,
                    // the orange row and the loaded data agree.
                    numberOfBinaryInputMeasSelected = 8;
                    lnBinary9.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    lnBinary10.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryInputMeasData(8);
                    break;
                // The voltage tab shares cvVoltageCurrentImage with the current tab and loads its
                // data without an index.
                case Resource.Id.btnVoltageOutput:
                    cvVoltageOutput.Visibility = ViewStates.Visible;
                    cvCurrentOutput.Visibility = ViewStates.Gone;
                    cvBinaryOutput.Visibility = ViewStates.Gone;
                    cvBinaryInput.Visibility = ViewStates.Gone;
                    cvBinaryInputImage.Visibility = ViewStates.Gone;
                    cvVoltageCurrentImage.Visibility = ViewStates.Visible;
                    cvBinaryInputMeas.Visibility = ViewStates.Gone;
                    cvBinaryInputImageMeas.Visibility = ViewStates.Gone;
                    _btn.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    btnCurrentOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInputMeasure.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadVoltageOutputData();
                    break;
                // The binary output tab is the only section that shows no image card; all seven
                // other cards are set to Gone.
                case Resource.Id.btnBinaryOutput:
                    cvVoltageOutput.Visibility = ViewStates.Gone;
                    cvCurrentOutput.Visibility = ViewStates.Gone;
                    cvBinaryOutput.Visibility = ViewStates.Visible;
                    cvBinaryInput.Visibility = ViewStates.Gone;
                    cvBinaryInputImage.Visibility = ViewStates.Gone;
                    cvVoltageCurrentImage.Visibility = ViewStates.Gone;
                    cvBinaryInputMeas.Visibility = ViewStates.Gone;
                    cvBinaryInputImageMeas.Visibility = ViewStates.Gone;
                    _btn.SetBackgroundResource(Resource.Drawable.TouchOrangeX1);
                    btnVoltageOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnCurrentOutput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInput.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    btnBinaryInputMeasure.SetBackgroundResource(Resource.Drawable.TouchBlackX1);
                    loadBinaryOutputData();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keeps the chosen non-zero target of output 1 from also being used by outputs 2 to 4,
        /// then mirrors the target into label 1 and saves. Item 0 is exempt from the check, so any
        /// number of outputs may share it.
        /// </summary>
        private void SpinnerBinOut1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The else-if chain resets at most one other output: the first match in the order 2,
            // 3, 4. Later matches are left alone in that call.
            if (spBinaryOutputTarget1.SelectedItemId == spBinaryOutputTarget2.SelectedItemId && spBinaryOutputTarget1.SelectedItemId != 0)
            {
                // The other output's target and label both go back to item 0. On Android, changing
                // a selection in code can raise that spinner's own ItemSelected handler; with item
                // 0 it finds no duplicate, so it only mirrors and saves again.
                spBinaryOutputTarget2.SetSelection(0);
                spBinaryOutputLabel2.SetSelection(0);
            }
            else if (spBinaryOutputTarget1.SelectedItemId == spBinaryOutputTarget3.SelectedItemId && spBinaryOutputTarget1.SelectedItemId != 0)
            {
                spBinaryOutputTarget3.SetSelection(0);
                spBinaryOutputLabel3.SetSelection(0);
            }
            else if (spBinaryOutputTarget1.SelectedItemId == spBinaryOutputTarget4.SelectedItemId && spBinaryOutputTarget1.SelectedItemId != 0)
            {
                spBinaryOutputTarget4.SetSelection(0);
                spBinaryOutputLabel4.SetSelection(0);
            }
            // The target's item id is used directly as the label's position, so the two lists are
            // paired by index. For example, if target 1 picks item 3 while target 2 already holds
            // 3, then target 2 and label 2 go to 0, label 1 goes to 3, and the data is saved.
            spBinaryOutputLabel1.SetSelection((int)spBinaryOutputTarget1.SelectedItemId);
            // The save runs on every call, whether or not a duplicate was found.
            saveBinaryOutputData();
        }

        /// <summary>
        /// Same rule as output 1, from output 2's side: outputs 1, 3 and 4 are checked in that
        /// order, and at most one is reset.
        /// </summary>
        private void SpinnerBinOut2_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spBinaryOutputTarget2.SelectedItemId == spBinaryOutputTarget1.SelectedItemId && spBinaryOutputTarget2.SelectedItemId != 0)
            {
                spBinaryOutputTarget1.SetSelection(0);
                spBinaryOutputLabel1.SetSelection(0);
            }
            else if (spBinaryOutputTarget2.SelectedItemId == spBinaryOutputTarget3.SelectedItemId && spBinaryOutputTarget2.SelectedItemId != 0)
            {
                spBinaryOutputTarget3.SetSelection(0);
                spBinaryOutputLabel3.SetSelection(0);
            }
            else if (spBinaryOutputTarget2.SelectedItemId == spBinaryOutputTarget4.SelectedItemId && spBinaryOutputTarget2.SelectedItemId != 0)
            {
                spBinaryOutputTarget4.SetSelection(0);
                spBinaryOutputLabel4.SetSelection(0);
            }
            // Label 2 follows target 2 by position, as in the output 1 handler.
            spBinaryOutputLabel2.SetSelection((int)spBinaryOutputTarget2.SelectedItemId);
            saveBinaryOutputData();
        }

        /// <summary>
        /// Same rule from output 3's side: outputs 1, 2 and 4 are checked in that order, and only
        /// the first match is reset.
        /// </summary>
        private void SpinnerBinOut3_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spBinaryOutputTarget3.SelectedItemId == spBinaryOutputTarget1.SelectedItemId && spBinaryOutputTarget3.SelectedItemId != 0)
            {
                spBinaryOutputTarget1.SetSelection(0);
                spBinaryOutputLabel1.SetSelection(0);
            }
            else if (spBinaryOutputTarget3.SelectedItemId == spBinaryOutputTarget2.SelectedItemId && spBinaryOutputTarget3.SelectedItemId != 0)
            {
                spBinaryOutputTarget2.SetSelection(0);
                spBinaryOutputLabel2.SetSelection(0);
            }
            else if (spBinaryOutputTarget3.SelectedItemId == spBinaryOutputTarget4.SelectedItemId && spBinaryOutputTarget3.SelectedItemId != 0)
            {
                spBinaryOutputTarget4.SetSelection(0);
                spBinaryOutputLabel4.SetSelection(0);
            }
            spBinaryOutputLabel3.SetSelection((int)spBinaryOutputTarget3.SelectedItemId);
            saveBinaryOutputData();
        }

        /// <summary>
        /// Same rule as the other binary outputs.
        /// </summary>
        private void SpinnerBinOut4_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Outputs 1, 2 and 3 are checked in that order, and the else-if chain stops at the
            // first match.
            if (spBinaryOutputTarget4.SelectedItemId == spBinaryOutputTarget1.SelectedItemId && spBinaryOutputTarget4.SelectedItemId != 0)
            {
                spBinaryOutputTarget1.SetSelection(0);
                spBinaryOutputLabel1.SetSelection(0);
            }
            else if (spBinaryOutputTarget4.SelectedItemId == spBinaryOutputTarget2.SelectedItemId && spBinaryOutputTarget4.SelectedItemId != 0)
            {
                spBinaryOutputTarget2.SetSelection(0);
                spBinaryOutputLabel2.SetSelection(0);
            }
            else if (spBinaryOutputTarget4.SelectedItemId == spBinaryOutputTarget3.SelectedItemId && spBinaryOutputTarget4.SelectedItemId != 0)
            {
                spBinaryOutputTarget3.SetSelection(0);
                spBinaryOutputLabel3.SetSelection(0);
            }
            spBinaryOutputLabel4.SetSelection((int)spBinaryOutputTarget4.SelectedItemId);
            saveBinaryOutputData();
        }

        /// <summary>
        /// A voltage channel choice may appear on only one of X1, X2, X3 and Y1. The rule holds
        /// only for the 4 x 150 V output type, the one that shows all four; other types let channels
        /// repeat.
        /// </summary>
        private void SpinnerVX1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // When spinnerTouched is not true the whole handler is skipped, so the choice is
            // neither checked for duplicates nor saved.
            if (spinnerTouched == true)
            {
                // For any other AnalogVoltageOutputType the duplicate checks are skipped, but
                // saveVoltageOutputData still runs.
                if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType == AnalogVoltageOutputTypes._0_4x150V_60VA)
                {
                    // Unlike the binary output handlers, these are separate if statements rather
                    // than an else-if chain, so every other channel holding the same non-zero item
                    // is reset. For example, if X1 picks item 2 while X3 and Y1 both hold 2, both
                    // are set to 0.
                    if (spVoltageX1.SelectedItemId == spVoltageX2.SelectedItemId && spVoltageX1.SelectedItemId != 0)
                    {
                        spVoltageX2.SetSelection(0);
                        // Each reset channel also has its paired chActualVoltage check box
                        // unchecked, so the box does not stay on for a channel whose choice was
                        // cleared.
                        chActualVoltageX2.Checked = false;
                    }
                    if (spVoltageX1.SelectedItemId == spVoltageX3.SelectedItemId && spVoltageX1.SelectedItemId != 0)
                    {
                        spVoltageX3.SetSelection(0);
                        chActualVoltageX3.Checked = false;
                    }
                    if (spVoltageX1.SelectedItemId == spVoltageY1.SelectedItemId && spVoltageX1.SelectedItemId != 0)
                    {
                        spVoltageY1.SetSelection(0);
                        chActualVoltageY1.Checked = false;
                    }
                }
                // Runs for every touched selection, after any duplicates are cleared, so the saved
                // data reflects the resets.
                saveVoltageOutputData();
            }
        }

        /// <summary>
        /// Same rule from X2's side: X1, X3 and Y1 are each checked separately, and each reset also
        /// unchecks its check box.
        /// </summary>
        private void SpinnerVX2_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerTouched == true)
            {
                if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType == AnalogVoltageOutputTypes._0_4x150V_60VA)
                {
                    if (spVoltageX2.SelectedItemId == spVoltageX1.SelectedItemId && spVoltageX2.SelectedItemId != 0)
                    {
                        spVoltageX1.SetSelection(0);
                        chActualVoltageX1.Checked = false;
                    }
                    if (spVoltageX2.SelectedItemId == spVoltageX3.SelectedItemId && spVoltageX2.SelectedItemId != 0)
                    {
                        spVoltageX3.SetSelection(0);
                        chActualVoltageX3.Checked = false;
                    }
                    if (spVoltageX2.SelectedItemId == spVoltageY1.SelectedItemId && spVoltageX2.SelectedItemId != 0)
                    {
                        spVoltageY1.SetSelection(0);
                        chActualVoltageY1.Checked = false;
                    }
                }
                saveVoltageOutputData();
            }
        }

        /// <summary>
        /// Same rule from X3's side: X1, X2 and Y1 are each checked separately.
        /// </summary>
        private void SpinnerVX3_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerTouched == true)
            {
                if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType == AnalogVoltageOutputTypes._0_4x150V_60VA)
                {
                    if (spVoltageX3.SelectedItemId == spVoltageX1.SelectedItemId && spVoltageX3.SelectedItemId != 0)
                    {
                        spVoltageX1.SetSelection(0);
                        chActualVoltageX1.Checked = false;
                    }
                    if (spVoltageX3.SelectedItemId == spVoltageX2.SelectedItemId && spVoltageX3.SelectedItemId != 0)
                    {
                        spVoltageX2.SetSelection(0);
                        chActualVoltageX2.Checked = false;
                    }
                    if (spVoltageX3.SelectedItemId == spVoltageY1.SelectedItemId && spVoltageX3.SelectedItemId != 0)
                    {
                        spVoltageY1.SetSelection(0);
                        chActualVoltageY1.Checked = false;
                    }
                }
                saveVoltageOutputData();
            }

        }

        /// <summary>
        /// Same rule from Y1's side: X1, X2 and X3 are each checked separately.
        /// </summary>
        private void SpinnerVY1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerTouched == true)
            {
                if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType == AnalogVoltageOutputTypes._0_4x150V_60VA)
                {
                    if (spVoltageY1.SelectedItemId == spVoltageX1.SelectedItemId && spVoltageY1.SelectedItemId != 0)
                    {
                        spVoltageX1.SetSelection(0);
                        chActualVoltageX1.Checked = false;
                    }
                    if (spVoltageY1.SelectedItemId == spVoltageX2.SelectedItemId && spVoltageY1.SelectedItemId != 0)
                    {
                        spVoltageX2.SetSelection(0);
                        chActualVoltageX2.Checked = false;
                    }
                    if (spVoltageY1.SelectedItemId == spVoltageX3.SelectedItemId && spVoltageY1.SelectedItemId != 0)
                    {
                        spVoltageX3.SetSelection(0);
                        chActualVoltageX3.Checked = false;
                    }
                }
                saveVoltageOutputData();
            }
        }

        /// <summary>
        /// A shared handler for the other spinners. It resets the binary threshold text when the
        /// value is too high for the chosen input type, then saves every section, whichever spinner
        /// raised the event.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerTouched == true)
            {
                // The threshold text is converted with the selected unit, then compared with a
                // per-type limit: type 1 above 188 becomes "50", type 2 above 30 becomes "10", and
                // type 3 above 4.5 becomes "1". For example, type 2 with a value that converts to
                // 45 gets "10". The unit spinner is not changed, so the new text is read in the
                // unit already selected. Other type ids keep their text.
                if (spBinaryInputType.SelectedItemId == 1 && changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 188)
                    edtBinaryThreshold.Text = "50";
                else if (spBinaryInputType.SelectedItemId == 2 && changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 30)
                    edtBinaryThreshold.Text = "10";
                else if (spBinaryInputType.SelectedItemId == 3 && changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 4.5)
                    edtBinaryThreshold.Text = "1";

                // Binary input and measurement data are saved to the rows held in
                // numberOfBinaryInputSelected and numberOfBinaryInputMeasSelected. Those indices
                // must match the rows on screen, which is why the click handlers set them before
                // loading.
                saveBinaryInputData(numberOfBinaryInputSelected);
                saveBinaryInputMeasData(numberOfBinaryInputMeasSelected);
                saveBinaryOutputData();
                saveVoltageOutputData();
                // All five sections are saved on each touched selection, even when the event came
                // from a spinner in only one of them.
                saveCurrentOutputData();
            }
        }
    }
}
