/*
 * Computes and grades current-transformer test results for the sequencer controller from recorded
 * signal data in TestNear and SignalViewData, and writes every result into TestTemplate.CTtest.
 * CalculateRDC turns a DC voltage and a DC current, read after a time offset built from TimeArray,
 * into a winding resistance and a temperature figure. Excitaion_Ratio_V samples four windows
 * spaced by successive TimeArray entries once per millisecond, reduces them to RMS values and
 * returns the window pair whose quotient lies closest to the nameplate ratio. The two
 * CTAssessment_With methods map core type, accuracy class and a load percentage to permitted ratio
 * and phase deviations and set pass or fail flags, and CTAssessment_Excitaion grades the
 * excitation result. The assessment methods only read measured values already stored in
 * TestTemplate, so those values must be filled in before they are called.
 */
namespace LorroVan.AMProSequencer
{
    using LorroVan.Master;
    using QuareLia;
    using QuareLia.DataManager;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Derives the DC winding resistance as the quotient of two CalculateDC readings taken from
        /// InvalidTime on. It then stores a figure in RDC_Temperature: the temperature solved from
        /// the resistance rise over Rdc_manufacture when ISResistance is set, otherwise RDC scaled
        /// by CorrectionFactor. RDC and RDC_Temperature are overwritten on every call.
        /// </summary>
        private void CalculateRDC()
        {
            // InvalidCycle picks the TimeArray entry where the DC stage starts. It stays 0 unless
            // ISRatioTable is set.
            int InvalidCycle = 0;
            double InvalidTime = 0.0;
            // When ISRatioTable is set, the first five TimeArray entries count as already elapsed
            // and the DC stage starts at entry 5. TimeArray therefore needs at least seven entries
            // in that case and two otherwise.
            if (this.TestTemplate.CTtest.ExcitationTest.ISRatioTable)
            {
                InvalidCycle = 5;
                InvalidTime = (((this.TestNear.TimeArray[0] + this.TestNear.TimeArray[1]) + this.TestNear.TimeArray[2]) + this.TestNear.TimeArray[3]) + this.TestNear.TimeArray[4];
            }
            // The start time adds the stage's first duration and 80% of the next one. Example with
            // every TimeArray entry at 1 s: without ISRatioTable this gives 1 + 0.8 = 1.8 s, and
            // with it 5 + 1 + 0.8 = 6.8 s.
            InvalidTime += this.TestNear.TimeArray[InvalidCycle] + (this.TestNear.TimeArray[InvalidCycle + 1] * 0.8);
            _BaseFrag temp = new _BaseFrag(base.XRioData, base.HardwareData, base.GlobalSetting, false);
            // A return value of exactly 1e+16 is treated as no measured reading, and the voltage
            // is then read from the generator DC signal instead. The comparison is exact, so only
            // that precise value triggers the fallback.
            double dcVoltage = this.CalculateDC(SignalViewCalculateType.NMode_MeasDC, 4 , InvalidTime, 10, 0.02);
            if (dcVoltage == 1e+16)
            {
                dcVoltage = this.CalculateDC(SignalViewCalculateType.NMode_GenDC, 0, InvalidTime, 10, 0.02);
            }
            // The current is always read from the generator DC signal, with the same start time
            // and trailing arguments as the voltage.
            double dcCurrent = this.CalculateDC(SignalViewCalculateType.NMode_GenDC, 12 , InvalidTime, 10, 0.02);
            // RDC is the voltage over the current. If dcCurrent is zero, the result is infinity or NaN and
            // no exception is raised, so this is the place to check for that.
            this.TestTemplate.CTtest.ExcitationTest.RDC = dcVoltage / dcCurrent;
            // With ISResistance set, the winding temperature is solved from the linear model R =
            // R0 (1 + a (T - Tref)), where R0 is Rdc_manufacture and Tref is ReferenceTemp. The
            // method then returns before reaching the correction-factor path.
            if (this.TestTemplate.CTtest.TestObject.ISResistance)
            {
                double RDCTest = this.TestTemplate.CTtest.ExcitationTest.RDC;
                double Rdcmanufature = this.TestTemplate.CTtest.TestObject.Rdc_manufacture;
                //In this line, use aluminium or copper 
                double temperatureCoefficient = (this.TestTemplate.CTtest.TestObject.WindingMaterial == WindingMaterial.Aluminum) ? 4.308E-03 : 4.041E-03;
                // Example: RDC 1.1 ohm, Rdc_manufacture 1.0 ohm, copper and ReferenceTemp 20 give
                // 0.1 / 0.004041 + 20 ≈ 44.75. A zero Rdc_manufacture makes the division yield
                // infinity or NaN without an exception.
                double windingTemperature = ((RDCTest - Rdcmanufature)/(temperatureCoefficient*Rdcmanufature))+ this.TestTemplate.CTtest.TestObject.ReferenceTemp;
                this.TestTemplate.CTtest.ExcitationTest.RDC_Temperature = windingTemperature;
                return;
            }
            // Without ISResistance, RDC_Temperature holds the resistance multiplied by
            // CorrectionFactor rather than a solved temperature. For example, RDC 2.0 and
            // CorrectionFactor 1.1 give 2.2.
            this.TestTemplate.CTtest.ExcitationTest.RDC_Temperature = this.TestTemplate.CTtest.ExcitationTest.RDC * this.TestTemplate.CTtest.TestObject.CorrectionFactor;

        }

        /// <summary>
        /// Samples the SignalNumber measurement signal and the generator signal at the same
        /// millisecond offset inside four windows. From these it forms RMS values of one generator
        /// series and one difference series per window, and returns through Vinj and Vmeas the pair
        /// whose quotient is closest to PrimaryCurrent / SecondaryCurrent. It also sets
        /// RatioAndPolarity_WithVoltage.CorrectionFactor, which scales every generator-side RMS
        /// value.
        /// </summary>
        private void Excitaion_Ratio_V(int SignalNumber, bool Calibration, out double Vmeas, out double Vinj)
        {
            _BaseFrag calibrationFrag = new _BaseFrag(base.XRioData, base.HardwareData, base.GlobalSetting, false);
            // The calibration fragment is evaluated at 80% of the first TimeArray entry. Its
            // Temp_Va1_Amplitude_Actual is used only when Calibration is true.
            CalculateValueOfAllParametersOfFragByTime(calibrationFrag, this.TestNear.TimeArray[0] * 0.8, BothRMSINS.RMS, false, 0.0, false, false, "None", false, true);
            int PrimityFlag = 1;
            // With Calibration, the factor maps the amplitude seen at calibration onto 30. For
            // example, an amplitude of 29.4 gives 30 / 29.4 ≈ 1.0204, and a zero amplitude gives
            // infinity. Without Calibration the factor is 1 and PrimityFlag is cleared, so window
            // 1 is not subtracted below.
            if (Calibration)
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.CorrectionFactor = 30.0 / calibrationFrag.Temp_Va1_Amplitude_Actual.Value;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.CorrectionFactor = 1.0;
                PrimityFlag = 0;
            }
            // Sample indices are integer milliseconds. Example: TimeArray[0] = 1 s and
            // TimeArray[1] = 2 s give StartTime (1 + 1.6) * 1000 = 2600. NumberOfPeriod 10 and
            // PeriodForRMS 0.02 add 200, so EndTIme is 2800 and the loop takes 200 samples. The
            // int casts truncate fractions of a millisecond.
            int StartTime = ((int)((this.TestNear.TimeArray[0] + (0.8 * this.TestNear.TimeArray[1])) * 1000.0));
            int EndTIme = StartTime + ((int)((this.SignalViewData.NumberOfPeriod * this.SignalViewData.PeriodForRMS) * 1000.0));
            // Regardless of their names, Io and Vo hold the measured and generator samples of
            // window 1, Vp and Ip those of window 2, Vo3 and Io3 window 3, and Is3 and Io2 window
            // 4. Vs, Is and Vo2 hold the measured samples of windows 2, 3 and 4 minus the window 1
            // measured sample times PrimityFlag.
            List<double> Io = new List<double>();
            List<double> Vo = new List<double>();
            List<double> Vp = new List<double>();
            List<double> Ip = new List<double>();

            List<double> Vs = new List<double>();
            List<double> Is = new List<double>();
            List<double> Io2 = new List<double>();
            List<double> Vo2 = new List<double>();
            List<double> Vo3 = new List<double>();
            List<double> Is3 = new List<double>();
            List<double> Vo4 = new List<double>();
            List<double> Ios = new List<double>();
            List<double> Ips = new List<double>();
            List<double> Io3 = new List<double>();
            // Each iteration reads the same offset in four windows, shifted by TimeArray[1],
            // TimeArray[1] + TimeArray[2] and TimeArray[1] + TimeArray[2] + TimeArray[3] seconds.
            // This keeps every series the same length and aligned sample by sample.
            for (int i = StartTime; i < EndTIme; i++)
            {
                SignalResult measuredWindow1 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_MeasDC, -1, SignalNumber, BothRMSINS.RMS, true, i * 0.001, 0.0, -1, false, false, false, false);
                SignalResult injectedWindow1 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_GenDC, 0, -1, BothRMSINS.RMS, true, i * 0.001, 0.0, -1, false, false, false, false);
                Io.Add(measuredWindow1.Value);
                Vo.Add(injectedWindow1.Value);


                SignalResult measuredWindow2 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_MeasDC, -1, SignalNumber, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1], 0.0, -1, false, false, false, false);
                SignalResult injectedWindow2 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_GenDC, 0, -1, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1], 0.0, -1, false, false, false, false);
                Vp.Add(measuredWindow2.Value);
                Ip.Add(injectedWindow2.Value);

                SignalResult measuredWindow3 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_MeasDC, -1, SignalNumber, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1]+this.TestNear.TimeArray[2], 0.0, -1, false, false, false, false);
                SignalResult injectedWindow3 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_GenDC, 0, -1, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1] + this.TestNear.TimeArray[2], 0.0, -1, false, false, false, false);
                Vo3.Add(measuredWindow3.Value);
                Io3.Add(injectedWindow3.Value);

                SignalResult measuredWindow4 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_MeasDC, -1, SignalNumber, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1] + this.TestNear.TimeArray[2]+this.TestNear.TimeArray[3], 0.0, -1, false, false, false, false);
                SignalResult injectedWindow4 = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.NMode_GenDC, 0, -1, BothRMSINS.RMS, true, (i * 0.001) + this.TestNear.TimeArray[1] + this.TestNear.TimeArray[2] + this.TestNear.TimeArray[3], 0.0, -1, false, false, false, false);
                Is3.Add(measuredWindow4.Value);
                Io2.Add(injectedWindow4.Value);

                // With PrimityFlag 1, the window 1 measured sample is subtracted from the same
                // offset in windows 2 to 4, removing the window 1 level. With 0, the raw measured
                // sample is kept.
                Vs.Add(Vp.Last() - Io.Last() * PrimityFlag);
                Is.Add(Vo3.Last() - Io.Last() * PrimityFlag);
                Vo2.Add(Is3.Last() - Io.Last() * PrimityFlag);
                Vo4.Add(Vo.Last());
                Ios.Add(Io3.Last());
                Ips.Add(Io2.Last());

            }

            // Each block below is a root mean square: the sum of squares, divided by the count,
            // then the square root. Example: samples 3 and 4 give sqrt((9 + 16) / 2) ≈ 3.536. If
            // the loop ran zero times, the count is 0 and the result is NaN.
            double PrimVolt = 0;
            for (int i = 0; i < Ip.Count; i++)
            {
                PrimVolt += Math.Pow(Ip[i], 2);
            }
            // Only the generator-side RMS values PrimVolt, PrimVolt2 and PrimVolt3 are scaled by
            // CorrectionFactor; the measured-side values are not.
            PrimVolt = Math.Sqrt(PrimVolt / Ip.Count)* this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.CorrectionFactor;
            double SecondVolt = 0;
            for (int i = 0; i < Vs.Count; i++)
            {
                SecondVolt += Math.Pow(Vs[i], 2);
            }
            SecondVolt = Math.Sqrt(SecondVolt / Vs.Count);


            // PrimVolt2 pairs with SecondVolt2 for window 3, and PrimVolt3 with SecondVolt3 for
            // window 4. PrimVolt and SecondVolt belong to window 2.
            double PrimVolt2 = 0;
            for (int i = 0; i < Ios.Count; i++)
            {
                PrimVolt2 += Math.Pow(Ios[i], 2);
            }
            PrimVolt2 = Math.Sqrt(PrimVolt2 / Ios.Count) * this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.CorrectionFactor;


            double PrimVolt3 = 0;
            for (int i = 0; i < Ips.Count; i++)
            {
                PrimVolt3 += Math.Pow(Ips[i], 2);
            }
            PrimVolt3 = Math.Sqrt(PrimVolt3 / Ips.Count) * this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.CorrectionFactor;
            double SecondVolt3 = 0;
            for (int i = 0; i < Vo2.Count; i++)
            {
                SecondVolt3 += Math.Pow(Vo2[i], 2);
            }
            SecondVolt3 = Math.Sqrt(SecondVolt3 / Vo2.Count);

            double SecondVolt2 = 0;
            for (int i = 0; i < Is.Count; i++)
            {
                SecondVolt2 += Math.Pow(Is[i], 2);
            }
            SecondVolt2 = Math.Sqrt(SecondVolt2 / Is.Count);


            // The nameplate current ratio is the target the three windows are scored against, for
            // example 1000 A / 5 A = 200.
            double nameplateRatio = this.TestTemplate.CTtest.TestObject.PrimaryCurrent / this.TestTemplate.CTtest.TestObject.SecondaryCurrent;

            // Window 2 is the default result. It is replaced only by a window whose quotient is
            // strictly closer to the nameplate ratio.
            Vmeas = SecondVolt;
            Vinj = PrimVolt;

            // The three checks pick the closest quotient, and on a tie the earlier window is kept.
            // Example with nameplate 200 and quotients 198, 201 and 203: the distances are 2, 1
            // and 3, so candidate 2 wins, and window 4 then loses against it. Any comparison with
            // NaN is false, so a NaN quotient for window 2 keeps window 2 whatever the others
            // give.
            int candidate = 1;
            if (Math.Abs(nameplateRatio - PrimVolt2 / SecondVolt2) < Math.Abs(nameplateRatio - PrimVolt / SecondVolt))
            {

                candidate = 2;
                Vmeas = SecondVolt2; Vinj = PrimVolt2;

            }
            // This is reached with candidate 1 only when window 3 did not win, so window 4 is
            // measured against window 2 here and against window 3 in the next check.
            if ((candidate == 1) && (Math.Abs(nameplateRatio - PrimVolt3 / SecondVolt3) < Math.Abs(nameplateRatio - PrimVolt / SecondVolt)))
            {
                candidate = 3;
                Vmeas = SecondVolt3; Vinj = PrimVolt3;
            }
            if ((candidate == 2) && (Math.Abs(nameplateRatio - PrimVolt3 / SecondVolt3) < Math.Abs(nameplateRatio - PrimVolt2 / SecondVolt2)))
            {
                candidate = 3;
                Vmeas = SecondVolt3; Vinj = PrimVolt3;
            }



        }

        /// <summary>
        /// Grades the voltage-method results already stored in RatioAndPolarity_WithVoltage
        /// (DevAct, PolarityActminute, PolarityPhaseAct). The limits are picked by core type,
        /// accuracy class and a load percentage, and the method writes RatioAssess, PhaseAssess and
        /// PolAssess. Its limit tables hold the same values as CTAssessment_WithCurrent's, so
        /// changing one table without the other makes the two methods grade differently.
        /// </summary>
        private void CTAssessment_WithVoltage()
        {
            // Burden_Actual is Burden times the nameplate ratio, taken as a percentage of Vtest,
            // then divided by PrimaryCurrent. Example: Burden 15, 1000/5 A (ratio 200), Vtest 100
            // and PrimaryCurrent 1000 give 15 * 200 * 100 / 100 / 1000 = 3, the lowest band. A
            // zero Vtest or SecondaryCurrent gives infinity or NaN. NaN fails every <= test and
            // lands in the last band.
            double Burden_Actual = (this.TestTemplate.CTtest.TestObject.Burden * (this.TestTemplate.CTtest.TestObject.PrimaryCurrent / this.TestTemplate.CTtest.TestObject.SecondaryCurrent))*100/this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest/ this.TestTemplate.CTtest.TestObject.PrimaryCurrent;
            double Dev_Permit = 0;
            // The measuring classes _02 to _3 use three load bands (up to 5, above 5 to 20, above
            // 20). The s classes use up to 1, above 1 to 5, and above 5. ClassF00 splits at 50,
            // and protection classes ignore the load. A core type or class not listed here leaves
            // Dev_Permit at 0.
            switch (this.TestTemplate.CTtest.TestObject.CoreType)
            {
                case CoreTypes.Measuring:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss._02:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.4;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.2;
                            }
                            else
                            {
                                Dev_Permit = 0.1;
                            }
                            break;
                        case TestSettingClasss._05:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.75;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.35;
                            }
                            else
                            {
                                Dev_Permit = 0.2;
                            }
                            break;
                        case TestSettingClasss._1:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 1.5;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.75;
                            }
                            else
                            {
                                Dev_Permit = 0.5;
                            }
                            break;
                        case TestSettingClasss._3:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 3;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 1.5;
                            }
                            else
                            {
                                Dev_Permit = 1;
                            }
                            break;
                        case TestSettingClasss._02s:
                            if (Burden_Actual <= 1)
                            {
                                Dev_Permit = 0.75;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.35;
                            }
                            else
                            {
                                Dev_Permit = 0.2;
                            }
                            break;
                        case TestSettingClasss._05s:
                            if (Burden_Actual <= 1)
                            {
                                Dev_Permit = 1.5;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.75;
                            }
                            else
                            {
                                Dev_Permit = 0.5;
                            }
                            break;
                        case TestSettingClasss.ClassF00:
                            if (Burden_Actual <= 50)
                            {
                                Dev_Permit = 3;
                            }
                            else
                            {
                                Dev_Permit = 5;
                            }
                            break;
                    }
                    break;
                case CoreTypes.Protection:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss.Class_P_5PX:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.Class_P_10PX:
                            Dev_Permit = 3;
                            break;
                        case TestSettingClasss.Class_P_5PPX:
                            Dev_Permit = 0.25;
                            break;
                        case TestSettingClasss.Class_TPS:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.TPX:
                            Dev_Permit = 0.5;
                            break;
                        case TestSettingClasss.TPZ:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.X_or_PX:
                            Dev_Permit = 1;
                            break;
                    }
                    break;
            }
            // ClassMultiplier scales only the deviation limit; the angle limit below is used
            // unscaled. Example: class _05 above 20% load gives 0.2, and a multiplier of 2 makes
            // it 0.4.
            Dev_Permit = this.TestTemplate.CTtest.TestObject.ClassMultiplier * Dev_Permit;
            // The limit is inclusive, so a |DevAct| equal to the permit passes. With Dev_Permit 0,
            // only a DevAct of exactly 0 passes.
            if (Dev_Permit >= Math.Abs(this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.DevAct))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.RatioAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.RatioAssess = PolAssessment.Failed;
            }
            // Angle limits use the same band boundaries as the deviation limits and are compared
            // with |PolarityActminute|. Unlisted combinations leave the limit at 0.
            double Angle_Permit = 0;
            switch (this.TestTemplate.CTtest.TestObject.CoreType)
            {
                case CoreTypes.Measuring:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss._02:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 15;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 8;
                            }
                            else
                            {
                                Angle_Permit = 5;
                            }
                            break;
                        case TestSettingClasss._05:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 30;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 15;
                            }
                            else
                            {
                                Angle_Permit = 10;
                            }
                            break;
                        case TestSettingClasss._1:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 90;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 45;
                            }
                            else
                            {
                                Angle_Permit = 30;
                            }
                            break;
                        case TestSettingClasss._3:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 180;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 90;
                            }
                            else
                            {
                                Angle_Permit = 60;
                            }
                            break;
                        case TestSettingClasss._02s:
                            if (Burden_Actual <= 1)
                            {
                                Angle_Permit = 30;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Angle_Permit = 15;
                            }
                            else
                            {
                                Angle_Permit = 10;
                            }
                            break;
                        case TestSettingClasss._05s:
                            if (Burden_Actual <= 1)
                            {
                                Angle_Permit = 90;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Angle_Permit = 45;
                            }
                            else
                            {
                                Angle_Permit = 30;
                            }
                            break;
                        case TestSettingClasss.ClassF00:
                            if (Burden_Actual <= 50)
                            {
                                Angle_Permit = 90;
                            }
                            else
                            {
                                Angle_Permit = 360;
                            }
                            break;
                    }
                    break;
                case CoreTypes.Protection:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss.Class_P_5PX:
                            Angle_Permit = 60;
                            break;
                        case TestSettingClasss.Class_P_10PX:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.Class_P_5PPX:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.Class_TPS:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.TPX:
                            Angle_Permit = 30;
                            break;
                        case TestSettingClasss.TPZ:
                            Angle_Permit = 60;
                            break;
                        case TestSettingClasss.X_or_PX:
                            Angle_Permit = 180;
                            break;
                    }
                    break;
            }
            // The angle check is inclusive like the ratio check, and the sign of the phase error
            // is ignored.
            if (Angle_Permit >= Math.Abs(this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityActminute))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PhaseAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PhaseAssess = PolAssessment.Failed;
            }
            // Polarity passes only for a phase strictly between 45 and 135, a window centred on
            // 90. Exactly 45 or 135 fails.
            if ((this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityPhaseAct < 135) && (this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityPhaseAct > 45))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolAssess = PolAssessment.Failed;
            }

        }

        /// <summary>
        /// Applies the same grading as CTAssessment_WithVoltage to the current-method values Dev,
        /// ActPhase_Minute and ActPhase in RatioAndPolarity_WithCurrent. Only the load percentage
        /// and the polarity window differ.
        /// </summary>
        private void CTAssessment_WithCurrent()
        {
            // Here the load is the test current as a percentage of PrimaryCurrent. Example: ITest
            // 50 with PrimaryCurrent 1000 gives 5, the lowest band for the non-s classes and the
            // middle band (above 1 to 5) for the s classes. A zero PrimaryCurrent with a positive
            // ITest gives infinity, which falls in the last band.
            double Burden_Actual = (this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ITest * 100) / this.TestTemplate.CTtest.TestObject.PrimaryCurrent;
            double Dev_Permit = 0;
            // The band boundaries and limit values repeat those in CTAssessment_WithVoltage entry
            // for entry, and unlisted combinations again leave the limit at 0.
            switch (this.TestTemplate.CTtest.TestObject.CoreType)
            {
                case CoreTypes.Measuring:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss._02:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.4;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.2;
                            }
                            else
                            {
                                Dev_Permit = 0.1;
                            }
                            break;
                        case TestSettingClasss._05:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.75;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.35;
                            }
                            else
                            {
                                Dev_Permit = 0.2;
                            }
                            break;
                        case TestSettingClasss._1:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 1.5;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 0.75;
                            }
                            else
                            {
                                Dev_Permit = 0.5;
                            }
                            break;
                        case TestSettingClasss._3:
                            if (Burden_Actual <= 5)
                            {
                                Dev_Permit = 3;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Dev_Permit = 1.5;
                            }
                            else
                            {
                                Dev_Permit = 1;
                            }
                            break;
                        case TestSettingClasss._02s:
                            if (Burden_Actual <= 1)
                            {
                                Dev_Permit = 0.75;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.35;
                            }
                            else
                            {
                                Dev_Permit = 0.2;
                            }
                            break;
                        case TestSettingClasss._05s:
                            if (Burden_Actual <= 1)
                            {
                                Dev_Permit = 1.5;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Dev_Permit = 0.75;
                            }
                            else
                            {
                                Dev_Permit = 0.5;
                            }
                            break;
                        case TestSettingClasss.ClassF00:
                            if (Burden_Actual <= 50)
                            {
                                Dev_Permit = 3;
                            }
                            else
                            {
                                Dev_Permit = 5;
                            }
                            break;
                    }
                    break;
                case CoreTypes.Protection:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss.Class_P_5PX:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.Class_P_10PX:
                            Dev_Permit = 3;
                            break;
                        case TestSettingClasss.Class_P_5PPX:
                            Dev_Permit = 0.25;
                            break;
                        case TestSettingClasss.Class_TPS:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.TPX:
                            Dev_Permit = 0.5;
                            break;
                        case TestSettingClasss.TPZ:
                            Dev_Permit = 1;
                            break;
                        case TestSettingClasss.X_or_PX:
                            Dev_Permit = 1;
                            break;
                    }
                    break;
            }
            // As in the voltage method, only the deviation limit is multiplied by ClassMultiplier.
            Dev_Permit = this.TestTemplate.CTtest.TestObject.ClassMultiplier * Dev_Permit;
            // The comparison on |Dev| is inclusive, so a zero permit passes only a zero deviation.
            if (Dev_Permit >= Math.Abs(this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Dev))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.RatioAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.RatioAssess = PolAssessment.Failed;
            }
            // The angle limits, identical to the voltage method's, are checked against
            // |ActPhase_Minute| without ClassMultiplier.
            double Angle_Permit = 0;
            switch (this.TestTemplate.CTtest.TestObject.CoreType)
            {
                case CoreTypes.Measuring:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss._02:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 15;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 8;
                            }
                            else
                            {
                                Angle_Permit = 5;
                            }
                            break;
                        case TestSettingClasss._05:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 30;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 15;
                            }
                            else
                            {
                                Angle_Permit = 10;
                            }
                            break;
                        case TestSettingClasss._1:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 90;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 45;
                            }
                            else
                            {
                                Angle_Permit = 30;
                            }
                            break;
                        case TestSettingClasss._3:
                            if (Burden_Actual <= 5)
                            {
                                Angle_Permit = 180;
                            }
                            else if (Burden_Actual > 5 && Burden_Actual <= 20)
                            {
                                Angle_Permit = 90;
                            }
                            else
                            {
                                Angle_Permit = 60;
                            }
                            break;
                        case TestSettingClasss._02s:
                            if (Burden_Actual <= 1)
                            {
                                Angle_Permit = 30;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Angle_Permit = 15;
                            }
                            else
                            {
                                Angle_Permit = 10;
                            }
                            break;
                        case TestSettingClasss._05s:
                            if (Burden_Actual <= 1)
                            {
                                Angle_Permit = 90;
                            }
                            else if (Burden_Actual > 1 && Burden_Actual <= 5)
                            {
                                Angle_Permit = 45;
                            }
                            else
                            {
                                Angle_Permit = 30;
                            }
                            break;
                        case TestSettingClasss.ClassF00:
                            if (Burden_Actual <= 50)
                            {
                                Angle_Permit = 90;
                            }
                            else
                            {
                                Angle_Permit = 360;
                            }
                            break;
                    }
                    break;
                case CoreTypes.Protection:
                    switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                    {
                        case TestSettingClasss.Class_P_5PX:
                            Angle_Permit = 60;
                            break;
                        case TestSettingClasss.Class_P_10PX:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.Class_P_5PPX:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.Class_TPS:
                            Angle_Permit = 360;
                            break;
                        case TestSettingClasss.TPX:
                            Angle_Permit = 30;
                            break;
                        case TestSettingClasss.TPZ:
                            Angle_Permit = 60;
                            break;
                        case TestSettingClasss.X_or_PX:
                            Angle_Permit = 180;
                            break;
                    }
                    break;
            }
            if (Angle_Permit >= Math.Abs(this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ActPhase_Minute))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PhaseAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PhaseAssess = PolAssessment.Failed;
            }
            // Polarity passes for ActPhase strictly between -45 and 45, a window centred on 0
            // rather than on 90 as in the voltage method. Exactly -45 or 45 fails.
            if ((this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ActPhase < 45) && (this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ActPhase > -45))
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PolAssess = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PolAssess = PolAssessment.Failed;
            }
        }

        /// <summary>
        /// Grades the excitation result into Assess_Excitation. For protection cores of class
        /// Class_TPS or Class_P_5PPX it checks the measured values against limits. For every other
        /// class or core type it only records whether both excitation values were obtained.
        /// </summary>
        private void CTAssessment_Excitaion()
        {
            // The required voltage is Calc_Vexc_with_Vmax320 when it is at most 320 and the test
            // frequency equals the object's frequency; otherwise it is Calc_Vexc_Nominal. Example:
            // 300 at matching frequency gives 300, while 350, or 300 at another frequency, falls
            // back to the nominal value. testvexc is used only in the protection branch.
            double testvexc = ((this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320 <= 320) && (this.TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test == this.TestTemplate.CTtest.TestObject.Frequency_TestObject)) ? this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320 : this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_Nominal;
            if (this.TestTemplate.CTtest.TestObject.CoreType == CoreTypes.Protection)
            {
                // The return sits inside the shared case, so other protection classes leave the
                // switch and fall through to the generic check below.
                switch (this.TestTemplate.CTtest.TestObject.TestSettingClass)
                {
                    case TestSettingClasss.Class_TPS:
                    case TestSettingClasss.Class_P_5PPX:
                        // Passing needs both a voltage at or above testvexc and a current at or
                        // below ExcitingCurrent. If either condition fails, the result is Failed.
                        if (this.TestTemplate.CTtest.ExcitationTest.VexAct >= testvexc && this.TestTemplate.CTtest.ExcitationTest.IexAct <= this.TestTemplate.CTtest.TestObject.ExcitingCurrent)
                        {
                          
                            this.TestTemplate.CTtest.ExcitationTest.Assess_Excitation = PolAssessment.Passed;
                            
                        }
                        else
                        {
                            this.TestTemplate.CTtest.ExcitationTest.Assess_Excitation = PolAssessment.Failed;
                        }
                        return;
                }
            }
            // A value of -1E+16 in either field marks it as not obtained and yields Not_Tested.
            // Any other pair is Passed without a limit check, so this path never produces Failed.
            if (this.TestTemplate.CTtest.ExcitationTest.VexAct != -1E+16 && this.TestTemplate.CTtest.ExcitationTest.IexAct != -1E+16)
            {
                this.TestTemplate.CTtest.ExcitationTest.Assess_Excitation = PolAssessment.Passed;
            }
            else
            {
                this.TestTemplate.CTtest.ExcitationTest.Assess_Excitation = PolAssessment.Not_Tested;
            }
        }
    }
}
