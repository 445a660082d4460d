/*
 * Fills the table view's widgets from one frame of the owner controller's test, chosen by
 * CurrentFrameIndex. LoadData first refreshes the whole view when no test is running, then matches
 * the frame type with the type spinner in both directions. It then copies channel amplitudes,
 * phases and frequencies, the timeout, the frequency link flag, binary output states and binary
 * input trip times into the controls. For Transient frames it also shows the scale factors of the
 * recorded waveform. Every read indexes FrameList with CurrentFrameIndex, so that index must be
 * valid before the call.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using LorroVan.AMProSequencer;
using QuareLia;
using Android.Runtime;
using Plugin.FilePicker.Abstractions;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Pushes the current frame's data into the views; it does not read the edit boxes back.
        /// Data is read through both OwnerController and SplashActivity.OwnerController. FragList
        /// must hold at least one element, because every channel value except Va1's amplitude comes
        /// from FragList[0].
        /// </summary>
        public void LoadData()
        {
            // Only the full view refresh depends on the test state; while a test runs, the field
            // values below are still rewritten.
            if (!OwnerController.IsTestRunning)
            {
                UpdateView();
            }
            // The spinner positions must keep this order: 0 Normal, 1 StepRamp, 2 ContinuousRamp, 3
            // Harmonic, 4 Transient, 5 Quick. The switch below maps the same positions back, so
            // reordering the spinner items means changing both switches. A type with no case
            // leaves the spinner where it was.
            switch (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type)
            {
                case FrameType.Normal:
                    spStateType.SetSelection(0);
                    break;
                case FrameType.StepRamp:
                    spStateType.SetSelection(1);
                    break;
                case FrameType.ContinuousRamp:
                    spStateType.SetSelection(2);
                    break;
                case FrameType.Harmonic:
                    spStateType.SetSelection(3);
                    break;
                case FrameType.Transient:
                    spStateType.SetSelection(4);
                    break;
                case FrameType.Quick:
                    spStateType.SetSelection(5);
                    break;
            }
            // Reads back the spinner just set and calls ChangeType with the matching type. This
            // depends on the adapter's item id being equal to the position chosen above. Example:
            // a Harmonic frame gets SetSelection(3), SelectedItemId then reads 3, and
            // ChangeType(FrameType.Harmonic) runs. For the six listed types, the frame therefore
            // receives its own type again.
            switch (spStateType.SelectedItemId)
            {
                case 0:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Normal);
                    break;
                case 1:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.StepRamp);
                    break;
                case 2:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.ContinuousRamp);
                    break;
                case 3:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Harmonic);
                    break;
                case 4:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Transient);
                    break;
                case 5:
                    SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Quick);
                    break;
            }
            // Runs only after ChangeType, so whatever the type change did to the frame is already
            // in place when the analog output mode is updated.
            UpdateAnalogOutputMode();
            // Both icons follow the same IsPrimary flag. When it is true, the star shows checked
            // and the lock shows closed. When it is false, the star is empty and the lock is open.
            imgPrimaryValue.SetImageResource(SplashActivity.OwnerController.IsPrimary ? Resource.Drawable.ic_check_star_border_18_px : Resource.Drawable.ic_star_border_18_px);
            imgSecondaryValue.SetImageResource(SplashActivity.OwnerController.IsPrimary ? Resource.Drawable.ic_lock_outline_18_px : Resource.Drawable.ic_lockOpen_outline_18_px);
            // The load helper pairs an edit box with its unit spinner and is given the base unit
            // string ("V", "A", "Hz" or "s"). Phases have no unit spinner, so their raw double is
            // written straight into the text with the current culture's formatting.
            load(edtVa1Amp, spVa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1AmplitudeDoub, "V");
            edtVa1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1PhaseDoub.ToString();
            load(edtVa1Freq, spVa1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1FrequencyDoub, "Hz");

            // Each remaining voltage channel follows the same amplitude, phase and frequency
            // pattern, all taken from FragList[0].
            load(edtVa2Amp, spVa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2AmplitudeDoub, "V");
            edtVa2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2PhaseDoub.ToString();
            load(edtVa2Freq, spVa2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2FrequencyDoub, "Hz");

            load(edtVa3Amp, spVa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3AmplitudeDoub, "V");
            edtVa3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3PhaseDoub.ToString();
            load(edtVa3Freq, spVa3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3FrequencyDoub, "Hz");

            load(edtVb1Amp, spVb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1AmplitudeDoub, "V");
            edtVb1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1PhaseDoub.ToString();
            load(edtVb1Freq, spVb1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1FrequencyDoub, "Hz");

            // Current channels repeat the voltage pattern, with "A" as the amplitude unit. The
            // frequency is still loaded in "Hz".
            load(edtIa1Amp, spIa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1AmplitudeDoub, "A");
            edtIa1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1PhaseDoub.ToString();
            load(edtIa1Freq, spIa1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1FrequencyDoub, "Hz");

            load(edtIa2Amp, spIa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2AmplitudeDoub, "A");
            edtIa2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2PhaseDoub.ToString();
            load(edtIa2Freq, spIa2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2FrequencyDoub, "Hz");

            load(edtIa3Amp, spIa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3AmplitudeDoub, "A");
            edtIa3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3PhaseDoub.ToString();
            load(edtIa3Freq, spIa3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3FrequencyDoub, "Hz");

            load(edtIb1Amp, spIb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1AmplitudeDoub, "A");
            edtIb1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1PhaseDoub.ToString();
            load(edtIb1Freq, spIb1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1FrequencyDoub, "Hz");

            load(edtIb2Amp, spIb2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2AmplitudeDoub, "A");
            edtIb2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2PhaseDoub.ToString();
            load(edtIb2Freq, spIb2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2FrequencyDoub, "Hz");

            load(edtIb3Amp, spIb3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3AmplitudeDoub, "A");
            edtIb3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3PhaseDoub.ToString();
            load(edtIb3Freq, spIb3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3FrequencyDoub, "Hz");

            // TimeOut.Value is passed with "s" as its base unit, and the unit spinner beside it is
            // handed to load as well.
            load(edtTimeOut, spTimeOutUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value, "s");

            // The checkbox reflects the frequency link flag stored on FragMain, not the flag of
            // any element of FragList.
            chFreqLink.Checked = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency;
            // Contacts 0 to 3 map to imgBinOut1 to imgBinOut4, so BinaryOutputContacts needs at
            // least four entries. ShortCircuit shows the yellow clip, and any other status shows
            // the black one.
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status == BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.ic_clip_sign_yello_32_px);
            }
            else
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.ic_clip_sign_black_32_px);
            }
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status == BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.ic_clip_sign_yello_32_px);
            }
            else
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.ic_clip_sign_black_32_px);
            }
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status == BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.ic_clip_sign_yello_32_px);
            }
            else
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.ic_clip_sign_black_32_px);
            }
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status == BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.ic_clip_sign_yello_32_px);
            }
            else
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.ic_clip_sign_black_32_px);
            }
            // TripTimeValue is indexed from 0 to 9 below, so it must hold at least ten entries.
            // Entries 0 to 7 drive the eight binary input rows, and entries 8 and 9 drive the two
            // extra text views.
            var str = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].TripTimeValue;
            for (int i = 0; i < 8; i++)
            {
                // Text and icon are rewritten only when the stored string differs from what is
                // shown. A null entry never equals the displayed text, so it is written again as
                // "" on every call.
                if (BinInputTime(i).Text != str[i])
                {
                    BinInputTime(i).Text = (string.IsNullOrEmpty(str[i]) ? "" : str[i]);
                    // The icon turns grey for an empty entry or one starting with "@". Example:
                    // "@0.025" gives the grey finger, "0.025" gives the normal finger, and ""
                    // gives the grey one.
                    BinInputImage(i).SetBackgroundResource(string.IsNullOrEmpty(str[i]) || str[i].StartsWith("@") ? Resource.Drawable.ic_finger_24_px_grey : Resource.Drawable.ic_finger_24_px);
                }
            }
            // These two inputs show only text, with no icon and no change check, so they are
            // reassigned on every call.
            tvBinInput9.Text = string.IsNullOrEmpty(str[9]) ? "" : str[9].Substring(0);
            tvBinInput10.Text = string.IsNullOrEmpty(str[8]) ? "" : str[8].Substring(0);

            // Only Transient steps show the recorded-waveform scale factors. Each one is column 2 of
            // a DTBLAnalogSignal row. Voltages use rows 0–3 and currents use rows 6–11, so rows 4
            // and 5 are not shown. The table needs at least 12 rows, and each cell must hold an
            // QuareLia.Arithmetic.Content. A cell of any other type makes the "as" cast yield
            // null, and reading .Value then throws.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Transient)
            {
                edtVa1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtVa2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtVa3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtVb1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIa1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIa2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIa3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIb1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIb2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][2] as QuareLia.Arithmetic.Content).Value.ToString();
                edtIb3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][2] as QuareLia.Arithmetic.Content).Value.ToString();
                // DoAfterLoadComtrade is skipped while the spinnerTouched flag is set. The scale
                // factors above are written either way.
                if (!spinnerTouched)
                {
                    DoAfterLoadComtrade();
                }
            }

        }
    }
}
