/*
 * Copies the values in the bottom-sheet editor's text fields, spinners, radio buttons and checkbox
 * into one frame, OwnerController.TestNear.FrameList[CurrentFrameIndex], and then refreshes
 * whatever depends on that frame. The main values, trigger logic, conditions, timeout and
 * frequency link are written for every frame type. The offset, delta, final, reset and
 * OriginalComtrade blocks each run only for the frame types their checks name. Every numeric field
 * goes through changeToNumber with the typed text and the text of its unit spinner. After the
 * writes come the StepRamp recalculation and label update, the trigger-state notification, and a
 * reload of the signal view, which waits until that view exists.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan;
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using static QuareLia.DataManager.Trigger;
using PelsaTro.SRC.Activities;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using Android.Content.Res;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
	public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
	{
		/// <summary>
		/// Reads the editor's controls and writes them into the frame at CurrentFrameIndex. Nothing
		/// is returned, and this method does no range checks of its own, so each stored number is
		/// whatever changeToNumber produces. Every statement indexes FrameList again with
		/// CurrentFrameIndex, so that index must be valid for the whole call. The method reads view
		/// state and, in the non-null branch, calls LoadData directly, so it is meant to run on the
		/// UI thread.
		/// </summary>
		public void SaveData()
		{
			// The main block has no type check and runs for every frame type, Transient included.
			// Amplitude and frequency pass the displayed text of their unit spinner as the second
			// argument, so the result depends on the spinner's item labels. SelectedItem must be
			// non-null, or ToString throws. The frame is then left partly written, because the
			// statements before the throw have already stored their values.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1AmplitudeDoub = changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString());
			// Phase fields have no unit spinner and pass an empty unit string instead. This holds
			// for every phase value in every block of this method, so the typed phase text is
			// their only varying input.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1PhaseDoub = changeToNumber(edtVa1Phase.Text, "");
			// Each source is stored as an amplitude, phase and frequency triple. The same triple
			// pattern repeats for every source in the offset, delta, final and reset blocks below.
			// Adding a source therefore means three lines per block, plus matching edit fields and
			// unit spinners.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1FrequencyDoub = changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString());

			// Va2 has its own edit fields and unit spinners. Nothing here copies one source into
			// another, so editing Va1 never changes the Va2 values stored by this method.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2AmplitudeDoub = changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2PhaseDoub = changeToNumber(edtVa2Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2FrequencyDoub = changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString());

			// Va3 completes the first voltage group. The three Va sources are written in order
			// Va1, Va2, Va3, and the same order is used in every later block.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3AmplitudeDoub = changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3PhaseDoub = changeToNumber(edtVa3Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3FrequencyDoub = changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString());



			// Only one Vb source, Vb1, is read here, while both current groups have three. Across
			// FragMain this method therefore writes ten sources: Va1 to Va3, Vb1, Ia1 to Ia3 and
			// Ib1 to Ib3, each with three values.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1AmplitudeDoub = changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1PhaseDoub = changeToNumber(edtVb1Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1FrequencyDoub = changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString());


			// The Ia current group follows the voltages. It uses the same amplitude, phase and
			// frequency pattern, with its own unit spinners for amplitude and frequency.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1AmplitudeDoub = changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1PhaseDoub = changeToNumber(edtIa1Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1FrequencyDoub = changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString());

			// Ia2 reads only Ia2 controls. A wrong control name here would silently store another
			// source's value, because the control fields all share one type.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2AmplitudeDoub = changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2PhaseDoub = changeToNumber(edtIa2Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2FrequencyDoub = changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString());

			// Ia3 ends the Ia group. The Ib group that follows uses the same layout.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3AmplitudeDoub = changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3PhaseDoub = changeToNumber(edtIa3Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3FrequencyDoub = changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString());

			// The Ib current group mirrors Ia with three sources. Like the voltage and Ia sources,
			// each one takes its unit from its own spinner.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1AmplitudeDoub = changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1PhaseDoub = changeToNumber(edtIb1Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1FrequencyDoub = changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString());

			// Ib2 amplitude and frequency are converted with the units selected next to their own
			// fields, which may differ from the units chosen for Ib1 or Ib3.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2AmplitudeDoub = changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2PhaseDoub = changeToNumber(edtIb2Phase.Text, "");
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2FrequencyDoub = changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString());

			// Ib3 is the last source written to FragMain.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3AmplitudeDoub = changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString());

			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3PhaseDoub = changeToNumber(edtIb3Phase.Text, "");
			// This is the last write to FragMain before the type checks. From here on, which
			// blocks run depends only on Type, which this method reads but never changes.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3FrequencyDoub = changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString());

			// Offset values are written only for StepRamp and ContinuousRamp frames. For any other frame
			// type, FragOffset keeps its previous contents and these controls are never read.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.ContinuousRamp)
			{
				// The offset controls mirror the main controls with an Offset suffix and have
				// their own unit spinners. An offset amplitude can therefore be typed in a
				// different unit from the main amplitude of the same source.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1AmplitudeDoub = changeToNumber(edtVa1AmpOffset.Text, spVa1AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1PhaseDoub = changeToNumber(edtVa1PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1FrequencyDoub = changeToNumber(edtVa1FreqOffset.Text, spVa1FreqOffsetUnit.SelectedItem.ToString());

				// As in the main block, each offset source is a triple, and phase uses an empty
				// unit string.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2AmplitudeDoub = changeToNumber(edtVa2AmpOffset.Text, spVa2AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2PhaseDoub = changeToNumber(edtVa2PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2FrequencyDoub = changeToNumber(edtVa2FreqOffset.Text, spVa2FreqOffsetUnit.SelectedItem.ToString());

				// Va3 offset ends the Va offsets for this frame.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3AmplitudeDoub = changeToNumber(edtVa3AmpOffset.Text, spVa3AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3PhaseDoub = changeToNumber(edtVa3PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3FrequencyDoub = changeToNumber(edtVa3FreqOffset.Text, spVa3FreqOffsetUnit.SelectedItem.ToString());



				// Only Vb1 has offset controls among the Vb sources, matching the single Vb source
				// in the main block.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpOffset.Text, spVb1AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1PhaseDoub = changeToNumber(edtVb1PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1FrequencyDoub = changeToNumber(edtVb1FreqOffset.Text, spVb1FreqOffsetUnit.SelectedItem.ToString());



				// Current offsets start with the Ia group. They are converted with their own
				// offset unit spinners, not the main ones.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpOffset.Text, spIa1AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1PhaseDoub = changeToNumber(edtIa1PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1FrequencyDoub = changeToNumber(edtIa1FreqOffset.Text, spIa1FreqOffsetUnit.SelectedItem.ToString());

				// Ia2 offset follows the same triple pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpOffset.Text, spIa2AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2PhaseDoub = changeToNumber(edtIa2PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2FrequencyDoub = changeToNumber(edtIa2FreqOffset.Text, spIa2FreqOffsetUnit.SelectedItem.ToString());

				// Ia3 offset completes the Ia offsets.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpOffset.Text, spIa3AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3PhaseDoub = changeToNumber(edtIa3PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3FrequencyDoub = changeToNumber(edtIa3FreqOffset.Text, spIa3FreqOffsetUnit.SelectedItem.ToString());



				// The Ib offsets follow, with three sources as in the main block.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpOffset.Text, spIb1AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1PhaseDoub = changeToNumber(edtIb1PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1FrequencyDoub = changeToNumber(edtIb1FreqOffset.Text, spIb1FreqOffsetUnit.SelectedItem.ToString());

				// Ib2 offset uses only Ib2 offset controls.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpOffset.Text, spIb2AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2PhaseDoub = changeToNumber(edtIb2PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2FrequencyDoub = changeToNumber(edtIb2FreqOffset.Text, spIb2FreqOffsetUnit.SelectedItem.ToString());

				// After Ib3, FragOffset has all ten sources written for a StepRamp or
				// ContinuousRamp frame.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpOffset.Text, spIb3AmpOffsetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3PhaseDoub = changeToNumber(edtIb3PhaseOffset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3FrequencyDoub = changeToNumber(edtIb3FreqOffset.Text, spIb3FreqOffsetUnit.SelectedItem.ToString());

			}

			// Delta values and the step time are written for StepRamp, ContinuousRamp, Harmonic and
			// Quick frames. Transient frames skip this block and keep their old FragDelta values,
			// including RampTime.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.ContinuousRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Harmonic || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Quick)
			{

				// These values come from controls with a Step suffix. For a Harmonic or Quick
				// frame, this block and the reset block run but the offset and final blocks do
				// not. For example, a Harmonic frame ends up with new main, delta and reset
				// values, while its FragOffset and FragFinal stay as they were.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1AmplitudeDoub = changeToNumber(edtVa1AmpStep.Text, spVa1AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1PhaseDoub = changeToNumber(edtVa1PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1FrequencyDoub = changeToNumber(edtVa1FreqStep.Text, spVa1FreqStepUnit.SelectedItem.ToString());

				// Va2 step values are converted with the Va2 step unit spinners.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2AmplitudeDoub = changeToNumber(edtVa2AmpStep.Text, spVa2AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2PhaseDoub = changeToNumber(edtVa2PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2FrequencyDoub = changeToNumber(edtVa2FreqStep.Text, spVa2FreqStepUnit.SelectedItem.ToString());

				// Va3 step values end the Va deltas.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3AmplitudeDoub = changeToNumber(edtVa3AmpStep.Text, spVa3AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3PhaseDoub = changeToNumber(edtVa3PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3FrequencyDoub = changeToNumber(edtVa3FreqStep.Text, spVa3FreqStepUnit.SelectedItem.ToString());



				// Vb1 is again the only Vb source, giving ten step sources as in the main block.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpStep.Text, spVb1AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1PhaseDoub = changeToNumber(edtVb1PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1FrequencyDoub = changeToNumber(edtVb1FreqStep.Text, spVb1FreqStepUnit.SelectedItem.ToString());



				// The current steps start with Ia1, each using its own step unit spinner for
				// amplitude and frequency.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpStep.Text, spIa1AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1PhaseDoub = changeToNumber(edtIa1PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1FrequencyDoub = changeToNumber(edtIa1FreqStep.Text, spIa1FreqStepUnit.SelectedItem.ToString());

				// Ia2 step follows the same pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpStep.Text, spIa2AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2PhaseDoub = changeToNumber(edtIa2PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2FrequencyDoub = changeToNumber(edtIa2FreqStep.Text, spIa2FreqStepUnit.SelectedItem.ToString());

				// Ia3 step ends the Ia deltas.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpStep.Text, spIa3AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3PhaseDoub = changeToNumber(edtIa3PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3FrequencyDoub = changeToNumber(edtIa3FreqStep.Text, spIa3FreqStepUnit.SelectedItem.ToString());



				// Ib deltas follow, with three sources.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpStep.Text, spIb1AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1PhaseDoub = changeToNumber(edtIb1PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1FrequencyDoub = changeToNumber(edtIb1FreqStep.Text, spIb1FreqStepUnit.SelectedItem.ToString());

				// Ib2 step follows the same pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpStep.Text, spIb2AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2PhaseDoub = changeToNumber(edtIb2PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2FrequencyDoub = changeToNumber(edtIb2FreqStep.Text, spIb2FreqStepUnit.SelectedItem.ToString());

				// Ib3 step is the last source before the step time.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpStep.Text, spIb3AmpStepUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3PhaseDoub = changeToNumber(edtIb3PhaseStep.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3FrequencyDoub = changeToNumber(edtIb3FreqStep.Text, spIb3FreqStepUnit.SelectedItem.ToString());

				// The step time is assigned into the Value of the existing RampTime object rather
				// than replacing the object, so FragDelta.RampTime must already be non-null. It is
				// the only time value in the delta block and is written together with the step
				// values of the same frame.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.RampTime.Value = changeToNumber(edtStepTime.Text, spStepTimeUnit.SelectedItem.ToString());
			}


			// Final values are written only for StepRamp and ContinuousRamp frames, the same types that
			// take offsets. For other types, FragFinal keeps its previous contents.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.ContinuousRamp)
			{
				// The final block uses the same ten sources and the same unit handling as the
				// offset block. A ContinuousRamp frame gets its final values written here, but it
				// is not recalculated further down; only StepRamp is.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1AmplitudeDoub = changeToNumber(edtVa1AmpFinal.Text, spVa1AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1PhaseDoub = changeToNumber(edtVa1PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1FrequencyDoub = changeToNumber(edtVa1FreqFinal.Text, spVa1FreqFinalUnit.SelectedItem.ToString());

				// Va2 final uses its own Final controls and unit spinners.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2AmplitudeDoub = changeToNumber(edtVa2AmpFinal.Text, spVa2AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2PhaseDoub = changeToNumber(edtVa2PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2FrequencyDoub = changeToNumber(edtVa2FreqFinal.Text, spVa2FreqFinalUnit.SelectedItem.ToString());

				// Va3 final ends the Va finals.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3AmplitudeDoub = changeToNumber(edtVa3AmpFinal.Text, spVa3AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3PhaseDoub = changeToNumber(edtVa3PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3FrequencyDoub = changeToNumber(edtVa3FreqFinal.Text, spVa3FreqFinalUnit.SelectedItem.ToString());



				// Vb1 is the only Vb final source.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpFinal.Text, spVb1AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1PhaseDoub = changeToNumber(edtVb1PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1FrequencyDoub = changeToNumber(edtVb1FreqFinal.Text, spVb1FreqFinalUnit.SelectedItem.ToString());


				// Current finals start with Ia1.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpFinal.Text, spIa1AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1PhaseDoub = changeToNumber(edtIa1PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1FrequencyDoub = changeToNumber(edtIa1FreqFinal.Text, spIa1FreqFinalUnit.SelectedItem.ToString());

				// Ia2 final follows the same triple pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpFinal.Text, spIa2AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2PhaseDoub = changeToNumber(edtIa2PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2FrequencyDoub = changeToNumber(edtIa2FreqFinal.Text, spIa2FreqFinalUnit.SelectedItem.ToString());

				// Ia3 final ends the Ia finals.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpFinal.Text, spIa3AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3PhaseDoub = changeToNumber(edtIa3PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3FrequencyDoub = changeToNumber(edtIa3FreqFinal.Text, spIa3FreqFinalUnit.SelectedItem.ToString());



				// Ib finals follow, with three sources.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpFinal.Text, spIb1AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1PhaseDoub = changeToNumber(edtIb1PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1FrequencyDoub = changeToNumber(edtIb1FreqFinal.Text, spIb1FreqFinalUnit.SelectedItem.ToString());

				// Ib2 final follows the same pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpFinal.Text, spIb2AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2PhaseDoub = changeToNumber(edtIb2PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2FrequencyDoub = changeToNumber(edtIb2FreqFinal.Text, spIb2FreqFinalUnit.SelectedItem.ToString());

				// Ib3 final is the last final value, after which FragFinal holds all ten sources
				// for a ramp frame.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpFinal.Text, spIb3AmpFinalUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3PhaseDoub = changeToNumber(edtIb3PhaseFinal.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3FrequencyDoub = changeToNumber(edtIb3FreqFinal.Text, spIb3FreqFinalUnit.SelectedItem.ToString());

			}



			// Reset values and the reset time cover the same four frame types as the delta block,
			// so a Transient frame never has its FragReset overwritten here.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.ContinuousRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Harmonic || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Quick)
			{
				// Reset values go to FragReset, a different object from FragDelta, even though
				// both blocks cover the same frame types. Changing a reset control therefore never
				// affects the stored step values, and the reverse is also true.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1AmplitudeDoub = changeToNumber(edtVa1AmpReset.Text, spVa1AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1PhaseDoub = changeToNumber(edtVa1PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1FrequencyDoub = changeToNumber(edtVa1FreqReset.Text, spVa1FreqResetUnit.SelectedItem.ToString());

				// Va2 reset uses its own Reset controls and unit spinners.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2AmplitudeDoub = changeToNumber(edtVa2AmpReset.Text, spVa2AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2PhaseDoub = changeToNumber(edtVa2PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2FrequencyDoub = changeToNumber(edtVa2FreqReset.Text, spVa2FreqResetUnit.SelectedItem.ToString());

				// Va3 reset ends the Va resets.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3AmplitudeDoub = changeToNumber(edtVa3AmpReset.Text, spVa3AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3PhaseDoub = changeToNumber(edtVa3PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3FrequencyDoub = changeToNumber(edtVa3FreqReset.Text, spVa3FreqResetUnit.SelectedItem.ToString());



				// Vb1 is the only Vb reset source, as in every other block.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpReset.Text, spVb1AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1PhaseDoub = changeToNumber(edtVb1PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1FrequencyDoub = changeToNumber(edtVb1FreqReset.Text, spVb1FreqResetUnit.SelectedItem.ToString());


				// Current resets start with Ia1.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpReset.Text, spIa1AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1PhaseDoub = changeToNumber(edtIa1PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1FrequencyDoub = changeToNumber(edtIa1FreqReset.Text, spIa1FreqResetUnit.SelectedItem.ToString());

				// Ia2 reset follows the same triple pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpReset.Text, spIa2AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2PhaseDoub = changeToNumber(edtIa2PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2FrequencyDoub = changeToNumber(edtIa2FreqReset.Text, spIa2FreqResetUnit.SelectedItem.ToString());

				// Ia3 reset ends the Ia resets.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpReset.Text, spIa3AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3PhaseDoub = changeToNumber(edtIa3PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3FrequencyDoub = changeToNumber(edtIa3FreqReset.Text, spIa3FreqResetUnit.SelectedItem.ToString());



				// Ib resets follow, with three sources.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpReset.Text, spIb1AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1PhaseDoub = changeToNumber(edtIb1PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1FrequencyDoub = changeToNumber(edtIb1FreqReset.Text, spIb1FreqResetUnit.SelectedItem.ToString());

				// Ib2 reset follows the same pattern.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpReset.Text, spIb2AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2PhaseDoub = changeToNumber(edtIb2PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2FrequencyDoub = changeToNumber(edtIb2FreqReset.Text, spIb2FreqResetUnit.SelectedItem.ToString());

				// Ib3 reset is the last reset source before the reset time.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpReset.Text, spIb3AmpResetUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3PhaseDoub = changeToNumber(edtIb3PhaseReset.Text, "");
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3FrequencyDoub = changeToNumber(edtIb3FreqReset.Text, spIb3FreqResetUnit.SelectedItem.ToString());

				// Like the step time, the reset time is assigned into an existing RampTime object,
				// so FragReset.RampTime must be non-null. It comes from edtResetTime and
				// spResetTimeUnit, a pair separate from the step-time controls.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.RampTime.Value = changeToNumber(edtResetTime.Text, spResetTimeUnit.SelectedItem.ToString());
			}



			// If neither radio button is checked, Logic keeps its previous value. Each condition
			// is cast from the spinner's SelectedItemId, so the item ids in the spinner adapters
			// must match the TriggerConditions values. Spinners 1 to 8 map to Conditions indexes 0
			// to 7, so Conditions must hold at least eight entries. TimeOut.Value is assigned
			// twice in a row, so the value taken from the total-time field is the one that
			// remains.
			if (rbAnd.Checked)
				OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.And;
			else if (rbOr.Checked)
				OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.Or;
			// SelectedItemId is a long. Casting it to int keeps its low 32 bits, and an enum cast
			// accepts any int, so an item id with no matching TriggerConditions member is stored
			// without error. For example, an item id of 2 is stored as (TriggerConditions)2. The
			// condition writes have no type check and happen for every frame.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[0] = (TriggerConditions)(int)spBin1Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[1] = (TriggerConditions)(int)spBin2Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[2] = (TriggerConditions)(int)spBin3Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[3] = (TriggerConditions)(int)spBin4Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[4] = (TriggerConditions)(int)spBin5Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[5] = (TriggerConditions)(int)spBin6Trigger.SelectedItemId;
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[6] = (TriggerConditions)(int)spBin7Trigger.SelectedItemId;
			// spBin8Trigger fills index 7, the last index this method writes. Any entries after
			// index 7 keep their old values.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[7] = (TriggerConditions)(int)spBin8Trigger.SelectedItemId;

			// changeToNumber still runs on the timeout controls, so edtTimeOut and spTimeOutUnit
			// are read on every save, and spTimeOutUnit needs a selection for
			// SelectedItem.ToString to succeed.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value = changeToNumber(edtTimeOut.Text, spTimeOutUnit.SelectedItem.ToString());
			OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value = changeToNumber(edtTotalTime.Text, spTotalTimeUnit.SelectedItem.ToString());

			// The frequency link flag is stored for every frame type from the checkbox's current
			// state. It is written before the StepRamp block, so that block runs with the flag
			// already set on FragMain.
			OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency = chFreqLink.Checked;

			// Only StepRamp frames get their derived data recalculated. For the other types, the
			// stored fields are the whole result.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp)
			{
				// This must run after all the blocks above, because the calculation reads the
				// main, offset, delta, final and ramp-time values just written for this frame
				// index.
				OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
				// The label shows the step count produced by the calculation, so it is refreshed
				// only after the recalculation has finished.
				UpdateNumberOfStepRampLable();
			}


			// Transient frames write their sampling, frequency and time window settings into
			// OriginalComtrade, then fill DTBLAnalogSignal rows 0 to 3 and 6 to 11; rows 4 and 5
			// are not touched. Column 1 takes the channel name and column 7 the PS selection, both
			// as strings. Columns 2 to 6 take scale, min, max, primary factor and secondary
			// factor. Those cells must already hold Content objects, because the "as" cast yields
			// null for anything else and the assignment then throws. The table needs at least
			// twelve rows.
			if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Transient)
			{
				// The five settings here are each assigned into the Value of an existing object on
				// OriginalComtrade, so SampleRate, UsedSampleRate, MainFrequency, StartTime and
				// EndTime must all be non-null. The original and used sample rates come from
				// separate controls and are stored separately.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.SampleRate.Value = changeToNumber(edtOriginalSamplingRate.Text, spOriginalSamplingRateUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UsedSampleRate.Value = changeToNumber(edtUsedSamplingRate.Text, spUsedSamplingRateUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.MainFrequency.Value = changeToNumber(edtOriginalMainFrequency.Text, spOriginalMainFrequencyUnit.SelectedItem.ToString());
				// Start and end time are converted independently. This method does not compare
				// them, so the pair is stored exactly as converted.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Value = changeToNumber(edtStartTime.Text, spStartTimeUnit.SelectedItem.ToString());
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Value = changeToNumber(edtEndTime.Text, spEndTimeUnit.SelectedItem.ToString());

				// Row 0 holds Va1. The channel cell is replaced with a new string taken from the
				// spinner text. Columns 2 to 6 keep their Content objects and only have Value
				// changed, so any other holder of those objects sees the new numbers. Column 0 is
				// never written here.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][1] = spVa1Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][2]) as Content).Value = changeToNumber(edtVa1Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][3]) as Content).Value = changeToNumber(edtVa1Min.Text, spVa1MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][4]) as Content).Value = changeToNumber(edtVa1Max.Text, spVa1MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][5]) as Content).Value = changeToNumber(edtVa1PrimaryFactor.Text, spVa1PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][6]) as Content).Value = changeToNumber(edtVa1SecondaryFactor.Text, spVa1SecondaryFactorUnit.SelectedItem.ToString());
				// Column 7 is overwritten with the spinner's displayed text, so the stored value
				// is the label itself rather than a position or id.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][7] = spVa1PS.SelectedItem.ToString();


				// Row 1 holds Va2. In every row the scale column passes an empty unit, as the
				// phase fields do, so scale has no unit spinner.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][1] = spVa2Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][2]) as Content).Value = changeToNumber(edtVa2Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][3]) as Content).Value = changeToNumber(edtVa2Min.Text, spVa2MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][4]) as Content).Value = changeToNumber(edtVa2Max.Text, spVa2MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][5]) as Content).Value = changeToNumber(edtVa2PrimaryFactor.Text, spVa2PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][6]) as Content).Value = changeToNumber(edtVa2SecondaryFactor.Text, spVa2SecondaryFactorUnit.SelectedItem.ToString());
				// Va2's PS text goes into row 1, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][7] = spVa2PS.SelectedItem.ToString();



				// Row 2 holds Va3, following the same column layout as rows 0 and 1.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][1] = spVa3Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][2]) as Content).Value = changeToNumber(edtVa3Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][3]) as Content).Value = changeToNumber(edtVa3Min.Text, spVa3MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][4]) as Content).Value = changeToNumber(edtVa3Max.Text, spVa3MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][5]) as Content).Value = changeToNumber(edtVa3PrimaryFactor.Text, spVa3PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][6]) as Content).Value = changeToNumber(edtVa3SecondaryFactor.Text, spVa3SecondaryFactorUnit.SelectedItem.ToString());
				// Va3's PS text goes into row 2, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][7] = spVa3PS.SelectedItem.ToString();



				// Row 3 holds Vb1, the last voltage row written. The next write jumps to row 6, so
				// these numbers are fixed row positions in the table, not a running count of
				// written rows.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][1] = spVb1Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][2]) as Content).Value = changeToNumber(edtVb1Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][3]) as Content).Value = changeToNumber(edtVb1Min.Text, spVb1MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][4]) as Content).Value = changeToNumber(edtVb1Max.Text, spVb1MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][5]) as Content).Value = changeToNumber(edtVb1PrimaryFactor.Text, spVb1PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][6]) as Content).Value = changeToNumber(edtVb1SecondaryFactor.Text, spVb1SecondaryFactorUnit.SelectedItem.ToString());
				// Vb1's PS text goes into row 3, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][7] = spVb1PS.SelectedItem.ToString();


				// Row 6 holds Ia1. The current rows run 6 to 8 for Ia1 to Ia3 and 9 to 11 for Ib1
				// to Ib3. For example, Ib2 is at 6 + 3 + 1 = row 10.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][1] = spIa1Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][2]) as Content).Value = changeToNumber(edtIa1Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][3]) as Content).Value = changeToNumber(edtIa1Min.Text, spIa1MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][4]) as Content).Value = changeToNumber(edtIa1Max.Text, spIa1MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][5]) as Content).Value = changeToNumber(edtIa1PrimaryFactor.Text, spIa1PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][6]) as Content).Value = changeToNumber(edtIa1SecondaryFactor.Text, spIa1SecondaryFactorUnit.SelectedItem.ToString());
				// Ia1's PS text goes into row 6, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][7] = spIa1PS.SelectedItem.ToString();


				// Row 7 holds Ia2.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][1] = spIa2Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][2]) as Content).Value = changeToNumber(edtIa2Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][3]) as Content).Value = changeToNumber(edtIa2Min.Text, spIa2MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][4]) as Content).Value = changeToNumber(edtIa2Max.Text, spIa2MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][5]) as Content).Value = changeToNumber(edtIa2PrimaryFactor.Text, spIa2PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][6]) as Content).Value = changeToNumber(edtIa2SecondaryFactor.Text, spIa2SecondaryFactorUnit.SelectedItem.ToString());
				// Ia2's PS text goes into row 7, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][7] = spIa2PS.SelectedItem.ToString();



				// Row 8 holds Ia3, the last Ia row.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][1] = spIa3Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][2]) as Content).Value = changeToNumber(edtIa3Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][3]) as Content).Value = changeToNumber(edtIa3Min.Text, spIa3MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][4]) as Content).Value = changeToNumber(edtIa3Max.Text, spIa3MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][5]) as Content).Value = changeToNumber(edtIa3PrimaryFactor.Text, spIa3PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][6]) as Content).Value = changeToNumber(edtIa3SecondaryFactor.Text, spIa3SecondaryFactorUnit.SelectedItem.ToString());
				// Ia3's PS text goes into row 8, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][7] = spIa3PS.SelectedItem.ToString();


				// Row 9 holds Ib1, the first Ib row.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][1] = spIb1Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][2]) as Content).Value = changeToNumber(edtIb1Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][3]) as Content).Value = changeToNumber(edtIb1Min.Text, spIb1MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][4]) as Content).Value = changeToNumber(edtIb1Max.Text, spIb1MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][5]) as Content).Value = changeToNumber(edtIb1PrimaryFactor.Text, spIb1PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][6]) as Content).Value = changeToNumber(edtIb1SecondaryFactor.Text, spIb1SecondaryFactorUnit.SelectedItem.ToString());
				// Ib1's PS text goes into row 9, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][7] = spIb1PS.SelectedItem.ToString();


				// Row 10 holds Ib2.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][1] = spIb2Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][2]) as Content).Value = changeToNumber(edtIb2Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][3]) as Content).Value = changeToNumber(edtIb2Min.Text, spIb2MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][4]) as Content).Value = changeToNumber(edtIb2Max.Text, spIb2MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][5]) as Content).Value = changeToNumber(edtIb2PrimaryFactor.Text, spIb2PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][6]) as Content).Value = changeToNumber(edtIb2SecondaryFactor.Text, spIb2SecondaryFactorUnit.SelectedItem.ToString());
				// Ib2's PS text goes into row 10, column 7.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][7] = spIb2PS.SelectedItem.ToString();


				// Row 11 holds Ib3, the highest row index this method writes.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][1] = spIb3Channel.SelectedItem.ToString();
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][2]) as Content).Value = changeToNumber(edtIb3Scale.Text, "");
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][3]) as Content).Value = changeToNumber(edtIb3Min.Text, spIb3MinUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][4]) as Content).Value = changeToNumber(edtIb3Max.Text, spIb3MaxUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][5]) as Content).Value = changeToNumber(edtIb3PrimaryFactor.Text, spIb3PrimaryFactorUnit.SelectedItem.ToString());
				((OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][6]) as Content).Value = changeToNumber(edtIb3SecondaryFactor.Text, spIb3SecondaryFactorUnit.SelectedItem.ToString());
				// Ib3's PS text is the last OriginalComtrade write. After it, a Transient frame
				// has new main, trigger and table values, while its offset, delta, final and reset
				// data stay as they were.
				OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][7] = spIb3PS.SelectedItem.ToString();
			}

			// This is called only after every frame field has been written, so anything that
			// depends on trigger or state input sees the new values. It goes through
			// SplashActivity.OwnerController, not the OwnerController used above.
			SplashActivity.OwnerController.OnTriggerFromStateInputChange();

			// The signal view can still be null when the editor saves, for example before the
			// activity has created it. In that case the refresh is deferred rather than skipped.
			if (SequencerTestActivity.signalViewFragment == null)
			{
				// The wait runs on the thread pool so that the UI thread, which is what creates
				// the fragment, is not blocked while polling.
				Task.Run(async () =>
				{
					// There is no upper limit on the wait. If signalViewFragment is never set,
					// this loop keeps polling for the life of the process.
					do
					{
						// Polls every 100 ms. For example, a fragment that appears 350 ms later is
						// picked up on the fourth check, about 400 ms after the save.
						await Task.Delay(100);
					}
					while (SequencerTestActivity.signalViewFragment == null);

					// LoadData updates views, so the call is marshalled back to the main thread
					// instead of running on the pool thread that did the polling.
					Device.BeginInvokeOnMainThread(async () =>
					{
						// The static field is read again here, on the main thread, when LoadData
						// is called, not at the moment the loop ended.
						SequencerTestActivity.signalViewFragment.LoadData();
					});
				});
			}
			else
			{
				// This path runs synchronously on the calling thread, so the view shows the new
				// frame data as soon as SaveData returns.
				SequencerTestActivity.signalViewFragment.LoadData();
			}
		}
	}
}
