/*
 * Part of a bottom-sheet dialog fragment that adapts its editing form to the connected hardware
 * and to the soft keyboard. The Bin* methods read the binary input and output contact
 * configuration from OwnerController.HardwareData and hide the row of every contact whose target
 * is Not_Used. GetEntries and GetTransientEntries turn a flat integer index into one of the form's
 * EditText fields, so callers can walk all the fields with a loop. BottomSheetBehaviorOverride
 * passes the sheet's slide and state callbacks on to delegates such as SetOffsetText and
 * SetStateText. OnGlobalLayout watches the visible window frame and uses hideShowSoftKeyboardFlag
 * to clear focus once the keyboard closes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics.Drawables;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;
using LorroVan.Master;
using QuareLia;
using Android.Graphics;
using System.Collections.Generic;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using QuareLia.DataManager;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
	public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
	{
		#region Variables
		/// <summary>
		/// Both lists start empty, so code that reads them never sees null.
		/// </summary>
		private List<string> cChannels = new List<string>();
		private List<string> vChannels = new List<string>();
		#endregion
		#region Methods
		/// <summary>
		/// Handles only output contacts 0 to 3, so ContactDataList must hold at least four entries
		/// or the indexer throws. Gone removes the row and its label from the layout entirely, so
		/// the remaining rows close up with no gap. For example, if contact 2 targets Not_Used,
		/// lnBinOut3 and tvBinOut3 both disappear.
		/// </summary>
		private void BinOutputHardware()
		{
			lnBinOut1.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut1.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinOut2.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut2.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinOut3.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut3.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinOut4.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut4.Visibility = OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
		}
		/// <summary>
		/// Same rule as the outputs, applied to input contacts 0 to 9, so ContactDataList must hold
		/// at least ten entries. Only the container layouts are toggled here; no separate label is
		/// hidden.
		/// </summary>
		private void BinInputHardware()
		{
			lnBinInput1.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[0].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput2.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput3.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput4.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput5.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput6.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput7.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput8.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[7].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput9.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[8].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBinInput10.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[9].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
		}
		/// <summary>
		/// Controls the trigger rows, which cover only the first eight input contacts. Inputs 9 and
		/// 10 have no trigger row even though BinInputHardware can show them.
		/// </summary>
		private void BinInputTrigger()
		{
			lnBin1Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[0].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin2Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin3Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin4Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin5Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin6Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin7Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			lnBin8Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[7].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
		}
		/// <summary>
		/// Receives every slide step from BottomSheetBehaviorOverride.OnSlide. The body is empty,
		/// so slide offsets are ignored.
		/// </summary>
		private void SetOffsetText(object sender, OnSlideEventArgs args)
		{
		}

		/// <summary>
		/// Reacts only to the hidden state; other states such as expanded or collapsed do nothing.
		/// When the user swipes the sheet away, the table fragment reloads its data first, and then
		/// Dismiss removes the dialog fragment itself rather than leaving a hidden sheet attached.
		/// </summary>
		private void SetStateText(object sender, OnStateChangeEventArgs args)
		{
			if (args.NewState == BottomSheetBehavior.StateHidden)
			{
				SequencerTestActivity.tableViewFragment.LoadData();
				Dismiss();
			}
		}



		/// <summary>
		/// Indices run in five blocks of 30: step 0–29, reset 30–59, final 60–89, base value 90–119
		/// and offset 120–149. Indices 150–153 are the four timing fields. Each block lists 12
		/// voltage fields (Va1, Va2, Va3, Vb1 for amplitude, then phase, then frequency), followed
		/// by 18 current fields (Ia1 to Ib3 for amplitude, then phase, then frequency). For
		/// example, 45 is 15 into the reset block; that is 3 past the 12 voltage fields, in the
		/// amplitude group, at the fourth current channel, so it returns edtIb1AmpReset. Any other
		/// index, including negative ones, returns null.
		/// </summary>
		private EditText GetEntries(int i)
		{
			switch (i)
			{
				// Voltage step fields, amplitude first, then phase, then frequency.
				case 0:
					return edtVa1AmpStep;
				case 1:
					return edtVa2AmpStep;
				case 2:
					return edtVa3AmpStep;
				case 3:
					return edtVb1AmpStep;
				case 4:
					return edtVa1PhaseStep;
				case 5:
					return edtVa2PhaseStep;
				case 6:
					return edtVa3PhaseStep;
				case 7:
					return edtVb1PhaseStep;
				case 8:
					return edtVa1FreqStep;
				case 9:
					return edtVa2FreqStep;
				case 10:
					return edtVa3FreqStep;
				case 11:
					return edtVb1FreqStep;

				// Current step fields for six channels, which is why this group is 18 long against
				// 12 for voltage.
				case 12:
					return edtIa1AmpStep;
				case 13:
					return edtIa2AmpStep;
				case 14:
					return edtIa3AmpStep;
				case 15:
					return edtIb1AmpStep;
				case 16:
					return edtIb2AmpStep;
				case 17:
					return edtIb3AmpStep;
				case 18:
					return edtIa1PhaseStep;
				case 19:
					return edtIa2PhaseStep;
				case 20:
					return edtIa3PhaseStep;
				case 21:
					return edtIb1PhaseStep;
				case 22:
					return edtIb2PhaseStep;
				case 23:
					return edtIb3PhaseStep;
				case 24:
					return edtIa1FreqStep;
				case 25:
					return edtIa2FreqStep;
				case 26:
					return edtIa3FreqStep;
				case 27:
					return edtIb1FreqStep;
				case 28:
					return edtIb2FreqStep;
				case 29:
					return edtIb3FreqStep;



				// Reset block, laid out exactly like the step block and offset by 30.
				case 30:
					return edtVa1AmpReset;
				case 31:
					return edtVa2AmpReset;
				case 32:
					return edtVa3AmpReset;
				case 33:
					return edtVb1AmpReset;
				case 34:
					return edtVa1PhaseReset;
				case 35:
					return edtVa2PhaseReset;
				case 36:
					return edtVa3PhaseReset;
				case 37:
					return edtVb1PhaseReset;
				case 38:
					return edtVa1FreqReset;
				case 39:
					return edtVa2FreqReset;
				case 40:
					return edtVa3FreqReset;
				case 41:
					return edtVb1FreqReset;

				case 42:
					return edtIa1AmpReset;
				case 43:
					return edtIa2AmpReset;
				case 44:
					return edtIa3AmpReset;
				case 45:
					return edtIb1AmpReset;
				case 46:
					return edtIb2AmpReset;
				case 47:
					return edtIb3AmpReset;
				case 48:
					return edtIa1PhaseReset;
				case 49:
					return edtIa2PhaseReset;
				case 50:
					return edtIa3PhaseReset;
				case 51:
					return edtIb1PhaseReset;
				case 52:
					return edtIb2PhaseReset;
				case 53:
					return edtIb3PhaseReset;
				case 54:
					return edtIa1FreqReset;
				case 55:
					return edtIa2FreqReset;
				case 56:
					return edtIa3FreqReset;
				case 57:
					return edtIb1FreqReset;
				case 58:
					return edtIb2FreqReset;
				case 59:
					return edtIb3FreqReset;


				// Final block, offset by 60.
				case 60:
					return edtVa1AmpFinal;
				case 61:
					return edtVa2AmpFinal;
				case 62:
					return edtVa3AmpFinal;
				case 63:
					return edtVb1AmpFinal;
				case 64:
					return edtVa1PhaseFinal;
				case 65:
					return edtVa2PhaseFinal;
				case 66:
					return edtVa3PhaseFinal;
				case 67:
					return edtVb1PhaseFinal;
				case 68:
					return edtVa1FreqFinal;
				case 69:
					return edtVa2FreqFinal;
				case 70:
					return edtVa3FreqFinal;
				case 71:
					return edtVb1FreqFinal;
				case 72:
					return edtIa1AmpFinal;
				case 73:
					return edtIa2AmpFinal;
				case 74:
					return edtIa3AmpFinal;
				case 75:
					return edtIb1AmpFinal;
				case 76:
					return edtIb2AmpFinal;
				case 77:
					return edtIb3AmpFinal;
				case 78:
					return edtIa1PhaseFinal;
				case 79:
					return edtIa2PhaseFinal;
				case 80:
					return edtIa3PhaseFinal;
				case 81:
					return edtIb1PhaseFinal;
				case 82:
					return edtIb2PhaseFinal;
				case 83:
					return edtIb3PhaseFinal;
				case 84:
					return edtIa1FreqFinal;
				case 85:
					return edtIa2FreqFinal;
				case 86:
					return edtIa3FreqFinal;
				case 87:
					return edtIb1FreqFinal;
				case 88:
					return edtIb2FreqFinal;
				case 89:
					return edtIb3FreqFinal;



				// Base value block, offset by 90. These fields carry no suffix in their names.
				case 90:
					return edtVa1Amp;
				case 91:
					return edtVa2Amp;
				case 92:
					return edtVa3Amp;
				case 93:
					return edtVb1Amp;
				case 94:
					return edtVa1Phase;
				case 95:
					return edtVa2Phase;
				case 96:
					return edtVa3Phase;
				case 97:
					return edtVb1Phase;
				case 98:
					return edtVa1Freq;
				case 99:
					return edtVa2Freq;
				case 100:
					return edtVa3Freq;
				case 101:
					return edtVb1Freq;
				case 102:
					return edtIa1Amp;
				case 103:
					return edtIa2Amp;
				case 104:
					return edtIa3Amp;
				case 105:
					return edtIb1Amp;
				case 106:
					return edtIb2Amp;
				case 107:
					return edtIb3Amp;
				case 108:
					return edtIa1Phase;
				case 109:
					return edtIa2Phase;
				case 110:
					return edtIa3Phase;
				case 111:
					return edtIb1Phase;
				case 112:
					return edtIb2Phase;
				case 113:
					return edtIb3Phase;
				case 114:
					return edtIa1Freq;
				case 115:
					return edtIa2Freq;
				case 116:
					return edtIa3Freq;
				case 117:
					return edtIb1Freq;
				case 118:
					return edtIb2Freq;
				case 119:
					return edtIb3Freq;

				// Offset block, offset by 120.
				case 120:
					return edtVa1AmpOffset;
				case 121:
					return edtVa2AmpOffset;
				case 122:
					return edtVa3AmpOffset;
				case 123:
					return edtVb1AmpOffset;
				case 124:
					return edtVa1PhaseOffset;
				case 125:
					return edtVa2PhaseOffset;
				case 126:
					return edtVa3PhaseOffset;
				case 127:
					return edtVb1PhaseOffset;
				case 128:
					return edtVa1FreqOffset;
				case 129:
					return edtVa2FreqOffset;
				case 130:
					return edtVa3FreqOffset;
				case 131:
					return edtVb1FreqOffset;
				case 132:
					return edtIa1AmpOffset;
				case 133:
					return edtIa2AmpOffset;
				case 134:
					return edtIa3AmpOffset;
				case 135:
					return edtIb1AmpOffset;
				case 136:
					return edtIb2AmpOffset;
				case 137:
					return edtIb3AmpOffset;
				case 138:
					return edtIa1PhaseOffset;
				case 139:
					return edtIa2PhaseOffset;
				case 140:
					return edtIa3PhaseOffset;
				case 141:
					return edtIb1PhaseOffset;
				case 142:
					return edtIb2PhaseOffset;
				case 143:
					return edtIb3PhaseOffset;
				case 144:
					return edtIa1FreqOffset;
				case 145:
					return edtIa2FreqOffset;
				case 146:
					return edtIa3FreqOffset;
				case 147:
					return edtIb1FreqOffset;
				case 148:
					return edtIb2FreqOffset;
				case 149:
					return edtIb3FreqOffset;

				// Timing fields come after all per-channel blocks, so a loop up to 154 covers the
				// whole form.
				case 150:
					return edtTimeOut;
				case 151:
					return edtStepTime;
				case 152:
					return edtResetTime;
				case 153:
					return edtTotalTime;
				// Callers that loop past 153 get null back and must check for it before using the
				// result.
				default:
					return null;
			}
		}

		/// <summary>
		/// Three blocks of 10 in the channel order Va1, Va2, Va3, Vb1, Ia1, Ia2, Ia3, Ib1, Ib2,
		/// Ib3: scale 0–9, primary factor 10–19 and secondary factor 20–29. For example, 17 is 7
		/// into the primary block, so it returns edtIb1PrimaryFactor. Anything outside 0–29 returns
		/// null.
		/// </summary>
		private EditText GetTransientEntries(int i)
		{
			switch (i)
			{

				case 0:
					return edtVa1Scale;
				case 1:
					return edtVa2Scale;
				case 2:
					return edtVa3Scale;
				case 3:
					return edtVb1Scale;
				case 4:
					return edtIa1Scale;
				case 5:
					return edtIa2Scale;
				case 6:
					return edtIa3Scale;
				case 7:
					return edtIb1Scale;
				case 8:
					return edtIb2Scale;
				case 9:
					return edtIb3Scale;

				case 10:
					return edtVa1PrimaryFactor;
				case 11:
					return edtVa2PrimaryFactor;
				case 12:
					return edtVa3PrimaryFactor;
				case 13:
					return edtVb1PrimaryFactor;
				case 14:
					return edtIa1PrimaryFactor;
				case 15:
					return edtIa2PrimaryFactor;
				case 16:
					return edtIa3PrimaryFactor;
				case 17:
					return edtIb1PrimaryFactor;
				case 18:
					return edtIb2PrimaryFactor;
				case 19:
					return edtIb3PrimaryFactor;

				case 20:
					return edtVa1SecondaryFactor;
				case 21:
					return edtVa2SecondaryFactor;
				case 22:
					return edtVa3SecondaryFactor;
				case 23:
					return edtVb1SecondaryFactor;
				case 24:
					return edtIa1SecondaryFactor;
				case 25:
					return edtIa2SecondaryFactor;
				case 26:
					return edtIa3SecondaryFactor;
				case 27:
					return edtIb1SecondaryFactor;
				case 28:
					return edtIb2SecondaryFactor;
				case 29:
					return edtIb3SecondaryFactor;
				default:
					return null;
			}
		}

		#endregion
		#region Events


		/// <summary>
		/// Marks that the user has really touched the spinner, so selection handlers can tell a
		/// user pick from a selection made in code. The constructor argument is not stored.
		/// </summary>
		public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
		{
			public MyTouchListener(BottomSheetDetailViewFragment bContext)
			{
			}

			public bool OnTouch(View v, MotionEvent e)
			{
				// The nested class sets this flag without an instance, so spinnerTouched must be a
				// static member it can reach.
				spinnerTouched = true;
				// Returning false leaves the touch unconsumed, so the spinner still opens and
				// selects as usual.
				return false;
			}
		}

		/// <summary>
		/// Wraps an AnimationDrawable start in a Java IRunnable so it can be handed to Android APIs
		/// that take a runnable. The animation starts only when the runnable is executed, not when
		/// the object is built.
		/// </summary>
		private class RunnableAnonymousInnerClassHelper : Java.Lang.Object, Java.Lang.IRunnable
		{
			private readonly Context outerInstance;

			private AnimationDrawable animDrawable;

			public RunnableAnonymousInnerClassHelper(Context outerInstance, AnimationDrawable animDrawable)
			{
				this.outerInstance = outerInstance;
				this.animDrawable = animDrawable;
			}

			public void Run()
			{
				animDrawable.Start();
			}
		}
		/// <summary>
		/// Bridges the Java BottomSheetCallback to two .NET delegates, wrapping each raw value in
		/// an event-args object. Both delegates must be non-null, because each callback calls its
		/// delegate without a check.
		/// </summary>
		public class BottomSheetBehaviorOverride : BottomSheetBehavior.BottomSheetCallback
		{
			private Action<object, OnSlideEventArgs> setOffsetText;
			private Action<object, OnStateChangeEventArgs> setStateText;

			public BottomSheetBehaviorOverride(Action<object, OnSlideEventArgs> setOffsetText,
				Action<object, OnStateChangeEventArgs> setStateText)
			{
				this.setOffsetText = setOffsetText;
				this.setStateText = setStateText;
			}
			public override void OnSlide(View bottomSheet, float slideOffset)
			{
				setOffsetText(bottomSheet, new OnSlideEventArgs(slideOffset));
			}

			/// <summary>
			/// newState carries the BottomSheetBehavior state constants, which SetStateText
			/// compares against StateHidden.
			/// </summary>
			public override void OnStateChanged(View bottomSheet, int newState)
			{
				setStateText(bottomSheet, new OnStateChangeEventArgs(newState));
			}
		}


		#endregion

		public int defaultKeyboardHeightDP = 100;
		/// <summary>
		/// Evaluates to 148 dp on API 21 and above and to 100 dp below it. The extra 48 dp sits on
		/// top of the base 100, raising the threshold on those versions.
		/// </summary>
		public int EstimatedKeyboardDP = 100 + ((int)Build.VERSION.SdkInt >= 21 ? 48 : 0);

		/// <summary>
		/// Reused on every layout pass; GetWindowVisibleDisplayFrame overwrites it each time, so no
		/// new Rect is made per pass.
		/// </summary>
		public Rect rect = new Rect();
		/// <summary>
		/// Runs on each global layout pass and infers the keyboard's state from how much of the
		/// root view the visible window frame leaves out. The dp threshold is converted to pixels
		/// on each call, so a density of 2.0 turns 148 dp into 296 px.
		/// </summary>
		public void OnGlobalLayout()
		{
			int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
			view.GetWindowVisibleDisplayFrame(rect);

			// Despite its name, this is a boolean meaning "keyboard likely open". For example,
			// with a root height of 1920 and a visible frame from 0 to 1100, the gap is 820 px,
			// which is at least 296, so the keyboard counts as shown. A frame from 0 to 1850
			// leaves only 70 px, so it counts as hidden.
			bool heightDiff = (view.RootView.Height - (rect.Bottom - rect.Top)) >= estimatedKeyboardHeight;

			if (heightDiff)
			{
				hideShowSoftKeyboardFlag = true; // Prevent show infinite Soft keyboard
			}
			else
			{
				// The flag makes ClearFocus run once per keyboard close, not on every later layout
				// pass while the keyboard stays hidden. Clearing it here lets the next open and
				// close cycle trigger again.
				if (hideShowSoftKeyboardFlag)
				{
					view.ClearFocus();
					hideShowSoftKeyboardFlag = false;
				}
			}
		}
	}

}
