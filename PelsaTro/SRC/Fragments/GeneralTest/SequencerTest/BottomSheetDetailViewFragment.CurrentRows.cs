/*
 * Decides which current-channel detail rows of a bottom sheet dialog are displayed, using the
 * analog current output type and the per-channel targets held in the owner controller's hardware
 * data. A switch on the output type fixes which of the six channels may appear at all, from all
 * six down to none. Each channel that may appear then follows the target in its own
 * ChannelsForDTBL entry. Nothing is cached between calls: each run reads the configuration afresh
 * and writes view properties directly, so the caller decides when the screen catches up with a
 * configuration change. Like any Android view update, it belongs on the UI thread.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using QuareLia;
using PelsaTro.SRC.Activities;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : Android.Support.Design.Widget.BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Sets the visibility of six rows (value, step, final, reset, offset, transient table) for
        /// each of the six current channels, Ia1 to Ib3, from the hardware's analog current output
        /// mode. Every handled case assigns all thirty-six views, so the result depends only on the
        /// current hardware data and not on earlier calls. A new row kind must be added to every
        /// case, or it keeps its old state in the modes that skip it. All of these view fields must
        /// be non-null when this runs.
        /// </summary>
        private void CurrentHardware()
        {

            // If OwnerController is null the member access throws NullReferenceException. The hardware data is read at call time, so calling this
            // again after the configuration changes brings the rows up to date.
            switch (OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
 
                // In this mode every one of the six channels can show, so ChannelsForDTBL must
                // hold at least six entries.
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    // ChannelsForDTBL indexes map to channels in a fixed order: 0 Ia1, 1 Ia2, 2
                    // Ia3, 3 Ib1, 4 Ib2, 5 Ib3. A channel is hidden only when its Target equals
                    // AnalogOutputI.Not_Used, and any other target shows it. All six rows of a channel
                    // test the same entry, so they are always shown or hidden together. Gone is
                    // used rather than Invisible, so a hidden row takes no space and the rows
                    // below it move up.
                    lnIa1.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // Each of these lines walks the whole OwnerController chain and index again
                    // rather than reusing one result. The six rows of a channel therefore agree
                    // only while that entry stays unchanged during the call.
                    lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // The cast turns Target into AnalogOutputI before the equality test, so both
                    // sides of the comparison have the same enum type.
                    lnIa1Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // Any target value other than Not_Used yields Visible, including a value with
                    // no named member. The test is a single equality, not a list of allowed
                    // targets.
                    lnIa1Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // No shared variable ties the six rows together. Giving one row kind a
                    // different condition means changing only that row's line, in every case that
                    // repeats it.
                    lnIa1Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // After this line all six Ia1 views carry the same state. The later cases keep
                    // that grouping by setting or clearing a whole channel at once.
                    lnIa1TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 1 drives Ia2. Example: if entry 1 is Not_Used while entry 0 is not,
                    // the six Ia1 rows stay visible and the six Ia2 rows collapse, and nothing
                    // above is revisited.
                    lnIa2.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // With this line the two A channels read so far each have all six row kinds
                    // set from their own entry.
                    lnIa2TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 2 drives Ia3. It is also the last entry this case shares with
                    // _1_3x64A_200VA, which reads the same three indexes the same way.
                    lnIa3.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The B channels start at entry 3. Assignments run in order, so an exception
                    // on any read from here on leaves Ia1 to Ia3 already updated while the later
                    // Ib rows keep their earlier states.
                    lnIb1.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // Ib1's six views share entry 3, so a single Not_Used there removes the whole
                    // Ib1 group of rows.
                    lnIb1TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Ib2 uses entry 4. Example: with only entry 3 equal to Not_Used, thirty views
                    // end up Visible and the six Ib1 views end up Gone.
                    lnIb2.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // Ib2's group is complete here. Only Ib3's six views remain before every view
                    // in this case has been written.
                    lnIb2TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Index 5 is the highest index read anywhere in this method, so six entries
                    // cover every mode.
                    lnIb3.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // No other case gives Ib3 this treatment. Every other handled mode sets these
                    // six views to Gone without reading entry 5.
                    lnIb3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb3Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb3Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb3Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // With this line all thirty-six views have been assigned, so no row keeps a
                    // state from a previous mode.
                    lnIb3TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;


                    // C# requires every non-empty section to end with a break or similar jump. It
                    // also stops the next case's assignments from running.
                    break;
                // Single drive keeps only Ia1 to Ia3, and each still follows its own target. Ib1
                // to Ib3 are hidden whatever their targets are, so only entries 0 to 2 of
                // ChannelsForDTBL are read here.
                case AnalogCurrentOutputTypes._1_3x64A_200VA:

                    // The Ia1 to Ia3 lines here are the same expressions as in the first case. A
                    // change to how a channel's visibility is judged must be repeated in every
                    // case that copies them.
                    lnIa1.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Ia2 again reads entry 1 as it is now. Changing the target and calling this
                    // method again is enough to update these rows.
                    lnIa2.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Entry 2 is the highest index this case touches, so a three-entry collection
                    // is enough for this mode.
                    lnIa3.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // At this point the nine-to-eighteen view range of this mode is settled.
                    // Everything after it is a fixed Gone.
                    lnIa3TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The Ib rows are hidden unconditionally. Entries 3 to 5 are not consulted, so
                    // a B channel with a target other than Off still disappears in this mode.
                    lnIb1.Visibility = ViewStates.Gone;
                    // These are constants rather than tests, so a Visible left by an earlier call
                    // in _0_6x32A_100VA is replaced here. Example: after all six channels were
                    // shown, calling again in this mode leaves at most eighteen visible views.
                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Final.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;
                    lnIb1Offset.Visibility = ViewStates.Gone;
                    lnIb1TransientTable.Visibility = ViewStates.Gone;

                    // Ib2 and Ib3 follow the same constant pattern. Dropping any of these lines
                    // would let that view keep whatever the previous mode gave it.
                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Final.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;
                    lnIb2Offset.Visibility = ViewStates.Gone;
                    lnIb2TransientTable.Visibility = ViewStates.Gone;

                    lnIb3.Visibility = ViewStates.Gone;
                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Final.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    lnIb3Offset.Visibility = ViewStates.Gone;
                    // The eighteen Ib assignments end here, so this case writes all thirty-six
                    // views like the first one.
                    lnIb3TransientTable.Visibility = ViewStates.Gone;

                    // Ending here keeps this mode from running on into _2_2x32A_200VA's body,
                    // which would also hide Ia3.
                    break;
                // The 0 to 10 mA mode leaves only Ia1 and Ia2 under target control and reads
                // entries 0 and 1. Example: with entry 0 set to Off and entry 1 set to any other
                // target, the six Ia2 rows show and the other thirty views are gone.
                case AnalogCurrentOutputTypes._2_2x32A_200VA:

                    // Only entries 0 and 1 are read in this case, so a two-entry collection is
                    // enough.
                    lnIa1.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Example: with entry 0 not equal to Not_Used and entry 1 equal to it, the six
                    // Ia1 views show and the other thirty are Gone.
                    lnIa2.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // This is the last line of this case that reads ChannelsForDTBL. The
                    // twenty-four views below are fixed.
                    lnIa2TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Ia3 is hidden here even when entry 2 is not Off. This mode differs from
                    // single drive exactly in this channel.
                    lnIa3.Visibility = ViewStates.Gone;
                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Final.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;
                    lnIa3Offset.Visibility = ViewStates.Gone;
                    lnIa3TransientTable.Visibility = ViewStates.Gone;

                    // Ib1 to Ib3 are set Gone here just as in _1_3x64A_200VA. Together with Ia3
                    // that makes twenty-four constant assignments in this case.
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Final.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;
                    lnIb1Offset.Visibility = ViewStates.Gone;
                    lnIb1TransientTable.Visibility = ViewStates.Gone;

                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Final.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;
                    lnIb2Offset.Visibility = ViewStates.Gone;
                    lnIb2TransientTable.Visibility = ViewStates.Gone;

                    lnIb3.Visibility = ViewStates.Gone;
                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Final.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    lnIb3Offset.Visibility = ViewStates.Gone;
                    // With Ib3 done, this mode has written all thirty-six views. At most twelve of
                    // them, Ia1 and Ia2, can be visible.
                    lnIb3TransientTable.Visibility = ViewStates.Gone;

                    // Without this break the section would not compile, because C# forbids running
                    // on into the _3_1x32A_400VA section.
                    break;

                // Osc falls through to Buff and shares its body. In both modes only Ia1 can show,
                // and only entry 0 of ChannelsForDTBL is read, so a one-entry collection is enough
                // here.
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                // Putting any statement between these two labels would split them into separate
                // sections. Each would then need its own body and break.
                case AnalogCurrentOutputTypes._4_1x128A_400VA:

                    // Ia1 is the only channel left under target control. Example: entry 0 equal to
                    // Not_Used hides all thirty-six views, the same end state as _5_NotUsed.
                    lnIa1.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Final.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Offset.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // When entry 0 names any target other than Not_Used, exactly these six views
                    // are visible after the call.
                    lnIa1TransientTable.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // From here on every row is hidden regardless of target, leaving at most the
                    // six Ia1 rows on screen.
                    lnIa2.Visibility = ViewStates.Gone;
                    // These thirty assignments do not depend on ChannelsForDTBL. Entries 1 to 5
                    // may hold any target without effect in these two modes.
                    lnIa2Step.Visibility = ViewStates.Gone;
                    lnIa2Final.Visibility = ViewStates.Gone;
                    lnIa2Reset.Visibility = ViewStates.Gone;
                    lnIa2Offset.Visibility = ViewStates.Gone;
                    lnIa2TransientTable.Visibility = ViewStates.Gone;

                    lnIa3.Visibility = ViewStates.Gone;
                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Final.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;
                    lnIa3Offset.Visibility = ViewStates.Gone;
                    lnIa3TransientTable.Visibility = ViewStates.Gone;

                    // The Ib rows are cleared here exactly as in the two previous cases, so a mode
                    // change from any of them cannot leave a B channel showing.
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Final.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;
                    lnIb1Offset.Visibility = ViewStates.Gone;
                    lnIb1TransientTable.Visibility = ViewStates.Gone;

                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Final.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;
                    lnIb2Offset.Visibility = ViewStates.Gone;
                    lnIb2TransientTable.Visibility = ViewStates.Gone;

                    lnIb3.Visibility = ViewStates.Gone;
                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Final.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    lnIb3Offset.Visibility = ViewStates.Gone;
                    // Ib3 is the last view written. All thirty-six have now been assigned for both
                    // output types that share this body.
                    lnIb3TransientTable.Visibility = ViewStates.Gone;

                    // After this break the views are in one of two states: six Ia1 views visible
                    // and thirty gone, or all thirty-six gone.
                    break;

                // With current output off every row is hidden and ChannelsForDTBL is not read at
                // all, so this is the only handled mode where an empty collection causes no
                // out-of-range read.
                case AnalogCurrentOutputTypes._5_NotUsed:
                    // This case assigns only constants, so it gives the same result whatever the
                    // channel list holds. OwnerController and the chain up to Current must still
                    // be readable for the switch itself.
                    lnIa1.Visibility = ViewStates.Gone;
                    lnIa1Step.Visibility = ViewStates.Gone;
                    lnIa1Final.Visibility = ViewStates.Gone;
                    lnIa1Reset.Visibility = ViewStates.Gone;
                    lnIa1Offset.Visibility = ViewStates.Gone;
                    lnIa1TransientTable.Visibility = ViewStates.Gone;

                    lnIa2.Visibility = ViewStates.Gone;
                    lnIa2Step.Visibility = ViewStates.Gone;
                    lnIa2Final.Visibility = ViewStates.Gone;
                    lnIa2Reset.Visibility = ViewStates.Gone;
                    lnIa2Offset.Visibility = ViewStates.Gone;
                    lnIa2TransientTable.Visibility = ViewStates.Gone;

                    lnIa3.Visibility = ViewStates.Gone;
                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Final.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;
                    lnIa3Offset.Visibility = ViewStates.Gone;
                    lnIa3TransientTable.Visibility = ViewStates.Gone;

                    // Example: after a call in _0_6x32A_100VA made all thirty-six views visible, a
                    // call in this mode turns every one of them Gone, so no row survives a switch
                    // to this mode.
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Final.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;
                    lnIb1Offset.Visibility = ViewStates.Gone;
                    lnIb1TransientTable.Visibility = ViewStates.Gone;

                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Final.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;
                    lnIb2Offset.Visibility = ViewStates.Gone;
                    lnIb2TransientTable.Visibility = ViewStates.Gone;

                    lnIb3.Visibility = ViewStates.Gone;
                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Final.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    lnIb3Offset.Visibility = ViewStates.Gone;
                    lnIb3TransientTable.Visibility = ViewStates.Gone;

                    // A case added for a new output type needs its own thirty-six assignments and
                    // a closing break like this one.
                    break;
                   
                // An output type without its own case changes nothing here. All thirty-six rows
                // then keep whatever visibility they had before, either from the layout or from an
                // earlier call. A new AnalogCurrentOutputTypes value therefore shows the rows of
                // the previous mode until it gets a case of its own.
                default:
                    // Any value not matched above lands here, including a number with no named
                    // member in AnalogCurrentOutputTypes. It neither reads ChannelsForDTBL nor
                    // writes a view, so a short collection cannot make it fail.
                    break;
            }

        }
    }
}
