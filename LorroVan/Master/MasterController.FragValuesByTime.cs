/*
 * Samples every configured signal at one point in time and writes the results into a frag's
 * temporary, actual and operation fields. The time is resolved first. Then analog outputs, binary
 * inputs, the "actual" grid channels and operation signals are each sampled through
 * CalculatePointByTimeAnySignal and copied into the matching frag fields, with derived S products
 * computed from the frag's Bin values in between. The frag is then refreshed with its amplitude
 * fields briefly holding harmonic-1 values. Optionally a second, non-recursive pass runs with a
 * phase reference read back from the frag's own table.
 */
using System;

namespace LorroVan.Master
{
    public partial class MasterController:LorroVan.Room.RoomController
    {
    


        #region Public Prop



       
        #endregion Public Prop

      



   


        /// <summary>
        /// Fills frag for the instant exactTime, where -1 means "derive it from the totals". The
        /// cursor is used for the binary, actual-grid and operation sampling, while the first
        /// analog loop always samples INS. phaseReferenceSignal is subtracted through CalcAngle
        /// from every stored phase. When considerPhaseRefrences is true, referencedSignalName is
        /// matched against the text in column 0 of frag.DtblMain to find a new reference before one
        /// more pass.
        /// </summary>
        public void CalculateValueOfAllParametersOfFragByTime(

QuareLia.DataManager. _BaseFrag frag, double exactTime, QuareLia.BothRMSINS cursor,bool considerPhaseRefrences = false
, double phaseReferenceSignal = 0, bool considerInfinityFrequency = false, bool withoutOffset = false, string referencedSignalName = "None",bool isAllSignalInTransient = false, bool stateTypeIsCurrentState = false,bool calculateTimeArray = true)
        {

            // The same instance is reused by every loop below. In the first loop an inactive
            // channel skips the sampling call, so UpdateValue receives whatever signalResult last
            // held, which is this fresh instance if no earlier channel was active.
            SignalResult signalResult = new SignalResult();
            QuareLia.DataManager.SignalProperty signalProperty = new QuareLia.DataManager.SignalProperty(this.XRioData);

          

            // Must run before sampling because the analog loop below reads
            // StartTimeForCurrentState when stateTypeIsCurrentState is true.
            CalculateTimeArrayAndStartTimeForCurrentState(stateTypeIsCurrentState, calculateTimeArray);

            // The -1 sentinel derives the time from TotalTimeResult + PrefTime, clamped below at
            // 0. For example, TotalTimeResult 2.5 and PrefTime -3 give max(-0.5, 0) = 0. With
            // TotalTimeResult 4, PrefTime 1 and TotalTimeActual 3, the result is min(5, 3) = 3.
            if (exactTime == -1)
            {
                // A TotalTimeActual of -1 means there is no upper cap, so only the lower clamp at
                // 0 applies.
                if (TotalTimeActual == -1)
                    exactTime = Math.Max(TotalTimeResult + PrefTime, 0)  ;
                else
                    exactTime = Math.Min( Math.Max(TotalTimeResult + PrefTime, 0) , TotalTimeActual);
            }


            // The same i indexes HardwareData.AnalogOutputConfig.Channels and is cast to
            // AnalogSignals, so channel i and enum member i are paired purely by position.
            for (int i = 0; i < QuareLia.ComponentModel.EnumExtentions.Count(typeof(QuareLia.AnalogSignals)); i++)
            {
                // Runs for every channel, active or not, and before that channel is sampled.
                CreatePhaseAddedForContinuseFrequency(i);

                // Only active channels are sampled, and always as INS whatever the cursor. In
                // current-state mode the time is shifted by StartTimeForCurrentState; for example,
                // exactTime 0.2 with a start of 1.0 samples at 1.2. The later loops pass exactTime
                // unshifted and do not forward stateTypeIsCurrentState.
                if (HardwareData.AnalogOutputConfig.Channels[i].Active)
                    signalResult = CalculatePointByTimeAnySignal(QuareLia.SignalViewCalculateType.Analog, i, -1,
                        QuareLia.BothRMSINS.INS, true, exactTime + (stateTypeIsCurrentState ?StartTimeForCurrentState:0), 0, -1, false, withoutOffset, false, isAllSignalInTransient, stateTypeIsCurrentState);

              

                // Routes channel i to the four frag fields of its signal (amplitude, harmonic 1,
                // phase, frequency). An enum member not listed here gets no update.
                switch ((QuareLia.AnalogSignals)i)
                {
                    case QuareLia.AnalogSignals.Va1:
                        // Every case has the same shape. It passes the Active flag, the signal's
                        // four frag fields, the shared result and the phase reference to
                        // UpdateValue, which decides how to fill those fields.
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Va1_Amplitude, frag.Va1_Harmonic1, frag.Va1_Phase, frag.Va1_Frequency,
                            signalResult, phaseReferenceSignal);
                        break;
                    case QuareLia.AnalogSignals.Va2:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Va2_Amplitude, frag.Va2_Harmonic1, frag.Va2_Phase, frag.Va2_Frequency,
                           signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Va3:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Va3_Amplitude, frag.Va3_Harmonic1, frag.Va3_Phase, frag.Va3_Frequency,
                            signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Vb1:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Vb1_Amplitude, frag.Vb1_Harmonic1, frag.Vb1_Phase, frag.Vb1_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Vb2:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Vb2_Amplitude, frag.Vb2_Harmonic1, frag.Vb2_Phase, frag.Vb2_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Vb3:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Vb3_Amplitude, frag.Vb3_Harmonic1, frag.Vb3_Phase, frag.Vb3_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ia1:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ia1_Amplitude, frag.Ia1_Harmonic1, frag.Ia1_Phase, frag.Ia1_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ia2:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ia2_Amplitude, frag.Ia2_Harmonic1, frag.Ia2_Phase, frag.Ia2_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ia3:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ia3_Amplitude, frag.Ia3_Harmonic1, frag.Ia3_Phase, frag.Ia3_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ib1:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ib1_Amplitude, frag.Ib1_Harmonic1, frag.Ib1_Phase, frag.Ib1_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ib2:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ib2_Amplitude, frag.Ib2_Harmonic1, frag.Ib2_Phase, frag.Ib2_Frequency,
signalResult, phaseReferenceSignal);
                        break;

                    case QuareLia.AnalogSignals.Ib3:
                        UpdateValue(HardwareData.AnalogOutputConfig.Channels[i].Active, frag.Ib3_Amplitude, frag.Ib3_Harmonic1, frag.Ib3_Phase, frag.Ib3_Frequency,
signalResult, phaseReferenceSignal);
                        break;
                }
            }
           

            // Only binary inputs flagged ShowActualBinary are sampled, and with the caller's
            // cursor. The switch below handles indices 0 to 9 only, so a higher index is sampled
            // but nothing is stored for it.
            for (int i = 0; i < QuareLia.DataManager. Constants.CountActualBinary; i++)
            {
                if (HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinary)
                {
                    signalResult = CalculatePointByTimeAnySignal(QuareLia.SignalViewCalculateType.Digital, -1, i,
           cursor, true, exactTime, 0, -1, false, withoutOffset, false, isAllSignalInTransient);

                    #region BinaryCalculation
                    // A TwoSide binary copies the sign of the instantaneous value onto RMS and
                    // harmonic 1; every other type keeps the values as returned. For example,
                    // Value -0.3 with RMS 2 stores -2.
                    double sign = 1;

                    if (HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType == QuareLia.BinaryInputActualType.TwoSide)
                    {
                        if (signalResult.Value < 0) sign = -1;
                    }

                    switch (i)
                    {
                        case 0:
                            frag.Temp_Bin1_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin1_Harmonic1.Value = sign * signalResult.Har1_amp;
                            // The phase is not signed; it is only shifted against
                            // phaseReferenceSignal. The format line sets FormatType on the Real
                            // and Imaginary fields as well, though this method gives them no
                            // value.
                            frag.Temp_Bin1_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin1_Amplitude.FormatType = frag.Temp_Bin1_Harmonic1.FormatType = frag.Temp_Bin1_Real.FormatType = frag.Temp_Bin1_Imaginary.FormatType = signalResult.FormatType;
                            break;
                        case 1:
                            frag.Temp_Bin2_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin2_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin2_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin2_Amplitude.FormatType = frag.Temp_Bin2_Harmonic1.FormatType = frag.Temp_Bin2_Real.FormatType = frag.Temp_Bin2_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 2:
                            frag.Temp_Bin3_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin3_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin3_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin3_Amplitude.FormatType = frag.Temp_Bin3_Harmonic1.FormatType = frag.Temp_Bin3_Real.FormatType = frag.Temp_Bin3_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 3:
                            frag.Temp_Bin4_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin4_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin4_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin4_Amplitude.FormatType = frag.Temp_Bin4_Harmonic1.FormatType = frag.Temp_Bin4_Real.FormatType = frag.Temp_Bin4_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 4:
                            frag.Temp_Bin5_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin5_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin5_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin5_Amplitude.FormatType = frag.Temp_Bin5_Harmonic1.FormatType = frag.Temp_Bin5_Real.FormatType = frag.Temp_Bin5_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 5:
                            frag.Temp_Bin6_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin6_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin6_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin6_Amplitude.FormatType = frag.Temp_Bin6_Harmonic1.FormatType = frag.Temp_Bin6_Real.FormatType = frag.Temp_Bin6_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 6:
                            frag.Temp_Bin7_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin7_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin7_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin7_Amplitude.FormatType = frag.Temp_Bin7_Harmonic1.FormatType = frag.Temp_Bin7_Real.FormatType = frag.Temp_Bin7_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 7:
                            frag.Temp_Bin8_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin8_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin8_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin8_Amplitude.FormatType = frag.Temp_Bin8_Harmonic1.FormatType = frag.Temp_Bin8_Real.FormatType = frag.Temp_Bin8_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 8:
                            frag.Temp_Bin9_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin9_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin9_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin9_Amplitude.FormatType = frag.Temp_Bin9_Harmonic1.FormatType = frag.Temp_Bin9_Real.FormatType = frag.Temp_Bin9_Imaginary.FormatType = signalResult.FormatType;

                            break;
                        case 9:
                            frag.Temp_Bin10_Amplitude.Value = sign * signalResult.RMS;
                            frag.Temp_Bin10_Harmonic1.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Bin10_Phase.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            frag.Temp_Bin10_Amplitude.FormatType = frag.Temp_Bin10_Harmonic1.FormatType = frag.Temp_Bin10_Real.FormatType = frag.Temp_Bin10_Imaginary.FormatType = signalResult.FormatType;

                            break;
                    }

                    #endregion  BinaryCalculation
                }
            }

            #region Szn

            // Each S row is computed only when its row at RowVisibility index 120, 121 or 122 is
            // visible. Otherwise all three fields are set to 0, so a hidden row carries no value
            // from an earlier call.
            if (frag.RowVisibility[120])
            {


                // Bin1 is multiplied by the result of the Complex type's ~ operator on Bin5. The
                // product is built twice, once for its magnitude and once for its angle.
                frag.Temp_S1_Bi_Amplitude.Value =(frag.Bin1 * ~frag.Bin5).Magnitude;
                frag.Temp_S1_Bi_Phase.Value = (frag.Bin1 * ~frag.Bin5).Angle;

                // The stored phase is treated as degrees and converted to radians before taking
                // the cosine. For example, 60 gives cos(π/3) = 0.5.
                frag.Temp_S1_Bi_CosPhi.Value = Math.Cos((double)(frag.Temp_S1_Bi_Phase.Value * Math.PI / 180));
              

            }
            else
            {
                frag.Temp_S1_Bi_Amplitude.Value = 0;
                frag.Temp_S1_Bi_Phase.Value = 0;
                frag.Temp_S1_Bi_CosPhi.Value = 0;
            }

            // This is the same calculation as for S1, pairing Bin2 with Bin6 and gated by row 121.
            if (frag.RowVisibility[121])
            {


                frag.Temp_S2_Bi_Amplitude.Value = (frag.Bin2 * ~frag.Bin6).Magnitude;
                frag.Temp_S2_Bi_Phase.Value = (frag.Bin2 * ~frag.Bin6).Angle;

                frag.Temp_S2_Bi_CosPhi.Value = Math.Cos((double)(frag.Temp_S2_Bi_Phase.Value * Math.PI / 180));


            }
            else
            {
                frag.Temp_S2_Bi_Amplitude.Value = 0;
                frag.Temp_S2_Bi_Phase.Value = 0;
                frag.Temp_S2_Bi_CosPhi.Value = 0;
            }

            // This is the same calculation as for S1, pairing Bin3 with Bin7 and gated by row 122.
            if (frag.RowVisibility[122])
            {


                frag.Temp_S3_Bi_Amplitude.Value = (frag.Bin3 * ~frag.Bin7).Magnitude;
                frag.Temp_S3_Bi_Phase.Value = (frag.Bin3 * ~frag.Bin7).Angle;

                frag.Temp_S3_Bi_CosPhi.Value = Math.Cos((double)(frag.Temp_S3_Bi_Phase.Value * Math.PI / 180));


            }


            else
            {
                frag.Temp_S3_Bi_Amplitude.Value = 0;
                frag.Temp_S3_Bi_Phase.Value = 0;
                frag.Temp_S3_Bi_CosPhi.Value = 0;
            }


            if (frag.RowVisibility[123])
            {

                
                // Sv is built from the S1 to S3 amplitude and phase values stored just above
                // rather than from the Bin values. A hidden S row therefore adds a zero-magnitude
                // term. Unlike the S rows, there is no else branch, so a hidden row 123 leaves Sv
                // at its previous values.
                QuareLia.Arithmetic.Complex sValue = new QuareLia.Arithmetic.Complex(frag.Temp_S1_Bi_Amplitude.Value, frag. Temp_S1_Bi_Phase.Value, 0)
                    +   new QuareLia.Arithmetic.Complex(frag.Temp_S2_Bi_Amplitude.Value, frag.Temp_S2_Bi_Phase.Value, 0) + 
                    new QuareLia.Arithmetic.Complex(frag.Temp_S3_Bi_Amplitude.Value, frag.Temp_S3_Bi_Phase.Value, 0);

                frag.Temp_Sv_Bi_Amplitude.Value = sValue.Magnitude;
                frag.Temp_Sv_Bi_Phase.Value = sValue.Angle;

             

            }


            #endregion Szn

            #region ActualGridCalculation
            // The bound is voltage count + current count + voltage count again. Cases 0 to 11
            // write the *_Actual fields of the voltage then current channels, and cases 12 to 17
            // write the *_Current fields of Va1 to Vb3.
            for (int i = 0; i < QuareLia.DataManager. Constants.AnalogVoltageOutputCount + QuareLia.DataManager. Constants.AnalogCurrentOutputCount + QuareLia.DataManager.Constants.AnalogVoltageOutputCount; i++)
            {
                // Each index is shown only when its source channel has ShowActual set. The first
                // block checks Voltage[i]. Indices from NumberOFSignalsBeforActualInMainLineItem
                // on map back to Voltage[i - (voltage + current)]. The middle block checks
                // Current[i - voltage]. If both counts were 6, index 14 would check Voltage[2] and
                // index 8 would check Current[2].
                if ((i < QuareLia.DataManager.Constants.AnalogVoltageOutputCount && HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].ShowActual) ||
                    (i >= QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem && HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i - (QuareLia.DataManager.Constants.AnalogVoltageOutputCount + QuareLia.DataManager.Constants.AnalogCurrentOutputCount)].ShowActual) ||
                    (i >= QuareLia.DataManager.Constants.AnalogVoltageOutputCount && i < QuareLia.DataManager.Constants.AnalogVoltageOutputCount + QuareLia.DataManager.Constants.AnalogCurrentOutputCount && HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i - QuareLia.DataManager.Constants.AnalogVoltageOutputCount].ShowActual))
                {
                    // The raw grid index i, not a hardware channel number, is passed as the analog
                    // index, with the caller's cursor.
                    signalResult = CalculatePointByTimeAnySignal(QuareLia.SignalViewCalculateType.Analog, i, -1,
                        cursor, true, exactTime, 0, -1, false, withoutOffset, false, isAllSignalInTransient);

                    // Reset for each index, so a sign flip never carries over from the previous
                    // channel.
                    double sign = 1;

                    switch (i)
                    {
                        case 0:
                            // The sign of the instantaneous value is carried onto RMS and harmonic
                            // 1 only when the frag's set frequency for this signal is exactly 0 or
                            // 1e+16. For any other frequency the sampled values are stored as
                            // returned.
                            if (frag.Va1FrequencyDoub == 0 || frag.Va1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }

                            frag.Temp_Va1_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Va1_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            // The phase is stored relative to phaseReferenceSignal in the same way
                            // as for the analog and binary fields.
                            frag.Temp_Va1_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 1:
                            if (frag.Va2FrequencyDoub == 0 || frag.Va2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Va2_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Va2_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Va2_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 2:
                            if (frag.Va3FrequencyDoub == 0 || frag.Va3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Va3_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Va3_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Va3_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 3:
                            if (frag.Vb1FrequencyDoub == 0 || frag.Vb1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb1_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Vb1_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb1_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 4:
                            if (frag.Vb2FrequencyDoub == 0 || frag.Vb2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb2_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Vb2_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb2_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 5:
                            if (frag.Vb3FrequencyDoub == 0 || frag.Vb3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb3_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Vb3_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb3_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 6:
                            if (frag.Ia1FrequencyDoub == 0 || frag.Ia1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ia1_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ia1_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ia1_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 7:
                            if (frag.Ia2FrequencyDoub == 0 || frag.Ia2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ia2_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ia2_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ia2_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 8:
                            if (frag.Ia3FrequencyDoub == 0 || frag.Ia3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ia3_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ia3_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ia3_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 9:
                            if (frag.Ib1FrequencyDoub == 0 || frag.Ib1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ib1_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ib1_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ib1_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 10:
                            if (frag.Ib2FrequencyDoub == 0 || frag.Ib2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ib2_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ib2_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ib2_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 11:
                            if (frag.Ib3FrequencyDoub == 0 || frag.Ib3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Ib3_Amplitude_Actual.Value = sign * signalResult.RMS;
                            frag.Temp_Ib3_Harmonic1_Actual.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Ib3_Phase_Actual.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        // Cases 12 to 17 reuse the frequency of Va1 to Vb3 for the sign test but
                        // write that signal's *_Current fields instead of *_Actual.
                        case 12:
                            if (frag.Va1FrequencyDoub == 0 || frag.Va1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Va1_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Va1_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Va1_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 13:
                            if (frag.Va2FrequencyDoub == 0 || frag.Va2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Va2_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Va2_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Va2_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 14:
                            if (frag.Va3FrequencyDoub == 0 || frag.Va3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Va3_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Va3_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Va3_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 15:
                            if (frag.Vb1FrequencyDoub == 0 || frag.Vb1FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb1_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Vb1_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb1_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 16:
                            if (frag.Vb2FrequencyDoub == 0 || frag.Vb2FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb2_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Vb2_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb2_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                        case 17:
                            if (frag.Vb3FrequencyDoub == 0 || frag.Vb3FrequencyDoub == 1e+16)
                            {
                                if (signalResult.Value < 0) sign = -1;
                            }
                            frag.Temp_Vb3_Amplitude_Current.Value = sign * signalResult.RMS;
                            frag.Temp_Vb3_Harmonic1_Current.Value = sign * signalResult.Har1_amp;
                            frag.Temp_Vb3_Phase_Current.Value = CalcAngle(signalResult.Phase, phaseReferenceSignal);
                            break;
                    }
                }
            }
            #endregion ActualGridCalculation

            #region Operations
            // Each operation that reports a signal is sampled by its index i. Its value goes into
            // DtblMain row 81 + i, in the column whose name is FragDTBLColumn value 1 as text. The
            // format comes from CalculatedFormatType, not from the result, and operations without
            // a signal leave their row untouched.
            for (int i = 0; i < SignalViewData.NumberOfOperation; i++)
            {
                if (SignalViewData.OperationList[i].HaveOperationSignal(false))
                {
                    signalResult = CalculatePointByTimeAnySignal(QuareLia.SignalViewCalculateType.Operation, -1, -1,
                         cursor, true, exactTime, 0, i, false, withoutOffset, false, isAllSignalInTransient);
                    (frag.DtblMain.Rows[81 + i][((QuareLia.FragDTBLColumn)1).ToString()] as QuareLia.Arithmetic.Content).Value = signalResult.Value;
                    (frag.DtblMain.Rows[81 + i][((QuareLia.FragDTBLColumn)1).ToString()] as QuareLia.Arithmetic.Content).FormatType = this.CalculatedFormatType;

                }
            }
            #endregion Operations

            // Saves the twelve set amplitudes so they can be restored after the refresh below runs
            // with harmonic-1 values in their place.
            double va1_Amplitude = frag.Va1_Amplitude.Value;
            double va2_Amplitude = frag.Va2_Amplitude.Value;
            double va3_Amplitude = frag.Va3_Amplitude.Value;
            double vb1_Amplitude = frag.Vb1_Amplitude.Value;
            double vb2_Amplitude = frag.Vb2_Amplitude.Value;
            double vb3_Amplitude = frag.Vb3_Amplitude.Value;
            double ia1_Amplitude = frag.Ia1_Amplitude.Value;
            double ia2_Amplitude = frag.Ia2_Amplitude.Value;
            double ia3_Amplitude = frag.Ia3_Amplitude.Value;
            double ib1_Amplitude = frag.Ib1_Amplitude.Value;
            double ib2_Amplitude = frag.Ib2_Amplitude.Value;
            double ib3_Amplitude = frag.Ib3_Amplitude.Value;

            // For the length of the refresh, each amplitude field holds its harmonic-1 value.
            frag.Va1_Amplitude.Value = frag.Va1_Harmonic1.Value;
            frag.Va2_Amplitude.Value = frag.Va2_Harmonic1.Value;
            frag.Va3_Amplitude.Value = frag.Va3_Harmonic1.Value;
            frag.Vb1_Amplitude.Value = frag.Vb1_Harmonic1.Value;
            frag.Vb2_Amplitude.Value = frag.Vb2_Harmonic1.Value;
            frag.Vb3_Amplitude.Value = frag.Vb3_Harmonic1.Value;
            frag.Ia1_Amplitude.Value = frag.Ia1_Harmonic1.Value;
            frag.Ia2_Amplitude.Value = frag.Ia2_Harmonic1.Value;
            frag.Ia3_Amplitude.Value = frag.Ia3_Harmonic1.Value;
            frag.Ib1_Amplitude.Value = frag.Ib1_Harmonic1.Value;
            frag.Ib2_Amplitude.Value = frag.Ib2_Harmonic1.Value;
            frag.Ib3_Amplitude.Value = frag.Ib3_Harmonic1.Value;
          

            // Refreshes the frag with Harmonic1 as the reference, while the amplitude fields hold
            // harmonic-1 values. The restore below must come after both this call and
            // UpdateChannelName. Any other fields these calls change keep their new values.
            frag. UpdateValue(null, considerInfinityFrequency, QuareLia.TransducerMeterChangedRefrences.Harmonic1);
            frag.UpdateChannelName();


            // Puts back the saved amplitudes so the caller sees the set amplitudes unchanged.
            frag.Va1_Amplitude.Value = va1_Amplitude;
            frag.Va2_Amplitude.Value = va2_Amplitude;
            frag.Va3_Amplitude.Value = va3_Amplitude;
            frag.Vb1_Amplitude.Value = vb1_Amplitude;
            frag.Vb2_Amplitude.Value = vb2_Amplitude;
            frag.Vb3_Amplitude.Value = vb3_Amplitude;
            frag.Ia1_Amplitude.Value = ia1_Amplitude;
            frag.Ia2_Amplitude.Value = ia2_Amplitude;
            frag.Ia3_Amplitude.Value = ia3_Amplitude;
            frag.Ib1_Amplitude.Value = ib1_Amplitude;
            frag.Ib2_Amplitude.Value = ib2_Amplitude;
            frag.Ib3_Amplitude.Value = ib3_Amplitude;

            // Second pass: the phase reference is read from column 3 of the first row whose
            // column-0 text equals referencedSignalName. A value of ±1e+16 is replaced by 0, and
            // if no row matches, the incoming phaseReferenceSignal is kept.
            if (considerPhaseRefrences)
            {
                for (int i = 0; i < frag.DtblMain.Rows.Count; i++)
                {
                    if (frag.DtblMain.Rows[i][ ((QuareLia.FragDTBLColumn)0).ToString()].ToString() == referencedSignalName)
                    {
                        phaseReferenceSignal = (frag.DtblMain.Rows[i][((QuareLia.FragDTBLColumn)3).ToString()] as QuareLia.Arithmetic.Content).Value;
                        if (phaseReferenceSignal == 1e+16 || phaseReferenceSignal == -1e+16)
                            phaseReferenceSignal = 0;
                        break;
                    }

                }
                // The recursion passes considerPhaseRefrences as false, so it runs exactly once.
                // It reuses the already resolved exactTime, so the -1 branch is not taken again.
                // It also passes withoutOffset as false and the name "None" instead of the
                // caller's values.
                CalculateValueOfAllParametersOfFragByTime(frag, exactTime, cursor, false, phaseReferenceSignal, considerInfinityFrequency, false, "None",isAllSignalInTransient, stateTypeIsCurrentState, calculateTimeArray);
            }





        }



        #region Calculate Point By Time






       #endregion Calculate Point By Time


    }
}
