/*
 * Feeds a RecyclerView with one row per ModelTest entry: each row's edit box gets the entry's
 * edtText, and the row's voltage and current step panels are shown or hidden to match the analog
 * output hardware setup read from OwnerController. OnCreateViewHolder inflates item_tellg and
 * hands the adapter's OnClick to a RecyclerViewHolder, whose root view click reports its layout
 * position back through OnClick to the ItemClick event. The same hardware setup is read again on
 * every bind, so a row bound after the setup changes follows the new setup.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using QuareLia;
using static LorroVan.Master.MasterController;
using static PelsaTro.SRC.Activities.Splash.SplashActivity;
using PelsaTro.SRC.Test.Model;
using PelsaTro;


namespace PelsaTro.SRC.Test.Adapter
{
    /// <summary>
    /// Row data lives in itemModel and is read by position; the adapter keeps no copy of its own,
    /// so changes made to the list from outside show up at the next bind or count.
    /// </summary>
    public class AdapterTestRecycler : RecyclerView.Adapter
    {
        /// <summary>
        /// Subscribers get the adapter as sender and the clicked row's layout position as the int
        /// argument.
        /// </summary>
        public event EventHandler<int> ItemClick;

        public List<ModelTest> itemModel;
        public Context context;

        /// <summary>
        /// Called by a holder's click handler; the null check lets clicks happen safely before
        /// anyone has subscribed.
        /// </summary>
        private void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }

        /// <summary>
        /// The list is stored as the same reference that was passed in, so the caller and the
        /// adapter share it.
        /// </summary>
        public AdapterTestRecycler(Context context, List<ModelTest> list)
        {
            itemModel = list;
            this.context = context;
        }

        /// <summary>
        /// Leaves itemModel and context null; itemModel must be assigned before the adapter is
        /// attached, since ItemCount and binding both read it.
        /// </summary>
        public AdapterTestRecycler()
        {
        }

        public override RecyclerView.ViewHolder
            OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The layout is inflated with attachToRoot false because RecyclerView adds the row
            // view to its parent itself.
            return new RecyclerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_tellg, parent, false), OnClick);
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders only come from OnCreateViewHolder, so the cast always yields a
            // RecyclerViewHolder.
            RecyclerViewHolder vh = holder as RecyclerViewHolder;
            // Marks the holder as not recyclable, so RecyclerView does not put it back in its pool
            // for reuse at another position.
            vh.IsRecyclable = false;

            vh.edtVa1AmpStep.Text = itemModel[position].edtText;

            // Each voltage case sets all four voltage rows. A row that a case can use is shown
            // only when its ChannelsForDTBL entry has a non-zero Target; rows the type has no
            // channel for are hidden. Output types without a case change nothing.
            switch (OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                case AnalogVoltageOutputTypes._0_4x150V_60VA:
                    vh.lnVa1Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnVa2Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                           ChannelsForDTBL[1].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnVa3Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                            ChannelsForDTBL[2].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    // Vb1 reads channel index 5, not 3, so the voltage rows map to indexes 0, 1, 2
                    // and 5.
                    vh.lnVb1Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                           ChannelsForDTBL[5].Target == 0 ? ViewStates.Gone : ViewStates.Visible;
                    break;
                // Only the first channel can show here; for example with ChannelsForDTBL[0].Target
                // non-zero, Va1 is visible and Va2, Va3 and Vb1 are gone.
                case AnalogVoltageOutputTypes._1_1x150V_120VA:
                    vh.lnVa1Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnVa2Step.Visibility = ViewStates.Gone;
                    vh.lnVa3Step.Visibility = ViewStates.Gone;
                    vh.lnVb1Step.Visibility = ViewStates.Gone;




                    break;
                case AnalogVoltageOutputTypes._2_1x300V_120VA:
                    vh.lnVa1Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnVa2Step.Visibility = ViewStates.Gone;
                    vh.lnVa3Step.Visibility = ViewStates.Gone;
                    vh.lnVb1Step.Visibility = ViewStates.Gone;





                    break;
                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    vh.lnVa1Step.Visibility = (AnalogOutputV)OwnerController.HardwareData.AnalogOutputConfig.Voltage.
                             ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnVa2Step.Visibility = ViewStates.Gone;
                    vh.lnVa3Step.Visibility = ViewStates.Gone;
                    vh.lnVb1Step.Visibility = ViewStates.Gone;
                    break;

                // With the voltage output not in use, every voltage step row is hidden whatever
                // the channel targets hold.
                case AnalogVoltageOutputTypes._6_NotUsed:
                    vh.lnVa1Step.Visibility = ViewStates.Gone;
                    vh.lnVa2Step.Visibility = ViewStates.Gone;
                    vh.lnVa3Step.Visibility = ViewStates.Gone;
                    vh.lnVb1Step.Visibility = ViewStates.Gone;

                    break;
            }
            // Each current case sets all six current rows, Ia1 to Ib3, in the same way. Channel
            // indexes 0 to 5 map in order, and types not listed leave visibility unchanged.
            switch (OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    vh.lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[1].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                            ChannelsForDTBL[2].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIb1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[3].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIb2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[4].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIb3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[5].Target == 0 ? ViewStates.Gone : ViewStates.Visible;
                    break;
                // Three channels: Ia1 to Ia3 follow indexes 0 to 2, and all B rows are hidden.
                case AnalogCurrentOutputTypes._1_3x64A_200VA:
                    vh.lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[1].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa3Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                            ChannelsForDTBL[2].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIb1Step.Visibility = ViewStates.Gone;
                    vh.lnIb2Step.Visibility = ViewStates.Gone;
                    vh.lnIb3Step.Visibility = ViewStates.Gone;
                    break;
                // Two channels: Ia1 and Ia2 follow indexes 0 and 1, and the other four rows are
                // hidden.
                case AnalogCurrentOutputTypes._2_2x32A_200VA:
                    vh.lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa2Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[1].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa3Step.Visibility = ViewStates.Gone;
                    vh.lnIb1Step.Visibility = ViewStates.Gone;

                    vh.lnIb2Step.Visibility = ViewStates.Gone;
                    vh.lnIb3Step.Visibility = ViewStates.Gone;


                    break;
                // Both single-channel types share one branch, in which only Ia1 can show, based on
                // index 0.
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                case AnalogCurrentOutputTypes._4_1x128A_400VA:
                    vh.lnIa1Step.Visibility = (AnalogOutputI)OwnerController.HardwareData.AnalogOutputConfig.Current.
                           ChannelsForDTBL[0].Target == 0 ? ViewStates.Gone : ViewStates.Visible;

                    vh.lnIa2Step.Visibility = ViewStates.Gone;
                    vh.lnIa3Step.Visibility = ViewStates.Gone;
                    vh.lnIb1Step.Visibility = ViewStates.Gone;

                    vh.lnIb2Step.Visibility = ViewStates.Gone;
                    vh.lnIb3Step.Visibility = ViewStates.Gone;


                    break;
                // With the current output not in use, all six current step rows are hidden.
                case AnalogCurrentOutputTypes._5_NotUsed:
                    vh.lnIa1Step.Visibility = ViewStates.Gone;
                    vh.lnIa2Step.Visibility = ViewStates.Gone;
                    vh.lnIa3Step.Visibility = ViewStates.Gone;
                    vh.lnIb1Step.Visibility = ViewStates.Gone;

                    vh.lnIb2Step.Visibility = ViewStates.Gone;
                    vh.lnIb3Step.Visibility = ViewStates.Gone;
                    break;
            }
        }

        public override int ItemCount
        {
            // The count comes straight from the shared list, so after adding or removing entries
            // the caller has to notify the adapter before the row count is read again.
            get { return itemModel.Count; }
        }
    }//public class AdapterTestRecycler : RecyclerView.Adapter

    /// <summary>
    /// Looks up the row's child views once, when the row is created, so that binding only sets text
    /// and visibility on the stored references.
    /// </summary>
    public class RecyclerViewHolder : RecyclerView.ViewHolder
    {

        /// <summary>
        /// Bit 4, value 16, inside mFlags marks the holder as not recyclable while
        /// mIsRecyclableCount is above zero.
        /// </summary>
        private static int FLAG_NOT_RECYCLABLE = 1 << 4;
        public bool DEBUG { get; private set; }

        /// <summary>
        /// Counts calls that asked for non-recyclable that have not yet been balanced by a
        /// recyclable call; setIsRecyclable never lets it go below zero.
        /// </summary>
        private int mIsRecyclableCount;

        private int mFlags;
        public LinearLayout lnVa1Step, lnVa2Step, lnVa3Step, lnVb1Step;
        public LinearLayout lnIa1Step, lnIa2Step, lnIa3Step, lnIb1Step, lnIb2Step, lnIb3Step;
        public EditText edtVa1AmpStep;
        public LinearLayout lll;



        public ImageView image { get; private set; }
        public TextView text { get; private set; }


        /// <summary>
        /// The callback is captured through the constructor parameter by the click lambda below.
        /// </summary>
        private Action<int> onClick;

        public RecyclerViewHolder(View itemView, Action<int> onClick
            ) : base(itemView)
        {
            lnVa1Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnVa1Step);
            lnVa2Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnVa2Step);
            lnVa3Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnVa3Step);
            lnVb1Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnVb1Step);

            lnIa1Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIa1Step);
            lnIa2Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIa2Step);
            lnIa3Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIa3Step);
            lnIb1Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIb1Step);
            lnIb2Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIb2Step);
            lnIb3Step = itemView.FindViewById<LinearLayout>(Resource.Id.lnIb3Step);

            edtVa1AmpStep = itemView.FindViewById<EditText>(Resource.Id.edtVa1AmpStep);
            lll = itemView.FindViewById<LinearLayout>(Resource.Id.lll);
            // LayoutPosition is read when the click happens, not when the holder is created, so
            // the reported index follows the row's current place in the layout.
            itemView.Click += (sender, e) => onClick(base.LayoutPosition);
        }

        /// <summary>
        /// Works as a nesting counter: false increments, true decrements. Example: false, false
        /// gives count 2 with the flag set at the first call; true brings it to 1 and the flag
        /// stays; a second true brings it to 0 and clears the flag.
        /// </summary>
        public void setIsRecyclable(bool recyclable)
        {
            mIsRecyclableCount = recyclable ? mIsRecyclableCount - 1 : mIsRecyclableCount + 1;
            // An unbalanced true call would make the count -1; it is clamped back to 0 and, in
            // that call, the flags are left as they were.
            if (mIsRecyclableCount < 0)
            {
                mIsRecyclableCount = 0;
            }

            else if (!recyclable && mIsRecyclableCount == 1)
            {
                // The flag is set only on the change from 0 to 1, so nested false calls do not set
                // it again.
                mFlags |= FLAG_NOT_RECYCLABLE;
            }

            else if (recyclable && mIsRecyclableCount == 0)
            {
                // The flag is cleared only when the last outstanding false call has been balanced.
                mFlags &= ~FLAG_NOT_RECYCLABLE;
            }

        }






    }//public class RecyclerViewHolder : RecyclerView.ViewHolder

}//namespace PelsaTro.SRC.Test.Adapter
