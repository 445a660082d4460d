/*
 * Sets which cards, labels and per-channel voltage rows of the step detail bottom sheet are shown,
 * based on the selected step's frame type and on the configured analog voltage output hardware.
 * UpdateView reads the frame at CurrentFrameIndex in OwnerController.TestNear.FrameList and
 * switches the crd* cards, the tv* titles and the timeout controls. VoltageHardware reads
 * OwnerController.HardwareData.AnalogOutputConfig.Voltage and hides or shows the six ln* rows kept
 * for each voltage channel. The two methods work independently, and neither reads what the other
 * set, so a caller that needs both must call both.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using LorroVan.AMProSequencer;
using LorroVan.Master;
using QuareLia;
using Java.Lang;
using Syncfusion.Pdf.Graphics;
using System;
using System.Timers;
using Syncfusion.Pdf;
using Boolean = System.Boolean;
using Char = System.Char;
using Double = System.Double;
using Environment = Android.OS.Environment;
using Enum = System.Enum;
using Exception = Java.Lang.Exception;
using String = System.String;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : Android.Support.Design.Widget.BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Applies the layout for the selected step's frame type. Each case sets the three card
        /// titles, the visibility of most cards and whether the timeout controls are enabled. A
        /// card that a case does not assign keeps the visibility it already had, so the result can
        /// depend on the frame type shown before.
        /// </summary>
        private void UpdateView()
        {
            // The first step (index 0) has no earlier state to start from, so this option appears
            // only from the second step on. For example, index 0 gives Gone and index 2 gives
            // Visible.
            chStartFromThisState.Visibility = CurrentFrameIndex > 0 ? ViewStates.Visible : ViewStates.Gone;

            // CurrentFrameIndex must be a valid index into FrameList before this runs. The frame's
            // Type alone picks the layout.
            switch (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type)
            {
                // A Normal step shows only the start card, titled for the analog output channels.
                // It keeps the timeout checkbox, value and unit editable.
                case FrameType.Normal:
                    tvStart.Text = "Analog Output Channels";
                    tvStep.Text = "Step Value";
                    tvReset.Text = "Reset Value";

                    // For a Normal step, the continuous-frequency option follows the same rule as
                    // "start from this state" and is hidden on the first step.
                    chContiunuseFreq.Visibility = CurrentFrameIndex > 0 ? ViewStates.Visible : ViewStates.Gone;
                    crdContinuiousRampSetting.Visibility = ViewStates.Gone;
                    crdStart.Visibility = ViewStates.Visible;
                    crdStep.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Gone;
                    crdFinal.Visibility = ViewStates.Gone;
                    crdReset.Visibility = ViewStates.Gone;
                    crdRampDescription.Visibility = ViewStates.Gone;
                    crdStepRampSetting.Visibility = ViewStates.Gone;
                    crdTransientSetting.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    crdSamplingRate.Visibility = ViewStates.Gone;
                    crdTrimTime.Visibility = ViewStates.Gone;
                    chTimeOut.Enabled = true;
                    edtTimeOut.Enabled = true;
                    spTimeOutUnit.Enabled = true;
                    break;

                // A step ramp shows the start, step, offset, final and step-ramp setting cards,
                // and the continuous-frequency option on every step, including the first.
                // crdRampDescription is not assigned in this case.
                case FrameType.StepRamp:
                    tvStart.Text = "Start Value";
                    tvStep.Text = "Step Value";
                    tvReset.Text = "Reset Value";

                    chContiunuseFreq.Visibility = ViewStates.Visible;
                    crdContinuiousRampSetting.Visibility = ViewStates.Gone;
                    crdStart.Visibility = ViewStates.Visible;
                    crdStep.Visibility = ViewStates.Visible;
                    crdOffset.Visibility = ViewStates.Visible;
                    crdFinal.Visibility = ViewStates.Visible;
                    crdStepRampSetting.Visibility = ViewStates.Visible;

                    // The reset card follows chEnableReset as it stands when UpdateView runs. A
                    // later change to the checkbox only shows up here after UpdateView runs again.
                    crdReset.Visibility = chEnableReset.Checked ? ViewStates.Visible : ViewStates.Gone;

                    crdTransientSetting.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    crdSamplingRate.Visibility = ViewStates.Gone;
                    crdTrimTime.Visibility = ViewStates.Gone;
                    // For step ramps, the timeout checkbox, value and unit unit are all disabled.
                    // Their values are left unchanged.
                    chTimeOut.Enabled = false;
                    edtTimeOut.Enabled = false;
                    spTimeOutUnit.Enabled = false;
                    break;

                // A harmonic step reuses the step and reset cards, retitling them "Free-Order
                // Harmonic #1" and "#2".
                case FrameType.Harmonic:
                    tvStart.Text = "Analog Output Channels";
                    tvStep.Text = "Free-Order Harmonic #1";
                    tvReset.Text = "Free-Order Harmonic #2";

                    chContiunuseFreq.Visibility = ViewStates.Gone;
                    crdContinuiousRampSetting.Visibility = ViewStates.Gone;
                    crdStart.Visibility = ViewStates.Visible;
                    crdStep.Visibility = ViewStates.Visible;
                    crdStepRampSetting.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Gone;
                    crdRampDescription.Visibility = ViewStates.Gone;
                    crdFinal.Visibility = ViewStates.Gone;
                    // In the harmonic layout, the reset card always holds the second harmonic
                    // entry, so it is shown whatever chEnableReset says.
                    crdReset.Visibility = ViewStates.Visible;
                    crdTransientSetting.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    crdSamplingRate.Visibility = ViewStates.Gone;
                    crdTrimTime.Visibility = ViewStates.Gone;
                    chTimeOut.Enabled = true;
                    edtTimeOut.Enabled = true;
                    spTimeOutUnit.Enabled = true;
                    break;

                // A transient step hides every start, ramp and reset card and shows the four
                // transient cards: setting, table, sampling rate and trim time. The timeout
                // controls are disabled.
                case FrameType.Transient:
                    tvStart.Text = "Analog Output Channels";
                    tvStep.Text = "Step Value";
                    tvReset.Text = "Reset Value";

                    chContiunuseFreq.Visibility = ViewStates.Gone;
                    crdContinuiousRampSetting.Visibility = ViewStates.Gone;
                    crdStep.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Gone;
                    crdRampDescription.Visibility = ViewStates.Gone;
                    crdFinal.Visibility = ViewStates.Gone;
                    crdReset.Visibility = ViewStates.Gone;
                    crdStart.Visibility = ViewStates.Gone;
                    crdStepRampSetting.Visibility = ViewStates.Gone;

                    crdTransientSetting.Visibility = ViewStates.Visible;
                    crdTransientTable.Visibility = ViewStates.Visible;
                    crdSamplingRate.Visibility = ViewStates.Visible;
                    crdTrimTime.Visibility = ViewStates.Visible;
                    chTimeOut.Enabled = false;
                    edtTimeOut.Enabled = false;
                    spTimeOutUnit.Enabled = false;

                    // ShowFileName is called only for transient frames, after the transient cards
                    // have been made visible.
                    ShowFileName();
                    break;

                // A continuous ramp shows the continuous-ramp setting, start, offset and final
                // cards, and hides the step card and the step-ramp setting card.
                case FrameType.ContinuousRamp:
                    tvStart.Text = "Start Value";
                    tvStep.Text = "Step Value";
                    tvReset.Text = "Reset Value";

                    chContiunuseFreq.Visibility = ViewStates.Gone;
                    crdContinuiousRampSetting.Visibility = ViewStates.Visible;
                    crdStart.Visibility = ViewStates.Visible;
                    crdStepRampSetting.Visibility = ViewStates.Gone;
                    crdStep.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Visible;
                    crdRampDescription.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Visible;
                    crdFinal.Visibility = ViewStates.Visible;
                    crdReset.Visibility = ViewStates.Gone;
                    crdTransientSetting.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    crdSamplingRate.Visibility = ViewStates.Gone;
                    crdTrimTime.Visibility = ViewStates.Gone;
                    // Here the timeout checkbox is disabled while the timeout value and its unit
                    // stay editable. Continuous ramp is the only case shown that splits these
                    // three controls.
                    chTimeOut.Enabled = false;
                    edtTimeOut.Enabled = true;
                    spTimeOutUnit.Enabled = true;
                    break;

                // A Quick step assigns only the cards listed below. crdStart, crdStep, crdFinal,
                // crdReset and crdStepRampSetting keep their earlier visibility.
                case FrameType.Quick:
                    tvStart.Text = "Analog Output Channels";
                    tvStep.Text = "Step Value";
                    tvReset.Text = "Reset Value";

                    crdContinuiousRampSetting.Visibility = ViewStates.Gone;
                    chContiunuseFreq.Visibility = ViewStates.Gone;
                    crdRampDescription.Visibility = ViewStates.Gone;
                    crdOffset.Visibility = ViewStates.Gone;
                    crdTransientSetting.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    crdSamplingRate.Visibility = ViewStates.Gone;
                    crdTrimTime.Visibility = ViewStates.Gone;
                    chTimeOut.Enabled = false;
                    edtTimeOut.Enabled = false;
                    spTimeOutUnit.Enabled = false;
                    break;

                // Any other frame type changes nothing here, apart from the start-from-this-state
                // checkbox set above.
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides or shows the voltage rows for channels Va1, Va2, Va3 and Vb1 on every card that
        /// holds per-channel values. Each channel has six rows: the main row and its Step, Final,
        /// Reset, Offset and TransientTable rows. For the third channel, the Final and Offset rows
        /// are lnVaBadFinal and lnVaBadOffset.
        /// </summary>
        private void VoltageHardware()
        {
            // The switch has no default, so an output type not listed below leaves all rows as
            // they were.
            switch (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                // The four-channel hardware maps ChannelsForDTBL entries 0 to 3 to Va1, Va2, Va3
                // and Vb1 in that order, so the list needs at least four entries here. Each
                // channel's six rows follow only that entry's Target.
                case AnalogVoltageOutputTypes._0_4x150V_60VA:
                    // A row is Gone when its channel's Target, cast to AnalogOutputV, equals
                    // Not_Used, and Visible for any other target.
                    lnVa1.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Step.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Final.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Reset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Offset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1TransientTable.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 1 drives all six Va2 rows. For example, if ChannelsForDTBL[1].Target
                    // is Not_Used, every Va2 row is hidden, while Va1, Va3 and Vb1 still depend on
                    // their own entries.
                    lnVa2.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2Step.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2Final.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2Reset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2Offset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2TransientTable.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 2 drives the third channel's rows, including lnVaBadFinal and
                    // lnVaBadOffset, which take the place of Va3 Final and Offset rows.
                    lnVa3.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa3Step.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVaBadFinal.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa3Reset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVaBadOffset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa3TransientTable.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 3 drives the six Vb1 rows. This is the last channel read in the
                    // four-channel case.
                    lnVb1.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1Step.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1Final.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1Reset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1Offset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1TransientTable.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    break;

                // The three single-output types share one layout. Only ChannelsForDTBL[0] is read,
                // so the list needs just one entry here, and Va1's rows follow its Target as in
                // the four-channel case.
                case AnalogVoltageOutputTypes._1_1x150V_120VA:
                case AnalogVoltageOutputTypes._2_1x300V_120VA:
                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    lnVa1.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Step.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Final.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Reset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Offset.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1TransientTable.Visibility = ((AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used) ? ViewStates.Gone : ViewStates.Visible;

                    // With a single output, the Va2, Va3 and Vb1 rows are hidden whatever their
                    // ChannelsForDTBL entries hold, because no entry past index 0 is read.
                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa2Step.Visibility = ViewStates.Gone;
                    lnVa2Final.Visibility = ViewStates.Gone;
                    lnVa2Reset.Visibility = ViewStates.Gone;
                    lnVa2Offset.Visibility = ViewStates.Gone;
                    lnVa2TransientTable.Visibility = ViewStates.Gone;

                    lnVa3.Visibility = ViewStates.Gone;
                    lnVa3Step.Visibility = ViewStates.Gone;
                    lnVaBadFinal.Visibility = ViewStates.Gone;
                    lnVa3Reset.Visibility = ViewStates.Gone;
                    lnVaBadOffset.Visibility = ViewStates.Gone;
                    lnVa3TransientTable.Visibility = ViewStates.Gone;

                    lnVb1.Visibility = ViewStates.Gone;
                    lnVb1Step.Visibility = ViewStates.Gone;
                    lnVb1Final.Visibility = ViewStates.Gone;
                    lnVb1Reset.Visibility = ViewStates.Gone;
                    lnVb1Offset.Visibility = ViewStates.Gone;
                    lnVb1TransientTable.Visibility = ViewStates.Gone;
                    break;

                // With no voltage output configured, all 24 voltage rows are hidden and no
                // ChannelsForDTBL entry is read.
                case AnalogVoltageOutputTypes._6_NotUsed:
                    lnVa1.Visibility = ViewStates.Gone;
                    lnVa1Step.Visibility = ViewStates.Gone;
                    lnVa1Final.Visibility = ViewStates.Gone;
                    lnVa1Reset.Visibility = ViewStates.Gone;
                    lnVa1Offset.Visibility = ViewStates.Gone;
                    lnVa1TransientTable.Visibility = ViewStates.Gone;

                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa2Step.Visibility = ViewStates.Gone;
                    lnVa2Final.Visibility = ViewStates.Gone;
                    lnVa2Reset.Visibility = ViewStates.Gone;
                    lnVa2Offset.Visibility = ViewStates.Gone;
                    lnVa2TransientTable.Visibility = ViewStates.Gone;

                    lnVa3.Visibility = ViewStates.Gone;
                    lnVa3Step.Visibility = ViewStates.Gone;
                    lnVaBadFinal.Visibility = ViewStates.Gone;
                    lnVa3Reset.Visibility = ViewStates.Gone;
                    lnVaBadOffset.Visibility = ViewStates.Gone;
                    lnVa3TransientTable.Visibility = ViewStates.Gone;

                    lnVb1.Visibility = ViewStates.Gone;
                    lnVb1Step.Visibility = ViewStates.Gone;
                    lnVb1Final.Visibility = ViewStates.Gone;
                    lnVb1Reset.Visibility = ViewStates.Gone;
                    lnVb1Offset.Visibility = ViewStates.Gone;
                    lnVb1TransientTable.Visibility = ViewStates.Gone;
                    break;
            }
        }
    }
}
