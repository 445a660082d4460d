/*
 * Drives the start, stop and reset of a test on the connected tester, and keeps derived settings
 * in step with the hardware configuration. COMTRADE export signals and diagram visibility are
 * rebuilt from the analog and binary channel lists in HardwareData. Display base values are
 * recomputed from the device nominal values. Outgoing packets go into a ring buffer through
 * FillSendList, and every command path first resets that ring with RunSyncThread. The start entry
 * points share one order: snapshot state in DoBeforeStartAnyTest, reset the condition parameters,
 * then SendStartCommand, which may queue a VDC command ahead of the start command.
 */
using LorroVan.General;
using LorroVan.Room;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Globalization;
using System.Linq;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        #region Fuction

        /// <summary>
        /// Keeps ExportComtradeParameters in step with the hardware channel configuration,
        /// rebuilding the list only when the per-type signal counts no longer match the active
        /// channels. The check compares counts, not channel identities. So if one active channel is
        /// swapped for another and the totals stay the same, the existing list and its names and
        /// indices are kept.
        /// </summary>
        public void UpdateExportComtradeParameters()
        {
            // A null list skips the comparison and always falls through to a full rebuild.
            if (ExportComtradeParameters != null)
            {
                // Each nested test pairs one signal type with the channels that would produce it.
                // Only when all eight counts match does the method return early. The BinaryInput
                // count skips the last two contacts, matching the rebuild loop further down. If
                // the list has fewer than two entries, Take gets a non-positive count and yields
                // nothing.
                if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware.Count(r => r.Active) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.Voltage))
                    if (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware.Count(r => r.Active) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.Current))
                        if (HardwareData.BinaryInputConfig.ContactDataList.Take(HardwareData.BinaryInputConfig.ContactDataList.Count - 2).Count(r => r.Active) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.BinaryInput))
                            if (HardwareData.BinaryOutputConfig.ContactDataList.Count(r => r.Active) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.BinaryOutput))
                                if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware.Count(r => r.Active && r.ShowActual) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.ActualVoltage))
                                    if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware.Count(r => r.Active && r.ShowActual) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.AnalogVoltageOutputPhase))
                                        if (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware.Count(r => r.Active && r.ShowActual) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.ActualCurrent))
                                            if (HardwareData.BinaryInputConfig.ContactDataList.Count(r => r.Active && r.ShowActualBinary) == ExportComtradeParameters.Signals.Count(r => r.SignalType == ExportComtradeSignalType.ActualBinaryInput))
                                                return;

            }
            // Rebuilds from scratch, so previous Status choices and any extra signals are
            // discarded. The order is fixed: voltage, current, actual binary inputs, binary
            // outputs, then binary inputs.
            ExportComtradeParameters = new ExportComtradeParameters();
            for (int i = 0; i < HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware.Count; i++)
            {
                // Each active voltage channel adds a Voltage signal. If ShowActual is set it also
                // adds an ActualVoltage and an AnalogVoltageOutputPhase signal, all three with the
                // same name and index. For example, three active channels with one ShowActual give
                // five signals, matching the three counts checked above.
                if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Active)
                {
                    ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                    {
                        SignalType = ExportComtradeSignalType.Voltage,
                        SignalIndex = i,
                        SignalName = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Target + "(" +
                                     HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Label + ")",
                        Status = true
                    });
                    if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].ShowActual)
                    {
                        ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                        {
                            SignalType = ExportComtradeSignalType.ActualVoltage,
                            SignalIndex = i,
                            SignalName =
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Target +
                                "(" + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Label + ")",
                            Status = true
                        });
                        ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                        {
                            SignalType = ExportComtradeSignalType.AnalogVoltageOutputPhase,
                            SignalIndex = i,
                            SignalName =
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Target +
                                "(" + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Label + ")",
                            Status = true
                        });
                    }
                }
            }
            // Current channels follow the same pattern, but ShowActual adds only one ActualCurrent
            // signal.
            for (int i = 0; i < HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware.Count; i++)
            {
                if (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Active)
                {
                    ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                    {
                        SignalType = ExportComtradeSignalType.Current,
                        SignalIndex = i,
                        SignalName = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Target + "(" +
                                     HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Label + ")",
                        Status = true
                    });
                    if (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].ShowActual)
                    {
                        ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                        {
                            SignalType = ExportComtradeSignalType.ActualCurrent,
                            SignalIndex = i,
                            SignalName = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Target +
                                         "(" + HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Label +
                                         ")",
                            Status = true
                        });
                    }
                }
            }
            // Actual binary signals are added for every contact in the list, including the last
            // two. SignalIndex is the contact's position in ContactDataList, not a count of active
            // contacts. These are added with Status false.
            for (int i = 0; i < HardwareData.BinaryInputConfig.ContactDataList.Count; i++)
            {
                if (HardwareData.BinaryInputConfig.ContactDataList[i].Active &&
                    HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinary)
                {
                    ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                    {
                        SignalType = ExportComtradeSignalType.ActualBinaryInput,
                        SignalIndex = i,
                        SignalName =
                            "Analog Input(" + HardwareData.BinaryInputConfig.ContactDataList[i].Label + ")",
                        Status = false
                    });
                }
            }

            // Binary outputs are added with Status false, so they start unselected, unlike the
            // analog signals and binary inputs.
            for (int i = 0; i < HardwareData.BinaryOutputConfig.ContactDataList.Count; i++)
            {
                if (HardwareData.BinaryOutputConfig.ContactDataList[i].Active)
                    ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                    {
                        SignalType = ExportComtradeSignalType.BinaryOutput,
                        SignalIndex = i,
                        SignalName = HardwareData.BinaryOutputConfig.ContactDataList[i].Target.ToString() + "(" +
                                     HardwareData.BinaryOutputConfig.ContactDataList[i].Label + ")",
                        Status = false
                    });
            }
            // The last two binary input contacts are left out, the same range the early-return
            // check counts with Take.
            for (int i = 0; i < HardwareData.BinaryInputConfig.ContactDataList.Count - 2; i++)
            {
                if (HardwareData.BinaryInputConfig.ContactDataList[i].Active)
                    ExportComtradeParameters.Signals.Add(new ExportComtradeSignals()
                    {
                        SignalType = ExportComtradeSignalType.BinaryInput,
                        SignalIndex = i,
                        SignalName = HardwareData.BinaryInputConfig.ContactDataList[i].Target + "(" +
                                     HardwareData.BinaryInputConfig.ContactDataList[i].Label + ")",
                        Status = true
                    });
            }
        }

        /// <summary>
        /// Replaces XRioBlockReportItems with a fresh list from XRioData while keeping the user's
        /// selections. Each old item copies its isSelected onto every new item with the same title.
        /// </summary>
        protected void OnReportBrowseCustomChange()
        {
            var dataList = Utilities.GetReportItems(XRioData);
            // If the old list holds duplicate titles, the later old item's selection wins. Old
            // titles with no match in the new list are dropped. New titles keep whatever
            // isSelected GetReportItems gave them.
            for (var index = 0; index < XRioBlockReportItems.Count; index++)
            {
                var item = XRioBlockReportItems[index];
                for (var i = 0; i < dataList.Count; i++)
                {
                    var itemData = dataList[i];
                    if (item.title == itemData.title)
                        itemData.isSelected = item.isSelected;
                }
            }
            XRioBlockReportItems = dataList;
            dataList = null;
        }

        /// <summary>
        /// Recomputes the relative and primary base values for each numeric format row from the
        /// device nominal values. Row i of the decimal-places table is taken to describe
        /// FormatTypes value i.
        /// </summary>
        public override void CalcUpdaters()
        {
            // The loop stops at the shorter of the enum length and the table row count, so formats
            // without a row are skipped.
            for (var i = 0;
                i < EnumExtentions.Count(typeof(FormatTypes)) &&
                i < GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows.Count;
                i++)
            {
                // Each row's colObject cell must hold a NumberOfDecimalPlacesData. With `as`, any
                // other content gives null and the assignments below would throw.
                var data = GlobalSetting.NumberOfDecimalPlaces
                    .DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData;
                switch ((FormatTypes)i)
                {
                    // The impedance primary base is the voltage ratio divided by the current
                    // ratio. For example, VPrim 20000 over VNom 100 is 200, and IPrim 400 over
                    // INom 5 is 80, giving 2.5.
                    case FormatTypes.Impedance:
                        data.RelativeBaseValue = 1;
                        data.PrimaryBaseValue = XRioData.XRio.Rio.Device.NominalValues.VPrim /
                                                XRioData.XRio.Rio.Device.NominalValues.VNom /
                                                (XRioData.XRio.Rio.Device.NominalValues.IPrim /
                                                 XRioData.XRio.Rio.Device.NominalValues.INom);
                        break;
                    // Admittance uses the inverse ratio. With the same numbers, 80 / 200 = 0.4.
                    case FormatTypes.Admittance:
                        data.RelativeBaseValue = 1;
                        data.PrimaryBaseValue = XRioData.XRio.Rio.Device.NominalValues.IPrim /
                                                XRioData.XRio.Rio.Device.NominalValues.INom /
                                                (XRioData.XRio.Rio.Device.NominalValues.VPrim /
                                                 XRioData.XRio.Rio.Device.NominalValues.VNom);
                        break;
                    // Voltage formats are relative to the line-to-neutral nominal voltage and
                    // scaled to primary by VPrim / VNom.
                    case FormatTypes.VoltagePH:
                    case FormatTypes.VoltageAbs:
                        data.RelativeBaseValue = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
                        data.PrimaryBaseValue = XRioData.XRio.Rio.Device.NominalValues.VPrim /
                                                XRioData.XRio.Rio.Device.NominalValues.VNom;
                        break;
                    // Current formats are relative to INom and scaled to primary by IPrim / INom.
                    case FormatTypes.CurrentPH:
                    case FormatTypes.CurrentABS:
                        data.RelativeBaseValue = XRioData.XRio.Rio.Device.NominalValues.INom;
                        data.PrimaryBaseValue = XRioData.XRio.Rio.Device.NominalValues.IPrim /
                                                XRioData.XRio.Rio.Device.NominalValues.INom;
                        break;
                    // All power formats take the product of the VoltagePH and CurrentPH rows'
                    // bases, using whatever those rows hold at that moment. They are current only
                    // if those rows were already updated, either earlier in this pass or by a
                    // previous call.
                    case FormatTypes.Power:
                    case FormatTypes.PowerQ:
                    case FormatTypes.PowerPH:
                    case FormatTypes.PowerQPH:
                    case FormatTypes.Volt_Amper_Huper2:
                    case FormatTypes.Var_Amper_Huper2:
                        // With VNomLN 57.7 and INom 5, the relative base is 288.5. With ratios 200
                        // and 80, the primary base is 16000.
                        data.RelativeBaseValue =
                            (GlobalSetting.NumberOfDecimalPlaces
                                .DtblNumberOfDecimalPlacesData.Rows[(int)FormatTypes.VoltagePH][
                                    DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).RelativeBaseValue *
                            (GlobalSetting.NumberOfDecimalPlaces
                                .DtblNumberOfDecimalPlacesData.Rows[(int)FormatTypes.CurrentPH][
                                    DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).RelativeBaseValue;
                        data.PrimaryBaseValue =
                            (GlobalSetting.NumberOfDecimalPlaces
                                .DtblNumberOfDecimalPlacesData.Rows[(int)FormatTypes.VoltagePH][
                                    DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).PrimaryBaseValue *
                            (GlobalSetting.NumberOfDecimalPlaces
                                .DtblNumberOfDecimalPlacesData.Rows[(int)FormatTypes.CurrentPH][
                                    DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).PrimaryBaseValue;
                        break;
                    // Both frequency formats use 1 / FNom as the relative base, e.g. 0.02 for FNom
                    // 50. They have no primary scaling.
                    case FormatTypes.FrequencyMhz:
                    case FormatTypes.FrequencyHz:
                        data.RelativeBaseValue = 1 / XRioData.XRio.Rio.Device.NominalValues.FNom;
                        data.PrimaryBaseValue = 1;
                        break;
                    // TripTime divides once more by 1000. With FNom 50 that is 1 / 50 / 1000 =
                    // 0.00002.
                    case FormatTypes.TripTime:
                        data.RelativeBaseValue = 1 / XRioData.XRio.Rio.Device.NominalValues.FNom / 1000;
                        data.PrimaryBaseValue = 1;
                        break;
                    // Harmonic and the kHz formats use FNom itself as the relative base, e.g. 50,
                    // with a primary base of 1.
                    case FormatTypes.Harmonic:
                        data.RelativeBaseValue = XRioData.XRio.Rio.Device.NominalValues.FNom;
                        data.PrimaryBaseValue = 1;
                        break;
                    case FormatTypes.FrequencyKHz:
                    case FormatTypes.FrequencyABSKHz:
                        data.RelativeBaseValue = XRioData.XRio.Rio.Device.NominalValues.FNom;
                        data.PrimaryBaseValue = 1;
                        break;
                    // Formats not listed keep their existing base values.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Brings the diagram display flags in SignalViewData into line with the binary input and
        /// analog output configuration. It only clears flags and sets titles; it never turns a flag
        /// on. ContactDataList and the analog channel lists must be at least as long as the
        /// constants used as loop bounds.
        /// </summary>
        public void UpdateShowActualSignalsInDiagrams()
        {
            // Each actual-binary slot first gets the None description as its title, so a contact
            // with no target always shows that title.
            for (var ActualBinary = 0; ActualBinary < Constants.CountActualBinary; ActualBinary++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[ActualBinary].SignalTitle =
                    BinaryInputContactTargets.None.GetDescription();
                if (HardwareData.BinaryInputConfig.ContactDataList[ActualBinary].Target !=
                    BinaryInputContactTargets.None)
                {
                    // Each BinaryInput flag in the slot stays true only if it was already true and
                    // that contact's target has a nonzero numeric value. Because `!=` binds
                    // tighter than `&`, this is a bool AND of the old flag and the comparison.
                    for (var CountBinary = 0; CountBinary < Constants.CountActualBinary; CountBinary++)
                        SignalViewData.ShowActualSignalsInDiagrams[ActualBinary].BinaryInput[CountBinary] =
                            SignalViewData.ShowActualSignalsInDiagrams[ActualBinary].BinaryInput[CountBinary] &
                            (uint)HardwareData.BinaryInputConfig.ContactDataList[CountBinary].Target != 0;
                    // The contact label replaces the default title only when the contact has a
                    // target and ShowActualBinary is set.
                    if (HardwareData.BinaryInputConfig.ContactDataList[ActualBinary].ShowActualBinary)
                        SignalViewData.ShowActualSignalsInDiagrams[ActualBinary].SignalTitle =
                            HardwareData.BinaryInputConfig.ContactDataList[ActualBinary].Label;
                }
            }

            // An inactive voltage channel is hidden in every slot, at the channel's own position
            // in AnalogOutput.
            for (var i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Active)
                {
                    for (var j = 0; j < Constants.CountActualBinary; j++)
                        SignalViewData.ShowActualSignalsInDiagrams[j].AnalogOutput[i] = false;
                }
            }
            // Current channels sit after all voltage channels in AnalogOutput. With a voltage
            // count of N, current channel 0 is at N.
            for (var i = 0; i < Constants.AnalogCurrentOutputCount; i++)
            {
                if (!HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Active)
                {
                    for (var j = 0; j < Constants.CountActualBinary; j++)
                        SignalViewData.ShowActualSignalsInDiagrams[j].AnalogOutput[
                            Constants.AnalogVoltageOutputCount + i] = false;
                }
            }
        }

        /// <summary>
        /// Queues a packet for sending by writing it at ListSendFront in the ring and advancing
        /// that index. The lock serialises concurrent callers. The index wraps modulo
        /// SendExtraEventListSize, so with a size of 8, slot 7 is followed by slot 0.
        /// </summary>
        public void FillSendList(AMProSendPacket sendPacket)
        {
            lock (LockFillSendList)
            {
                // Only Sync packets refresh finalTimeSendSync, and they do it under the same
                // lock that guards the ring indices.
                if (sendPacket.Type == SendAndRecievePacketTypes.Sync)
                    finalTimeSendSync = DateTime.Now;

                ListSend[ListSendFront] = sendPacket;
                ListSendFront = (ListSendFront + 1) % Constants.SendExtraEventListSize;
            }
        }

        /// <summary>
        /// Resets the energy-pulse integrators, serial check and quick-block state, then delegates
        /// to RoomClearResults. It returns true only when that call succeeds. Running-test details
        /// are kept for a single test.
        /// </summary>
        public override bool ClearResult()

        {
            // The watt and var accumulators go back to zero, and their final times go back to -1.
            WattStoreEValueintegral = 0;
            WattDeltaStoreEValueintegral = 0;
            WattCounterPuls = 0;
            WattFinalTime = -1;
            WattisfirstTime = false;
            VarStoreEValueintegral = 0;
            VarDeltaStoreEValueintegral = 0;
            VarCounterPuls = 0;
            VarFinalTime = -1;
            VarisfirstTime = false;
            FlagStartCheckSerial = false;
            Block_Quick_Stuff = BlockQuickTypes.None;
            // Start and end times and the GPS location are wiped only when the cleared run was not
            // a single test.
            if (!IsSingleTest)
            {
                // The hardware version values fall back to 1, 1 and 4 only when no calibration
                // signal is selected and TestForAlnenia is off.
                if (CalibrationSignalForCalibration == -1 && !TestForAlnenia)
                {
                    VersionOfHardware = 1;
                    ADVersion = 1;
                    NumberOf100u = 4;
                }
                // A new DateTime is DateTime.MinValue, which is used as the cleared timestamp.
                StartDateTime = new DateTime();
                StartDateTimeAccordingToGPS = new DateTime();
                EndDateTime = new DateTime();
                Longitude = "";
                Latitude = "";

            }
            SetToZeroAllTestPackageCounter();

            // IsSingleTest is captured before RoomClearResults so the branch below uses the value
            // from before that call.
            var prvIsSingleTest = IsSingleTest;
            if (RoomClearResults())
            {
                // Test packages are cleared on every successful clear. Near-test results and
                // analog actuals are cleared only for a non-single test.
                TestPackages?.Clear();
                if (!prvIsSingleTest)
                {
                    TestNear.ResultDataList.Clear();
                    TestNear.AnalogActualClear();
                }
                // CommunicationState is assigned only when it differs from ClearResult.
                if (CommunicationState != CommunicationStates.ClearResult)
                    CommunicationState = CommunicationStates.ClearResult;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zeroes the package, set, test-info and frame counters that track the position within the
        /// current test package.
        /// </summary>
        void SetToZeroAllTestPackageCounter()
        {
            CurrentPackageNumberForPackage = 0;
            CurrentSetNumberForPackage = 0;
            CurrentTestInfoNumberForPackage = 0;
            CurrentFrameNumberForPackage = 0;
        }

        /// <summary>
        /// Resets the send ring and queues a reset command. Nothing is sent when no connection is
        /// open.
        /// </summary>
        public void ResetHardware()
        {
            if (Communication.IsConnected)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetResetCommand()));
            }
        }

        /// <summary>
        /// Runs the pre-start checks in order and returns false at the first one that fails or that
        /// the user declines. Busy hardware, a passed GPS start time, a cable mode conflict, a VDC
        /// conflict and a serial preparation error each stop the start. It can also raise
        /// SWitchOffAfterTest before a non-calibration test.
        /// </summary>
        public override bool PreStartTest(SelectModeOfStates selectModeOfStates)
        {
            if (Communication.IsBusy)
            {
                OnControllerShowMessageBox(new OnControllerShowMessageEventArgs
                {
                    Message = "AMT is busy this mean another Test is Running",
                    Caption = "Duplicate Connection",
                    MessageBoxButtons = AMPro_MessageBoxButtons.OK,
                    MessageBoxIcon = AMPro_MessageBoxIcon.Warning
                });
                return false;
            }

            // The time is parsed without a date, so ParseExact uses today's date. The result has
            // an unspecified kind, and ToLocalTime treats it as UTC before comparing it with the
            // tester's real time from the last sync packet.
            if (TestNear.StartCondition == StartTestConditions.OnGps_StartTime)
                if (DateTime.ParseExact(TestNear.Hour.ToString("00") + ":" + TestNear.Minute.ToString("00") + ":" + TestNear.Second.ToString("00"), "HH:mm:ss", CultureInfo.InvariantCulture).ToLocalTime() < Communication.RecivePacket.Sync_TesterTimeReal)
                {
                    // Any answer other than Yes cancels the start.
                    if (OnControllerShowMessageBox(new OnControllerShowMessageEventArgs
                    {
                        Message = "Start Time Have Passed. Do you Want to Continue?",
                        Caption = "Warning",
                        MessageBoxIcon = AMPro_MessageBoxIcon.Warning,
                        MessageBoxButtons = AMPro_MessageBoxButtons.YesNo
                    }) != AMPro_DialogResult.Yes)
                        
                        return false;
                }

            // This check runs only when the cable is not in voltage mode and at least one voltage
            // channel is active for the device. Here only an explicit No cancels; any other result
            // lets the test continue.
            if ((!Communication.AMTData.CombinationCable_IsVoltage && HardwareData.AnalogOutputConfig.Voltage.ActiveChanelsForSendToDevice > 0))
            {
                if (OnControllerShowMessageBox(new OnControllerShowMessageEventArgs
                {
                    Message = "Combine cable is on current mode! continue test!?",
                    Caption = "Warning",
                    MessageBoxIcon = AMPro_MessageBoxIcon.Warning,
                    MessageBoxButtons = AMPro_MessageBoxButtons.YesNo
                }) == AMPro_DialogResult.No)
                    return false;
            }

            // The VDC conflict check and the switch-off adjustment are skipped for calibration
            // runs.
            if (CalibrationTypeForCalibration == CalibrationType.None)
            {
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    // A contact conflicts when it has a target, is not dry, asks for a VDC value,
                    // and the device already reports a DC value above zero. The first such contact
                    // stops the start.
                    if (HardwareData.
                         BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.None &&
                         HardwareData.BinaryInputConfig.ContactDataList[i].Type != BinaryInputContactTypes.Dry &&
                         HardwareData.BinaryInputConfig.ContactDataList[i].ApplyVDC != 0 &&
                         Communication.RecivePacket.DC_Value > 0)
                    {
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs()
                        {
                            Message = "One of binary input needs VDC. But VDC is enable. First disable VDC.",
                            Caption = "Warning",
                            MessageBoxIcon = AMPro_MessageBoxIcon.Warning,
                            MessageBoxButtons = AMPro_MessageBoxButtons.OK
                        });
                        return false;
                    }
                }

                // A switch-off value of 1 or less is raised to 5 before a normal test.
                if (Communication.AMTData.SWitchOffAfterTest <= 1)
                    Communication.AMTData.SWitchOffAfterTest = 5;
            }

            // Serial preparation runs only when serial output is enabled and a port is named.
            if (HardwareData.ExtraSettingConfig.SerialConfigSoftware.Enable && !string.IsNullOrEmpty(HardwareData.ExtraSettingConfig.SerialConfigSoftware.PortNo))
            {
                try
                {
                    if (HardwareData.ExtraSettingConfig.SerialConfigSoftware.DataType == Serial_DataType.String)
                    {
                        string strCommand = HardwareData.ExtraSettingConfig.SerialConfigSoftware.Command;
                        // The terminator appended to the command comes from the EndBy setting. Any
                        // other EndBy value leaves the command unchanged.
                        switch (HardwareData.ExtraSettingConfig.SerialConfigSoftware.EndBy)
                        {
                            case Serial_EndBy.LineFeed:
                                strCommand += "\r";
                                break;
                            case Serial_EndBy.CarriageReturn:
                                strCommand += "\n";
                                break;
                            case Serial_EndBy.EndOfLine:
                                strCommand += "\r\n";
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // In non-string mode the command is split into bytes on a space or on
                        // Environment.NewLine, as SplitBy selects.
                        Utilities.GetBytes(HardwareData.ExtraSettingConfig.SerialConfigSoftware.Command, HardwareData.ExtraSettingConfig.SerialConfigSoftware.SplitBy == Serial_SplitBy.Space ? " " : Environment.NewLine);
                    }
                }
                catch (Exception e)
                {
                    // Any exception during serial preparation is reported, and the start is
                    // cancelled.
                    OnControllerShowMessageBox(new OnControllerShowMessageEventArgs()
                    {
                        Caption = "Error",
                        Message = "Data via serial port is not sent successfully;\nPlease check hardware Settings and try again.",
                        MessageBoxButtons = AMPro_MessageBoxButtons.OK,
                        MessageBoxIcon = AMPro_MessageBoxIcon.Error,
                        MessageBoxOptions = AMPro_MessageBoxOptions.RtlReading,
                    });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts the main test. DoBeforeStartAnyTest runs before base.StartTest so its RoomState
        /// check sees the state from before the base call. It passes true so a selected calibration
        /// is kept. The start command is queued last, after both parameter resets.
        /// </summary>
        public override void StartTest()
        {
            FlagStartCheckSerial = true;
            DC_Set_For_During_Test = false;
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: true);
            base.StartTest();
            ResetToDefaultStartConditionParameter();
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Resets the send ring, optionally queues a VDC command, then always queues the start
        /// command last.
        /// </summary>
        private void SendStartCommand()
        {
            RunSyncThread();
            if (CalibrationTypeForCalibration == CalibrationType.None)
            {
                int dcValue = -1;
                // Finds the first binary input with a positive ApplyVDC. The loop condition stops
                // the search once dcValue is set. For example, if contact 0 has 0 and contact 1
                // has 110, dcValue becomes 110.
                for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount && dcValue == -1; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].ApplyVDC > 0)
                        dcValue = (int)HardwareData.BinaryInputConfig.ContactDataList[i].ApplyVDC;
                }

                // The VDC command is queued only when a value was found and the device reports a
                // different DC value. DC_Set_For_During_Test records that the supply was changed
                // for this test.
                if (dcValue != -1 && Communication.RecivePacket.DC_Value != dcValue)
                {
                    FillSendList(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false, 0, dcValue, Communication.AMTData.Disable_Error_Self_DC, 0, 1)));
                    DC_Set_For_During_Test = true;
                }
            }
            FillSendList(new AMProSendPacket(AMProDataImplementor.GetStartCommand()));
        }

        /// <summary>
        /// Resets the send ring and queues a LAN test command, with no connection check.
        /// </summary>
        public void SendTestLanCommand()
        {
            RunSyncThread();
            FillSendList(new AMProSendPacket(AMProDataImplementor.GetTestLanCommand()));
        }

        /// <summary>
        /// Stops the test after base.StopTest. It clears the serial check and quick-block state,
        /// flags the stop, sets CommunicationState to StopTest, cancels any cooling pause, and
        /// finally calls RequestVccOrders(5).
        /// </summary>
        public override void StopTest()
        {
            base.StopTest();
            FlagStartCheckSerial = false;
            Block_Quick_Stuff = BlockQuickTypes.None;
            SendStop = true;
            CommunicationState = CommunicationStates.StopTest;
            flagPauseTestForCooling = false;
            RequestVccOrders(5);
        }

        /// <summary>
        /// Takes start-time snapshots only when RoomState is _100; in any other state it does
        /// nothing.
        /// </summary>
        void DoBeforeStartAnyTest(bool isNeedToApplyCalibrationTest)
        {
            if (RoomState == StartStopClearStates._100)
            {
                // Every start path except StartTest passes false, which clears any selected
                // calibration.
                if (!isNeedToApplyCalibrationTest)
                {
                    CalibrationSignalForCalibration = -1;
                    CalibrationTypeForCalibration = CalibrationType.None;
                }

                StartDateTime = DateTime.Now;
                // The hardware and AD versions and NumberOf100u are taken from the latest received
                // packet and AMT data. These are the values ClearResult can reset to 1, 1 and 4.
                VersionOfHardware = Communication.RecivePacket.VersionOfHardware;
                ADVersion = Communication.RecivePacket.AD_Version_AD_Total;
                NumberOf100u = Communication.AMTData.NumberOf100u;
                IsFirstPoint = true;
            }
        }

        /// <summary>
        /// Resets the send ring and restarts its timing for a new command sequence. The timer flag
        /// is cleared while both ring indices are set back to 0. It is set again before
        /// InitialSendList, so the next FillSendList writes into the freshly reset ring.
        /// </summary>
        void RunSyncThread()
        {
            RunSyncThreadTimer = false;
            Time_ForWaitForStatrt = 5;
            ListSendFront = ListSendRear = 0;
            RunSyncThreadTimer = true;
            InitialSendList();
            Time_SendStartTest_ToSendList = DateTime.Now;
        }

        /// <summary>
        /// Starts a single test with the shared start sequence. IsSingleTest is set here, which
        /// later makes ClearResult keep the run's times and near-test results.
        /// </summary>
        public void StartSingleTest()
        {
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: false);
            ResetToDefaultStartConditionParameter();
            IsSingleTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Starts a shot test with the same sequence as the other specific starts; only the mode
        /// flag set differs.
        /// </summary>
        public void StartApplyShotTest()
        {
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: false);
            ResetToDefaultStartConditionParameter();
            IsSelectedShotTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Starts a PD test by setting IsSelectedPDTest between the two parameter resets, then
        /// queues the start.
        /// </summary>
        public void StartApplyPDTest()
        {
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: false);
            ResetToDefaultStartConditionParameter();
            IsSelectedPDTest = true;

            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Starts a stability test the same way, with IsSelectedStabilityTest as the mode flag.
        /// </summary>
        public void StartApplyStabilityTest()
        {
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: false);
            ResetToDefaultStartConditionParameter();
            IsSelectedStabilityTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Starts a check test the same way, with IsSelectedCheckTest as the mode flag.
        /// </summary>
        public void StartApplyCheckTest()
        {
            DoBeforeStartAnyTest(isNeedToApplyCalibrationTest: false);
            ResetToDefaultStartConditionParameter();
            IsSelectedCheckTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }
        #endregion
    }


}
