/*
 * Checks and reshapes the text of one edited field on the sequencer table, then saves it. The
 * EditText passed in is matched by reference against the amplitude, phase and frequency fields of
 * the Va, Vb, Ia and Ib channels, the timeout field and the state-number field. Every range check
 * reads its limits from FragList[0] of the frame at CurrentFrameIndex in
 * SplashActivity.OwnerController.TestNear. Amplitude and frequency values are compared after
 * changeToNumber combines the text with the unit spinner. Each branch except state navigation ends
 * in SaveData, which saves what the fields hold at that point.
 */
using Android.OS;
using Android.Support.V4.App;
using System;
using Android.App;
using Android.Widget;
using Android.Views;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Runs once per edited field and changes that field's text, and often its unit spinner, in
        /// place. Branches are picked by reference equality, so an EditText that matches no branch
        /// still goes on to SaveData unchanged. The order inside each branch matters: a later check
        /// reads the text that an earlier step wrote, not the text the user typed.
        /// </summary>
        private void Update_Entries(EditText entry)
        {
            // Empty text, a lone ".", a lone "-" or "-." cannot be parsed, so the text is put back from
            // the Tag. This path checks nothing else and goes straight to SaveData, so the
            // restored text is saved without a range check.
            if (entry.Text.Trim().Length == 0 || entry.Text == "." || entry.Text=="-" || entry.Text == "-.")
            {
                // The Tag must already hold a value, because Tag.ToString() on a null Tag throws
                // NullReferenceException and nothing is saved.
                entry.Text = entry.Tag.ToString();
            }

            else if (entry == edtNumberOfState)
            {
                // The state index is moved before anything is reloaded, so LoadData fills the
                // fields from the newly chosen state and not the old one.
                StateIndexChangedByNavigationTextBox();

                // After the fields are reloaded, returning here keeps SaveData from running for
                // this edit, so the values just loaded are not written straight back.
                LoadData();
                // This is the only branch that skips the SaveData call at the end of the method.
                return;
            }
            else if (entry == edtVa1Amp)
            {
                // Both limits are compared with the number changeToNumber builds from the text and
                // the spinner's item text. With ||, a value below Min stops after the first call,
                // and the second parse runs only when the first test is false. Text that cannot be
                // turned into a number makes changeToNumber fail before any branch is taken.
                if (changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Min || changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Amplitude.Max)
                {
                    // An out-of-range amplitude falls back to the saved value, shown in its own
                    // unit, not to the nearest limit.
                    load(edtVa1Amp, spVa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1AmplitudeDoub, "V");
                }
                // correctNumberAndUnit takes the current text, which may be the fallback that load
                // just wrote, and the spinner position. It returns the text to show and the
                // spinner position to select, so both are normalized together.
                var tup = correctNumberAndUnit(edtVa1Amp.Text, spVa1AmpUnit.SelectedItemPosition, "V");
                // The text is written back before the spinner is moved, and the pair comes from
                // one tuple, so the number and its unit stay matched.
                edtVa1Amp.Text = tup.Item1;
                spVa1AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtVa1Phase)
            {
                if (Convert.ToDouble(edtVa1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Max)
                {
                    // C# % keeps the sign of the left operand. A phase of 725 above Max becomes
                    // 725 % 360 = 5, and a phase of 360 becomes 0.
                    edtVa1Phase.Text = (Convert.ToDouble(edtVa1Phase.Text) % 360).ToString();
                }
                // This test reads the text that the line above may have just rewritten, so a value
                // wrapped for being above Max is checked against Min a second time.
                if (Convert.ToDouble(edtVa1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Phase.Min)
                {
                    // The result takes the sign of the dividend, so % -360 gives the same result
                    // as % 360 would. For example, -725 becomes -5 and -370 becomes -10.
                    edtVa1Phase.Text = (Convert.ToDouble(edtVa1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa1Freq)
            {
                // Frequency is clamped to a limit instead of falling back to a saved value, unlike
                // amplitude.
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min)
                {
                    // The limit is written as a plain number with the current culture's ToString.
                    edtVa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Min.ToString();
                    // Position 1 is selected together with the limit, so the limit is read in
                    // whatever unit sits at that spinner position.
                    spVa1FreqUnit.SetSelection(1);
                }
                // This check reads the text and unit that the Min clamp may just have set, so a
                // clamped value is compared against Max too.
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max)
                {
                    edtVa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1_Frequency.Max.ToString();
                    spVa1FreqUnit.SetSelection(1);
                }
                // Normalization runs after both clamps, so it works on the final number and unit.
                var tup = correctNumberAndUnit(edtVa1Freq.Text, spVa1FreqUnit.SelectedItemPosition, "Hz");
                edtVa1Freq.Text = tup.Item1;
                spVa1FreqUnit.SetSelection(tup.Item2);
                // setFreq gets the EditText and its unit spinner only after the text and selection
                // have been normalized, so it sees the values that SaveData will also save.
                setFreq(entry, spVa1FreqUnit);
            }
            else if (entry == edtVa2Amp)
            {
                // The same rule as for Va1 applies: out of range is checked in scaled units against
                // FragList[0], with a fallback to the saved value in its unit.
                if (changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Min || changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Amplitude.Max)
                {
                    // The fallback value passed to load is this channel's stored amplitude from
                    // FragList[0], written in volts.
                    load(edtVa2Amp, spVa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2AmplitudeDoub, "V");
                }
                var tup = correctNumberAndUnit(edtVa2Amp.Text, spVa2AmpUnit.SelectedItemPosition, "V");
                edtVa2Amp.Text = tup.Item1;
                spVa2AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtVa2Phase)
            {
                // The same wrapping as for Va1 applies. For example, 400 above Max becomes 40, and
                // the result is then tested against Min.
                if (Convert.ToDouble(edtVa2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Max)
                {
                    edtVa2Phase.Text = (Convert.ToDouble(edtVa2Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtVa2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Phase.Min)
                {
                    edtVa2Phase.Text = (Convert.ToDouble(edtVa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2Freq)
            {
                // As with Va1, a value below Min is replaced by the Min limit with the unit at
                // position 1.
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min)
                {
                    edtVa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Min.ToString();
                    spVa2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max)
                {
                    edtVa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2_Frequency.Max.ToString();
                    spVa2FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtVa2Freq.Text, spVa2FreqUnit.SelectedItemPosition, "Hz");
                edtVa2Freq.Text = tup.Item1;
                spVa2FreqUnit.SetSelection(tup.Item2);
                // setFreq runs last in this branch, after the clamp and normalization steps.
                setFreq(entry, spVa2FreqUnit);
            }
            else if (entry == edtVa3Amp)
            {
                // The same amplitude rule applies: scaled comparison, a fallback to the saved value
                // in its unit, then normalization.
                if (changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Min || changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Amplitude.Max)
                {
                    // The fallback that load writes is then passed through correctNumberAndUnit on
                    // the next line, the same way user input is.
                    load(edtVa3Amp, spVa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3AmplitudeDoub, "V");
                }
                var tup = correctNumberAndUnit(edtVa3Amp.Text, spVa3AmpUnit.SelectedItemPosition, "V");
                edtVa3Amp.Text = tup.Item1;
                spVa3AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtVa3Phase)
            {
                // A phase equal to Max is left alone, because only a value strictly greater than
                // Max is wrapped.
                if (Convert.ToDouble(edtVa3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Max)
                {
                    edtVa3Phase.Text = (Convert.ToDouble(edtVa3Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtVa3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Phase.Min)
                {
                    edtVa3Phase.Text = (Convert.ToDouble(edtVa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3Freq)
            {
                // Each comparison calls changeToNumber again, so a change of the unit spinner
                // between the checks is taken into account.
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min)
                {
                    edtVa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Min.ToString();
                    spVa3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max)
                {
                    edtVa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3_Frequency.Max.ToString();
                    spVa3FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtVa3Freq.Text, spVa3FreqUnit.SelectedItemPosition, "Hz");
                edtVa3Freq.Text = tup.Item1;
                spVa3FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spVa3FreqUnit);
            }
            else if (entry == edtVb1Amp)
            {
                // The Vb1 amplitude follows the Va rule: an out-of-range value falls back to the
                // stored value in volts, which is then normalized.
                if (changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Min || changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Amplitude.Max)
                {
                    load(edtVb1Amp, spVb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1AmplitudeDoub, "V");
                }
                var tup = correctNumberAndUnit(edtVb1Amp.Text, spVb1AmpUnit.SelectedItemPosition, "V");
                edtVb1Amp.Text = tup.Item1;
                spVb1AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtVb1Phase)
            {
                // The Vb1 phase is wrapped with % 360 above Max and % -360 below Min, in that
                // order.
                if (Convert.ToDouble(edtVb1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Max)
                {
                    edtVb1Phase.Text = (Convert.ToDouble(edtVb1Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtVb1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Phase.Min)
                {
                    edtVb1Phase.Text = (Convert.ToDouble(edtVb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1Freq)
            {
                // The Vb1 frequency is clamped to Min or Max with spinner position 1, then
                // normalized, then passed to setFreq.
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min)
                {
                    edtVb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Min.ToString();
                    spVb1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max)
                {
                    edtVb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1_Frequency.Max.ToString();
                    spVb1FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtVb1Freq.Text, spVb1FreqUnit.SelectedItemPosition, "Hz");
                edtVb1Freq.Text = tup.Item1;
                spVb1FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spVb1FreqUnit);
            }
            else if (entry == edtIa1Amp)
            {
                // Current amplitudes use the same range test as voltages, against the Ia1 limits
                // from FragList[0].
                if (changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Min || changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Amplitude.Max)
                {
                    // The stored current amplitude is written back with the unit "A".
                    load(edtIa1Amp, spIa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIa1Amp.Text, spIa1AmpUnit.SelectedItemPosition, "V");
                edtIa1Amp.Text = tup.Item1;
                spIa1AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIa1Phase)
            {
                // For example, -1000 below Min becomes -1000 % -360 = -280, which is then saved as
                // it is.
                if (Convert.ToDouble(edtIa1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Max)
                {
                    edtIa1Phase.Text = (Convert.ToDouble(edtIa1Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIa1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Phase.Min)
                {
                    edtIa1Phase.Text = (Convert.ToDouble(edtIa1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1Freq)
            {
                // The Ia1 frequency is clamped against the Ia1 limits, in the same way as the
                // voltage frequencies.
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min)
                {
                    edtIa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Min.ToString();
                    spIa1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max)
                {
                    edtIa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1_Frequency.Max.ToString();
                    spIa1FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIa1Freq.Text, spIa1FreqUnit.SelectedItemPosition, "Hz");
                edtIa1Freq.Text = tup.Item1;
                spIa1FreqUnit.SetSelection(tup.Item2);
                // setFreq gets the spinner of this same channel, so each frequency field is paired
                // with its own unit.
                setFreq(entry, spIa1FreqUnit);
            }
            else if (entry == edtIa2Amp)
            {
                // The Ia2 amplitude uses the same test and the same fallback to the stored value
                // in "A".
                if (changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Min || changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Amplitude.Max)
                {
                    load(edtIa2Amp, spIa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIa2Amp.Text, spIa2AmpUnit.SelectedItemPosition, "V");
                edtIa2Amp.Text = tup.Item1;
                spIa2AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIa2Phase)
            {
                // The Ia2 phase is wrapped with the same pair of modulo steps.
                if (Convert.ToDouble(edtIa2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Max)
                {
                    edtIa2Phase.Text = (Convert.ToDouble(edtIa2Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIa2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Phase.Min)
                {
                    edtIa2Phase.Text = (Convert.ToDouble(edtIa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2Freq)
            {
                // The Ia2 frequency is clamped to its own limits from FragList[0].
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min)
                {
                    edtIa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Min.ToString();
                    spIa2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max)
                {
                    edtIa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2_Frequency.Max.ToString();
                    spIa2FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIa2Freq.Text, spIa2FreqUnit.SelectedItemPosition, "Hz");
                edtIa2Freq.Text = tup.Item1;
                spIa2FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spIa2FreqUnit);
            }
            else if (entry == edtIa3Amp)
            {
                // The Ia3 amplitude is checked against the Ia3 limits, and an out-of-range value
                // falls back to the stored value.
                if (changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Min || changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Amplitude.Max)
                {
                    load(edtIa3Amp, spIa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIa3Amp.Text, spIa3AmpUnit.SelectedItemPosition, "V");
                edtIa3Amp.Text = tup.Item1;
                spIa3AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIa3Phase)
            {
                // The Ia3 phase is wrapped only when it is strictly outside the Min and Max
                // limits.
                if (Convert.ToDouble(edtIa3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Max)
                {
                    edtIa3Phase.Text = (Convert.ToDouble(edtIa3Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIa3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Phase.Min)
                {
                    edtIa3Phase.Text = (Convert.ToDouble(edtIa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3Freq)
            {
                // The Ia3 frequency is clamped and normalized before setFreq runs.
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min)
                {
                    edtIa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Min.ToString();
                    spIa3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max)
                {
                    edtIa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3_Frequency.Max.ToString();
                    spIa3FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIa3Freq.Text, spIa3FreqUnit.SelectedItemPosition, "Hz");
                edtIa3Freq.Text = tup.Item1;
                spIa3FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spIa3FreqUnit);
            }
            else if (entry == edtIb1Amp)
            {
                // The Ib1 amplitude follows the Ia rule with the Ib1 limits and stored value.
                if (changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Min || changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Amplitude.Max)
                {
                    load(edtIb1Amp, spIb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIb1Amp.Text, spIb1AmpUnit.SelectedItemPosition, "V");
                edtIb1Amp.Text = tup.Item1;
                spIb1AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIb1Phase)
            {
                // The Ib1 phase is wrapped in the same way. For example, 540 above Max becomes
                // 180.
                if (Convert.ToDouble(edtIb1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Max)
                {
                    edtIb1Phase.Text = (Convert.ToDouble(edtIb1Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIb1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Phase.Min)
                {
                    edtIb1Phase.Text = (Convert.ToDouble(edtIb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1Freq)
            {
                // A clamped Ib1 frequency keeps the unit at position 1 until correctNumberAndUnit
                // may move it.
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min)
                {
                    edtIb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Min.ToString();
                    spIb1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max)
                {
                    edtIb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1_Frequency.Max.ToString();
                    spIb1FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIb1Freq.Text, spIb1FreqUnit.SelectedItemPosition, "Hz");
                edtIb1Freq.Text = tup.Item1;
                spIb1FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spIb1FreqUnit);
            }
            else if (entry == edtIb2Amp)
            {
                // The Ib2 amplitude is tested against both limits, with a fallback to the stored
                // value.
                if (changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Min || changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Amplitude.Max)
                {
                    load(edtIb2Amp, spIb2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIb2Amp.Text, spIb2AmpUnit.SelectedItemPosition, "V");
                edtIb2Amp.Text = tup.Item1;
                spIb2AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIb2Phase)
            {
                // The Ib2 phase is wrapped by modulo when it is beyond a limit.
                if (Convert.ToDouble(edtIb2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Max)
                {
                    edtIb2Phase.Text = (Convert.ToDouble(edtIb2Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIb2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Phase.Min)
                {
                    edtIb2Phase.Text = (Convert.ToDouble(edtIb2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2Freq)
            {
                // The Ib2 frequency is clamped to Min, then checked against Max, then normalized.
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min)
                {
                    edtIb2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Min.ToString();
                    spIb2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max)
                {
                    edtIb2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2_Frequency.Max.ToString();
                    spIb2FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIb2Freq.Text, spIb2FreqUnit.SelectedItemPosition, "Hz");
                edtIb2Freq.Text = tup.Item1;
                spIb2FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spIb2FreqUnit);
            }
            else if (entry == edtIb3Amp)
            {
                // The Ib3 amplitude is range-checked with the same scaled comparison.
                if (changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Min || changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Amplitude.Max)
                {
                    load(edtIb3Amp, spIb3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3AmplitudeDoub, "A");
                }
                var tup = correctNumberAndUnit(edtIb3Amp.Text, spIb3AmpUnit.SelectedItemPosition, "V");
                edtIb3Amp.Text = tup.Item1;
                spIb3AmpUnit.SetSelection(tup.Item2);
            }
            else if (entry == edtIb3Phase)
            {
                // The Ib3 phase uses the same pair of modulo steps.
                if (Convert.ToDouble(edtIb3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Max)
                {
                    edtIb3Phase.Text = (Convert.ToDouble(edtIb3Phase.Text) % 360).ToString();
                }
                if (Convert.ToDouble(edtIb3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Phase.Min)
                {
                    edtIb3Phase.Text = (Convert.ToDouble(edtIb3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3Freq)
            {
                // The Ib3 frequency is clamped and then handed to setFreq with its own spinner.
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min)
                {
                    edtIb3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Min.ToString();
                    spIb3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max)
                {
                    edtIb3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3_Frequency.Max.ToString();
                    spIb3FreqUnit.SetSelection(1);
                }
                var tup = correctNumberAndUnit(edtIb3Freq.Text, spIb3FreqUnit.SelectedItemPosition, "Hz");
                edtIb3Freq.Text = tup.Item1;
                spIb3FreqUnit.SetSelection(tup.Item2);
                setFreq(entry, spIb3FreqUnit);
            }
            else if (entry == edtTimeOut)
            {
                // The timeout has no range check. It is only normalized with the unit "s" before
                // it is saved.
                var tup = correctNumberAndUnit(edtTimeOut.Text, spTimeOutUnit.SelectedItemPosition, "s");
                edtTimeOut.Text = tup.Item1;
                spTimeOutUnit.SetSelection(tup.Item2);
            }

            // Every path reaches this call except state navigation: restored text, corrected
            // values and fields that matched no branch alike. SaveData therefore saves whatever
            // the fields and spinners hold after the branch above.
            SaveData();
        }
    }
}
