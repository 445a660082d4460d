/*
 * Computes CT ratio-table results and assesses transformer turn-ratio (TTR) measurements for the
 * sequencer controller. CalculateTestResultRatioTable derives NTurn from excitation data. For each
 * burden block of the ratio table, it calls CalculateRatioByCurrent at fixed current multiples and
 * in two bisection searches, writing ratio, phase and composite errors and a limiting current
 * factor into dt_TempTable. CalculateRatioByCurrent bisects over recorded time to find the point
 * whose excitation voltage matches the burden voltage, and derives the errors from the phasors
 * there. TTRAssessment checks measured ratio and phase against nominal values and tolerances,
 * writes pass/fail and deviations to dt_TTR, then calls ChangeTap.
 */
using LorroVan.General;
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.CTTest;
using static QuareLia.DataManager.TransformerTest;
using System;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Calculate CT RatioTable

        /// <summary>
        /// Fills dt_TempTable with ratio, phase and composite errors for every burden block, plus
        /// the current factor at which the composite error reaches the class limit. Start and end
        /// events bracket the work so listeners can follow it.
        /// </summary>
        private void CalculateTestResultRatioTable()
        {
            // The matching end event is raised after the try/catch, so it follows both a normal
            // finish and a caught failure.
            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_StartCalculateTestResultRatioTable });
            try
            {
                // All results below are written into dt_TempTable, which is filled here from
                // dt_MainTable by Utilities.Clone.
                TestTemplate.CTtest.RatioTable.dt_TempTable = Utilities.Clone(TestTemplate.CTtest.RatioTable.dt_MainTable, true);

                // Shared ref outputs for CalculateRatioByCurrent; they are reset before each
                // tabulated factor.
                double ratioError = 0.0;
                double phaseError = 0.0;
                double compositeError = 0.0;

                #region Calculate NTurn

                // Excitaion_Ratio_V is called with signal index 9, the same index the settling
                // check in CalculateRatioByCurrent samples.
                double EIK, EIE;
                Excitaion_Ratio_V(9, TestTemplate.CTtest.ExcitationTest.ISRatioTable_Calibration, out EIK, out EIE);
                // NTurn is the EIE/EIK quotient; it is stored on the excitation test and passed
                // unchanged into every CalculateRatioByCurrent call.
                double NTurn = EIE / EIK;

                TestTemplate.CTtest.ExcitationTest.NTurn = NTurn;

                #endregion Calculate NTurn

                // Only an NTurn of exactly -1 skips the table; any other value, including a
                // non-finite quotient, goes ahead.
                if (NTurn != -1.0)
                {
                    // Multiples of the rated secondary current: CalculateRatioByCurrent multiplies
                    // each by SecondaryCurrent, so 1.2 with a 5 A secondary tests at 6 A. Factor k
                    // goes to column k + 2, filling columns 2 to 9.
                    double[] factors = new double[] { 0.01, 0.05, 0.1, 0.2, 0.5, 1, 1.2, 2 };

                    // The table is read in blocks of four rows per burden: ratio error, phase
                    // error, composite error, then a row whose column 7 receives the limiting
                    // current factor.
                    for (int i = 0; i < TestTemplate.CTtest.RatioTable.dt_TempTable.Rows.Count; i += 4)
                    {
                        var Data = TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i];
                        // Only the first row of each block carries the result object; its Burden
                        // and PowerFactor drive every calculation for the block.
                        CT_RatioTable_Result ratioTableResult = Data[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;

                        for (int k = 0; k < factors.Length; k++)
                        {
                            // Reset is needed because CalculateRatioByCurrent leaves its outputs
                            // untouched when the burden voltage is outside the recorded range.
                            // Without it, the previous factor's values would be written again.
                            ratioError = 0.0;
                            phaseError = 0.0;
                            compositeError = 0.0;
                            CalculateRatioByCurrent(factors[k], ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref compositeError);
                            (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i][k + 2] as Content).Value = ratioError;
                            (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i + 1][k + 2] as Content).Value = phaseError;
                            (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i + 2][k + 2] as Content).Value = compositeError;
                        }

                        // cer1 and cer2 hold composite errors at the low and high ends of the
                        // second search. ce1 and ce2 hold them at factors 100 and 0.1 for the
                        // first search.
                        double cer1 = 0.0;
                        double cer2 = 0.0;

                        double tempP = 0.0;
                        double tempCe = 0.0;
                        double ce1 = 0.0;
                        double ce2 = 0.0;

                        (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i + 3][7] as Content).Value = 0.0;

                        // First search narrows tp1..ceng (0.1 to 100) to the highest factor that
                        // still yields a result. Second search narrows cel..tph to where the
                        // composite error crosses CeLimit. Each search is capped at 20 halvings.
                        double cel = 0.1;
                        double ceh = 100;
                        double ceng = 100;
                        int ngcnt = 0;
                        double tp1 = 0.1;
                        double tpg = 100;
                        double tph = 100;
                        int tpcnt = 0;

                        // CeLimit is the composite-error limit in percent: 5 for a protection core
                        // of class 5P10, otherwise 10, including every measuring core.
                        double CeLimit = 10;
                        if (TestTemplate.CTtest.TestObject.CoreType != CoreTypes.Measuring)
                        {
                            switch (TestTemplate.CTtest.TestObject.TestSettingClass)
                            {
                                case TestSettingClasss._5P10:
                                    CeLimit = 5.0;
                                    break;

                                case TestSettingClasss.X_or_PX:
                                    CeLimit = 10.0;
                                    break;

                                default:
                                    CeLimit = 10.0;
                                    break;
                            }
                        }
                        else
                        {
                            CeLimit = 10.0;
                        }

                        // A zero composite error is read as "no result": factor 0.1 must produce
                        // one and factor 100 must not, or no search runs and column 7 stays 0.
                        CalculateRatioByCurrent(tp1, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref ce2);
                        CalculateRatioByCurrent(ceng, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref ce1);
                        if (ce2 != 0 && ce1 == 0)
                        {
                            // Halving from a width of 99.9 reaches 0.1 or less after 10 steps
                            // (99.9 / 1024 ≈ 0.098), so the 20-step cap is reached only if the
                            // width never shrinks enough.
                            while (Math.Abs(ceng - tp1) > 0.1 && ngcnt < 20)
                            {
                                ngcnt += 1;
                                tpg = (tp1 + ceng) * 0.5;

                                // tempP is cleared before each probe so an unchanged zero reliably
                                // means the probe had no result.
                                tempP = 0;
                                CalculateRatioByCurrent(tpg, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref tempP);
                                // No result means tpg lies beyond the recorded range, so the upper
                                // bound moves down; otherwise the lower bound moves up.
                                if (tempP == 0.0)
                                {
                                    ceng = tpg;
                                }
                                else
                                {
                                    tp1 = tpg;
                                }
                            }

                            // If the first search used all 20 steps, nothing more is done and
                            // column 7 keeps its 0.
                            if (ngcnt != 20)
                            {
                                // tp1 is the highest factor known to give a result, so it becomes
                                // the upper end of the composite-error search.
                                tph = tp1;
                                CalculateRatioByCurrent(cel, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref cer1);
                                CalculateRatioByCurrent(tph, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref cer2);
                                // Bisection runs only when the error crosses the limit inside the
                                // range: below CeLimit at 0.1 and above it at tph. Otherwise tph
                                // itself is written as the limiting factor.
                                if (cer1 < CeLimit && cer2 > CeLimit)
                                {
                                    while (Math.Abs(cel - tph) > 0.1 && tpcnt < 20)
                                    {
                                        tpcnt += 1;
                                        ceh = (cel + tph) * 0.5;
                                        CalculateRatioByCurrent(ceh, ratioTableResult.Burden.Value, ratioTableResult.PowerFactor.Value, NTurn, ref ratioError, ref phaseError, ref tempCe);
                                        // Above the limit pulls the upper end down; at or below it
                                        // pushes the lower end up, so ceh converges on the
                                        // crossing point.
                                        if (tempCe > CeLimit)
                                        {
                                            tph = ceh;
                                        }
                                        else
                                        {
                                            cel = ceh;
                                        }
                                    }

                                    // The crossing factor is stored only when the search finished
                                    // within 20 steps; otherwise column 7 keeps its 0.
                                    if (tpcnt != 20)
                                    {
                                        (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i + 3][7] as Content).Value = ceh;
                                    }
                                }
                                else
                                {
                                    (TestTemplate.CTtest.RatioTable.dt_TempTable.Rows[i + 3][7] as Content).Value = tph;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception ends the whole calculation here; blocks already written stay in
                // dt_TempTable and the rest are left as filled before.
                OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "Ratio table could not be calculated" });
            }
            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_EndCalculateTestResultRatioTable });
        }

        /// <summary>
        /// Computes CT errors for one current factor, burden (VA) and power factor. It locates the
        /// recorded moment where the winding's internal voltage equals the voltage this burden
        /// would need. If that voltage lies outside the recorded range, it returns with the ref
        /// outputs unchanged, and the caller treats a zero composite error as that case.
        /// </summary>
        private void CalculateRatioByCurrent(double CurrentFactor, double VA, double CosPhi, double NTurn, ref double RatioError, ref double phaseError, ref double CompositeError)
        {
            // Winding resistance: the measured RDC when the RDC test is enabled, otherwise
            // Exc_ActRct.
            double RDC = TestTemplate.CTtest.ExcitationTest.ISRDC == true ? TestTemplate.CTtest.ExcitationTest.RDC : TestTemplate.CTtest.ExcitationTest.Exc_ActRct;

            // Burden_R_Abs_Prim holds the rated secondary current. N_P is the rated ratio, for
            // example 1000 / 5 = 200.
            double Burden_R_Abs_Prim = TestTemplate.CTtest.TestObject.SecondaryCurrent;
            double N_P = (TestTemplate.CTtest.TestObject.PrimaryCurrent / TestTemplate.CTtest.TestObject.SecondaryCurrent);

            Complex EIK, EIE;
            _BaseFrag CTFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);

            double IBurdenPrim = CurrentFactor;

            // Burden power-factor angle in degrees; CosPhi 0.8 gives about 36.87.
            double IBurdenAngle = (Math.Acos(CosPhi)) * 180 / Math.PI;
            // Burden current: factor times rated secondary current, for example 1 × 5 = 5, with
            // the negated power-factor angle.
            Complex IBurden = new Complex(IBurdenPrim * Burden_R_Abs_Prim, -IBurdenAngle, 0);
            // Burden voltage factor × VA / Isec (1 × 15 VA / 5 A = 3) plus the resistive drop RDC
            // × IBurden.
            Complex V1 = new Complex(IBurdenPrim * VA / Burden_R_Abs_Prim, 0, 0) + (RDC * IBurden);
            double V1mag = V1.Magnitude;
            // q is the change between successive time midpoints; starting at 1 guarantees the
            // bisection loop runs.
            double q = 1;
            double Tl = 0;
            // TAInit counts TimeArray slots taken by earlier test segments: 3 for demagnetisation,
            // 3 for RDC, 5 for the ratio table, so all three sum the first 11 entries into Tl.
            int TAInit = 0;

            if (TestTemplate.CTtest.ExcitationTest.Demagnetize)
            {
                TAInit += 3;
            }

            if (TestTemplate.CTtest.ExcitationTest.ISRDC)
            {
                TAInit += 3;
            }

            if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
            {
                TAInit += 5;
            }

            for (int i = 0; i < TAInit; i++)
            {
                Tl += TestNear.TimeArray[i];
            }
            // The search window runs from the end of those segments to the end of the recording.
            double Th = TotalTimeActual;

            // Vl and Vh are internal-voltage magnitudes (terminal minus RDC × current) at the
            // window ends; they bound the values the bisection can reach.
            CalculateValueOfAllParametersOfFragByTime(CTFrag, Tl, BothRMSINS.INS);
            EIK = new Complex(CTFrag.Temp_Va1_Amplitude_Actual.Value, CTFrag.Temp_Va1_Phase_Actual.Value, 0);
            EIE = new Complex(CTFrag.Temp_Va1_Amplitude_Current.Value, CTFrag.Temp_Va1_Phase_Current.Value, 0);

            double Vl = (EIK - (RDC * EIE)).Magnitude;
            CalculateValueOfAllParametersOfFragByTime(CTFrag, Th, BothRMSINS.INS);
            EIK = new Complex(CTFrag.Temp_Va1_Amplitude_Actual.Value, CTFrag.Temp_Va1_Phase_Actual.Value, 0);
            EIE = new Complex(CTFrag.Temp_Va1_Amplitude_Current.Value, CTFrag.Temp_Va1_Phase_Current.Value, 0);

            double Vh = (EIK - (RDC * EIE)).Magnitude;

            bool settled = false;
            // Only a burden voltage inside [Vl, Vh] is searched; outside it every output, and the
            // polarity assessment, stay as they were.
            if (V1mag >= Vl && V1mag <= Vh)
            {
                double tn = 0;

                // Stops once two successive midpoints differ by 1E-3 or less; the first pass sets
                // q to the first midpoint itself.
                while (q > 1E-3)
                {
                    q = tn;
                    tn = (Tl + Th) / 2;

                    CalculateValueOfAllParametersOfFragByTime(CTFrag, tn, BothRMSINS.INS);

                    // Voltage source follows the SecondaryVoltage setting: Direct uses the Va1
                    // actual phasor, otherwise Bin1.
                    if (TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.Direct)
                    {
                        EIK = new Complex(CTFrag.Temp_Va1_Amplitude_Actual.Value, CTFrag.Temp_Va1_Phase_Actual.Value, 0);
                    }
                    else
                    {
                        EIK = new Complex(CTFrag.Bin1.Magnitude, CTFrag.Bin1.Angle, 0);
                    }

                    // Current source follows the SecondaryCurrent setting: Normal uses Bin9,
                    // otherwise the Va1 current phasor.
                    if (TestTemplate.CTtest.RatioTable.SecondaryCurrent == RatioTablSecondaryCurrent.Normal)
                    {
                        EIE = new Complex(CTFrag.Temp_Bin9_Amplitude.Value, CTFrag.Temp_Bin9_Phase.Value, 0);
                    }
                    else
                    {
                        EIE = new Complex(CTFrag.Temp_Va1_Amplitude_Current.Value, CTFrag.Temp_Va1_Phase_Current.Value, 0);
                    }

                    double V_l = (EIK - (RDC * EIE)).Magnitude;
                    // Treats internal voltage as rising with time: a measured voltage above the
                    // target moves the upper time bound down, otherwise the lower bound moves up.
                    if (V1mag < V_l)
                    {
                        Th = tn;
                    }
                    else
                    {
                        Tl = tn;
                    }
                    q = Math.Abs(q - tn);
                }
                settled = true;

                SignalResult result = new SignalResult();

                // Samples signal 9 at 20 points, 1E-3 apart, going back from tn. Any instantaneous
                // value above 0.18 marks the point as not settled, which picks Bin1 instead of
                // Bin10 for the polarity phase.
                for (int i = 0; i < 20; i++)
                {
                    result = CalculatePointByTimeAnySignal(SignalViewCalculateType.InstantAnyIndex, -1, 9, BothRMSINS.INS, false, tn - (i * 1E-3));
                    if (result.Value > 0.18)
                    {
                        settled = false;
                        break;
                    }
                }
                if (settled)
                {
                    _ = CTFrag.Temp_Bin10_Amplitude.Value;
                }
                else
                {
                    _ = CTFrag.Temp_Bin1_Amplitude.Value;
                }

                // Ip is internal voltage divided by excitation current at the found point. V1 / Ip
                // is then the magnetising current at the burden voltage, added to the burden
                // current to give Im.
                Complex Ip = (EIK - (RDC * EIE)) / EIE;
                Complex Im = IBurden + (V1 / Ip);
                // nIp compares burden current with Im scaled by NTurn / N_P; a perfect transformer
                // gives exactly 1.
                Complex nIp = IBurden / (Im * NTurn / N_P);

                phaseError = nIp.Angle * 60;
                RatioError = 0;
                CompositeError = 0;
                // For example, |nIp| = 0.995 gives a ratio error of -0.5. A purely real nIp of
                // 0.99 gives a composite error of 1.
                RatioError = (nIp.Magnitude - 1) * 100;
                CompositeError = ((nIp - 1).Magnitude) * 100;

                // Polarity is judged only when the check is enabled and the factor is exactly 1.0,
                // which the tabulated factors include once per block.
                if (TestTemplate.CTtest.ExcitationTest.ISRatioTable_PolChack)
                {
                    if (CurrentFactor == 1.0)
                    {
                        double sig2 = EIK.Angle;
                        double sig4;

                        if (settled)
                        {
                            sig4 = CTFrag.Temp_Bin10_Phase.Value;
                        }
                        else
                        {
                            sig4 = CTFrag.Temp_Bin1_Phase.Value;
                        }

                        // The absolute phases must differ by less than 10 degrees, in either
                        // direction, to pass.
                        if (Math.Abs(Math.Abs(sig4) - Math.Abs(sig2)) < 10)
                        {
                            TestTemplate.CTtest.ExcitationTest.PolAssess = PolAssessment.Passed;
                        }
                        else
                        {
                            TestTemplate.CTtest.ExcitationTest.PolAssess = PolAssessment.Failed;
                        }
                    }
                }
            }
        }

        #endregion Calculate CT RatioTable

        /// <summary>
        /// Judges TTR results against the nominal ratio and phase with the object's tolerances,
        /// stores pass/fail and deviations, then calls ChangeTap. Single-phase objects use data and
        /// row index. Otherwise the three result objects in rows IndexA, IndexB and IndexC are
        /// judged against the nominal values of data.
        /// </summary>
        private void TTRAssessment(int index, int IndexA, int IndexB, int IndexC, Transformer_VectorGroup_TurnRatio_NoLoadTest_Result data)
        {
            if (TestTemplate.TransTest.TestObject.SinglePhase)
            {
                // Ratio band is nominal ± tolerance percent of nominal: nominal 10 with 0.5 gives
                // 9.95 to 10.05. The phase band is nominal ± tolerance in degrees.
                double up = data.RatioNom.Value + ((TestTemplate.TransTest.TestObject.TTR_Tol_Ratiodev.Value / 100) * data.RatioNom.Value);
                double down = data.RatioNom.Value - ((TestTemplate.TransTest.TestObject.TTR_Tol_Ratiodev.Value / 100) * data.RatioNom.Value);

                double Uphase = data.PhaseNom.Value + TestTemplate.TransTest.TestObject.TTR_Tol_Phasedev.Value;
                double Dphase = data.PhaseNom.Value - TestTemplate.TransTest.TestObject.TTR_Tol_Phasedev.Value;

                // At a nominal of 180 the measured phase may be near +180 or -180, so its absolute
                // value is compared: -179.8 with tolerance 0.5 falls in 179.5 to 180.5 and passes.
                if (data.PhaseNom.Value == 180.0)
                {
                    data.Assessment = (data.RatioAct.Value <= up && data.RatioAct.Value >= down) &&
                        (Math.Abs(data.PhaseAct.Value) <= Uphase && Math.Abs(data.PhaseAct.Value) >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();
                }
                else
                {
                    data.Assessment = (data.RatioAct.Value <= up && data.RatioAct.Value >= down) &&
                        (data.PhaseAct.Value <= Uphase && data.PhaseAct.Value >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();
                }
                // The table cell is set to the same pass/fail text as data. The ratio deviation is
                // then stored in the table, in data and in the shared template field; 10.02
                // against 10 gives 0.2.
                if (data.Assessment == TestState.Passed.GetDescription())
                {
                    data.Assessment = TestState.Passed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[index][colTransTTRDataTable.colAssessment.ToString()] = TestState.Passed.GetDescription();
                }
                else
                {
                    data.Assessment = TestState.Failed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[index][colTransTTRDataTable.colAssessment.ToString()] = TestState.Failed.GetDescription();
                }
                (TestTemplate.TransTest.TTR.dt_TTR.Rows[index][colTransTTRDataTable.colRatioDev.ToString()] as Content).Value = data.RatioDev.Value = TestTemplate.TransTest.TTR.RatioDev.Value = ((data.RatioAct.Value / data.RatioNom.Value) - 1) * 100;
                // Phase deviation goes only to data and the template, not to the table. The 180
                // case uses the absolute phase, so -179.8 gives -0.2.
                if (data.PhaseNom.Value == 180.0)
                {
                    data.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = Math.Abs(data.PhaseAct.Value) - data.PhaseNom.Value;
                }
                else
                {
                    data.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = data.PhaseAct.Value - data.PhaseNom.Value;
                }
                // Called after the assessment in both branches.
                ChangeTap(false, 1);
            }
            else
            {
                // Three-phase objects keep one result object per phase in the rows given by
                // IndexA, IndexB and IndexC.
                Transformer_VectorGroup_TurnRatio_NoLoadTest_Result output1 =
                TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexA][colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;

                Transformer_VectorGroup_TurnRatio_NoLoadTest_Result output2 =
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexB][colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;

                Transformer_VectorGroup_TurnRatio_NoLoadTest_Result output3 =
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexC][colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;

                // Bands come from data's nominal values and are applied to all three phases alike.
                double up = data.RatioNom.Value + ((TestTemplate.TransTest.TestObject.TTR_Tol_Ratiodev.Value / 100) * data.RatioNom.Value);
                double down = data.RatioNom.Value - ((TestTemplate.TransTest.TestObject.TTR_Tol_Ratiodev.Value / 100) * data.RatioNom.Value);

                double Uphase = data.PhaseNom.Value + TestTemplate.TransTest.TestObject.TTR_Tol_Phasedev.Value;
                double Dphase = data.PhaseNom.Value - TestTemplate.TransTest.TestObject.TTR_Tol_Phasedev.Value;

                // data.PhaseNom alone decides whether absolute phases are compared for all three
                // phases.
                if (data.PhaseNom.Value == 180.0)
                {
                    output1.Assessment = (output1.RatioAct.Value <= up && output1.RatioAct.Value >= down) &&
                         (Math.Abs(output1.PhaseAct.Value) <= Uphase && Math.Abs(output1.PhaseAct.Value) >= Dphase) ?
                         TestState.Passed.GetDescription() : TestState.Failed.GetDescription();

                    output2.Assessment = (output2.RatioAct.Value <= up && output2.RatioAct.Value >= down) &&
                        (Math.Abs(output2.PhaseAct.Value) <= Uphase && Math.Abs(output2.PhaseAct.Value) >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();

                    output3.Assessment = (output3.RatioAct.Value <= up && output3.RatioAct.Value >= down) &&
                        (Math.Abs(output3.PhaseAct.Value) <= Uphase && Math.Abs(output3.PhaseAct.Value) >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();
                }
                else
                {
                    output1.Assessment = (output1.RatioAct.Value <= up && output1.RatioAct.Value >= down) &&
                       (output1.PhaseAct.Value <= Uphase && output1.PhaseAct.Value >= Dphase) ?
                       TestState.Passed.GetDescription() : TestState.Failed.GetDescription();

                    output2.Assessment = (output2.RatioAct.Value <= up && output2.RatioAct.Value >= down) &&
                        (output2.PhaseAct.Value <= Uphase && output2.PhaseAct.Value >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();

                    output3.Assessment = (output3.RatioAct.Value <= up && output3.RatioAct.Value >= down) &&
                        (output3.PhaseAct.Value <= Uphase && output3.PhaseAct.Value >= Dphase) ?
                        TestState.Passed.GetDescription() : TestState.Failed.GetDescription();
                }

                // Each phase's pass/fail text is mirrored into its own table row.
                if (output1.Assessment == TestState.Passed.GetDescription())
                {
                    output1.Assessment = TestState.Passed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexA][colTransTTRDataTable.colAssessment.ToString()] = TestState.Passed.GetDescription();
                }
                else
                {
                    output1.Assessment = TestState.Failed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexA][colTransTTRDataTable.colAssessment.ToString()] = TestState.Failed.GetDescription();
                }

                if (output2.Assessment == TestState.Passed.GetDescription())
                {
                    output2.Assessment = TestState.Passed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexB][colTransTTRDataTable.colAssessment.ToString()] = TestState.Passed.GetDescription();
                }
                else
                {
                    output2.Assessment = TestState.Failed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexB][colTransTTRDataTable.colAssessment.ToString()] = TestState.Failed.GetDescription();
                }

                if (output3.Assessment == TestState.Passed.GetDescription())
                {
                    output3.Assessment = TestState.Passed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexC][colTransTTRDataTable.colAssessment.ToString()] = TestState.Passed.GetDescription();
                }
                else
                {
                    output3.Assessment = TestState.Failed.GetDescription();
                    TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexC][colTransTTRDataTable.colAssessment.ToString()] = TestState.Failed.GetDescription();
                }

                // Each phase's deviation uses its own RatioNom. The shared template RatioDev is
                // overwritten in turn and ends holding phase C's value.
                output1.RatioDev.Value = TestTemplate.TransTest.TTR.RatioDev.Value = ((output1.RatioAct.Value / output1.RatioNom.Value) - 1) * 100;
                output2.RatioDev.Value = TestTemplate.TransTest.TTR.RatioDev.Value = ((output2.RatioAct.Value / output2.RatioNom.Value) - 1) * 100;
                output3.RatioDev.Value = TestTemplate.TransTest.TTR.RatioDev.Value = ((output3.RatioAct.Value / output3.RatioNom.Value) - 1) * 100;
                (TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexA][colTransTTRDataTable.colRatioDev.ToString()] as Content).Value = output1.RatioDev.Value;
                (TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexB][colTransTTRDataTable.colRatioDev.ToString()] as Content).Value = output2.RatioDev.Value;
                (TestTemplate.TransTest.TTR.dt_TTR.Rows[IndexC][colTransTTRDataTable.colRatioDev.ToString()] as Content).Value = output3.RatioDev.Value;
                // The branch follows data.PhaseNom, but each deviation subtracts that phase's own
                // PhaseNom; the shared PhaseDev ends with phase C's value.
                if (data.PhaseNom.Value == 180.0)
                {
                    output1.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = Math.Abs(output1.PhaseAct.Value) - output1.PhaseNom.Value;
                    output2.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = Math.Abs(output2.PhaseAct.Value) - output2.PhaseNom.Value;
                    output3.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = Math.Abs(output3.PhaseAct.Value) - output3.PhaseNom.Value;
                }
                else
                {
                    output1.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = output1.PhaseAct.Value - output1.PhaseNom.Value;
                    output2.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = output2.PhaseAct.Value - output2.PhaseNom.Value;
                    output3.PhaseDev.Value = TestTemplate.TransTest.TTR.PhaseDev.Value = output3.PhaseAct.Value - output3.PhaseNom.Value;
                }
                // As in the single-phase branch, ChangeTap follows the assessment.
                ChangeTap(false, 1);
            }
        }
    }
}
