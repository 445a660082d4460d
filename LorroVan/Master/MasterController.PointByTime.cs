/*
 * Computes, for one moment on a test's timeline, a signal's instantaneous value, RMS, phase,
 * first-harmonic amplitude, frequency and display unit. The signal can be an analog output, a
 * binary input, a user-defined operation over other signals, or an FL/VoltageVSLocation signal.
 * Analog and digital values are found by interpolating points of the main line item lists. Each
 * list is split into Constants.NumberOfLineItemPart equal blocks, and blocks 0 to 3 feed value,
 * RMS, phase and harmonic. Operations call this same method again for each operand and then
 * combine the results. FL results are left by NonTransientSignalCalcPPL or TransientSignalCalcPPL
 * in the shared SignalProperty and read back at the end; non-dry operations also write the
 * controller's CalculatedFormatType.
 */
using LorroVan.Room;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        /// <summary>
        /// Returns a new SignalResult filled by the branch that matches calType; an unknown calType
        /// gives a result with only FrameNumber set to -1. isRMS and bothRMSINS decide which parts
        /// are computed. The instantaneous value is computed unless isRMS is true and bothRMSINS is
        /// INS. RMS is computed when isRMS is true or bothRMSINS is not INS. When a point cannot be
        /// located, non-INS requests get the large 10000000000000000 constant, and INS requests get
        /// 0. The remaining boolean flags are used only by the FL/VoltageVSLocation branch.
        /// </summary>
        public SignalResult CalculatePointByTimeAnySignal(SignalViewCalculateType calType,
                                                         int signalNumberAnalog, int signalNumberDigital, BothRMSINS bothRMSINS, bool isRMS, double time,
                                                         double tafazolForSignalView, int operationIndex,
                                                         bool dontConsiderActualResultForZeroOrNA, bool withoutOffsetOnlyForAssessment, bool dontChangeOneStepBefore,
                                                         bool isAllSignalInTransient, bool stateTypeIsCurrentState)//برای ناحیه خروجی حساسیت برای حالت indicator که مشخصه اشتباه چاپ می شود
        {
            // With a pre-fault stage, its length is the first TimeArray entry. Only the FL branch
            // uses it, subtracting it from time before comparing with TotalTimeResult; for
            // example, 0.5 s of pre-fault at time 1.2 is compared as 0.7.
            double preFaultTestTime = TestNear.HavePreFault ? TestNear.TimeArray[0] : 0;

            // -1 means no frame was found. The frequency lookup and the FL branch test for this
            // before indexing FrameInfoList.
            SignalResult signalResultCal = new SignalResult() { FrameNumber = -1 };

            switch (calType)
            {
                case SignalViewCalculateType.Analog:
                    List<int> signalIndexes = new List<int>();
                    List<List<double>> magPhases = new List<List<double>>();
                    // Signal numbers below AnalogVoltageOutputCount get offset 0. Numbers at or
                    // above NumberOFSignalsBeforActualInMainLineItem get that constant as offset,
                    // so the same voltage mapping below selects line items further along the main
                    // list.
                    int differenceInLineItemIndex = signalNumberAnalog < Constants.AnalogVoltageOutputCount ? 0 : Constants.NumberOFSignalsBeforActualInMainLineItem;

                    //Signal Index دامنه و فاز سیگنالها را تولید شود  LineItemAnalogActualValueMain در Signal هایی که از روی
                    if (signalNumberAnalog < Constants.AnalogVoltageOutputCount || signalNumberAnalog >= Constants.NumberOFSignalsBeforActualInMainLineItem)
                    {
                        // Position of the hardware channel that drives the requested signal; it
                        // stays -1 if no channel matches.
                        int indx = -1;
                        // Scans ChannelsForDTBL for the first channel whose Target, cast through
                        // AnalogOutputV to int, equals the signal's 1-based position in its group.
                        // For example, signal number 1 with offset 0 looks for Target 2, and the
                        // loop stops at the first match.
                        for (int i = 0; i < Constants.AnalogVoltageOutputCount && indx == -1; i++)
                            if ((int)(AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[i].Target == (signalNumberAnalog - differenceInLineItemIndex + 1))
                                indx = i;

                        // The voltage output type decides which line items feed this signal. The
                        // later combination step reads magPhases rows by position, so the order of
                        // the Add calls here must match it.
                        switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
                        {
                            // A single output: channels at positions up to 2 use their own index,
                            // and any later position uses index 5, both shifted by the region
                            // offset.
                            case AnalogVoltageOutputTypes.NO:
                                if (indx <= 2) signalIndexes.Add(indx + differenceInLineItemIndex);
                                else signalIndexes.Add(5 + differenceInLineItemIndex);
                                break;
                            // Two outputs, at index 0 and index 5. They are averaged in the
                            // combination step.
                            case AnalogVoltageOutputTypes.VDividedBy2:
                                signalIndexes.Add(0 + differenceInLineItemIndex);
                                signalIndexes.Add(5 + differenceInLineItemIndex);
                                break;
                            // Two outputs, at index 0 and index 1. The second is subtracted from
                            // the first in the combination step.
                            case AnalogVoltageOutputTypes.VDifference:
                                signalIndexes.Add(0 + differenceInLineItemIndex);
                                signalIndexes.Add(1 + differenceInLineItemIndex);
                                break;
                            // Three outputs, at indexes 0, 1 and 5. They are combined later as
                            // first minus second plus third.
                            case AnalogVoltageOutputTypes.V3Phase:
                                signalIndexes.Add(0 + differenceInLineItemIndex);
                                signalIndexes.Add(1 + differenceInLineItemIndex);
                                signalIndexes.Add(5 + differenceInLineItemIndex);
                                break;
                            default:
                                break;
                        }
                    }
                    else //3 قرار گیرد 5 سیگنالهای از 2  در حالیکه مولفه های مربوط به سیگنالهای از Analog اگر سیگنال انتخاب شده از 
                    {
                        //C این الگوریتم برای سیگنالهای 
                        int indx = -1;
                        // Same search over the current channels, comparing Target with the
                        // signal's 1-based position after the voltage outputs. For example, signal
                        // number AnalogVoltageOutputCount looks for Target 1.
                        for (int i = 0; i < Constants.AnalogCurrentOutputCount && indx == -1; i++)
                            if ((int)(AnalogOutputI)HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[i].Target == (signalNumberAnalog - Constants.AnalogVoltageOutputCount + 1))
                                indx = i;

                        // Current output types select line items by absolute index. No and
                        // IDividedBy2 shift indx past the voltage outputs. IDifference, IOC and
                        // I3Phase use fixed indexes and add no region offset.
                        switch (HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
                        {
                            // A single output at the channel's own position after the voltage
                            // outputs.
                            case AnalogCurrentOutputTypes.No:
                                signalIndexes.Add(indx + Constants.AnalogVoltageOutputCount);
                                break;
                            // The channel's own output plus the output three positions after it.
                            // Both are summed later.
                            case AnalogCurrentOutputTypes.IDividedBy2:
                                signalIndexes.Add(indx + Constants.AnalogVoltageOutputCount);
                                signalIndexes.Add(indx + 3 + Constants.AnalogVoltageOutputCount);
                                break;
                            // The first current channel (indx 0) uses items 6 and 7. Any other
                            // position, including a channel that was not found, uses items 9 and
                            // 10.
                            case AnalogCurrentOutputTypes.IDifference:
                                if (indx == 0)
                                {
                                    signalIndexes.Add(6);
                                    signalIndexes.Add(7);
                                }
                                else
                                {
                                    signalIndexes.Add(9);
                                    signalIndexes.Add(10);
                                }
                                break;
                            // Four items, combined later with signs -, +, +, - and divided by 4.
                            case AnalogCurrentOutputTypes.IOC:
                                signalIndexes.Add(6);
                                signalIndexes.Add(7);
                                signalIndexes.Add(9);
                                signalIndexes.Add(10);
                                break;
                            // Six items. The combination step sums only rows 0, 1, 3 and 4 of
                            // these.
                            case AnalogCurrentOutputTypes.I3Phase:
                                signalIndexes.Add(6);
                                signalIndexes.Add(7);
                                signalIndexes.Add(8);
                                signalIndexes.Add(9);
                                signalIndexes.Add(10);
                                signalIndexes.Add(11);
                                break;
                            default:
                                break;
                        }
                    }


                    // Point spacing used to locate a time on the value curves; RMS, phase and
                    // harmonic curves scale it by Number_Of_Point_Omit_ForRMS. For example,
                    // NumberOf100u = 20 gives 3 × 20 × 0.0001 = 0.006.
                    double period = 3 * NumberOf100u * 0.0001;
                    double timeDifference = 0;

                    // Stays true when no frame is found or the frame is transient. When it is
                    // false, the output is treated as non-harmonic: values are interpolated with
                    // two points, and phase and frequency get the large constant.
                    bool nonHarmonicFout = true;
                    // The frame check below reads the Frequency row of the frame's TableOutput at
                    // the first contributing index. Indexes of 12 and up fold back by 12, so index
                    // 17 reads column 5. A zero there clears nonHarmonicFout.
                    signalResultCal.FrameNumber = GetFrameIndexByTime(time, ref timeDifference);

                    // Transient frames skip this check and keep nonHarmonicFout true. Step-ramp frames
                    // read fragment 1 (their fragment 0 is the reset step); other frames fragment 0.
                    if (signalResultCal.FrameNumber != -1 && FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FrameType != FrameType.Transient)
                        //in damodale jaryan FOUT  baraye decay DC sefr ast va amudi sefr nemishavad
                        if (FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FrameType == FrameType.StepRamp)
                            nonHarmonicFout = !(FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FragInfoList[1].TableOutput[(int)FrameInfoColumns.Frequency][signalIndexes[0] >= 12 ? signalIndexes[0] - 12 : signalIndexes[0]] == 0);
                        else
                            nonHarmonicFout = !(FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FragInfoList[0].TableOutput[(int)FrameInfoColumns.Frequency][signalIndexes[0] >= 12 ? signalIndexes[0] - 12 : signalIndexes[0]] == 0);


                    // Each pass overwrites the Value, RMS, Phase and Har1_amp fields of
                    // signalResultCal and saves the first three in magPhases. Har1_amp keeps only
                    // the last item's value, and for known output types the combination step
                    // rewrites the other three from the saved rows.
                    for (int indxSignalIndex = 0; indxSignalIndex < signalIndexes.Count; indxSignalIndex++)
                    {
                        int signalIndex = signalIndexes[indxSignalIndex];

                        //دامنه ای که بدست می آید درست می باشد LineItemAnalogActualValueMain در پارامتر اول خودش را دارد و مثلا اگر در که  Tag چیزی که باید چاپ شود درست می باشد که پارمتر اول
                        if (!isRMS || bothRMSINS != BothRMSINS.INS)
                        {
                            //برمبنای زمان می باشد FP تمام نقاط مربوط به یک  X و محور  Y در نمودار خطی زیرا 
                            int ord = CalculateOrd(LineItemAnalogActualValueMain[signalIndex], time, period);

                            // Interpolation runs only when ord is at least 1 and a point exists at
                            // ord + 1. Otherwise the value falls back to the large constant, or to
                            // 0 for INS requests.
                            if (ord >= 1 && LineItemAnalogActualValueMain[signalIndex].Points.Count > (ord + 1))
                            {
                                // Harmonic outputs use three-point interpolation. Non-harmonic
                                // outputs use two points with the angle flag false.
                                if (nonHarmonicFout)
                                    signalResultCal.Value = CalculateValueFromLineItemMainByThreePoints(LineItemAnalogActualValueMain[signalIndex], time, period, ord);
                                else
                                    signalResultCal.Value = CalculateValueFromLineItemMainByTwoPoints(LineItemAnalogActualValueMain[signalIndex], time, period, ord, false);
                            }
                            else if (bothRMSINS != BothRMSINS.INS)
                                signalResultCal.Value = 10000000000000000;//مقدار خروجی ایندیکاتور
                            else
                                signalResultCal.Value = 0;
                        }

                        //محاسبه مقدار موثر و محاسبه تعداد نقاط و اندیس متناظر دامنه و فاز
                        if (isRMS || bothRMSINS != BothRMSINS.INS)
                        {
                            // RMS curves sit one block after the value curves. For example, with
                            // 48 line items and NumberOfLineItemPart 4, the offset is 12, so
                            // signal index 7 reads item 19.
                            LineItem liSignal = LineItemAnalogActualValueMain[signalIndex + LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart];

                            // Located with the scaled spacing, so ord counts points on the sparser
                            // RMS, phase and harmonic curves rather than on the value curve.
                            int ord = CalculateOrd(liSignal, time, period * Constants.Number_Of_Point_Omit_ForRMS);

                            // First choice is interpolation when a point exists after ord. If ord
                            // has run past the curve by at most six points (ord - 6 < Count, so
                            // with 100 points ord can reach 105), the last point's Y is used. Only
                            // beyond that does the large constant or 0 apply.
                            if (ord >= 0 && liSignal.Points.Count > ord + 1)
                                signalResultCal.RMS = CalculateValueFromLineItemMainByTwoPoints(liSignal, time,
                                              period * Constants.Number_Of_Point_Omit_ForRMS, ord, false);
                            else if (ord >= 1 && (ord - 6) < liSignal.Points.Count)
                                signalResultCal.RMS = liSignal.Points[liSignal.Points.Count - 1].Y;
                            else if (bothRMSINS != BothRMSINS.INS)
                                signalResultCal.RMS = 10000000000000000;//مقدار خروجی ایندیکاتور
                            else
                                signalResultCal.RMS = 0;

                            // Phase curves are the third block. Interpolation runs with the angle
                            // flag true. Unlike RMS, a phase that cannot be located is always 0,
                            // whatever bothRMSINS is.
                            liSignal = LineItemAnalogActualValueMain[signalIndex + 2 * LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart];
                            ord = CalculateOrd(liSignal, time, period * Constants.Number_Of_Point_Omit_ForRMS);

                            if (ord >= 0 && liSignal.Points.Count > ord + 1)
                            {
                                if (nonHarmonicFout)
                                    signalResultCal.Phase = Mathematics.Angle180(CalculateValueFromLineItemMainByTwoPoints(liSignal, time,
                                         period * Constants.Number_Of_Point_Omit_ForRMS, ord, true));//تبدیل زاویه فاز از منفی بینهایت به بیشنه بینهایت و همچنین گرد کردن به یک دهم درجه
                                else
                                    signalResultCal.Phase = 10000000000000000;
                            }
                            else if (ord >= 1 && (ord - 6) < liSignal.Points.Count)
                                if (nonHarmonicFout)
                                    signalResultCal.Phase = Mathematics.Angle180(liSignal.Points[liSignal.Points.Count - 1].Y);
                                else
                                    signalResultCal.Phase = 10000000000000000;
                            else
                                signalResultCal.Phase = 0;

                            // First-harmonic amplitude curves are the fourth block. They use the
                            // same located-interpolated, last-point, then constant-or-0 fallback
                            // as RMS.
                            liSignal = LineItemAnalogActualValueMain[signalIndex + 3 * LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart];
                            ord = CalculateOrd(liSignal, time, period * Constants.Number_Of_Point_Omit_ForRMS);

                            if (ord >= 0 && liSignal.Points.Count > ord + 1)
                                signalResultCal.Har1_amp = CalculateValueFromLineItemMainByTwoPoints(liSignal, time,
                                          period * Constants.Number_Of_Point_Omit_ForRMS, ord, false);
                            else if (ord >= 1 && (ord - 6) < liSignal.Points.Count)//6 نوع نمودار می باشد
                                signalResultCal.Har1_amp = liSignal.Points[liSignal.Points.Count - 1].Y;
                            else if (bothRMSINS != BothRMSINS.INS)
                                signalResultCal.Har1_amp = 10000000000000000;
                            else
                                signalResultCal.Har1_amp = 0;
                        }

                        // One row per contributing item in signalIndexes order: [value, RMS,
                        // phase]. The cases below address rows by position, for example
                        // magPhases[1][2] is the second item's phase.
                        magPhases.Add(new List<double>() { signalResultCal.Value, signalResultCal.RMS, signalResultCal.Phase });
                    }

                    // Combines the per-item rows into one result for voltage signal numbers.
                    // Harmonic outputs join RMS and phase as Complex values from
                    // QuareLia.Arithmetic and take Magnitude and Angle. Non-harmonic outputs have
                    // no usable phase, so their RMS values are combined directly and Phase gets
                    // the large constant.
                    if (signalNumberAnalog < Constants.AnalogVoltageOutputCount)
                    {
                        switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
                        {
                            // Single item: its row is copied through unchanged.
                            case AnalogVoltageOutputTypes.NO:
                                signalResultCal.Value = magPhases[0][0];
                                signalResultCal.RMS = magPhases[0][1];

                                if (nonHarmonicFout)
                                    signalResultCal.Phase = magPhases[0][2];
                                else
                                    signalResultCal.Phase = 10000000000000000;
                                break;
                            case AnalogVoltageOutputTypes.VDividedBy2:
                                // Instantaneous values are averaged; for example, 10 and 12 give
                                // 11.
                                signalResultCal.Value = (magPhases[0][0] + magPhases[1][0]) / 2;

                                if (nonHarmonicFout)
                                {
                                    // Both RMS-phase pairs become Complex values that are summed
                                    // and halved. The result's Magnitude and Angle become the RMS
                                    // and Phase.
                                    Complex complexResult = (new Complex(magPhases[0][1], magPhases[0][2]) + new Complex(magPhases[1][1], magPhases[1][2])) / 2;
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    // Plain average of the two RMS values; for example, 5 and 7
                                    // give 6.
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1]) / 2;
                                    signalResultCal.Phase = 10000000000000000;
                                }
                                break;
                            case AnalogVoltageOutputTypes.VDifference:
                                // Second item's value subtracted from the first; for example, 10
                                // and 4 give 6.
                                signalResultCal.Value = magPhases[0][0] - magPhases[1][0];

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = (new Complex(magPhases[0][1], magPhases[0][2]) - new Complex(magPhases[1][1], magPhases[1][2]));
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    // In the non-harmonic case the two RMS values are added, so 5
                                    // and 7 give 12.
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1]);
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            case AnalogVoltageOutputTypes.V3Phase:
                                // First minus second plus third; for example, 3, 1 and 2 give 4.
                                signalResultCal.Value = magPhases[0][0] - magPhases[1][0] + magPhases[2][0];

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = new Complex(magPhases[0][1], magPhases[0][2]) - new Complex(magPhases[1][1], magPhases[1][2]) + new Complex(magPhases[2][1], magPhases[2][2]);
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    // Non-harmonic case: all three RMS values are summed.
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1] + magPhases[2][1]);
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    else if (signalNumberAnalog < 2 * Constants.AnalogVoltageOutputCount)
                    {
                        switch (HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
                        {
                            case AnalogCurrentOutputTypes.No:
                                signalResultCal.Value = magPhases[0][0];
                                signalResultCal.RMS = magPhases[0][1];

                                if (nonHarmonicFout)
                                    signalResultCal.Phase = magPhases[0][2];
                                else
                                    signalResultCal.Phase = 10000000000000000;

                                break;
                            case AnalogCurrentOutputTypes.IDividedBy2:
                                // The two values are summed without halving; for example, 3 and 3
                                // give 6.
                                signalResultCal.Value = (magPhases[0][0] + magPhases[1][0]);

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = (new Complex(magPhases[0][1], magPhases[0][2]) + new Complex(magPhases[1][1], magPhases[1][2]));
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1]);
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            case AnalogCurrentOutputTypes.IDifference:
                                // Half the difference; for example, values 8 and 2 give 3.
                                signalResultCal.Value = (magPhases[0][0] - magPhases[1][0]) / 2;

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = (new Complex(magPhases[0][1], magPhases[0][2]) - new Complex(magPhases[1][1], magPhases[1][2])) / 2;
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1]) / 2;
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            case AnalogCurrentOutputTypes.IOC:
                                // Signed quarter-sum; for example, row values -1, 1, 1 and -1 give
                                // (1 + 1 + 1 + 1) / 4 = 1.
                                signalResultCal.Value = (-magPhases[0][0] + magPhases[1][0] + magPhases[2][0] - magPhases[3][0]) / 4;

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = (-new Complex(magPhases[0][1], magPhases[0][2]) + new Complex(magPhases[1][1], magPhases[1][2]) + new Complex(magPhases[2][1], magPhases[2][2]) - new Complex(magPhases[3][1], magPhases[3][2])) / 4;
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1] + magPhases[2][1] + magPhases[3][1]) / 4;
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            case AnalogCurrentOutputTypes.I3Phase:
                                // Sums rows 0, 1, 3 and 4. Rows 2 and 5 (items 8 and 11) are read
                                // in the loop but not added here.
                                signalResultCal.Value = (magPhases[0][0] + magPhases[1][0] + magPhases[3][0] + magPhases[4][0]);

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = (new Complex(magPhases[0][1], magPhases[0][2]) + new Complex(magPhases[1][1], magPhases[1][2]) + new Complex(magPhases[3][1], magPhases[3][2]) + new Complex(magPhases[4][1], magPhases[4][2]));
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    signalResultCal.RMS = (magPhases[0][1] + magPhases[1][1] + magPhases[3][1] + magPhases[4][1]);
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Signal numbers at or above twice AnalogVoltageOutputCount. NO,
                        // VDifference and V3Phase copy only the first row here. VDividedBy2 sums
                        // its two rows without halving.
                        switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
                        {
                            case AnalogVoltageOutputTypes.NO:
                            case AnalogVoltageOutputTypes.VDifference:
                            case AnalogVoltageOutputTypes.V3Phase:
                                signalResultCal.Value = magPhases[0][0];
                                signalResultCal.RMS = magPhases[0][1];

                                if (nonHarmonicFout)
                                    signalResultCal.Phase = magPhases[0][2];
                                else
                                    signalResultCal.Phase = 10000000000000000;

                                break;
                            case AnalogVoltageOutputTypes.VDividedBy2:
                                signalResultCal.Value = magPhases[0][0] + magPhases[1][0];

                                if (nonHarmonicFout)
                                {
                                    Complex complexResult = new Complex(magPhases[0][1], magPhases[0][2]) + new Complex(magPhases[1][1], magPhases[1][2]);
                                    signalResultCal.RMS = complexResult.Magnitude;
                                    signalResultCal.Phase = complexResult.Angle;
                                }
                                else
                                {
                                    signalResultCal.RMS = magPhases[0][1] + magPhases[1][1];
                                    signalResultCal.Phase = 10000000000000000;
                                }

                                break;
                            default:
                                break;
                        }
                    }


                    // Only signal numbers below AnalogVoltageOutputCount are labeled as voltage.
                    // Every other analog number, including those in the offset region, is labeled
                    // as current.
                    signalResultCal.FormatType = signalNumberAnalog < Constants.AnalogVoltageOutputCount ? FormatTypes.Voltage : FormatTypes.Current;

                    // Frequency is set only when the frame index is valid. Non-transient frames
                    // take the Frequency row, column 0, of fragment 0's Table, or the large
                    // constant when non-harmonic. Transient frames take the main frequency of
                    // their OriginalComtrade.
                    if (signalResultCal.FrameNumber >= 0 && signalResultCal.FrameNumber < FinalTestInfo.FrameInfoList.Count)
                    {
                        if (FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FrameType != FrameType.Transient)
                        {
                            if (nonHarmonicFout)
                                signalResultCal.Frequency = FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][0];
                            else
                                signalResultCal.Frequency = 10000000000000000;
                        }
                        else
                            signalResultCal.Frequency = TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.MainFrequency.Value;
                    }
                    break;

                case SignalViewCalculateType.Digital:
                    // Binary inputs are sampled at one time step. When the first two points are 2
                    // × digitalPeriod apart (compared to 5 digits), the curve uses the doubled step, so
                    // digitalPeriod is doubled to match.
                    double digitalPeriod = NumberOf100u * 0.0001;
                    // Needs at least two points to measure the spacing. With fewer points, the
                    // base step is used.
                    if (LineItemDigitalActualValueMain[signalNumberDigital].Points.Count >= 2)
                        if (Mathematics.IsEqual(LineItemDigitalActualValueMain[signalNumberDigital].Points[1].X - LineItemDigitalActualValueMain[signalNumberDigital].Points[0].X, digitalPeriod * 2, 5))
                            digitalPeriod *= 2;


                    // AC binary inputs are interpolated with three points and other binary inputs
                    // with two. The guard here needs only Count > ord, not a point at ord + 1 as
                    // on the analog side.
                    if (!isRMS || bothRMSINS != BothRMSINS.INS)
                    {
                        int ord = CalculateOrd(LineItemDigitalActualValueMain[signalNumberDigital], time, digitalPeriod);

                        if (ord >= 1 && LineItemDigitalActualValueMain[signalNumberDigital].Points.Count > ord)
                            if (HardwareData.BinaryInputConfig.ContactDataList[signalNumberDigital].ShowActualBinaryType == BinaryInputActualType.AC)
                                signalResultCal.Value = CalculateValueFromLineItemMainByThreePoints(LineItemDigitalActualValueMain[signalNumberDigital], time,
                                             digitalPeriod, ord);
                            else
                                signalResultCal.Value = CalculateValueFromLineItemMainByTwoPoints(LineItemDigitalActualValueMain[signalNumberDigital], time,
                                            digitalPeriod, ord, false);
                        else if (bothRMSINS != BothRMSINS.INS)
                            signalResultCal.Value = 10000000000000000;//مقدار خروجی ایندیکاتور
                        else
                            signalResultCal.Value = 0;
                    }

                    // RMS comes from the second block of the digital list and is always
                    // interpolated with two points.
                    if (isRMS || bothRMSINS != BothRMSINS.INS)
                    {
                        int ord = CalculateOrd(LineItemDigitalActualValueMain[signalNumberDigital + (LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time, digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS);

                        if (ord >= 0 && LineItemDigitalActualValueMain[signalNumberDigital + (LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)].Points.Count > ord)
                            signalResultCal.RMS = CalculateValueFromLineItemMainByTwoPoints(LineItemDigitalActualValueMain[signalNumberDigital + (LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time,
                                          digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS, ord, false);
                        else if (bothRMSINS != BothRMSINS.INS)
                            signalResultCal.RMS = 10000000000000000;//مقدار خروجی ایندیکاتور
                        else
                            signalResultCal.RMS = 0;
                    }

                    // Digital phase is produced only for non-INS requests. AC inputs are
                    // interpolated with the angle flag true, without the Angle180 step used for
                    // analog phase. Non-AC inputs get the large constant, and an unlocated point
                    // gives 0.
                    if (bothRMSINS != BothRMSINS.INS)
                    {
                        int ord = CalculateOrd(LineItemDigitalActualValueMain[signalNumberDigital + (2 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time, digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS);

                        if (ord >= 0 && LineItemDigitalActualValueMain[signalNumberDigital + (2 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)].Points.Count > ord)
                            if (HardwareData.BinaryInputConfig.ContactDataList[signalNumberDigital].ShowActualBinaryType == BinaryInputActualType.AC)
                                signalResultCal.Phase = CalculateValueFromLineItemMainByTwoPoints(LineItemDigitalActualValueMain[signalNumberDigital + (2 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time,
                                           digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS, ord, true);
                            else
                                signalResultCal.Phase = 10000000000000000;//فاز برای باینری برابر صفر می باشد و عدد درستی از سمت نرم افزار چاپ می شود
                        else
                            signalResultCal.Phase = 0;
                    }

                    // First-harmonic amplitude comes from the fourth block, for AC inputs only.
                    // Other inputs get the large constant, and an unlocated point gives 0.
                    if (bothRMSINS != BothRMSINS.INS)
                    {
                        int ord = CalculateOrd(LineItemDigitalActualValueMain[signalNumberDigital + (3 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time, digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS);

                        if (ord >= 0 && LineItemDigitalActualValueMain[signalNumberDigital + (3 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)].Points.Count > ord)
                            if (HardwareData.BinaryInputConfig.ContactDataList[signalNumberDigital].ShowActualBinaryType == BinaryInputActualType.AC)
                                signalResultCal.Har1_amp = CalculateValueFromLineItemMainByTwoPoints(LineItemDigitalActualValueMain[signalNumberDigital + (3 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart)], time,
                                          digitalPeriod * Constants.Number_Of_Point_Omit_ForRMS, ord, false);
                            else
                                signalResultCal.Har1_amp = 10000000000000000;
                        else
                            signalResultCal.Har1_amp = 0;
                    }

                    // Only a SignalUnit of exactly "A" marks the input as current. Any other text,
                    // including an empty one, gives voltage.
                    signalResultCal.FormatType = SignalViewData.ShowActualSignalsInDiagrams[signalNumberDigital].SignalUnit == "A" ? FormatTypes.Current : FormatTypes.Voltage;
                    // Frequency comes from the RMS window rather than from the curve. For example,
                    // PeriodForRMS 0.02 gives 50; a value of 0 gives infinity under double
                    // division.
                    signalResultCal.Frequency = (1 / SignalViewData.PeriodForRMS);
                    break;

                case SignalViewCalculateType.Operation:
                    // A ByDryValue operation is a weighted sum over binary contacts, leaving out
                    // the last two entries of ContactDataList. Each active dry contact adds its
                    // CalculateDryContactByTime result times the weight in row 0, column
                    // digitalIndex, of DtblOperationByDryValue. For example, results 1 and 1 with
                    // weights 1 and 4 give 5.
                    if (SignalViewData.OperationList[operationIndex].OperationMode == SignalViewOperationMode.ByDryValue)
                    {
                        signalResultCal.Value = 0;

                        for (int digitalIndex = 0; digitalIndex < HardwareData.BinaryInputConfig.ContactDataList.Count - 2; digitalIndex++)
                            if (HardwareData.BinaryInputConfig.ContactDataList[digitalIndex].Active && HardwareData.BinaryInputConfig.ContactDataList[digitalIndex].Type == BinaryInputContactTypes.DryContact)
                                signalResultCal.Value += (CalculateDryContactByTime(time, digitalIndex) * (SignalViewData.OperationList[operationIndex].DtblOperationByDryValue.Rows[0][digitalIndex] as Content).Value);

                        // The result is unitless, and RMS, phase and frequency get the large
                        // constant because a weighted sum has none.
                        signalResultCal.FormatType = FormatTypes.NoUnit_Double;

                        signalResultCal.RMS = 10000000000000000;
                        signalResultCal.Phase = 10000000000000000;
                        signalResultCal.Frequency = 10000000000000000;
                    }
                    else
                    {
                        // One result per operand, for the first NumberOfSignal operands, in order.
                        // The operation cases below read them by position, so binary operations
                        // use operands 0 and 1, and the ZERO and SEC cases need four.
                        List<SignalResult> signalResult = new List<SignalResult>();
                        for (int signalIndex = 0; signalIndex < (int)SignalViewData.OperationList[operationIndex].NumberOfSignal; signalIndex++)
                        {
                            SignalResult operandResult = new SignalResult();
                            // An operand that is itself an operation is found by matching
                            // OperationGraph_Title against Operation_Signal among the first
                            // NumberOfOperation operations. If no title matches, the operand stays
                            // a default SignalResult.
                            if (SignalViewData.OperationList[operationIndex].Signals[signalIndex].Operation_CalcType == SignalViewCalculateType.Operation)
                            {
                                for (int i = 0; i < SignalViewData.NumberOfOperation; i++)
                                    if (SignalViewData.OperationList[i].OperationGraph_Title == SignalViewData.OperationList[operationIndex].Signals[signalIndex].Operation_Signal)
                                    {
                                        // Nested calls always ask for BothRMSINS.all, so every
                                        // field of the operand is filled in whatever the caller
                                        // requested.
                                        operandResult = CalculatePointByTimeAnySignal(SignalViewCalculateType.Operation, -1, -1,
                                                          BothRMSINS.all, false, time, tafazolForSignalView, i, false, false, false, false);
                                        // Stops at the first match, so duplicate titles resolve to
                                        // the earliest operation.
                                        break;
                                    }
                            }
                            else//سیگنالهای غیر از عملگر
                                operandResult = CalculatePointByTimeAnySignal(SignalViewData.OperationList[operationIndex].Signals[signalIndex].Operation_CalcType, SignalViewData.OperationList[operationIndex].Signals[signalIndex].Operation_Signal_Analog,
                                                  SignalViewData.OperationList[operationIndex].Signals[signalIndex].Operation_Signal_Digital, BothRMSINS.all, false, time, tafazolForSignalView, operationIndex, false, false, false, false);
                            // Operands that are not operations are computed with their own analog
                            // and digital numbers, all flags false. Coef then scales RMS and Value
                            // but leaves Phase and Har1_amp as computed; for example, Coef 2 turns
                            // RMS 3 into 6. A large-constant marker is scaled the same way.
                            operandResult.RMS *= SignalViewData.OperationList[operationIndex].Signals[signalIndex].Coef;
                            operandResult.Value *= SignalViewData.OperationList[operationIndex].Signals[signalIndex].Coef;

                            // An explicit unit on the operand takes priority: "V" gives volts,
                            // "wb" gives Wb, and any other non-empty text gives amperes. With no
                            // unit set, the operand keeps the unit its own calculation gave it.
                            operandResult.FormatType = !string.IsNullOrEmpty(SignalViewData.OperationList[operationIndex].Signals[signalIndex].UnitCoef) ?
                                SignalViewData.OperationList[operationIndex].Signals[signalIndex].UnitCoef == "V" ? FormatTypes.Voltage : SignalViewData.OperationList[operationIndex].Signals[signalIndex].UnitCoef == "wb" ?
                                FormatTypes.Wb : FormatTypes.Current : operandResult.FormatType;

                            // Operand order is kept, so the switch below reads the operands by
                            // position.
                            signalResult.Add(operandResult);
                        }

                        // Stays 0 for the NO operation type and for any type not listed.
                        double valueResultOperation = 0;

                        switch (SignalViewData.OperationList[operationIndex].OperationType)
                        {
                            case SignalViewOperation.DivideMagnitude:
                                // The binary operations use only the first two operands; any later
                                // operands are ignored.
                                valueResultOperation = signalResult[0].Value / signalResult[1].Value;
                                break;
                            case SignalViewOperation.DivideRMS:
                                valueResultOperation = signalResult[0].RMS / signalResult[1].RMS;
                                break;
                            case SignalViewOperation.DividePhase:
                                valueResultOperation = signalResult[0].Phase / signalResult[1].Phase;
                                break;
                            case SignalViewOperation.DividePart_RMS:
                                // Each operand's RMS and phase form a Complex value.
                                // DividePart_RMS keeps the real part of the quotient, and
                                // DividePart_Im keeps the imaginary part.
                                Complex complexRMS = new Complex(signalResult[0].RMS, signalResult[0].Phase);
                                Complex complex = new Complex(signalResult[1].RMS, signalResult[1].Phase);
                                valueResultOperation = (complexRMS / complex).Real;
                                break;
                            case SignalViewOperation.DividePart_Im:
                                Complex complexRMS2 = new Complex(signalResult[0].RMS, signalResult[0].Phase);
                                Complex complex2 = new Complex(signalResult[1].RMS, signalResult[1].Phase);
                                valueResultOperation = (complexRMS2 / complex2).Imaginary;
                                break;
                            case SignalViewOperation.PlusMagnitude:
                                valueResultOperation = signalResult[0].Value + signalResult[1].Value;
                                break;
                            case SignalViewOperation.PlusRMS:
                                valueResultOperation = signalResult[0].RMS + signalResult[1].RMS;
                                break;
                            case SignalViewOperation.PlusPhase:
                                valueResultOperation = signalResult[0].Phase + signalResult[1].Phase;
                                break;
                            case SignalViewOperation.SubtractMagnitude:
                                valueResultOperation = signalResult[0].Value - signalResult[1].Value;
                                break;
                            case SignalViewOperation.SubtractRMS:
                                valueResultOperation = signalResult[0].RMS - signalResult[1].RMS;
                                break;
                            case SignalViewOperation.SubtractPhase:
                                valueResultOperation = signalResult[0].Phase - signalResult[1].Phase;
                                break;
                            case SignalViewOperation.MultipleMagnitude:
                                valueResultOperation = signalResult[0].Value * signalResult[1].Value;
                                break;
                            case SignalViewOperation.MultipleRMS:
                                valueResultOperation = signalResult[0].RMS * signalResult[1].RMS;
                                break;
                            case SignalViewOperation.MultiplePhase:
                                valueResultOperation = signalResult[0].Phase * signalResult[1].Phase;
                                break;
                            // Magnitude of (operand 1 - operand 0) / (operand 3 - operand 2), each
                            // operand built from its RMS and phase. Fewer than four operands would
                            // index past the list.
                            case SignalViewOperation.ZERO_Mag:
                                List<Complex> complexes = new List<Complex>();
                                for (int i = 0; i < signalResult.Count; i++)
                                    complexes.Add(new Complex(signalResult[i].RMS, signalResult[i].Phase));

                                valueResultOperation = ((complexes[1] - complexes[0]) / (complexes[3] - complexes[2])).Magnitude;
                                break;
                            // Same quotient as ZERO_Mag, but its Angle is kept instead of its
                            // Magnitude.
                            case SignalViewOperation.ZERO_Angle:
                                List<Complex> complexes2 = new List<Complex>();
                                for (int i = 0; i < signalResult.Count; i++)
                                    complexes2.Add(new Complex(signalResult[i].RMS, signalResult[i].Phase));

                                valueResultOperation = ((complexes2[1] - complexes2[0]) / (complexes2[3] - complexes2[2])).Angle;
                                break;
                            // Magnitude of the sum of the first four operands as Complex values.
                            case SignalViewOperation.SEC_ANGLE:

                                List<Complex> complexes3 = new List<Complex>();
                                for (int i = 0; i < signalResult.Count; i++)
                                    complexes3.Add(new Complex(signalResult[i].RMS, signalResult[i].Phase));

                                valueResultOperation = (complexes3[0] + complexes3[1] + complexes3[2] + complexes3[3]).Magnitude;
                                break;
                            case SignalViewOperation.NO:
                                break;
                            default:
                                break;
                        }
                        // NaN or infinity becomes 0. For example, dividing by an operand whose RMS
                        // is 0 reports 0.
                        valueResultOperation = double.IsNaN(valueResultOperation) || double.IsInfinity(valueResultOperation) ? 0 : valueResultOperation;
                        signalResultCal.Value = valueResultOperation;

                        // The unit starts as NoUnit_Double and is replaced only when the operand
                        // units match a rule below. DividePhase and MultiplePhase are not listed,
                        // so they stay unitless.
                        signalResultCal.FormatType = FormatTypes.NoUnit_Double;
                        switch (SignalViewData.OperationList[operationIndex].OperationType)
                        {
                            case SignalViewOperation.DivideMagnitude:
                            case SignalViewOperation.DivideRMS:
                            case SignalViewOperation.DividePart_Im:
                            case SignalViewOperation.DividePart_RMS:
                                // Voltage over current gives Impedance and current over voltage
                                // gives AmperePerVolt. Any other pair stays unitless.
                                if (signalResult[0].FormatType == FormatTypes.Voltage && signalResult[1].FormatType == FormatTypes.Current)
                                    signalResultCal.FormatType = FormatTypes.Impedance;
                                else if (signalResult[0].FormatType == FormatTypes.Current && signalResult[1].FormatType == FormatTypes.Voltage)
                                    signalResultCal.FormatType = FormatTypes.AmperePerVolt;
                                break;
                            case SignalViewOperation.PlusMagnitude:
                            case SignalViewOperation.PlusRMS:
                            case SignalViewOperation.SubtractMagnitude:
                            case SignalViewOperation.SubtractRMS:
                                // A sum or difference keeps the unit only when both operands share
                                // it.
                                if (signalResult[0].FormatType == signalResult[1].FormatType)
                                    signalResultCal.FormatType = signalResult[0].FormatType;
                                break;
                            case SignalViewOperation.PlusPhase:
                            case SignalViewOperation.SubtractPhase:
                                // Sums and differences of phases are labeled RadianUnit.
                                signalResultCal.FormatType = FormatTypes.RadianUnit;
                                break;
                            case SignalViewOperation.MultipleMagnitude:
                            case SignalViewOperation.MultipleRMS:
                                // A unitless operand (a FormatType name containing "NoUnit") takes
                                // the other's unit. The two checks are not exclusive: when the
                                // second operand is unitless, the first operand's unit wins.
                                // Voltage times current, in either order, gives VA; for example,
                                // NoUnit times Voltage gives Voltage.
                                if (signalResult[0].FormatType.ToString().Contains("NoUnit"))
                                    signalResultCal.FormatType = signalResult[1].FormatType;
                                if (signalResult[1].FormatType.ToString().Contains("NoUnit"))
                                    signalResultCal.FormatType = signalResult[0].FormatType;
                                else if ((signalResult[0].FormatType == FormatTypes.Current && signalResult[1].FormatType == FormatTypes.Voltage) ||
                                         (signalResult[0].FormatType == FormatTypes.Voltage && signalResult[1].FormatType == FormatTypes.Current))
                                    signalResultCal.FormatType = FormatTypes.VA;
                                break;
                            case SignalViewOperation.ZERO_Mag:
                                // Needs operands 0 and 1 to share a unit, operands 2 and 3 to
                                // share a unit, and the two pairs to differ. Voltage over current
                                // then gives Impedance, and current over voltage gives
                                // AmperePerVolt.
                                if (signalResult[0].FormatType == signalResult[1].FormatType && signalResult[2].FormatType == signalResult[3].FormatType && signalResult[0].FormatType != signalResult[2].FormatType)
                                    if (signalResult[0].FormatType == FormatTypes.Voltage && signalResult[2].FormatType == FormatTypes.Current)
                                        signalResultCal.FormatType = FormatTypes.Impedance;
                                    else if (signalResult[0].FormatType == FormatTypes.Current && signalResult[2].FormatType == FormatTypes.Voltage)
                                        signalResultCal.FormatType = FormatTypes.AmperePerVolt;
                                break;
                            case SignalViewOperation.ZERO_Angle:
                                signalResultCal.FormatType = FormatTypes.RadianUnit;
                                break;
                            case SignalViewOperation.SEC_ANGLE:
                                // The unit is kept only when all four operands share it.
                                if (signalResult[0].FormatType == signalResult[1].FormatType && signalResult[0].FormatType == signalResult[2].FormatType && signalResult[0].FormatType == signalResult[3].FormatType)
                                    signalResultCal.FormatType = signalResult[0].FormatType;
                                break;
                            default:
                                break;
                        }
                        // An operation yields only a value, so RMS, phase and frequency get the
                        // large constant.
                        signalResultCal.RMS = 10000000000000000;
                        signalResultCal.Phase = 10000000000000000;
                        signalResultCal.Frequency = 10000000000000000;
                        // Written on the controller. Nested operation calls write it first and
                        // this outer call writes it last, so after a full evaluation it holds the
                        // outermost operation's unit.
                        CalculatedFormatType = signalResultCal.FormatType;
                    }
                    break;
                case SignalViewCalculateType.FL:
                case SignalViewCalculateType.VoltageVSLocation:
                    // startTimeFrame is the running end time of the frames.
                    // startTimeFrameWithoutPreFault sums the durations of frames before the chosen
                    // one, so time minus it is the time inside that frame.
                    double startTimeFrame = 0;
                    double startTimeFrameWithoutPreFault = 0;

                    signalResultCal.FrameNumber = -1;

                    // Picks the first frame whose cumulative end is at or after time. For example,
                    // TimeArray [0.5, 1.0, 2.0] with time 1.2 gives ends 0.5 and 1.5, so frame 1
                    // is chosen with start 0.5 and local time 0.7. A time past the last end leaves
                    // FrameNumber at -1.
                    if (!stateTypeIsCurrentState)
                        for (int i = 0; i < TestNear.TimeArray.Count; i++)
                        {
                            startTimeFrame += TestNear.TimeArray[i];
                            if (time <= startTimeFrame && signalResultCal.FrameNumber == -1)
                                signalResultCal.FrameNumber = i;

                            if (signalResultCal.FrameNumber == -1)
                                startTimeFrameWithoutPreFault += TestNear.TimeArray[i];
                        }
                    else
                    {
                        // In current-state mode the frame is the controller's CurrentFrameIndex.
                        // Its start is the sum of the durations before it, whatever time is
                        // passed.
                        signalResultCal.FrameNumber = CurrentFrameIndex;
                        for (int i = 0; i < signalResultCal.FrameNumber; i++)
                            startTimeFrameWithoutPreFault += TestNear.TimeArray[i];
                    }

                    // Here signal numbers up to 3 are voltages. For transient frames, the
                    // recorded unit may replace this below.
                    signalResultCal.FormatType = signalNumberAnalog <= 3 ? FormatTypes.Voltage : FormatTypes.Current;

                    // The frame is computed only when time is non-negative and the time after
                    // pre-fault, rounded to 4 decimals, does not exceed TotalTimeResult, unless
                    // dontConsiderActualResultForZeroOrNA lifts that limit. For example, pre-fault
                    // 0.5, TotalTimeResult 2.0 and time 2.6 give 2.1, so the zero branch applies.
                    if (signalResultCal.FrameNumber != -1)
                        if (time >= 0 && ((Math.Round(time - preFaultTestTime, 4) <= Math.Round(TotalTimeResult, 4)) || dontConsiderActualResultForZeroOrNA))
                            if (FinalTestInfo.FrameInfoList[signalResultCal.FrameNumber].FrameType != FrameType.Transient)
                                NonTransientSignalCalcPPL((AnalogSignals)signalNumberAnalog, time, signalResultCal.FrameNumber, time - startTimeFrameWithoutPreFault, isRMS, tafazolForSignalView, bothRMSINS != BothRMSINS.INS, withoutOffsetOnlyForAssessment, dontChangeOneStepBefore);
                            else
                            {
                                // Receives the time inside the frame and bothRMSINS as an int, and
                                // leaves its output in SignalProperty like the non-transient path.
                                TransientSignalCalcPPL(signalNumberAnalog, time - startTimeFrameWithoutPreFault, signalResultCal.FrameNumber,
                                          (int)bothRMSINS, isAllSignalInTransient, stateTypeIsCurrentState);

                                // The unit comes from the recorded signal when both
                                // OriginalComtrade lists have an entry at this signal number. The
                                // row's reference signal is looked up in AnalogSignals, and the
                                // existing fallback uses the signal number itself.
                                if (TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.AnalogSignals.Count > signalNumberAnalog && TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.DTBLAnalogSignal.Rows.Count > signalNumberAnalog)
                                {
                                    int index = TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.AnalogSignals.IndexOf(TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.DTBLAnalogSignal.Rows[signalNumberAnalog][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as QuareLia.DataManager.AnalogSignal);

                                    if (index == -1)       // تبدیل سیگنالها بین سه سری و مرزی و درونی از ابزارهای دیگر می آید و ایندکسهای آنها قبل و بعد از تبدیل متفاوت می باشد
                                        index = signalNumberAnalog;

                                    signalResultCal.FormatType = TestNear.FrameList[signalResultCal.FrameNumber].OriginalComtrade.AnalogSignals[index].Unit;
                                }
                            }
                        else
                        {
                            // Frame found, but time falls outside the result span: all outputs are
                            // reported as 0.
                            SignalProperty.Value = 0;
                            SignalProperty.AmplitudeHar1 = 0;
                            SignalProperty.RMSFinal = 0;
                            SignalProperty.PhaseFinal = 0;
                            SignalProperty.FrequencyFinal = 0;
                        }
                    else
                    {
                        // No frame found: all outputs get the large constant.
                        SignalProperty.Value = 10000000000000000;
                        SignalProperty.AmplitudeHar1 = 10000000000000000;
                        SignalProperty.RMSFinal = 10000000000000000;
                        SignalProperty.PhaseFinal = 10000000000000000;
                        SignalProperty.FrequencyFinal = 10000000000000000;
                    }

                    // Results are copied from the shared SignalProperty. So this branch reports
                    // whatever the PPL call above, or the zero and constant branches, last wrote
                    // there.
                    signalResultCal.Value = SignalProperty.Value;
                    signalResultCal.Har1_amp = SignalProperty.AmplitudeHar1;
                    signalResultCal.RMS = SignalProperty.RMSFinal;
                    signalResultCal.Phase = SignalProperty.PhaseFinal;
                    signalResultCal.Frequency = SignalProperty.FrequencyFinal;
                    break;
                default:
                    break;
            }

            return signalResultCal;
        }
    }
}
