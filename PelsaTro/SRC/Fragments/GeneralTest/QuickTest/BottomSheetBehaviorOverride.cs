/*
 * Adapts bottom-sheet callbacks to two delegates supplied by the owner. Each slide or state change
 * is forwarded with the sheet view as the sender and the raw value wrapped in an event-args
 * object. Both delegates must be non-null before the sheet moves.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using System;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public class BottomSheetBehaviorOverride : BottomSheetBehavior.BottomSheetCallback
    {
        private readonly Action<object, OnSlideEventArgs> setOffsetText;
        private readonly Action<object, OnStateChangeEventArgs> setStateText;

        public BottomSheetBehaviorOverride(Action<object, OnSlideEventArgs> setOffsetText, Action<object, OnStateChangeEventArgs> setStateText)
        {
            this.setOffsetText = setOffsetText;
            this.setStateText = setStateText;
        }

        public override void OnSlide(View bottomSheet, float slideOffset)
        {
            setOffsetText(bottomSheet, new OnSlideEventArgs(slideOffset));
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            setStateText(bottomSheet, new OnStateChangeEventArgs(newState));
        }
    }
}
