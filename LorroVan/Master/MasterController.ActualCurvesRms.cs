/*
 * Turns raw actual-value readings into plotted curves. Each even-indexed reading is decoded into a
 * channel and a time, and the reading after it is scaled for the hardware version and channel
 * group, shifted in time and appended to an analog or binary main line item. For analog sensor
 * channels, the average of readings before time zero is subtracted. On hardware other than version
 * 1, a correction derived from the expected analog output is subtracted as well.
 * CalculateRMSFromLineItemAnddPhase reads item LineItemNumber and appends RMS, phase and
 * fundamental magnitude to the items one, two and three times Count /
 * Constants.NumberOfLineItemPart further on. A startIndex of zero or less clears everything and
 * rebuilds, ending with CalculatOnlyPhaseAndRMS; a positive startIndex appends and computes RMS
 * point by point, reusing the dc and Counterdc sums kept from earlier calls.
 */
using LorroVan.Room;
using QuareLia;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using QuareLia.Arithmetic;
using AMProAppLuncherController;
namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {


        #region انتخاب سیگنال، محاسبه عملکرد و بازسازی عملگر برای کال

        /// <summary>
        /// بروزرسانی عملیات انتخاب سیگنال، محاسبه و بازسازی عملگر کال برای سیگنال آنالیز سیگنال
        /// </summary>
        public void UpdateSelectedOperationForCalculate(SaveAndLoadOperationParameters operation, int operationIndex)
        {
            SignalViewCalculateType calcType = SignalViewCalculateType.MeasuredValue;

            int signalAnalog = -1, signalDigital = -1;
            // The guard reads the stored entry at operationIndex, not the passed operation, so
            // both must describe the same operation; signals of an operation without operation
            // signals are left unchanged.
            if (SignalViewData.OperationList[operationIndex].HaveOperationSignal())
            {
                for (int i = 0; i < (int)operation.NumberOfSignal; i++)
                {
                    int Operation_Line_Item_Index = operationIndex;
                    if (SignalViewData.OperationList[operationIndex].OperationMode == SignalViewOperationMode.BySignal)
                    {
                        // In BySignal mode each signal's selector is resolved into a calculation
                        // type plus analog and digital indexes, which are stored back on the same
                        // signal entry.
                        CalculateCalcTypeAndSignalAnalogDigital(operation.Signals[i].Operation_Signal, out calcType, out signalAnalog, out signalDigital, out Operation_Line_Item_Index);
                        operation.Signals[i].Operation_CalcType = calcType;
                        operation.Signals[i].Operation_Signal_Analog = signalAnalog;
                        operation.Signals[i].Operation_Signal_Digital = signalDigital;
                    }
                    else
                    {
                        // In any other mode the signal is reset to a plain measured value with
                        // both indexes set to -1, meaning no analog or digital source.
                        operation.Signals[i].Operation_CalcType = SignalViewCalculateType.MeasuredValue;
                        operation.Signals[i].Operation_Signal_Analog = -1;
                        operation.Signals[i].Operation_Signal_Digital = -1;
                    }
                }
            }
        }
        #endregion
        #region Actual


        /// <summary>
        /// محاسبه مقدار موثر، دامنه و فاز سیگنالها
        /// </summary>
        private void CalculateRMSFromLineItemAnddPhase(double periodForRMS, List<LineItem> lineItems, int LineItemNumber, SignalViewCalculateType calcType, int indexForRMS, bool isAc, double startTimeForRMS = -1)
        {
            // At least three points are needed because the spacing of points 0 and 1 and the time
            // of point 1 are read below; shorter curves produce no RMS, phase or magnitude points.
            if (lineItems[LineItemNumber].Points.Count > 2)
            {
                // Calculate Rms
                int numberOfPointsInPeriod = (int)Math.Max(40, periodForRMS / 0.0005);
                // Samples per period are the period divided by 0.0005 s, never fewer than 40: a
                // 0.02 s period gives 40 samples of 0.0005 s, and a 0.1 s period gives 200.
                double deltaTime = periodForRMS / numberOfPointsInPeriod;
                double sum = 0;
                double sumRefX = 0;
                double sumRefY = 0;
                double value = 0;
                double time = 0;
                // The spacing between the first two points is passed to CalculateOrd and the
                // interpolators as the curve's step when locating a time.
                double delta_FirstState = (lineItems[LineItemNumber].Points[1].X - lineItems[LineItemNumber].Points[0].X);
                int counter = 0;
                int ordind = 0;
                // A non-negative indexForRMS limits the loop to that one point, which is how the
                // incremental path processes only the newest point; -1 walks the whole curve.
                for (int j = indexForRMS >= 0 ? indexForRMS : 0; j < (indexForRMS >= 0 ? indexForRMS + 1 : lineItems[LineItemNumber].Points.Count); j++)
                {
                    // Only every Constants.Number_Of_Point_Omit_ForRMS-th index at or after
                    // startTimeForRMS is evaluated, so even a single requested index produces no
                    // output unless it passes this modulo test.
                    if (j % Constants.Number_Of_Point_Omit_ForRMS != 0 || lineItems[LineItemNumber].Points[j].X < startTimeForRMS)
                    {
                    }
                    else
                    {
                        counter = 0;
                        sum = 0;
                        sumRefX = 0;
                        sumRefY = 0;
                        value = 0;
                        double timeDiff = 0;
                        // Points whose time maps to no frame get no RMS, phase or magnitude point,
                        // so the derived curves can have fewer points than the source.
                        int index = GetFrameIndexByTime(lineItems[LineItemNumber].Points[j].X, ref timeDiff);
                        if (index != -1)
                        {
                            index = index == -1 ? 0 : index;
                            // For a _1B first operation with current correction and a coefficient
                            // other than 1, the period follows that frame's Va1 frequency; the new
                            // period and sample count also carry over to later points in this
                            // call.
                            if (SignalViewData.OperationList[0].OperationType == SignalViewOperation._1B && SignalViewData.OperationList[0].CurrentCorrection && SignalViewData.OperationList[0].Signals[1].Coef != 1 && TestNear.FrameList[index].FragMain.Va1FrequencyDoub != 0)
                            {
                                periodForRMS = 1 / TestNear.FrameList[index].FragMain.Va1FrequencyDoub;
                                numberOfPointsInPeriod = (int)(Math.Max(40, periodForRMS / 0.0005));
                                deltaTime = (periodForRMS / numberOfPointsInPeriod);
                            }
                            double ang = 0;
                            int lastindex = lineItems[LineItemNumber].Points.Count - 1;
                            // Window samples earlier than the second point's time have no
                            // neighbours for interpolation and are treated as zero.
                            double firstState = lineItems[LineItemNumber].Points[1].X;
                            double currentTimePoint = lineItems[LineItemNumber].Points[j].X;
                            // Projection sums are accumulated for every analog signal, but for
                            // digital signals only when the input shows the disappearing edge;
                            // other digital inputs keep zero sums and get a magnitude of 0.
                            bool drawDisSig = (calcType == SignalViewCalculateType.DigitalSignal && this.HardwareData.BinaryInputConfig.ContactDataList[LineItemNumber].ShowActualBinaryType == BinaryInputActualType.Disapearing_Edge)
                                || calcType != SignalViewCalculateType.DigitalSignal;
                            // The window spans NumberOfPeriod periods ending at the current point;
                            // i counts samples back from that point, so i = 0 is the point itself.
                            for (int i = SignalViewData.NumberOfPeriod * numberOfPointsInPeriod - 1; i >= 0; i--)
                            {
                                time = currentTimePoint - i * deltaTime;
                                if (time >= firstState && time >= 0)
                                {
                                    // CalculateOrd gives the position in the curve for this time;
                                    // only positions from 1 to the last index are interpolated and
                                    // counted.
                                    ordind = CalculateOrd(lineItems[LineItemNumber], time, delta_FirstState);
                                    if (ordind >= 1 && lastindex >= ordind)
                                    {
                                        // AC signals are interpolated through three points and
                                        // others through two, as chosen by the caller's isAc flag.
                                        if (isAc)
                                        {
                                            value = CalculateValueFromLineItemMainByThreePoints(lineItems[LineItemNumber], time, delta_FirstState, ordind);
                                        }
                                        else
                                        {
                                            value = CalculateValueFromLineItemMainByTwoPoints(lineItems[LineItemNumber], time, delta_FirstState, ordind, false);
                                        }
                                        counter++;
                                    }
                                }
                                else
                                {
                                    // Samples before the curve start or before zero add nothing to
                                    // the sums and are not counted, so a partly filled window
                                    // averages only over real samples.
                                    value = 0;
                                }
                                sum += value * value;
                                if (drawDisSig)
                                {
                                    // The angle advances 2π per period against sample distance
                                    // from the current point, which makes sumRefX and sumRefY the
                                    // cosine and sine components at the fundamental frequency.
                                    ang = 2 * Math.PI * i / numberOfPointsInPeriod;
                                    sumRefX += value * Math.Cos(ang);
                                    sumRefY += value * Math.Sin(ang);
                                }
                            }

                            // RMS is the root of the mean square over counted samples; a counter
                            // of 0 divides by 1 so an empty window yields 0 rather than NaN.
                            lineItems[LineItemNumber + lineItems.Count / Constants.NumberOfLineItemPart].AddPoint(lineItems[LineItemNumber].Points[j].X, Math.Sqrt(sum / (counter == 0 ? 1 : counter)));
                            // This is the fundamental magnitude: for a sine of peak A sampled over
                            // exactly one period with all N samples counted, the sums give
                            // (AN/2)², divided by N and scaled by 2/N that is A²/2, so the result
                            // is A/√2.
                            lineItems[LineItemNumber + 3 * lineItems.Count / Constants.NumberOfLineItemPart].AddPoint(lineItems[LineItemNumber].Points[j].X, Math.Sqrt(2d / numberOfPointsInPeriod) * Math.Sqrt((sumRefX * sumRefX + sumRefY * sumRefY) / (counter == 0 ? 1 : counter)));
                            if (calcType != SignalViewCalculateType.DigitalSignal || this.HardwareData.BinaryInputConfig.ContactDataList[LineItemNumber].ShowActualBinaryType == BinaryInputActualType.Disapearing_Edge)
                            {
                                // atan2 of the sums plus π/2 gives the phase relative to the
                                // current point; subtracting 2π·t/period refers it to time zero
                                // before converting to degrees and passing through
                                // Mathematics.Angle180.
                                lineItems[LineItemNumber + 2 * lineItems.Count / Constants.NumberOfLineItemPart].AddPoint(lineItems[LineItemNumber].Points[j].X, Mathematics.Angle180((Math.Atan2(sumRefY, sumRefX) + Math.PI / 2 - 2 * Math.PI * lineItems[LineItemNumber].Points[j].X / periodForRMS)* 180 / Math.PI));
                            }
                            else
                            {
                                // Digital inputs not shown as disappearing edge have no meaningful
                                // phase, so NaN is stored for that time.
                                lineItems[LineItemNumber + 2 * lineItems.Count / Constants.NumberOfLineItemPart].AddPoint(lineItems[LineItemNumber].Points[j].X, double.NaN);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// محاسبه کمینه بازه نمایش و بیشینه بازه نمایش
        /// </summary>
        public void CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(bool optimizeAll, ref double tminAll, ref double tmaxAll, ref double startTimeForCurrentState, ref double endTimeForCurrentState)
        {
            // The pre-fault time is read from TimeArray[0], so the array is built first when it is
            // missing or empty.
            if (TestNear.TimeArray == null || TestNear.TimeArray.Count == 0)
            {
                CalculateTimeArray(true);
            }
            // Window limits are measured from the end of the pre-fault state, so values can be
            // negative down to -preFaultTime.
            double preFaultTime = TestNear.HavePreFault ? TestNear.TimeArray[0] : 0;
            CalculateTimeOfAllSignals(ref startTimeForCurrentState, ref endTimeForCurrentState);
            // A zero-length test range would give an empty window, so a 0 to 0.1 s range is used
            // instead.
            if (startTimeForCurrentState == endTimeForCurrentState)
            {
                startTimeForCurrentState = 0;
                endTimeForCurrentState = 0.1;
            }
            // With OptimizeAll the window covers the whole test: e.g. pre-fault 0.5 s over a 0 to
            // 2 s range gives tminAll = -0.5 and tmaxAll = 1.5.
            if (SignalViewData.OptimizeAll)
            {
                tminAll = -(TestNear.HavePreFault ? TestNear.TimeArray[0] : 0);
                tmaxAll = (endTimeForCurrentState - startTimeForCurrentState) - preFaultTime;
            }
            // Both limits are clamped into the test duration: tminAll between -preFaultTime and
            // duration minus preFaultTime, tmaxAll between -preFaultTime and duration.
            tminAll = Math.Min(Math.Max(tminAll, -preFaultTime), endTimeForCurrentState - startTimeForCurrentState - preFaultTime);
            tmaxAll = Math.Max(Math.Min(tmaxAll, endTimeForCurrentState - startTimeForCurrentState), -preFaultTime);
            // An empty or inverted window falls back to the full state range, and if that is also
            // not increasing, to 0 to 0.1 s.
            if (tminAll >= tmaxAll)
            {
                tminAll = startTimeForCurrentState;
                tmaxAll = endTimeForCurrentState;
            }
            if (tminAll >= tmaxAll)
            {
                tminAll = 0;
                tmaxAll = 0.1;
            }

            // The width is capped at Constants.SignalViewTMaxToShowWithOptimization, keeping
            // tminAll and moving tmaxAll.
            if (tmaxAll - tminAll > Constants.SignalViewTMaxToShowWithOptimization)
            {
                tmaxAll = tminAll + Constants.SignalViewTMaxToShowWithOptimization;
            }
        }

        /// <summary>
        /// محاسبه آرایه سیگنالهاي اندازه گیری شده (خروجی سنسورها)
        /// </summary>
        public void CalculateLineItemActualMainAndItsRMS(int startIndex, bool skipCalibrationValues = true)
        {
            int i, j, k;
            // A full rebuild clears all analog and digital main items and resets the DC sums; in
            // incremental mode they keep growing from earlier calls.
            if (startIndex <= 0)
            {
                for (i = 0; i < LineItemAnalogActualValueMain.Count; i++)
                {
                    LineItemAnalogActualValueMain[i].Clear();
                }
                for (j = 0; j < LineItemDigitalActualValueMain.Count; j++)
                {
                    LineItemDigitalActualValueMain[j].Clear();
                }
                for (k = 0; k < dc.Length; k++)
                {
                    dc[k] = 0;
                    Counterdc[k] = 0;
                }
            }
            double outputRms = 0, outputFrequency = 0, outputPhase = 0, timeDiff = 0;


            int firstReadingIndex = startIndex;
            // Readings before StartOfActualAfterCalibration (the calibration values) are skipped, so
            // processing starts at that index or later; files of the older layout have none.
            if (skipCalibrationValues && startIndex <= Constants.StartOfActualAfterCalibration)
            {
                firstReadingIndex = Constants.StartOfActualAfterCalibration;
            }
            int state = 0;
            int channelIndex = 0;
            double xGain = 0, yValue = 0, xValue = 0, formulaForOutput = 0;
            // Readings come in pairs, a channel-and-time code followed by its value, so processing
            // must start on an even index or the pairing would be shifted.
            if (firstReadingIndex % 2 != 0)
            {
                throw new InvalidOperationException();
            }

            // The time array is refreshed first so later lookups by time, such as frame lookups in
            // the RMS step, use current data.
            CalculateTimeArray(true);//for get time difference
            // The loop stops at Count - 2 so that the value reading at i + 1 always exists; an odd
            // trailing reading is ignored.
            for (i = firstReadingIndex; i <= TestNear.AnalogActualCount() - 2; i += 2)
            {
                int fixedI = 0; double timeAnalog = 0;
                // The code reading is split into a channel number and a time, scaled by
                // NumberOf100u.
                Utilities.GetTimeOfAnalogActualValueByIndex(TestNear.AnalogActualRead(i), out fixedI, out timeAnalog, NumberOf100u);
                // Channels below Constants.NumberOFSignalsForActual are analog; higher numbers are
                // binary inputs counted from that value.
                if (fixedI < Constants.NumberOFSignalsForActual)
                {
                    #region تنظیم ولتاژ - جریان - سیگنال های خروجی سنسورها
                    state = fixedI;
                    yValue = 1d;
                    xGain = 0d;
                    xValue = 0d;
                    // Each hardware version sets a scale factor and a time offset for three
                    // channel groups: voltage outputs, reference channels and sensor channels; any
                    // other version keeps scale 1 and offset 0.
                    switch (VersionOfHardware)
                    {
                        case 1:
                            if (state < Constants.AnalogVoltageOutputCount)//voltage Lock
                            {
                                yValue = 0.9982709839673058;
                                xValue = 0.001576;
                            }
                            else if (state < Constants.NumberOFSignalsBeforActualInMainLineItem)//Reference divide
                            {
                                yValue = 0.999000999000999;
                                xValue = 0.00159;
                            }
                            else
                            {
                                yValue = 0.005420054200542005;
                                xValue = 0.001666;
                            }
                            break;
                        case 2:
                            if (state < Constants.AnalogVoltageOutputCount)
                            {
                                yValue = 0.9982709839673058;
                                xValue = 0.001828877;
                            }
                            else if (state < Constants.NumberOFSignalsBeforActualInMainLineItem)//Reference divide
                            {
                                yValue = 1.001;
                                xValue = 0.0018412;
                            }
                            else
                            {
                                yValue = 1;
                                xValue = 0.00224;
                            }
                            break;
                        case 3:
                            if (state < Constants.AnalogVoltageOutputCount)
                            {
                                yValue = 0.9982709839673058;
                                xValue = 0.001828877;
                            }
                            else if (state < Constants.NumberOFSignalsBeforActualInMainLineItem)//Reference divide
                            {
                                yValue = 1.001;
                                xValue = 0.0018412;
                            }
                            else
                            {
                                yValue = 0.001;
                                xValue = 0.00224;
                            }
                            break;
                            #endregion
                    }

                    // The group's time offset is subtracted from the decoded time, so every point
                    // is plotted at its corrected time.
                    timeDiff = timeAnalog - xValue;
                    // Raw values are divided by 1000 and scaled by the group factor.
                    formulaForOutput = TestNear.AnalogActualRead(i + 1) / 1000.0 * yValue;

                    if (state >= Constants.NumberOFSignalsBeforActualInMainLineItem)
                    {
                        channelIndex = state - Constants.NumberOFSignalsBeforActualInMainLineItem;

                        // Sensor samples before time zero are not corrected; they feed a running
                        // DC sum whose average is subtracted from all later samples of that
                        // channel.
                        if (timeDiff < 0)
                        {
                            dc[channelIndex] = dc[channelIndex] + formulaForOutput;
                            Counterdc[channelIndex]++;
                        }
                        else
                        {
                            // With no pre-zero samples yet, the DC offset is 0.
                            xGain = (Counterdc[channelIndex] == 0 ? 0 : dc[channelIndex] / Counterdc[channelIndex]);

                            if (VersionOfHardware != 1)
                            {
                                // The expected output of the matching analog output channel is
                                // computed at this sample's time; channel 5 reads output 0 when
                                // the voltage output type is Short and output 3 otherwise.
                                CreatePhaseAddedForContinuseFrequency(channelIndex);
                                SignalResult outputResult = CalculatePointByTimeAnySignal(SignalViewCalculateType.AnalogOutputSignal,
                                    channelIndex == 5 ? (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType == AnalogVoltageOutputTypes.Short ? 0 : 3) : channelIndex,
                                    -1, BothRMSINS.all, false, timeDiff, 0, -1, true);
                                Complex couplingCorrection = new Complex(0, 0);
                                // The output RMS is scaled by output type: Normal halves it,
                                // negative for every channel but 0; NormalThird divides by three,
                                // negative except for channels 0 and 5; the other two types use it
                                // as it is.
                                switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
                                {
                                    case AnalogVoltageOutputTypes.ThirthyOneSeconds://31_Sec, 
                                        outputRms = outputResult.RMS;
                                        outputPhase = outputResult.Phase;
                                        outputFrequency = outputResult.Frequency;
                                        break;
                                    case AnalogVoltageOutputTypes.Normal://Normal, 
                                        if (channelIndex == 0)
                                        {
                                            outputRms = outputResult.RMS / 2;
                                        }
                                        else
                                        {
                                            outputRms = -1 * outputResult.RMS / 2;
                                        }
                                        outputPhase = outputResult.Phase;
                                        outputFrequency = outputResult.Frequency;
                                        break;
                                    case AnalogVoltageOutputTypes.NormalThird://Normal_Third, 
                                        if (channelIndex == 0 || channelIndex == 5)
                                        {
                                            outputRms = outputResult.RMS / 3;
                                        }
                                        else
                                        {
                                            outputRms = -1 * outputResult.RMS / 3;
                                        }
                                        outputPhase = outputResult.Phase;
                                        outputFrequency = outputResult.Frequency;
                                        break;
                                    case AnalogVoltageOutputTypes.Short://short
                                        outputRms = outputResult.RMS;
                                        outputPhase = outputResult.Phase;
                                        outputFrequency = outputResult.Frequency;
                                        break;
                                }

                                // The correction is skipped when the output frequency is 0 or
                                // 1E+16, since the impedance below divides by the frequency.
                                if (outputFrequency != 0 && outputFrequency != 1E+16)
                                {
                                    Complex outputPhasor = new Complex(outputRms, outputPhase, 0);
                                    // At 50 Hz the imaginary part is -1/(2π·50·2.2e-7), about
                                    // -14469, so the correction is roughly the output RMS divided
                                    // by 14469, shifted by about 90°.
                                    Complex couplingImpedance = new Complex(10d, -1 / (2 * Math.PI * outputFrequency * 2.2e-7));
                                    // The first term is multiplied by zero and contributes
                                    // nothing. Only outputPhasor / couplingImpedance affects the result.
                                    couplingCorrection = 0d * outputPhasor / 540000d + outputPhasor / couplingImpedance;
                                }
                                else
                                {
                                    couplingCorrection = new Complex(0, 0);
                                }

                                // The correction phasor becomes an instantaneous value at this
                                // sample's time, with peak √2 times its magnitude and its angle
                                // converted from degrees, and is added to the DC offset that is
                                // subtracted below.
                                xGain += Constants.Sqrt2 * couplingCorrection.Magnitude * Math.Sin(2.0 * Math.PI * outputFrequency * timeDiff + couplingCorrection.Angle * Math.PI / 180);
                            }
                        }
                    }

                    // The stored point is the scaled value minus DC offset and correction;
                    // channels below the sensor group and pre-zero samples have xGain 0 and are
                    // stored unchanged.
                    LineItemAnalogActualValueMain[state].AddPoint(timeDiff, formulaForOutput - xGain);
                    // In incremental mode each new point gets its RMS, phase and magnitude at
                    // once, using only the newest index.
                    if (startIndex > 0)
                    {
                        SignalResult rms = null;
                        channelIndex = state;
                        if (state >= Constants.NumberOFSignalsBeforActualInMainLineItem)
                        {
                            channelIndex = state - Constants.NumberOFSignalsBeforActualInMainLineItem;
                        }
                        CreatePhaseAddedForContinuseFrequency(channelIndex);
                        // The expected output is used here only to decide AC or DC: a frequency
                        // other than 0 and 1E+16 selects three-point interpolation.
                        rms = CalculatePointByTimeAnySignal(SignalViewCalculateType.AnalogOutputSignal, channelIndex == 5 ? 3 : channelIndex, -1, BothRMSINS.all, false, timeDiff, 0, -1, true);

                        CalculateRMSFromLineItemAnddPhase(SignalViewData.PeriodForRMS, LineItemAnalogActualValueMain, state, SignalViewCalculateType.AnalogSignal, LineItemAnalogActualValueMain[state].Points.Count - 1,
                            (rms.Frequency != 0 && rms.Frequency != 1E+16));
                    }
                }
                else
                {
                    // Binary input numbers run from 0 to BinaryInputCount + 1; codes beyond that
                    // are ignored.
                    state = fixedI - Constants.NumberOFSignalsForActual;
                    if (state < Constants.BinaryInputCount + 2)
                    {
                        // In the Actual and ActualMore calibration types the value is only scaled
                        // by 1000; other types build the scale from calibration readings and input
                        // group.
                        if (CalibrationTypeForCalibration != CalibrationType.Actual && this.CalibrationTypeForCalibration != CalibrationType.ActualMore)
                        {
                            // For disappearing-edge inputs outside CalibOTHERS and CalibNORMAL,
                            // the scale comes from the calibration readings at 2·state+4 and
                            // 2·state+5.
                            if (this.CalibrationTypeForCalibration != CalibrationType.CalibOTHERS && this.CalibrationTypeForCalibration != CalibrationType.CalibNORMAL
                                && HardwareData.BinaryInputConfig.ContactDataList[state].ShowActualBinaryType == BinaryInputActualType.Disapearing_Edge)
                            {
                                // The value at 2·state+5 is divided by the reading at 2·state+4
                                // over 100000 for high-voltage inputs 0–7 and input 8, or over
                                // 10000 otherwise; the divisor is a double, so the division is not
                                // truncated.
                                yValue = TestNear.AnalogActualRead(2 * state + 5) / ((int)TestNear.AnalogActualRead(2 * state + 4) / ((state <= 7 && HardwareData.BinaryInputConfig.ContactDataList[state].Type == BinaryInputContactTypes.Voltage_High) || (state == 8) ? 100000d : 10000d));
                            }
                            else
                            {
                                yValue = 1;
                            }
                            // Inputs 0–7 keep the scale, input 8 is multiplied by 0.001 and the
                            // rest by 0.01.
                            if (state <= 7)
                            {
                                yValue *= 1.0d;
                            }
                            else if (state == 8)
                            {
                                yValue *= 0.001;
                            }
                            else
                            {
                                yValue *= 0.01;
                            }

                            // High-voltage inputs are further divided by 10 when ADVersion is 2.
                            if (HardwareData.BinaryInputConfig.ContactDataList[state].Type == BinaryInputContactTypes.Voltage_High && ADVersion == 2)
                            {
                                yValue /= 10;
                            }
                        }
                        else
                        {
                            yValue = 1000;
                        }

                        xValue = 0;
                        // Hardware version 1 uses a fixed delay per contact type; later versions
                        // start from 0.0016 s and add calibration terms when calibration readings
                        // are present.
                        if (VersionOfHardware != 1)
                        {
                            xValue = 0.0016;
                            // The calibration delay applies only when there are more readings than
                            // Constants.StartOfActualAfterCalibration and the type is neither
                            // CalibOTHERS nor CalibNORMAL.
                            if (TestNear.AnalogActualCount() > Constants.StartOfActualAfterCalibration && CalibrationTypeForCalibration != CalibrationType.CalibOTHERS && CalibrationTypeForCalibration != CalibrationType.CalibNORMAL)
                            {
                                double addedDegreeTime = 0;
                                if (state <= 7)
                                {
                                    // Inputs 0–7 take one of two added-degree constants by even or
                                    // odd number; inputs 8 and 9 have their own, and any other
                                    // input adds nothing.
                                    addedDegreeTime = 0.0002 / 3600d
                                        * (state % 2 == 0 ? Constants.CalibrationBinaryInputAddDegreeForBinary0246 : Constants.CalibrationBinaryInputAddDegreeForBinary1357);
                                }
                                else if (state == 8)
                                {
                                    addedDegreeTime = 0.0002 / 3600d * Constants.CalibrationBinaryInputAddDegreeForBinary9;
                                }
                                else if (state == 9)
                                {
                                    addedDegreeTime = 0.0002 / 3600d * Constants.CalibrationBinaryInputAddDegreeForBinary10;
                                }
                                // A calibration reading of 12345 gives 2345 after the modulo, i.e.
                                // 2345·20/360/1e6 ≈ 1.30e-4 s; a diagram Angle of 90 adds
                                // 90·20/360/1000 = 0.005 s. The reading term is negated for input
                                // 8 when ADVersion is 2.
                                xValue += ((state == 8 && ADVersion == 2 ? -1 : 1)
                                    * (((TestNear.AnalogActualRead(2 * state + 4)) % 10000d) * 20d / 360d / 1000000 - addedDegreeTime)
                                    + SignalViewData.ShowActualSignalsInDiagrams[state].Angle * 20d / 360 / 1000);
                            }
                        }
                        else
                        {
                            switch (HardwareData.BinaryInputConfig.ContactDataList[state].Type)
                            {
                                case BinaryInputContactTypes.Voltage_Low:
                                    xValue = 0.00185;
                                    break;
                                case BinaryInputContactTypes.Contact:
                                    xValue = 0.001843;
                                    break;
                                case BinaryInputContactTypes.DC_Demodulator:
                                    xValue = 0.001931;
                                    break;
                                case BinaryInputContactTypes.Voltage_High:
                                    xValue = 0.002458;
                                    break;
                            }
                        }
                        timeDiff = timeAnalog - xValue;
                        // After scaling, the diagram's SummationValue is added and the sum
                        // multiplied by its MultiplicationValue, so both user settings shift and
                        // scale the plotted binary curve.
                        formulaForOutput = (TestNear.AnalogActualRead(i + 1) / 1000.0 * yValue + SignalViewData.ShowActualSignalsInDiagrams[state].SummationValue)* SignalViewData.ShowActualSignalsInDiagrams[state].MultiplicationValue;
                        LineItemDigitalActualValueMain[state].AddPoint(timeDiff, formulaForOutput);

                        if (startIndex > 0)
                        {
                            // Binary inputs are treated as AC, using three-point interpolation,
                            // only when shown as disappearing edge.
                            CalculateRMSFromLineItemAnddPhase(SignalViewData.PeriodForRMS, LineItemDigitalActualValueMain, state, SignalViewCalculateType.DigitalSignal,
                            LineItemDigitalActualValueMain[state].Points.Count - 1, HardwareData.BinaryInputConfig.ContactDataList[state].ShowActualBinaryType == BinaryInputActualType.Disapearing_Edge);
                        }
                    }
                }
            }
            // A full rebuild skips per-point RMS in the loop and computes phase and RMS in one
            // pass at the end instead.
            if (startIndex <= 0)
            {
                CalculatOnlyPhaseAndRMS();
            }
        }

        /// <summary>
        /// محاسبه زمان پالس استپ خیز سوئیچ دودویی
        /// </summary>
        private double CalculateActualBinaryTime(int countActiveChannel, int i, int start, int i_act, int n)
        {
            // The time is a sample count times 100·NumberOf100u µs: with countActiveChannel 2 and
            // i_act - start = 7, integer division gives 3, times 3 is 9, plus reading 3, minus 4,
            // plus n. For disappearing-edge inputs with calibration readings, the reading at 2·i+4
            // modulo 100000 or 10000, times 20/360/1e6, plus 0.000325 s for even or 0.000387 s for
            // odd inputs, is subtracted.
            return (((i_act - start) / countActiveChannel * 3 + TestNear.AnalogActualRead(3) - 4 + n) * 50 * 2 * NumberOf100u * 1E-6
                                        - (((HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType == BinaryInputActualType.Disapearing_Edge && TestNear.AnalogActualValue.Count > Constants.StartOfActualAfterCalibration && CalibrationTypeForCalibration != CalibrationType.CalibOTHERS && CalibrationTypeForCalibration != CalibrationType.CalibNORMAL)) ?
                                        (((((TestNear.AnalogActualRead(2 * i + 4) % ((HardwareData.BinaryInputConfig.ContactDataList[i].Type == BinaryInputContactTypes.Voltage_High || i == 8) ? 100000d : 10000d)) * 20d) / 360d) / 1E6) +
                                        (i % 2 == 0 ? 0.000325 : 0.000387)) : 0));
        }

        /// <summary>
        /// محاسبه زمان اکچوال
        /// </summary>
        private double CalculateTimeOfActula(int countActiveChannel, int j, int start, int i_act, int n)
        {
            // The base count matches CalculateActualBinaryTime but without n. Hardware version 1
            // then adds 0.025e-3 s; other versions subtract 0.015e-3 s for voltage outputs or
            // 0.05e-3 s otherwise, then (n·NumberOf100u − 1)·100 µs, and a further 0.02e-3 s
            // unless n is 2. With NumberOf100u = 1 and n = 2, a voltage output gets -0.115e-3 s.
            return (((i_act - start) / countActiveChannel * 3 + TestNear.AnalogActualRead(3) - 4) *
                                50 * 2 * NumberOf100u * 1E-6 +
                                ((VersionOfHardware == 1) ? +(+0.0215625E-3) + 0.0034375E-3 :
                                       ((j < Constants.AnalogVoltageOutputCount) ? -(0.015E-3) : -(0.05E-3))
                                        - ((n * NumberOf100u - 1) * 100E-6) + ((n == 2) ? 0 : -(0.02E-3))));
        }
        #endregion
    }
}
