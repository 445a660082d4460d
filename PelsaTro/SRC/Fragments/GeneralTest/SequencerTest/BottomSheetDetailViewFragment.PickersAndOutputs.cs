/*
 * Fills the voltage and current channel pickers from the analog signals of the frame at
 * CurrentFrameIndex, preselects channels in list order, and refreshes the activity's signal view
 * if one exists. It also paints the four binary output indicators from that frame's contact
 * states. Both methods read OwnerController.TestNear.FrameList[CurrentFrameIndex], so that index
 * must be in range and the frame populated before either is called.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;
using Orientation = Android.Widget.Orientation;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using QuareLia;
using System;
using QuareLia.DataManager;
using LorroVan.AMProSequencer;
using LorroVan.Master;
using Debug = System.Diagnostics.Debug;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {

        #region View Methods

        private void DoAfterLoadComtrade()
        {
            // The lists are rebuilt on every call, so loading again replaces the old entries
            // rather than adding to them.
            cChannels = new List<string>();
            vChannels = new List<string>();
            // Position 0 in each list is a blank entry meaning no channel, and it is the fallback
            // selection when there are too few signals for a picker.
            cChannels.Add("");
            vChannels.Add("");
            // Only signals whose Unit is Voltage are added, in their AnalogSignals order, so list
            // position n holds the n-th voltage signal.
            vChannels.AddRange(OwnerController.TestNear.FrameList[this.CurrentFrameIndex].OriginalComtrade.AnalogSignals.Where<AnalogSignal>(signal => signal.Unit == FormatTypes.Voltage).Select<AnalogSignal, string>(signal => signal.Channel));
            cChannels.AddRange(OwnerController.TestNear.FrameList[this.CurrentFrameIndex].OriginalComtrade.AnalogSignals.Where<AnalogSignal>(signal => signal.Unit == FormatTypes.Current).Select<AnalogSignal, string>(signal => signal.Channel));
            // One adapter backs all four voltage spinners, so they all offer the same choices,
            // taken from the shared vChannels list.
            ArrayAdapter<string> vArrayAdapter = new ArrayAdapter<string>(SequencerTestActivity.Instance, Android.Resource.Layout.SimpleSpinnerDropDownItem, vChannels);
            vArrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            this.spVa1Channel.Adapter = vArrayAdapter;
            this.spVa2Channel.Adapter = vArrayAdapter;
            this.spVa3Channel.Adapter = vArrayAdapter;
            this.spVb1Channel.Adapter = vArrayAdapter;
            // Each voltage spinner k (Va1, Va2, Va3, Vb1 as 1 to 4) gets index k only if the list
            // has more than k entries. For example, three voltage signals give Count 4, so Va1 to
            // Va3 select 1 to 3 and Vb1 falls back to the blank entry.
            if (this.vChannels.Count > 1)
            {
                this.spVa1Channel.SetSelection(1);
            }
            else
            {
                this.spVa1Channel.SetSelection(0);
            }

            if (this.vChannels.Count > 2)
            {
                this.spVa2Channel.SetSelection(2);
            }
            else
            {
                this.spVa2Channel.SetSelection(0);
            }

            if (this.vChannels.Count > 3)
            {
                this.spVa3Channel.SetSelection(3);
            }
            else
            {
                this.spVa3Channel.SetSelection(0);
            }

            if (this.vChannels.Count > 4)
            {
                this.spVb1Channel.SetSelection(4);
            }
            else
            {
                this.spVb1Channel.SetSelection(0);
            }





            // The six current spinners share one adapter over cChannels, the same way the voltage
            // spinners share theirs.
            ArrayAdapter<string> cArrayAdapter = new ArrayAdapter<string>(SequencerTestActivity.Instance, Android.Resource.Layout.SimpleSpinnerDropDownItem, cChannels);
            cArrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            this.spIa1Channel.Adapter = cArrayAdapter;
            this.spIa2Channel.Adapter = cArrayAdapter;
            this.spIa3Channel.Adapter = cArrayAdapter;
            this.spIb1Channel.Adapter = cArrayAdapter;
            this.spIb2Channel.Adapter = cArrayAdapter;
            this.spIb3Channel.Adapter = cArrayAdapter;

            // This uses the same rule as the voltage pickers: Ia1 to Ib3 map to indices 1 to 6,
            // and each falls back to 0 when cChannels has too few entries.
            if (this.cChannels.Count > 1)
            {
                this.spIa1Channel.SetSelection(1);
            }
            else
            {
                this.spIa1Channel.SetSelection(0);
            }

            if (this.cChannels.Count > 2)
            {
                this.spIa2Channel.SetSelection(2);
            }
            else
            {
                this.spIa2Channel.SetSelection(0);
            }

            if (this.cChannels.Count > 3)
            {
                this.spIa3Channel.SetSelection(3);
            }
            else
            {
                this.spIa3Channel.SetSelection(0);
            }

            if (this.cChannels.Count > 4)
            {
                this.spIb1Channel.SetSelection(4);
            }
            else
            {
                this.spIb1Channel.SetSelection(0);
            }

            if (this.cChannels.Count > 5)
            {
                this.spIb2Channel.SetSelection(5);
            }
            else
            {
                this.spIb2Channel.SetSelection(0);
            }

            if (this.cChannels.Count > 6)
            {
                this.spIb3Channel.SetSelection(6);
            }
            else
            {
                this.spIb3Channel.SetSelection(0);
            }

            // The signal view is a static reference on the activity and may not exist yet, so it
            // is reloaded only when present.
            if(SequencerTestActivity.signalViewFragment != null)
                SequencerTestActivity.signalViewFragment.LoadData();

        }

        /// <summary>
        /// Contacts 0 to 3 are indexed directly, so the frame's BinOutConfig must hold at least
        /// four contacts. Each indicator shows the gray off image for OpenCircuit and the red on
        /// image for any other status.
        /// </summary>
        private void LoadBinaryOutput()
        {
            imgBinOut1.SetBackgroundResource(
                OwnerController.TestNear.FrameList[this.CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0]
                    .Status == BinaryOutputContactStatus.OpenCircuit
                    ? Resource.Drawable.single_grayOff
                    : Resource.Drawable.single_redOn);

            imgBinOut2.SetBackgroundResource(
                OwnerController.TestNear.FrameList[this.CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1]
                    .Status == BinaryOutputContactStatus.OpenCircuit
                    ? Resource.Drawable.single_grayOff
                    : Resource.Drawable.single_redOn);




            // The third and fourth indicators follow the same mapping, using contacts 2 and 3.
            imgBinOut3.SetBackgroundResource(
                OwnerController.TestNear.FrameList[this.CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2]
                    .Status == BinaryOutputContactStatus.OpenCircuit
                    ? Resource.Drawable.single_grayOff
                    : Resource.Drawable.single_redOn);


            imgBinOut4.SetBackgroundResource(
                OwnerController.TestNear.FrameList[this.CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3]
                    .Status == BinaryOutputContactStatus.OpenCircuit
                    ? Resource.Drawable.single_grayOff
                    : Resource.Drawable.single_redOn);
        }

        #endregion
    }
}
