/*
 * Prepares the tester hardware and the signal view for one transformer test before its frames are
 * built, taking the branch given by the template's test type. In most branches, and only when the
 * template allows hardware changes, the code resets HardwareData, maps the analog outputs and
 * binary inputs, picks each input's range from an expected peak voltage, and wires the tap-changer
 * raise and lower outputs from the selected row. Each branch then styles the diagrams and the
 * operation list in SignalViewData and calls its own Insert method to build frames. A shared tail
 * sets content limits, loads FinalTestInfo with the relay turn-off value, and refreshes graph
 * visibility and the hardware configuration.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using MySystem;
using System.Drawing;
using System.Drawing.Drawing2D;
using MySystem.Windows.Forms;
using System;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        /// <summary>
        /// Configures everything for the test type in TestTemplate.TransTest.TransTestType and
        /// returns true whenever it completes, because no path returns false. A type with no case
        /// goes straight to the shared tail after the switch. The in-progress binary conflict in
        /// the TTR, UkPercent and ContinuityTapChanger cases also reaches that tail through break.
        /// So callers cannot tell from the return value whether the Insert method built frames or
        /// only an empty frame was added.
        /// </summary>
        public bool InsertTransformerTest()
        {
            // Starts at 0, so every test type except WindingResistance passes 0 to
            // FinalTestInfo.Load at the end. Only the winding resistance case overwrites it, with
            // 30000, before that call reads it.
            TurnOffRelayForWinding = 0;
            // Runs before any case so each test starts with no frames or measurement tables left
            // from a previous insert. The Insert methods and the empty-frame fallback below both
            // add to this cleared state.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            switch (TestTemplate.TransTest.TransTestType)
            {
                case TransformerTestTypes.WindingResistance:
                {
                    // This is the only place the value becomes non-zero. It reaches
                    // FinalTestInfo.Load unchanged after the switch.
                    TurnOffRelayForWinding = 30000;
                    // When the template keeps hardware settings, this whole block is skipped. The
                    // signal view styling, the operation setup, InsertWindingResistance and the
                    // fan flag below still run against whatever hardware mapping is already
                    // present.
                    if (!TestTemplate.TransTest.WindingResistance.DontChangeHardwareSettings)
                    {
                        // The reset comes first so every channel and contact not touched below
                        // returns to its default. Any assignment moved above this call would be
                        // overwritten by it.
                        HardwareData.ResetToDefault();
                        HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.LowImpedance;
                        // The current limit follows the measurement mode: 0.6 with the internal
                        // shunt and 32 for any other mode. For example, switching the template to
                        // InternalShunt lowers the limit for this test from 32 to 0.6.
                        XRioData.XRio.Rio.Device.Limits.IMax = TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.InternalShunt ? 0.6 : 32;

                        // Only the first current channel for the table is mapped, to I1, with
                        // actual-value display on, so one current output drives this test.
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I1;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I1.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        // With the internal shunt, contact 8 is mapped to Input9 as a breaker
                        // contact with threshold 20 and two-pointer actual display. Its label is
                        // read later as the current signal of the division operation, so this
                        // mapping and that label lookup must change together.
                        if (TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.InternalShunt)
                        {
                            // Contact 8 is addressed by list position, so ContactDataList must
                            // hold at least nine entries whenever this mode is chosen.
                            HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Input9;
                            HardwareData.BinaryInputConfig.ContactDataList[8].Label = BinaryInputContactTargets.Input9.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.BreakerContact;
                            HardwareData.BinaryInputConfig.ContactDataList[8].Threshold = 20;
                            HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.CurrentWithTwoPointer;
                        }

                        // For the three DC voltage modes, contact 0 becomes Input1 with
                        // two-pointer actual display. Its label is read later as the voltage
                        // signal of the division. ExternalSensor maps contact 9 instead, further
                        // down.
                        if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DC || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupply || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupplyExternalSensor)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Input1;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Input1.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.CurrentWithTwoPointer;
                        }

                        // The range for contact 0 depends on the voltage mode. DC gets the 75–225
                        // V type with threshold 4.5, and DCPowerSupply gets 15–30 V with threshold
                        // 30. Every other mode, including ExternalSensor and
                        // DCPowerSupplyExternalSensor, gets CurrentWithOnePointer with 188.
                        if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DC)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_75_225V;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                        }
                        else if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupply)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_15_30V;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                        }
                        else
                        {
                            // This branch also sets the type, result flag and threshold of contact
                            // 1. The target and label of contact 1 stay as ResetToDefault left
                            // them.
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;

                            HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                            HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 188;
                        }

                        // Contact 9 becomes Input10 with two-pointer actual display only in
                        // ExternalSensor mode. The division operation reads contact 9's label for
                        // any mode outside the three DC modes, so for ExternalSensor the mapping
                        // and the signal name agree.
                        if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.ExternalSensor)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Input10;
                            HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.Input10.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.CurrentWithTwoPointer;
                        }

                        // Tap outputs are wired only for a contactable tap changer. The next-tap
                        // cell is read from the winding table row at index
                        // SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows], so both
                        // values must point at a valid row. A DBNull cell makes the unboxing cast
                        // throw.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapChngerType == TapChangerType.Contactable)
                        {
                            // Up maps output contact 0 to NinthOutput with the label Raise, and
                            // Down maps output contact 1 to FirstOutput with the label Lower. Any
                            // other value leaves both outputs as the reset set them, so no tap
                            // command is wired for that row.
                            if ((TransNextTap)TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransWindingDataTable.colNextTap.ToString()] == TransNextTap.Up)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.NinthOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Raise";
                            }
                            else if ((TransNextTap)TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransWindingDataTable.colNextTap.ToString()] == TransNextTap.Down)
                            {

                                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.FirstOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Lower";
                            }
                        }

                        // The hardware block closes with three steps in this order: the
                        // actual-value flag is set, the diagram signals are refreshed, and the
                        // analog output channel lists are rebuilt from the mappings made above.
                        HardwareData.ShowActualValue = true;
                        UpdateShowActualSignalsInDiagrams();
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    // Runs whether or not the hardware block ran, so the signal view is checked
                    // against the current mapping before its graphs are styled below.
                    ValidationSignalViewData();

                    // The diagram lookup can return null. Each styling step is guarded so a
                    // missing diagram is skipped rather than dereferenced, and the same null-check
                    // pattern repeats for every diagram in this method.
                    var currentGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TRWCurrent];
                    if (currentGraph != null)
                    {
                        currentGraph.Visibility = true;

                        // Only the first curve of a diagram is styled. Indexing [0] fails if an
                        // existing diagram has no curve.
                        currentGraph.CurveList[0].symbolType = SymbolType.Circle;
                        currentGraph.CurveList[0].dashStyle = DashStyle.Solid;
                        currentGraph.CurveList[0].LineWidth = 3;
                        currentGraph.CurveList[0].color = Color.Red;
                    }
                    // Entry 6 of the actual-value line items is styled without a null check, so
                    // LineItemAnalogActualValue must already hold at least seven entries. The
                    // Demagnetize and ContinuityTapChanger cases use the same index.
                    SignalViewData.LineItemAnalogActualValue[6].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[6].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[6].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;

                    // The ADC current diagram is shown only with the internal shunt, which matches
                    // the contact 8 mapping made for that mode.
                    if (TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.InternalShunt)
                    {
                        var adcCurrentGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TRWCurrentADC];
                        if (adcCurrentGraph != null)
                        {
                            adcCurrentGraph.Visibility = true;

                            adcCurrentGraph.CurveList[0].symbolType = SymbolType.Circle;
                            adcCurrentGraph.CurveList[0].dashStyle = DashStyle.Solid;
                            adcCurrentGraph.CurveList[0].LineWidth = 2;
                            adcCurrentGraph.CurveList[0].color = Color.Green;
                        }
                    }
                    // For the three DC voltage modes the voltage appears on the TTRU1 diagram,
                    // which is made visible but not restyled. Every other mode uses TRWVoltage,
                    // styled green with width 2 and circle symbols.
                    if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DC || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupply || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupplyExternalSensor)
                    {
                        var voltageGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU1];
                        if (voltageGraph != null)
                        {
                            voltageGraph.Visibility = true;
                        }
                    }
                    else
                    {
                        // This diagram is picked exactly when contact 9 supplies the voltage
                        // signal name below, so the diagram choice and the signal source follow
                        // the same mode test.
                        var voltageGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TRWVoltage];
                        if (voltageGraph != null)
                        {
                            voltageGraph.Visibility = true;

                            voltageGraph.CurveList[0].symbolType = SymbolType.Circle;
                            voltageGraph.CurveList[0].dashStyle = DashStyle.Solid;
                            voltageGraph.CurveList[0].LineWidth = 2;
                            voltageGraph.CurveList[0].color = Color.Green;
                        }
                    }
                    // A single operation divides signal 0 by signal 1. With units V and A and both
                    // coefficients at 1, the result is volts per ampere. For example, 2 V over 4 A
                    // gives 0.5.
                    SignalViewData.OperationList[0].NumberOfSignal = NumberOfSignalForCalculated._2;
                    if (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DC || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupply || TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.DCPowerSupplyExternalSensor)
                    {
                        // Signal names are built as text from the labels assigned above, so they
                        // must match the label of the contact mapped for the mode: contact 0 for
                        // the DC modes and contact 9 otherwise. Changing a label or a contact
                        // index in only one of the two places breaks the connection between them.
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label;
                    }
                    else
                    {
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[9].Label;
                    }
                    if (TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.InternalShunt)
                    {
                        // With the internal shunt, the divisor signal is the label of contact 8,
                        // the Input9 breaker contact configured above for that mode.
                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[8].Label;
                    }
                    else
                    {
                        // Without the internal shunt, the current is the actual value of software
                        // channel 0, named by that channel's target description and label.
                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "Actual: " + HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Target.GetDescription() + ": " + HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Label;
                    }
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.Division;
                    // Exactly one operation is declared, and it is the one configured in
                    // OperationList[0] above.
                    SignalViewData.NumberOfOperation = 1;
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[0].UnitCoef = "V";
                    // The unit strings and coefficients of 1 pass both signals through unscaled,
                    // so the quotient is the raw voltage over the raw current.
                    SignalViewData.OperationList[0].Signals[1].UnitCoef = "A";
                    SignalViewData.OperationList[0].Signals[0].Coef = 1;
                    SignalViewData.OperationList[0].Signals[1].Coef = 1;
                    // The display flags are fixed for this test: no state highlight, operation
                    // hidden, no auto-added time, instantaneous values instead of RMS, and live
                    // scrolling on.
                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.AutoAddTime = 0;
                    SignalViewData.RMS = false;
                    SignalViewData.LiveScroll = true;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    if (TestTemplate.TransTest.WindingResistance.StateTime.Value <= 1)
                    {
                        SignalViewData.NumberOfPeriod = 5;
                    }
                    else
                    {
                        SignalViewData.NumberOfPeriod = 5;
                    }

                    // Runs after every field of OperationList[0] is set, so the recalculation sees
                    // the final signals, units and operation type.
                    UpdateAllOperationForCalculate();
                    
                    // The winding frames are built only after the hardware and the view are
                    // prepared. The fan flag is set afterwards and regardless of
                    // DontChangeHardwareSettings; the Demagnetize case does the same.
                    InsertWindingResistance();
                    HardwareData.ExtraSettingConfig.MaximumFanDuringTest = true;
                    break;
                }
                    
                case TransformerTestTypes.TurnsRatioAndVectorGroup:
                {
                    // As in the winding test, skipping this block keeps the current hardware
                    // mapping, but the graph setup and InsertTRVG still run.
                    if (!TestTemplate.TransTest.TTR.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        // The high-voltage output type with a VMax of 300 is the same pair used by
                        // the MagneticBalance, UkPercent, VectorGroupCheck and high-voltage
                        // continuity cases.
                        HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighVoltage;
                        XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        // A single-phase object drives only V1. Otherwise V1, V2 and V3 are mapped
                        // to table channels 0 to 2, each with actual-value display on.
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                        }
                        else
                        {
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = true;

                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = true;
                        }



                        // peakVoltage holds the expected peak input voltage with a 20 % margin, V·√2·1.2.
                        // That value decides the input range. Below 5 it gets the 75–225 V type
                        // with threshold 4.5. Strictly between 5 and 30 it gets 15–30 V with 30.
                        // Anything else, including exactly 5 or 30, gets CurrentWithOnePointer
                        // with 188.
                        double peakVoltage = 0;
                        {
                            // Primary voltage inputs are mapped only when the input voltage is
                            // read through analog inputs. With any other setting, contacts 0 to 2
                            // keep their reset defaults and peakVoltage stays 0 until the
                            // secondary block overwrites it.
                            if (TestTemplate.TransTest.TTR.ReadInputVoltage == ReadInputVolage.Analog)
                            {
                                if (TestTemplate.TransTest.TestObject.SinglePhase)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Input1;
                                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Input1.GetDescription();

                                    // In the single-phase case contact 0 uses VTestLL directly.
                                    // For example, VTestLL 2 gives 2·1.414·1.2 ≈ 3.39, which
                                    // selects the 75–225 V type with threshold 4.5. VTestLL 10
                                    // gives ≈ 16.97, which selects 15–30 V.
                                    peakVoltage = TestTemplate.TransTest.TTR.VTestLL.Value;

                                    peakVoltage = peakVoltage * Math.Sqrt(2) * 1.2;
                                    if (peakVoltage < 5)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_75_225V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                                    }
                                    else if (peakVoltage > 5 && peakVoltage < 30)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_15_30V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                                    }
                                    else
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                                    }
                                    // After the range is chosen, each configured input is set
                                    // non-reversed with one-pointer actual display, whatever range
                                    // was picked.
                                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                                }
                                else
                                {
                                    // In the three-phase case contacts 0, 1 and 2 are each sized
                                    // from VTestLL/√3, the line-to-neutral value. For example,
                                    // VTestLL 10 gives 5.77, then 5.77·1.414·1.2 ≈ 9.80, so all
                                    // three take 15–30 V with threshold 30.
                                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Input1;
                                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Input1.GetDescription();

                                    peakVoltage = TestTemplate.TransTest.TTR.VTestLL.Value / Math.Sqrt(3);
                                    peakVoltage = peakVoltage * Math.Sqrt(2) * 1.2;
                                    if (peakVoltage < 5)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_75_225V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                                    }
                                    else if (peakVoltage > 5 && peakVoltage < 30)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Voltage_15_30V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                                    }
                                    else
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                                    }
                                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                                    // The peak is recomputed from the same inputs for contacts 1
                                    // and 2, so all three primary contacts always land in the same
                                    // range.
                                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Input2;
                                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Input2.GetDescription();

                                    peakVoltage = TestTemplate.TransTest.TTR.VTestLL.Value / Math.Sqrt(3);
                                    peakVoltage = peakVoltage * Math.Sqrt(2) * 1.2;
                                    if (peakVoltage < 5)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Voltage_75_225V;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 4.5;
                                    }
                                    else if (peakVoltage > 5 && peakVoltage < 30)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Voltage_15_30V;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 30;
                                    }
                                    else
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 188;
                                    }
                                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Input3;
                                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = BinaryInputContactTargets.Input3.GetDescription();
                                    peakVoltage = TestTemplate.TransTest.TTR.VTestLL.Value / Math.Sqrt(3);
                                    peakVoltage = peakVoltage * Math.Sqrt(2) * 1.2;

                                    if (peakVoltage < 5)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Voltage_75_225V;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 4.5;
                                    }
                                    else if (peakVoltage > 5 && peakVoltage < 30)
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Voltage_15_30V;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 30;
                                    }
                                    else
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 188;
                                    }
                                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;
                                }
                            }
                        }
                        // The secondary inputs start at contact 4 whatever the read mode.
                        // peakVoltage is overwritten here from VoltageCalc, so no value from the
                        // primary block carries over.
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input5;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input5.GetDescription();
                            // The base peak is VoltageCalc·√2·1.2. For the Yyd and D groups it
                            // becomes VoltageCalc·√6·1.2, which is √3 times larger. For example,
                            // VoltageCalc 10 gives ≈ 16.97, or ≈ 29.39 for D, and both select
                            // 15–30 V. VoltageCalc 12 gives ≈ 20.36, but ≈ 35.27 for D, which
                            // falls to CurrentWithOnePointer with 188.
                            peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(2) * 1.2;
                            if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yyd || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(6) * 1.2;
                            }
                            if (peakVoltage < 5)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_75_225V;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;
                            }
                            else if (peakVoltage > 5 && peakVoltage < 30)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_15_30V;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;
                            }
                            // As on the primary side, the secondary contact is set non-reversed
                            // with one-pointer actual display after its range.
                            HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                            HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                        }
                        else
                        {
                            // In the three-phase case contacts 4, 5 and 6 are mapped to Input5,
                            // Input6 and Input7. Each uses the same peak formula and vector-group
                            // test, so all three share one range.
                            HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input5;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input5.GetDescription();
                            peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(2) * 1.2;
                            if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yyd || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(6) * 1.2;
                            }
                            if (peakVoltage < 5)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_75_225V;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;
                            }
                            else if (peakVoltage > 5 && peakVoltage < 30)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_15_30V;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;
                            }
                            HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                            HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;


                            HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Input6;
                            HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.Input6.GetDescription();
                            peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(2) * 1.2;
                            if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yyd || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(6) * 1.2;
                            }
                            if (peakVoltage < 5)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Voltage_75_225V;
                                HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 4.5;
                            }
                            else if (peakVoltage > 5 && peakVoltage < 30)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Voltage_15_30V;
                                HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 188;
                            }
                            HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                            HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                            HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Input7;
                            HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.Input7.GetDescription();
                            peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(2) * 1.2;
                            if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yyd || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                peakVoltage = TestTemplate.TransTest.TTR.VoltageCalc.Value * Math.Sqrt(6) * 1.2;
                            }
                            if (peakVoltage < 5)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Voltage_75_225V;
                                HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 4.5;
                            }
                            else if (peakVoltage > 5 && peakVoltage < 30)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Voltage_15_30V;
                                HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 188;
                            }
                            HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                            HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;
                        }

                        // The in-progress binary is wired only when there is more than one tap, a
                        // tap changer and manual operation. Tap_Inprogress_Binary is cast to int
                        // and used directly as a contact index, so its enum value must be a valid
                        // position in ContactDataList.
                        if (TestTemplate.TransTest.TestObject.NoOfTaps.Value > 1 && TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapOperationAuto == TapOperationAutomatic.Manual)
                        {

                            int inProgressBinaryIndex = (int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary;
                            // If that index equals one of the three TTR binaries, setup stops
                            // here. The code shows a message that names the binary as index plus
                            // one, adds an empty frame and initialises it as "state 1", and then
                            // leaves the whole switch with break. The tap outputs, the channel
                            // refresh, the graph styling and InsertTRVG are skipped, but the
                            // shared tail after the switch still runs.
                            if (inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._1st_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._2nd_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._3rd_Binary)
                            {
                                MessageBox.Show("باینری شماره " + (inProgressBinaryIndex + 1) + " \n در تنظیمات\nTapchanger\n انتخاب شده است!");

                                // The placeholder frame has an empty name and a null last
                                // argument. It is added to TestNear before InitialFrame sets it
                                // up, so the test holds one frame instead of none.
                                var emptyFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                                TestNear.AddFrame(emptyFrame);
                                InitialFrame(emptyFrame, "state 1");
                                break;
                            }
                            else
                            {
                                // Otherwise the chosen contact is retargeted to Input19 with the
                                // label Inprogress. A breaker-type binary gets only the
                                // BreakerContact type. Any other type gets one-pointer sensing at
                                // half the configured threshold with ApplyVDC 100. For example, a
                                // TapOpertion_Threshold of 100 gives a contact threshold of 50.
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Target = BinaryInputContactTargets.Input19;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Label = "Inprogress";
                                if (TestTemplate.TransTest.TestObject.BinaryType == InprogressBinaryType.Breaker)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.BreakerContact;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Threshold = TestTemplate.TransTest.TestObject.TapOpertion_Threshold.Value / 2;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ApplyVDC = 100;

                                }
                            }

                        }

                        // Tap direction comes from the next-tap cell of the current TTR table row.
                        // The row lookup and the Up and Down output mapping are the same as in the
                        // winding test, but here more than one tap is also required.
                        if (TestTemplate.TransTest.TestObject.NoOfTaps.Value > 1 && TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapChngerType == TapChangerType.Contactable)
                        {
                            if ((TransNextTap)TestTemplate.TransTest.TTR.dt_TTR.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransTTRDataTable.colNextTap.ToString()] == TransNextTap.Up)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.NinthOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Raise";
                            }
                            else if ((TransNextTap)TestTemplate.TransTest.TTR.dt_TTR.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransTTRDataTable.colNextTap.ToString()] == TransNextTap.Down)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.FirstOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Lower";
                            }
                        }

                        // The same three closing steps as in the winding block, in the same order:
                        // flag, diagram refresh, then channel rebuild.
                        HardwareData.ShowActualValue = true;
                        UpdateShowActualSignalsInDiagrams();
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    // Runs after the hardware block, or without it when settings are kept, and
                    // before the TTR graphs are styled.
                    ValidationSignalViewData();

                    // TTR is drawn red with width 3. TTRVR is only made visible, and line item 0
                    // is styled green with width 2.
                    var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTR];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 3;
                        graph.CurveList[0].color = Color.Red;
                    }
                    var ttrVrGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRVR];
                    if (ttrVrGraph != null)
                    {
                        ttrVrGraph.Visibility = true;
                    }
                    SignalViewData.LineItemAnalogActualValue[0].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[0].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[0].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[0].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

                    // TTRU1 to TTRU3 are shown only in analog read mode, matching the primary
                    // inputs, which are mapped only in that mode. TTRU4 to TTRU6 below are shown
                    // in every case, matching the secondary inputs, which are mapped regardless of
                    // mode.
                    if (TestTemplate.TransTest.TTR.ReadInputVoltage == ReadInputVolage.Analog)
                    {
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU1];
                        if (graph != null)
                        {
                            graph.Visibility = true;

                            graph.CurveList[0].symbolType = SymbolType.Circle;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 2;
                            graph.CurveList[0].color = Color.Red;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU2];
                        if (graph != null)
                        {
                            graph.Visibility = true;

                            graph.CurveList[0].symbolType = SymbolType.Circle;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 2;
                            graph.CurveList[0].color = Color.Green;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU3];
                        if (graph != null)
                        {
                            graph.Visibility = true;

                            graph.CurveList[0].symbolType = SymbolType.Circle;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 2;
                            graph.CurveList[0].color = Color.Blue;
                        }
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU4];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Red;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU5];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Green;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU6];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Blue;
                    }
                    // No calculated operation is used for this test. After the view settings
                    // change, the diagram signals are refreshed again before InsertTRVG builds the
                    // frames.
                    SignalViewData.RMS = false;
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.NumberOfPeriod = 5;
                    UpdateShowActualSignalsInDiagrams();

                    InsertTRVG();
                    break;
                }
           
                case TransformerTestTypes.MagneticBalance:
                {
                    // Magnetic balance maps all three voltage outputs even for a single-phase
                    // object, together with primary contacts 0 to 2. W2_visible also maps
                    // secondary contacts 4 to 6.
                    if (!TestTemplate.TransTest.MagneticBalance.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighVoltage;
                        XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = true;

                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = true;

                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Input1;
                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Input1.GetDescription();

                        HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Input2;
                        HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Input2.GetDescription();

                        HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Input3;
                        HardwareData.BinaryInputConfig.ContactDataList[2].Label = BinaryInputContactTargets.Input3.GetDescription();

                        if (TestTemplate.TransTest.MagneticBalance.W2_visible)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input5;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input5.GetDescription();

                            HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Input6;
                            HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.Input6.GetDescription();

                            HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Input7;
                            HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.Input7.GetDescription();
                        }


                        // The row's U2 cell is read with `as Content`, so any other cell type
                        // makes this line fail on `.Value`. secondaryPeak is the secondary peak with margin
                        // and primaryPeak is the primary peak with margin, both V·√2·1.2. For example,
                        // Vtest 10 gives primaryPeak ≈ 16.97.
                        double secondaryPeak = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransMBDataTable.U2.ToString()] as Content).Value * Math.Sqrt(2) * 1.2;
                        double primaryPeak = TestTemplate.TransTest.MagneticBalance.Vtest.Value * Math.Sqrt(2) * 1.2;
                        // Ranges are chosen per contact, and contacts whose target is None are
                        // skipped. Contacts below index 3 use primaryPeak and contacts above 3 use
                        // secondaryPeak. Index 3 matches neither side, so if it has a target it
                        // falls to CurrentWithOnePointer with 188.
                        for (int i = 0; i < HardwareData.BinaryInputConfig.ContactDataList.Count; i++)
                        {
                            if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.None)
                            {
                                // Here the lowest range applies up to 4.5 inclusive. A peak above
                                // 4.5 up to and including 5, or a peak of 30 or more, reaches the
                                // final else. For example, a U2 of 2.8 gives ≈ 4.75 and gets
                                // CurrentWithOnePointer with 188. A U2 of 3 gives ≈ 5.09 and gets
                                // 15–30 V.
                                if (((i < 3) && primaryPeak <= 4.5) || ((i > 3) && secondaryPeak <= 4.5))
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.Voltage_75_225V;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 4.5;
                                }
                                else if (((i < 3) && primaryPeak > 5 && primaryPeak < 30) || ((i > 3) && secondaryPeak > 5 && secondaryPeak < 30))
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.Voltage_15_30V;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 30;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 188;
                                }
                                // A DD vector group overrides the range just picked and puts every
                                // mapped contact on CurrentWithOnePointer with 188.
                                if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.DD)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 188;
                                }
                                // Every mapped contact ends non-reversed with one-pointer actual
                                // display, whichever range it got.
                                HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
                                HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;
                            }
                        }


                        // This in-progress wiring needs only a tap changer in manual mode, with no
                        // tap-count or binary-conflict check. Because it runs after the range
                        // loop, it replaces that contact's target, label and type.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapOperationAuto == TapOperationAutomatic.Manual)
                        {

                            int inProgressBinaryIndex = (int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary;
                            HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Target = BinaryInputContactTargets.Input19;
                            HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Label = "Inprogress";
                            if (TestTemplate.TransTest.TestObject.BinaryType == InprogressBinaryType.Breaker)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.BreakerContact;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Threshold = TestTemplate.TransTest.TestObject.TapOpertion_Threshold.Value / 2;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ApplyVDC = 100;

                            }

                        }

                        // Tap direction is read from the current row of the magnetic balance table
                        // and mapped to Raise or Lower as in the other cases.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapChngerType == TapChangerType.Contactable)
                        {
                            if ((TransNextTap)TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransMBDataTable.colNextTap.ToString()] == TransNextTap.Up)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.NinthOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Raise";
                            }
                            else if ((TransNextTap)TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransMBDataTable.colNextTap.ToString()] == TransNextTap.Down)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.FirstOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Lower";
                            }
                        }
                        // In this case the hardware block rebuilds only the channel lists. The
                        // diagram refresh follows outside the block.
                        HardwareData.ShowActualValue = true;

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    // Because it sits outside the hardware block, the diagram refresh also runs
                    // when settings are kept.
                    UpdateShowActualSignalsInDiagrams();
                    ValidationSignalViewData();

                    // The TTR, TTRVR and line-item 0 styling is the same as in the turns-ratio
                    // case.
                    var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTR];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 3;
                        graph.CurveList[0].color = Color.Red;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRVR];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                    }
                    SignalViewData.LineItemAnalogActualValue[0].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[0].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[0].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[0].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

                    // TTRU1 to TTRU3 are always shown here, red, green and blue, because the
                    // primary contacts 0 to 2 are always mapped in this case.
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU1];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Red;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU2];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Green;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU3];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Blue;
                    }

                    // Secondary diagrams TTRU4 to TTRU6 appear only when W2_visible is set, which
                    // matches the secondary contacts mapped above.
                    if (TestTemplate.TransTest.MagneticBalance.W2_visible)
                    {
                        var secondaryGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU4];
                        if (secondaryGraph != null)
                        {
                            secondaryGraph.Visibility = true;
                            secondaryGraph.CurveList[0].symbolType = SymbolType.Circle;
                            secondaryGraph.CurveList[0].dashStyle = DashStyle.Solid;
                            secondaryGraph.CurveList[0].LineWidth = 2;
                            secondaryGraph.CurveList[0].color = Color.Red;
                        }
                        secondaryGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU5];
                        if (secondaryGraph != null)
                        {
                            secondaryGraph.Visibility = true;
                            secondaryGraph.CurveList[0].symbolType = SymbolType.Circle;
                            secondaryGraph.CurveList[0].dashStyle = DashStyle.Solid;
                            secondaryGraph.CurveList[0].LineWidth = 2;
                            secondaryGraph.CurveList[0].color = Color.Green;
                        }
                        secondaryGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU6];
                        if (secondaryGraph != null)
                        {
                            secondaryGraph.Visibility = true;
                            secondaryGraph.CurveList[0].symbolType = SymbolType.Circle;
                            secondaryGraph.CurveList[0].dashStyle = DashStyle.Solid;
                            secondaryGraph.CurveList[0].LineWidth = 2;
                            secondaryGraph.CurveList[0].color = Color.Blue;
                        }
                    }
                    // Values are shown instantaneous rather than RMS, with live scrolling on.
                    SignalViewData.RMS = false;
                    SignalViewData.LiveScroll = true;

                    if (TestTemplate.TransTest.MagneticBalance.StateTime.Value <= 1)
                    {
                        SignalViewData.NumberOfPeriod = 1;
                    }
                    else
                    {
                        SignalViewData.NumberOfPeriod = 1;
                    }

                    // The operation is cleared: empty signal names, type None, then
                    // InitialValueOfOperationSignals. Settings left by an earlier test, such as
                    // the winding division, are replaced before UpdateAllOperationForCalculate
                    // runs.
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.OperationList[0].InitialValueOfOperationSignals();
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.HighlightCurrentState = false;
                    UpdateAllOperationForCalculate();
                    // InsertMB builds the frames only after the operation list is recalculated.
                    InsertMB();
                    break;
                }
                    
                case TransformerTestTypes.UkPercent:
                {
                    // Only the voltage outputs and the tap binaries are configured here. The
                    // binary inputs keep their reset defaults, with no range selection.
                    if (!TestTemplate.TransTest.UKPercent.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighVoltage;
                        XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;
                        }
                        else
                        {
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = true;

                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = true;
                        }
                        // Same in-progress wiring and conflict check against the TTR binaries as
                        // in the TTR case. On a conflict the empty frame is added and the switch
                        // is left before InsertUkPercent.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapOperationAuto == TapOperationAutomatic.Manual)
                        {

                            int inProgressBinaryIndex = (int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary;
                            if (inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._1st_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._2nd_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._3rd_Binary)
                            {
                                MessageBox.Show("باینری شماره " + (inProgressBinaryIndex + 1) + " \n در تنظیمات\nTapchanger\n انتخاب شده است!");

                                var emptyFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                                TestNear.AddFrame(emptyFrame);
                                InitialFrame(emptyFrame, "state 1");
                                break;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Target = BinaryInputContactTargets.Input19;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Label = "Inprogress";
                                if (TestTemplate.TransTest.TestObject.BinaryType == InprogressBinaryType.Breaker)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.BreakerContact;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Threshold = TestTemplate.TransTest.TestObject.TapOpertion_Threshold.Value / 2;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ApplyVDC = 100;
                                }
                            }
                        }

                        // Direction here comes from InsertTapMode.SortDirection rather than a
                        // table row. Up wires Raise, Down wires Lower, and any other value wires
                        // nothing.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapChngerType == TapChangerType.Contactable)
                        {
                            if (TestTemplate.TransTest.UKPercent.InsertTapMode.SortDirection == SortDirection.Up)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.NinthOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Raise";
                            }
                            else if (TestTemplate.TransTest.UKPercent.InsertTapMode.SortDirection == SortDirection.Down)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.FirstOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Lower";
                            }
                        }
                        HardwareData.ShowActualValue = true;
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    // The diagram refresh and the validation run even when hardware settings are
                    // kept.
                    UpdateShowActualSignalsInDiagrams();
                    ValidationSignalViewData();

                    // TTR is drawn red with width 1, and line items 0 to 2 are red, green and blue
                    // with width 1. No operation fields are changed in this case.
                    var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTR];
                    if (graph != null)
                    {
                        graph.Visibility = true;

                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 1;
                        graph.CurveList[0].color = Color.Red;
                    }
                    var ttrVrGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRVR];
                    if (ttrVrGraph != null)
                    {
                        ttrVrGraph.Visibility = true;
                    }
                    SignalViewData.LineItemAnalogActualValue[0].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[0].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[0].LineWidth = 1;
                    SignalViewData.LineItemAnalogActualValue[0].color = Color.Red;
                    SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

                    SignalViewData.LineItemAnalogActualValue[1].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[1].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[1].LineWidth = 1;
                    SignalViewData.LineItemAnalogActualValue[1].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[1].LineVisibility = true;

                    SignalViewData.LineItemAnalogActualValue[2].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[2].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[2].LineWidth = 1;
                    SignalViewData.LineItemAnalogActualValue[2].color = Color.Blue;
                    SignalViewData.LineItemAnalogActualValue[2].LineVisibility = true;

                    SignalViewData.RMS = false;
                    SignalViewData.NumberOfPeriod = 5;

                    // InsertUkPercent builds the frames with five periods shown and RMS off.
                    InsertUkPercent();
                    break;
                }
                   
                case TransformerTestTypes.Demagnetize:
                {
                    // The output type follows the method. Manuall uses high impedance and maps I1
                    // to I3. Any other method uses low impedance and maps only I1. IMax is 32 in
                    // both cases.
                    if (!TestTemplate.TransTest.Demagnetize.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.Manuall)
                        {
                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.HighImpedance;
                        }
                        else
                        {
                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.LowImpedance;
                        }
                        XRioData.XRio.Rio.Device.Limits.IMax = 32;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I1;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I1.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.Manuall)
                        {
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.I2;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.I2.GetDescription();
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = true;

                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.I3;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.I3.GetDescription();
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = true;
                        }
                        HardwareData.ShowActualValue = true;
                        // GetLast5SecondOfActual is turned on only for demagnetisation and only
                        // inside the hardware block. This method does not set it when settings are
                        // kept.
                        HardwareData.ExtraSettingConfig.GetLast5SecondOfActual = true;

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    UpdateShowActualSignalsInDiagrams();
                    ValidationSignalViewData();
                    // TRWCurrent is styled red with width 3, like the winding test's current
                    // diagram.
                    var currentGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TRWCurrent];
                    if (currentGraph != null)
                    {
                        currentGraph.Visibility = true;
                        currentGraph.CurveList[0].symbolType = SymbolType.Circle;
                        currentGraph.CurveList[0].dashStyle = DashStyle.Solid;
                        currentGraph.CurveList[0].LineWidth = 3;
                        currentGraph.CurveList[0].color = Color.Red;
                    }
                    // Besides its line style, entry 6 also gets Visibility set here, which the
                    // other cases do not do.
                    SignalViewData.LineItemAnalogActualValue[6].Visibility = true;
                    SignalViewData.LineItemAnalogActualValue[6].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[6].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[6].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;
                    SignalViewData.RMS = false;
                    SignalViewData.NumberOfPeriod = 5;

                    // InsertDemagnetize builds the frames. The fan flag is then set as in the
                    // winding test, outside the hardware block.
                    InsertDemagnetize();
                    HardwareData.ExtraSettingConfig.MaximumFanDuringTest = true;
                    break;
                }

                case TransformerTestTypes.ContinuityTapChanger:
                {
                    if (!TestTemplate.TransTest.ContinuityTapChanger.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        // The signal type picks the source. HighVoltage maps V1, or V1 to V3 for
                        // three phases, with actual display off and VMax 300. Any other signal
                        // uses a low-impedance current on I1 with actual display on and IMax 32.
                        if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.HighVoltage)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighVoltage;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            if (TestTemplate.TransTest.TestObject.SinglePhase)
                            {
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;

                            }
                            else
                            {
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;

                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = false;

                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = false;
                            }
                        }
                        else
                        {
                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.LowImpedance;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            {
                                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I1;
                                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I1.GetDescription();
                                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;
                            }
                        }

                        // Secondary contacts 4 to 6, or only 4 for a single phase, are mapped only
                        // for a high-voltage signal. With a current signal no binary inputs are
                        // configured here.
                        if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.HighVoltage)
                        {
                            if (TestTemplate.TransTest.TestObject.SinglePhase)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input5;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input5.GetDescription();
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input5;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input5.GetDescription();
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                                HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Input6;
                                HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.Input6.GetDescription();
                                HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;

                                HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Input7;
                                HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.Input7.GetDescription();
                                HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;
                            }

                        }
                        // Range selection also needs a high-voltage signal. With a current signal,
                        // contacts 4 to 6 keep their reset types.
                        if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.HighVoltage)
                        {
                            // The test voltage is divided by the turns ratio UHV/ULV to estimate
                            // the secondary voltage, then scaled by √2·1.2. For example, VTest 100
                            // with a ratio of 20 gives 5, and 5·1.414·1.2 ≈ 8.49, which selects
                            // the 15–30 V range. With a ULV of 0 the ratio is infinite and peakVoltage
                            // becomes 0, which selects the lowest range.
                            double peakVoltage = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value / (TestTemplate.TransTest.TestObject.UHV.Value / TestTemplate.TransTest.TestObject.ULV.Value) * Math.Sqrt(2) * 1.2;
                            // All mapped contacts share this one peak. Below 5 they get the 75–225
                            // V type with 4.5, strictly between 5 and 30 they get 15–30 V with 30,
                            // and otherwise they get CurrentWithOnePointer with 188.
                            if (peakVoltage < 5)
                            {
                                if (TestTemplate.TransTest.TestObject.SinglePhase)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_75_225V;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;

                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_75_225V;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;

                                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Voltage_75_225V;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 4.5;

                                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Voltage_75_225V;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 4.5;
                                }

                            }
                            else if (peakVoltage > 5 && peakVoltage < 30)
                            {
                                if (TestTemplate.TransTest.TestObject.SinglePhase)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_15_30V;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Voltage_15_30V;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;

                                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Voltage_15_30V;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 30;

                                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Voltage_15_30V;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 30;
                                }

                            }
                            else
                            {
                                if (TestTemplate.TransTest.TestObject.SinglePhase)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;

                                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 188;

                                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 188;
                                }

                            }
                        }
                        // Same in-progress wiring and conflict check against the TTR binaries as
                        // in the TTR case. On a conflict the switch is left before
                        // InsertContinuityTapChanger.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger && TestTemplate.TransTest.TestObject.TapOperationAuto == TapOperationAutomatic.Manual)
                        {
                            int inProgressBinaryIndex = (int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary;
                            if (inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._1st_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._2nd_Binary || inProgressBinaryIndex == (int)TestTemplate.TransTest.TTR._3rd_Binary)
                            {
                                MessageBox.Show("باینری شماره " + (inProgressBinaryIndex + 1) + " \n در تنظیمات\nTapchanger\n انتخاب شده است!");

                                var emptyFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                                TestNear.AddFrame(emptyFrame);
                                InitialFrame(emptyFrame, "state 1");
                                break;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Target = BinaryInputContactTargets.Input19;
                                HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Label = "Inprogress";
                                if (TestTemplate.TransTest.TestObject.BinaryType == InprogressBinaryType.Breaker)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.BreakerContact;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].Threshold = TestTemplate.TransTest.TestObject.TapOpertion_Threshold.Value / 2;
                                    HardwareData.BinaryInputConfig.ContactDataList[inProgressBinaryIndex].ApplyVDC = 100;
                                }
                            }

                        }
                        // Here any tap changer gets an output, contactable or not. Because the
                        // else covers every direction other than Up, Lower is wired whenever the
                        // direction is not Up.
                        if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TapChanger)
                        {
                            if (TestTemplate.TransTest.ContinuityTapChanger.SortDirection == SortDirection.Up)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.NinthOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Raise";
                            }
                            else
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.FirstOutput;
                                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Lower";
                            }
                        }
                        HardwareData.ShowActualValue = true;

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    }
                    // Runs whether or not the hardware block ran, followed by validation of the
                    // signal view.
                    UpdateShowActualSignalsInDiagrams();
                    ValidationSignalViewData();

                    // A high-voltage signal shows TTR and TTRU4 to TTRU6, which are made visible
                    // but not restyled. Otherwise only TRWCurrent is shown. Line item 6 is styled
                    // green in both cases.
                    if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.HighVoltage)
                    {
                        var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTR];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU4];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU5];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU6];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                    }
                    else
                    {
                        var currentGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TRWCurrent];
                        if (currentGraph != null)
                        {
                            currentGraph.Visibility = true;
                        }
                    }
                    SignalViewData.LineItemAnalogActualValue[6].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[6].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[6].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;
                    SignalViewData.RMS = false;
                    // No operation is used and five periods are shown. InsertContinuityTapChanger
                    // then builds the frames.
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.NumberOfPeriod = 5;

                    InsertContinuityTapChanger();
                    break;
                }
                    
                case TransformerTestTypes.VectorGroupCheck:
                {
                    // This case has no DontChangeHardwareSettings check. It always resets the
                    // hardware and maps V1 to V3 and three inputs.
                    HardwareData.ResetToDefault();
                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighVoltage;
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = true;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = true;
                    // Contacts 4, 5 and 6 are targeted at Input1, Input2 and Input3, so here the
                    // list position does not match the input number.
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Input1;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Input1.GetDescription();

                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Input2;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.Input2.GetDescription();

                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Input3;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.Input3.GetDescription();
                    // Every contact, mapped or not, is set to CurrentWithOnePointer with 188 and
                    // non-reversed. ShowResult is not changed in this loop.
                    for (int i = 0; i < HardwareData.BinaryInputConfig.ContactDataList.Count; i++)
                    {
                        HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.CurrentWithOnePointer;
                        HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 188;
                        HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
                        HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.CurrentWithOnePointer;
                    }
                    HardwareData.ShowActualValue = true;

                    // The diagram refresh comes before the channel rebuild, the same order as in
                    // the winding and TTR blocks.
                    UpdateShowActualSignalsInDiagrams();

                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
               
                    ValidationSignalViewData();
                    // The TTR, TTRVR, line-item 0 and TTRU1 to TTRU3 styling matches the magnetic
                    // balance case.
                    var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTR];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 3;
                        graph.CurveList[0].color = Color.Red;
                    }
                    var ttrVrGraph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRVR];
                    if (ttrVrGraph != null)
                    {
                        ttrVrGraph.Visibility = true;
                    }
                    SignalViewData.LineItemAnalogActualValue[0].symbolType = SymbolType.Circle;
                    SignalViewData.LineItemAnalogActualValue[0].dashStyle = DashStyle.Solid;
                    SignalViewData.LineItemAnalogActualValue[0].LineWidth = 2;
                    SignalViewData.LineItemAnalogActualValue[0].color = Color.Green;
                    SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU1];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Red;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU2];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Green;
                    }
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TTRU3];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Blue;
                    }
                    SignalViewData.RMS = false;
                    SignalViewData.LiveScroll = true;

                    // The period count follows the state time: 1 period for a StateTime of 1 or
                    // less, 5 otherwise. For example, 0.5 gives 1 and 2 gives 5.
                    if (TestTemplate.TransTest.VectorGroupCheck.StateTime.Value <= 1)
                    {
                        SignalViewData.NumberOfPeriod = 1;
                    }
                    else
                    {
                        SignalViewData.NumberOfPeriod = 5;
                    }

                    // The operation is cleared the same way as in the magnetic balance case before
                    // the recalculation and InsertVectorCheck.
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.OperationList[0].InitialValueOfOperationSignals();
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.HighlightCurrentState = false;

                    UpdateAllOperationForCalculate();
                    InsertVectorCheck();
                    break;
                }
            }

            // After any case, including the early conflict exits, the shared steps run. Content
            // limits are set first. FinalTestInfo is then loaded with the test data and
            // TurnOffRelayForWinding, which is 30000 for the winding test and 0 otherwise.
            SetMinMAxOfContet();

            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            // Graph visibility is updated once here. The hardware config change is then applied
            // through the variant that skips a second visibility update.
            UpdateGraphVisibility();
            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            return true;
        }
    }
}
