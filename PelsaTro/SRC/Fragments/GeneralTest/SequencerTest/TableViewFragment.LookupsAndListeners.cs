/*
 * Holds the lookups and listeners for a sequencer table screen. It provides index-based accessors
 * for amplitude, phase and frequency fields and binary-input indicators, sets binary-input row
 * visibility from the hardware config, detects the keyboard from layout passes and handles the
 * frame-type spinner. Touch listeners set flags on the fragment so that OnItemSelected acts only
 * after a user touch. A chosen type is applied to the controller's current TestNear frame, after
 * which the screen is refreshed and the controller is notified.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Master;
using QuareLia;
using MySystem;
using System;
using System.Collections.Generic;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, Android.Widget.AdapterView.IOnItemSelectedListener, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Created along with the fragment, so each fragment instance holds one detail-view sheet
        /// instance.
        /// </summary>
        private Android.Support.Design.Widget.BottomSheetDialogFragment bottomSheetDialogFragment = new BottomSheetDetailViewFragment();


        List<string> cChannels = new List<string>();
        List<string> vChannels = new List<string>();


        #region Keyboard

        bool IsTimeOut = true;

        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// Keyboard threshold in dp: 148 on API 21 or later, 100 otherwise. It is converted to
        /// pixels with the view's display metrics before the comparison.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Android.OS.Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// Reused buffer for the visible window frame.
        /// </summary>
        public Android.Graphics.Rect rect = new Android.Graphics.Rect();

        #endregion

        /// <summary>
        /// Shows each of the ten binary-input rows unless its contact target is Not_Used.
        /// ContactDataList must hold at least ten entries, or the indexing fails.
        /// </summary>
        private void BinInputHardware()
        {
            lnBinInput1.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[0].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput2.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput3.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput4.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput5.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput6.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput7.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput8.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[7].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput9.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[8].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput10.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[9].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Sets spinnerTouched on any touch and returns false, so the event is not consumed and the
        /// spinner still handles it normally.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public TableViewFragment tableViewFragment;

            public MyTouchListener(TableViewFragment tbContext)
            {
                tableViewFragment = tbContext;
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                tableViewFragment.spinnerTouched = true;
                return false;
            }
        }

        /// <summary>
        /// Marks the state-type spinner as touched by the user. OnItemSelected checks and resets
        /// this flag, so selections made in code are ignored. Returning false leaves the touch to
        /// the spinner.
        /// </summary>
        public class MyTouchSpStateTypeListener : Java.Lang.Object, View.IOnTouchListener
        {
            public TableViewFragment tableViewFragment;

            public MyTouchSpStateTypeListener(TableViewFragment tbContext)
            {
                tableViewFragment = tbContext;
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                tableViewFragment.spinnerStateTouched = true;
                return false;
            }
        }

        /// <summary>
        /// Maps an index to an entry field so callers can loop over all of them. 0-3 are the
        /// amplitudes of Va1, Va2, Va3 and Vb1, 4-7 their phases and 8-11 their frequencies. 12-17
        /// are the amplitudes of Ia1-Ia3 and Ib1-Ib3, 18-23 their phases and 24-29 their
        /// frequencies. 30 is the timeout and 31 the number of states; any other index returns
        /// null.
        /// </summary>
        public EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0:
                    return edtVa1Amp;
                case 1:
                    return edtVa2Amp;
                case 2:
                    return edtVa3Amp;
                case 3:
                    return edtVb1Amp;
                case 4:
                    return edtVa1Phase;
                case 5:
                    return edtVa2Phase;
                case 6:
                    return edtVa3Phase;
                case 7:
                    return edtVb1Phase;
                case 8:
                    return edtVa1Freq;
                case 9:
                    return edtVa2Freq;
                case 10:
                    return edtVa3Freq;
                case 11:
                    return edtVb1Freq;
                case 12:
                    return edtIa1Amp;
                case 13:
                    return edtIa2Amp;
                case 14:
                    return edtIa3Amp;
                case 15:
                    return edtIb1Amp;
                case 16:
                    return edtIb2Amp;
                case 17:
                    return edtIb3Amp;
                case 18:
                    return edtIa1Phase;
                case 19:
                    return edtIa2Phase;
                case 20:
                    return edtIa3Phase;
                case 21:
                    return edtIb1Phase;
                case 22:
                    return edtIb2Phase;
                case 23:
                    return edtIb3Phase;
                case 24:
                    return edtIa1Freq;
                case 25:
                    return edtIa2Freq;
                case 26:
                    return edtIa3Freq;
                case 27:
                    return edtIb1Freq;
                case 28:
                    return edtIb2Freq;
                case 29:
                    return edtIb3Freq;
                case 30:
                    return edtTimeOut;
                case 31:
                    return edtNumberOfState;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Indices 0 to 7 map to the binary-input time labels; any other index returns null.
        /// </summary>
        public TextView BinInputTime(int i)
        {
            switch (i)
            {
                case 0:
                    return tvBinInput1;
                case 1:
                    return tvBinInput2;
                case 2:
                    return tvBinInput3;
                case 3:
                    return tvBinInput4;
                case 4:
                    return tvBinInput5;
                case 5:
                    return tvBinInput6;
                case 6:
                    return tvBinInput7;
                case 7:
                    return tvBinInput8;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Indices 0 to 7 map to the binary-input images; any other index returns null.
        /// </summary>
        public ImageView BinInputImage(int i)
        {
            switch (i)
            {
                case 0:
                    return imgBinInput1;
                case 1:
                    return imgBinInput2;
                case 2:
                    return imgBinInput3;
                case 3:
                    return imgBinInput4;
                case 4:
                    return imgBinInput5;
                case 5:
                    return imgBinInput6;
                case 6:
                    return imgBinInput7;
                case 7:
                    return imgBinInput8;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same open-keyboard test as OnGlobalLayout. When the keyboard is open, it takes
        /// focus from the current entry and hides the keyboard through that entry's window token.
        /// entry must therefore be non-null whenever the keyboard is open.
        /// </summary>
        public void hideKeyboardChangeState()
        {
            int heightDiff = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            view.GetWindowVisibleDisplayFrame(rect);
            if (view.RootView.Height - (rect.Bottom - rect.Top) >= heightDiff)
            {
                this.entry.ClearFocus();
                InputMethodManager imm = (InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(this.entry.WindowToken, 0);
            }
        }

        /// <summary>
        /// On each layout pass, the keyboard is marked open when root height minus visible-frame
        /// height reaches the threshold. For example, at density 3 the 148 dp threshold is 444 px,
        /// so a 2400 px root with an 1800 px frame (600 px difference) counts as open. On the first
        /// pass after it closes, focus is cleared from the view tree and the flag is reset, so this
        /// happens once per close.
        /// </summary>
        public void OnGlobalLayout()
        {
            {
                int heightDiff = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
                view.GetWindowVisibleDisplayFrame(rect);
                if (view.RootView.Height - (rect.Bottom - rect.Top) >= heightDiff)
                {
                    this.hideShowSoftKeyboardFlag = true;
                }
                else
                {
                    if (this.hideShowSoftKeyboardFlag)
                    {
                        view.ClearFocus();
                        this.hideShowSoftKeyboardFlag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the state-type spinner was touched, so selections set in code do nothing.
        /// The selected item id, not the position argument, picks the frame type: 0 Normal, 1
        /// StepRamp, 2 ContinuousRamp, 3 Harmonic, 4 Transient and 5 Quick. Any other id leaves the
        /// type as it is but still runs the refresh below.
        /// </summary>
        public void OnItemSelected(Android.Widget.AdapterView parent, View view, int position, long id)
        {
            if (spinnerStateTouched)
            {
                long selectedId = spStateType.SelectedItemId;
                switch (selectedId)
                {
                    case 0:
                        // CurrentFrameIndex must be a valid index into TestNear.FrameList.
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Normal);
                        break;
                    case 1:
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.StepRamp);
                        break;
                    case 2:
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.ContinuousRamp);
                        break;
                    case 3:
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Harmonic);
                        break;
                    case 4:
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Transient);
                        break;
                    case 5:
                        OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Quick);
                        break;
                    default:
                        break;
                }
                // After the type change, the analog output mode is updated first and LoadData is
                // re-run. The controller then recomputes the state type and is notified of a
                // SequencerFrame change.
                UpdateAnalogOutputMode();
                LoadData();
                SplashActivity.OwnerController.ChangeStateType();
                SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.SequencerFrame });
                // Reset so that the next selection is handled only after another user touch.
                spinnerStateTouched = false;
            }
        }

        public void OnNothingSelected(Android.Widget.AdapterView parent)
        {

        }
    }
}
