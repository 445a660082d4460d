/*
 * Part of a settings fragment that converts step and reset quantities between stored numbers and
 * an entry text plus unit-spinner index, and back. Numbers go out through load and
 * convertDataTONumberUnit; typed text comes back through changeToNumber. correctNumberAndUnit
 * pulls typed values back into the spinner's range. Selection handlers pass spinner changes on to
 * Update_Entries or SaveData. The rest pushes one linked frequency to ten channels, enables or
 * disables control groups, shows trigger rows for used binary contacts, and watches the soft
 * keyboard through hideShowSoftKeyboardFlag, which successive layout callbacks share.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using QuareLia;
using LorroVan.Master;
using static PelsaTro.SRC.Activities.Splash.SplashActivity;
using Fragment = Android.Support.V4.App.Fragment;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Defults inputs
        private int sumCheck = 1;
        private float moveHeight = 250;    //dp
        private float moveY = 50;          //dp
        #endregion

        #region Set freq function
        //-->
        public void setFreq(EditText entry, Spinner spinner)
        {
            // With the link flag off, nothing is written and LoadData is not called. With it on,
            // one converted value is chained into all ten voltage and current frequency properties
            // of the delta target before LoadData runs.
            if (Frame.FragMain.IsLinkFrequency)
            {
                // Example: text "50" with spinner item "Hz" gives 50, because the "H" prefix falls
                // to the default factor of 1, so all ten properties become 50.
                Frame.FragDelta.Va1FrequencyDoub = Frame.FragDelta.Va2FrequencyDoub = Frame.FragDelta.Va3FrequencyDoub = Frame.FragDelta.Vb1FrequencyDoub =
                Frame.FragDelta.Ia1FrequencyDoub = Frame.FragDelta.Ia2FrequencyDoub = Frame.FragDelta.Ia3FrequencyDoub = Frame.FragDelta.Ib1FrequencyDoub =
                Frame.FragDelta.Ib2FrequencyDoub = Frame.FragDelta.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem.ToString());
                LoadData();
            }
        }

        public void setFreqReset(EditText entry, Spinner spinner)
        {
            // Same rule as setFreq, but it writes the reset target's ten frequency properties.
            if (Frame.FragMain.IsLinkFrequency)
            {
                Frame.FragReset.Va1FrequencyDoub = Frame.FragReset.Va2FrequencyDoub = Frame.FragReset.Va3FrequencyDoub = Frame.FragReset.Vb1FrequencyDoub =
                Frame.FragReset.Ia1FrequencyDoub = Frame.FragReset.Ia2FrequencyDoub = Frame.FragReset.Ia3FrequencyDoub = Frame.FragReset.Ib1FrequencyDoub =
                Frame.FragReset.Ib2FrequencyDoub = Frame.FragReset.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem.ToString());
                LoadData();
            }
        }

        #endregion

        #region EditText_EditorAction
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {

            // Only the Done action is handled; any other editor action leaves focus and keyboard
            // as they are.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                var ed = (EditText)sender;
                // Focus is dropped before the keyboard is hidden; the same field's window token
                // identifies the window to the input method manager.
                ed.ClearFocus();
                var imm = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(ed.WindowToken, 0);
            }

        }

        #endregion

        #region Disable and enable func

        /// <summary>
        /// Touches only the timeout value, its unit and two check boxes; EnableTime reverses
        /// exactly these four.
        /// </summary>
        public void DisableTime()
        {
            edtTimeOut.Enabled = false;
            spTimeOutUnit.Enabled = false;
            chTimeOut.Enabled = false;
            chBinaryTrigger.Enabled = false;
        }

        public void EnableTime()
        {
            edtTimeOut.Enabled = true;
            spTimeOutUnit.Enabled = true;
            chTimeOut.Enabled = true;
            chBinaryTrigger.Enabled = true;
        }

        /// <summary>
        /// Switches every step and reset field of the ten channels plus the two time fields and
        /// their units. Phase fields have no unit spinner here, so only amplitude and frequency
        /// spinners change. EnableAll mirrors this list control by control, so a control added to
        /// one list must be added to the other.
        /// </summary>
        public void DisableAll()
        {
			//Step
			edtVa1AmpStep.Enabled = false;
			edtVa1PhaseStep.Enabled = false;
			edtVa1FreqStep.Enabled = false;

			edtVa2AmpStep.Enabled = false;
			edtVa2PhaseStep.Enabled = false;
			edtVa2FreqStep.Enabled = false;

			edtVa3AmpStep.Enabled = false;
			edtVa3PhaseStep.Enabled = false;
			edtVa3FreqStep.Enabled = false;

			edtVb1AmpStep.Enabled = false;
			edtVb1PhaseStep.Enabled = false;
			edtVb1FreqStep.Enabled = false;

			edtIa1AmpStep.Enabled = false;
			edtIa1PhaseStep.Enabled = false;
			edtIa1FreqStep.Enabled = false;

			edtIa2AmpStep.Enabled = false;
			edtIa2PhaseStep.Enabled = false;
			edtIa2FreqStep.Enabled = false;

			edtIa3AmpStep.Enabled = false;
			edtIa3PhaseStep.Enabled = false;
			edtIa3FreqStep.Enabled = false;

			edtIb1AmpStep.Enabled = false;
			edtIb1PhaseStep.Enabled = false;
			edtIb1FreqStep.Enabled = false;

			edtIb2AmpStep.Enabled = false;
			edtIb2PhaseStep.Enabled = false;
			edtIb2FreqStep.Enabled = false;

			edtIb3AmpStep.Enabled = false;
			edtIb3PhaseStep.Enabled = false;
			edtIb3FreqStep.Enabled = false;

			edtDeltaTime.Enabled = false;
			edtResetTime.Enabled = false;

			//Reset
			edtVa1AmpReset.Enabled = false;
			edtVa1PhaseReset.Enabled = false;
			edtVa1FreqReset.Enabled = false;

			edtVa2AmpReset.Enabled = false;
			edtVa2PhaseReset.Enabled = false;
			edtVa2FreqReset.Enabled = false;

			edtVa3AmpReset.Enabled = false;
			edtVa3PhaseReset.Enabled = false;
			edtVa3FreqReset.Enabled = false;

			edtVb1AmpReset.Enabled = false;
			edtVb1PhaseReset.Enabled = false;
			edtVb1FreqReset.Enabled = false;


			edtIa1AmpReset.Enabled = false;
			edtIa1PhaseReset.Enabled = false;
			edtIa1FreqReset.Enabled = false;

			edtIa2AmpReset.Enabled = false;
			edtIa2PhaseReset.Enabled = false;
			edtIa2FreqReset.Enabled = false;

			edtIa3AmpReset.Enabled = false;
			edtIa3PhaseReset.Enabled = false;
			edtIa3FreqReset.Enabled = false;

			edtIb1AmpReset.Enabled = false;
			edtIb1PhaseReset.Enabled = false;
			edtIb1FreqReset.Enabled = false;

			edtIb2AmpReset.Enabled = false;
			edtIb2PhaseReset.Enabled = false;
			edtIb2FreqReset.Enabled = false;

			edtIb3AmpReset.Enabled = false;
			edtIb3PhaseReset.Enabled = false;
			edtIb3FreqReset.Enabled = false;

			//Unit
			spVa1AmpStepUnit.Enabled = false;
			spVa1FreqStepUnit.Enabled = false;

			spVa2AmpStepUnit.Enabled = false;
			spVa2FreqStepUnit.Enabled = false;

			spVa3AmpStepUnit.Enabled = false;
			spVa3FreqStepUnit.Enabled = false;


			spVb1AmpStepUnit.Enabled = false;
			spVb1FreqStepUnit.Enabled = false;


			spIa1AmpStepUnit.Enabled = false;
			spIa1FreqStepUnit.Enabled = false;

			spIa2AmpStepUnit.Enabled = false;
			spIa2FreqStepUnit.Enabled = false;

			spIa3AmpStepUnit.Enabled = false;
			spIa3FreqStepUnit.Enabled = false;

			spIb1AmpStepUnit.Enabled = false;
			spIb1FreqStepUnit.Enabled = false;

			spIb2AmpStepUnit.Enabled = false;
			spIb2FreqStepUnit.Enabled = false;

			spIb3AmpStepUnit.Enabled = false;
			spIb3FreqStepUnit.Enabled = false;

			spDeltaTimeUnit.Enabled = false;
			spResetTimeUnit.Enabled = false;

			spVa1AmpResetUnit.Enabled = false;
			spVa1FreqResetUnit.Enabled = false;

			spVa2AmpResetUnit.Enabled = false;
			spVa2FreqResetUnit.Enabled = false;

			spVa3AmpResetUnit.Enabled = false;
			spVa3FreqResetUnit.Enabled = false;


			spVb1AmpResetUnit.Enabled = false;
			spVb1FreqResetUnit.Enabled = false;


			spIa1AmpResetUnit.Enabled = false;
			spIa1FreqResetUnit.Enabled = false;

			spIa2AmpResetUnit.Enabled = false;
			spIa2FreqResetUnit.Enabled = false;

			spIa3AmpResetUnit.Enabled = false;
			spIa3FreqResetUnit.Enabled = false;

			spIb1AmpResetUnit.Enabled = false;
			spIb1FreqResetUnit.Enabled = false;

			spIb2AmpResetUnit.Enabled = false;
			spIb2FreqResetUnit.Enabled = false;

			
			spIb3AmpResetUnit.Enabled = false;
			spIb3FreqResetUnit.Enabled = false;

		}

		public void EnableAll()
		{
			//Step
			edtVa1AmpStep.Enabled = true;
			edtVa1PhaseStep.Enabled = true;
			edtVa1FreqStep.Enabled = true;

			edtVa2AmpStep.Enabled = true;
			edtVa2PhaseStep.Enabled = true;
			edtVa2FreqStep.Enabled = true;

			edtVa3AmpStep.Enabled = true;
			edtVa3PhaseStep.Enabled = true;
			edtVa3FreqStep.Enabled = true;


			edtVb1AmpStep.Enabled = true;
			edtVb1PhaseStep.Enabled = true;
			edtVb1FreqStep.Enabled = true;


			edtIa1AmpStep.Enabled = true;
			edtIa1PhaseStep.Enabled = true;
			edtIa1FreqStep.Enabled = true;

			edtIa2AmpStep.Enabled = true;
			edtIa2PhaseStep.Enabled = true;
			edtIa2FreqStep.Enabled = true;

			edtIa3AmpStep.Enabled = true;
			edtIa3PhaseStep.Enabled = true;
			edtIa3FreqStep.Enabled = true;

			edtIb1AmpStep.Enabled = true;
			edtIb1PhaseStep.Enabled = true;
			edtIb1FreqStep.Enabled = true;

			edtIb2AmpStep.Enabled = true;
			edtIb2PhaseStep.Enabled = true;
			edtIb2FreqStep.Enabled = true;

			edtIb3AmpStep.Enabled = true;
			edtIb3PhaseStep.Enabled = true;
			edtIb3FreqStep.Enabled = true;

			edtDeltaTime.Enabled = true;
			edtResetTime.Enabled = true;

			//Reset
			edtVa1AmpReset.Enabled = true;
			edtVa1PhaseReset.Enabled = true;
			edtVa1FreqReset.Enabled = true;

			edtVa2AmpReset.Enabled = true;
			edtVa2PhaseReset.Enabled = true;
			edtVa2FreqReset.Enabled = true;

			edtVa3AmpReset.Enabled = true;
			edtVa3PhaseReset.Enabled = true;
			edtVa3FreqReset.Enabled = true;


			edtVb1AmpReset.Enabled = true;
			edtVb1PhaseReset.Enabled = true;
			edtVb1FreqReset.Enabled = true;


			edtIa1AmpReset.Enabled = true;
			edtIa1PhaseReset.Enabled = true;
			edtIa1FreqReset.Enabled = true;

			edtIa2AmpReset.Enabled = true;
			edtIa2PhaseReset.Enabled = true;
			edtIa2FreqReset.Enabled = true;

			edtIa3AmpReset.Enabled = true;
			edtIa3PhaseReset.Enabled = true;
			edtIa3FreqReset.Enabled = true;

			edtIb1AmpReset.Enabled = true;
			edtIb1PhaseReset.Enabled = true;
			edtIb1FreqReset.Enabled = true;

			edtIb2AmpReset.Enabled = true;
			edtIb2PhaseReset.Enabled = true;
			edtIb2FreqReset.Enabled = true;

			edtIb3AmpReset.Enabled = true;
			edtIb3PhaseReset.Enabled = true;
			edtIb3FreqReset.Enabled = true;

			//Unit
			spVa1AmpStepUnit.Enabled = true;
			spVa1FreqStepUnit.Enabled = true;

			spVa2AmpStepUnit.Enabled = true;
			spVa2FreqStepUnit.Enabled = true;

			spVa3AmpStepUnit.Enabled = true;
			spVa3FreqStepUnit.Enabled = true;


			spVb1AmpStepUnit.Enabled = true;
			spVb1FreqStepUnit.Enabled = true;


			spIa1AmpStepUnit.Enabled = true;
			spIa1FreqStepUnit.Enabled = true;

			spIa2AmpStepUnit.Enabled = true;
			spIa2FreqStepUnit.Enabled = true;

			spIa3AmpStepUnit.Enabled = true;
			spIa3FreqStepUnit.Enabled = true;

			spIb1AmpStepUnit.Enabled = true;
			spIb1FreqStepUnit.Enabled = true;

			spIb2AmpStepUnit.Enabled = true;
			spIb2FreqStepUnit.Enabled = true;

			spIb3AmpStepUnit.Enabled = true;
			spIb3FreqStepUnit.Enabled = true;

			spDeltaTimeUnit.Enabled = true;
			spResetTimeUnit.Enabled = true;

			spVa1AmpResetUnit.Enabled = true;
			spVa1FreqResetUnit.Enabled = true;

			spVa2AmpResetUnit.Enabled = true;
			spVa2FreqResetUnit.Enabled = true;

			spVa3AmpResetUnit.Enabled = true;
			spVa3FreqResetUnit.Enabled = true;


			spVb1AmpResetUnit.Enabled = true;
			spVb1FreqResetUnit.Enabled = true;


			spIa1AmpResetUnit.Enabled = true;
			spIa1FreqResetUnit.Enabled = true;

			spIa2AmpResetUnit.Enabled = true;
			spIa2FreqResetUnit.Enabled = true;

			spIa3AmpResetUnit.Enabled = true;
			spIa3FreqResetUnit.Enabled = true;

			spIb1AmpResetUnit.Enabled = true;
			spIb1FreqResetUnit.Enabled = true;

			spIb2AmpResetUnit.Enabled = true;
			spIb2FreqResetUnit.Enabled = true;
	  
			
			spIb3AmpResetUnit.Enabled = true;
			spIb3FreqResetUnit.Enabled = true;
		}
		#endregion

		/// <summary>
		/// Contacts are read by fixed index 0 to 7, so the contact list must hold at least eight
		/// entries. Row n+1 is hidden when contact n targets Not_Used and shown for any other
		/// target.
		/// </summary>
		private void BinInputTrigger()
		{
			// Bool option for binaryInput trigger
			lnBin1Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[0].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin2Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin3Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin4Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin5Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin6Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin7Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBin8Trigger.Visibility = OwnerController.HardwareData.BinaryInputConfig.ContactDataList[7].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
		}

		#region Convert data

		//--> show data transform to entry number & equal label  
		private void load(EditText entry, Spinner label, double value, string unit)
		{
			// Item1 becomes the entry text and Item2 the spinner index, so the spinner must list
			// its unit prefixes in the order the index steps through.
			Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
			entry.Text = numberAndUnit.Item1;
			label.SetSelection(numberAndUnit.Item2);
		}

		//--> show data transform to entry number & equal label  
		public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
		{
			// position starts at a per-unit base index, goes up one per division by 1000 and down
			// one per multiplication by 1000.
			int position = 0;
			int i = 0;
			int unitCount = 0;
			// An unlisted unit leaves unitCount and the index at 0, so the loop runs once and the index is
			// shifted from 0 rather than from a base position.
			switch (unit) {
				case "s":
					unitCount = 4;
					position = 2;
					break;
				case "V":
					unitCount = 3;
					position = 2;
					break;
				case "Hz":
					unitCount = 3;
					position = 1;
					break;
				case "A":
					unitCount = 3;
					position = 2;
					break;
				case "Ω":
					unitCount = 4;
					position = 2;
					break;
			}
			// Each pass scales by at most one factor of 1000 in each direction, so unitCount + 1 passes
			// cap the total shift. Values beyond that are left partly scaled.
			for (; i <= unitCount; i += 1) {
				// Example: 2500 with "V" starts at position 2, becomes 2.5 at position 3, and
				// returns ("2.5", 3). Example: 0.5 with "s" becomes 500 at position 1.
				if (Convert.ToDouble(EntryNumber) >= 1000) {
					EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
					position++;
				}
				// Zero and negative numbers fail both tests, so they return unchanged at the base
				// position: 0 with "Hz" gives ("0", 1).
				if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0) {
					EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
					position--;
				}
			}
			// The number text uses double.ToString, so it follows the current culture and keeps
			// full precision rather than a fixed number of decimals.
			return Tuple.Create(EntryNumber.ToString(), position);
		}
		//<--


		//--> change the 2 entries to number with getting value for sending 
		public double changeToNumber(string EntryNumber, string Entryunit)
		{
			//--> seprate unit to put correct value 
			Entryunit = (Entryunit.Length > 1) ? Entryunit.Substring(0, 1) : "";

			// 1 mili-second = 0.001 , 1 micro-second = 0.000001 and 1 kilo-second = 1000 second 
			// micro unit for change micro-value to correct value
			// mili  unit for change mili-value to correct value
			// then send to board
			double factor;
			switch (Entryunit) {
				case "µ":
					factor = 0.000001;
					break;
				case "m":
					factor = 0.001;
					break;
				case "":
					factor = 1;
					break;
				case "k":
					factor = Convert.ToDouble(1000);
					break;
				default: factor = 1;
					break;
			}
			//--> assign value to send to board 
			if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == ".") {
				EntryNumber = "0";
			}
			// Example: "12" with "kV" returns 12000; "250" with "ms" returns about 0.25.
			return Convert.ToDouble(EntryNumber) * factor;
		}
		//<--


		//--> if data is out of range this func set spinner value and held it as range value
		public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
		{
			// Here unitCount also caps growth: scaling up stops once position reaches unitCount -
			// 1.
			int unitCount = 0;
			switch (BaseUnit) {
				case "s":
					unitCount = 4;
					break;
				case "V":
					unitCount = 3;
					break;
				case "Hz":
					unitCount = 3;
					break;
				case "A":
					unitCount = 3;
					break;
				case "Ω":
					unitCount = 4;
					break;
			}
			for (int i = 0; i <= unitCount; i += 1) {
				if (Convert.ToDouble(EntryNumber) >= 1000) {
					// Example for "V": "1500" at position 1 becomes "1.50" at position 2. At
					// position 2 the cap fails, the text is replaced by the Tag of the entry
					// field, and the loop ends. For an unlisted unit, unitCount is 0, so any value
					// of 1000 or more is replaced at once.
					if (position < (unitCount - 1)) {
						// Scaled text is rounded to two decimals, so repeated passes work on the
						// rounded value.
						EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
						position++;
					} else {
						// entry here is a field, not a parameter; it and its Tag must be set
						// whenever an oversized value reaches the top position.
						EntryNumber = entry.Tag.ToString();
						break;
					}
				}
				// Unlike convertDataTONumberUnit, zero and negatives also count as below 1.
				// Example: "0" with "V" at position 2 becomes "0.00" at position 1, then "0.00" at
				// position 0, then "0" with position reset to 2.
				if (Convert.ToDouble(EntryNumber) < 1) {
					if (position > 0) {
						EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
						position--;
					} else {
						EntryNumber = "0";
						// These fallback indices match the base positions in
						// convertDataTONumberUnit, so a value reset to zero shows the same unit
						// the plain conversion would use.
						switch (BaseUnit) {
							case "s":
								position = 2;
								break;
							case "V":
								position = 2;
								break;
							case "Hz":
								position = 1;
								break;
							case "A":
								position = 2;
								break;
							case "Ω":
								position = 2;
								break;
						}
						break;
					}
				}
			}
			return Tuple.Create(EntryNumber, position);
		}
		//<--
		#endregion

		private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			var spinner = (Spinner)sender;
			((TextView)spinner.GetChildAt(0)).TextSize = 10;
			// The matching EditText must be the first child of the spinner's parent; any other
			// layout makes this cast throw InvalidCastException.
			var spinnerEntry = (EditText)((ViewGroup)spinner.Parent).GetChildAt(0);
			Update_Entries(spinnerEntry);
		}
		private void SpinnerTrigger_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			((TextView)((Spinner)sender).GetChildAt(0)).TextSize = 10;
			// Trigger spinners save straight away instead of refreshing an entry.
			SaveData();
		}
		#region KeyboardFunc
		public int defaultKeyboardHeightDP = 100;
		/// <summary>
		/// The keyboard threshold is 148 dp on API 21 and above and 100 dp below.
		/// </summary>
		public int EstimatedKeyboardDP = 100 + ((int)Build.VERSION.SdkInt >= 21 ? 48 : 0);
		public Rect rect = new Rect();
		private int setTimer = 50;



		public void OnGlobalLayout()
		{
			// The dp threshold is converted to pixels with the current density, and rect is filled
			// with the visible frame. Example: density 2.0 on API 21 gives 296 px.
			int keyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics); view.GetWindowVisibleDisplayFrame(rect);
			// The height hidden below the visible frame is taken as the keyboard. Example: root
			// 1920 px with a visible frame of 1200 px gives 720, which reaches 296, so the
			// keyboard counts as showing.
			int heightDifference = view.RootView.Height - (rect.Bottom - rect.Top);
			bool isKeyboardShowing = heightDifference >= keyboardHeight;

			if (isKeyboardShowing)
			{
				hideShowSoftKeyboardFlag = true;
			}
			else
			{
				// Focus is cleared only on the first layout pass after the keyboard goes away.
				// Later passes with the keyboard still hidden find the flag false and do nothing,
				// and a frame that shrinks again sets the flag anew.
				if (hideShowSoftKeyboardFlag)
				{
					view.ClearFocus();
					hideShowSoftKeyboardFlag = false;
				}
			}
		}
		#endregion
	}
}
