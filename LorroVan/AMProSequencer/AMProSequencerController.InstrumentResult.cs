using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.CTTest;
using static QuareLia.DataManager.CVTTest;
using static QuareLia.DataManager.TransformerTest;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// Works out the result of the instrument test that has just run (or was loaded with its
        /// results) and grades it: CB timing from the contact changes, CT ratio/polarity,
        /// excitation and ratio table, CVT ratio/polarity and transformer turns ratio of the
        /// selected row, transformer magnetic balance, CB contact resistance and minimum voltage.
        /// </summary>
        public void CalculateTestResultOfInstrument()
        {
            switch (TestTemplate.TemplateType)
            {
                case TestTemplateTypes.CBTest:
                    switch (TestTemplate.CBtest.CBTestType)
                    {
                        case CBTestTypes.TimeTest:
                            CalculateCBTimingResult();
                            break;
                        case CBTestTypes.ContactResistance:
                            CalculateCBContactResistanceResult();
                            break;
                        case CBTestTypes.MinVoltageCB:
                            CalculateCBMinimumVoltageResult();
                            break;
                    }
                    break;
                case TestTemplateTypes.CTTest:
                    switch (TestTemplate.CTtest.CTTestType)
                    {
                        case CTTestTypes.RatioAndPolarity_WithVoltage:
                            CTAssessment_WithVoltage();
                            break;
                        case CTTestTypes.RatioAndPolarity_WithCurrent:
                            CTAssessment_WithCurrent();
                            break;
                        case CTTestTypes.Excitation:
                            CTAssessment_Excitaion();
                            // The ratio table is worked out from the excitation run when it was
                            // part of it.
                            if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                                CalculateTestResultRatioTable();
                            break;
                    }
                    break;
                case TestTemplateTypes.CVTTest:
                    if (TestTemplate.CVTtest.CVTTestType == CVTTestTypes.Ratio_and_Polarity && SelectedInstrumentRows != null && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
                    {
                        var data = TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result;
                        if (data != null)
                            CVTAssessment(data);
                    }
                    break;
                case TestTemplateTypes.TransformerTest:
                    if (TestTemplate.TransTest.TransTestType == TransformerTestTypes.MagneticBalance)
                        MB_ClacAfterEndTest();
                    else if (TestTemplate.TransTest.TransTestType == TransformerTestTypes.TurnsRatioAndVectorGroup && SelectedInstrumentRows != null && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
                        AssessTTRRow(SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]);
                    break;
            }
        }

        /// <summary>
        /// Grades one turns-ratio row. A three-phase transformer is graded with the three rows of
        /// the same tap (phases A, B and C in table order).
        /// </summary>
        private void AssessTTRRow(int index)
        {
            DataTable table = TestTemplate.TransTest.TTR.dt_TTR;
            var data = table.Rows[index][colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;
            if (data == null)
                return;
            if (TestTemplate.TransTest.TestObject.SinglePhase)
            {
                TTRAssessment(index, index, index, index, data);
                return;
            }
            string tap = table.Rows[index][colTransTTRDataTable.colTapNo.ToString()].ToString();
            List<int> rowsOfTap = new List<int>();
            for (int i = 0; i < table.Rows.Count && rowsOfTap.Count < 3; i++)
                if (table.Rows[i][colTransTTRDataTable.colTapNo.ToString()].ToString() == tap)
                    rowsOfTap.Add(i);
            if (rowsOfTap.Count == 3)
                TTRAssessment(index, rowsOfTap[0], rowsOfTap[1], rowsOfTap[2], data);
        }

        #region CB timing
        /// <summary>
        /// Value the CB timing results hold for a time that was not measured (shown as "na").
        /// </summary>
        private const double CBTimingNotMeasured = 1e6;

        /// <summary>
        /// Binary inputs wired to the main contacts L1, L2 and L3 by InsertCBTest.
        /// </summary>
        private static readonly int[] CBTimingContactInputs = { 0, 2, 4 };

        /// <summary>
        /// Fills the five result series of the CB timing test (phase A, B, C and the spread
        /// between them, in seconds) from the contact changes of the current repetition.
        /// Operation times are counted from the command that causes them, O-C and C-O times from
        /// the contact change of the operation before. Series 1 is the first operation; for O-C-O
        /// series 2 is the close, 3 the O-C time, 4 the second open and 5 the C-O time.
        /// </summary>
        private void CalculateCBTimingResult()
        {
            CBTest.CB_TimingTest timing = TestTemplate.CBtest.TimingTest;
            for (int serie = 1; serie <= 5; serie++)
                SetCBTimingSerie(timing, serie, null);

            List<TestResultData> results = CalculateCurrentRepetionNumberResultList();
            if (results.Count == 0)
                return;

            // Change times (s from the test start) of each main contact.
            List<double>[] changes = new List<double>[CBTimingContactInputs.Length];
            for (int phase = 0; phase < CBTimingContactInputs.Length; phase++)
            {
                changes[phase] = new List<double>();
                int lastValue = results[0].TripValues[CBTimingContactInputs[phase]];
                foreach (TestResultData result in results)
                {
                    int value = result.TripValues[CBTimingContactInputs[phase]];
                    if (value != lastValue)
                    {
                        changes[phase].Add(result.TotalTime / MathConst.Pow_10_4);
                        lastValue = value;
                    }
                }
            }

            // Command times (s); template times are in ms.
            switch (timing.Situation)
            {
                case CBTimingSituation.Open:
                    SetCBTimingSerie(timing, 1, OperationTimes(changes, 0, timing.CB_O_PreTime / 1000));
                    break;
                case CBTimingSituation.Close:
                    SetCBTimingSerie(timing, 1, OperationTimes(changes, 0, timing.CB_C_PreTime / 1000));
                    break;
                case CBTimingSituation.Open_Close:
                    SetCBTimingSerie(timing, 1, OperationTimes(changes, 0, timing.CB_OC_PreTime / 1000));
                    SetCBTimingSerie(timing, 2, TimesBetweenChanges(changes, 0, 1));
                    break;
                case CBTimingSituation.Close_Open:
                    SetCBTimingSerie(timing, 1, OperationTimes(changes, 0, timing.CB_CO_PreTime / 1000));
                    SetCBTimingSerie(timing, 2, TimesBetweenChanges(changes, 0, 1));
                    break;
                case CBTimingSituation.Open_Close_Open:
                case CBTimingSituation.Open_Close_Open_2:
                    double open1, close, open2;
                    if (timing.Situation == CBTimingSituation.Open_Close_Open)
                    {
                        open1 = timing.CB_O_CO_PreTime / 1000;
                        close = open1 + timing.CB_O_CO_DeadTime1 / 1000;
                        open2 = close + timing.CB_O_CO_DeadTime2 / 1000;
                    }
                    else
                    {
                        // The open command state lasts pre time + open time, then the dead time
                        // state; the close command starts the third state and the second open
                        // follows it after the second dead time.
                        open1 = timing.CB_O_CO_2_PreTime / 1000;
                        close = open1 + (timing.CB_O_CO_2_OpenTime1 + timing.CB_O_CO_2_DeadTime1) / 1000;
                        open2 = close + timing.CB_O_CO_2_DeadTime2 / 1000;
                    }
                    SetCBTimingSerie(timing, 1, OperationTimes(changes, 0, open1));
                    SetCBTimingSerie(timing, 2, OperationTimes(changes, 1, close));
                    SetCBTimingSerie(timing, 3, TimesBetweenChanges(changes, 0, 1));
                    SetCBTimingSerie(timing, 4, OperationTimes(changes, 2, open2));
                    SetCBTimingSerie(timing, 5, TimesBetweenChanges(changes, 1, 2));
                    break;
            }
        }

        /// <summary>
        /// Time of the given contact change of each phase after the command; null for a phase
        /// whose contact did not change that often.
        /// </summary>
        private static double?[] OperationTimes(List<double>[] changes, int changeIndex, double commandTime)
        {
            return changes.Select(c => c.Count > changeIndex ? c[changeIndex] - commandTime : (double?)null).ToArray();
        }

        /// <summary>
        /// Time between two contact changes of each phase (O-C or C-O time).
        /// </summary>
        private static double?[] TimesBetweenChanges(List<double>[] changes, int firstChange, int secondChange)
        {
            return changes.Select(c => c.Count > secondChange ? c[secondChange] - c[firstChange] : (double?)null).ToArray();
        }

        /// <summary>
        /// Writes one series: phase A, B, C and their spread (only when all three were measured).
        /// A null series marks all four as not measured.
        /// </summary>
        private static void SetCBTimingSerie(CBTest.CB_TimingTest timing, int serie, double?[] phaseTimes)
        {
            double a = phaseTimes?[0] ?? CBTimingNotMeasured;
            double b = phaseTimes?[1] ?? CBTimingNotMeasured;
            double c = phaseTimes?[2] ?? CBTimingNotMeasured;
            double sync = phaseTimes != null && phaseTimes.All(t => t.HasValue)
                ? phaseTimes.Max(t => t.Value) - phaseTimes.Min(t => t.Value)
                : CBTimingNotMeasured;
            switch (serie)
            {
                case 1: timing.Var02 = a; timing.Var03 = b; timing.Var04 = c; timing.Var05 = sync; break;
                case 2: timing.Var07 = a; timing.Var08 = b; timing.Var09 = c; timing.Var10 = sync; break;
                case 3: timing.Var11 = a; timing.Var12 = b; timing.Var13 = c; timing.Var14 = sync; break;
                case 4: timing.Var15 = a; timing.Var16 = b; timing.Var17 = c; timing.Var18 = sync; break;
                case 5: timing.Var19 = a; timing.Var20 = b; timing.Var21 = c; timing.Var22 = sync; break;
            }
        }
        #endregion

        #region CB contact resistance and minimum voltage
        /// <summary>
        /// Contact resistance of the phase tested (Pol): the voltage drop on the input chosen by
        /// InsertCBTest and the test current, as measured 10 ms before the current state ends
        /// (the winding resistance reads them the same way), and their ratio, graded by the test
        /// object's limits.
        /// </summary>
        private void CalculateCBContactResistanceResult()
        {
            CBTest.CB_ContactResistance resistance = TestTemplate.CBtest.ContactResistance;
            List<TestResultData> results = CalculateCurrentRepetionNumberResultList();
            if (results.Count == 0)
                return;
            double end = results.Last().TotalTime / MathConst.Pow_10_4;
            if (TotalTimeActual != -1)
                end = Math.Min(end, TotalTimeActual);
            using (_BaseFrag frag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false))
            {
                CalculateValueOfAllParametersOfFragByTime(frag, end - 0.01, BothRMSINS.INS, false, 0, false, false, "None", false);
                resistance.CR_VDC = (resistance.VoltageMeasurmentMode == CBResistanceVMM.SeparateVoltmeter ? frag.Bin10 : frag.Bin1).Magnitude;
                resistance.CR_IDC = frag.Temp_Ia1_Amplitude_Actual.Value;
            }
            resistance.Rmeas = resistance.CR_VDC / resistance.CR_IDC;

            DataRow row = resistance.dt_CB_ContactResistance.Rows[(int)resistance.Pol];
            var data = (CBTest.CB_ContactResistance_Result)row[colCBContactResistance.colObject.ToString()];
            data.VDC.Value = resistance.CR_VDC;
            data.IDC.Value = resistance.CR_IDC;
            data.Rmeas.Value = resistance.Rmeas;
            row[colCBContactResistance.colAssessment.ToString()] = data.Assessment = resistance.ContactResistance.GetDescription();
        }

        /// <summary>
        /// Minimum voltage: the voltage of the pulse-ramp step (StartValue + n × DeltaValue, at
        /// most EndValue; each step lasts DeltaT and then ResetTime) during which a main contact
        /// first changed, or the nominal voltage of a normal state, and the current the voltage
        /// output drove into the coil at that moment. Both are 0 when no contact changed.
        /// </summary>
        private void CalculateCBMinimumVoltageResult()
        {
            CBTest.CB_MinimumVoltage minimum = TestTemplate.CBtest.MinimumVoltage;
            minimum.VoltageAct = minimum.CoilCurrent = 0;
            // InsertMinVoltageCB adds the minimum-voltage state last, after the checks.
            List<TestResultData> state = CalculateCurrentRepetionNumberResultList().FindAll(r => r.FrameNumber == TestNear.FrameList.Count - 1);
            TestResultData change = state.Find(r => CBTimingContactInputs.Any(i => r.TripValues[i] != state[0].TripValues[i]));
            if (change == null)
                return;
            double elapsed = (change.TotalTime - state[0].TotalTime) / MathConst.Pow_10_4;
            int step = (int)(elapsed / (minimum.DeltaT + minimum.ResetTime));
            minimum.VoltageAct = minimum.StateType == CB_MinVoltage_StateType.PulseRamp
                ? Math.Min(minimum.StartValue + step * minimum.DeltaValue, minimum.EndValue)
                : minimum.StateType_Vnom;
            using (_BaseFrag frag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false))
            {
                CalculateValueOfAllParametersOfFragByTime(frag, change.TotalTime / MathConst.Pow_10_4, BothRMSINS.INS, false, 0, false, false, "None", false);
                minimum.CoilCurrent = frag.Temp_Va1_Amplitude_Current.Value;
            }
        }
        #endregion
    }
}
