/*
 * Takes edits from the sequencer frame detail sheet and writes them into the frame at
 * CurrentFrameIndex in OwnerController.TestNear. The focus handlers save each EditText's text in
 * its Tag when it gains focus, then act when it loses focus: they forward the box to an update
 * method, or compare the text, correct number and unit, save, and refresh ranges, graphs and
 * listeners. The spinner handlers act only while spinnerTouched is true; they call SaveData first,
 * then change a channel or PS setting by a fixed index and raise a controller change event. The
 * state type selector is the exception: it skips that flag and rebuilds the frame type, the loaded
 * data and the view.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Room;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Handles focus changes for ordinary value boxes. It stores the focused box in the shared
        /// entry field, which the other handlers here also overwrite. On focus loss it passes the
        /// box to Update_Entries with no text comparison of its own, so every focus loss reaches
        /// that method, even when nothing was typed.
        /// </summary>
        private void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            // The cast gives null if the sender is not an EditText, and the next lines then throw,
            // so this handler must only be attached to EditText views.
            entry = sender as EditText;
            if (e.HasFocus)
            {
                // ذخیره تمام مقدار موجود ، حتی پارامتر علامت و واحد
                entry.Tag = entry.Text;
            }
            else
            {
                Update_Entries(entry);
            }
        }

        /// <summary>
        /// Works like Entries_Focused, but for the transient table boxes: on focus loss it forwards
        /// the box to Update_TransientEntries instead of Update_Entries.
        /// </summary>
        private void TransientEntries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            entry = sender as EditText;
            if (e.HasFocus)
            {
                entry.Tag = entry.Text;
            }
            else
            {
                Update_TransientEntries(entry);
            }
        }

        /// <summary>
        /// Handles the start time box. On focus loss it does nothing unless the text differs from
        /// the snapshot taken in Tag when focus arrived. For example, focusing a box that shows
        /// "0.2" and leaving it unchanged triggers no save and no refresh. The comparison is on raw
        /// text, so retyping the same value in a different form still counts as a change.
        /// </summary>
        private void EdtStartTime_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            entry = sender as EditText;
            if (e.HasFocus)
            {
                // This snapshot is what the focus-loss branch compares against, so the text must
                // be stored on every focus gain before any edit happens.
                entry.Tag = entry.Text;
            }
            else
            {
                if (entry.Text != entry.Tag.ToString())
                {
                    // correctNumberAndUnit receives the typed text, the current unit position and
                    // the base unit "s". Item1 replaces the box text and Item2 becomes the unit
                    // spinner position, so the box and its unit spinner are rewritten together
                    // from one result.
                    Tuple<string, int> correctNumber_Unit = correctNumberAndUnit(edtStartTime.Text, spStartTimeUnit.SelectedItemPosition, "s");
                    edtStartTime.Text = correctNumber_Unit.Item1;
                    spStartTimeUnit.SetSelection(correctNumber_Unit.Item2);
                    // The refreshes below run only after this save, so they read the frame values
                    // as they stand once SaveData has run.
                    SaveData();
                    
                    // update end time range
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Min = OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Value;

                    // The frame's test info is recalculated before graph visibility and
                    // measurement results are refreshed, so those two calls see the new timing.
                    // The change event is raised last, once the controller state is already
                    // updated.
                    OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex, null);
                    OwnerController.UpdateGraphVisibility();
                    OwnerController.UpdateMeasurementViewResults();
                    OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                    {
                        Type = ControllerChangeTypes.PBG_SEQ_START_TIME_CHANGED,
                        Tag1 = this
                    }); // General Info Graph Changed
                }
            }
        }

        /// <summary>
        /// Mirrors the start time handler for the end time box. The snapshot check and the unit
        /// correction work the same way, but here the start time's upper bound is tied to the new
        /// end time, and a different change type is raised.
        /// </summary>
        private void EdtEndTime_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            entry = sender as EditText;
            if (e.HasFocus)
            {
                entry.Tag = entry.Text;
            }
            else
            {
                if (entry.Text != entry.Tag.ToString())
                {
                    Tuple<string, int> correctNumber_Unit = correctNumberAndUnit(edtEndTime.Text, spEndTimeUnit.SelectedItemPosition, "s");
                    edtEndTime.Text = correctNumber_Unit.Item1;
                    spEndTimeUnit.SetSelection(correctNumber_Unit.Item2);
                    SaveData();
                    
                    // update start time range
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Max = OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Value;

                    OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex, null);
                    OwnerController.UpdateGraphVisibility();
                    OwnerController.UpdateMeasurementViewResults();
                    OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                    {
                        Type = ControllerChangeTypes.PBG_SEQ_END_TIME_CHANGED,
                        Tag1 = this
                    }); // General Info Graph Changed
                }
            }
        }

        /// <summary>
        /// Handles two boxes: the used sampling rate and the original main frequency. Both are
        /// corrected against the base unit "Hz" with their own unit spinner. Unlike the time
        /// handlers, it does not refresh measurement results, and it raises
        /// PBG_SEQ_MAINFREQ_CHANGED for either box.
        /// </summary>
        private void EdtUsedSamplingRate_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            entry = sender as EditText;
            if (e.HasFocus)
            {
                entry.Tag = entry.Text;
            }
            else
            {
                if (entry.Text != entry.Tag.ToString())
                {
                    Tuple<string, int> correctNumber_Unit;
                    // The box is chosen by reference. If this handler is attached to any other
                    // box, neither branch runs, yet the save, recalculation and event below still
                    // run when its text has changed.
                    if (entry == edtUsedSamplingRate)
                    {
                        correctNumber_Unit = correctNumberAndUnit(edtUsedSamplingRate.Text, spUsedSamplingRateUnit.SelectedItemPosition, "Hz");
                        edtUsedSamplingRate.Text = correctNumber_Unit.Item1;
                        spUsedSamplingRateUnit.SetSelection(correctNumber_Unit.Item2);
                    }
                    else if (entry == edtOriginalMainFrequency)
                    {
                        correctNumber_Unit = correctNumberAndUnit(edtOriginalMainFrequency.Text, spOriginalMainFrequencyUnit.SelectedItemPosition, "Hz");
                        edtOriginalMainFrequency.Text = correctNumber_Unit.Item1;
                        spOriginalMainFrequencyUnit.SetSelection(correctNumber_Unit.Item2);
                    }
                    SaveData();
                    OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex, null);
                    OwnerController.UpdateGraphVisibility();
                    OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                    {
                        Type = ControllerChangeTypes.PBG_SEQ_MAINFREQ_CHANGED,
                        Tag1 = this
                    }); // AnalogChannelFragment // Graph Changed
                }
            }
        }

        /// <summary>
        /// Handles channel selection spinners for four voltage rows and six current rows. It saves,
        /// tells the frame's OriginalComtrade which analog slot changed, applies the transient
        /// values and notifies listeners, then updates which rows of the transient table are
        /// visible.
        /// </summary>
        private void SpinnerChannel_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            // Selection events that arrive while spinnerTouched is false are ignored entirely, so
            // the model is not saved or changed and the row visibility stays as it was.
            if (spinnerTouched)
            {
                // SaveData runs before UpdateAnalogChannelSelection, so the channel update works
                // on data that has already been saved from the current UI.
                SaveData();

                // Voltage spinners map to slots 0 to 3 and current spinners to slots 6 to 11;
                // slots 4 and 5 are never passed here. The same mapping is used in
                // SpinnerPS_ItemSelected, so the two must be kept in step.
                if (spinner == spVa1Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(0);
                }
                else if (spinner == spVa2Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(1);
                }
                else if (spinner == spVa3Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(2);
                }
                else if (spinner == spVb1Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(3);
                }
                else if (spinner == spIa1Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(6);
                }
                else if (spinner == spIa2Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(7);
                }
                else if (spinner == spIa3Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(8);
                }
                else if (spinner == spIb1Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(9);
                }
                else if (spinner == spIb2Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(10);
                }
                else if (spinner == spIb3Channel)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateAnalogChannelSelection(11);
                }

                // Applies the transient values after the channel slot is updated and before the
                // PBG_SEQ_UPDATE_TEST_INFO event, so listeners receive it after both steps.
                ApplyChangedValuesOfTransient();

                OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                {
                    Tag1 = this,
                    Type = ControllerChangeTypes.PBG_SEQ_UPDATE_TEST_INFO
                });

                // Visibility rule: the changed spinner's own row is hidden when it selects id 0
                // and shown otherwise. Any other row in the same group whose spinner holds the
                // same id is hidden. For example, with spIa2Channel changed to id 3 while
                // spIb1Channel already holds 3, lnIa2 becomes visible and lnIb1 is hidden. Other
                // rows are only ever hidden here, never shown again.
                if (spinner == spVa1Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnVa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnVa1TransientInTable.Visibility = ViewStates.Visible;
                    }
                    // Voltage rows are compared only with the other voltage spinners (Va1, Va2,
                    // Va3 and Vb1), never with the current spinners.
                    if (spinner.SelectedItemId == spVa2Channel.SelectedItemId)
                    {
                        lnVa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVa3Channel.SelectedItemId)
                    {
                        lnVa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVb1Channel.SelectedItemId)
                    {
                        lnVb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spVa2Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnVa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnVa2TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spVa1Channel.SelectedItemId)
                    {
                        lnVa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVa3Channel.SelectedItemId)
                    {
                        lnVa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVb1Channel.SelectedItemId)
                    {
                        lnVb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spVa3Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnVa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnVa3TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spVa1Channel.SelectedItemId)
                    {
                        lnVa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVa2Channel.SelectedItemId)
                    {
                        lnVa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVb1Channel.SelectedItemId)
                    {
                        lnVb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spVb1Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnVb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnVb1TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spVa1Channel.SelectedItemId)
                    {
                        lnVa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVa2Channel.SelectedItemId)
                    {
                        lnVa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spVa3Channel.SelectedItemId)
                    {
                        lnVa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIa1Channel)
                {
                    // Current rows are compared only with the other five current spinners, in the
                    // same way as the voltage group above.
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa2Channel.SelectedItemId)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa3Channel.SelectedItemId)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb1Channel.SelectedItemId)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb2Channel.SelectedItemId)
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb3Channel.SelectedItemId)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIa2Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa1Channel.SelectedItemId)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa3Channel.SelectedItemId)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb1Channel.SelectedItemId)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb2Channel.SelectedItemId)
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb3Channel.SelectedItemId)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIa3Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa1Channel.SelectedItemId)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa2Channel.SelectedItemId)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb1Channel.SelectedItemId)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb2Channel.SelectedItemId)
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb3Channel.SelectedItemId)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIb1Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa1Channel.SelectedItemId)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa2Channel.SelectedItemId)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa3Channel.SelectedItemId)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb2Channel.SelectedItemId)
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb3Channel.SelectedItemId)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIb2Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIb2TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa1Channel.SelectedItemId)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa2Channel.SelectedItemId)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa3Channel.SelectedItemId)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb1Channel.SelectedItemId)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb3Channel.SelectedItemId)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
                else if (spinner == spIb3Channel)
                {
                    if (spinner.SelectedItemId == 0)
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        lnIb3TransientInTable.Visibility = ViewStates.Visible;
                    }
                    if (spinner.SelectedItemId == spIa1Channel.SelectedItemId)
                    {
                        lnIa1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa2Channel.SelectedItemId)
                    {
                        lnIa2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIa3Channel.SelectedItemId)
                    {
                        lnIa3TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb1Channel.SelectedItemId)
                    {
                        lnIb1TransientInTable.Visibility = ViewStates.Invisible;
                    }
                    if (spinner.SelectedItemId == spIb2Channel.SelectedItemId)
                    {
                       lnIb2TransientInTable.Visibility = ViewStates.Invisible;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the unit spinners next to value boxes. The text size of the shown item is set to
        /// 11 on every selection, before the spinnerTouched check, so it also applies while that
        /// flag is false.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            ((TextView)spinner.GetChildAt(0)).TextSize = 11;
            // Depends on the layout: the spinner's parent must hold the matching EditText as its
            // first child, or this cast throws. That box then goes through Update_Entries just as
            // if it had lost focus.
            EditText spinnerEntry = (EditText)((ViewGroup)spinner.Parent).GetChildAt(0);
            if (spinnerTouched)
            {
                Update_Entries(spinnerEntry);
            }
        }

        /// <summary>
        /// Handles the PS spinners for the same ten rows as the channel spinners. It saves, calls
        /// UpdatePSValue with the same slot mapping (0 to 3 and 6 to 11), applies the transient
        /// values and raises PBG_SEQ_UPDATE_TEST_INFO. Unlike the channel handler, it does not
        /// change row visibility.
        /// </summary>
        private void SpinnerPS_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            if (spinnerTouched)
            {
                SaveData();

                if (spinner == spVa1PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(0);
                }
                else if (spinner == spVa2PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(1);
                }
                else if (spinner == spVa3PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(2);
                }
                else if (spinner == spVb1PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(3);
                }
                else if (spinner == spIa1PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(6);
                }
                else if (spinner == spIa2PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(7);
                }
                else if (spinner == spIa3PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(8);
                }
                else if (spinner == spIb1PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(9);
                }
                else if (spinner == spIb2PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(10);
                }
                else if (spinner == spIb3PS)
                {
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePSValue(11);
                }

                ApplyChangedValuesOfTransient();

                OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                {
                    Tag1 = this,
                    Type = ControllerChangeTypes.PBG_SEQ_UPDATE_TEST_INFO
                });
            }
        }

        /// <summary>
        /// Handles trigger spinners. It only fixes the text size and, while spinnerTouched is true,
        /// saves; it recalculates nothing and raises no event.
        /// </summary>
        private void SpinnerTrigger_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            ((TextView)spinner.GetChildAt(0)).TextSize = 11;
            if (spinnerTouched)
            {
                SaveData();
            }
        }

        /// <summary>
        /// Handles the frame type selector. Unlike the other spinner handlers here, it does not
        /// check spinnerTouched, so every selection event rebuilds the frame type and the view. The
        /// steps run in order: change the type, update the output mode for that type, reload the
        /// UI, update the controller's state type, notify and redraw.
        /// </summary>
        private void StateType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Sets checkIndexSpinner to 1 on every selection, before any type change is made.
            checkIndexSpinner = 1;
            // Positions 0 to 5 map to Normal, StepRamp, ContinuousRamp, Harmonic, Transient and
            // Quick; any other id leaves the frame type as it was, but the refresh below
            // still runs.
            switch (spStateType.SelectedItemId)
            {
                case 0:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.Normal);
                    break;
                case 1:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.StepRamp);
                    break;
                case 2:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.ContinuousRamp);
                    break;
                case 3:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.Harmonic);
                    break;
                case 4:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.Transient);
                    break;
                case 5:
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(QuareLia.FrameType.Quick);
                    break;
            }
            // Runs after ChangeType, so the output mode update and the assessments inside it see
            // the new frame type.
            UpdateAnalogOutputMode();

            // LoadData reloads the fields from the frame, so fields that belong to the new type
            // show the model's values rather than what was left on screen.
            LoadData();

            OwnerController.ChangeStateType();

            // Unlike the other events raised here, this one sets no Tag1, so listeners get no
            // reference to this fragment for this change.
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            {
                Type = ControllerChangeTypes.PBG_SEQ_STATE_CHANGED
            });


            // Fragment update View
            UpdateView();
        }

        /// <summary>
        /// Pushes a frame type change through the controller. It updates the first fragment of the
        /// current frame with a GeneratorSetting_VI reference, reruns the ramp and transient
        /// assessments for the FrameType operation, refreshes graph visibility, and then passes
        /// that same first fragment to CheckFrameTypeForSendChangeToMain.
        /// </summary>
        private void UpdateAnalogOutputMode()
        {
            // Only FragList[0] is updated, so the current frame must hold at least one fragment or
            // this index throws.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].UpdateValue(null, false, QuareLia.TransducerMeterChangedRefrences.GeneratorSetting_VI);

            // The ramp assessment runs before the transient assessment, and graph visibility is
            // refreshed only after both, so it reflects their results for the new frame type.
            OwnerController.UpdateRampAssessment(QuareLia.StateOperations.FrameType, CurrentFrameIndex);
            OwnerController.UpdateTransientAssessment(QuareLia.StateOperations.FrameType, CurrentFrameIndex);
            OwnerController.UpdateGraphVisibility();
            OwnerController.CheckFrameTypeForSendChangeToMain(OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0], false, false);
        }
    }
}
