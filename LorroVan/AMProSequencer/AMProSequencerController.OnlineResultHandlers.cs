/*
 * Processes each new online result from the device while a sequenced test runs, then refreshes the
 * live views and any test-specific readings. It first tracks which frame the newest result belongs
 * to. It then updates ramp, tracking and binary-input values for every frame up to that one. Next
 * it runs the live check that matches the active template: transformer winding resistance with a
 * sliding stability window, CT excitation ratio and RDC, circuit-breaker minimum-voltage
 * assessments and trigger, or overcurrent quick-test trip-time deviations. State shared across
 * calls includes CurrentFrameIndex, the rctAct window and the dateTimeRctAct timestamp. Smaller
 * handlers refresh graph visibility, and New maps the sequencer test type onto a template type
 * after the base setup.
 */
using System;
using System.Linq;
using System.Data;
using ZedGraph;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.TransformerTest;
using QuareLia.Extra;
using LorroVan.General;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        public override void OnOnlineOnlineTestResultChange()
        {
            // isIndexChange records whether the newest result moved to another frame. The matching
            // controller-changed event is raised only at the very end, after every per-type
            // evaluation below has run.
            bool isIndexChange = false;
            if (CurrentFrameIndex != TestNear.ResultDataList.Last().FrameNumber)
            {
                CurrentFrameIndex = TestNear.ResultDataList.Last().FrameNumber;
                isIndexChange = true;
            }

            int currentFrame = TestNear.ResultDataList.Last().FrameNumber;

            int repettion = TestNear.ResultDataList.Last().RepetitionNumber;
            // A repetition number of 10000 or more is not used. The previous entry's repetition is
            // taken instead; with a single result, its own number is kept.
            if (repettion >= 10000 && TestNear.ResultDataList.Count >= 2)
            {
                // Example: if the last result carries 10000 and the one before it carries 3, then
                // 3 is used for the ramp and tracking calculations below.
                repettion = TestNear.ResultDataList[TestNear.ResultDataList.Count - 2].RepetitionNumber;
            }

            UpdateMeasurementViewResults();

            // Walks frames 0 through the current frame inclusive. A frame is recalculated while
            // FrameCalculationEnd is false. For example, when results move from frame 2 to frame
            // 3, frame 2 gets one final pass here and is then closed, so later results skip it.
            for (int i = 0; i < currentFrame + 1; i++)
            {
                //گام
                if (TestNear.FrameList[i].Type == FrameType.StepRamp ||
                    TestNear.FrameList[i].Type == FrameType.StepRamp)
                {
                    if (!TestNear.FrameList[i].FrameCalculationEnd)
                    {
                        CalculateRampValueForOnlineShow(repettion, i);
                        TestNear.FrameList[i].NeedToRefreshState = true;
                    }
                }
                else if (TestNear.FrameList[i].Type == FrameType.Tracking)
                {
                    if (!TestNear.FrameList[i].FrameCalculationEnd)
                    {
                        CalculateZTrackingValueForOnlineShow(repettion, i);
                        TestNear.FrameList[i].NeedToRefreshState = true;
                    }
                }

                // Binary-input times are not shown when StaticOutput is set, but the frame is
                // still closed below once it is no longer current.
                if (!TestNear.FrameList[i].FrameCalculationEnd && !StaticOutput)
                {
                    ShowBinaryInputTime(i);
                    TestNear.FrameList[i].NeedToRefreshBinaryInState = true;
                }

                // The current frame stays open so that later results keep refreshing it; only
                // frames already passed are closed.
                if (i != currentFrame && !TestNear.FrameList[i].FrameCalculationEnd)
                {
                    TestNear.FrameList[i].FrameCalculationEnd = true;
                }
            }

            LoadMagneticCursor();
            UpdateGraphVisibility();

            // The winding-resistance reading runs at most once per second: dateTimeRctAct must be
            // at least one second old. The instrument-row index and the data-table row it points
            // to must also both be in range.
            if (TestNear.ResultDataList.Count()>0&& TestTemplate.TemplateType == TestTemplateTypes.TransformerTest && TestTemplate.TransTest.TransTestType == TransformerTestTypes.WindingResistance &&
                dateTimeRctAct.AddSeconds(1) <= DateTime.Now && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows
                && TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows.Count > SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows])
            {
                // bin keeps this initial value unless some binary input's contact target matches
                // below.
                Complex bin = new Complex(0d, 0d, 1);
                // Readings are taken only while the newest result is in frame 0 or 1.
                if (TestNear.ResultDataList.Last().FrameNumber < 2)
                {
                    _BaseFrag tmpFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                    // All signals are sampled 0.01 s before the actual elapsed time. The same
                    // instant feeds the Time value and the DeviationTime check further down.
                    CalculateValueOfAllParametersOfFragByTime(tmpFrag, TotalTimeActual - 0.01, BothRMSINS.INS, false, 0, false, false, "None", false);

                    // The row is chosen through SelectedInstrumentRows at
                    // CurrentRowIndexOfSelectedInstrumentRows. Its Result cell is cast to the
                    // winding-resistance result, and each value is written to both that result and
                    // the template.
                    DataRow dr = TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[this.SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]];
                    Transformer_WindingResistance_Result currentResult = dr[colTransWindingDataTable.Result.ToString()] as Transformer_WindingResistance_Result;

                    // Example: TotalTimeActual 12.46 gives 12.45, which rounds to 12 s.
                    currentResult.Time.Value = TestTemplate.TransTest.WindingResistance.Time.Value = Math.Round(TotalTimeActual - 0.01, 0);

                    // The loop does not stop at the first match, so if several inputs target
                    // TrPrimWinding2Binary1, the last one wins.
                    for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount; i++)
                    {
                        if (HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.TrPrimWinding2Binary1)
                        {
                            bin = tmpFrag.Binary[i];
                        }
                    }

                    // Voltage comes from the matched binary input in U1, U2 or U3 mode, and from
                    // Bin10 in any other mode.
                    currentResult.VDC.Value = TestTemplate.TransTest.WindingResistance.VDC.Value =
                        (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.U1 ||
                        TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.U2 ||
                        TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.U3) ?
                        bin.Magnitude : tmpFrag.Bin10.Magnitude;

                    // Current comes from the Ia1 amplitude in Ia1 mode, and from Bin9 otherwise.
                    currentResult.IDC.Value = TestTemplate.TransTest.WindingResistance.IDC.Value =
                        (TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.Ia1)?
                        tmpFrag.Temp_Ia1_Amplitude_Actual.Value :tmpFrag.Bin9.Magnitude;
                    // Ract is computed as VDC divided by IDC. Example: 2 V over 10 A gives 0.2.
                    // Rcorr then scales Ract by the temperature correction factor: the plain
                    // factor for side "HV", and the _W2 factor for any other side.
                    currentResult.Ract.Value= TestTemplate.TransTest.WindingResistance.Ract.Value =
                        TestTemplate.TransTest.WindingResistance.VDC.Value / TestTemplate.TransTest.WindingResistance.IDC.Value;
                    if (currentResult.Side.ToString() == "HV")
                    {
                        currentResult.Rcorr.Value = TestTemplate.TransTest.WindingResistance.Rcorr.Value =
                            TestTemplate.TransTest.WindingResistance.Ract.Value *
                        TestTemplate.TransTest.TestObject.CorrectionFactorTemp.Value;
                    }
                    else
                    {
                        currentResult. Rcorr.Value= TestTemplate.TransTest.WindingResistance.Rcorr.Value =
                            TestTemplate.TransTest.WindingResistance.Ract.Value *
                        TestTemplate.TransTest.TestObject.CorrectionFactorTemp_W2.Value;
                    }

                    TestTemplate.TransTest.WindingResistance.Rdev.Value = 1e16;
                    // rctAct is a sliding window of at most StableTime readings. When it is full,
                    // the oldest reading is dropped before the new one is added. The Count > 0
                    // test prevents RemoveAt on an empty list when StableTime is 0 or less.
                    if (rctAct.Count >= TestTemplate.TransTest.WindingResistance.StableTime.Value &&
                        rctAct.Count > 0)
                    {
                        rctAct.RemoveAt(0);
                    }
                    rctAct.Add(TestTemplate.TransTest.WindingResistance.Ract.Value);
                    // Triggers once the window is full, its spread (max - min) / min is below
                    // Deviation percent, and DeviationTime has elapsed. Example: readings 1.00 to
                    // 1.01 give 0.01, which triggers when Deviation is 2 (that is, 0.02).
                    if (rctAct.Count >= TestTemplate.TransTest.WindingResistance.StableTime.Value && ((rctAct.Max() - rctAct.Min()) / rctAct.Min()) < TestTemplate.TransTest.WindingResistance.Deviation.Value / 100
                        && TestTemplate.TransTest.WindingResistance.DeviationTime.Value <= TotalTimeActual - 0.01)
                    {
                        SendKeyTrigger();
                    }

                    // Error shows the same spread as a percentage, for example 1.0 for the
                    // readings above. It stays at 1e16 until the window holds StableTime readings.
                    if (rctAct.Count >= TestTemplate.TransTest.WindingResistance.StableTime.Value)
                    {
                        currentResult.Error.Value = TestTemplate.TransTest.WindingResistance.Error.Value = (rctAct.Max() - rctAct.Min()) / rctAct.Min() * 100;
                    }
                    else
                    {
                        currentResult.Error.Value= TestTemplate.TransTest.WindingResistance.Error.Value = 1e16;
                    }

                    // The timestamp is reset only after a reading is taken. The one-second gate
                    // for the CB minimum-voltage branch below reads this same timestamp.
                    dateTimeRctAct = DateTime.Now;

                }

            }

            if (TestTemplate.TemplateType == TestTemplateTypes.CT1 && TestTemplate.CTtest.CTTestType == CTTestTypes.Excitation)
            {
                // The turn ratio is computed once. After NTurn becomes non-zero, this block no
                // longer runs. It needs frame 5 to be reached and the summed durations of frames 0
                // to 4 to have elapsed.
                if (TestNear.ResultDataList.Last().FrameNumber >= 5 && TestTemplate.CTtest.ExcitationTest.ISRatioTable &&
                    TestTemplate.CTtest.ExcitationTest.NTurn == 0)
                {
                    double firstFramesDuration = 0f;
                    for (int i = 0; i <= 4; i++)
                        firstFramesDuration += TestNear.TimeArray[i];
                    if (TotalTimeActual >= firstFramesDuration)
                    {
                        // Signal index 9 and the calibration table give a numerator and a
                        // denominator. NTurn is set to their ratio.
                        Excitaion_Ratio_V(9, TestTemplate.CTtest.ExcitationTest.ISRatioTable_Calibration, out double dentoRe,
                            out double numRe);
                        TestTemplate.CTtest.ExcitationTest.NTurn = numRe / dentoRe;
                    }
                }
                // RDC is also computed only while it is still 0. With the ratio table the run must
                // pass frames 0 to 6 (frame 7 reached); without it, frames 0 to 2 (frame 3
                // reached).
                if (TestTemplate.CTtest.ExcitationTest.RDC == 0 && TestTemplate.CTtest.ExcitationTest.ISRDC)
                {
                    if (
                        (TestTemplate.CTtest.ExcitationTest.ISRatioTable == false &&
                         TestNear.ResultDataList.Last().FrameNumber >= 3) ||
                        (TestTemplate.CTtest.ExcitationTest.ISRatioTable == true &&
                         TestNear.ResultDataList.Last().FrameNumber >= 7)
                    )
                    {
                        double firstFramesDuration = 0;
                        int lastFrameIndex = TestTemplate.CTtest.ExcitationTest.ISRatioTable ? 6 : 2;
                        for (int i = 0; i <= lastFrameIndex; i++)
                            firstFramesDuration += TestNear.TimeArray[i];
                        if (TotalTimeActual >= firstFramesDuration)
                        {
                            CalculateRDC();
                        }
                    }
                }
            }
            // This branch shares the once-per-second gate with the winding-resistance reading, but
            // it never updates dateTimeRctAct itself.
            if (TestTemplate.TemplateType == TestTemplateTypes.CBTest && TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB && dateTimeRctAct.AddSeconds(1) <= DateTime.Now)
            {
                // Cross and DCG checks run only during frame 0, and only for selections 7 and 5.
                if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 7 || TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 5)
                {
                    if (TestNear.ResultDataList.Last().FrameNumber == 0)
                    {
                        if (TestTemplate.CBtest.MinimumVoltage.Corresponding_Check)
                        {
                            SignalResult signal = CalculatePointByTimeAnySignal(SignalViewCalculateType.TwoMeasurement, -1, 9, BothRMSINS.INS, false, TotalTimeActual, 0);
                            TestTemplate.CBtest.MinimumVoltage.Corresponding_VdropDev = signal.Value;
                            // Cross assessment fails when the measured drop is at or above
                            // Corresponding_Vdrop.
                            if (signal.Value >= TestTemplate.CBtest.MinimumVoltage.Corresponding_Vdrop)
                            {
                                TestTemplate.CBtest.MinimumVoltage.Cross_Assessment = EnumExtentions.GetDescription(TestState.Failed, 0);
                            }
                            else
                            {
                                TestTemplate.CBtest.MinimumVoltage.Cross_Assessment = EnumExtentions.GetDescription(TestState.Passed, 0);
                            }
                        }
                        if (TestTemplate.CBtest.MinimumVoltage.DCG_Check)
                        {
                            SignalResult signalResult1 = CalculatePointByTimeAnySignal(SignalViewCalculateType.TwoMeasurement, -1, 6, BothRMSINS.INS, false, TotalTimeActual, 0);
                            SignalResult signalResult2 = CalculatePointByTimeAnySignal(SignalViewCalculateType.TwoMeasurement, -1, 7, BothRMSINS.INS, false, TotalTimeActual, 0);

                            TestTemplate.CBtest.MinimumVoltage.DCG_Vplus = signalResult2.Value;
                            // Deviations are percentages from DCG_Vnom. Example: 115 V against 110
                            // V gives about 4.55. The negative value is taken as an absolute value
                            // first, and either deviation beyond DCG_Tol fails the assessment.
                            TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev = ((signalResult2.Value / TestTemplate.CBtest.MinimumVoltage.DCG_Vnom) - 1) * 100;

                            TestTemplate.CBtest.MinimumVoltage.DCG_Vnegetive = signalResult1.Value;
                            TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev = ((Math.Abs(signalResult1.Value) / TestTemplate.CBtest.MinimumVoltage.DCG_Vnom) - 1) * 100;

                            if (Math.Abs(TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev) > TestTemplate.CBtest.MinimumVoltage.DCG_Tol ||
                                     Math.Abs(TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev) > TestTemplate.CBtest.MinimumVoltage.DCG_Tol)
                            {
                                TestTemplate.CBtest.MinimumVoltage.DCG_Assessment = EnumExtentions.GetDescription(TestState.Failed, 0);
                            }
                            else
                            {
                                TestTemplate.CBtest.MinimumVoltage.DCG_Assessment = EnumExtentions.GetDescription(TestState.Passed, 0);
                            }
                        }
                    }
                }
                if (TestTemplate.CBtest.MinimumVoltage.SC_Check)
                {
                    // SC_Ract is the ratio of the two sampled signals. Selection 7 evaluates it in
                    // frame 1 and fails below SC_Rref; selection 6 evaluates it in frame 0 and
                    // fails above SC_Rref.
                    if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 7)
                    {
                        if (TestNear.ResultDataList.Last().FrameNumber == 1)
                        {
                            SignalResult signalResult1 = CalculatePointByTimeAnySignal(SignalViewCalculateType.U1U2U3, 0, -1, BothRMSINS.INS, false, TotalTimeActual, 0);
                            SignalResult signalResult2 = CalculatePointByTimeAnySignal(SignalViewCalculateType.U1U2U3, 12, -1, BothRMSINS.INS, false, TotalTimeActual, 0);
                            TestTemplate.CBtest.MinimumVoltage.SC_Ract = signalResult1.Value / signalResult2.Value;
                            if (TestTemplate.CBtest.MinimumVoltage.SC_Ract < TestTemplate.CBtest.MinimumVoltage.SC_Rref)
                            {
                                TestTemplate.CBtest.MinimumVoltage.SC_Assessment = EnumExtentions.GetDescription(TestState.Failed, 0);
                            }
                            else
                            {
                                TestTemplate.CBtest.MinimumVoltage.SC_Assessment = EnumExtentions.GetDescription(TestState.Passed, 0);
                            }
                        }
                    }
                    else if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 6)
                    {
                        if (TestNear.ResultDataList.Last().FrameNumber == 0)
                        {
                            SignalResult signalResult1 = CalculatePointByTimeAnySignal(SignalViewCalculateType.U1U2U3, 0, -1, BothRMSINS.INS, false, TotalTimeActual, 0);
                            SignalResult signalResult2 = CalculatePointByTimeAnySignal(SignalViewCalculateType.U1U2U3, 12, -1, BothRMSINS.INS, false, TotalTimeActual, 0);
                            TestTemplate.CBtest.MinimumVoltage.SC_Ract = signalResult1.Value / signalResult2.Value;
                            if (TestTemplate.CBtest.MinimumVoltage.SC_Ract > TestTemplate.CBtest.MinimumVoltage.SC_Rref)
                            {
                                TestTemplate.CBtest.MinimumVoltage.SC_Assessment = EnumExtentions.GetDescription(TestState.Failed, 0);
                            }
                            else
                            {
                                TestTemplate.CBtest.MinimumVoltage.SC_Assessment = EnumExtentions.GetDescription(TestState.Passed, 0);
                            }
                        }
                    }
                }
                // The trigger is sent once CalculateTimeHaveCurrentAndVoltage finds a cycle
                // without coil current. The frame checked depends on the selection: frame 2 for 7,
                // frame 1 for 6 and 5, frame 0 for 4.
                if (TestTemplate.CBtest.MinimumVoltage.CBTrigger == CB_MinVoltage_Trigger.Yes)
                {
                    if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 7)
                    {
                        if (TestNear.ResultDataList.Last().FrameNumber == 2 && CalculateTimeHaveCurrentAndVoltage() != -1)
                        {
                            SendKeyTrigger();
                        }
                    }
                    else if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 6
                           || TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 5)
                    {
                        if (TestNear.ResultDataList.Last().FrameNumber == 1 && CalculateTimeHaveCurrentAndVoltage() != -1)
                        {
                            SendKeyTrigger();
                        }
                    }
                    else if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 4)
                    {
                        if (TestNear.ResultDataList.Last().FrameNumber == 0 && CalculateTimeHaveCurrentAndVoltage() != -1)
                        {
                            SendKeyTrigger();
                        }
                    }
                }
            }
            if (TestTemplate.TemplateType == TestTemplateTypes.OvercurrentTest)
            {
                // IntStep chooses which quick-test stage is evaluated. Step 2 does nothing.
                var index = TestTemplate.QuickTest.IntStep;
                switch (index)
                {
                    case 2:
                        break;
                    case 3:
                        // The trip text of frame 0 is split into lines, and the second-to-last
                        // line is read as time:state. Example: "0.5:0\n1.02#:1\n" gives "1.02#:1",
                        // so the time is "1.02" and the state is "1".
                        var splitLinestudyFirst = TestNear.FrameList[0].TripTimeValue[0].Split('\n');
                        if (splitLinestudyFirst.Length > 1 && splitLinestudyFirst[splitLinestudyFirst.Length - 2].Contains(':'))
                        {
                            var timeAndState = splitLinestudyFirst[splitLinestudyFirst.Length - 2].Split(':');
                            // A state of "0" means no result is taken; any other state records the
                            // time.
                            if (timeAndState.Length > 1 && timeAndState[1].Trim() != "0")
                            {
                                // The characters '#', '@' and '&' are stripped from the time text
                                // before it is stored and parsed.
                                string currentExtractTime = timeAndState[0].Replace("#", "").Replace("@", "").Replace("&", "");
                                TestTemplate.QuickTest.TimeIn2.SText = currentExtractTime;
                                TestTemplate.QuickTest.CalcInomOvercurrent(TestTemplate.QuickTest.TypeOvercurrent.ToString(), 2, TestTemplate.QuickTest.Is.Value);
                                var res1 = Utilities.ValueFromContentString(currentExtractTime, FormatTypes.Time, GlobalSetting, IsRelative);
                                // InomOC is recalculated for stage 2 just before use. The
                                // deviation is a percentage: a measured 1.05 against 1.00 gives 5.
                                TestTemplate.QuickTest.DevTimeIn2.Value = (res1 / TestTemplate.QuickTest.InomOC.Value - 1) * 100;

                            }
                        }
                        break;
                    case 5:
                        var splitRestraining = TestNear.FrameList[0].TripTimeValue[0].Split('\n');
                        if (splitRestraining.Length > 1 && splitRestraining[splitRestraining.Length - 2].Contains(':'))
                        {
                            var timeAndState = splitRestraining[splitRestraining.Length - 2].Split(':');
                            if (timeAndState.Length > 1 && timeAndState[1].Trim() != "0")
                            {
                                var currentExtractTime = timeAndState[0].Replace("#", "").Replace("@", "").Replace("&", "");
                                TestTemplate.QuickTest.TimeIn4.SText = currentExtractTime;
                                TestTemplate.QuickTest.CalcInomOvercurrent(TestTemplate.QuickTest.TypeOvercurrent.ToString(), 4, TestTemplate.QuickTest.Is.Value);
                                var res1 = Utilities.ValueFromContentString(currentExtractTime, FormatTypes.Time, GlobalSetting, IsRelative);
                                TestTemplate.QuickTest.DevTimeIn4.Value = (res1 / TestTemplate.QuickTest.InomOC.Value - 1) * 100;

                                // When Iins is 0, the test ends after stage 4 is recorded.
                                if (TestTemplate.QuickTest.Iins.Value == 0)
                                {
                                    StopTest();
                                }
                            }
                        }
                        break;
                    case 7:
                        var splitHighset = TestNear.FrameList[0].TripTimeValue[0].Split('\n');
                        if (splitHighset.Length > 1 && splitHighset[splitHighset.Length - 2].Contains(':'))
                        {
                            var timeAndState = splitHighset[splitHighset.Length - 2].Split(':');
                            if (timeAndState.Length > 1 && timeAndState[1].Trim() != "0")
                            {
                                var currentExtractTime = timeAndState[0].Replace("#", "").Replace("@", "").Replace("&", "");
                                TestTemplate.QuickTest.TimeHighSet.SText = currentExtractTime;
                                var res1 = Utilities.ValueFromContentString(currentExtractTime, FormatTypes.Time, GlobalSetting, IsRelative);
                                // The high-set deviation uses IinsTime as its reference. Any
                                // recorded high-set trip ends the test.
                                TestTemplate.QuickTest.DevTimeHighSet.Value = (res1 / TestTemplate.QuickTest.IinsTime.Value - 1) * 100;
                                StopTest();
                            }
                        }
                        break;
                }
            }
            if (isIndexChange == true)
            {
                this.OnControllerChanged(new OnControllerChangeEventArgs
                {
                    Type = ControllerChangeTypes.f01_Abstract_IndexChangeByOnlineTestResultByDevice
                });
            }
        }
        /// <summary>
        /// Returns the index of the first elapsed cycle whose opening window shows no coil current,
        /// or -1 if none does. Each cycle lasts ResetTime + DeltaT, starts at cycleStart, and opens
        /// with a DeltaT window.
        /// </summary>
        private int CalculateTimeHaveCurrentAndVoltage()
        {
            double time = TestTemplate.CBtest.MinimumVoltage.ResetTime;
            double dt = TestTemplate.CBtest.MinimumVoltage.DeltaT;
            double minCoilCurrent = TestTemplate.CBtest.MinimumVoltage.MinCoilCurrent;
            SignalResult res = new SignalResult();
            int cycleCount = 0;
            // This call runs before TimeArray is read for cycleStart below.
            CalculateTimeArrayAndStartTimeForCurrentState(true);
            double cycleStart = 0;
            // cycleStart is the start of the cycling phase: 0 for selection 4, after frame 0 for 5 and 6,
            // and after frames 0 and 1 for 7.
            if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 4)
            {
                cycleStart = 0;
            }
            else if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 5 ||
                TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 6)
            {
                cycleStart = TestNear.TimeArray[0];
            }
            else if (TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox == 7)
            {
                cycleStart = TestNear.TimeArray[0] + TestNear.TimeArray[1];
            }
            // Counts whole elapsed cycles, plus the current cycle if its opening window has fully
            // passed. Example: period 1.0, dt 0.1, elapsed 2.15 gives 2, and since 2.1 < 2.15 the
            // result is 3. An elapsed time of 2.05 stays at 2.
            cycleCount = (int)((TotalTimeActual - cycleStart) / (time + dt));
            if (cycleCount * (time + dt) + dt < TotalTimeActual - cycleStart)
                cycleCount++;
            for (int i = 0; i < cycleCount; i++)
            {
                bool hasCurrent = false;
                // Scans the window in 1 ms steps and stops at the first sample above
                // MinCoilCurrent. A dt of 0.1 means up to 100 samples per cycle.
                for (double pos = 0f; pos < dt && hasCurrent == false; pos += 0.001)
                {
                    res = CalculatePointByTimeAnySignal(SignalViewCalculateType.U1U2U3, 12, -1, BothRMSINS.INS,
                                    false, cycleStart + (i * (time + dt)) + pos, 0);
                    if (res.Value > minCoilCurrent)
                        hasCurrent = true;
                }
                if (hasCurrent == false)
                {
                    // The first cycle with no current returns at once, so later cycles are not
                    // examined.
                    return i;
                }
            }
            return -1;

        }

        public override void OnStopChange()
        {
            UpdateGraphVisibility();
        }

        public override void OnRelativeAbsolutePrimarySecondaryChange()
        {
            // Ramp test info is recalculated for every frame only when no test is running and no
            // result is ready. Graph visibility is refreshed in every case.
            if (!this.IsTestRunning && !this.IsResultReady)
            {
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    CalculateTestInfoByFrameIndexAndExtraDataForRamps(i);
                }
            }
            UpdateGraphVisibility();
        }

        public override void OnTimeCycleChange()
        {
            UpdateGraphVisibility();
        }

        public override void New(NewArgumentParameters newArgument, bool disposeOldObjects = true)
        {
            // The base call runs first, and TestNear and TestTemplate are read only after it.
            base.New(newArgument, disposeOldObjects);
            TestType = sequencerTestTypes;
            switch (TestType)
            {
                // Meter changes the type of frame 0 instead of setting a template type. Types not
                // listed here get neither a template change nor the report-setting initialisation.
                case SequencerTestTypes.Meter:
                    TestNear.FrameList[0].ChangeType(FrameType.Normal);
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.CT:
                    TestTemplate.TemplateType = TestTemplateTypes.CT1;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.CB:
                    TestTemplate.TemplateType = TestTemplateTypes.CBTest;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.BushingPower:
                    TestTemplate.TemplateType = TestTemplateTypes.PowerFactorBushing;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.TRANS:
                    TestTemplate.TemplateType = TestTemplateTypes.TransformerTest;
                    this.InitReportSettingOfOtherTestTypes();
                    break;


                case SequencerTestTypes.OneWate1Phase:
                    TestTemplate.TemplateType = TestTemplateTypes.FreeAngleTest;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.Overvoltage:
                    TestTemplate.TemplateType = TestTemplateTypes.O_Voltage;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.Relay:
                    TestTemplate.TemplateType = TestTemplateTypes.Relay;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.Distance:
                    TestTemplate.TemplateType = TestTemplateTypes.Distance;
                    this.InitReportSettingOfOtherTestTypes();
                    break;

                case SequencerTestTypes.Overcurrent:
                    TestTemplate.TemplateType = TestTemplateTypes.OvercurrentTest;
                    this.InitReportSettingOfOtherTestTypes();
                    break;
                case SequencerTestTypes.PowerDirectional:
                    TestTemplate.TemplateType = TestTemplateTypes.PowerDirectional;
                    this.InitReportSettingOfOtherTestTypes();
                    break;
            }
        }
    }
}
