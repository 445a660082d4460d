/*
 * Moves one frame's output quantities along a stepped ramp during an online show, using the timing
 * stored in TestNear.ResultDataList. CalculateRampValueForOnlineShow measures how long frame i of
 * a repetition ran. It turns that time into a whole number of ramp steps by dividing by the
 * frame's delta ramp time plus any enabled reset ramp time, then writes new values into the
 * frame's FragMain. Each ramped value starts from FragCopy, adds the step count times a step taken
 * from FragDelta, and is held at the FragFinal value on the side the step moves toward. Which
 * quantities are ramped depends on FragCopy's analog output mode, while the Vb1 and Ib groups are
 * ramped in every mode; the method ends with UpdateValue for the listed modes and
 * UpdateRealImaginaryOfDTBLMain on FragMain for any mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LorroVan.Master;

using QuareLia;
using QuareLia.DataManager;
using QuareLia.Arithmetic;


using AMProAppLuncherController;




namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {


        /// <summary>
        /// Recomputes FragMain of TestNear.FrameList[i] from the time frame i took in repetition
        /// repNumber. The parameter i is used both as a FrameNumber to filter result records and as
        /// an index into FrameList, so the two numberings must agree. Nothing is returned: the
        /// result is the changed state of FragMain, which is the same object as the local
        /// tFragMain. At least one result record for this repetition and frame must be stored
        /// before the call, because the elapsed time is read from those records.
        /// </summary>
        private void CalculateRampValueForOnlineShow(int repNumber, int i)
        {
            List<TestResultData> frameData = new List<TestResultData>();
            List<TestResultData> nextFrameData = new List<TestResultData>();

            // List.FindAll returns a new list holding, in ResultDataList order, every record whose
            // RepetitionNumber and FrameNumber both match. First and Last below therefore mean the
            // earliest and latest stored record of the frame, not the smallest or largest time.
            // Enumerable.Last throws InvalidOperationException on an empty list, so a frame with
            // no stored record stops the method before any value is written.
            frameData = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == i);
            // Records of the following frame in the same repetition decide which time formula is
            // used. This list may be empty, for example when frame i is the latest frame that has
            // run, and the check below handles that case without touching the list's elements.
            nextFrameData = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == i + 1);

            // Default elapsed time: the FrameTime of the latest stored record of frame i. It stays
            // in use when no record of frame i + 1 exists yet. Whatever unit the records carry,
            // the step count below divides this value by ten million before comparing it with the
            // ramp times.
            double result = frameData.Last().FrameTime;
            // Once the next frame has records, the elapsed time becomes the gap between the first
            // TotalTime of frame i + 1 and the first TotalTime of frame i instead of the stored
            // FrameTime. Example: a first TotalTime of 120,000,000 for frame i and 170,000,000 for
            // frame i + 1 gives 50,000,000. A smaller TotalTime in the next frame would give a
            // negative time and so a negative step count.
            if (nextFrameData.Count != 0)
            { result = (nextFrameData.First().TotalTime - frameData.First().TotalTime); }

            // These four locals refer to the frame's own fragment objects, so every assignment to
            // a tFragMain value below writes into TestNear.FrameList[i].FragMain. In the
            // arithmetic, tFragCopy supplies the start values, tFragDelta the change per step and
            // its direction, tFragFinal the limit, and tFragMain receives the result. tFragCopy,
            // tFragDelta and tFragFinal are only read in this method.
            _BaseFrag tFragMain = TestNear.FrameList[i].FragMain;
            _BaseFrag tFragCopy = TestNear.FrameList[i].FragCopy;
            _BaseFrag tFragDelta = TestNear.FrameList[i].FragDelta;
            _BaseFrag tFragFinal = TestNear.FrameList[i].FragFinal;
            // Stays null for the Independent, PositiveSequence, NegativeSequence and Sequence
            // modes, and for ZNighPreFault, ZNearFault and ZDistanceRelay when both the
            // ZFault_Real and ZFault_Image deltas are zero. The remaining cases set it to one
            // Content object taken from tFragCopy just before UpdateValue is called.
            Content tContent = null;

            // Whole ramp steps completed in the measured time: the time divided by ten million,
            // then divided by the delta ramp time plus the reset ramp time when EnableResetTime is
            // set. The cast to int truncates toward zero. Example: result 50,000,000 gives 5; with
            // RampTime 2 and reset disabled, 5 / 2 = 2.5 becomes 2; with reset enabled and a reset
            // RampTime of 0.5, 5 / 2.5 = 2. The summed ramp time must be non-zero for the count to
            // be meaningful. The reset time is read from FragReset directly, not through a local.
            int rampRatio = (int)((result / (10 * 1000 * 1000)) / (TestNear.FrameList[i].FragDelta.RampTime.Value + ((TestNear.FrameList[i].FragReset.EnableResetTime ? TestNear.FrameList[i].FragReset.RampTime.Value : 0))));

            // Every ramped quantity in this method uses this pattern: start from the copy value
            // and add rampRatio times a delta value. The copy is never changed, so the new main
            // value depends only on copy, delta, final and the step count, not on what FragMain
            // held before. Example: copy 10, delta 0.5 and rampRatio 4 give 12 before the clamp.
            tFragMain.Vb1_Amplitude.Value = tFragCopy.Vb1_Amplitude.Value + (rampRatio * tFragDelta.Vb1_Amplitude.Value);
            // A rising step is capped at the final value: with final 11, the 12 from the example
            // becomes 11, and every larger step count also gives 11. The cap applies only when the
            // delta is positive, so the final value bounds the ramp only on the side it moves
            // toward.
            if (tFragDelta.Vb1_Amplitude.Value > 0)
            { tFragMain.Vb1_Amplitude.Value = Math.Min(tFragMain.Vb1_Amplitude.Value, tFragFinal.Vb1_Amplitude.Value); }
            // A falling step is floored at the final value. Example: copy 10, delta -0.5,
            // rampRatio 6 and final 8 give 7, which Math.Max raises to 8. With a zero delta
            // neither branch runs and the main value equals the copy value, whatever the final
            // value is.
            if (tFragDelta.Vb1_Amplitude.Value < 0)
            { tFragMain.Vb1_Amplitude.Value = Math.Max(tFragMain.Vb1_Amplitude.Value, tFragFinal.Vb1_Amplitude.Value); }
            // Phase follows the same rule with plain arithmetic; nothing here wraps it into an
            // angle range. A copy of 350 with delta 10 and rampRatio 3 gives 380 unless the final
            // phase is lower, in which case the final phase is used.
            tFragMain.Vb1_Phase.Value = tFragCopy.Vb1_Phase.Value + (rampRatio * tFragDelta.Vb1_Phase.Value);
            if (tFragDelta.Vb1_Phase.Value > 0)
            { tFragMain.Vb1_Phase.Value = Math.Min(tFragMain.Vb1_Phase.Value, tFragFinal.Vb1_Phase.Value); }
            if (tFragDelta.Vb1_Phase.Value < 0)
            { tFragMain.Vb1_Phase.Value = Math.Max(tFragMain.Vb1_Phase.Value, tFragFinal.Vb1_Phase.Value); }
            // Frequency of the same group, ramped and clamped in the same way. This group and the
            // Ib groups that follow are ramped before the switch, so they change in every analog
            // output mode, including modes that have no case below.
            tFragMain.Vb1_Frequency.Value = tFragCopy.Vb1_Frequency.Value + (rampRatio * tFragDelta.Vb1_Frequency.Value);
            if (tFragDelta.Vb1_Frequency.Value > 0)
            { tFragMain.Vb1_Frequency.Value = Math.Min(tFragMain.Vb1_Frequency.Value, tFragFinal.Vb1_Frequency.Value); }
            if (tFragDelta.Vb1_Frequency.Value < 0)
            { tFragMain.Vb1_Frequency.Value = Math.Max(tFragMain.Vb1_Frequency.Value, tFragFinal.Vb1_Frequency.Value); }

            // Ib1, Ib2 and Ib3 amplitudes, each with its own delta and final value. A negative
            // rampRatio, which a negative elapsed time would give, moves a value away from its
            // final value, and the clamp does not bound that side.
            tFragMain.Ib1_Amplitude.Value = tFragCopy.Ib1_Amplitude.Value + (rampRatio * tFragDelta.Ib1_Amplitude.Value);
            if (tFragDelta.Ib1_Amplitude.Value > 0)
            { tFragMain.Ib1_Amplitude.Value = Math.Min(tFragMain.Ib1_Amplitude.Value, tFragFinal.Ib1_Amplitude.Value); }
            if (tFragDelta.Ib1_Amplitude.Value < 0)
            { tFragMain.Ib1_Amplitude.Value = Math.Max(tFragMain.Ib1_Amplitude.Value, tFragFinal.Ib1_Amplitude.Value); }
            tFragMain.Ib2_Amplitude.Value = tFragCopy.Ib2_Amplitude.Value + (rampRatio * tFragDelta.Ib2_Amplitude.Value);
            if (tFragDelta.Ib2_Amplitude.Value > 0)
            { tFragMain.Ib2_Amplitude.Value = Math.Min(tFragMain.Ib2_Amplitude.Value, tFragFinal.Ib2_Amplitude.Value); }
            if (tFragDelta.Ib2_Amplitude.Value < 0)
            { tFragMain.Ib2_Amplitude.Value = Math.Max(tFragMain.Ib2_Amplitude.Value, tFragFinal.Ib2_Amplitude.Value); }
            tFragMain.Ib3_Amplitude.Value = tFragCopy.Ib3_Amplitude.Value + (rampRatio * tFragDelta.Ib3_Amplitude.Value);
            if (tFragDelta.Ib3_Amplitude.Value > 0)
            { tFragMain.Ib3_Amplitude.Value = Math.Min(tFragMain.Ib3_Amplitude.Value, tFragFinal.Ib3_Amplitude.Value); }
            if (tFragDelta.Ib3_Amplitude.Value < 0)
            { tFragMain.Ib3_Amplitude.Value = Math.Max(tFragMain.Ib3_Amplitude.Value, tFragFinal.Ib3_Amplitude.Value); }

            // Ib phases use the same copy-plus-steps rule. Each is clamped only against its own
            // final phase, so the three phases can reach their limits after different step counts.
            tFragMain.Ib1_Phase.Value = tFragCopy.Ib1_Phase.Value + (rampRatio * tFragDelta.Ib1_Phase.Value);
            if (tFragDelta.Ib1_Phase.Value > 0)
            { tFragMain.Ib1_Phase.Value = Math.Min(tFragMain.Ib1_Phase.Value, tFragFinal.Ib1_Phase.Value); }
            if (tFragDelta.Ib1_Phase.Value < 0)
            { tFragMain.Ib1_Phase.Value = Math.Max(tFragMain.Ib1_Phase.Value, tFragFinal.Ib1_Phase.Value); }
            tFragMain.Ib2_Phase.Value = tFragCopy.Ib2_Phase.Value + (rampRatio * tFragDelta.Ib2_Phase.Value);
            if (tFragDelta.Ib2_Phase.Value > 0)
            { tFragMain.Ib2_Phase.Value = Math.Min(tFragMain.Ib2_Phase.Value, tFragFinal.Ib2_Phase.Value); }
            if (tFragDelta.Ib2_Phase.Value < 0)
            { tFragMain.Ib2_Phase.Value = Math.Max(tFragMain.Ib2_Phase.Value, tFragFinal.Ib2_Phase.Value); }
            tFragMain.Ib3_Phase.Value = tFragCopy.Ib3_Phase.Value + (rampRatio * tFragDelta.Ib3_Phase.Value);
            if (tFragDelta.Ib3_Phase.Value > 0)
            { tFragMain.Ib3_Phase.Value = Math.Min(tFragMain.Ib3_Phase.Value, tFragFinal.Ib3_Phase.Value); }
            if (tFragDelta.Ib3_Phase.Value < 0)
            { tFragMain.Ib3_Phase.Value = Math.Max(tFragMain.Ib3_Phase.Value, tFragFinal.Ib3_Phase.Value); }

            // Ib frequencies finish the part that runs for every mode. Nothing between here and
            // the switch depends on the analog output mode.
            tFragMain.Ib1_Frequency.Value = tFragCopy.Ib1_Frequency.Value + (rampRatio * tFragDelta.Ib1_Frequency.Value);
            if (tFragDelta.Ib1_Frequency.Value > 0)
            { tFragMain.Ib1_Frequency.Value = Math.Min(tFragMain.Ib1_Frequency.Value, tFragFinal.Ib1_Frequency.Value); }
            if (tFragDelta.Ib1_Frequency.Value < 0)
            { tFragMain.Ib1_Frequency.Value = Math.Max(tFragMain.Ib1_Frequency.Value, tFragFinal.Ib1_Frequency.Value); }
            tFragMain.Ib2_Frequency.Value = tFragCopy.Ib2_Frequency.Value + (rampRatio * tFragDelta.Ib2_Frequency.Value);
            if (tFragDelta.Ib2_Frequency.Value > 0)
            { tFragMain.Ib2_Frequency.Value = Math.Min(tFragMain.Ib2_Frequency.Value, tFragFinal.Ib2_Frequency.Value); }
            if (tFragDelta.Ib2_Frequency.Value < 0)
            { tFragMain.Ib2_Frequency.Value = Math.Max(tFragMain.Ib2_Frequency.Value, tFragFinal.Ib2_Frequency.Value); }
            tFragMain.Ib3_Frequency.Value = tFragCopy.Ib3_Frequency.Value + (rampRatio * tFragDelta.Ib3_Frequency.Value);
            if (tFragDelta.Ib3_Frequency.Value > 0)
            { tFragMain.Ib3_Frequency.Value = Math.Min(tFragMain.Ib3_Frequency.Value, tFragFinal.Ib3_Frequency.Value); }
            if (tFragDelta.Ib3_Frequency.Value < 0)
            { tFragMain.Ib3_Frequency.Value = Math.Max(tFragMain.Ib3_Frequency.Value, tFragFinal.Ib3_Frequency.Value); }

            // The mode is read from tFragCopy, not from tFragMain. There is no default case: for a
            // mode not listed, only the Vb1 and Ib values above change, UpdateValue is not called,
            // and control goes straight to the call after the switch.
            switch (tFragCopy.AnalogeOutputMode)
            {
                // Independent mode ramps eighteen quantities: amplitude, phase and frequency of
                // Va1, Va2, Va3, Ia1, Ia2 and Ia3, each from its own copy, delta and final value.
                case AnalogOutputModes.Independent:
                    tFragMain.Va1_Amplitude.Value = tFragCopy.Va1_Amplitude.Value + (rampRatio * tFragDelta.Va1_Amplitude.Value);
                    if (tFragDelta.Va1_Amplitude.Value > 0)
                    { tFragMain.Va1_Amplitude.Value = Math.Min(tFragMain.Va1_Amplitude.Value, tFragFinal.Va1_Amplitude.Value); }
                    if (tFragDelta.Va1_Amplitude.Value < 0)
                    { tFragMain.Va1_Amplitude.Value = Math.Max(tFragMain.Va1_Amplitude.Value, tFragFinal.Va1_Amplitude.Value); }

                    tFragMain.Va1_Phase.Value = tFragCopy.Va1_Phase.Value + (rampRatio * tFragDelta.Va1_Phase.Value);
                    if (tFragDelta.Va1_Phase.Value > 0)
                    { tFragMain.Va1_Phase.Value = Math.Min(tFragMain.Va1_Phase.Value, tFragFinal.Va1_Phase.Value); }
                    if (tFragDelta.Va1_Phase.Value < 0)
                    { tFragMain.Va1_Phase.Value = Math.Max(tFragMain.Va1_Phase.Value, tFragFinal.Va1_Phase.Value); }

                    // Frequency is ramped for each Va channel here and in the Sequence case; the
                    // PositiveSequence and NegativeSequence cases ramp no voltage frequency.
                    tFragMain.Va1_Frequency.Value = tFragCopy.Va1_Frequency.Value + (rampRatio * tFragDelta.Va1_Frequency.Value);
                    if (tFragDelta.Va1_Frequency.Value > 0)
                    { tFragMain.Va1_Frequency.Value = Math.Min(tFragMain.Va1_Frequency.Value, tFragFinal.Va1_Frequency.Value); }
                    if (tFragDelta.Va1_Frequency.Value < 0)
                    { tFragMain.Va1_Frequency.Value = Math.Max(tFragMain.Va1_Frequency.Value, tFragFinal.Va1_Frequency.Value); }

                    tFragMain.Va2_Amplitude.Value = tFragCopy.Va2_Amplitude.Value + (rampRatio * tFragDelta.Va2_Amplitude.Value);
                    if (tFragDelta.Va2_Amplitude.Value > 0)
                    { tFragMain.Va2_Amplitude.Value = Math.Min(tFragMain.Va2_Amplitude.Value, tFragFinal.Va2_Amplitude.Value); }
                    if (tFragDelta.Va2_Amplitude.Value < 0)
                    { tFragMain.Va2_Amplitude.Value = Math.Max(tFragMain.Va2_Amplitude.Value, tFragFinal.Va2_Amplitude.Value); }

                    tFragMain.Va2_Phase.Value = tFragCopy.Va2_Phase.Value + (rampRatio * tFragDelta.Va2_Phase.Value);
                    if (tFragDelta.Va2_Phase.Value > 0)
                    { tFragMain.Va2_Phase.Value = Math.Min(tFragMain.Va2_Phase.Value, tFragFinal.Va2_Phase.Value); }
                    if (tFragDelta.Va2_Phase.Value < 0)
                    { tFragMain.Va2_Phase.Value = Math.Max(tFragMain.Va2_Phase.Value, tFragFinal.Va2_Phase.Value); }

                    tFragMain.Va2_Frequency.Value = tFragCopy.Va2_Frequency.Value + (rampRatio * tFragDelta.Va2_Frequency.Value);
                    if (tFragDelta.Va2_Frequency.Value > 0)
                    { tFragMain.Va2_Frequency.Value = Math.Min(tFragMain.Va2_Frequency.Value, tFragFinal.Va2_Frequency.Value); }
                    if (tFragDelta.Va2_Frequency.Value < 0)
                    { tFragMain.Va2_Frequency.Value = Math.Max(tFragMain.Va2_Frequency.Value, tFragFinal.Va2_Frequency.Value); }

                    tFragMain.Va3_Amplitude.Value = tFragCopy.Va3_Amplitude.Value + (rampRatio * tFragDelta.Va3_Amplitude.Value);
                    if (tFragDelta.Va3_Amplitude.Value > 0)
                    { tFragMain.Va3_Amplitude.Value = Math.Min(tFragMain.Va3_Amplitude.Value, tFragFinal.Va3_Amplitude.Value); }
                    if (tFragDelta.Va3_Amplitude.Value < 0)
                    { tFragMain.Va3_Amplitude.Value = Math.Max(tFragMain.Va3_Amplitude.Value, tFragFinal.Va3_Amplitude.Value); }

                    tFragMain.Va3_Phase.Value = tFragCopy.Va3_Phase.Value + (rampRatio * tFragDelta.Va3_Phase.Value);
                    if (tFragDelta.Va3_Phase.Value > 0)
                    { tFragMain.Va3_Phase.Value = Math.Min(tFragMain.Va3_Phase.Value, tFragFinal.Va3_Phase.Value); }
                    if (tFragDelta.Va3_Phase.Value < 0)
                    { tFragMain.Va3_Phase.Value = Math.Max(tFragMain.Va3_Phase.Value, tFragFinal.Va3_Phase.Value); }

                    tFragMain.Va3_Frequency.Value = tFragCopy.Va3_Frequency.Value + (rampRatio * tFragDelta.Va3_Frequency.Value);
                    if (tFragDelta.Va3_Frequency.Value > 0)
                    { tFragMain.Va3_Frequency.Value = Math.Min(tFragMain.Va3_Frequency.Value, tFragFinal.Va3_Frequency.Value); }
                    if (tFragDelta.Va3_Frequency.Value < 0)
                    { tFragMain.Va3_Frequency.Value = Math.Max(tFragMain.Va3_Frequency.Value, tFragFinal.Va3_Frequency.Value); }

                    // The Ia blocks ramp amplitude, phase and frequency for each of the three
                    // currents. The PositiveSequence case ramps exactly the same Ia fields with
                    // the same formula.
                    tFragMain.Ia1_Amplitude.Value = tFragCopy.Ia1_Amplitude.Value + (rampRatio * tFragDelta.Ia1_Amplitude.Value);
                    if (tFragDelta.Ia1_Amplitude.Value > 0)
                    { tFragMain.Ia1_Amplitude.Value = Math.Min(tFragMain.Ia1_Amplitude.Value, tFragFinal.Ia1_Amplitude.Value); }
                    if (tFragDelta.Ia1_Amplitude.Value < 0)
                    { tFragMain.Ia1_Amplitude.Value = Math.Max(tFragMain.Ia1_Amplitude.Value, tFragFinal.Ia1_Amplitude.Value); }

                    tFragMain.Ia1_Phase.Value = tFragCopy.Ia1_Phase.Value + (rampRatio * tFragDelta.Ia1_Phase.Value);
                    if (tFragDelta.Ia1_Phase.Value > 0)
                    { tFragMain.Ia1_Phase.Value = Math.Min(tFragMain.Ia1_Phase.Value, tFragFinal.Ia1_Phase.Value); }
                    if (tFragDelta.Ia1_Phase.Value < 0)
                    { tFragMain.Ia1_Phase.Value = Math.Max(tFragMain.Ia1_Phase.Value, tFragFinal.Ia1_Phase.Value); }

                    tFragMain.Ia1_Frequency.Value = tFragCopy.Ia1_Frequency.Value + (rampRatio * tFragDelta.Ia1_Frequency.Value);
                    if (tFragDelta.Ia1_Frequency.Value > 0)
                    { tFragMain.Ia1_Frequency.Value = Math.Min(tFragMain.Ia1_Frequency.Value, tFragFinal.Ia1_Frequency.Value); }
                    if (tFragDelta.Ia1_Frequency.Value < 0)
                    { tFragMain.Ia1_Frequency.Value = Math.Max(tFragMain.Ia1_Frequency.Value, tFragFinal.Ia1_Frequency.Value); }

                    tFragMain.Ia2_Amplitude.Value = tFragCopy.Ia2_Amplitude.Value + (rampRatio * tFragDelta.Ia2_Amplitude.Value);
                    if (tFragDelta.Ia2_Amplitude.Value > 0)
                    { tFragMain.Ia2_Amplitude.Value = Math.Min(tFragMain.Ia2_Amplitude.Value, tFragFinal.Ia2_Amplitude.Value); }
                    if (tFragDelta.Ia2_Amplitude.Value < 0)
                    { tFragMain.Ia2_Amplitude.Value = Math.Max(tFragMain.Ia2_Amplitude.Value, tFragFinal.Ia2_Amplitude.Value); }

                    tFragMain.Ia2_Phase.Value = tFragCopy.Ia2_Phase.Value + (rampRatio * tFragDelta.Ia2_Phase.Value);
                    if (tFragDelta.Ia2_Phase.Value > 0)
                    { tFragMain.Ia2_Phase.Value = Math.Min(tFragMain.Ia2_Phase.Value, tFragFinal.Ia2_Phase.Value); }
                    if (tFragDelta.Ia2_Phase.Value < 0)
                    { tFragMain.Ia2_Phase.Value = Math.Max(tFragMain.Ia2_Phase.Value, tFragFinal.Ia2_Phase.Value); }

                    tFragMain.Ia2_Frequency.Value = tFragCopy.Ia2_Frequency.Value + (rampRatio * tFragDelta.Ia2_Frequency.Value);
                    if (tFragDelta.Ia2_Frequency.Value > 0)
                    { tFragMain.Ia2_Frequency.Value = Math.Min(tFragMain.Ia2_Frequency.Value, tFragFinal.Ia2_Frequency.Value); }
                    if (tFragDelta.Ia2_Frequency.Value < 0)
                    { tFragMain.Ia2_Frequency.Value = Math.Max(tFragMain.Ia2_Frequency.Value, tFragFinal.Ia2_Frequency.Value); }

                    tFragMain.Ia3_Amplitude.Value = tFragCopy.Ia3_Amplitude.Value + (rampRatio * tFragDelta.Ia3_Amplitude.Value);
                    if (tFragDelta.Ia3_Amplitude.Value > 0)
                    { tFragMain.Ia3_Amplitude.Value = Math.Min(tFragMain.Ia3_Amplitude.Value, tFragFinal.Ia3_Amplitude.Value); }
                    if (tFragDelta.Ia3_Amplitude.Value < 0)
                    { tFragMain.Ia3_Amplitude.Value = Math.Max(tFragMain.Ia3_Amplitude.Value, tFragFinal.Ia3_Amplitude.Value); }

                    tFragMain.Ia3_Phase.Value = tFragCopy.Ia3_Phase.Value + (rampRatio * tFragDelta.Ia3_Phase.Value);
                    if (tFragDelta.Ia3_Phase.Value > 0)
                    { tFragMain.Ia3_Phase.Value = Math.Min(tFragMain.Ia3_Phase.Value, tFragFinal.Ia3_Phase.Value); }
                    if (tFragDelta.Ia3_Phase.Value < 0)
                    { tFragMain.Ia3_Phase.Value = Math.Max(tFragMain.Ia3_Phase.Value, tFragFinal.Ia3_Phase.Value); }

                    tFragMain.Ia3_Frequency.Value = tFragCopy.Ia3_Frequency.Value + (rampRatio * tFragDelta.Ia3_Frequency.Value);
                    if (tFragDelta.Ia3_Frequency.Value > 0)
                    { tFragMain.Ia3_Frequency.Value = Math.Min(tFragMain.Ia3_Frequency.Value, tFragFinal.Ia3_Frequency.Value); }
                    if (tFragDelta.Ia3_Frequency.Value < 0)
                    { tFragMain.Ia3_Frequency.Value = Math.Max(tFragMain.Ia3_Frequency.Value, tFragFinal.Ia3_Frequency.Value); }

                    // UpdateValue receives null here, because tContent is never set in this case.
                    // It is called only after all eighteen values are written.
                    tFragMain.UpdateValue(tContent);
                    break;
                // PositiveSequence mode ramps V12 and V0 amplitude and phase, then amplitude,
                // phase and frequency of Ia1 to Ia3: thirteen quantities. No Va value is touched
                // in this mode.
                case AnalogOutputModes.PositiveSequence:

                    tFragMain.V12_Amplitude.Value = tFragCopy.V12_Amplitude.Value + (rampRatio * tFragDelta.V12_Amplitude.Value);
                    if (tFragDelta.V12_Amplitude.Value > 0)
                    { tFragMain.V12_Amplitude.Value = Math.Min(tFragMain.V12_Amplitude.Value, tFragFinal.V12_Amplitude.Value); }
                    if (tFragDelta.V12_Amplitude.Value < 0)
                    { tFragMain.V12_Amplitude.Value = Math.Max(tFragMain.V12_Amplitude.Value, tFragFinal.V12_Amplitude.Value); }

                    tFragMain.V12_Phase.Value = tFragCopy.V12_Phase.Value + (rampRatio * tFragDelta.V12_Phase.Value);
                    if (tFragDelta.V12_Phase.Value > 0)
                    { tFragMain.V12_Phase.Value = Math.Min(tFragMain.V12_Phase.Value, tFragFinal.V12_Phase.Value); }
                    if (tFragDelta.V12_Phase.Value < 0)
                    { tFragMain.V12_Phase.Value = Math.Max(tFragMain.V12_Phase.Value, tFragFinal.V12_Phase.Value); }

                    // V0 amplitude and phase are ramped in both PositiveSequence and
                    // NegativeSequence, with the same fields and formula.
                    tFragMain.V0_Amplitude.Value = tFragCopy.V0_Amplitude.Value + (rampRatio * tFragDelta.V0_Amplitude.Value);
                    if (tFragDelta.V0_Amplitude.Value > 0)
                    { tFragMain.V0_Amplitude.Value = Math.Min(tFragMain.V0_Amplitude.Value, tFragFinal.V0_Amplitude.Value); }
                    if (tFragDelta.V0_Amplitude.Value < 0)
                    { tFragMain.V0_Amplitude.Value = Math.Max(tFragMain.V0_Amplitude.Value, tFragFinal.V0_Amplitude.Value); }

                    tFragMain.V0_Phase.Value = tFragCopy.V0_Phase.Value + (rampRatio * tFragDelta.V0_Phase.Value);
                    if (tFragDelta.V0_Phase.Value > 0)
                    { tFragMain.V0_Phase.Value = Math.Min(tFragMain.V0_Phase.Value, tFragFinal.V0_Phase.Value); }
                    if (tFragDelta.V0_Phase.Value < 0)
                    { tFragMain.V0_Phase.Value = Math.Max(tFragMain.V0_Phase.Value, tFragFinal.V0_Phase.Value); }

                    // From here the Ia blocks match the Independent case exactly.
                    tFragMain.Ia1_Amplitude.Value = tFragCopy.Ia1_Amplitude.Value + (rampRatio * tFragDelta.Ia1_Amplitude.Value);
                    if (tFragDelta.Ia1_Amplitude.Value > 0)
                    { tFragMain.Ia1_Amplitude.Value = Math.Min(tFragMain.Ia1_Amplitude.Value, tFragFinal.Ia1_Amplitude.Value); }
                    if (tFragDelta.Ia1_Amplitude.Value < 0)
                    { tFragMain.Ia1_Amplitude.Value = Math.Max(tFragMain.Ia1_Amplitude.Value, tFragFinal.Ia1_Amplitude.Value); }

                    tFragMain.Ia1_Phase.Value = tFragCopy.Ia1_Phase.Value + (rampRatio * tFragDelta.Ia1_Phase.Value);
                    if (tFragDelta.Ia1_Phase.Value > 0)
                    { tFragMain.Ia1_Phase.Value = Math.Min(tFragMain.Ia1_Phase.Value, tFragFinal.Ia1_Phase.Value); }
                    if (tFragDelta.Ia1_Phase.Value < 0)
                    { tFragMain.Ia1_Phase.Value = Math.Max(tFragMain.Ia1_Phase.Value, tFragFinal.Ia1_Phase.Value); }

                    tFragMain.Ia1_Frequency.Value = tFragCopy.Ia1_Frequency.Value + (rampRatio * tFragDelta.Ia1_Frequency.Value);
                    if (tFragDelta.Ia1_Frequency.Value > 0)
                    { tFragMain.Ia1_Frequency.Value = Math.Min(tFragMain.Ia1_Frequency.Value, tFragFinal.Ia1_Frequency.Value); }
                    if (tFragDelta.Ia1_Frequency.Value < 0)
                    { tFragMain.Ia1_Frequency.Value = Math.Max(tFragMain.Ia1_Frequency.Value, tFragFinal.Ia1_Frequency.Value); }

                    tFragMain.Ia2_Amplitude.Value = tFragCopy.Ia2_Amplitude.Value + (rampRatio * tFragDelta.Ia2_Amplitude.Value);
                    if (tFragDelta.Ia2_Amplitude.Value > 0)
                    { tFragMain.Ia2_Amplitude.Value = Math.Min(tFragMain.Ia2_Amplitude.Value, tFragFinal.Ia2_Amplitude.Value); }
                    if (tFragDelta.Ia2_Amplitude.Value < 0)
                    { tFragMain.Ia2_Amplitude.Value = Math.Max(tFragMain.Ia2_Amplitude.Value, tFragFinal.Ia2_Amplitude.Value); }

                    tFragMain.Ia2_Phase.Value = tFragCopy.Ia2_Phase.Value + (rampRatio * tFragDelta.Ia2_Phase.Value);
                    if (tFragDelta.Ia2_Phase.Value > 0)
                    { tFragMain.Ia2_Phase.Value = Math.Min(tFragMain.Ia2_Phase.Value, tFragFinal.Ia2_Phase.Value); }
                    if (tFragDelta.Ia2_Phase.Value < 0)
                    { tFragMain.Ia2_Phase.Value = Math.Max(tFragMain.Ia2_Phase.Value, tFragFinal.Ia2_Phase.Value); }

                    tFragMain.Ia2_Frequency.Value = tFragCopy.Ia2_Frequency.Value + (rampRatio * tFragDelta.Ia2_Frequency.Value);
                    if (tFragDelta.Ia2_Frequency.Value > 0)
                    { tFragMain.Ia2_Frequency.Value = Math.Min(tFragMain.Ia2_Frequency.Value, tFragFinal.Ia2_Frequency.Value); }
                    if (tFragDelta.Ia2_Frequency.Value < 0)
                    { tFragMain.Ia2_Frequency.Value = Math.Max(tFragMain.Ia2_Frequency.Value, tFragFinal.Ia2_Frequency.Value); }

                    tFragMain.Ia3_Amplitude.Value = tFragCopy.Ia3_Amplitude.Value + (rampRatio * tFragDelta.Ia3_Amplitude.Value);
                    if (tFragDelta.Ia3_Amplitude.Value > 0)
                    { tFragMain.Ia3_Amplitude.Value = Math.Min(tFragMain.Ia3_Amplitude.Value, tFragFinal.Ia3_Amplitude.Value); }
                    if (tFragDelta.Ia3_Amplitude.Value < 0)
                    { tFragMain.Ia3_Amplitude.Value = Math.Max(tFragMain.Ia3_Amplitude.Value, tFragFinal.Ia3_Amplitude.Value); }

                    tFragMain.Ia3_Phase.Value = tFragCopy.Ia3_Phase.Value + (rampRatio * tFragDelta.Ia3_Phase.Value);
                    if (tFragDelta.Ia3_Phase.Value > 0)
                    { tFragMain.Ia3_Phase.Value = Math.Min(tFragMain.Ia3_Phase.Value, tFragFinal.Ia3_Phase.Value); }
                    if (tFragDelta.Ia3_Phase.Value < 0)
                    { tFragMain.Ia3_Phase.Value = Math.Max(tFragMain.Ia3_Phase.Value, tFragFinal.Ia3_Phase.Value); }

                    tFragMain.Ia3_Frequency.Value = tFragCopy.Ia3_Frequency.Value + (rampRatio * tFragDelta.Ia3_Frequency.Value);
                    if (tFragDelta.Ia3_Frequency.Value > 0)
                    { tFragMain.Ia3_Frequency.Value = Math.Min(tFragMain.Ia3_Frequency.Value, tFragFinal.Ia3_Frequency.Value); }
                    if (tFragDelta.Ia3_Frequency.Value < 0)
                    { tFragMain.Ia3_Frequency.Value = Math.Max(tFragMain.Ia3_Frequency.Value, tFragFinal.Ia3_Frequency.Value); }

                    // As in the Independent case, UpdateValue receives a null tContent.
                    tFragMain.UpdateValue(tContent);
                    break;
                // NegativeSequence mode ramps amplitude and phase of V1, V2, V0, I0, I1 and I2:
                // twelve quantities and no frequency.
                case AnalogOutputModes.NegativeSequence:

                    tFragMain.V1_Amplitude.Value = tFragCopy.V1_Amplitude.Value + (rampRatio * tFragDelta.V1_Amplitude.Value);
                    if (tFragDelta.V1_Amplitude.Value > 0)
                    { tFragMain.V1_Amplitude.Value = Math.Min(tFragMain.V1_Amplitude.Value, tFragFinal.V1_Amplitude.Value); }
                    if (tFragDelta.V1_Amplitude.Value < 0)
                    { tFragMain.V1_Amplitude.Value = Math.Max(tFragMain.V1_Amplitude.Value, tFragFinal.V1_Amplitude.Value); }

                    tFragMain.V1_Phase.Value = tFragCopy.V1_Phase.Value + (rampRatio * tFragDelta.V1_Phase.Value);
                    if (tFragDelta.V1_Phase.Value > 0)
                    { tFragMain.V1_Phase.Value = Math.Min(tFragMain.V1_Phase.Value, tFragFinal.V1_Phase.Value); }
                    if (tFragDelta.V1_Phase.Value < 0)
                    { tFragMain.V1_Phase.Value = Math.Max(tFragMain.V1_Phase.Value, tFragFinal.V1_Phase.Value); }

                    tFragMain.V2_Amplitude.Value = tFragCopy.V2_Amplitude.Value + (rampRatio * tFragDelta.V2_Amplitude.Value);
                    if (tFragDelta.V2_Amplitude.Value > 0)
                    { tFragMain.V2_Amplitude.Value = Math.Min(tFragMain.V2_Amplitude.Value, tFragFinal.V2_Amplitude.Value); }
                    if (tFragDelta.V2_Amplitude.Value < 0)
                    { tFragMain.V2_Amplitude.Value = Math.Max(tFragMain.V2_Amplitude.Value, tFragFinal.V2_Amplitude.Value); }

                    tFragMain.V2_Phase.Value = tFragCopy.V2_Phase.Value + (rampRatio * tFragDelta.V2_Phase.Value);
                    if (tFragDelta.V2_Phase.Value > 0)
                    { tFragMain.V2_Phase.Value = Math.Min(tFragMain.V2_Phase.Value, tFragFinal.V2_Phase.Value); }
                    if (tFragDelta.V2_Phase.Value < 0)
                    { tFragMain.V2_Phase.Value = Math.Max(tFragMain.V2_Phase.Value, tFragFinal.V2_Phase.Value); }

                    tFragMain.V0_Amplitude.Value = tFragCopy.V0_Amplitude.Value + (rampRatio * tFragDelta.V0_Amplitude.Value);
                    if (tFragDelta.V0_Amplitude.Value > 0)
                    { tFragMain.V0_Amplitude.Value = Math.Min(tFragMain.V0_Amplitude.Value, tFragFinal.V0_Amplitude.Value); }
                    if (tFragDelta.V0_Amplitude.Value < 0)
                    { tFragMain.V0_Amplitude.Value = Math.Max(tFragMain.V0_Amplitude.Value, tFragFinal.V0_Amplitude.Value); }

                    tFragMain.V0_Phase.Value = tFragCopy.V0_Phase.Value + (rampRatio * tFragDelta.V0_Phase.Value);
                    if (tFragDelta.V0_Phase.Value > 0)
                    { tFragMain.V0_Phase.Value = Math.Min(tFragMain.V0_Phase.Value, tFragFinal.V0_Phase.Value); }
                    if (tFragDelta.V0_Phase.Value < 0)
                    { tFragMain.V0_Phase.Value = Math.Max(tFragMain.V0_Phase.Value, tFragFinal.V0_Phase.Value); }

                    // I0, I1 and I2 are ramped only in this case, and only their amplitude and
                    // phase.
                    tFragMain.I0_Amplitude.Value = tFragCopy.I0_Amplitude.Value + (rampRatio * tFragDelta.I0_Amplitude.Value);
                    if (tFragDelta.I0_Amplitude.Value > 0)
                    { tFragMain.I0_Amplitude.Value = Math.Min(tFragMain.I0_Amplitude.Value, tFragFinal.I0_Amplitude.Value); }
                    if (tFragDelta.I0_Amplitude.Value < 0)
                    { tFragMain.I0_Amplitude.Value = Math.Max(tFragMain.I0_Amplitude.Value, tFragFinal.I0_Amplitude.Value); }

                    tFragMain.I0_Phase.Value = tFragCopy.I0_Phase.Value + (rampRatio * tFragDelta.I0_Phase.Value);
                    if (tFragDelta.I0_Phase.Value > 0)
                    { tFragMain.I0_Phase.Value = Math.Min(tFragMain.I0_Phase.Value, tFragFinal.I0_Phase.Value); }
                    if (tFragDelta.I0_Phase.Value < 0)
                    { tFragMain.I0_Phase.Value = Math.Max(tFragMain.I0_Phase.Value, tFragFinal.I0_Phase.Value); }

                    tFragMain.I1_Amplitude.Value = tFragCopy.I1_Amplitude.Value + (rampRatio * tFragDelta.I1_Amplitude.Value);
                    if (tFragDelta.I1_Amplitude.Value > 0)
                    { tFragMain.I1_Amplitude.Value = Math.Min(tFragMain.I1_Amplitude.Value, tFragFinal.I1_Amplitude.Value); }
                    if (tFragDelta.I1_Amplitude.Value < 0)
                    { tFragMain.I1_Amplitude.Value = Math.Max(tFragMain.I1_Amplitude.Value, tFragFinal.I1_Amplitude.Value); }

                    tFragMain.I1_Phase.Value = tFragCopy.I1_Phase.Value + (rampRatio * tFragDelta.I1_Phase.Value);
                    if (tFragDelta.I1_Phase.Value > 0)
                    { tFragMain.I1_Phase.Value = Math.Min(tFragMain.I1_Phase.Value, tFragFinal.I1_Phase.Value); }
                    if (tFragDelta.I1_Phase.Value < 0)
                    { tFragMain.I1_Phase.Value = Math.Max(tFragMain.I1_Phase.Value, tFragFinal.I1_Phase.Value); }

                    tFragMain.I2_Amplitude.Value = tFragCopy.I2_Amplitude.Value + (rampRatio * tFragDelta.I2_Amplitude.Value);
                    if (tFragDelta.I2_Amplitude.Value > 0)
                    { tFragMain.I2_Amplitude.Value = Math.Min(tFragMain.I2_Amplitude.Value, tFragFinal.I2_Amplitude.Value); }
                    if (tFragDelta.I2_Amplitude.Value < 0)
                    { tFragMain.I2_Amplitude.Value = Math.Max(tFragMain.I2_Amplitude.Value, tFragFinal.I2_Amplitude.Value); }

                    tFragMain.I2_Phase.Value = tFragCopy.I2_Phase.Value + (rampRatio * tFragDelta.I2_Phase.Value);
                    if (tFragDelta.I2_Phase.Value > 0)
                    { tFragMain.I2_Phase.Value = Math.Min(tFragMain.I2_Phase.Value, tFragFinal.I2_Phase.Value); }
                    if (tFragDelta.I2_Phase.Value < 0)
                    { tFragMain.I2_Phase.Value = Math.Max(tFragMain.I2_Phase.Value, tFragFinal.I2_Phase.Value); }

                    // tContent is still null here when UpdateValue runs.
                    tFragMain.UpdateValue(tContent);
                    break;
                // Sequence mode ramps Va1 to Va3 (nine quantities), then S1 to S3 amplitude,
                // phase, real and image (twelve), then lets non-zero Sv deltas overwrite S values,
                // and finally rebuilds S1, S2, S3 and Sv as Complex values. The order matters: the
                // Sv blocks must follow the single S blocks to take effect, and the Complex values
                // must be built last so they see the finished numbers.
                case AnalogOutputModes.Sequence:

                    tFragMain.Va1_Amplitude.Value = tFragCopy.Va1_Amplitude.Value + (rampRatio * tFragDelta.Va1_Amplitude.Value);
                    if (tFragDelta.Va1_Amplitude.Value > 0)
                    { tFragMain.Va1_Amplitude.Value = Math.Min(tFragMain.Va1_Amplitude.Value, tFragFinal.Va1_Amplitude.Value); }
                    if (tFragDelta.Va1_Amplitude.Value < 0)
                    { tFragMain.Va1_Amplitude.Value = Math.Max(tFragMain.Va1_Amplitude.Value, tFragFinal.Va1_Amplitude.Value); }

                    tFragMain.Va1_Phase.Value = tFragCopy.Va1_Phase.Value + (rampRatio * tFragDelta.Va1_Phase.Value);
                    if (tFragDelta.Va1_Phase.Value > 0)
                    { tFragMain.Va1_Phase.Value = Math.Min(tFragMain.Va1_Phase.Value, tFragFinal.Va1_Phase.Value); }
                    if (tFragDelta.Va1_Phase.Value < 0)
                    { tFragMain.Va1_Phase.Value = Math.Max(tFragMain.Va1_Phase.Value, tFragFinal.Va1_Phase.Value); }

                    tFragMain.Va1_Frequency.Value = tFragCopy.Va1_Frequency.Value + (rampRatio * tFragDelta.Va1_Frequency.Value);
                    if (tFragDelta.Va1_Frequency.Value > 0)
                    { tFragMain.Va1_Frequency.Value = Math.Min(tFragMain.Va1_Frequency.Value, tFragFinal.Va1_Frequency.Value); }
                    if (tFragDelta.Va1_Frequency.Value < 0)
                    { tFragMain.Va1_Frequency.Value = Math.Max(tFragMain.Va1_Frequency.Value, tFragFinal.Va1_Frequency.Value); }

                    tFragMain.Va2_Amplitude.Value = tFragCopy.Va2_Amplitude.Value + (rampRatio * tFragDelta.Va2_Amplitude.Value);
                    if (tFragDelta.Va2_Amplitude.Value > 0)
                    { tFragMain.Va2_Amplitude.Value = Math.Min(tFragMain.Va2_Amplitude.Value, tFragFinal.Va2_Amplitude.Value); }
                    if (tFragDelta.Va2_Amplitude.Value < 0)
                    { tFragMain.Va2_Amplitude.Value = Math.Max(tFragMain.Va2_Amplitude.Value, tFragFinal.Va2_Amplitude.Value); }

                    tFragMain.Va2_Phase.Value = tFragCopy.Va2_Phase.Value + (rampRatio * tFragDelta.Va2_Phase.Value);
                    if (tFragDelta.Va2_Phase.Value > 0)
                    { tFragMain.Va2_Phase.Value = Math.Min(tFragMain.Va2_Phase.Value, tFragFinal.Va2_Phase.Value); }
                    if (tFragDelta.Va2_Phase.Value < 0)
                    { tFragMain.Va2_Phase.Value = Math.Max(tFragMain.Va2_Phase.Value, tFragFinal.Va2_Phase.Value); }

                    tFragMain.Va2_Frequency.Value = tFragCopy.Va2_Frequency.Value + (rampRatio * tFragDelta.Va2_Frequency.Value);
                    if (tFragDelta.Va2_Frequency.Value > 0)
                    { tFragMain.Va2_Frequency.Value = Math.Min(tFragMain.Va2_Frequency.Value, tFragFinal.Va2_Frequency.Value); }
                    if (tFragDelta.Va2_Frequency.Value < 0)
                    { tFragMain.Va2_Frequency.Value = Math.Max(tFragMain.Va2_Frequency.Value, tFragFinal.Va2_Frequency.Value); }

                    tFragMain.Va3_Amplitude.Value = tFragCopy.Va3_Amplitude.Value + (rampRatio * tFragDelta.Va3_Amplitude.Value);
                    if (tFragDelta.Va3_Amplitude.Value > 0)
                    { tFragMain.Va3_Amplitude.Value = Math.Min(tFragMain.Va3_Amplitude.Value, tFragFinal.Va3_Amplitude.Value); }
                    if (tFragDelta.Va3_Amplitude.Value < 0)
                    { tFragMain.Va3_Amplitude.Value = Math.Max(tFragMain.Va3_Amplitude.Value, tFragFinal.Va3_Amplitude.Value); }

                    tFragMain.Va3_Phase.Value = tFragCopy.Va3_Phase.Value + (rampRatio * tFragDelta.Va3_Phase.Value);
                    if (tFragDelta.Va3_Phase.Value > 0)
                    { tFragMain.Va3_Phase.Value = Math.Min(tFragMain.Va3_Phase.Value, tFragFinal.Va3_Phase.Value); }
                    if (tFragDelta.Va3_Phase.Value < 0)
                    { tFragMain.Va3_Phase.Value = Math.Max(tFragMain.Va3_Phase.Value, tFragFinal.Va3_Phase.Value); }

                    tFragMain.Va3_Frequency.Value = tFragCopy.Va3_Frequency.Value + (rampRatio * tFragDelta.Va3_Frequency.Value);
                    if (tFragDelta.Va3_Frequency.Value > 0)
                    { tFragMain.Va3_Frequency.Value = Math.Min(tFragMain.Va3_Frequency.Value, tFragFinal.Va3_Frequency.Value); }
                    if (tFragDelta.Va3_Frequency.Value < 0)
                    { tFragMain.Va3_Frequency.Value = Math.Max(tFragMain.Va3_Frequency.Value, tFragFinal.Va3_Frequency.Value); }

                    // S amplitude and phase are ramped separately from S real and image below,
                    // with no link between the two forms here; which pair feeds each Complex value
                    // is decided after the Sv blocks.
                    tFragMain.S1_Amplitude.Value = tFragCopy.S1_Amplitude.Value + (rampRatio * tFragDelta.S1_Amplitude.Value);
                    if (tFragDelta.S1_Amplitude.Value > 0)
                    { tFragMain.S1_Amplitude.Value = Math.Min(tFragMain.S1_Amplitude.Value, tFragFinal.S1_Amplitude.Value); }
                    if (tFragDelta.S1_Amplitude.Value < 0)
                    { tFragMain.S1_Amplitude.Value = Math.Max(tFragMain.S1_Amplitude.Value, tFragFinal.S1_Amplitude.Value); }

                    tFragMain.S1_Phase.Value = tFragCopy.S1_Phase.Value + (rampRatio * tFragDelta.S1_Phase.Value);
                    if (tFragDelta.S1_Phase.Value > 0)
                    { tFragMain.S1_Phase.Value = Math.Min(tFragMain.S1_Phase.Value, tFragFinal.S1_Phase.Value); }
                    if (tFragDelta.S1_Phase.Value < 0)
                    { tFragMain.S1_Phase.Value = Math.Max(tFragMain.S1_Phase.Value, tFragFinal.S1_Phase.Value); }

                    tFragMain.S2_Amplitude.Value = tFragCopy.S2_Amplitude.Value + (rampRatio * tFragDelta.S2_Amplitude.Value);
                    if (tFragDelta.S2_Amplitude.Value > 0)
                    { tFragMain.S2_Amplitude.Value = Math.Min(tFragMain.S2_Amplitude.Value, tFragFinal.S2_Amplitude.Value); }
                    if (tFragDelta.S2_Amplitude.Value < 0)
                    { tFragMain.S2_Amplitude.Value = Math.Max(tFragMain.S2_Amplitude.Value, tFragFinal.S2_Amplitude.Value); }

                    tFragMain.S2_Phase.Value = tFragCopy.S2_Phase.Value + (rampRatio * tFragDelta.S2_Phase.Value);
                    if (tFragDelta.S2_Phase.Value > 0)
                    { tFragMain.S2_Phase.Value = Math.Min(tFragMain.S2_Phase.Value, tFragFinal.S2_Phase.Value); }
                    if (tFragDelta.S2_Phase.Value < 0)
                    { tFragMain.S2_Phase.Value = Math.Max(tFragMain.S2_Phase.Value, tFragFinal.S2_Phase.Value); }

                    tFragMain.S3_Amplitude.Value = tFragCopy.S3_Amplitude.Value + (rampRatio * tFragDelta.S3_Amplitude.Value);
                    if (tFragDelta.S3_Amplitude.Value > 0)
                    { tFragMain.S3_Amplitude.Value = Math.Min(tFragMain.S3_Amplitude.Value, tFragFinal.S3_Amplitude.Value); }
                    if (tFragDelta.S3_Amplitude.Value < 0)
                    { tFragMain.S3_Amplitude.Value = Math.Max(tFragMain.S3_Amplitude.Value, tFragFinal.S3_Amplitude.Value); }

                    tFragMain.S3_Phase.Value = tFragCopy.S3_Phase.Value + (rampRatio * tFragDelta.S3_Phase.Value);
                    if (tFragDelta.S3_Phase.Value > 0)
                    { tFragMain.S3_Phase.Value = Math.Min(tFragMain.S3_Phase.Value, tFragFinal.S3_Phase.Value); }
                    if (tFragDelta.S3_Phase.Value < 0)
                    { tFragMain.S3_Phase.Value = Math.Max(tFragMain.S3_Phase.Value, tFragFinal.S3_Phase.Value); }

                    // Real and image parts of S1 to S3 are ramped from their own deltas. They feed
                    // the Complex values only when the S value's own amplitude and phase deltas
                    // and the Sv amplitude and phase deltas are all zero.
                    tFragMain.S1_Real.Value = tFragCopy.S1_Real.Value + (rampRatio * tFragDelta.S1_Real.Value);
                    if (tFragDelta.S1_Real.Value > 0)
                    { tFragMain.S1_Real.Value = Math.Min(tFragMain.S1_Real.Value, tFragFinal.S1_Real.Value); }
                    if (tFragDelta.S1_Real.Value < 0)
                    { tFragMain.S1_Real.Value = Math.Max(tFragMain.S1_Real.Value, tFragFinal.S1_Real.Value); }

                    tFragMain.S1_Image.Value = tFragCopy.S1_Image.Value + (rampRatio * tFragDelta.S1_Image.Value);
                    if (tFragDelta.S1_Image.Value > 0)
                    { tFragMain.S1_Image.Value = Math.Min(tFragMain.S1_Image.Value, tFragFinal.S1_Image.Value); }
                    if (tFragDelta.S1_Image.Value < 0)
                    { tFragMain.S1_Image.Value = Math.Max(tFragMain.S1_Image.Value, tFragFinal.S1_Image.Value); }

                    tFragMain.S2_Real.Value = tFragCopy.S2_Real.Value + (rampRatio * tFragDelta.S2_Real.Value);
                    if (tFragDelta.S2_Real.Value > 0)
                    { tFragMain.S2_Real.Value = Math.Min(tFragMain.S2_Real.Value, tFragFinal.S2_Real.Value); }
                    if (tFragDelta.S2_Real.Value < 0)
                    { tFragMain.S2_Real.Value = Math.Max(tFragMain.S2_Real.Value, tFragFinal.S2_Real.Value); }

                    tFragMain.S2_Image.Value = tFragCopy.S2_Image.Value + (rampRatio * tFragDelta.S2_Image.Value);
                    if (tFragDelta.S2_Image.Value > 0)
                    { tFragMain.S2_Image.Value = Math.Min(tFragMain.S2_Image.Value, tFragFinal.S2_Image.Value); }
                    if (tFragDelta.S2_Image.Value < 0)
                    { tFragMain.S2_Image.Value = Math.Max(tFragMain.S2_Image.Value, tFragFinal.S2_Image.Value); }

                    tFragMain.S3_Real.Value = tFragCopy.S3_Real.Value + (rampRatio * tFragDelta.S3_Real.Value);
                    if (tFragDelta.S3_Real.Value > 0)
                    { tFragMain.S3_Real.Value = Math.Min(tFragMain.S3_Real.Value, tFragFinal.S3_Real.Value); }
                    if (tFragDelta.S3_Real.Value < 0)
                    { tFragMain.S3_Real.Value = Math.Max(tFragMain.S3_Real.Value, tFragFinal.S3_Real.Value); }

                    tFragMain.S3_Image.Value = tFragCopy.S3_Image.Value + (rampRatio * tFragDelta.S3_Image.Value);
                    if (tFragDelta.S3_Image.Value > 0)
                    { tFragMain.S3_Image.Value = Math.Min(tFragMain.S3_Image.Value, tFragFinal.S3_Image.Value); }
                    if (tFragDelta.S3_Image.Value < 0)
                    { tFragMain.S3_Image.Value = Math.Max(tFragMain.S3_Image.Value, tFragFinal.S3_Image.Value); }

                    // This block runs after S1–S3 were ramped one by one, so a non-zero common
                    // delta overwrites those results. Each of the three starts from its own
                    // tFragCopy value. The amplitude, real and image deltas are split by 3 across the three,
                    // but the phase delta is not. Example: Sv amplitude delta 3 with 2 steps adds
                    // 2 to each of S1, S2 and S3. Each value is then held at its own final value.
                    if (tFragDelta.Sv_Amplitude.Value != 0) //apply additive component
                    {
                        tFragMain.S1_Amplitude.Value = tFragCopy.S1_Amplitude.Value + (rampRatio * tFragDelta.Sv_Amplitude.Value / 3);
                        // The cap or floor uses the sign of the Sv delta, not of S1's own delta,
                        // and compares with S1's own final amplitude. Example: S1 copy 1, Sv
                        // amplitude delta 3 and rampRatio 2 give 3, which a final of 2.5 caps to
                        // 2.5.
                        if (tFragDelta.Sv_Amplitude.Value > 0)
                        { tFragMain.S1_Amplitude.Value = Math.Min(tFragMain.S1_Amplitude.Value, tFragFinal.S1_Amplitude.Value); }
                        if (tFragDelta.Sv_Amplitude.Value < 0)
                        { tFragMain.S1_Amplitude.Value = Math.Max(tFragMain.S1_Amplitude.Value, tFragFinal.S1_Amplitude.Value); }

                        tFragMain.S2_Amplitude.Value = tFragCopy.S2_Amplitude.Value + (rampRatio * tFragDelta.Sv_Amplitude.Value / 3);
                        if (tFragDelta.Sv_Amplitude.Value > 0)
                        { tFragMain.S2_Amplitude.Value = Math.Min(tFragMain.S2_Amplitude.Value, tFragFinal.S2_Amplitude.Value); }
                        if (tFragDelta.Sv_Amplitude.Value < 0)
                        { tFragMain.S2_Amplitude.Value = Math.Max(tFragMain.S2_Amplitude.Value, tFragFinal.S2_Amplitude.Value); }

                        tFragMain.S3_Amplitude.Value = tFragCopy.S3_Amplitude.Value + (rampRatio * tFragDelta.Sv_Amplitude.Value / 3);
                        if (tFragDelta.Sv_Amplitude.Value > 0)
                        { tFragMain.S3_Amplitude.Value = Math.Min(tFragMain.S3_Amplitude.Value, tFragFinal.S3_Amplitude.Value); }
                        if (tFragDelta.Sv_Amplitude.Value < 0)
                        { tFragMain.S3_Amplitude.Value = Math.Max(tFragMain.S3_Amplitude.Value, tFragFinal.S3_Amplitude.Value); }
                    }
                    // The full Sv phase delta is added per step to each S phase. Example: Sv phase
                    // delta 5 and rampRatio 2 move S1, S2 and S3 each 10 from their own copy
                    // phases, then each is held at its own final phase on the side the delta's
                    // sign points to.
                    if (tFragDelta.Sv_Phase.Value != 0) //apply additive component
                    {
                        tFragMain.S1_Phase.Value = tFragCopy.S1_Phase.Value + (rampRatio * tFragDelta.Sv_Phase.Value);
                        if (tFragDelta.Sv_Phase.Value > 0)
                        { tFragMain.S1_Phase.Value = Math.Min(tFragMain.S1_Phase.Value, tFragFinal.S1_Phase.Value); }
                        if (tFragDelta.Sv_Phase.Value < 0)
                        { tFragMain.S1_Phase.Value = Math.Max(tFragMain.S1_Phase.Value, tFragFinal.S1_Phase.Value); }

                        tFragMain.S2_Phase.Value = tFragCopy.S2_Phase.Value + (rampRatio * tFragDelta.Sv_Phase.Value);
                        if (tFragDelta.Sv_Phase.Value > 0)
                        { tFragMain.S2_Phase.Value = Math.Min(tFragMain.S2_Phase.Value, tFragFinal.S2_Phase.Value); }
                        if (tFragDelta.Sv_Phase.Value < 0)
                        { tFragMain.S2_Phase.Value = Math.Max(tFragMain.S2_Phase.Value, tFragFinal.S2_Phase.Value); }

                        tFragMain.S3_Phase.Value = tFragCopy.S3_Phase.Value + (rampRatio * tFragDelta.Sv_Phase.Value);
                        if (tFragDelta.Sv_Phase.Value > 0)
                        { tFragMain.S3_Phase.Value = Math.Min(tFragMain.S3_Phase.Value, tFragFinal.S3_Phase.Value); }
                        if (tFragDelta.Sv_Phase.Value < 0)
                        { tFragMain.S3_Phase.Value = Math.Max(tFragMain.S3_Phase.Value, tFragFinal.S3_Phase.Value); }
                    }
                    // The real delta is split by 3, as for amplitude. Each of S1–S3 starts from
                    // its own copy value.
                    if (tFragDelta.Sv_Real.Value != 0) //apply additive component
                    {
                        // Example: Sv real delta -6 and rampRatio 1 lower each of the S1, S2 and
                        // S3 real parts by 2 from their copy values, each floored at its own final
                        // real value.
                        tFragMain.S1_Real.Value = tFragCopy.S1_Real.Value + (rampRatio * tFragDelta.Sv_Real.Value / 3);
                        if (tFragDelta.Sv_Real.Value > 0)
                        { tFragMain.S1_Real.Value = Math.Min(tFragMain.S1_Real.Value, tFragFinal.S1_Real.Value); }
                        if (tFragDelta.Sv_Real.Value < 0)
                        { tFragMain.S1_Real.Value = Math.Max(tFragMain.S1_Real.Value, tFragFinal.S1_Real.Value); }

                        tFragMain.S2_Real.Value = tFragCopy.S2_Real.Value + (rampRatio * tFragDelta.Sv_Real.Value / 3);
                        if (tFragDelta.Sv_Real.Value > 0)
                        { tFragMain.S2_Real.Value = Math.Min(tFragMain.S2_Real.Value, tFragFinal.S2_Real.Value); }
                        if (tFragDelta.Sv_Real.Value < 0)
                        { tFragMain.S2_Real.Value = Math.Max(tFragMain.S2_Real.Value, tFragFinal.S2_Real.Value); }

                        tFragMain.S3_Real.Value = tFragCopy.S3_Real.Value + (rampRatio * tFragDelta.Sv_Real.Value / 3);
                        if (tFragDelta.Sv_Real.Value > 0)
                        { tFragMain.S3_Real.Value = Math.Min(tFragMain.S3_Real.Value, tFragFinal.S3_Real.Value); }
                        if (tFragDelta.Sv_Real.Value < 0)
                        { tFragMain.S3_Real.Value = Math.Max(tFragMain.S3_Real.Value, tFragFinal.S3_Real.Value); }
                    }
                    // The image delta is split by 3, as for amplitude. Each of S1–S3 starts from
                    // its own copy value.
                    if (tFragDelta.Sv_Image.Value != 0) //apply additive component
                    {
                        // Same split by three as the real part. A zero Sv image delta skips this
                        // block and leaves the single S image results in place.
                        tFragMain.S1_Image.Value = tFragCopy.S1_Image.Value + (rampRatio * tFragDelta.Sv_Image.Value / 3);
                        if (tFragDelta.Sv_Image.Value > 0)
                        { tFragMain.S1_Image.Value = Math.Min(tFragMain.S1_Image.Value, tFragFinal.S1_Image.Value); }
                        if (tFragDelta.Sv_Image.Value < 0)
                        { tFragMain.S1_Image.Value = Math.Max(tFragMain.S1_Image.Value, tFragFinal.S1_Image.Value); }

                        tFragMain.S2_Image.Value = tFragCopy.S2_Image.Value + (rampRatio * tFragDelta.Sv_Image.Value / 3);
                        if (tFragDelta.Sv_Image.Value > 0)
                        { tFragMain.S2_Image.Value = Math.Min(tFragMain.S2_Image.Value, tFragFinal.S2_Image.Value); }
                        if (tFragDelta.Sv_Image.Value < 0)
                        { tFragMain.S2_Image.Value = Math.Max(tFragMain.S2_Image.Value, tFragFinal.S2_Image.Value); }

                        tFragMain.S3_Image.Value = tFragCopy.S3_Image.Value + (rampRatio * tFragDelta.Sv_Image.Value / 3);
                        if (tFragDelta.Sv_Image.Value > 0)
                        { tFragMain.S3_Image.Value = Math.Min(tFragMain.S3_Image.Value, tFragFinal.S3_Image.Value); }
                        if (tFragDelta.Sv_Image.Value < 0)
                        { tFragMain.S3_Image.Value = Math.Max(tFragMain.S3_Image.Value, tFragFinal.S3_Image.Value); }
                    }


                    // Each S value is built from amplitude and phase when any of its own amplitude
                    // or phase deltas, or the Sv amplitude or phase delta, is non-zero; otherwise
                    // it is built from real and image. Example: with only S1_Real's delta
                    // non-zero, S1 is built from its ramped real and image, and S2 and S3 are
                    // built from real and image equal to their copy values.
                    if (tFragDelta.S1_Amplitude.Value != 0 || tFragDelta.S1_Phase.Value != 0 || tFragDelta.Sv_Amplitude.Value != 0 || tFragDelta.Sv_Phase.Value != 0)
                    { tFragMain.S1 = new Complex(tFragMain.S1_Amplitude.Value, tFragMain.S1_Phase.Value); }
                    else
                    { tFragMain.S1 = new Complex(tFragMain.S1_Real.Value, tFragMain.S1_Image.Value); }
                    if (tFragDelta.S2_Amplitude.Value != 0 || tFragDelta.S2_Phase.Value != 0 || tFragDelta.Sv_Amplitude.Value != 0 || tFragDelta.Sv_Phase.Value != 0)
                    { tFragMain.S2 = new Complex(tFragMain.S2_Amplitude.Value, tFragMain.S2_Phase.Value); }
                    else
                    { tFragMain.S2 = new Complex(tFragMain.S2_Real.Value, tFragMain.S2_Image.Value); }
                    if (tFragDelta.S3_Amplitude.Value != 0 || tFragDelta.S3_Phase.Value != 0 || tFragDelta.Sv_Amplitude.Value != 0 || tFragDelta.Sv_Phase.Value != 0)
                    { tFragMain.S3 = new Complex(tFragMain.S3_Amplitude.Value, tFragMain.S3_Phase.Value); }
                    else
                    { tFragMain.S3 = new Complex(tFragMain.S3_Real.Value, tFragMain.S3_Image.Value); }

                    // Sv becomes the sum of the three rebuilt values through Complex addition, so
                    // it reflects the S values computed in this call rather than the Sv deltas
                    // directly.
                    tFragMain.Sv = tFragMain.S1 + tFragMain.S2 + tFragMain.S3;
                    // tContent is still null in this case when UpdateValue runs.
                    tFragMain.UpdateValue(tContent);
                    break;
                // Rms mode ramps amplitude and phase of VFault and IFault: four quantities.
                case AnalogOutputModes.Rms:

                    tFragMain.VFault_Amplitude.Value = tFragCopy.VFault_Amplitude.Value + (rampRatio * tFragDelta.VFault_Amplitude.Value);
                    if (tFragDelta.VFault_Amplitude.Value > 0)
                    { tFragMain.VFault_Amplitude.Value = Math.Min(tFragMain.VFault_Amplitude.Value, tFragFinal.VFault_Amplitude.Value); }
                    if (tFragDelta.VFault_Amplitude.Value < 0)
                    { tFragMain.VFault_Amplitude.Value = Math.Max(tFragMain.VFault_Amplitude.Value, tFragFinal.VFault_Amplitude.Value); }

                    tFragMain.VFault_Phase.Value = tFragCopy.VFault_Phase.Value + (rampRatio * tFragDelta.VFault_Phase.Value);
                    if (tFragDelta.VFault_Phase.Value > 0)
                    { tFragMain.VFault_Phase.Value = Math.Min(tFragMain.VFault_Phase.Value, tFragFinal.VFault_Phase.Value); }
                    if (tFragDelta.VFault_Phase.Value < 0)
                    { tFragMain.VFault_Phase.Value = Math.Max(tFragMain.VFault_Phase.Value, tFragFinal.VFault_Phase.Value); }

                    tFragMain.IFault_Amplitude.Value = tFragCopy.IFault_Amplitude.Value + (rampRatio * tFragDelta.IFault_Amplitude.Value);
                    if (tFragDelta.IFault_Amplitude.Value > 0)
                    { tFragMain.IFault_Amplitude.Value = Math.Min(tFragMain.IFault_Amplitude.Value, tFragFinal.IFault_Amplitude.Value); }
                    if (tFragDelta.IFault_Amplitude.Value < 0)
                    { tFragMain.IFault_Amplitude.Value = Math.Max(tFragMain.IFault_Amplitude.Value, tFragFinal.IFault_Amplitude.Value); }

                    tFragMain.IFault_Phase.Value = tFragCopy.IFault_Phase.Value + (rampRatio * tFragDelta.IFault_Phase.Value);
                    if (tFragDelta.IFault_Phase.Value > 0)
                    { tFragMain.IFault_Phase.Value = Math.Min(tFragMain.IFault_Phase.Value, tFragFinal.IFault_Phase.Value); }
                    if (tFragDelta.IFault_Phase.Value < 0)
                    { tFragMain.IFault_Phase.Value = Math.Max(tFragMain.IFault_Phase.Value, tFragFinal.IFault_Phase.Value); }

                    // Here tContent is set whatever the deltas are, to the VFault_Phase Content of
                    // tFragCopy.
                    tContent = tFragCopy.VFault_Phase;
                    tFragMain.UpdateValue(tContent);
                    break;
                // ZNighPreFault mode ramps ZFault amplitude, phase, real and image plus ITest:
                // five quantities. The polar and rectangular ZFault values are ramped
                // independently, each from its own delta.
                case AnalogOutputModes.ZNighPreFault:

                    tFragMain.ZFault_Amplitude.Value = tFragCopy.ZFault_Amplitude.Value + (rampRatio * tFragDelta.ZFault_Amplitude.Value);
                    if (tFragDelta.ZFault_Amplitude.Value > 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Min(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }
                    if (tFragDelta.ZFault_Amplitude.Value < 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Max(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.ZFault_Real.Value = tFragCopy.ZFault_Real.Value + (rampRatio * tFragDelta.ZFault_Real.Value);
                    if (tFragDelta.ZFault_Real.Value > 0)
                    { tFragMain.ZFault_Real.Value = Math.Min(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }
                    if (tFragDelta.ZFault_Real.Value < 0)
                    { tFragMain.ZFault_Real.Value = Math.Max(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }

                    tFragMain.ZFault_Image.Value = tFragCopy.ZFault_Image.Value + (rampRatio * tFragDelta.ZFault_Image.Value);
                    if (tFragDelta.ZFault_Image.Value > 0)
                    { tFragMain.ZFault_Image.Value = Math.Min(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }
                    if (tFragDelta.ZFault_Image.Value < 0)
                    { tFragMain.ZFault_Image.Value = Math.Max(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }

                    // ITest is ramped in this case and in the ZPercent case only.
                    tFragMain.ITest.Value = tFragCopy.ITest.Value + (rampRatio * tFragDelta.ITest.Value);
                    if (tFragDelta.ITest.Value > 0)
                    { tFragMain.ITest.Value = Math.Min(tFragMain.ITest.Value, tFragFinal.ITest.Value); }
                    if (tFragDelta.ITest.Value < 0)
                    { tFragMain.ITest.Value = Math.Max(tFragMain.ITest.Value, tFragFinal.ITest.Value); }


                    // tContent is set to the copy's ZFault_Real only when the real or image delta
                    // is non-zero. With both zero, UpdateValue receives null even if amplitude or
                    // phase moved.
                    if (tFragDelta.ZFault_Real.Value != 0 || tFragDelta.ZFault_Image.Value != 0)
                    { tContent = tFragCopy.ZFault_Real; }

                    tFragMain.UpdateValue(tContent);
                    break;
                // ZNearFault mode matches ZNighPreFault except that VTest is ramped instead of
                // ITest.
                case AnalogOutputModes.ZNearFault:

                    tFragMain.ZFault_Amplitude.Value = tFragCopy.ZFault_Amplitude.Value + (rampRatio * tFragDelta.ZFault_Amplitude.Value);
                    if (tFragDelta.ZFault_Amplitude.Value > 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Min(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }
                    if (tFragDelta.ZFault_Amplitude.Value < 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Max(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.ZFault_Real.Value = tFragCopy.ZFault_Real.Value + (rampRatio * tFragDelta.ZFault_Real.Value);
                    if (tFragDelta.ZFault_Real.Value > 0)
                    { tFragMain.ZFault_Real.Value = Math.Min(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }
                    if (tFragDelta.ZFault_Real.Value < 0)
                    { tFragMain.ZFault_Real.Value = Math.Max(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }

                    tFragMain.ZFault_Image.Value = tFragCopy.ZFault_Image.Value + (rampRatio * tFragDelta.ZFault_Image.Value);
                    if (tFragDelta.ZFault_Image.Value > 0)
                    { tFragMain.ZFault_Image.Value = Math.Min(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }
                    if (tFragDelta.ZFault_Image.Value < 0)
                    { tFragMain.ZFault_Image.Value = Math.Max(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }

                    // VTest is ramped in this case and in ZPercentForVTest only.
                    tFragMain.VTest.Value = tFragCopy.VTest.Value + (rampRatio * tFragDelta.VTest.Value);
                    if (tFragDelta.VTest.Value > 0)
                    { tFragMain.VTest.Value = Math.Min(tFragMain.VTest.Value, tFragFinal.VTest.Value); }
                    if (tFragDelta.VTest.Value < 0)
                    { tFragMain.VTest.Value = Math.Max(tFragMain.VTest.Value, tFragFinal.VTest.Value); }


                    // Same tContent rule as the ZNighPreFault case.
                    if (tFragDelta.ZFault_Real.Value != 0 || tFragDelta.ZFault_Image.Value != 0)
                    { tContent = tFragCopy.ZFault_Real; }

                    tFragMain.UpdateValue(tContent);
                    break;
                // ZDistanceRelay mode ramps the same four ZFault values plus SIR.
                case AnalogOutputModes.ZDistanceRelay:

                    tFragMain.ZFault_Amplitude.Value = tFragCopy.ZFault_Amplitude.Value + (rampRatio * tFragDelta.ZFault_Amplitude.Value);
                    if (tFragDelta.ZFault_Amplitude.Value > 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Min(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }
                    if (tFragDelta.ZFault_Amplitude.Value < 0)
                    { tFragMain.ZFault_Amplitude.Value = Math.Max(tFragMain.ZFault_Amplitude.Value, tFragFinal.ZFault_Amplitude.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.ZFault_Real.Value = tFragCopy.ZFault_Real.Value + (rampRatio * tFragDelta.ZFault_Real.Value);
                    if (tFragDelta.ZFault_Real.Value > 0)
                    { tFragMain.ZFault_Real.Value = Math.Min(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }
                    if (tFragDelta.ZFault_Real.Value < 0)
                    { tFragMain.ZFault_Real.Value = Math.Max(tFragMain.ZFault_Real.Value, tFragFinal.ZFault_Real.Value); }

                    tFragMain.ZFault_Image.Value = tFragCopy.ZFault_Image.Value + (rampRatio * tFragDelta.ZFault_Image.Value);
                    if (tFragDelta.ZFault_Image.Value > 0)
                    { tFragMain.ZFault_Image.Value = Math.Min(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }
                    if (tFragDelta.ZFault_Image.Value < 0)
                    { tFragMain.ZFault_Image.Value = Math.Max(tFragMain.ZFault_Image.Value, tFragFinal.ZFault_Image.Value); }

                    // SIR is ramped in this case and in ZPercentForDistanceRelay only.
                    tFragMain.SIR.Value = tFragCopy.SIR.Value + (rampRatio * tFragDelta.SIR.Value);
                    if (tFragDelta.SIR.Value > 0)
                    { tFragMain.SIR.Value = Math.Min(tFragMain.SIR.Value, tFragFinal.SIR.Value); }
                    if (tFragDelta.SIR.Value < 0)
                    { tFragMain.SIR.Value = Math.Max(tFragMain.SIR.Value, tFragFinal.SIR.Value); }


                    // The three ZFault cases share this tContent rule and differ only in their
                    // fifth ramped quantity.
                    if (tFragDelta.ZFault_Real.Value != 0 || tFragDelta.ZFault_Image.Value != 0)
                    { tContent = tFragCopy.ZFault_Real; }

                    tFragMain.UpdateValue(tContent);
                    break;
                // ZPercent mode ramps ZPercent, ZFault_Phase and ITest; ZFault amplitude, real and
                // image are left as they are.
                case AnalogOutputModes.ZPercent:

                    tFragMain.ZPercent.Value = tFragCopy.ZPercent.Value + (rampRatio * tFragDelta.ZPercent.Value);
                    if (tFragDelta.ZPercent.Value > 0)
                    { tFragMain.ZPercent.Value = Math.Min(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }
                    if (tFragDelta.ZPercent.Value < 0)
                    { tFragMain.ZPercent.Value = Math.Max(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.ITest.Value = tFragCopy.ITest.Value + (rampRatio * tFragDelta.ITest.Value);
                    if (tFragDelta.ITest.Value > 0)
                    { tFragMain.ITest.Value = Math.Min(tFragMain.ITest.Value, tFragFinal.ITest.Value); }
                    if (tFragDelta.ITest.Value < 0)
                    { tFragMain.ITest.Value = Math.Max(tFragMain.ITest.Value, tFragFinal.ITest.Value); }

                    // tContent is always the copy's ZPercent here, as in the next two cases.
                    tContent = tFragCopy.ZPercent;
                    tFragMain.UpdateValue(tContent);
                    break;

                // ZPercentForVTest differs from ZPercent only by ramping VTest instead of ITest.
                case AnalogOutputModes.ZPercentForVTest:

                    tFragMain.ZPercent.Value = tFragCopy.ZPercent.Value + (rampRatio * tFragDelta.ZPercent.Value);
                    if (tFragDelta.ZPercent.Value > 0)
                    { tFragMain.ZPercent.Value = Math.Min(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }
                    if (tFragDelta.ZPercent.Value < 0)
                    { tFragMain.ZPercent.Value = Math.Max(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.VTest.Value = tFragCopy.VTest.Value + (rampRatio * tFragDelta.VTest.Value);
                    if (tFragDelta.VTest.Value > 0)
                    { tFragMain.VTest.Value = Math.Min(tFragMain.VTest.Value, tFragFinal.VTest.Value); }
                    if (tFragDelta.VTest.Value < 0)
                    { tFragMain.VTest.Value = Math.Max(tFragMain.VTest.Value, tFragFinal.VTest.Value); }

                    tContent = tFragCopy.ZPercent;
                    tFragMain.UpdateValue(tContent);
                    break;
                // ZPercentForDistanceRelay ramps SIR in place of ITest or VTest.
                case AnalogOutputModes.ZPercentForDistanceRelay:

                    tFragMain.ZPercent.Value = tFragCopy.ZPercent.Value + (rampRatio * tFragDelta.ZPercent.Value);
                    if (tFragDelta.ZPercent.Value > 0)
                    { tFragMain.ZPercent.Value = Math.Min(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }
                    if (tFragDelta.ZPercent.Value < 0)
                    { tFragMain.ZPercent.Value = Math.Max(tFragMain.ZPercent.Value, tFragFinal.ZPercent.Value); }

                    tFragMain.ZFault_Phase.Value = tFragCopy.ZFault_Phase.Value + (rampRatio * tFragDelta.ZFault_Phase.Value);
                    if (tFragDelta.ZFault_Phase.Value > 0)
                    { tFragMain.ZFault_Phase.Value = Math.Min(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }
                    if (tFragDelta.ZFault_Phase.Value < 0)
                    { tFragMain.ZFault_Phase.Value = Math.Max(tFragMain.ZFault_Phase.Value, tFragFinal.ZFault_Phase.Value); }

                    tFragMain.SIR.Value = tFragCopy.SIR.Value + (rampRatio * tFragDelta.SIR.Value);
                    if (tFragDelta.SIR.Value > 0)
                    { tFragMain.SIR.Value = Math.Min(tFragMain.SIR.Value, tFragFinal.SIR.Value); }
                    if (tFragDelta.SIR.Value < 0)
                    { tFragMain.SIR.Value = Math.Max(tFragMain.SIR.Value, tFragFinal.SIR.Value); }


                    tContent = tFragCopy.ZPercent;
                    tFragMain.UpdateValue(tContent);
                    break;
                // DiffrentialRelay mode ramps Idiff and IBias; tContent is the copy's Idiff.
                case AnalogOutputModes.DiffrentialRelay:

                    tFragMain.Idiff.Value = tFragCopy.Idiff.Value + (rampRatio * tFragDelta.Idiff.Value);
                    if (tFragDelta.Idiff.Value > 0)
                    { tFragMain.Idiff.Value = Math.Min(tFragMain.Idiff.Value, tFragFinal.Idiff.Value); }
                    if (tFragDelta.Idiff.Value < 0)
                    { tFragMain.Idiff.Value = Math.Max(tFragMain.Idiff.Value, tFragFinal.Idiff.Value); }

                    // IBias is ramped independently of Idiff; a zero IBias delta keeps it at the
                    // copy value while Idiff moves.
                    tFragMain.IBias.Value = tFragCopy.IBias.Value + (rampRatio * tFragDelta.IBias.Value);
                    if (tFragDelta.IBias.Value > 0)
                    { tFragMain.IBias.Value = Math.Min(tFragMain.IBias.Value, tFragFinal.IBias.Value); }
                    if (tFragDelta.IBias.Value < 0)
                    { tFragMain.IBias.Value = Math.Max(tFragMain.IBias.Value, tFragFinal.IBias.Value); }

                    tContent = tFragCopy.Idiff;
                    tFragMain.UpdateValue(tContent);
                    break;
                // DirectionalOvercurrent mode ramps ITestOvercurrent, DirectionalAngle and
                // VoltageOvercurrent; tContent is the copy's ITestOvercurrent.
                case AnalogOutputModes.DirectionalOvercurrent:

                    tFragMain.ITestOvercurrent.Value = tFragCopy.ITestOvercurrent.Value + (rampRatio * tFragDelta.ITestOvercurrent.Value);
                    if (tFragDelta.ITestOvercurrent.Value > 0)
                    { tFragMain.ITestOvercurrent.Value = Math.Min(tFragMain.ITestOvercurrent.Value, tFragFinal.ITestOvercurrent.Value); }
                    if (tFragDelta.ITestOvercurrent.Value < 0)
                    { tFragMain.ITestOvercurrent.Value = Math.Max(tFragMain.ITestOvercurrent.Value, tFragFinal.ITestOvercurrent.Value); }

                    // DirectionalAngle is treated as a plain number. Example: copy 30, delta 5 and
                    // rampRatio 4 give 50, which a final of 45 caps to 45.
                    tFragMain.DirectionalAngle.Value = tFragCopy.DirectionalAngle.Value + (rampRatio * tFragDelta.DirectionalAngle.Value);
                    if (tFragDelta.DirectionalAngle.Value > 0)
                    { tFragMain.DirectionalAngle.Value = Math.Min(tFragMain.DirectionalAngle.Value, tFragFinal.DirectionalAngle.Value); }
                    if (tFragDelta.DirectionalAngle.Value < 0)
                    { tFragMain.DirectionalAngle.Value = Math.Max(tFragMain.DirectionalAngle.Value, tFragFinal.DirectionalAngle.Value); }

                    tFragMain.VoltageOvercurrent.Value = tFragCopy.VoltageOvercurrent.Value + (rampRatio * tFragDelta.VoltageOvercurrent.Value);
                    if (tFragDelta.VoltageOvercurrent.Value > 0)
                    { tFragMain.VoltageOvercurrent.Value = Math.Min(tFragMain.VoltageOvercurrent.Value, tFragFinal.VoltageOvercurrent.Value); }
                    if (tFragDelta.VoltageOvercurrent.Value < 0)
                    { tFragMain.VoltageOvercurrent.Value = Math.Max(tFragMain.VoltageOvercurrent.Value, tFragFinal.VoltageOvercurrent.Value); }

                    tContent = tFragCopy.ITestOvercurrent;
                    tFragMain.UpdateValue(tContent);
                    break;
            }

            // Runs after the switch for every mode, including modes with no case, and acts on the
            // same FragMain object that tFragMain refers to, so it sees every value written above.
            TestNear.FrameList[i].FragMain.UpdateRealImaginaryOfDTBLMain();

            // FindAll built these lists, so clearing them leaves TestNear.ResultDataList and its
            // records untouched.
            frameData?.Clear();
            frameData = null;
            nextFrameData?.Clear();
            nextFrameData = null;
            tContent = null;
            // Setting the locals to null drops only these references; FrameList[i] keeps its
            // fragment objects and the values written into FragMain.
            tFragMain = null;
            tFragCopy = null;
            tFragDelta = null;
            tFragFinal = null;
        }

    }
}
