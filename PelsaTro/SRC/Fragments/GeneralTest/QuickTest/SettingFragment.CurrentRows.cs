/*
 * Shows or hides the step and reset rows of six current outputs in the settings fragment, based on
 * the current-output hardware type and per-channel targets read from the controller that
 * SplashActivity holds. The hardware type decides how many channel entries are read. Each entry
 * that is read hides both of its rows when its Target equals Not_Used and shows them otherwise,
 * and rows past the type's channel count are hidden outright. The row views must exist before
 * CurrentHardware runs, since it assigns their Visibility directly.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using Android.Support.V4.App;
using PelsaTro.SRC.Activities.Splash;
using QuareLia;
using LorroVan.AMProSequencer;
using LorroVan.Master;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Returns nothing and only sets view visibility. ChannelsForDTBL indices 0, 1 and 2 map to
        /// the Ia1, Ia2 and Ia3 rows, and indices 3, 4 and 5 map to Ib1, Ib2 and Ib3. Each Step row
        /// and its Reset row are set from the same test, so the two always end up with the same
        /// visibility.
        /// </summary>
        void CurrentHardware()
        {
            // Only the controller reference is cached. Each assignment below walks the whole
            // HardwareData path again, so the configuration is read afresh for every row, and a
            // null controller throws at the switch.
            MasterController ElvotecApp = SplashActivity.OwnerController;

            // Every row's visibility depends on this type. A type missing from the case list
            // reaches default, which changes nothing.
            switch (ElvotecApp.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
                // This six-channel case is the only one that reads all six entries, so
                // ChannelsForDTBL needs at least six entries here or indexing fails at the first
                // missing one. For example, if only entry 4 holds Not_Used, Ib2Step and Ib2Reset
                // become Gone and the other ten rows become Visible.
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    // Target is boxed through object and then unboxed to AnalogOutputI, which
                    // compiles whatever Target is declared as. At run time the unbox throws
                    // InvalidCastException when the boxed value is not an AnalogOutputI or a value
                    // of its underlying type.
                    lnIa1Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    // The Reset row repeats the Step test on the same index, so a channel never
                    // shows only one of its two rows.
                    lnIa1Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIa2Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIa3Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;


                    // The Ib rows read indices 3 to 5, offset by three from the Ia rows that share
                    // their number.
                    lnIb1Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIb2Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIb3Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb3Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    break;
                case AnalogCurrentOutputTypes._1_3x64A_200VA:
                    // With 3 x 64 A, only the three Ia channels (indices 0 to 2) depend on their
                    // targets. The Ib rows are hidden regardless of what targets are assigned at
                    // indices 3 to 5.
                    lnIa1Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIa2Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIa3Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The Ib rows are hidden explicitly rather than left alone, so rows made
                    // visible by an earlier call under the six-channel type do not stay on screen.
                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;

                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;

                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    break;
                case AnalogCurrentOutputTypes._2_2x32A_200VA:
                    // With 2 x 32 A, only indices 0 and 1 are consulted. Ia3 and every Ib row
                    // stay hidden even if ChannelsForDTBL[2] has a target.
                    lnIa1Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    lnIa2Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Ia3 is forced to Gone here, unlike in the two cases above it, where it
                    // follows entry 2.
                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;

                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;

                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;

                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    break;
                // 1 x 32 A and 1 x 128 A share this branch. Only ChannelsForDTBL[0] is read,
                // so a single entry is enough, and only Ia1 can become visible.
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                case AnalogCurrentOutputTypes._4_1x128A_400VA:
                    // This uses the same Not_Used test as the other branches, so the single Ia1
                    // channel can still be hidden when its target is Not_Used.
                    lnIa1Step.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa1Reset.Visibility = (AnalogOutputI)(object)ElvotecApp.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // Every other row is hidden explicitly, which clears any visibility left by a
                    // call under a multi-channel type.
                    lnIa2Step.Visibility = ViewStates.Gone;
                    lnIa2Reset.Visibility = ViewStates.Gone;

                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;

                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;

                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;

                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    break;
                // With Not Used, every row is hidden without reading ChannelsForDTBL, so an empty or
                // missing channel list does no harm on this path.
                case AnalogCurrentOutputTypes._5_NotUsed:
                    // All twelve assignments are constant, so this call gives the same result
                    // whatever the channel list holds.
                    lnIa1Step.Visibility = ViewStates.Gone;
                    lnIa1Reset.Visibility = ViewStates.Gone;

                    lnIa2Step.Visibility = ViewStates.Gone;
                    lnIa2Reset.Visibility = ViewStates.Gone;

                    lnIa3Step.Visibility = ViewStates.Gone;
                    lnIa3Reset.Visibility = ViewStates.Gone;

                    lnIb1Step.Visibility = ViewStates.Gone;
                    lnIb1Reset.Visibility = ViewStates.Gone;

                    lnIb2Step.Visibility = ViewStates.Gone;
                    lnIb2Reset.Visibility = ViewStates.Gone;

                    lnIb3Step.Visibility = ViewStates.Gone;
                    lnIb3Reset.Visibility = ViewStates.Gone;
                    break;
                // With no assignments, an unlisted type keeps whatever visibility the views had
                // before, whether from an earlier call or from their initial state.
                default:
                    break;
            }
        }
    }
}
