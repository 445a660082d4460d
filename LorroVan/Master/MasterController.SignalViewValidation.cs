/*
 * Decides which signal-view graphs are shown, using hardware channel settings and whether the
 * current frame is transient, and works out the time of each test frame. ValidationSignalViewData
 * runs the visibility pass: it flags the analog, binary, per-channel and extra graphs, then calls
 * the operation, show-signal and transient helpers. Some later checks read graph entries that
 * earlier Verify calls have already handled. CalculateTimeArrayAndStartTimeForCurrentState fills
 * TestNear.TimeArray from frame settings, overwrites entries with recorded results when there are
 * any, and derives the total, pre-fault, start and actual times. The ramp helper reads that array
 * back to find a previous frame's amplitude.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Comtrade;
using ZedGraph;

namespace LorroVan.Master
{
    public partial class MasterController : Room.RoomController
    {
        #region ValidationSignalViewData

        /// <summary>
        /// تنظیم نمودکار اعتبار سنجی سیگنال های نمایش داده شده
        /// </summary>
        public override void ValidationSignalViewData()
        {
            // Worked out once and combined with `&` in the per-channel checks below, so the
            // channel graphs are hidden while a transient frame is shown as the current state.
            bool _NotTransientStateType = !CurrentFrameIsTransientAndStateTypeIsCurrentState;
            // The first graph of each pair covers software channels 0–2 and the second covers 3–5;
            // a graph is kept if any one of its three channels is active.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcAnalogVa, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcAnalogVb, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcAnalogIa, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Active || HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Active || HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Active);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcAnalogIb, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Active || HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Active || HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Active);

            // Runs between the analog group checks and the actual-value check. The
            // calculated-operation graphs depend only on the operation list, not on the graphs
            // verified above.
            ValidationOperationDataInSignalViewData();
            // Unlike the checks above, this one tests ShowActual rather than Active, over all six
            // voltage software channels.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcActualAnalogCurrentVoltage, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].ShowActual || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].ShowActual || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].ShowActual || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].ShowActual || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].ShowActual || HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].ShowActual);

            // These read the ZgcAnalogVa/Ia/Vb/Ib entries after the Verify calls above have acted
            // on them, so these transient summary lines must stay below that block.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountTransientVoltage, SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa] != null && CurrentFrameIsTransientAndStateTypeIsCurrentState);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountTransientCurrent, SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa] != null && CurrentFrameIsTransientAndStateTypeIsCurrentState);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountTransientVoltageU, SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVb] != null && CurrentFrameIsTransientAndStateTypeIsCurrentState);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountTransientCurrentU, SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIb] != null && CurrentFrameIsTransientAndStateTypeIsCurrentState);

            // The binary-input line depends only on whether the hardware uses digital channels.
            // The binary-output line is shown only for a transient current-state frame.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountForBinaryInput, HardwareData.IsUsedDigital);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.MainLineAmountForBinaryOutput, CurrentFrameIsTransientAndStateTypeIsCurrentState);

            // Each of the ten binary-input graphs needs its contact to have a target and to have
            // ShowActualBinary set; the list is indexed 0–9, so ContactDataList must hold at least
            // ten entries.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput1, HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput2, HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput3, HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput4, HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput5, HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput6, HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput7, HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput8, HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput9, HardwareData.BinaryInputConfig.ContactDataList[8].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinary);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcBinaryInput10, HardwareData.BinaryInputConfig.ContactDataList[9].Target != BinaryInputContactTargets.None && HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinary);


            // The first and second main line graphs follow whether any voltage or current channel
            // is sent to the device; the third is always hidden.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.FirstMainLineGraphForU, HardwareData.AnalogOutputConfig.Voltage.ActiveChanelsForSendToDevice != 0 & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.SecondMainLineGraphForU, HardwareData.AnalogOutputConfig.Current.ActiveChanelsForSendToDevice != 0 & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ThirdMainLineGraphForU, false);

            // This Verify overload also passes the description of the channel's target, which is
            // presumably the graph title; visibility needs the channel to be active and the frame
            // not to be a transient current state.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV1, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV2, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV3, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV4, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV5, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcV6, HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target.GetDescription(), HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active & _NotTransientStateType);
            // The first and second main line graphs for current are always disabled here; the
            // current channel graphs below follow the same rule as the voltage ones.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.FirstMainLineGraphForI, false);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.SecondMainLineGraphForI, false);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI1, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI2, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI3, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI4, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI5, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Active & _NotTransientStateType);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcI6, HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Target.GetDescription(), HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Active & _NotTransientStateType);

            // All nine extra analog graphs are disabled unconditionally.
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG1, false);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG2, false);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG3, false);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG4, false);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG5, false);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG6, false);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG7, false);
            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG8, false);

            SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.EXTRAAG9, false);

            // These run last. The show-signals check reads the CurveList of entries that may have
            // been touched above, and the transient pass sets the ZgcTransient range on its own.
            ValidationShowSignalsDataInSignalViewData();
            ValidationTransientDataInSignalViewData();
        }

        /// <summary>
        /// تنظیم داده های اعتبار سنجی سیگنال های عملیاتی در نمایشگر اطلاعات سیگنال ها
        /// </summary>
        public void ValidationOperationDataInSignalViewData()
        {
            // Walks every operation slot up to the fixed maximum, not just the used ones, so slots
            // past NumberOfOperation are explicitly disabled.
            for (int i = 0; i < Constants.MaxNumberOfOperation; i++)
            {
                // The calculated graph for slot i is offset from ZgcCalculated_01. It is enabled
                // only for a used slot that has an operation signal and whose OperationType falls
                // outside the enum range DIFFERENTIAL..PEAK. Operations inside that range get no
                // calculated graph here.
                SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcCalculated_01 + i, i < SignalViewData.NumberOfOperation && SignalViewData.OperationList[i].HaveOperationSignal(false) && (SignalViewData.OperationList[i].OperationType < SignalViewOperation.DIFFERENTIAL || SignalViewData.OperationList[i].OperationType > SignalViewOperation.PEAK));
            }
        }

        /// <summary>
        /// تنظیم داده های اعتبار سنجی سیگنال های عملیاتی در نمایشگر اطلاعات سیگنال ها
        /// </summary>
        public void ValidationOperationDataInSignalViewDataByHardwareConfig()
        {
            // Initial values are placeholders; each is overwritten through the out parameters of
            // CalculateCalcTypeAndSignalAnalogDigital before use.
            var CurrentCalcType = SignalViewCalculateType.InMiddleOfOperation;
            int AnalogActualOutputChannel = -1;
            int BinaryInputChannel = -1;
            int CurrentSignalFrameNumber = -1;
            for (int i = 0; i < Constants.MaxNumberOfOperation; i++)
            {
                // Operations without an operation signal are skipped whole; for the rest, every
                // signal slot up to NumberOfSignal is checked against the hardware.
                if (!SignalViewData.OperationList[i].HaveOperationSignal(false)) continue;
                for (int j = 0; j < (int)SignalViewData.OperationList[i].NumberOfSignal; j++)
                {
                    CurrentSignalFrameNumber = i;
                    // Classifies the signal as power, frequency, analog, voltage or binary and
                    // returns the matching analog channel or binary contact index.
                    CalculateCalcTypeAndSignalAnalogDigital(SignalViewData.OperationList[i].Signals[j].Operation_Signal, out CurrentCalcType, out AnalogActualOutputChannel, out BinaryInputChannel, out CurrentSignalFrameNumber);
                    // Each `continue` inside this switch moves on to the next signal j. Only
                    // BinaryInput breaks out to the contact check below.
                    switch (CurrentCalcType)
                    {
                        // Power, frequency and any unlisted type are never cleared by this pass.
                        case SignalViewCalculateType.Power:
                        case SignalViewCalculateType.Frequency:
                            continue;
                        case SignalViewCalculateType.AnalogActualValue:
                        case SignalViewCalculateType.Voltage:
                            // Maps an index from the combined main-line numbering back to a
                            // hardware channel index: with the constant written as N, index N+2
                            // becomes 2, and indices below N stay as they are.
                            AnalogActualOutputChannel -= AnalogActualOutputChannel >= Constants.NumberOFSignalsBeforActualInMainLineItem ? Constants.NumberOFSignalsBeforActualInMainLineItem : 0;
                            // A voltage signal survives if its channel is active; an actual-value
                            // signal also needs ShowActual on that channel. Otherwise the signal
                            // is replaced by NoneSignal.
                            if (HardwareData.AnalogOutputConfig.Channels[AnalogActualOutputChannel].Active && (CurrentCalcType != SignalViewCalculateType.AnalogActualValue || HardwareData.AnalogOutputConfig.Channels[AnalogActualOutputChannel].ShowActual))
                                continue;
                            // Clearing the signal edits the operation list in place, so later
                            // views of this operation lose the reference to the disabled channel.
                            SignalViewData.OperationList[i].Signals[j].Operation_Signal = Constants.NoneSignal;
                            continue;
                        case SignalViewCalculateType.BinaryInput:
                            break;
                        default:
                            continue;
                    }
                    // Reached only for binary-input signals. The contact must be both active and
                    // showing its actual binary value, or the signal is set to NoneSignal.
                    if (!HardwareData.BinaryInputConfig.ContactDataList[BinaryInputChannel].Active || !HardwareData.BinaryInputConfig.ContactDataList[BinaryInputChannel].ShowActualBinary)
                    {
                        SignalViewData.OperationList[i].Signals[j].Operation_Signal = Constants.NoneSignal;
                    }
                }
            }
        }

        /// <summary>
        /// تنظیم داده های اعتبار سنجی سیگنال های قابل نمایش در نمایشگر اطلاعات سیگنال ها
        /// </summary>
        public void ValidationShowSignalsDataInSignalViewData()
        {
            // One graph slot per PresentableDiagrams member, counted from ZgcSignals_Voltage
            // upward, so the SignalViewDiagrams entries must keep the same order as that enum.
            int count = EnumExtentions.Count(typeof(PresentableDiagrams));
            for (int i = 0; i < count; i++)
            {
                // A presentable graph stays enabled only if its entry exists and at least one of
                // its curves is visible.
                SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcSignals_Voltage + i, SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcSignals_Voltage + i] != null && SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcSignals_Voltage + i].CurveList.Any(r => r.Visibility));
            }
        }

        /// <summary>
        /// تنظیم داده های اعتبار سنجی سیگنال های گذرا در نمایشگر اطلاعات سیگنال ها
        /// </summary>
        public void ValidationTransientDataInSignalViewData()
        {
            // Transient slots are laid out as one group per unit, then one slot per analog
            // Comtrade signal, then the unused rest. For example, 2 units and 5 analog signals
            // fill 01–02 with groups and 03–07 with signals, and hide 08 onward.
            if (CurrentFrameIsTransientAndStateTypeIsCurrentState)
            {
                // The unit list is read once, and its count sets the offset where the per-signal
                // slots begin.
                List<UnitInComtradeFile> UnitInComtradeFileList = CurrentFrame.OriginalComtrade.GetUnitInComtradeFile();
                int UnitInComtradeFileListCount = UnitInComtradeFileList.Count;
                for (int i = 0; i < UnitInComtradeFileListCount; i++)
                {
                    // Group slots are titled "Group " plus the unit, and the last argument is that
                    // unit's signal count; per-signal slots further down pass 1.
                    SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcTransient_01 + i, "Group " + UnitInComtradeFileList[i].Unit, true, UnitInComtradeFileList[i].Count);
                }
                int CurrentFrameOriginalComtradeAnalogSignalsCount = CurrentFrame.OriginalComtrade.AnalogSignals.Count;
                string signalTitle = "";
                // The title defaults to the channel name. If a row of DTBLAnalogSignal refers to
                // this signal, the title becomes that row's signal column, ": ", and the channel.
                for (int i = 0; i < CurrentFrameOriginalComtradeAnalogSignalsCount; i++)
                {
                    signalTitle = CurrentFrame.OriginalComtrade.AnalogSignals[i].Channel;
                    for (int j = 0; j < CurrentFrame.OriginalComtrade.DTBLAnalogSignal.Rows.Count; j++)
                    {
                        // The row's reference column is compared with the signal object itself,
                        // and the first matching row wins because of the break.
                        if (CurrentFrame.OriginalComtrade.DTBLAnalogSignal.Rows[j][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] == CurrentFrame.OriginalComtrade.AnalogSignals[i])
                        {
                            signalTitle = CurrentFrame.OriginalComtrade.DTBLAnalogSignal.Rows[j][ComtradeDTBLAnalogColumnName.colSignal.ToString()] + ": " + CurrentFrame.OriginalComtrade.AnalogSignals[i].Channel;
                            break;
                        }
                    }
                    // The signal's main unit is added in parentheses, e.g. "Va: CH1(V)" when the
                    // row's signal column is "Va", the channel is "CH1" and the unit is "V".
                    SignalViewData.ZedgraphData.Verify(SignalViewDiagrams.ZgcTransient_01 + UnitInComtradeFileListCount + i, signalTitle + "(" + CurrentFrame.OriginalComtrade.AnalogSignals[i].MainUnit + ")", true, 1);
                }
                // Hides the remaining transient slots after the groups and signals, stopping
                // before ZgcTransient_99.
                for (var i = SignalViewDiagrams.ZgcTransient_01 + CurrentFrameOriginalComtradeAnalogSignalsCount + UnitInComtradeFileListCount; i < SignalViewDiagrams.ZgcTransient_99; i++)
                {
                    SignalViewData.ZedgraphData.Verify(i, false);
                }
            }
            else
            {
                // For a non-transient view the whole range from ZgcTransient_01 through
                // ZgcTransient_99 inclusive is disabled.
                for (var i = SignalViewDiagrams.ZgcTransient_01; i <= SignalViewDiagrams.ZgcTransient_99; i++)
                {
                    SignalViewData.ZedgraphData.Verify(i, false);
                }
            }
        }

        #endregion ValidationSignalViewData

        #region Calculation

        /// <summary>
        /// محاسبه و اعمال مقادیر زمانی به روزرسانی شده تست ها
        /// </summary>
        /// <param name="calculateTimeArray"></param>
        public void CalculateTimeArrayAndStartTimeForCurrentState(bool calculateTimeArray)
        {
            // Uses the controller's own StateTypeIsCurrentState, so callers only choose whether
            // the time array is rebuilt.
            CalculateTimeArrayAndStartTimeForCurrentState(StateTypeIsCurrentState, calculateTimeArray);
        }

        /// <summary>
        /// محاسبه و اعمال مقادیر زمانی به روزرسانی شده تست ها
        /// </summary>
        /// <param name="stateTypeIsCurrentState"></param>
        /// <param name="calculateTimeArray"></param>
        public void CalculateTimeArrayAndStartTimeForCurrentState(bool stateTypeIsCurrentState, bool calculateTimeArray)
        {
            // The total is rebuilt from scratch on every call, either by summing TimeArray or from
            // the last recorded result further down.
            TotalTimeResult = 0;
            //برای مواقعی که لیست زمان ها پاک شده است
            if (!calculateTimeArray && TestNear.TimeArray.Count == 0 && TestNear.FrameList.Count > 0) calculateTimeArray = true;
            // When rebuilding, the list is emptied and one entry is added per frame in order, so
            // TimeArray[i] keeps lining up with FrameList[i] and FinalTestInfo.FrameInfoList[i].
            if (calculateTimeArray)
                TestNear.TimeArray.Clear();
            // Without a rebuild, existing entries are only summed, so TimeArray must already hold
            // at least FrameList.Count values.
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                if (calculateTimeArray)
                {
                    //دارای زمان برش در هنگام ثبت شرط هستند و زمانی برای آنها ثبت نمی شود
                    if (FinalTestInfo.FrameInfoList[i].TimeOut < 0)
                    {
                        // A negative TimeOut adds zero to the sum, so such frames take no time in
                        // the total.
                        TestNear.TimeArray.Add(0);
                    }
                    //تمام شرط هائی که زمان تست نهایی آنها تعیین شده است و یا ثابت دارای زمان هستند و خارج از حالت جاری هستند
                    else if (FinalTestInfo.FrameInfoList[i].StateTerminationType == StateTerminationType.Time || FinalTestInfo.FrameInfoList[i].StateTerminationType == StateTerminationType.Trigger || FinalTestInfo.FrameInfoList[i].StateTerminationType == StateTerminationType.Binary || FinalTestInfo.FrameInfoList[i].StateTerminationType == StateTerminationType.Time_And_ConstantTime || FinalTestInfo.FrameInfoList[i].TimeOut == 0)
                    {
                        // Frames ended by time, trigger, binary, time-and-constant-time, or with a
                        // zero TimeOut get a nominal 0.1 rather than their TimeOut.
                        TestNear.TimeArray.Add(0.1);
                    }
                    else if (i == CurrentFrameIndex && CurrentFrameIsTransientAndStateTypeIsCurrentState && stateTypeIsCurrentState)
                    {
                        // For the current frame shown as transient, the length comes from the last
                        // Comtrade time stamp divided by 1000000. An empty time list falls back to
                        // 0.1.
                        if (CurrentFrame.OriginalComtrade.T.Count > 0)
                        {
                            TestNear.TimeArray.Add((double)(CurrentFrame.OriginalComtrade.T.Last()) / 1000000);
                        }
                        else
                        {
                            TestNear.TimeArray.Add(0.1);
                        }
                    }
                    else
                    {
                        // Every other frame takes its configured TimeOut.
                        TestNear.TimeArray.Add(FinalTestInfo.FrameInfoList[i].TimeOut);
                    }
                }
                // Summed on both paths, rebuilt or not, so the total always covers every frame
                // before the pre-fault time is removed.
                TotalTimeResult += TestNear.TimeArray[i];
            }
            // With a pre-fault frame, its time is frame 0's entry and is removed from the total;
            // e.g. times 1, 2 and 3 with pre-fault give PrefTime 1 and TotalTimeResult 5.
            PrefTime = TestNear.HavePreFault ? TestNear.TimeArray[0] : 0;
            TotalTimeResult -= PrefTime;
            // Recorded results replace the estimates only when there are results for this
            // repetition and the current frame is not being viewed as a transient current state.
            if (CurrentResultListForThisRepeation.Count > 0 && !(CurrentFrameIsTransientAndStateTypeIsCurrentState && stateTypeIsCurrentState))
            {
                //اعمال نتایح به زمان آخرین حالت تست
                int lastFrameNumber = CurrentResultListForThisRepeation.Last().FrameNumber;
                // FrameNumber and FrameTime come from the newest result; frames before
                // lastFrameNumber get their times from the gaps between results.
                int lastFrameTime = CurrentResultListForThisRepeation.Last().FrameTime;
                // Frame i lasts from the first result of frame i to the first result of frame i+1,
                // because Find returns the first match.
                for (int i = 0; i < lastFrameNumber; i++)
                {
                    var FrameResultCurrentFrame = CurrentResultListForThisRepeation.Find(r => r.FrameNumber == i + 1);
                    var FrameResultLastFrame = CurrentResultListForThisRepeation.Find(r => r.FrameNumber == i);
                    // A gap in the recorded frame numbers ends the method here, so
                    // StartTimeForCurrentState and TotalTimeActual keep their previous values on
                    // that path.
                    if (FrameResultCurrentFrame == null || FrameResultLastFrame == null) return;
                    // The difference of TotalTime values is scaled by MathConst.Pow_10_4; e.g.
                    // results at 0 and 25000 make TimeArray[i] equal to 25000 / Pow_10_4.
                    TestNear.TimeArray[i] = (FrameResultCurrentFrame.TotalTime - FrameResultLastFrame.TotalTime) / MathConst.Pow_10_4;
                }

                //حماسبه زمان حالت آخر
                if (FinalTestInfo.FrameInfoList[lastFrameNumber].StateTerminationType == StateTerminationType.Contacts01 ||
                    FinalTestInfo.FrameInfoList[lastFrameNumber].StateTerminationType == StateTerminationType.Contacts10 ||
                    FinalTestInfo.FrameInfoList[lastFrameNumber].StateTerminationType == StateTerminationType.Contacts11 ||
                    FinalTestInfo.FrameInfoList[lastFrameNumber].StateTerminationType == StateTerminationType.ConstantTime
                    )
                {
                    // Contact- and constant-time-ended frames round the quotient up to the next
                    // multiple of 10, always strictly higher: a quotient of 37 gives (3 + 1) * 10
                    // = 40, and exactly 40 gives 50.
                    TestNear.TimeArray[lastFrameNumber] = ((int)(lastFrameTime / MathConst.Pow_10_4 / 10) + 1) * 10;
                }
                else
                {
                    // Other last frames take the elapsed time since that frame's first result, but
                    // never less than the value already in the array.
                    TestNear.TimeArray[lastFrameNumber] = Math.Max((CurrentResultListForThisRepeation.Last().TotalTime - CurrentResultListForThisRepeation.Find(r => r.FrameNumber == lastFrameNumber).TotalTime) / MathConst.Pow_10_4, TestNear.TimeArray[lastFrameNumber]);
                }
                //مجموع زمان تست با توجه به مقدار زمان های به روزرسانی شده
                TotalTimeResult = CurrentResultListForThisRepeation.Last().TotalTime / MathConst.Pow_10_4 - PrefTime;
            }
            // Computed after TimeArray and the totals are final, since the start time depends on
            // the chosen state type and on these frame times.
            StartTimeForCurrentState = CalculateStartTimeForCurrentState(stateTypeIsCurrentState);
            // Actual-value timing is used only once more analog actual samples than
            // StartOfActualAfterCalibration have been collected; otherwise TotalTimeActual is set
            // to -1.
            if (TestNear.AnalogActualCount() > Constants.StartOfActualAfterCalibration)
            {
                // Takes the smallest last X over all analog and digital actual lines that have
                // points, i.e. the time up to which every line has data. If no line has points it
                // stays at double.MaxValue.
                double LastPointForActualTimeContinuously = double.MaxValue;
                for (int i = 0; i < LineItemAnalogActualValueMain.Count; i++)
                {
                    if (LineItemAnalogActualValueMain[i].Points.Count > 0)
                        LastPointForActualTimeContinuously = Math.Min(LastPointForActualTimeContinuously, LineItemAnalogActualValueMain[i].Points[LineItemAnalogActualValueMain[i].Points.Count - 1].X);
                }
                for (int i = 0; i < LineItemDigitalActualValueMain.Count; i++)
                {
                    if (LineItemDigitalActualValueMain[i].Points.Count > 0)
                        LastPointForActualTimeContinuously = Math.Min(LastPointForActualTimeContinuously, LineItemDigitalActualValueMain[i].Points[LineItemDigitalActualValueMain[i].Points.Count - 1].X);
                }
                TotalTimeActual = LastPointForActualTimeContinuously;
            }
            else
            {
                TotalTimeActual = -1;
            }
        }

        /// <summary>
        /// محاسبه دامنه، فرکانس، فاز و گام رمپ برای فرکانس های 1، 2 و کمکی که بستگی به حالت مقدار های 1 و 3 است
        /// </summary>
        /// <param name="signalNumber"></param>
        /// <param name="framenumber"></param>
        /// <param name="currentFragActualForRampIndex"></param>
        /// <param name="frameinfoForCalcNonTransient"></param>
        /// <param name="frameInfoColumn"></param>
        /// <returns></returns>
        private double CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(int signalNumber, int framenumber, int currentFragActualForRampIndex, FrameInfo frameinfoForCalcNonTransient, FrameInfoColumns frameInfoColumn)
        {
            // Ramping applies only in Normal analog mode and from frag index 1 upward. Index 0, or
            // any other mode, reads the table row at that index directly.
            if (frameinfoForCalcNonTransient.AnalogOutputMode == AnalogOutputModes.Normal && currentFragActualForRampIndex != 0)
            {
                // The Range row holds the ramp start for this column and signal.
                double rampStart = frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Range].Table[(int)frameInfoColumn][signalNumber];
                // When continuing the previous state's amplitude, the ramp starts from the
                // amplitude measured just before this frame instead of the configured range.
                if (frameinfoForCalcNonTransient.ContinueLastStateAmplitudeStatus && frameInfoColumn == FrameInfoColumns.Amplitude)
                    rampStart = GetAmplitudeOfLastFrame(signalNumber, framenumber, false);
                // Index 1 returns the start and each later index adds one step. With start 10,
                // step 2 and final 15, index 4 gives 16 and is clamped below to 15.
                double result = rampStart + (currentFragActualForRampIndex - 1) * frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Step].Table[(int)frameInfoColumn][signalNumber];
                // Clamping follows the sign of the step: an upward ramp is capped at Final from
                // above and a downward ramp from below. A zero step is never clamped.
                if (result > frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Final].Table[(int)frameInfoColumn][signalNumber] && frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Step].Table[(int)frameInfoColumn][signalNumber] > 0)
                    result = frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Final].Table[(int)frameInfoColumn][signalNumber];
                else if (result < frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Final].Table[(int)frameInfoColumn][signalNumber] && frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Step].Table[(int)frameInfoColumn][signalNumber] < 0)
                    result = frameinfoForCalcNonTransient.FragInfoList[(int)FrameInfoRowsIndex.Final].Table[(int)frameInfoColumn][signalNumber];
                return result;
            }
            else
            {
                // Here the frag index selects a row of FragInfoList, so it must be a valid row
                // index.
                return frameinfoForCalcNonTransient.FragInfoList[currentFragActualForRampIndex].Table[(int)frameInfoColumn][signalNumber];
            }
        }

        /// <summary>
        /// بدست آوردن مقدار دامنه در زمانی که جلوتر یا عقب تراز زمانی مورد نظر است
        /// </summary>
        /// <param name="signalNumber"></param>
        /// <param name="framenumber"></param>
        /// <param name="dontChangeOneStepBefore"></param>
        /// <returns></returns>
        private double GetAmplitudeOfLastFrame(int signalNumber, int framenumber, bool dontChangeOneStepBefore)
        {
            double TimeTemp = 0;
            // Adds up the lengths of all frames before framenumber to get this frame's start time;
            // e.g. times 0.5 and 1.2 with framenumber 2 give 1.7.
            for (int i = 0; i < framenumber; i++)
            {
                TimeTemp += TestNear.TimeArray[i];
            }
            // Samples the signal's RMS 0.001 before that start, so the value comes from the end of
            // the previous frame; the time array must already be filled for the preceding frames.
            SignalResult TotalFragArr = CalculatePointByTimeAnySignal(SignalViewCalculateType.Voltage, signalNumber, -1, BothRMSINS.RMS, true, TimeTemp - 0.001, 0, -1, false, false, dontChangeOneStepBefore, false, false);
            return TotalFragArr.RMS;
        }

        #endregion Calculation
    }
}
