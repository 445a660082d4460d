/*
 * Checks and tidies the text of one of this bottom sheet's edit fields, then saves. Update_Entries
 * finds the field by reference in a long else-if chain. The chain covers main, step, final, reset
 * and offset values for each of Va1 to Va3, Vb1, Ia1 to Ia3 and Ib1 to Ib3, plus the timeout,
 * total, step and reset time fields. Every limit and restore value comes from
 * OwnerController.TestNear.FrameList[CurrentFrameIndex], so CurrentFrameIndex must point at an
 * existing frame first. Out-of-range amplitudes are restored through load, frequencies are
 * clamped, phases lose whole turns, and most fields then go through correctNumberAndUnit. SaveData
 * runs at the end of every call that is not cut short by an exception.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using System;
using System.Linq;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        void Update_Entries(EditText entry)
        {
            // Text that is blank after trimming, or is exactly "-", "." or "-.", cannot be parsed
            // as a number, so it is caught here before any branch reads it. Only the emptiness
            // test uses the trimmed text. The three literal comparisons use the raw text, so " -"
            // with a leading space does not match them and goes on to its branch. Because this is
            // the first test in the chain, it applies to every field, time fields included.
            if (entry.Text.Trim().Length == 0 || entry.Text=="-"|| entry.Text=="."|| entry.Text=="-.")
            {
                // The field's Tag is shown as the new text. It gets no range check and no unit
                // normalisation, and the unit spinner keeps its current position. Tag must be
                // non-null for any field that can reach this line, because ToString is called on
                // it directly. SaveData still runs afterwards, so the restored text is saved like
                // any edited value.
                entry.Text = entry.Tag.ToString();

            }
            else if (entry == edtVa1Amp)
            {
                // Amplitude limits here come from FragList[0] of the current frame. Both bounds are
                // checked in one condition, so any value outside them is reset to the saved value
                // rather than clamped to the nearer bound.
                if (changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // Unlike frequency, an out-of-range amplitude is not clamped. It falls back to
                    // the field's saved value, shown in its own unit.
                    load(edtVa1Amp, spVa1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1AmplitudeDoub, "V");
                }
                // Normalisation runs after the range test whether or not load replaced the value.
                // Text the user typed and text that was restored both go through
                // correctNumberAndUnit with the spinner's current position and the base unit "V".
                var res = correctNumberAndUnit(edtVa1Amp.Text, spVa1AmpUnit.SelectedItemPosition, "V");
                // Item1 becomes the field text and Item2 the spinner position. Both are written in
                // the same statement pair, so the number and its unit label change together.
                edtVa1Amp.Text = res.Item1; spVa1AmpUnit.SetSelection(res.Item2);

            }
            else if (entry == edtVa1Phase)
            {
                if (Convert.ToDouble(edtVa1Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Phase.Max)
                {
                    // Only whole turns are removed. With a Max of 360, an entry of 725 becomes 725
                    // % 360 = 5. The remainder is not compared with Max again, so whatever %
                    // returns is what the field shows.
                    edtVa1Phase.Text = (Convert.ToDouble(edtVa1Phase.Text)% 360).ToString();
                }
                // The text is parsed again rather than reusing the earlier value. This lower test
                // therefore sees anything the upper test has just written, not the original entry.
                if (Convert.ToDouble(edtVa1Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Phase.Min)
                {
                    // In C#, % on doubles keeps the sign of the dividend, so a negative entry
                    // stays negative. With a Min of -360, an entry of -725 gives -725 % -360 = -5.
                    // The divisor's sign does not affect the result: -725 % 360 would also be -5.
                    edtVa1Phase.Text = (Convert.ToDouble(edtVa1Phase.Text) % -360).ToString();
                }

            }
            else if (entry == edtVa1Freq)
            {
                // The spinner's selected label goes into changeToNumber together with the text.
                // The same digits can therefore fall on either side of FragMain.Va1_Frequency.Min
                // depending on the unit chosen. The lower bound is tested before the upper one.
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Frequency.Min)
                {
                    // Unlike amplitude, a frequency below range is clamped rather than restored.
                    // The field gets the Min value's own ToString text, so a Min of 10 would show
                    // as "10".
                    edtVa1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Frequency.Min.ToString();
                    // Spinner position 1 is set together with the Min text, so the clamped number
                    // is always paired with that one spinner entry, whatever unit was chosen
                    // before.
                    spVa1FreqUnit.SetSelection(1);
                }
                // Both the text and the spinner label are read again here. After a clamp to Min,
                // this test therefore checks the Min text at position 1, not the original entry.
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Frequency.Max)
                {
                    // An entry above Max is replaced by the Max value's text. With a Max of 1000,
                    // for example, the field would read "1000".
                    edtVa1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1_Frequency.Max.ToString();
                    // As with the lower clamp, the spinner moves to position 1 so the written
                    // limit is always paired with the same entry.
                    spVa1FreqUnit.SetSelection(1);
                }
                // Whatever text survived the clamps is normalised with base unit "Hz". Its result,
                // not the clamped text, is what setFreqBase sees next.
                var res = correctNumberAndUnit(edtVa1Freq.Text, spVa1FreqUnit.SelectedItemPosition, "Hz");
                // Text and spinner position are updated from the same tuple, so the two cannot
                // fall out of step before the helper call below.
                edtVa1Freq.Text = res.Item1; spVa1FreqUnit.SetSelection(res.Item2);
                // setFreqBase runs only after the text and spinner are final, and receives the
                // field itself with its unit spinner. Among the main fields, only the frequency
                // branches call it; the amplitude and phase branches do not.
                setFreqBase(entry, spVa1FreqUnit);

            }
            //Va2
            else if (entry == edtVa2Amp)
            {
                // Va2 amplitude limits are read from FragMain, while the Va1 amplitude branch above
                // reads FragList[0]. An out-of-range value falls back to the saved value in its
                // unit.
                if (changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Amplitude.Min || changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Amplitude.Max)
                {
                    // load receives the field, its unit spinner, the stored
                    // FragMain.Va2AmplitudeDoub and the unit string "V". The restored entry
                    // therefore comes from the same frame whose limits were just checked.
                    load(edtVa2Amp, spVa2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2AmplitudeDoub, "V");
                }
                // This is normalised after the range check, so a restored saved value is also put
                // into its fitting unit.
                var res = correctNumberAndUnit(edtVa2Amp.Text, spVa2AmpUnit.SelectedItemPosition, "V");
                // Text and spinner position are written from one result, so a restored value and
                // its unit are set together before SaveData.
                edtVa2Amp.Text = res.Item1; spVa2AmpUnit.SetSelection(res.Item2);


            }
            else if (entry == edtVa2Phase)
            {
                // This is the same wrap as for Va1, but against FragMain.Va2_Phase. Both
                // comparisons are strict, so a value exactly equal to Max or Min is left
                // untouched.
                if (Convert.ToDouble(edtVa2Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Phase.Max)
                {
                    // With a Max of 180, for example, an entry of 540 becomes 540 % 360 = 180 and
                    // is kept at 180, because the result is not tested again.
                    edtVa2Phase.Text = (Convert.ToDouble(edtVa2Phase.Text) % 360).ToString();
                }
                // This reads the possibly rewritten text, so an entry already reduced by the upper
                // test is only changed here if its remainder is still below Min.
                if (Convert.ToDouble(edtVa2Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Phase.Min)
                {
                    // With a Min of -360, for example, an entry of -400 becomes -400 % -360 = -40.
                    edtVa2Phase.Text = (Convert.ToDouble(edtVa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2Freq)
            {
                // The limits come from FragMain.Va2_Frequency. The unit conversion is done afresh
                // inside each comparison rather than kept in a local.
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Frequency.Min)
                {
                    // A low Va2 frequency is replaced by the Min value's text, with no conversion
                    // into the currently selected unit.
                    edtVa2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Frequency.Min.ToString();
                    // Position 1 goes with the clamped text, as in every frequency clamp in this
                    // method.
                    spVa2FreqUnit.SetSelection(1);
                }
                // This test re-reads the field after any clamp to Min. A Min larger than Max would
                // make both clamps fire in turn, and the field would end on the Max text.
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Frequency.Max)
                {
                    // Above range, the Max value's text is written in place of the entry.
                    edtVa2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2_Frequency.Max.ToString();
                    // The spinner is again forced to position 1 so the limit text and spinner
                    // entry always agree.
                    spVa2FreqUnit.SetSelection(1);
                }
                // This normalises with "Hz" whatever remains after clamping, including an
                // untouched in-range entry.
                var res = correctNumberAndUnit(edtVa2Freq.Text, spVa2FreqUnit.SelectedItemPosition, "Hz");
                // The returned text and spinner position overwrite the field, so the field may end
                // up showing different digits and a different unit than the user typed.
                edtVa2Freq.Text = res.Item1; spVa2FreqUnit.SetSelection(res.Item2);

                // setFreqBase is given the Va2 spinner, so each field is passed with its own unit
                // spinner.
                setFreqBase(entry, spVa2FreqUnit);
            }
            //Va3
            else if (entry == edtVa3Amp)
            {
                // Va3 amplitude is range-checked against FragMain, and an out-of-range value goes
                // back to the saved value in its unit.
                if (changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Amplitude.Min || changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Amplitude.Max)
                {
                    // The stored value comes from FragMain.Va3AmplitudeDoub, and the unit string
                    // passed to load is "V".
                    load(edtVa3Amp, spVa3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3AmplitudeDoub, "V");
                }
                // This runs on every pass through this branch, so an in-range Va3 amplitude is
                // also reformatted by correctNumberAndUnit.
                var res = correctNumberAndUnit(edtVa3Amp.Text, spVa3AmpUnit.SelectedItemPosition, "V");
                // Both the field and the spinner are set from the one result, so the number and
                // unit shown stay consistent.
                edtVa3Amp.Text = res.Item1; spVa3AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVa3Phase)
            {
                if (Convert.ToDouble(edtVa3Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Phase.Max)
                {
                    // Removing whole turns: with a Max of 360, an entry of 370 becomes 10.
                    edtVa3Phase.Text = (Convert.ToDouble(edtVa3Phase.Text) % 360).ToString();
                }
                // The second parse picks up any rewritten text, so the lower test never acts on a
                // value the upper test has already replaced.
                if (Convert.ToDouble(edtVa3Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Phase.Min)
                {
                    // With a Min of -360, for example, -1090 % -360 is -10, so the field reads
                    // "-10".
                    edtVa3Phase.Text = (Convert.ToDouble(edtVa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3Freq)
            {
                // The lower Va3 frequency test converts the text under the currently selected unit
                // label before comparing it with FragMain.Va3_Frequency.Min.
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Frequency.Min)
                {
                    // The Min value's ToString output replaces the text as is.
                    edtVa3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Frequency.Min.ToString();
                    // Position 1 is selected so the clamped text is paired with the same spinner
                    // entry for every frequency field.
                    spVa3FreqUnit.SetSelection(1);
                }
                // The comparison repeats the conversion using the text and spinner as they now
                // stand.
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Frequency.Max)
                {
                    // An entry above Max is replaced by the Max text.
                    edtVa3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3_Frequency.Max.ToString();
                    // Spinner position 1 is set, matching the lower clamp.
                    spVa3FreqUnit.SetSelection(1);
                }
                // The Va3 frequency is normalised with base unit "Hz".
                var res = correctNumberAndUnit(edtVa3Freq.Text, spVa3FreqUnit.SelectedItemPosition, "Hz");
                // The returned pair is applied before the helper call, so setFreqBase never sees a
                // half-updated field.
                edtVa3Freq.Text = res.Item1; spVa3FreqUnit.SetSelection(res.Item2);
                // setFreqBase receives this field and spVa3FreqUnit once the text and unit are
                // settled.
                setFreqBase(entry, spVa3FreqUnit);
            }
            //Vb1
            else if (entry == edtVb1Amp)
            {
                // Vb1 amplitude goes out of range, then back to the saved value in its unit, then
                // normalised.
                if (changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Amplitude.Min || changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Amplitude.Max)
                {
                    // The value to restore is FragMain.Vb1AmplitudeDoub, passed with the unit
                    // string "V".
                    load(edtVb1Amp, spVb1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1AmplitudeDoub, "V");
                }
                // The Vb1 amplitude is normalised whether it was kept or restored, using the
                // spinner's current position.
                var res = correctNumberAndUnit(edtVb1Amp.Text, spVb1AmpUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together from the returned tuple.
                edtVb1Amp.Text = res.Item1; spVb1AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVb1Phase)
            {
                // The Vb1 phase limits are read from FragMain.Vb1_Phase. Only the text is parsed;
                // no unit is involved.
                if (Convert.ToDouble(edtVb1Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Phase.Max)
                {
                    // With a Max of 360, for example, an entry of 1080 becomes 0, because it is an
                    // exact number of turns.
                    edtVb1Phase.Text = (Convert.ToDouble(edtVb1Phase.Text) % 360).ToString();
                }
                // The text is parsed a second time here, so the lower test reflects the upper
                // test's result.
                if (Convert.ToDouble(edtVb1Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Phase.Min)
                {
                    // With a Min of -360, for example, -361 becomes -1, because the sign of the
                    // dividend is kept.
                    edtVb1Phase.Text = (Convert.ToDouble(edtVb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1Freq)
            {
                // The Vb1 frequency is compared with FragMain.Vb1_Frequency.Min after
                // changeToNumber applies the selected unit label.
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Frequency.Min)
                {
                    // The entry is replaced by the Min text.
                    edtVb1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Frequency.Min.ToString();
                    // The spinner is moved to position 1 with it.
                    spVb1FreqUnit.SetSelection(1);
                }
                // The upper test sees the field as it is now, including any lower clamp.
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Frequency.Max)
                {
                    // The Max text replaces an entry that is too high.
                    edtVb1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1_Frequency.Max.ToString();
                    // Position 1 is paired with the Max text.
                    spVb1FreqUnit.SetSelection(1);
                }
                // The Vb1 frequency is normalised with "Hz".
                var res = correctNumberAndUnit(edtVb1Freq.Text, spVb1FreqUnit.SelectedItemPosition, "Hz");
                // The normalised text and position are written back together.
                edtVb1Freq.Text = res.Item1; spVb1FreqUnit.SetSelection(res.Item2);
                // setFreqBase gets the Vb1 field and spinner after normalisation.
                setFreqBase(entry, spVb1FreqUnit);
            }
            else if (entry == edtIa1Amp)
            {
                // Ia1 amplitude is range-checked against FragMain. The saved value in its unit is
                // the fallback.
                if (changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Amplitude.Min || changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Amplitude.Max)
                {
                    // For Ia1, load receives the stored FragMain.Ia1AmplitudeDoub and the unit
                    // string "A", whereas the Va and Vb amplitude branches pass "V".
                    load(edtIa1Amp, spIa1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIa1Amp.Text, spIa1AmpUnit.SelectedItemPosition, "V");
                edtIa1Amp.Text = res.Item1; spIa1AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa1Phase)
            {
                if (Convert.ToDouble(edtIa1Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Phase.Max)
                {
                    // With a Max of 360, for example, 400 becomes 40.
                    edtIa1Phase.Text = (Convert.ToDouble(edtIa1Phase.Text) % 360).ToString();
                }
                // The lower test parses the current text again, after any upper rewrite.
                if (Convert.ToDouble(edtIa1Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Phase.Min)
                {
                    // With a Min of -360, for example, -400 becomes -40.
                    edtIa1Phase.Text = (Convert.ToDouble(edtIa1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1Freq)
            {
                // The Ia1 frequency is converted under the spinner's label and compared with
                // FragMain.Ia1_Frequency.Min.
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Frequency.Min)
                {
                    // The field is set to the Min value's text.
                    edtIa1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Frequency.Min.ToString();
                    // Spinner position 1 is paired with the clamped text.
                    spIa1FreqUnit.SetSelection(1);
                }
                // The upper bound is checked on the current text and spinner.
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Frequency.Max)
                {
                    // An entry above range is replaced by the Max text.
                    edtIa1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1_Frequency.Max.ToString();
                    // The spinner is moved to position 1 again.
                    spIa1FreqUnit.SetSelection(1);
                }
                // The Ia1 frequency is normalised with "Hz" after clamping.
                var res = correctNumberAndUnit(edtIa1Freq.Text, spIa1FreqUnit.SelectedItemPosition, "Hz");
                // Both parts of the result are applied before setFreqBase runs.
                edtIa1Freq.Text = res.Item1; spIa1FreqUnit.SetSelection(res.Item2);
                // setFreqBase receives the Ia1 field and spinner.
                setFreqBase(entry, spIa1FreqUnit);
            }
            else if (entry == edtIa2Amp)
            {
                // For Ia2 amplitude, a value outside either bound falls back to the saved value in
                // its unit.
                if (changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Amplitude.Min || changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Amplitude.Max)
                {
                    // The stored FragMain.Ia2AmplitudeDoub is restored through load, with the unit
                    // string "A".
                    load(edtIa2Amp, spIa2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIa2Amp.Text, spIa2AmpUnit.SelectedItemPosition, "V");
                edtIa2Amp.Text = res.Item1; spIa2AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa2Phase)
            {
                // The Ia2 phase upper limit comes from FragMain.Ia2_Phase.Max.
                if (Convert.ToDouble(edtIa2Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Phase.Max)
                {
                    // Only the remainder after whole turns is kept: with a Max of 360, 730 becomes
                    // 10.
                    edtIa2Phase.Text = (Convert.ToDouble(edtIa2Phase.Text) % 360).ToString();
                }
                // The lower limit is tested on the current text.
                if (Convert.ToDouble(edtIa2Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Phase.Min)
                {
                    // With a Min of -360, for example, -730 becomes -10.
                    edtIa2Phase.Text = (Convert.ToDouble(edtIa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2Freq)
            {
                // The Ia2 frequency is converted with the spinner label and compared with
                // FragMain.Ia2_Frequency.Min.
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Frequency.Min)
                {
                    // The entry is clamped to the Min text.
                    edtIa2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Frequency.Min.ToString();
                    // Position 1 is set with it.
                    spIa2FreqUnit.SetSelection(1);
                }
                // This compares the current text and spinner with Max.
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Frequency.Max)
                {
                    // An entry above Max is replaced by the Max text.
                    edtIa2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2_Frequency.Max.ToString();
                    // Position 1 is set for the spinner.
                    spIa2FreqUnit.SetSelection(1);
                }
                // Normalisation with base unit "Hz".
                var res = correctNumberAndUnit(edtIa2Freq.Text, spIa2FreqUnit.SelectedItemPosition, "Hz");
                // The text and spinner are written back from the one tuple.
                edtIa2Freq.Text = res.Item1; spIa2FreqUnit.SetSelection(res.Item2);
                // setFreqBase gets the Ia2 field and spinner.
                setFreqBase(entry, spIa2FreqUnit);
            }
            else if (entry == edtIa3Amp)
            {
                // Ia3 amplitude is checked on both bounds in one condition and reset to the saved
                // value when outside them.
                if (changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Amplitude.Min || changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Amplitude.Max)
                {
                    // The value restored comes from FragMain.Ia3AmplitudeDoub, with the unit
                    // string "A".
                    load(edtIa3Amp, spIa3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIa3Amp.Text, spIa3AmpUnit.SelectedItemPosition, "V");
                edtIa3Amp.Text = res.Item1; spIa3AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa3Phase)
            {
                // The Ia3 phase upper limit is read from FragMain.Ia3_Phase.Max.
                if (Convert.ToDouble(edtIa3Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Phase.Max)
                {
                    // With a Max of 360, for example, 361 becomes 1.
                    edtIa3Phase.Text = (Convert.ToDouble(edtIa3Phase.Text) % 360).ToString();
                }
                // The lower test parses the text again after any change.
                if (Convert.ToDouble(edtIa3Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Phase.Min)
                {
                    // With a Min of -360, for example, -361 becomes -1.
                    edtIa3Phase.Text = (Convert.ToDouble(edtIa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3Freq)
            {
                // The Ia3 frequency is tested against FragMain.Ia3_Frequency.Min in the selected
                // unit.
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Frequency.Min.ToString();
                    // Spinner position 1 goes with the clamp.
                    spIa3FreqUnit.SetSelection(1);
                }
                // The upper bound is tested on the field as it now stands.
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3_Frequency.Max.ToString();
                    // Position 1 is paired with the Max text.
                    spIa3FreqUnit.SetSelection(1);
                }
                // The Ia3 frequency is normalised with "Hz".
                var res = correctNumberAndUnit(edtIa3Freq.Text, spIa3FreqUnit.SelectedItemPosition, "Hz");
                // The result tuple is applied to the field and spinner.
                edtIa3Freq.Text = res.Item1; spIa3FreqUnit.SetSelection(res.Item2);
                // setFreqBase receives the Ia3 field and spinner.
                setFreqBase(entry, spIa3FreqUnit);
            }
            else if (entry == edtIb1Amp)
            {
                // For Ib1 amplitude, the FragMain range applies, and the fallback is the saved
                // value in its unit.
                if (changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Amplitude.Min || changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Amplitude.Max)
                {
                    // For Ib1, load gets FragMain.Ib1AmplitudeDoub and "A".
                    load(edtIb1Amp, spIb1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIb1Amp.Text, spIb1AmpUnit.SelectedItemPosition, "V");
                edtIb1Amp.Text = res.Item1; spIb1AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb1Phase)
            {
                // The Ib1 phase is compared with FragMain.Ib1_Phase.Max after a direct parse.
                if (Convert.ToDouble(edtIb1Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Phase.Max)
                {
                    // With a Max of 360, for example, 450 becomes 90.
                    edtIb1Phase.Text = (Convert.ToDouble(edtIb1Phase.Text) % 360).ToString();
                }
                // The lower test uses the freshly parsed text.
                if (Convert.ToDouble(edtIb1Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Phase.Min)
                {
                    // With a Min of -360, for example, -450 becomes -90.
                    edtIb1Phase.Text = (Convert.ToDouble(edtIb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1Freq)
            {
                // The Ib1 frequency is converted with the spinner label and compared with
                // FragMain.Ib1_Frequency.Min.
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Frequency.Min)
                {
                    // The entry is replaced by the Min text.
                    edtIb1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Frequency.Min.ToString();
                    // Position 1 accompanies the clamp.
                    spIb1FreqUnit.SetSelection(1);
                }
                // The upper test reads the field again after any lower clamp.
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Frequency.Max)
                {
                    // The Max text replaces an entry above range.
                    edtIb1Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1_Frequency.Max.ToString();
                    // Spinner position 1 again.
                    spIb1FreqUnit.SetSelection(1);
                }
                // Normalisation with base unit "Hz".
                var res = correctNumberAndUnit(edtIb1Freq.Text, spIb1FreqUnit.SelectedItemPosition, "Hz");
                // The returned pair is written to the field and spinner.
                edtIb1Freq.Text = res.Item1; spIb1FreqUnit.SetSelection(res.Item2);
                // setFreqBase gets the Ib1 field and spinner.
                setFreqBase(entry, spIb1FreqUnit);
            }
            else if (entry == edtIb2Amp)
            {
                // Ib2 amplitude outside the FragMain limits falls back to the saved value in its
                // unit.
                if (changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Amplitude.Min || changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Amplitude.Max)
                {
                    // For Ib2, load gets FragMain.Ib2AmplitudeDoub and "A".
                    load(edtIb2Amp, spIb2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIb2Amp.Text, spIb2AmpUnit.SelectedItemPosition, "V");
                edtIb2Amp.Text = res.Item1; spIb2AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb2Phase)
            {
                // The Ib2 phase upper limit comes from FragMain.Ib2_Phase.Max.
                if (Convert.ToDouble(edtIb2Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Phase.Max)
                {
                    // With a Max of 360, for example, 800 becomes 80.
                    edtIb2Phase.Text = (Convert.ToDouble(edtIb2Phase.Text) % 360).ToString();
                }
                // The lower limit is checked on the current text.
                if (Convert.ToDouble(edtIb2Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Phase.Min)
                {
                    // With a Min of -360, for example, -800 becomes -80.
                    edtIb2Phase.Text = (Convert.ToDouble(edtIb2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2Freq)
            {
                // The Ib2 frequency is compared with FragMain.Ib2_Frequency.Min in the chosen
                // unit.
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Frequency.Min)
                {
                    // A low entry is clamped to the Min text.
                    edtIb2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Frequency.Min.ToString();
                    // The spinner goes to position 1.
                    spIb2FreqUnit.SetSelection(1);
                }
                // The upper limit is checked on the possibly clamped field.
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Frequency.Max)
                {
                    // A high entry is clamped to the Max text.
                    edtIb2Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2_Frequency.Max.ToString();
                    // The spinner goes to position 1.
                    spIb2FreqUnit.SetSelection(1);
                }
                // The Ib2 frequency is normalised with "Hz".
                var res = correctNumberAndUnit(edtIb2Freq.Text, spIb2FreqUnit.SelectedItemPosition, "Hz");
                // The text and spinner are set from the one result.
                edtIb2Freq.Text = res.Item1; spIb2FreqUnit.SetSelection(res.Item2);
                // setFreqBase gets the Ib2 field and spinner.
                setFreqBase(entry, spIb2FreqUnit);
            }
            else if (entry == edtIb3Amp)
            {
                // Ib3 amplitude is range-checked, and the saved value in its unit is used when it
                // is outside.
                if (changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Amplitude.Min || changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Amplitude.Max)
                {
                    // For Ib3, load gets FragMain.Ib3AmplitudeDoub and "A".
                    load(edtIb3Amp, spIb3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3AmplitudeDoub, "A");
                }
                var res = correctNumberAndUnit(edtIb3Amp.Text, spIb3AmpUnit.SelectedItemPosition, "V");
                edtIb3Amp.Text = res.Item1; spIb3AmpUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb3Phase)
            {
                // The Ib3 phase upper limit comes from FragMain.Ib3_Phase.Max.
                if (Convert.ToDouble(edtIb3Phase.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Phase.Max)
                {
                    // With a Max of 360, for example, 900 becomes 180.
                    edtIb3Phase.Text = (Convert.ToDouble(edtIb3Phase.Text) % 360).ToString();
                }
                // The text is parsed again before the lower test.
                if (Convert.ToDouble(edtIb3Phase.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Phase.Min)
                {
                    // With a Min of -360, for example, -900 becomes -180.
                    edtIb3Phase.Text = (Convert.ToDouble(edtIb3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3Freq)
            {
                // The Ib3 frequency is compared with FragMain.Ib3_Frequency.Min after unit
                // conversion.
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIb3FreqUnit.SetSelection(1);
                }
                // The upper test reads the field after any lower clamp.
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb3Freq.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3_Frequency.Max.ToString();
                    // Position 1 accompanies it.
                    spIb3FreqUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb3Freq.Text, spIb3FreqUnit.SelectedItemPosition, "Hz");
                // The result is applied to both the field and the spinner.
                edtIb3Freq.Text = res.Item1; spIb3FreqUnit.SetSelection(res.Item2);
                // setFreqBase is the last step for the Ib3 main frequency.
                setFreqBase(entry, spIb3FreqUnit);
            }

            else if (entry == edtTimeOut)
            {
                // The timeout gets no range check; correctNumberAndUnit with base unit "s" is its
                // only tidying.
                var res = correctNumberAndUnit(edtTimeOut.Text, spTimeOutUnit.SelectedItemPosition, "s");
                // The normalised text goes into both the timeout and the total time fields, so
                // editing the timeout overwrites the total time.
                edtTimeOut.Text = res.Item1; edtTotalTime.Text = res.Item1;
                // The timeout spinner takes the returned position.
                spTimeOutUnit.SetSelection(res.Item2);
                // The total time spinner takes the same position, so the two fields show the same
                // number in the same unit.
                spTotalTimeUnit.SetSelection(res.Item2);

            }
            else if (entry == edtTotalTime)
            {
                // Editing the total time runs the same normalisation using the total time
                // spinner's position.
                var res = correctNumberAndUnit(edtTotalTime.Text, spTotalTimeUnit.SelectedItemPosition, "s");
                // Both fields get the same text, mirroring the timeout branch from the other side.
                edtTimeOut.Text = res.Item1; edtTotalTime.Text = res.Item1;
                // The timeout spinner follows the total time's normalised unit.
                spTimeOutUnit.SetSelection(res.Item2);
                // The total time spinner is set too, keeping the two unit selections equal.
                spTotalTimeUnit.SetSelection(res.Item2);
            }

            else if (entry == edtVa1AmpStep)
            {
                
                // Step amplitudes are bounded by the FragList[0] amplitude range, the same limits
                // the final, reset and offset amplitude fields use. FragList must have at least
                // one element, or indexing it throws.
                if (changeToNumber(edtVa1AmpStep.Text, spVa1AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1AmpStep.Text, spVa1AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // The saved step value, in its own unit, is the fallback for the step field.
                    load(edtVa1AmpStep, spVa1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1AmplitudeDoub, "V");
                }
                // The step amplitude is normalised with base unit "V", whether it was kept or
                // restored.
                var res = correctNumberAndUnit(edtVa1AmpStep.Text, spVa1AmpStepUnit.SelectedItemPosition, "V");
                // The text and spinner are written back together.
                edtVa1AmpStep.Text = res.Item1; spVa1AmpStepUnit.SetSelection(res.Item2);

            }
            else if (entry == edtVa1PhaseStep)
            {
                // Step phases wrap against FragList[0] phase limits, not FragMain. If the two
                // records hold different bounds, a main phase and a step phase can wrap at
                // different points.
                if (Convert.ToDouble(edtVa1PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Max)
                {
                    // Whole turns are removed: with a Max of 360, for example, 370 becomes 10.
                    edtVa1PhaseStep.Text = (Convert.ToDouble(edtVa1PhaseStep.Text) % 360).ToString();
                }
                // The lower test uses the text as rewritten by the upper one.
                if (Convert.ToDouble(edtVa1PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Min)
                {
                    // The sign is kept: with a Min of -360, for example, -370 becomes -10.
                    edtVa1PhaseStep.Text = (Convert.ToDouble(edtVa1PhaseStep.Text) % -360).ToString();
                }

            }
            else if (entry == edtVa1FreqStep)
            {
                // Step frequency limits also come from FragList[0]; apart from that, the clamp is
                // the same as for the main frequencies.
                if (changeToNumber(edtVa1FreqStep.Text, spVa1FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min)
                {
                    // A low step frequency is replaced by the FragList[0] Min text.
                    edtVa1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min.ToString();
                    // Spinner position 1 goes with the clamped text.
                    spVa1FreqStepUnit.SetSelection(1);
                }
                // The field is re-read before the upper comparison.
                if (changeToNumber(edtVa1FreqStep.Text, spVa1FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max)
                {
                    // A high step frequency is replaced by the FragList[0] Max text.
                    edtVa1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max.ToString();
                    // Position 1 is set again.
                    spVa1FreqStepUnit.SetSelection(1);
                }
                // The step frequency is normalised with "Hz".
                var res = correctNumberAndUnit(edtVa1FreqStep.Text, spVa1FreqStepUnit.SelectedItemPosition, "Hz");
                // The text and position are applied before the helper call.
                edtVa1FreqStep.Text = res.Item1; spVa1FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta, not setFreqBase, receives step frequency fields. Which helper is
                // called is what separates this group from the main group once normalisation is
                // done.
                setFreqDelta(entry, spVa1FreqStepUnit);

            }
            //Va2
            else if (entry == edtVa2AmpStep)
            {
                // For the Va2 step amplitude, values outside the FragList[0] limits fall back to
                // the saved value in its unit.
                if (changeToNumber(edtVa2AmpStep.Text, spVa2AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Min || changeToNumber(edtVa2AmpStep.Text, spVa2AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Max)
                {
                    // The step restore value is FragDelta.Va2AmplitudeDoub, passed with "V", while
                    // the limits came from FragList[0].
                    load(edtVa2AmpStep, spVa2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2AmplitudeDoub, "V");
                }
                // The Va2 step amplitude is normalised after the range test.
                var res = correctNumberAndUnit(edtVa2AmpStep.Text, spVa2AmpStepUnit.SelectedItemPosition, "V");
                // Both parts of the result are written back.
                edtVa2AmpStep.Text = res.Item1; spVa2AmpStepUnit.SetSelection(res.Item2);


            }
            else if (entry == edtVa2PhaseStep)
            {
                // The Va2 step phase is compared with FragList[0].Va2_Phase.Max.
                if (Convert.ToDouble(edtVa2PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Max)
                {
                    // With a Max of 360, for example, 725 becomes 5.
                    edtVa2PhaseStep.Text = (Convert.ToDouble(edtVa2PhaseStep.Text) % 360).ToString();
                }
                // The lower test uses the current text.
                if (Convert.ToDouble(edtVa2PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Min)
                {
                    // With a Min of -360, for example, -725 becomes -5.
                    edtVa2PhaseStep.Text = (Convert.ToDouble(edtVa2PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2FreqStep)
            {
                // The Va2 step frequency is compared with FragList[0].Va2_Frequency.Min in the
                // selected unit.
                if (changeToNumber(edtVa2FreqStep.Text, spVa2FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min.ToString();
                    // Position 1 is paired with it.
                    spVa2FreqStepUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtVa2FreqStep.Text, spVa2FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max.ToString();
                    // Position 1 again.
                    spVa2FreqStepUnit.SetSelection(1);
                }
                // Normalisation with base unit "Hz".
                var res = correctNumberAndUnit(edtVa2FreqStep.Text, spVa2FreqStepUnit.SelectedItemPosition, "Hz");
                // The result is written to the field and spinner.
                edtVa2FreqStep.Text = res.Item1; spVa2FreqStepUnit.SetSelection(res.Item2);

                // setFreqDelta gets the Va2 step field and its spinner.
                setFreqDelta(entry, spVa2FreqStepUnit);
            }
            //Va3
            else if (entry == edtVa3AmpStep)
            {
                // For the Va3 step amplitude, the FragList[0] range applies, with the saved value
                // in its unit as the fallback.
                if (changeToNumber(edtVa3AmpStep.Text, spVa3AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Min || changeToNumber(edtVa3AmpStep.Text, spVa3AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Max)
                {
                    // The Va3 step amplitude is restored from FragDelta.Va3AmplitudeDoub, passed
                    // with "V".
                    load(edtVa3AmpStep, spVa3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3AmplitudeDoub, "V");
                }
                // It is normalised whether kept or restored.
                var res = correctNumberAndUnit(edtVa3AmpStep.Text, spVa3AmpStepUnit.SelectedItemPosition, "V");
                // The text and spinner are written back together.
                edtVa3AmpStep.Text = res.Item1; spVa3AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVa3PhaseStep)
            {
                // The Va3 step phase upper limit is FragList[0].Va3_Phase.Max.
                if (Convert.ToDouble(edtVa3PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Max)
                {
                    // With a Max of 360, for example, 1000 becomes 280.
                    edtVa3PhaseStep.Text = (Convert.ToDouble(edtVa3PhaseStep.Text) % 360).ToString();
                }
                // The lower test parses the updated text.
                if (Convert.ToDouble(edtVa3PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Min)
                {
                    // With a Min of -360, for example, -1000 becomes -280.
                    edtVa3PhaseStep.Text = (Convert.ToDouble(edtVa3PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3FreqStep)
            {
                // The Va3 step frequency is compared with the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVa3FreqStep.Text, spVa3FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVa3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min.ToString();
                    // Spinner position 1 is set with it.
                    spVa3FreqStepUnit.SetSelection(1);
                }
                // The upper bound is checked on the current field.
                if (changeToNumber(edtVa3FreqStep.Text, spVa3FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVa3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa3FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa3FreqStep.Text, spVa3FreqStepUnit.SelectedItemPosition, "Hz");
                // The normalised text and position are applied.
                edtVa3FreqStep.Text = res.Item1; spVa3FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta receives the Va3 step field and spinner.
                setFreqDelta(entry, spVa3FreqStepUnit);
            }
            //Vb1
            else if (entry == edtVb1AmpStep)
            {
                // For the Vb1 step amplitude, the saved value in its unit is used when it is
                // outside the FragList[0] limits.
                if (changeToNumber(edtVb1AmpStep.Text, spVb1AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Min || changeToNumber(edtVb1AmpStep.Text, spVb1AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Max)
                {
                    // The Vb1 step amplitude is restored from FragDelta.Vb1AmplitudeDoub, passed
                    // with "V".
                    load(edtVb1AmpStep, spVb1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1AmplitudeDoub, "V");
                }
                // It is normalised with base unit "V".
                var res = correctNumberAndUnit(edtVb1AmpStep.Text, spVb1AmpStepUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVb1AmpStep.Text = res.Item1; spVb1AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVb1PhaseStep)
            {
                // The Vb1 step phase upper limit is FragList[0].Vb1_Phase.Max.
                if (Convert.ToDouble(edtVb1PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Max)
                {
                    // With a Max of 360, for example, 720 becomes 0.
                    edtVb1PhaseStep.Text = (Convert.ToDouble(edtVb1PhaseStep.Text) % 360).ToString();
                }
                // The lower test uses the possibly rewritten text.
                if (Convert.ToDouble(edtVb1PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Min)
                {
                    // With a Min of -360, for example, -720 becomes 0; in C# a zero remainder from
                    // a negative dividend prints as "0" or "-0" depending on the runtime's
                    // formatting.
                    edtVb1PhaseStep.Text = (Convert.ToDouble(edtVb1PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1FreqStep)
            {
                // The Vb1 step frequency is converted with the spinner label and compared with the
                // FragList[0] Min.
                if (changeToNumber(edtVb1FreqStep.Text, spVb1FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVb1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spVb1FreqStepUnit.SetSelection(1);
                }
                // The upper bound is tested after any lower clamp.
                if (changeToNumber(edtVb1FreqStep.Text, spVb1FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVb1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVb1FreqStepUnit.SetSelection(1);
                }
                // The Vb1 step frequency is normalised with "Hz".
                var res = correctNumberAndUnit(edtVb1FreqStep.Text, spVb1FreqStepUnit.SelectedItemPosition, "Hz");
                // The text and position are written back.
                edtVb1FreqStep.Text = res.Item1; spVb1FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Vb1 step field and spinner.
                setFreqDelta(entry, spVb1FreqStepUnit);
            }
            else if (entry == edtIa1AmpStep)
            {
                // For the Ia1 step amplitude, the FragList[0] range applies, with the saved value
                // in its unit as the fallback.
                if (changeToNumber(edtIa1AmpStep.Text, spIa1AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Min || changeToNumber(edtIa1AmpStep.Text, spIa1AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Max)
                {
                    // The Ia1 step amplitude is restored from FragDelta.Ia1AmplitudeDoub, passed
                    // with "A".
                    load(edtIa1AmpStep, spIa1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1AmplitudeDoub, "A");
                }
                // From this group on, the Ia and Ib amplitude fields are normalised with base unit
                // "A", the same string passed to load.
                var res = correctNumberAndUnit(edtIa1AmpStep.Text, spIa1AmpStepUnit.SelectedItemPosition, "A");
                // The text and spinner are written back together.
                edtIa1AmpStep.Text = res.Item1; spIa1AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa1PhaseStep)
            {
                // The Ia1 step phase upper limit is FragList[0].Ia1_Phase.Max.
                if (Convert.ToDouble(edtIa1PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Max)
                {
                    // With a Max of 360, for example, 365 becomes 5.
                    edtIa1PhaseStep.Text = (Convert.ToDouble(edtIa1PhaseStep.Text) % 360).ToString();
                }
                // The lower test reads the current text.
                if (Convert.ToDouble(edtIa1PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Min)
                {
                    // With a Min of -360, for example, -365 becomes -5.
                    edtIa1PhaseStep.Text = (Convert.ToDouble(edtIa1PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1FreqStep)
            {
                // The Ia1 step frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtIa1FreqStep.Text, spIa1FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIa1FreqStepUnit.SetSelection(1);
                }
                // The upper test uses the field as it is now.
                if (changeToNumber(edtIa1FreqStep.Text, spIa1FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa1FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa1FreqStep.Text, spIa1FreqStepUnit.SelectedItemPosition, "Hz");
                // The result is applied to the field and spinner.
                edtIa1FreqStep.Text = res.Item1; spIa1FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta receives the Ia1 step field and spinner.
                setFreqDelta(entry, spIa1FreqStepUnit);
            }
            else if (entry == edtIa2AmpStep)
            {
                // For the Ia2 step amplitude, values outside its limits are reset to the saved
                // value.
                if (changeToNumber(edtIa2AmpStep.Text, spIa2AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Min || changeToNumber(edtIa2AmpStep.Text, spIa2AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Max)
                {
                    // The Ia2 step amplitude is restored from FragDelta.Ia2AmplitudeDoub, passed
                    // with "A".
                    load(edtIa2AmpStep, spIa2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa2AmpStep.Text, spIa2AmpStepUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIa2AmpStep.Text = res.Item1; spIa2AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa2PhaseStep)
            {
                // The Ia2 step phase upper limit is FragList[0].Ia2_Phase.Max.
                if (Convert.ToDouble(edtIa2PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Max)
                {
                    // With a Max of 360, for example, 540 becomes 180.
                    edtIa2PhaseStep.Text = (Convert.ToDouble(edtIa2PhaseStep.Text) % 360).ToString();
                }
                // The lower test reads the updated text.
                if (Convert.ToDouble(edtIa2PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Min)
                {
                    // With a Min of -360, for example, -540 becomes -180.
                    edtIa2PhaseStep.Text = (Convert.ToDouble(edtIa2PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2FreqStep)
            {
                // The Ia2 step frequency is checked against the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIa2FreqStep.Text, spIa2FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min.ToString();
                    // Position 1 is set with it.
                    spIa2FreqStepUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIa2FreqStep.Text, spIa2FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa2FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa2FreqStep.Text, spIa2FreqStepUnit.SelectedItemPosition, "Hz");
                // The returned text and position are applied.
                edtIa2FreqStep.Text = res.Item1; spIa2FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Ia2 step field and spinner.
                setFreqDelta(entry, spIa2FreqStepUnit);
            }
            else if (entry == edtIa3AmpStep)
            {
                // The Ia3 step amplitude is range-checked on both bounds and reset to the saved
                // value in its unit.
                if (changeToNumber(edtIa3AmpStep.Text, spIa3AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Min || changeToNumber(edtIa3AmpStep.Text, spIa3AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Max)
                {
                    // The Ia3 step amplitude is restored from FragDelta.Ia3AmplitudeDoub, passed
                    // with "A".
                    load(edtIa3AmpStep, spIa3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa3AmpStep.Text, spIa3AmpStepUnit.SelectedItemPosition, "A");
                // The text and spinner are written together.
                edtIa3AmpStep.Text = res.Item1; spIa3AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa3PhaseStep)
            {
                // The Ia3 step phase upper limit is FragList[0].Ia3_Phase.Max.
                if (Convert.ToDouble(edtIa3PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Max)
                {
                    // With a Max of 360, for example, 370 becomes 10.
                    edtIa3PhaseStep.Text = (Convert.ToDouble(edtIa3PhaseStep.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIa3PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Min)
                {
                    // With a Min of -360, for example, -370 becomes -10.
                    edtIa3PhaseStep.Text = (Convert.ToDouble(edtIa3PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3FreqStep)
            {
                // The Ia3 step frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIa3FreqStep.Text, spIa3FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIa3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIa3FreqStepUnit.SetSelection(1);
                }
                // The upper bound is checked on the current field.
                if (changeToNumber(edtIa3FreqStep.Text, spIa3FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIa3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max.ToString();
                    // Position 1 again.
                    spIa3FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa3FreqStep.Text, spIa3FreqStepUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa3FreqStep.Text = res.Item1; spIa3FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Ia3 step field and spinner.
                setFreqDelta(entry, spIa3FreqStepUnit);
            }
            else if (entry == edtIb1AmpStep)
            {
                // The Ib1 step amplitude falls back to the saved value in its unit when it is out
                // of range.
                if (changeToNumber(edtIb1AmpStep.Text, spIb1AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Min || changeToNumber(edtIb1AmpStep.Text, spIb1AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Max)
                {
                    // The Ib1 step amplitude is restored from FragDelta.Ib1AmplitudeDoub, passed
                    // with "A".
                    load(edtIb1AmpStep, spIb1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb1AmpStep.Text, spIb1AmpStepUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb1AmpStep.Text = res.Item1; spIb1AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb1PhaseStep)
            {
                // The Ib1 step phase upper limit is FragList[0].Ib1_Phase.Max.
                if (Convert.ToDouble(edtIb1PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Max)
                {
                    // With a Max of 360, for example, 400 becomes 40.
                    edtIb1PhaseStep.Text = (Convert.ToDouble(edtIb1PhaseStep.Text) % 360).ToString();
                }
                // The lower test reads the current text.
                if (Convert.ToDouble(edtIb1PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Min)
                {
                    // With a Min of -360, for example, -400 becomes -40.
                    edtIb1PhaseStep.Text = (Convert.ToDouble(edtIb1PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1FreqStep)
            {
                // The Ib1 step frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtIb1FreqStep.Text, spIb1FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIb1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIb1FreqStepUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIb1FreqStep.Text, spIb1FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIb1FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb1FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb1FreqStep.Text, spIb1FreqStepUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb1FreqStep.Text = res.Item1; spIb1FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Ib1 step field and spinner.
                setFreqDelta(entry, spIb1FreqStepUnit);
            }
            else if (entry == edtIb2AmpStep)
            {
                // The Ib2 step amplitude is range-checked against FragList[0], with the saved value
                // as the fallback.
                if (changeToNumber(edtIb2AmpStep.Text, spIb2AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Min || changeToNumber(edtIb2AmpStep.Text, spIb2AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Max)
                {
                    // The Ib2 step amplitude is restored from FragDelta.Ib2AmplitudeDoub, passed
                    // with "A".
                    load(edtIb2AmpStep, spIb2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb2AmpStep.Text, spIb2AmpStepUnit.SelectedItemPosition, "A");
                // The text and spinner are updated together.
                edtIb2AmpStep.Text = res.Item1; spIb2AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb2PhaseStep)
            {
                // The Ib2 step phase upper limit is FragList[0].Ib2_Phase.Max.
                if (Convert.ToDouble(edtIb2PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Max)
                {
                    // With a Max of 360, for example, 1440 becomes 0.
                    edtIb2PhaseStep.Text = (Convert.ToDouble(edtIb2PhaseStep.Text) % 360).ToString();
                }
                // The lower test reads the rewritten text.
                if (Convert.ToDouble(edtIb2PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Min)
                {
                    // With a Min of -360, for example, -1441 becomes -1.
                    edtIb2PhaseStep.Text = (Convert.ToDouble(edtIb2PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2FreqStep)
            {
                // The Ib2 step frequency is compared with the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb2FreqStep.Text, spIb2FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIb2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIb2FreqStepUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIb2FreqStep.Text, spIb2FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIb2FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb2FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb2FreqStep.Text, spIb2FreqStepUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIb2FreqStep.Text = res.Item1; spIb2FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Ib2 step field and spinner.
                setFreqDelta(entry, spIb2FreqStepUnit);
            }
            else if (entry == edtIb3AmpStep)
            {
                // The Ib3 step amplitude uses the saved value in its unit when it is outside the
                // FragList[0] limits.
                if (changeToNumber(edtIb3AmpStep.Text, spIb3AmpStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Min || changeToNumber(edtIb3AmpStep.Text, spIb3AmpStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Max)
                {
                    // The Ib3 step amplitude is restored from FragDelta.Ib3AmplitudeDoub, passed
                    // with "A".
                    load(edtIb3AmpStep, spIb3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb3AmpStep.Text, spIb3AmpStepUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb3AmpStep.Text = res.Item1; spIb3AmpStepUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb3PhaseStep)
            {
                // The Ib3 step phase upper limit is FragList[0].Ib3_Phase.Max.
                if (Convert.ToDouble(edtIb3PhaseStep.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Max)
                {
                    // With a Max of 360, for example, 500 becomes 140.
                    edtIb3PhaseStep.Text = (Convert.ToDouble(edtIb3PhaseStep.Text) % 360).ToString();
                }
                // The lower test sees the updated text.
                if (Convert.ToDouble(edtIb3PhaseStep.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Min)
                {
                    // With a Min of -360, for example, -500 becomes -140.
                    edtIb3PhaseStep.Text = (Convert.ToDouble(edtIb3PhaseStep.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3FreqStep)
            {
                // The Ib3 step frequency is checked against the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIb3FreqStep.Text, spIb3FreqStepUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIb3FreqStepUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtIb3FreqStep.Text, spIb3FreqStepUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb3FreqStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb3FreqStepUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb3FreqStep.Text, spIb3FreqStepUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIb3FreqStep.Text = res.Item1; spIb3FreqStepUnit.SetSelection(res.Item2);
                // setFreqDelta gets the Ib3 step field and spinner, closing the step group.
                setFreqDelta(entry, spIb3FreqStepUnit);
            }
            else if (entry == edtStepTime)
            {
                
                // Step time has a fixed floor instead of frame limits: anything changeToNumber
                // reports below 0.001 is replaced. A zero or negative step time therefore never
                // gets past this branch, and there is no upper limit.
                if (changeToNumber(edtStepTime.Text, spStepTimeUnit.SelectedItem.ToString()) < 0.001)
                {
                    // The replacement is the literal text "1", not a value taken from the frame.
                    edtStepTime.Text = "1";
                    // Position 1 goes with the "1", so the field shows one of whatever unit that
                    // spinner entry holds.
                    spStepTimeUnit.SetSelection(1);
                }
                // The step time is then normalised with base unit "s", like the other time fields.
                var res = correctNumberAndUnit(edtStepTime.Text, spStepTimeUnit.SelectedItemPosition, "s");
                // The text and spinner are written back together.
                edtStepTime.Text = res.Item1; spStepTimeUnit.SetSelection(res.Item2); 
            }
            // **************** Final
            else if
                         (entry == edtVa1AmpFinal)
            {
                // Final amplitudes use the FragList[0] amplitude limits, the same as step
                // amplitudes; only the restore source differs.
                if (changeToNumber(edtVa1AmpFinal.Text, spVa1AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1AmpFinal.Text, spVa1AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // Restoring reads FragFinal.Va1AmplitudeDoub, so a rejected final value
                    // returns to the stored final value, not to the main or step value.
                    load(edtVa1AmpFinal, spVa1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1AmplitudeDoub, "V");
                }
                // The Va1 final amplitude is normalised with "V" after the range test.
                var res = correctNumberAndUnit(edtVa1AmpFinal.Text, spVa1AmpFinalUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVa1AmpFinal.Text = res.Item1; spVa1AmpFinalUnit.SetSelection(res.Item2);

            }
            else if (entry == edtVa1PhaseFinal)
            {
                // The Va1 final phase is compared with FragList[0].Va1_Phase.Max.
                if (Convert.ToDouble(edtVa1PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Max)
                {
                    // With a Max of 360, for example, 725 becomes 5.
                    edtVa1PhaseFinal.Text = (Convert.ToDouble(edtVa1PhaseFinal.Text) % 360).ToString();
                }
                // The lower test parses the text again.
                if (Convert.ToDouble(edtVa1PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Min)
                {
                    // With a Min of -360, for example, -725 becomes -5.
                    edtVa1PhaseFinal.Text = (Convert.ToDouble(edtVa1PhaseFinal.Text) % -360).ToString();
                }

            }
            else if (entry == edtVa1FreqFinal)
            {
                // The Va1 final frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtVa1FreqFinal.Text, spVa1FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spVa1FreqFinalUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtVa1FreqFinal.Text, spVa1FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa1FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa1FreqFinal.Text, spVa1FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied before the helper.
                edtVa1FreqFinal.Text = res.Item1; spVa1FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal is the helper for the final group, called with the field and its
                // spinner once they are settled.
                setFreqFinal(entry, spVa1FreqFinalUnit);

            }
            //Va2
            else if (entry == edtVa2AmpFinal)
            {
                // The Va2 final amplitude is reset to the saved value in its unit when it is
                // outside its limits.
                if (changeToNumber(edtVa2AmpFinal.Text, spVa2AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Min || changeToNumber(edtVa2AmpFinal.Text, spVa2AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Max)
                {
                    // The value to restore is FragFinal.Va2AmplitudeDoub, passed with "V".
                    load(edtVa2AmpFinal, spVa2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2AmplitudeDoub, "V");
                }
                // The Va2 final amplitude is normalised afterwards.
                var res = correctNumberAndUnit(edtVa2AmpFinal.Text, spVa2AmpFinalUnit.SelectedItemPosition, "V");
                // The text and spinner are written together.
                edtVa2AmpFinal.Text = res.Item1; spVa2AmpFinalUnit.SetSelection(res.Item2);


            }
            else if (entry == edtVa2PhaseFinal)
            {
                // The Va2 final phase upper limit is FragList[0].Va2_Phase.Max.
                if (Convert.ToDouble(edtVa2PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Max)
                {
                    // With a Max of 360, for example, 370 becomes 10.
                    edtVa2PhaseFinal.Text = (Convert.ToDouble(edtVa2PhaseFinal.Text) % 360).ToString();
                }
                // The lower test reads the updated text.
                if (Convert.ToDouble(edtVa2PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Min)
                {
                    // With a Min of -360, for example, -370 becomes -10.
                    edtVa2PhaseFinal.Text = (Convert.ToDouble(edtVa2PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2FreqFinal)
            {
                // The Va2 final frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVa2FreqFinal.Text, spVa2FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVa2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spVa2FreqFinalUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtVa2FreqFinal.Text, spVa2FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVa2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa2FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa2FreqFinal.Text, spVa2FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVa2FreqFinal.Text = res.Item1; spVa2FreqFinalUnit.SetSelection(res.Item2);

                // setFreqFinal gets the Va2 final field and spinner.
                setFreqFinal(entry, spVa2FreqFinalUnit);
            }
            //Va3
            else if (entry == edtVa3AmpFinal)
            {
                // The Va3 final amplitude is range-checked on both bounds, with the saved value as
                // the fallback.
                if (changeToNumber(edtVa3AmpFinal.Text, spVa3AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Min || changeToNumber(edtVa3AmpFinal.Text, spVa3AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Max)
                {
                    // The value to restore is FragFinal.Va3AmplitudeDoub, passed with "V".
                    load(edtVa3AmpFinal, spVa3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3AmplitudeDoub, "V");
                }
                // The Va3 final amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVa3AmpFinal.Text, spVa3AmpFinalUnit.SelectedItemPosition, "V");
                // The field and spinner are written together.
                edtVa3AmpFinal.Text = res.Item1; spVa3AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVa3PhaseFinal)
            {
                // The Va3 final phase upper limit is FragList[0].Va3_Phase.Max.
                if (Convert.ToDouble(edtVa3PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Max)
                {
                    // With a Max of 360, for example, 800 becomes 80.
                    edtVa3PhaseFinal.Text = (Convert.ToDouble(edtVa3PhaseFinal.Text) % 360).ToString();
                }
                // The lower test parses the current text.
                if (Convert.ToDouble(edtVa3PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Min)
                {
                    // With a Min of -360, for example, -800 becomes -80.
                    edtVa3PhaseFinal.Text = (Convert.ToDouble(edtVa3PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3FreqFinal)
            {
                // The Va3 final frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtVa3FreqFinal.Text, spVa3FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min.ToString();
                    // Position 1 is set.
                    spVa3FreqFinalUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtVa3FreqFinal.Text, spVa3FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa3FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa3FreqFinal.Text, spVa3FreqFinalUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtVa3FreqFinal.Text = res.Item1; spVa3FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Va3 final field and spinner.
                setFreqFinal(entry, spVa3FreqFinalUnit);
            }
            //Vb1
            else if (entry == edtVb1AmpFinal)
            {
                // The Vb1 final amplitude uses the saved value in its unit when it is out of range.
                if (changeToNumber(edtVb1AmpFinal.Text, spVb1AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Min || changeToNumber(edtVb1AmpFinal.Text, spVb1AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Max)
                {
                    // The value to restore is FragFinal.Vb1AmplitudeDoub, passed with "V".
                    load(edtVb1AmpFinal, spVb1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1AmplitudeDoub, "V");
                }
                // The Vb1 final amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVb1AmpFinal.Text, spVb1AmpFinalUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVb1AmpFinal.Text = res.Item1; spVb1AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVb1PhaseFinal)
            {
                // The Vb1 final phase upper limit is FragList[0].Vb1_Phase.Max.
                if (Convert.ToDouble(edtVb1PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Max)
                {
                    // With a Max of 360, for example, 361 becomes 1.
                    edtVb1PhaseFinal.Text = (Convert.ToDouble(edtVb1PhaseFinal.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtVb1PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Min)
                {
                    // With a Min of -360, for example, -361 becomes -1.
                    edtVb1PhaseFinal.Text = (Convert.ToDouble(edtVb1PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1FreqFinal)
            {
                // The Vb1 final frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVb1FreqFinal.Text, spVb1FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVb1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spVb1FreqFinalUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtVb1FreqFinal.Text, spVb1FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVb1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVb1FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVb1FreqFinal.Text, spVb1FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVb1FreqFinal.Text = res.Item1; spVb1FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Vb1 final field and spinner.
                setFreqFinal(entry, spVb1FreqFinalUnit);
            }
            else if (entry == edtIa1AmpFinal)
            {
                // The Ia1 final amplitude is range-checked, and the saved value is restored when it
                // is outside.
                if (changeToNumber(edtIa1AmpFinal.Text, spIa1AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Min || changeToNumber(edtIa1AmpFinal.Text, spIa1AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Max)
                {
                    // The Ia1 final amplitude is restored from FragFinal.Ia1AmplitudeDoub, passed
                    // with "A".
                    load(edtIa1AmpFinal, spIa1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa1AmpFinal.Text, spIa1AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa1AmpFinal.Text = res.Item1; spIa1AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa1PhaseFinal)
            {
                // The Ia1 final phase upper limit is FragList[0].Ia1_Phase.Max.
                if (Convert.ToDouble(edtIa1PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Max)
                {
                    // With a Max of 360, for example, 450 becomes 90.
                    edtIa1PhaseFinal.Text = (Convert.ToDouble(edtIa1PhaseFinal.Text) % 360).ToString();
                }
                // The lower test reads the updated text.
                if (Convert.ToDouble(edtIa1PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Min)
                {
                    // With a Min of -360, for example, -450 becomes -90.
                    edtIa1PhaseFinal.Text = (Convert.ToDouble(edtIa1PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1FreqFinal)
            {
                // The Ia1 final frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIa1FreqFinal.Text, spIa1FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIa1FreqFinalUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIa1FreqFinal.Text, spIa1FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa1FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa1FreqFinal.Text, spIa1FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa1FreqFinal.Text = res.Item1; spIa1FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ia1 final field and spinner.
                setFreqFinal(entry, spIa1FreqFinalUnit);
            }
            else if (entry == edtIa2AmpFinal)
            {
                // The Ia2 final amplitude falls back to the saved value in its unit.
                if (changeToNumber(edtIa2AmpFinal.Text, spIa2AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Min || changeToNumber(edtIa2AmpFinal.Text, spIa2AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Max)
                {
                    // The Ia2 final amplitude is restored from FragFinal.Ia2AmplitudeDoub, passed
                    // with "A".
                    load(edtIa2AmpFinal, spIa2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa2AmpFinal.Text, spIa2AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa2AmpFinal.Text = res.Item1; spIa2AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa2PhaseFinal)
            {
                // The Ia2 final phase upper limit is FragList[0].Ia2_Phase.Max.
                if (Convert.ToDouble(edtIa2PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Max)
                {
                    // With a Max of 360, for example, 730 becomes 10.
                    edtIa2PhaseFinal.Text = (Convert.ToDouble(edtIa2PhaseFinal.Text) % 360).ToString();
                }
                // The lower test parses the current text.
                if (Convert.ToDouble(edtIa2PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Min)
                {
                    // With a Min of -360, for example, -730 becomes -10.
                    edtIa2PhaseFinal.Text = (Convert.ToDouble(edtIa2PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2FreqFinal)
            {
                // The Ia2 final frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIa2FreqFinal.Text, spIa2FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIa2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIa2FreqFinalUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIa2FreqFinal.Text, spIa2FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIa2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa2FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa2FreqFinal.Text, spIa2FreqFinalUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIa2FreqFinal.Text = res.Item1; spIa2FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ia2 final field and spinner.
                setFreqFinal(entry, spIa2FreqFinalUnit);
            }
            else if (entry == edtIa3AmpFinal)
            {
                // The Ia3 final amplitude is checked on both bounds and reset to the saved value
                // when outside.
                if (changeToNumber(edtIa3AmpFinal.Text, spIa3AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Min || changeToNumber(edtIa3AmpFinal.Text, spIa3AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Max)
                {
                    // The Ia3 final amplitude is restored from FragFinal.Ia3AmplitudeDoub, passed
                    // with "A".
                    load(edtIa3AmpFinal, spIa3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa3AmpFinal.Text, spIa3AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIa3AmpFinal.Text = res.Item1; spIa3AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa3PhaseFinal)
            {
                // The Ia3 final phase upper limit is FragList[0].Ia3_Phase.Max.
                if (Convert.ToDouble(edtIa3PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Max)
                {
                    // With a Max of 360, for example, 1080 becomes 0.
                    edtIa3PhaseFinal.Text = (Convert.ToDouble(edtIa3PhaseFinal.Text) % 360).ToString();
                }
                // The lower test reads the rewritten text.
                if (Convert.ToDouble(edtIa3PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Min)
                {
                    // With a Min of -360, for example, -1090 becomes -10.
                    edtIa3PhaseFinal.Text = (Convert.ToDouble(edtIa3PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3FreqFinal)
            {
                // The Ia3 final frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtIa3FreqFinal.Text, spIa3FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIa3FreqFinalUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtIa3FreqFinal.Text, spIa3FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa3FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa3FreqFinal.Text, spIa3FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa3FreqFinal.Text = res.Item1; spIa3FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ia3 final field and spinner.
                setFreqFinal(entry, spIa3FreqFinalUnit);
            }
            else if (entry == edtIb1AmpFinal)
            {
                // The Ib1 final amplitude uses the saved value in its unit when it is out of range.
                if (changeToNumber(edtIb1AmpFinal.Text, spIb1AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Min || changeToNumber(edtIb1AmpFinal.Text, spIb1AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Max)
                {
                    // The Ib1 final amplitude is restored from FragFinal.Ib1AmplitudeDoub, passed
                    // with "A".
                    load(edtIb1AmpFinal, spIb1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb1AmpFinal.Text, spIb1AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb1AmpFinal.Text = res.Item1; spIb1AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb1PhaseFinal)
            {
                // The Ib1 final phase upper limit is FragList[0].Ib1_Phase.Max.
                if (Convert.ToDouble(edtIb1PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Max)
                {
                    // With a Max of 360, for example, 400 becomes 40.
                    edtIb1PhaseFinal.Text = (Convert.ToDouble(edtIb1PhaseFinal.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIb1PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Min)
                {
                    // With a Min of -360, for example, -400 becomes -40.
                    edtIb1PhaseFinal.Text = (Convert.ToDouble(edtIb1PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1FreqFinal)
            {
                // The Ib1 final frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb1FreqFinal.Text, spIb1FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIb1FreqFinalUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtIb1FreqFinal.Text, spIb1FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb1FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb1FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb1FreqFinal.Text, spIb1FreqFinalUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb1FreqFinal.Text = res.Item1; spIb1FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ib1 final field and spinner.
                setFreqFinal(entry, spIb1FreqFinalUnit);
            }
            else if (entry == edtIb2AmpFinal)
            {
                // The Ib2 final amplitude is range-checked, with the saved value as the fallback.
                if (changeToNumber(edtIb2AmpFinal.Text, spIb2AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Min || changeToNumber(edtIb2AmpFinal.Text, spIb2AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Max)
                {
                    // The Ib2 final amplitude is restored from FragFinal.Ib2AmplitudeDoub, passed
                    // with "A".
                    load(edtIb2AmpFinal, spIb2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb2AmpFinal.Text, spIb2AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb2AmpFinal.Text = res.Item1; spIb2AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb2PhaseFinal)
            {
                // The Ib2 final phase upper limit is FragList[0].Ib2_Phase.Max.
                if (Convert.ToDouble(edtIb2PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Max)
                {
                    // With a Max of 360, for example, 540 becomes 180.
                    edtIb2PhaseFinal.Text = (Convert.ToDouble(edtIb2PhaseFinal.Text) % 360).ToString();
                }
                // The lower test parses the updated text.
                if (Convert.ToDouble(edtIb2PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Min)
                {
                    // With a Min of -360, for example, -540 becomes -180.
                    edtIb2PhaseFinal.Text = (Convert.ToDouble(edtIb2PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2FreqFinal)
            {
                // The Ib2 final frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIb2FreqFinal.Text, spIb2FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIb2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIb2FreqFinalUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIb2FreqFinal.Text, spIb2FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIb2FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb2FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb2FreqFinal.Text, spIb2FreqFinalUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIb2FreqFinal.Text = res.Item1; spIb2FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ib2 final field and spinner.
                setFreqFinal(entry, spIb2FreqFinalUnit);
            }
            else if (entry == edtIb3AmpFinal)
            {
                // The Ib3 final amplitude is reset to the saved value when it is outside its
                // limits.
                if (changeToNumber(edtIb3AmpFinal.Text, spIb3AmpFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Min || changeToNumber(edtIb3AmpFinal.Text, spIb3AmpFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Max)
                {
                    // The Ib3 final amplitude is restored from FragFinal.Ib3AmplitudeDoub, passed
                    // with "A".
                    load(edtIb3AmpFinal, spIb3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb3AmpFinal.Text, spIb3AmpFinalUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIb3AmpFinal.Text = res.Item1; spIb3AmpFinalUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb3PhaseFinal)
            {
                // The Ib3 final phase upper limit is FragList[0].Ib3_Phase.Max.
                if (Convert.ToDouble(edtIb3PhaseFinal.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Max)
                {
                    // With a Max of 360, for example, 900 becomes 180.
                    edtIb3PhaseFinal.Text = (Convert.ToDouble(edtIb3PhaseFinal.Text) % 360).ToString();
                }
                // The lower test reads the current text.
                if (Convert.ToDouble(edtIb3PhaseFinal.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Min)
                {
                    // With a Min of -360, for example, -900 becomes -180.
                    edtIb3PhaseFinal.Text = (Convert.ToDouble(edtIb3PhaseFinal.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3FreqFinal)
            {
                // The Ib3 final frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb3FreqFinal.Text, spIb3FreqFinalUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIb3FreqFinalUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIb3FreqFinal.Text, spIb3FreqFinalUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb3FreqFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb3FreqFinalUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb3FreqFinal.Text, spIb3FreqFinalUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb3FreqFinal.Text = res.Item1; spIb3FreqFinalUnit.SetSelection(res.Item2);
                // setFreqFinal gets the Ib3 final field and spinner, closing the final group.
                setFreqFinal(entry, spIb3FreqFinalUnit);
            }
            // Reset
            else if (entry == edtVa1AmpReset)
            {
                // Reset amplitudes use the same FragList[0] limits. Out-of-range values fall back
                // to the saved value in its unit.
                if (changeToNumber(edtVa1AmpReset.Text, spVa1AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1AmpReset.Text, spVa1AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // Restoring reads FragReset.Va1AmplitudeDoub, so each group of fields restores
                    // from its own stored record: FragMain, FragDelta, FragFinal, FragReset or
                    // FragOffset.
                    load(edtVa1AmpReset, spVa1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1AmplitudeDoub, "V");
                }
                // The Va1 reset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVa1AmpReset.Text, spVa1AmpResetUnit.SelectedItemPosition, "V");
                // The field and spinner are written together.
                edtVa1AmpReset.Text = res.Item1; spVa1AmpResetUnit.SetSelection(res.Item2);

            }
            else if (entry == edtVa1PhaseReset)
            {
                // The Va1 reset phase upper limit is FragList[0].Va1_Phase.Max.
                if (Convert.ToDouble(edtVa1PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Max)
                {
                    // With a Max of 360, for example, 725 becomes 5.
                    edtVa1PhaseReset.Text = (Convert.ToDouble(edtVa1PhaseReset.Text) % 360).ToString();
                }
                // The lower test parses the updated text.
                if (Convert.ToDouble(edtVa1PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Min)
                {
                    // With a Min of -360, for example, -725 becomes -5.
                    edtVa1PhaseReset.Text = (Convert.ToDouble(edtVa1PhaseReset.Text) % -360).ToString();
                }

            }
            else if (entry == edtVa1FreqReset)
            {
                // The Va1 reset frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtVa1FreqReset.Text, spVa1FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spVa1FreqResetUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtVa1FreqReset.Text, spVa1FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa1FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa1FreqReset.Text, spVa1FreqResetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVa1FreqReset.Text = res.Item1; spVa1FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset is the reset group's helper, called once the field and spinner are
                // final.
                setFreqReset(entry, spVa1FreqResetUnit);

            }
            //Va2
            else if (entry == edtVa2AmpReset)
            {
                // The Va2 reset amplitude falls back to the saved value in its unit.
                if (changeToNumber(edtVa2AmpReset.Text, spVa2AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Min || changeToNumber(edtVa2AmpReset.Text, spVa2AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Max)
                {
                    // The value to restore is FragReset.Va2AmplitudeDoub, passed with "V".
                    load(edtVa2AmpReset, spVa2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2AmplitudeDoub, "V");
                }
                // The Va2 reset amplitude is normalised afterwards.
                var res = correctNumberAndUnit(edtVa2AmpReset.Text, spVa2AmpResetUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVa2AmpReset.Text = res.Item1; spVa2AmpResetUnit.SetSelection(res.Item2);


            }
            else if (entry == edtVa2PhaseReset)
            {
                // The Va2 reset phase upper limit is FragList[0].Va2_Phase.Max.
                if (Convert.ToDouble(edtVa2PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Max)
                {
                    // With a Max of 360, for example, 370 becomes 10.
                    edtVa2PhaseReset.Text = (Convert.ToDouble(edtVa2PhaseReset.Text) % 360).ToString();
                }
                // The lower test reads the rewritten text.
                if (Convert.ToDouble(edtVa2PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Min)
                {
                    // With a Min of -360, for example, -370 becomes -10.
                    edtVa2PhaseReset.Text = (Convert.ToDouble(edtVa2PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2FreqReset)
            {
                // The Va2 reset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVa2FreqReset.Text, spVa2FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVa2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spVa2FreqResetUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtVa2FreqReset.Text, spVa2FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVa2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa2FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa2FreqReset.Text, spVa2FreqResetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtVa2FreqReset.Text = res.Item1; spVa2FreqResetUnit.SetSelection(res.Item2);

                // setFreqReset gets the Va2 reset field and spinner.
                setFreqReset(entry, spVa2FreqResetUnit);
            }
            //Va3
            else if (entry == edtVa3AmpReset)
            {
                // The Va3 reset amplitude is checked on both bounds, with the saved value as the
                // fallback.
                if (changeToNumber(edtVa3AmpReset.Text, spVa3AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Min || changeToNumber(edtVa3AmpReset.Text, spVa3AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Max)
                {
                    // The value to restore is FragReset.Va3AmplitudeDoub, passed with "V".
                    load(edtVa3AmpReset, spVa3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3AmplitudeDoub, "V");
                }
                // The Va3 reset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVa3AmpReset.Text, spVa3AmpResetUnit.SelectedItemPosition, "V");
                // The field and spinner are written together.
                edtVa3AmpReset.Text = res.Item1; spVa3AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVa3PhaseReset)
            {
                // The Va3 reset phase upper limit is FragList[0].Va3_Phase.Max.
                if (Convert.ToDouble(edtVa3PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Max)
                {
                    // With a Max of 360, for example, 800 becomes 80.
                    edtVa3PhaseReset.Text = (Convert.ToDouble(edtVa3PhaseReset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtVa3PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Min)
                {
                    // With a Min of -360, for example, -800 becomes -80.
                    edtVa3PhaseReset.Text = (Convert.ToDouble(edtVa3PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3FreqReset)
            {
                // The Va3 reset frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtVa3FreqReset.Text, spVa3FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min.ToString();
                    // Position 1 is set.
                    spVa3FreqResetUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtVa3FreqReset.Text, spVa3FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa3FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa3FreqReset.Text, spVa3FreqResetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVa3FreqReset.Text = res.Item1; spVa3FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Va3 reset field and spinner.
                setFreqReset(entry, spVa3FreqResetUnit);
            }
            else if (entry == edtVb1AmpReset)
            {
                // The Vb1 reset amplitude uses the saved value in its unit when it is out of range.
                if (changeToNumber(edtVb1AmpReset.Text, spVb1AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Min || changeToNumber(edtVb1AmpReset.Text, spVb1AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Max)
                {
                    // The value to restore is FragReset.Vb1AmplitudeDoub, passed with "V".
                    load(edtVb1AmpReset, spVb1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1AmplitudeDoub, "V");
                }
                // The Vb1 reset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVb1AmpReset.Text, spVb1AmpResetUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVb1AmpReset.Text = res.Item1; spVb1AmpResetUnit.SetSelection(res.Item2);
            }
            //Vb1
            else if (entry == edtVb1PhaseReset)
            {
                // The Vb1 reset phase upper limit is FragList[0].Vb1_Phase.Max.
                if (Convert.ToDouble(edtVb1PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Max)
                {
                    // With a Max of 360, for example, 361 becomes 1.
                    edtVb1PhaseReset.Text = (Convert.ToDouble(edtVb1PhaseReset.Text) % 360).ToString();
                }
                // The lower test parses the current text.
                if (Convert.ToDouble(edtVb1PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Min)
                {
                    // With a Min of -360, for example, -361 becomes -1.
                    edtVb1PhaseReset.Text = (Convert.ToDouble(edtVb1PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1FreqReset)
            {
                // The Vb1 reset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVb1FreqReset.Text, spVb1FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVb1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spVb1FreqResetUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtVb1FreqReset.Text, spVb1FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVb1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVb1FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVb1FreqReset.Text, spVb1FreqResetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtVb1FreqReset.Text = res.Item1; spVb1FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Vb1 reset field and spinner.
                setFreqReset(entry, spVb1FreqResetUnit);
            }
            else if (entry == edtIa1AmpReset)
            {
                // The Ia1 reset amplitude is range-checked, and the saved value is restored when it
                // is outside.
                if (changeToNumber(edtIa1AmpReset.Text, spIa1AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Min || changeToNumber(edtIa1AmpReset.Text, spIa1AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Max)
                {
                    // The Ia1 reset amplitude is restored from FragReset.Ia1AmplitudeDoub, passed
                    // with "A".
                    load(edtIa1AmpReset, spIa1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa1AmpReset.Text, spIa1AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa1AmpReset.Text = res.Item1; spIa1AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa1PhaseReset)
            {
                // The Ia1 reset phase upper limit is FragList[0].Ia1_Phase.Max.
                if (Convert.ToDouble(edtIa1PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Max)
                {
                    // With a Max of 360, for example, 450 becomes 90.
                    edtIa1PhaseReset.Text = (Convert.ToDouble(edtIa1PhaseReset.Text) % 360).ToString();
                }
                // The lower test reads the updated text.
                if (Convert.ToDouble(edtIa1PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Min)
                {
                    // With a Min of -360, for example, -450 becomes -90.
                    edtIa1PhaseReset.Text = (Convert.ToDouble(edtIa1PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1FreqReset)
            {
                // The Ia1 reset frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtIa1FreqReset.Text, spIa1FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIa1FreqResetUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIa1FreqReset.Text, spIa1FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa1FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa1FreqReset.Text, spIa1FreqResetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa1FreqReset.Text = res.Item1; spIa1FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ia1 reset field and spinner.
                setFreqReset(entry, spIa1FreqResetUnit);
            }
            else if (entry == edtIa2AmpReset)
            {
                // The Ia2 reset amplitude falls back to the saved value in its unit.
                if (changeToNumber(edtIa2AmpReset.Text, spIa2AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Min || changeToNumber(edtIa2AmpReset.Text, spIa2AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Max)
                {
                    // The Ia2 reset amplitude is restored from FragReset.Ia2AmplitudeDoub, passed
                    // with "A".
                    load(edtIa2AmpReset, spIa2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa2AmpReset.Text, spIa2AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIa2AmpReset.Text = res.Item1; spIa2AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa2PhaseReset)
            {
                // The Ia2 reset phase upper limit is FragList[0].Ia2_Phase.Max.
                if (Convert.ToDouble(edtIa2PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Max)
                {
                    // With a Max of 360, for example, 730 becomes 10.
                    edtIa2PhaseReset.Text = (Convert.ToDouble(edtIa2PhaseReset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIa2PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Min)
                {
                    // With a Min of -360, for example, -730 becomes -10.
                    edtIa2PhaseReset.Text = (Convert.ToDouble(edtIa2PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2FreqReset)
            {
                // The Ia2 reset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIa2FreqReset.Text, spIa2FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIa2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIa2FreqResetUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtIa2FreqReset.Text, spIa2FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIa2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa2FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa2FreqReset.Text, spIa2FreqResetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIa2FreqReset.Text = res.Item1; spIa2FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ia2 reset field and spinner.
                setFreqReset(entry, spIa2FreqResetUnit);
            }
            else if (entry == edtIa3AmpReset)
            {
                // The Ia3 reset amplitude is checked on both bounds and reset to the saved value
                // when outside.
                if (changeToNumber(edtIa3AmpReset.Text, spIa3AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Min || changeToNumber(edtIa3AmpReset.Text, spIa3AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Max)
                {
                    // The Ia3 reset amplitude is restored from FragReset.Ia3AmplitudeDoub, passed
                    // with "A".
                    load(edtIa3AmpReset, spIa3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa3AmpReset.Text, spIa3AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa3AmpReset.Text = res.Item1; spIa3AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa3PhaseReset)
            {
                // The Ia3 reset phase upper limit is FragList[0].Ia3_Phase.Max.
                if (Convert.ToDouble(edtIa3PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Max)
                {
                    // With a Max of 360, for example, 1000 becomes 280.
                    edtIa3PhaseReset.Text = (Convert.ToDouble(edtIa3PhaseReset.Text) % 360).ToString();
                }
                // The lower test parses the rewritten text.
                if (Convert.ToDouble(edtIa3PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Min)
                {
                    // With a Min of -360, for example, -1000 becomes -280.
                    edtIa3PhaseReset.Text = (Convert.ToDouble(edtIa3PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3FreqReset)
            {
                // The Ia3 reset frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIa3FreqReset.Text, spIa3FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIa3FreqResetUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtIa3FreqReset.Text, spIa3FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa3FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa3FreqReset.Text, spIa3FreqResetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa3FreqReset.Text = res.Item1; spIa3FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ia3 reset field and spinner.
                setFreqReset(entry, spIa3FreqResetUnit);
            }
            else if (entry == edtIb1AmpReset)
            {
                // The Ib1 reset amplitude uses the saved value in its unit when it is out of range.
                if (changeToNumber(edtIb1AmpReset.Text, spIb1AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Min || changeToNumber(edtIb1AmpReset.Text, spIb1AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Max)
                {
                    // The Ib1 reset amplitude is restored from FragReset.Ib1AmplitudeDoub, passed
                    // with "A".
                    load(edtIb1AmpReset, spIb1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb1AmpReset.Text, spIb1AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIb1AmpReset.Text = res.Item1; spIb1AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb1PhaseReset)
            {
                // The Ib1 reset phase upper limit is FragList[0].Ib1_Phase.Max.
                if (Convert.ToDouble(edtIb1PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Max)
                {
                    // With a Max of 360, for example, 400 becomes 40.
                    edtIb1PhaseReset.Text = (Convert.ToDouble(edtIb1PhaseReset.Text) % 360).ToString();
                }
                // The lower test reads the current text.
                if (Convert.ToDouble(edtIb1PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Min)
                {
                    // With a Min of -360, for example, -400 becomes -40.
                    edtIb1PhaseReset.Text = (Convert.ToDouble(edtIb1PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1FreqReset)
            {
                // The Ib1 reset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb1FreqReset.Text, spIb1FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIb1FreqResetUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIb1FreqReset.Text, spIb1FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb1FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb1FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb1FreqReset.Text, spIb1FreqResetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb1FreqReset.Text = res.Item1; spIb1FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ib1 reset field and spinner.
                setFreqReset(entry, spIb1FreqResetUnit);
            }
            else if (entry == edtIb2AmpReset)
            {
                // The Ib2 reset amplitude is range-checked, with the saved value as the fallback.
                if (changeToNumber(edtIb2AmpReset.Text, spIb2AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Min || changeToNumber(edtIb2AmpReset.Text, spIb2AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Max)
                {
                    // The Ib2 reset amplitude is restored from FragReset.Ib2AmplitudeDoub, passed
                    // with "A".
                    load(edtIb2AmpReset, spIb2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb2AmpReset.Text, spIb2AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb2AmpReset.Text = res.Item1; spIb2AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb2PhaseReset)
            {
                // The Ib2 reset phase upper limit is FragList[0].Ib2_Phase.Max.
                if (Convert.ToDouble(edtIb2PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Max)
                {
                    // With a Max of 360, for example, 540 becomes 180.
                    edtIb2PhaseReset.Text = (Convert.ToDouble(edtIb2PhaseReset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIb2PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Min)
                {
                    // With a Min of -360, for example, -540 becomes -180.
                    edtIb2PhaseReset.Text = (Convert.ToDouble(edtIb2PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2FreqReset)
            {
                // The Ib2 reset frequency is compared with the FragList[0] Min in the chosen unit.
                if (changeToNumber(edtIb2FreqReset.Text, spIb2FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIb2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIb2FreqResetUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIb2FreqReset.Text, spIb2FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIb2FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb2FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb2FreqReset.Text, spIb2FreqResetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIb2FreqReset.Text = res.Item1; spIb2FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ib2 reset field and spinner.
                setFreqReset(entry, spIb2FreqResetUnit);
            }
            else if (entry == edtIb3AmpReset)
            {
                // The Ib3 reset amplitude is reset to the saved value when it is outside its
                // limits.
                if (changeToNumber(edtIb3AmpReset.Text, spIb3AmpResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Min || changeToNumber(edtIb3AmpReset.Text, spIb3AmpResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Max)
                {
                    // The Ib3 reset amplitude is restored from FragReset.Ib3AmplitudeDoub, passed
                    // with "A".
                    load(edtIb3AmpReset, spIb3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb3AmpReset.Text, spIb3AmpResetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIb3AmpReset.Text = res.Item1; spIb3AmpResetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb3PhaseReset)
            {
                // The Ib3 reset phase upper limit is FragList[0].Ib3_Phase.Max.
                if (Convert.ToDouble(edtIb3PhaseReset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Max)
                {
                    // With a Max of 360, for example, 900 becomes 180.
                    edtIb3PhaseReset.Text = (Convert.ToDouble(edtIb3PhaseReset.Text) % 360).ToString();
                }
                // The lower test parses the updated text.
                if (Convert.ToDouble(edtIb3PhaseReset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Min)
                {
                    // With a Min of -360, for example, -900 becomes -180.
                    edtIb3PhaseReset.Text = (Convert.ToDouble(edtIb3PhaseReset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3FreqReset)
            {
                // The Ib3 reset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb3FreqReset.Text, spIb3FreqResetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIb3FreqResetUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtIb3FreqReset.Text, spIb3FreqResetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb3FreqReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb3FreqResetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb3FreqReset.Text, spIb3FreqResetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb3FreqReset.Text = res.Item1; spIb3FreqResetUnit.SetSelection(res.Item2);
                // setFreqReset gets the Ib3 reset field and spinner, closing the reset group.
                setFreqReset(entry, spIb3FreqResetUnit);
            }
            else if (entry == edtResetTime)
            {
                // Reset time is only normalised with base unit "s". Unlike the timeout it is not
                // copied into another field, and unlike step time it has no lower floor.
                var res = correctNumberAndUnit(edtResetTime.Text, spResetTimeUnit.SelectedItemPosition, "s");
                // Only the reset time field itself is changed.
                edtResetTime.Text = res.Item1; 
                // Only the reset time spinner is changed.
                spResetTimeUnit.SetSelection(res.Item2);
            }
            //Offset
            else if (entry == edtVa1AmpOffset)
            {
                // Offset amplitudes are bounded by the same FragList[0] amplitude limits as a full
                // amplitude. Out-of-range values fall back to the saved value in its unit.
                if (changeToNumber(edtVa1AmpOffset.Text, spVa1AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1AmpOffset.Text, spVa1AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // Restoring reads FragOffset.Va1AmplitudeDoub, the offset group's own stored
                    // record, passed with "V".
                    load(edtVa1AmpOffset, spVa1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1AmplitudeDoub, "V");
                }
                // The Va1 offset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVa1AmpOffset.Text, spVa1AmpOffsetUnit.SelectedItemPosition, "V");
                // The field and spinner are written together.
                edtVa1AmpOffset.Text = res.Item1; spVa1AmpOffsetUnit.SetSelection(res.Item2);

            }
            else if (entry == edtVa1PhaseOffset)
            {
                // The Va1 offset phase upper limit is FragList[0].Va1_Phase.Max.
                if (Convert.ToDouble(edtVa1PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Max)
                {
                    // With a Max of 360, for example, 725 becomes 5.
                    edtVa1PhaseOffset.Text = (Convert.ToDouble(edtVa1PhaseOffset.Text) % 360).ToString();
                }
                // The lower test reads the rewritten text.
                if (Convert.ToDouble(edtVa1PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Min)
                {
                    // With a Min of -360, for example, -725 becomes -5.
                    edtVa1PhaseOffset.Text = (Convert.ToDouble(edtVa1PhaseOffset.Text) % -360).ToString();
                }

            }
            else if (entry == edtVa1FreqOffset)
            {
                // The Va1 offset frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtVa1FreqOffset.Text, spVa1FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min.ToString();
                    // Position 1 is set.
                    spVa1FreqOffsetUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtVa1FreqOffset.Text, spVa1FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa1FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa1FreqOffset.Text, spVa1FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVa1FreqOffset.Text = res.Item1; spVa1FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset is the offset group's helper, called with the settled field and
                // spinner.
                setFreqOffset(entry, spVa1FreqOffsetUnit);

            }
            //Va2
            else if (entry == edtVa2AmpOffset)
            {
                // The Va2 offset amplitude falls back to the saved value in its unit.
                if (changeToNumber(edtVa2AmpOffset.Text, spVa2AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Min || changeToNumber(edtVa2AmpOffset.Text, spVa2AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Max)
                {
                    // The value to restore is FragOffset.Va2AmplitudeDoub, passed with "V".
                    load(edtVa2AmpOffset, spVa2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2AmplitudeDoub, "V");
                }
                // The Va2 offset amplitude is normalised afterwards.
                var res = correctNumberAndUnit(edtVa2AmpOffset.Text, spVa2AmpOffsetUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVa2AmpOffset.Text = res.Item1; spVa2AmpOffsetUnit.SetSelection(res.Item2);


            }
            else if (entry == edtVa2PhaseOffset)
            {
                // The Va2 offset phase upper limit is FragList[0].Va2_Phase.Max.
                if (Convert.ToDouble(edtVa2PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Max)
                {
                    // With a Max of 360, for example, 370 becomes 10.
                    edtVa2PhaseOffset.Text = (Convert.ToDouble(edtVa2PhaseOffset.Text) % 360).ToString();
                }
                // The lower test parses the current text.
                if (Convert.ToDouble(edtVa2PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Min)
                {
                    // With a Min of -360, for example, -370 becomes -10.
                    edtVa2PhaseOffset.Text = (Convert.ToDouble(edtVa2PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2FreqOffset)
            {
                // The Va2 offset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVa2FreqOffset.Text, spVa2FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVa2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spVa2FreqOffsetUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtVa2FreqOffset.Text, spVa2FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVa2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa2FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa2FreqOffset.Text, spVa2FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtVa2FreqOffset.Text = res.Item1; spVa2FreqOffsetUnit.SetSelection(res.Item2);

                // setFreqOffset gets the Va2 offset field and spinner.
                setFreqOffset(entry, spVa2FreqOffsetUnit);
            }
            //Va3
            else if (entry == edtVa3AmpOffset)
            {
                // The Va3 offset amplitude is checked on both bounds, with the saved value as the
                // fallback.
                if (changeToNumber(edtVa3AmpOffset.Text, spVa3AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Min || changeToNumber(edtVa3AmpOffset.Text, spVa3AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Max)
                {
                    // The value to restore is FragOffset.Va3AmplitudeDoub, passed with "V".
                    load(edtVa3AmpOffset, spVa3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3AmplitudeDoub, "V");
                }
                // The Va3 offset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVa3AmpOffset.Text, spVa3AmpOffsetUnit.SelectedItemPosition, "V");
                // The field and spinner are written together.
                edtVa3AmpOffset.Text = res.Item1; spVa3AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtVa3PhaseOffset)
            {
                // The Va3 offset phase upper limit is FragList[0].Va3_Phase.Max.
                if (Convert.ToDouble(edtVa3PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Max)
                {
                    // With a Max of 360, for example, 800 becomes 80.
                    edtVa3PhaseOffset.Text = (Convert.ToDouble(edtVa3PhaseOffset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtVa3PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Min)
                {
                    // With a Min of -360, for example, -800 becomes -80.
                    edtVa3PhaseOffset.Text = (Convert.ToDouble(edtVa3PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3FreqOffset)
            {
                // The Va3 offset frequency is compared with the FragList[0] Min in the chosen
                // unit.
                if (changeToNumber(edtVa3FreqOffset.Text, spVa3FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtVa3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spVa3FreqOffsetUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtVa3FreqOffset.Text, spVa3FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtVa3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVa3FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVa3FreqOffset.Text, spVa3FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtVa3FreqOffset.Text = res.Item1; spVa3FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Va3 offset field and spinner.
                setFreqOffset(entry, spVa3FreqOffsetUnit);
            }
            else if (entry == edtVb1AmpOffset)
            {
                // The Vb1 offset amplitude uses the saved value in its unit when it is out of
                // range.
                if (changeToNumber(edtVb1AmpOffset.Text, spVb1AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Min || changeToNumber(edtVb1AmpOffset.Text, spVb1AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Max)
                {
                    // The value to restore is FragOffset.Vb1AmplitudeDoub, passed with "V".
                    load(edtVb1AmpOffset, spVb1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1AmplitudeDoub, "V");
                }
                // The Vb1 offset amplitude is normalised with "V".
                var res = correctNumberAndUnit(edtVb1AmpOffset.Text, spVb1AmpOffsetUnit.SelectedItemPosition, "V");
                // The field and spinner are updated together.
                edtVb1AmpOffset.Text = res.Item1; spVb1AmpOffsetUnit.SetSelection(res.Item2);
            }
            //Vb1
            else if (entry == edtVb1PhaseOffset)
            {
                // The Vb1 offset phase upper limit is FragList[0].Vb1_Phase.Max.
                if (Convert.ToDouble(edtVb1PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Max)
                {
                    // With a Max of 360, for example, 361 becomes 1.
                    edtVb1PhaseOffset.Text = (Convert.ToDouble(edtVb1PhaseOffset.Text) % 360).ToString();
                }
                // The lower test reads the updated text.
                if (Convert.ToDouble(edtVb1PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Min)
                {
                    // With a Min of -360, for example, -361 becomes -1.
                    edtVb1PhaseOffset.Text = (Convert.ToDouble(edtVb1PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1FreqOffset)
            {
                // The Vb1 offset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtVb1FreqOffset.Text, spVb1FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtVb1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min.ToString();
                    // Position 1 is set.
                    spVb1FreqOffsetUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtVb1FreqOffset.Text, spVb1FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtVb1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spVb1FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtVb1FreqOffset.Text, spVb1FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtVb1FreqOffset.Text = res.Item1; spVb1FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Vb1 offset field and spinner.
                setFreqOffset(entry, spVb1FreqOffsetUnit);
            }
            else if (entry == edtIa1AmpOffset)
            {
                // The Ia1 offset amplitude is range-checked, and the saved value is restored when
                // it is outside.
                if (changeToNumber(edtIa1AmpOffset.Text, spIa1AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Min || changeToNumber(edtIa1AmpOffset.Text, spIa1AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Max)
                {
                    // The Ia1 offset amplitude is restored from FragOffset.Ia1AmplitudeDoub,
                    // passed with "A".
                    load(edtIa1AmpOffset, spIa1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa1AmpOffset.Text, spIa1AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa1AmpOffset.Text = res.Item1; spIa1AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa1PhaseOffset)
            {
                // The Ia1 offset phase upper limit is FragList[0].Ia1_Phase.Max.
                if (Convert.ToDouble(edtIa1PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Max)
                {
                    // With a Max of 360, for example, 450 becomes 90.
                    edtIa1PhaseOffset.Text = (Convert.ToDouble(edtIa1PhaseOffset.Text) % 360).ToString();
                }
                // The lower test parses the rewritten text.
                if (Convert.ToDouble(edtIa1PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Min)
                {
                    // With a Min of -360, for example, -450 becomes -90.
                    edtIa1PhaseOffset.Text = (Convert.ToDouble(edtIa1PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1FreqOffset)
            {
                // The Ia1 offset frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIa1FreqOffset.Text, spIa1FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIa1FreqOffsetUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtIa1FreqOffset.Text, spIa1FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa1FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa1FreqOffset.Text, spIa1FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa1FreqOffset.Text = res.Item1; spIa1FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ia1 offset field and spinner.
                setFreqOffset(entry, spIa1FreqOffsetUnit);
            }
            else if (entry == edtIa2AmpOffset)
            {
                // The Ia2 offset amplitude falls back to the saved value in its unit.
                if (changeToNumber(edtIa2AmpOffset.Text, spIa2AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Min || changeToNumber(edtIa2AmpOffset.Text, spIa2AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Max)
                {
                    // The Ia2 offset amplitude is restored from FragOffset.Ia2AmplitudeDoub,
                    // passed with "A".
                    load(edtIa2AmpOffset, spIa2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa2AmpOffset.Text, spIa2AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIa2AmpOffset.Text = res.Item1; spIa2AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa2PhaseOffset)
            {
                // The Ia2 offset phase upper limit is FragList[0].Ia2_Phase.Max.
                if (Convert.ToDouble(edtIa2PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Max)
                {
                    // With a Max of 360, for example, 730 becomes 10.
                    edtIa2PhaseOffset.Text = (Convert.ToDouble(edtIa2PhaseOffset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIa2PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Min)
                {
                    // With a Min of -360, for example, -730 becomes -10.
                    edtIa2PhaseOffset.Text = (Convert.ToDouble(edtIa2PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2FreqOffset)
            {
                // The Ia2 offset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIa2FreqOffset.Text, spIa2FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIa2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIa2FreqOffsetUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIa2FreqOffset.Text, spIa2FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIa2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa2FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa2FreqOffset.Text, spIa2FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIa2FreqOffset.Text = res.Item1; spIa2FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ia2 offset field and spinner.
                setFreqOffset(entry, spIa2FreqOffsetUnit);
            }
            else if (entry == edtIa3AmpOffset)
            {
                // The Ia3 offset amplitude is checked on both bounds and reset to the saved value
                // when outside.
                if (changeToNumber(edtIa3AmpOffset.Text, spIa3AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Min || changeToNumber(edtIa3AmpOffset.Text, spIa3AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Max)
                {
                    // The Ia3 offset amplitude is restored from FragOffset.Ia3AmplitudeDoub,
                    // passed with "A".
                    load(edtIa3AmpOffset, spIa3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIa3AmpOffset.Text, spIa3AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIa3AmpOffset.Text = res.Item1; spIa3AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIa3PhaseOffset)
            {
                // The Ia3 offset phase upper limit is FragList[0].Ia3_Phase.Max.
                if (Convert.ToDouble(edtIa3PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Max)
                {
                    // With a Max of 360, for example, 1080 becomes 0.
                    edtIa3PhaseOffset.Text = (Convert.ToDouble(edtIa3PhaseOffset.Text) % 360).ToString();
                }
                // The lower test reads the current text.
                if (Convert.ToDouble(edtIa3PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Min)
                {
                    // With a Min of -360, for example, -1090 becomes -10.
                    edtIa3PhaseOffset.Text = (Convert.ToDouble(edtIa3PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3FreqOffset)
            {
                // The Ia3 offset frequency is compared with the FragList[0] Min in the chosen
                // unit.
                if (changeToNumber(edtIa3FreqOffset.Text, spIa3FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIa3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIa3FreqOffsetUnit.SetSelection(1);
                }
                // The upper test uses the current field.
                if (changeToNumber(edtIa3FreqOffset.Text, spIa3FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIa3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIa3FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIa3FreqOffset.Text, spIa3FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIa3FreqOffset.Text = res.Item1; spIa3FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ia3 offset field and spinner.
                setFreqOffset(entry, spIa3FreqOffsetUnit);
            }
            else if (entry == edtIb1AmpOffset)
            {
                // The Ib1 offset amplitude uses the saved value in its unit when it is out of
                // range.
                if (changeToNumber(edtIb1AmpOffset.Text, spIb1AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Min || changeToNumber(edtIb1AmpOffset.Text, spIb1AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Max)
                {
                    // The Ib1 offset amplitude is restored from FragOffset.Ib1AmplitudeDoub,
                    // passed with "A".
                    load(edtIb1AmpOffset, spIb1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb1AmpOffset.Text, spIb1AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIb1AmpOffset.Text = res.Item1; spIb1AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb1PhaseOffset)
            {
                // The Ib1 offset phase upper limit is FragList[0].Ib1_Phase.Max.
                if (Convert.ToDouble(edtIb1PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Max)
                {
                    // With a Max of 360, for example, 400 becomes 40.
                    edtIb1PhaseOffset.Text = (Convert.ToDouble(edtIb1PhaseOffset.Text) % 360).ToString();
                }
                // The lower test parses the updated text.
                if (Convert.ToDouble(edtIb1PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Min)
                {
                    // With a Min of -360, for example, -400 becomes -40.
                    edtIb1PhaseOffset.Text = (Convert.ToDouble(edtIb1PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1FreqOffset)
            {
                // The Ib1 offset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb1FreqOffset.Text, spIb1FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min.ToString();
                    // Position 1 goes with it.
                    spIb1FreqOffsetUnit.SetSelection(1);
                }
                // The upper test reads the field again.
                if (changeToNumber(edtIb1FreqOffset.Text, spIb1FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb1FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb1FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb1FreqOffset.Text, spIb1FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb1FreqOffset.Text = res.Item1; spIb1FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ib1 offset field and spinner.
                setFreqOffset(entry, spIb1FreqOffsetUnit);
            }
            else if (entry == edtIb2AmpOffset)
            {
                // The Ib2 offset amplitude is range-checked, with the saved value as the fallback.
                if (changeToNumber(edtIb2AmpOffset.Text, spIb2AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Min || changeToNumber(edtIb2AmpOffset.Text, spIb2AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Max)
                {
                    // The Ib2 offset amplitude is restored from FragOffset.Ib2AmplitudeDoub,
                    // passed with "A".
                    load(edtIb2AmpOffset, spIb2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb2AmpOffset.Text, spIb2AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are written together.
                edtIb2AmpOffset.Text = res.Item1; spIb2AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb2PhaseOffset)
            {
                // The Ib2 offset phase upper limit is FragList[0].Ib2_Phase.Max.
                if (Convert.ToDouble(edtIb2PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Max)
                {
                    // With a Max of 360, for example, 540 becomes 180.
                    edtIb2PhaseOffset.Text = (Convert.ToDouble(edtIb2PhaseOffset.Text) % 360).ToString();
                }
                // The lower test sees any upper rewrite.
                if (Convert.ToDouble(edtIb2PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Min)
                {
                    // With a Min of -360, for example, -540 becomes -180.
                    edtIb2PhaseOffset.Text = (Convert.ToDouble(edtIb2PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2FreqOffset)
            {
                // The Ib2 offset frequency is compared with the FragList[0] Min in the selected
                // unit.
                if (changeToNumber(edtIb2FreqOffset.Text, spIb2FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min)
                {
                    // The Min text replaces a low entry.
                    edtIb2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min.ToString();
                    // Position 1 accompanies it.
                    spIb2FreqOffsetUnit.SetSelection(1);
                }
                // The upper test uses the field as it now stands.
                if (changeToNumber(edtIb2FreqOffset.Text, spIb2FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max)
                {
                    // The Max text replaces a high entry.
                    edtIb2FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb2FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb2FreqOffset.Text, spIb2FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The text and position are applied.
                edtIb2FreqOffset.Text = res.Item1; spIb2FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ib2 offset field and spinner.
                setFreqOffset(entry, spIb2FreqOffsetUnit);
            }
            else if (entry == edtIb3AmpOffset)
            {
                // The Ib3 offset amplitude is reset to the saved value when it is outside its
                // limits.
                if (changeToNumber(edtIb3AmpOffset.Text, spIb3AmpOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Min || changeToNumber(edtIb3AmpOffset.Text, spIb3AmpOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Max)
                {
                    // The Ib3 offset amplitude is restored from FragOffset.Ib3AmplitudeDoub,
                    // passed with "A".
                    load(edtIb3AmpOffset, spIb3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3AmplitudeDoub, "A");
                }
                // It is normalised with base unit "A".
                var res = correctNumberAndUnit(edtIb3AmpOffset.Text, spIb3AmpOffsetUnit.SelectedItemPosition, "A");
                // The field and spinner are updated together.
                edtIb3AmpOffset.Text = res.Item1; spIb3AmpOffsetUnit.SetSelection(res.Item2);
            }
            else if (entry == edtIb3PhaseOffset)
            {
                // The Ib3 offset phase upper limit is FragList[0].Ib3_Phase.Max.
                if (Convert.ToDouble(edtIb3PhaseOffset.Text) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Max)
                {
                    // With a Max of 360, for example, 900 becomes 180.
                    edtIb3PhaseOffset.Text = (Convert.ToDouble(edtIb3PhaseOffset.Text) % 360).ToString();
                }
                // The lower test reads the rewritten text.
                if (Convert.ToDouble(edtIb3PhaseOffset.Text) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Min)
                {
                    // With a Min of -360, for example, -900 becomes -180.
                    edtIb3PhaseOffset.Text = (Convert.ToDouble(edtIb3PhaseOffset.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3FreqOffset)
            {
                // The Ib3 offset frequency is checked against the FragList[0] Min after unit
                // conversion.
                if (changeToNumber(edtIb3FreqOffset.Text, spIb3FreqOffsetUnit.SelectedItem.ToString()) < OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min)
                {
                    // The Min text is written for a low entry.
                    edtIb3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min.ToString();
                    // Position 1 is set.
                    spIb3FreqOffsetUnit.SetSelection(1);
                }
                // The upper test re-reads the field.
                if (changeToNumber(edtIb3FreqOffset.Text, spIb3FreqOffsetUnit.SelectedItem.ToString()) > OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max)
                {
                    // The Max text is written for a high entry.
                    edtIb3FreqOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max.ToString();
                    // Position 1 is set.
                    spIb3FreqOffsetUnit.SetSelection(1);
                }
                // Normalisation with "Hz".
                var res = correctNumberAndUnit(edtIb3FreqOffset.Text, spIb3FreqOffsetUnit.SelectedItemPosition, "Hz");
                // The result is applied.
                edtIb3FreqOffset.Text = res.Item1; spIb3FreqOffsetUnit.SetSelection(res.Item2);
                // setFreqOffset gets the Ib3 offset field and spinner, the last branch in the
                // chain.
                setFreqOffset(entry, spIb3FreqOffsetUnit);
            }

            // This runs after whichever branch matched: the Tag restore, a branch that changed
            // nothing, or no branch at all for an unlisted field. Every call that gets this far
            // ends by saving. An exception thrown by a parse or lookup above skips the save.
            SaveData();
        }
    }
}
