/*
 * Turns recorded test results into energy figures and reads signal values at given times.
 * CalculateEnergyAccordingToBinary computes injected active and reactive energy from the phasors
 * of a fragment. For meter pulse tests it also steps forward in 1 ms increments from the first
 * rising edge of a binary contact, sums products of voltage and current samples, and counts rising
 * edges through CalculateDryContactByTime. That pulse state lives in the Watt* and Var* fields,
 * carries over between calls so each call continues where the last one stopped, and is reset by
 * ClearEnergyParameters. The interpolation helpers find a sample index with CalculateOrd and then
 * interpolate between neighbouring graph points.
 */
using QuareLia;
using System;
using ZedGraph;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace LorroVan.Master
{
    public partial class MasterController
    {
        /// <summary>
        /// When the signal is active, it copies RMS, first-harmonic amplitude, phase relative to
        /// the reference (through CalcAngle) and frequency into the four Content objects. When it
        /// is inactive, all four are set to 1e16.
        /// </summary>
        private void UpdateValue(bool isActive, Content amplitude, Content harmonic1,
            Content phase, Content frequency, SignalResult result, double phaseReferenceSignal)
        {
            if (isActive)
            {
                amplitude.Value = result.RMS;
                harmonic1.Value = result.Har1_amp;
                phase.Value = this.CalcAngle(result.Phase, phaseReferenceSignal);
                frequency.Value = result.Frequency;
            }
            else
            {
                amplitude.Value = 1e16;
                harmonic1.Value = 1e16;
                phase.Value = 1e16;
                frequency.Value = 1e16;
            }
        }

        /// <summary>
        /// Writes four energy values into frag: injected real and imaginary energy from phasors,
        /// then metered and pulse-derived energy for whichever of the Watt and Var pulse modes are
        /// enabled.
        /// </summary>
        public void CalculateEnergyAccordingToBinary(_BaseFrag frag)
        {
            // The smaller of the actual and result times, clamped at zero. Example: actual 2.4 and
            // result 2.0 give 2.0; a negative minimum gives 0.
            double finalTestTime = Math.Max(Math.Min(this.TotalTimeActual, this.TotalTimeResult), 0);

            // Sums V·I·cos(φV−φI) over the three phases, with angles converted from degrees to
            // radians, and multiplies by TotalTimeResult/3600. Note that TotalTimeResult is used
            // here, not finalTestTime.
            double E = ((frag.Va1AmplitudeDoub * frag.Ia1AmplitudeDoub * Math.Cos((frag.Va1PhaseDoub - frag.Ia1PhaseDoub) * Math.PI / 180)
                    + frag.Va2AmplitudeDoub * frag.Ia2AmplitudeDoub * Math.Cos((frag.Va2PhaseDoub - frag.Ia2PhaseDoub) * Math.PI / 180)
                    + frag.Va3AmplitudeDoub * frag.Ia3AmplitudeDoub * Math.Cos((frag.Va3PhaseDoub - frag.Ia3PhaseDoub) * Math.PI / 180))
                    * this.TotalTimeResult / 3600);
            frag.Temp_E_Injected_Real.Value = E;

            // Same three-phase sum as E, but with sin in place of cos.
            double Q = ((frag.Va1AmplitudeDoub * frag.Ia1AmplitudeDoub * Math.Sin((frag.Va1PhaseDoub - frag.Ia1PhaseDoub) * Math.PI / 180)
                    + frag.Va2AmplitudeDoub * frag.Ia2AmplitudeDoub * Math.Sin((frag.Va2PhaseDoub - frag.Ia2PhaseDoub) * Math.PI / 180)
                    + frag.Va3AmplitudeDoub * frag.Ia3AmplitudeDoub * Math.Sin((frag.Va3PhaseDoub - frag.Ia3PhaseDoub) * Math.PI / 180))
                    * this.TotalTimeResult / 3600);
            frag.Temp_E_Injected_Imaginary.Value = Q;

            #region Watt

            if (this.TestNear.Watt_HourPerPulsStatus)
            {
                bool isNeedFinalCalc = false;
                // The start point is found only once, while WattFinalTime is still -1 (as set by
                // ClearEnergyParameters) and a contact is configured. It is the first 0→1 change
                // of that contact between consecutive results that falls within finalTestTime.
                if (this.WattFinalTime == -1 && this.TestNear.Watt_BinaryContactForPulseMeter != -1)
                {
                    for (int i = 0; i < this.CurrentResultList.Count - 1; i++)
                    {
                        // TotalTime is divided by MathConst.Pow_10_4 so that it can be compared
                        // with finalTestTime.
                        if (CurrentResultList[i].TripValues[this.TestNear.Watt_BinaryContactForPulseMeter] == 0
                            && CurrentResultList[i + 1].TripValues[this.TestNear.Watt_BinaryContactForPulseMeter] == 1
                            && CurrentResultList[i + 1].TotalTime / MathConst.Pow_10_4 <= finalTestTime)
                        {
                            this.WattFinalTime = CurrentResultList[i + 1].TotalTime / MathConst.Pow_10_4;

                            // The counter starts at 0, and the first-time flag stops the starting
                            // edge itself from being counted as a pulse.
                            WattCounterPuls = 0;
                            WattisfirstTime = true;
                            break;
                        }
                    }
                }

                // While no start edge has been found, WattFinalTime stays negative, the metered
                // value is computed from whatever was accumulated, and no samples are taken.
                if (this.WattFinalTime >= 0)
                {
                    // Starts from where the previous call stopped, so repeated calls while a test
                    // runs only process new time. Each step is 1 ms.
                    for (double timeTemp = this.WattFinalTime; timeTemp <= finalTestTime; timeTemp += 0.001)//این عدد دقت می باشد
                    {
                        // A rising edge is detected by comparing the contact at t with the contact
                        // at t−0.001. On each edge after the start, the energy summed since the
                        // previous edge moves into the stored total.
                        if (!WattisfirstTime && this.CalculateDryContactByTime(timeTemp, this.TestNear.Watt_BinaryContactForPulseMeter) == 1
                           && this.CalculateDryContactByTime(timeTemp - 0.001, this.TestNear.Watt_BinaryContactForPulseMeter) == 0)
                        {
                            WattCounterPuls++;
                            // The stored total therefore only includes energy up to the last
                            // complete pulse; the rest stays in the delta until the next edge.
                            this.WattStoreEValueintegral += WattDeltaStoreEValueintegral;
                            this.WattDeltaStoreEValueintegral = 0;
                        }
                        WattisfirstTime = false;

                        isNeedFinalCalc = true;
                        // Records the last processed time; the +0.001 after the loop makes the
                        // next call begin one step later.
                        this.WattFinalTime = timeTemp;
                        // Instantaneous values of signals 0–2 (voltage) and 4–6 (current), read at
                        // the same time.
                        double VA_Ampl = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 0, BothRMSINS.INS,
                              true, timeTemp, 0, -1, false, false, false, false).Value;
                        double VA_AmplC = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 1, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;
                        double VA_AmplD = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 2, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;

                        double IA_Ampl = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 4, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;
                        double IA_AmplC = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 5, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;
                        double IA_AmplD = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 6, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;
                        this.WattDeltaStoreEValueintegral += ((VA_Ampl * IA_Ampl) + (VA_AmplC * IA_AmplC) + (VA_AmplD * IA_AmplD));
                    }
                    if (isNeedFinalCalc)
                    {
                        this.WattFinalTime += 0.001;
                    }
                }

                // Example: a stored sum of 7,200,000 gives 2.
                frag.Temp_Erms_Meter_Real.Value = this.WattStoreEValueintegral / 3600000d;

                double PulsesPerPower = 1;
                if (this.TestNear.Watt_PulseSettings_isPrimary)
                {
                    // In primary mode, the scale is the inverse of the product of the
                    // PrimaryBaseValue in rows 5 and 6 of the decimal-places table. Otherwise the
                    // scale stays at 1.
                    PulsesPerPower = 1d / (
                        (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[5][DTBLNumberOfDecimalPlaces.colObject.ToString()]
                        as NumberOfDecimalPlacesData).PrimaryBaseValue
                        * (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[6][DTBLNumberOfDecimalPlaces.colObject.ToString()]
                        as NumberOfDecimalPlacesData).PrimaryBaseValue
                        ); // Wh
                }
                // Index 0–3 multiplies the scale by 1, 10^3, 10^6 or 10^9. Any other index leaves
                // it unchanged.
                if (this.TestNear.Watt_SelectedIndexPulsePer == 0)//Wh
                {
                    PulsesPerPower *= 1d;
                }
                else if (this.TestNear.Watt_SelectedIndexPulsePer == 1)//kWh
                {
                    PulsesPerPower *= 1000d;
                }
                else if (this.TestNear.Watt_SelectedIndexPulsePer == 2)//MWh
                {
                    PulsesPerPower *= 1000000d;
                }
                else if (this.TestNear.Watt_SelectedIndexPulsePer == 3)//GWh
                {
                    PulsesPerPower *= 1000000000d;
                }

                if (this.TestNear.Watt_HourPerPulsStatus)
                {
                    // Pulse count ÷ (PulseNumber ÷ ValueOfPowerPer) × scale. Example: 10 pulses,
                    // PulseNumber 1000, ValueOfPowerPer 1 and index 1 give 10/1000×1000 = 10.
                    frag.Temp_E_Pulse_Real.Value = (this.WattCounterPuls / (this.TestNear.Watt_PulseSettings_PulseNumber.Value
                                                    / this.TestNear.Watt_PulseSettings_ValueOfPowerPer.Value)) * PulsesPerPower;
                }

            }

            #endregion

            #region Var

            // Mirrors the Watt block, with its own Var* state fields and contact. The only
            // difference is that current samples are taken a quarter period later.
            if (this.TestNear.Var_HourPerPulsStatus)
            {
                bool isNeedFinalCalc = false;
                if (this.VarFinalTime == -1 && this.TestNear.Var_BinaryContactForPulseMeter != -1)
                {
                    for (int i = 0; i < this.CurrentResultList.Count - 1; i++)
                    {
                        if (CurrentResultList[i].TripValues[this.TestNear.Var_BinaryContactForPulseMeter] == 0
                            && CurrentResultList[i + 1].TripValues[this.TestNear.Var_BinaryContactForPulseMeter] == 1
                            && CurrentResultList[i + 1].TotalTime / MathConst.Pow_10_4 <= finalTestTime)
                        {
                            this.VarFinalTime = CurrentResultList[i + 1].TotalTime / MathConst.Pow_10_4;

                            VarCounterPuls = 0;
                            VarisfirstTime = true;
                            break;
                        }
                    }
                }

                if (this.VarFinalTime >= 0)
                {
                    for (double timeTemp = this.VarFinalTime; timeTemp <= finalTestTime; timeTemp += 0.001)//این عدد دقت می باشد
                    {
                        if (!VarisfirstTime && this.CalculateDryContactByTime(timeTemp, this.TestNear.Var_BinaryContactForPulseMeter) == 1
                           && this.CalculateDryContactByTime(timeTemp - 0.001, this.TestNear.Var_BinaryContactForPulseMeter) == 0)
                        {
                            VarCounterPuls++;
                            this.VarStoreEValueintegral += VarDeltaStoreEValueintegral;
                            this.VarDeltaStoreEValueintegral = 0;
                        }
                        VarisfirstTime = false;

                        isNeedFinalCalc = true;
                        this.VarFinalTime = timeTemp;
                        double VA_Ampl = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 0, BothRMSINS.INS,
                              true, timeTemp, 0, -1, false, false, false, false).Value;
                        double VA_AmplC = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 1, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;
                        double VA_AmplD = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 2, BothRMSINS.INS,
                             true, timeTemp, 0, -1, false, false, false, false).Value;

                        // Current is read 0.25/FNom later than voltage, a quarter of the nominal
                        // period (5 ms at 50 Hz), so that the summed products reflect the reactive
                        // part. FNom must be nonzero.
                        double IA_Ampl = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 4, BothRMSINS.INS,
                             true, timeTemp + 0.25 / this.XRioData.XRio.Rio.Device.NominalValues.FNom, 0, -1, false, false, false, false).Value;
                        double IA_AmplC = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 5, BothRMSINS.INS,
                             true, timeTemp + 0.25 / this.XRioData.XRio.Rio.Device.NominalValues.FNom, 0, -1, false, false, false, false).Value;
                        double IA_AmplD = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculateSignalValueByTime, -1, 6, BothRMSINS.INS,
                             true, timeTemp + 0.25 / this.XRioData.XRio.Rio.Device.NominalValues.FNom, 0, -1, false, false, false, false).Value;

                        this.VarDeltaStoreEValueintegral += ((VA_Ampl * IA_Ampl) + (VA_AmplC * IA_AmplC) + (VA_AmplD * IA_AmplD));
                    }
                    if (isNeedFinalCalc)
                    {
                        this.VarFinalTime += 0.001;
                    }
                }


                // Same 1 ms-sample scaling as the Watt metered value.
                frag.Temp_Erms_Meter_Imaginary.Value = this.VarStoreEValueintegral / 3600000d;

                double PulsesPerPower = 1;
                if (this.TestNear.Var_PulseSettings_isPrimary)
                {
                    PulsesPerPower = 1d / (
                        (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[5][DTBLNumberOfDecimalPlaces.colObject.ToString()]
                        as NumberOfDecimalPlacesData).PrimaryBaseValue
                        * (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[6][DTBLNumberOfDecimalPlaces.colObject.ToString()]
                        as NumberOfDecimalPlacesData).PrimaryBaseValue
                        ); // VARh
                }
                if (this.TestNear.Var_SelectedIndexPulsePer == 0)//VARh
                {
                    PulsesPerPower *= 1d;
                }
                else if (this.TestNear.Var_SelectedIndexPulsePer == 1)//kVARh
                {
                    PulsesPerPower *= 1000d;
                }
                else if (this.TestNear.Var_SelectedIndexPulsePer == 2)//MVARh
                {
                    PulsesPerPower *= 1000000d;
                }
                else if (this.TestNear.Var_SelectedIndexPulsePer == 3)//GVARh
                {
                    PulsesPerPower *= 1000000000d;
                }

                if (this.TestNear.Var_HourPerPulsStatus)
                {
                    // Same formula as the Watt pulse value, using the Var pulse settings and the
                    // Var scale.
                    frag.Temp_E_Pulse_Imaginary.Value = (this.VarCounterPuls / (this.TestNear.Var_PulseSettings_PulseNumber.Value
                                                    / this.TestNear.Var_PulseSettings_ValueOfPowerPer.Value)) * PulsesPerPower;
                }

            }

            #endregion

        }

        /// <summary>
        /// Returns the phase relative to the reference, normalised by Mathematics.Angle180.
        /// </summary>
        private double CalcAngle(double phase, double phaseReferenceSignal)
        {
            // A reference of exactly 0 returns the phase as it is, with no normalisation applied.
            if (phaseReferenceSignal == 0)
            {
                return phase;
            }
            return Mathematics.Angle180(phase - phaseReferenceSignal);
        }

        /// <summary>
        /// Adds frame durations from TimeArray to the caller's totalTime and returns the first
        /// frame whose running end reaches exactTime (compared to 6 digits). Example: durations
        /// {1,2,3}, starting total 0, time 2.5 give frame 1 and totalTime 3. It returns -1 when the
        /// time is past the last frame, and totalTime then holds the full sum.
        /// </summary>
        protected int GetFrameIndexByTime(double exactTime, ref double totalTime)
        {
            int frameResult = -1;
            for (int i = 0; i < this.TestNear.TimeArray.Count; i++)
            {
                totalTime += this.TestNear.TimeArray[i];
                if (Mathematics.IsLessOrEqual(exactTime, totalTime, 6))
                {
                    frameResult = i;
                    break;
                }
            }
            return frameResult;
        }

        /// <summary>
        /// Returns the state of the contact at the latest result whose time is at or before the
        /// given time. It returns 0 when no test is running and no result is ready, when the time
        /// is past the end, or when the time is before the first result.
        /// </summary>
        public int CalculateDryContactByTime(double time, int contactIndex)
        {
            if (this.IsTestRunning == false && this.IsResultReady == false)
            {
                return 0;
            }

            // The end time is the last result's TotalTime, scaled by MathConst.Pow_10_4, minus
            // PrefTime. CurrentResultList must hold at least one entry here.
            double totalTime = this.CurrentResultList[this.CurrentResultList.Count - 1].TotalTime / MathConst.Pow_10_4 - this.PrefTime;
            if (time > totalTime)
            {
                return 0;
            }

            int indexResults = -1;
            // Scans from the newest entry backwards, comparing to 5 digits, and stops at the first
            // entry found.
            for (int i = this.CurrentResultList.Count - 1; i >= 0 && indexResults == -1; i--)
            {
                if (Mathematics.IsLessOrEqual(this.CurrentResultList[i].TotalTime / MathConst.Pow_10_4, time, 5))
                {
                    indexResults = i;
                }
            }

            if (indexResults == -1)
            {
                return 0;
            }

            // contactIndex must be within the bounds of TripValues.
            return this.CurrentResultList[indexResults].TripValues[contactIndex];
        }

        #region splitt  calculation
        /// <summary>
        /// Linear interpolation at time between sample ord and its neighbour. It uses ord and ord+1
        /// when a next point exists, otherwise ord−1 and ord. The x positions are rebuilt from
        /// Points[ord].X ± delta_time, not read from the neighbour.
        /// </summary>
        private double CalculateValueFromLineItemMainByTwoPoints(LineItem lineItem, double time, double delta_time, int ord, bool isPhase)
        {
            double point1_X = 0;
            double point2_X = 0;
            double point1_Y = 0;
            double point2_Y = 0;

            // Forward case: the next point must lie exactly delta_time after ord (to 4 digits),
            // otherwise the method returns 0 as a gap result.
            if (lineItem.Points.Count - 1 >= ord + 1)
            {
                point1_X = (lineItem.Points[ord].X) + 0 * delta_time;
                point2_X = (lineItem.Points[ord].X) + 1 * delta_time;
                point1_Y = lineItem.Points[ord].Y;
                point2_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord + 1].X, point2_X, 4))
                {
                    point2_Y = lineItem.Points[ord + 1].Y;
                }
                else
                {
                    return 0;
                }

                // For phase values on opposite sides of ±180, with both magnitudes above 160, 360
                // is added to the negative one so that the interpolation passes through 180 rather
                // than 0. Example: 170 and −170 become 170 and 190, with midpoint 180.
                if (isPhase && point1_Y * point2_Y < 0 && Math.Abs(point1_Y) > 160 && Math.Abs(point2_Y) > 160)
                {
                    if (point1_Y < 0)
                    {
                        point1_Y += 360;
                    }
                    else
                    {
                        point2_Y += 360;
                    }
                }
                return Mathematics.Interpolation(point1_X, point2_X, point1_Y, point2_Y, time);
            }
            else
            {
                // Backward case for the last point. It needs ord ≥ 1; there is no spacing check on
                // ord−1, and its y value is used at x = Points[ord].X − delta_time.
                point1_X = (lineItem.Points[ord].X) - 1 * delta_time;
                point2_X = (lineItem.Points[ord].X);
                point1_Y = lineItem.Points[ord - 1].Y;
                point2_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord].X, point2_X, 4))
                {
                    point2_Y = lineItem.Points[ord].Y;
                }

                if (isPhase && point1_Y * point2_Y < 0 && Math.Abs(point1_Y) > 160 && Math.Abs(point2_Y) > 160)
                {
                    if (point1_Y < 0)
                    {
                        point1_Y += 360;
                    }
                    else
                    {
                        point2_Y += 360;
                    }
                }
                return Mathematics.Interpolation(point1_X, point2_X, point1_Y, point2_Y, time);
            }
        }

        /// <summary>
        /// Interpolation through three samples via Mathematics.Interpolation2. It centres on ord
        /// when a next point exists, otherwise it uses ord−2 to ord.
        /// </summary>
        private double CalculateValueFromLineItemMainByThreePoints(LineItem lineItem, double time, double delta_time, int ord)
        {
            double point1_X = 0;
            double point2_X = 0;
            double point3_X = 0;
            double point1_Y = 0;
            double point2_Y = 0;
            double point3_Y = 0;

            // Centred case: it needs ord ≥ 1, and both neighbours must sit exactly delta_time away
            // (to 4 digits), or the method returns 0.
            if (lineItem.Points.Count - 1 >= ord + 1)
            {
                point1_X = (lineItem.Points[ord].X) - 1 * delta_time;
                point2_X = (lineItem.Points[ord].X) + 0 * delta_time;
                point3_X = (lineItem.Points[ord].X) + 1 * delta_time;
                point1_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord - 1].X, point1_X, 4))
                {
                    point1_Y = lineItem.Points[ord - 1].Y;
                }
                else
                {
                    return 0;
                }

                point2_Y = lineItem.Points[ord].Y;

                point3_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord + 1].X, point3_X, 4))
                {
                    point3_Y = lineItem.Points[ord + 1].Y;
                }
                else
                {
                    return 0;
                }

                return Mathematics.Interpolation2(point1_X, point2_X, point3_X, point1_Y, point2_Y, point3_Y, time);
            }
            else
            {
                // End case: it needs ord ≥ 2. If ord−2 is not spaced as expected, its y value
                // stays 0 and the method still interpolates instead of returning.
                point1_X = (lineItem.Points[ord].X) - 2 * delta_time;
                point2_X = (lineItem.Points[ord].X) - 1 * delta_time;
                point3_X = (lineItem.Points[ord].X);

                point1_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord - 2].X, point1_X, 4))
                {
                    point1_Y = lineItem.Points[ord - 2].Y;
                }

                point2_Y = lineItem.Points[ord - 1].Y;
                point3_Y = 0;
                if (Mathematics.IsEqual(lineItem.Points[ord].X, point3_X, 4))
                {
                    point3_Y = lineItem.Points[ord].Y;
                }



                return Mathematics.Interpolation2(point1_X, point2_X, point3_X, point1_Y, point2_Y, point3_Y, time);
            }
        }

        /// <summary>
        /// Finds the index of the sample at or just before time. It returns -1 when there are fewer
        /// than two points.
        /// </summary>
        private int CalculateOrd(LineItem lineItem, double time, double deltaTime)
        {
            int result = -1;
            if (lineItem.Points.Count <= 1)
            {
                return result;
            }

            // With uniform sampling, the index is computed directly and truncated toward zero.
            // Example: Points[0].X 0.2, deltaTime 0.001 and time 0.2055 give 5. No range check is
            // made in this path.
            if (!this.TestNear.HaveDisableGetActualValue)
            {
                return (int)((time - lineItem.Points[0].X) / (deltaTime));
            }

            int lowerBound = 0;
            int upperBound = lineItem.Points.Count - 1;
            int middleIndex = (lowerBound + upperBound) / 2;

            // Times outside the first and last X give -1.
            if (time < lineItem.Points[lowerBound].X || time > lineItem.Points[upperBound].X)
            {
                return result;
            }

            // Binary search over X values in ascending order. An exact match returns that index;
            // otherwise the lower end of the bracketing pair is returned. Example: X {0,1,2,3} and
            // time 2.5 narrow to 1, then 2, and return 2.
            while (true)
            {
                middleIndex = (lowerBound + upperBound) / 2;

                if (time == lineItem.Points[middleIndex].X)
                {
                    return middleIndex;
                }

                if (time > lineItem.Points[middleIndex].X)
                {
                    lowerBound = middleIndex;
                }
                else
                {
                    upperBound = middleIndex;
                }

                if (upperBound - lowerBound == 1 || upperBound - lowerBound == 0)
                {
                    return lowerBound;
                }
            }
        }

        /// <summary>
        /// Resets all Watt and Var pulse state so that the next CalculateEnergyAccordingToBinary
        /// call searches for a new start edge and sums from zero.
        /// </summary>
        public void ClearEnergyParameters()
        {
            this.WattStoreEValueintegral = 0;
            this.WattDeltaStoreEValueintegral = 0;
            // The final time is set to -1, which is the exact value that starts the search for a
            // start edge; the counter is reset to 0 once that edge is found.
            this.WattCounterPuls = -1;
            this.WattFinalTime = -1;
            this.WattisfirstTime = false;

            this.VarStoreEValueintegral = 0;
            this.VarDeltaStoreEValueintegral = 0;
            this.VarCounterPuls = -1;
            this.VarFinalTime = -1;
            this.VarisfirstTime = false;

            // Only frame 0's main fragment is reset, so FrameList must contain at least one frame.
            this.TestNear.FrameList[0].FragMain.Temp_Erms_Meter_Real.Value = 0;
            this.TestNear.FrameList[0].FragMain.Temp_Erms_Meter_Imaginary.Value = 0;
            this.TestNear.FrameList[0].FragMain.Temp_E_Pulse_Real.Value = 0;
            this.TestNear.FrameList[0].FragMain.Temp_E_Pulse_Imaginary.Value = 0;
        }
        #endregion
    }
}
