/*
 * Rebuilds the controller's test from the CT test settings in TestTemplate.CTtest. It first clears
 * the existing frames and tables, then branches on CTTestType. A branch can reset HardwareData,
 * choose an output range and its XRioData limit, and map binary inputs, unless
 * DontChangeHardwareSettings is set. Every branch then validates and configures SignalViewData:
 * which diagrams are visible, how curves are styled and which signal operation to compute. Finally
 * the branch either builds _Frame objects in TestNear itself and then refreshes hardware, test
 * info, graphs and listeners, or hands frame creation to InsertCTSaturationState,
 * InsertCTResistanceWithCurrent or InsertCTRatioTable.
 */
using System;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;
using MySystem;
using LorroVan.General;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
         /// <summary>
         /// Has a single return, which yields true after SetMinMAxOfContet, so callers cannot use
         /// the result to tell branches apart. A CTTestType value that matches no case still gets
         /// the initial clearing and the final SetMinMAxOfContet call, but nothing in between.
         /// </summary>
         public bool InserCTTest()
        {
            // Runs before any branch touches HardwareData, SignalViewData or TestNear. The frames
            // added below are therefore appended after this clearing step, and the later
            // FrameList.Count - 1 index in the ratio-with-voltage branch refers to the frame that
            // branch added last.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            // Each case follows the same order. The optional hardware block comes first, then
            // ValidationSignalViewData, then the signal view settings. Frame creation comes last,
            // because the frames take HardwareData and XRioData as they stand at that point.
            switch (TestTemplate.CTtest.CTTestType)
            {
                case CTTestTypes.Excitation:
                    {
                        // When DontChangeHardwareSettings is true, the whole block is skipped and
                        // the existing hardware mapping and XRioData limits are kept. The signal
                        // view setup below still runs in either case.
                        if (TestTemplate.CTtest.ExcitationTest.DontChangeHardwareSettings == false)
                        {
                            //xHardware/Software setting
                            HardwareData.ResetToDefault();                            
                            // Picks the voltage output range from VMax, and from the measuring
                            // mode when VMax is 150 or less. For example, VMax 120 with shunt mode
                            // gives e00_150V and a limit of 300. VMax 120 with another mode gives
                            // e01_150V and a limit of 300. VMax 200 gives e02_450V and a limit of
                            // 600. VMax 400 falls to the last branch, which gives e03_1000V and a
                            // limit of 1000.
                            if ((TestTemplate.CTtest.ExcitationTest.VMax <= 150) && (TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.e00_Shunt))
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e00_150V;
                                XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            }
                            else if (TestTemplate.CTtest.ExcitationTest.VMax <= 150)
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e01_150V;
                                XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            }
                            else if ((TestTemplate.CTtest.ExcitationTest.VMax > 150) && (TestTemplate.CTtest.ExcitationTest.VMax <= 300))
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e02_450V;
                                XRioData.XRio.Rio.Device.Limits.VMax = 600;
                            }
                            else
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e03_1000V;
                                XRioData.XRio.Rio.Device.Limits.VMax = 1000;
                            }
                            // Maps the first DTBL voltage channel to V1rms, labels it with that
                            // enum's description, and turns on its actual-value display. The V1rms
                            // line styled further down in the signal view is this channel.
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.e00_V1rms; ;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.e00_V1rms.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;                            
                          
                            // For the ratio-table option, binary input 0 is mapped to
                            // VoltagePriBin1 and input 9 to VoltagePriBin10, both shown as analog.
                            // Only input 0 also gets a type and threshold here: the 0–5 V analog
                            // type with threshold 4.5. Input 9's Type and Threshold are not
                            // assigned in this block.
                            if (TestTemplate.CTtest.ExcitationTest.ISRatioTable == true)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Vol.Prime. Bin1";
                                HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.e11_VoltagePriBin10;
                                HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Vol.Prime. Bin10";
                                HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;
                                HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;

                            }                            
                            // For the DC resistance option, binary input 4 is mapped to secondary
                            // DC voltage and shown as a contact. Its type is picked from Vol_Sec,
                            // half of Exc_ActRct.
                            if (TestTemplate.CTtest.ExcitationTest.ISRDC == true)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.e05_SDCSecVol;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Vol.Sec";
                                HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                                HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.e02_Contact;
                                // Example: Exc_ActRct 6 gives Vol_Sec 3, which is below 4.5, so
                                // the 0–5 V analog type with threshold 4.5 is used. Exc_ActRct 20
                                // gives 10, which selects the 30 V AC type with threshold 30.
                                // Exc_ActRct 80 gives 40, which selects the 188 V AC type with
                                // threshold 188. The lower bounds are inclusive, so exactly 4.5
                                // picks the 30 V type and exactly 30 picks the 188 V type.
                                double Vol_Sec = 0.5 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct;
                                if (Vol_Sec < 4.5)
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.e17_Analog05V;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;
                                }
                                else if (Vol_Sec >= 4.5 && Vol_Sec < 30)
                                {

                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.e15_30AC;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;
                                }
                                else
                                {
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.e13_188AC;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;
                                }
                            }
                            // With the DC resistance option on, binary output 0 is targeted to
                            // PlusOut and output 2 to MinusOut. Outputs 1 and 3 onward are not
                            // assigned here.
                            if (TestTemplate.CTtest.ExcitationTest.ISRDC == true)
                            {
                                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.e01_PlusOut;
                                HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.e02_MinusOut;
                            }
                            // Runs only after all the range and input edits above. It turns on
                            // actual values, refreshes which actual signals the diagrams show, and
                            // then rebuilds the software/hardware channel mapping, so both
                            // refreshes read the final configuration of this block.
                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }

                        //xvalidation of signal view. 
                        ValidationSignalViewData();

                        //xsignal view import - Every one can change so should complete design      
                        SignalViewData.C1Time = 0;
                        // C1Time, C2Time and C3Time are all reset to 0 before the diagrams are
                        // configured, so values from an earlier test do not carry over.
                        SignalViewData.C2Time = 0;
                        SignalViewData.C3Time = 0;

                        // One local is reused for each diagram lookup. ZedgraphData entries are
                        // null-checked each time, so a diagram with no stored graph is skipped
                        // instead of throwing a NullReferenceException.
                        SaveAndLoadZedGraphs graph;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Ifault];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        graph  = SignalViewData.ZedgraphData[SignalViewDiagrams.Main];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }                       

                        // The actual-value line for V1rms is found by casting
                        // AnalogVoltageSignals.e00_V1rms to an index into
                        // LineItemAnalogActualValue. It is drawn as a visible solid green line of
                        // width 1 with no symbols.
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].symbolType = SymbolType.None;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].color = Color.Green;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].LineVisibility = true;
                
                        // The two primary-voltage analog diagrams are shown only when the
                        // ratio-table option is on, which matches the inputs 0 and 9 mapped in the
                        // hardware block.
                        if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                        {
                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin1Analog];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }
                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin10Analog];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }
                        }

                        // Selects the tab at index 1 of the signal view.
                        SignalViewData.tabControl_SelectedIndex = 1;
                        // Both operation signals are labelled from software voltage channel 0. The
                        // label has the form "<prefix><description of the channel target>:
                        // <channel label>". Signal 0 gets the prefix "Actual Current: " and unit
                        // A, and signal 1 gets "Actual: " and unit V. When the hardware block was
                        // skipped, these strings come from whatever channel 0 already holds.
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "Actual Current: " + QuareLia.ComponentModel.EnumExtentions.GetDescription(HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target, 0) + ": " + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;


                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "Actual: " + QuareLia.ComponentModel.EnumExtentions.GetDescription(HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target, 0) + ": " + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;
                        // Only OperationList[0] is used: the operation type is Ratio and the
                        // operation count is set to 1.
                        SignalViewData.OperationList[0].OperationType = SignalViewOperation.Ratio;
                        SignalViewData.NumberOfOperation = 1;

                        // The first curve of the Ifault diagram is drawn as a thick red solid line
                        // of width 3 with no symbols. This assumes CurveList has at least one
                        // entry whenever the diagram exists.
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Ifault];
                        if (graph != null)
                        {                            
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 3;
                            graph.CurveList[0].color = Color.Red;
                        }

                        SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                        SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;
                        SignalViewData.OperationList[0].Signals[0].UnitCoef = "A";
                        SignalViewData.OperationList[0].Signals[1].UnitCoef = "V";
                        // Scales the voltage signal by the ratio of the object's frequency to the
                        // excitation test frequency. Example: an object frequency of 50 with a
                        // test frequency of 25 gives Coef 2. Equal frequencies give 1.
                        SignalViewData.OperationList[0].Signals[1].Coef = TestTemplate.CTtest.TestObject.Frequency_TestObject / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
                        SignalViewData.OperationList[0].AdvancedOperation = true;
                        SignalViewData.OperationList[0].CalculateKneePoint = true;
                        SignalViewData.OperationList[0].ShowPointOfLissajous = true;
                        // This start voltage is 40 % of VMax (VMax 200 gives 80), but the if/else
                        // just below assigns StartVoltage again on both paths, so that later value
                        // is the one in effect.
                        SignalViewData.OperationList[0].StartVoltage = TestTemplate.CTtest.ExcitationTest.VMax * .4;
                        SignalViewData.OperationList[0].AllStateLissajous = true;
                        SignalViewData.OperationList[0].StateNoLissajous = 1;

                        // For the three temperature-related setting classes, current correction is
                        // turned off and StartVoltage is fixed at 100. For every other class,
                        // correction is on and StartVoltage is 0.4 × VMax, so VMax 300 gives 120.
                        if ((TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.ea02_TemperatureRise2ndRes) ||
                            (TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.ea03_Temperature1stRr) ||
                            (TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.ea04_Temperature2ndRr))
                        {
                            //Saturation Curve For Core of CT,CVT, VT
                            SignalViewData.OperationList[0].CurrentCorrection = false;
                            SignalViewData.OperationList[0].StartVoltage = 100;
                        }
                        else
                        {
                            SignalViewData.OperationList[0].CurrentCorrection = true;
                            SignalViewData.OperationList[0].StartVoltage = TestTemplate.CTtest.ExcitationTest.VMax * .4;
                        }
                        // Adds up a count from the enabled options: 3 for demagnetization, 3 for
                        // DC resistance and 5 for the ratio table. StateNoLissajous is then that
                        // count plus 1. Example: demagnetize and ratio table on, DC resistance
                        // off, gives 8 and state 9. All off gives state 1, and all on gives 12.
                        int time=0;
                        if (TestTemplate.CTtest.ExcitationTest.Demagnetize)
                        {
                            time += 3;
                        }
                        if (TestTemplate.CTtest.ExcitationTest.ISRDC)
                        {
                            time += 3;
                        }
                        if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                        {
                            time += 5;
                        }

                        // AllStateLissajous was set to true earlier. This later false is the value
                        // present when UpdateAllOperationForCalculate runs, together with the
                        // state number computed above.
                        SignalViewData.OperationList[0].AllStateLissajous = false;
                        SignalViewData.OperationList[0].StateNoLissajous = time + 1;

                        SignalViewData.ShowOperation = true;
                        SignalViewData.RMS = true;
                        SignalViewData.LiveScroll = true;
                        SignalViewData.HighlightCurrentState = false;
                        SignalViewData.SnapToSpecialValue = false;
                        // The RMS window is one period of the excitation frequency. Example: 50 Hz
                        // gives 0.02 s and 25 Hz gives 0.04 s. The other branches use a fixed 0.02
                        // instead.
                        SignalViewData.PeriodForRMS = 1 / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
                        SignalViewData.AutoAddTime = 0;
                        SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;

                        // Called only after every field of OperationList[0] and SignalViewData has
                        // been set, so the calculation setup reads the final values.
                        UpdateAllOperationForCalculate();

                        // Frame creation for the excitation test is delegated entirely to
                        // InsertCTSaturationState. This case itself makes none of the
                        // hardware-update, FinalTestInfo.Load or OnControllerChanged calls that
                        // the inline-frame branches make.
                        InsertCTSaturationState();
                    } break;
                // DC resistance measured with a voltage source. The hardware block fixes the 150 V
                // range and a limit of 300, whatever the test voltage. It maps voltage channel 0
                // to V1rms and sets up binary input 0 as a 0–5 V analog input.
                case CTTestTypes.Resistance_WithVoltage:
                    {
                        if (TestTemplate.CTtest.Resistance_WithVoltage.DontChangeHardwareSettings == false)
                        {
                            HardwareData.ResetToDefault();
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e00_150V;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.e00_V1rms; ;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.e00_V1rms.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            // The threshold here is 4.0, whereas the other uses of the 0–5 V
                            // analog type in this method set 4.5. Input 0 is also shown as a
                            // contact rather than as analog.
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.0;
                            HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e02_Contact;

                            HardwareData.ShowActualValue = true;
                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }
                        
                        {
                            // The extra braces only limit the scope of graph and fr0. The
                            // validation and signal setup inside them run whether or not the
                            // hardware block ran.
                            ValidationSignalViewData();
                            SaveAndLoadZedGraphs graph;

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Ifault];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_ResistanceWithVoltage];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Main];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            // The secondary-voltage diagram is explicitly hidden for this test,
                            // while the Ifault, resistance-with-voltage and main diagrams are
                            // shown.
                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActSecondaryVoltage];
                            if (graph != null)
                            {
                                graph.Visibility = false;
                            }

                            // The label prefixes are the reverse of the excitation branch. Signal
                            // 0 is "Actual: " with unit V and signal 1 is "Actual Current: " with
                            // unit A, and both are still built from software voltage channel 0.
                            // Both coefficients are 1, and the operation type is Custom.
                            SignalViewData.OperationList[0].Signals[0].Operation_Signal = "Actual: " + QuareLia.ComponentModel.EnumExtentions.GetDescription(HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target, 0) + ": " + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;
                            SignalViewData.OperationList[0].Signals[1].Operation_Signal = "Actual Current: " + QuareLia.ComponentModel.EnumExtentions.GetDescription(HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target, 0) + ": " + HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;
                            SignalViewData.OperationList[0].OperationType = SignalViewOperation.Custom;
                            SignalViewData.NumberOfOperation = 1;
                            SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                            SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;

                            SignalViewData.OperationList[0].Signals[0].UnitCoef = "V";
                            SignalViewData.OperationList[0].Signals[1].UnitCoef = "A";
                            SignalViewData.OperationList[0].Signals[0].Coef = 1;
                            SignalViewData.OperationList[0].Signals[1].Coef = 1;
                            SignalViewData.OperationList[0].CurrentCorrection = false;
                            SignalViewData.OperationList[0].AdvancedOperation = true;
                            // The operation is configured but not shown, and RMS display is off,
                            // so the view shows the raw sampled signals.
                            SignalViewData.ShowOperation = false;
                            SignalViewData.HighlightCurrentState = false;
                            SignalViewData.RMS = false;
                            SignalViewData.AutoAddTime = 0;
                            SignalViewData.PeriodForRMS = 0.02;
                            // Short states use the template's period count, and longer ones use 1.
                            // Example: StateTime 0.5 uses TestObject.NumberOfPeriod, StateTime 1
                            // (inclusive) does too, and StateTime 10 uses 1.
                            if (TestTemplate.CTtest.Resistance_WithVoltage.StateTime <= 1)
                            {
                                SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;
                            }
                            else
                            {
                                SignalViewData.NumberOfPeriod = 1;
                            }
                            UpdateAllOperationForCalculate();
                             
                            // A single frame is created with an empty name and the current
                            // XRioData, HardwareData and GlobalSetting. It is added to TestNear
                            // before InitialFrame receives the test type's description as its
                            // title.
                            _Frame fr0 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                            TestNear.AddFrame(fr0);
                            InitialFrame(fr0, (TestTemplate.CTtest.CTTestType.GetDescription()));

                            fr0.HaveUserHeader = true;
                                            
                            //Main Parameter
                            fr0.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                            fr0.ChangeType(FrameType.Normal);
                            // Va1 outputs Vtest with phase 0 and frequency 0.
                            fr0.FragMain.Va1_Amplitude.Value = TestTemplate.CTtest.Resistance_WithVoltage.Vtest;
                            fr0.FragMain.Va1_Phase.Value = 0;
                            fr0.FragMain.Va1_Frequency.Value = 0;
                            fr0.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.Resistance_WithVoltage.StateTime;

                            // Completes the branch once the frame exists. The hardware change and
                            // input targets are updated, FinalTestInfo is loaded from TestNear and
                            // the fragment data, graph visibility is refreshed, and listeners are
                            // told with the f01_Abstract_InserCTTest change type. Load reads
                            // TestNear, so it must come after AddFrame.
                            UpdateTestHardwareChange();
                            UpdateOldInputTarget();
                            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate,TurnOffRelayForWinding);
                            UpdateGraphVisibility();
                            OnControllerChanged(new OnControllerChangeEventArgs(){ Type = ControllerChangeTypes.f01_Abstract_InserCTTest});
                        }

                    } break;
                // DC resistance measured with an injected current. The hardware block selects the
                // 32 A current range and sets IMax to 32, then maps current channel 0 to the 1 A
                // output with actual-value display on.
                case CTTestTypes.Resistance_WithCurrent:
                    {
                        
                        if (TestTemplate.CTtest.Resistance_WithCurrent.DontChangeHardwareSettings == false)
                        {
                          
                            HardwareData.ResetToDefault();

                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.e03_32A;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.e01_IOutAt1A; ;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.e01_IOutAt1A.GetDescription();
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                            // Picks the binary input used for voltage measurement. 150 mV mode
                            // makes input 0 a 0–5 V analog input with threshold 4.5. 450 mV mode
                            // makes input 0 a 30 V AC input with threshold 30. External mode maps
                            // only the target, label and display of input 9. e02_1000mV has no
                            // case here, so in that mode this switch sets no input.
                            switch (TestTemplate.CTtest.Resistance_WithCurrent.VoltageMeasurmentMode)
                            {
                                case CBResistanceVMM.e00_150mV:
                                    {
                                        //Voltage Mis.
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e02_Contact;

                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                                    } break;
                                case CBResistanceVMM.e01_450mV:
                                    {
                                        //Voltage Mis.
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e02_Contact;

                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e15_30AC;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                                    } break;
                                case CBResistanceVMM.e03_Ext:
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.e11_VoltagePriBin10;
                                        HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.e11_VoltagePriBin10.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.e02_Contact;
                                    } break;
                            }
                            
                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }
                        //xvalidation of signal view. 
                        ValidationSignalViewData();


                        SaveAndLoadZedGraphs graph;

                        // The resistance diagram is shown, and its first curve is drawn as a solid
                        // red line of width 1 with no symbols.
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Resistance];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = Color.Red;

                        }

                        // The I2rms actual-value line, indexed by AnalogCurrentSignals.e06_I2rms,
                        // is drawn as a visible solid green line of width 1.
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].symbolType = SymbolType.None;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].color = Color.Green;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineVisibility = true;
                        
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin1Analog];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        // Both primary-voltage analog diagrams are shown whatever the measuring
                        // mode. After this lookup, graph still holds the Bin10 diagram, so the
                        // green curve styling just below applies only to that diagram.
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin10Analog];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = Color.Green;

                        }

                        // Clears the operation setup: the count is 0, the type is None, the signal
                        // names and units are empty, and both coefficients are 1. This way no
                        // ratio or custom operation from a previous test is computed or shown.
                        SignalViewData.NumberOfOperation = 0;
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                        SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                        SignalViewData.OperationList[0].AdvancedOperation = false;
                        SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                        SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                        SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                        SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                        SignalViewData.OperationList[0].Signals[0].Coef = 1;
                        SignalViewData.OperationList[0].Signals[1].Coef = 1;
                        SignalViewData.HighlightCurrentState = false;
                        SignalViewData.ShowOperation = false;
                        SignalViewData.AutoAddTime = 0;
                        SignalViewData.RMS = false;
                        SignalViewData.LiveScroll = true;
                        SignalViewData.OperationList[0].CurrentCorrection = false;

                        // Unlike the voltage-source resistance branch, the period count here is
                        // taken from the template without any test on the state time.
                        SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;

                        // Frame creation is delegated to InsertCTResistanceWithCurrent. Unlike the
                        // saturation and ratio-table cases, this branch then runs the finishing
                        // sequence itself, so those calls see the frames that method adds.
                        InsertCTResistanceWithCurrent();
                        
                        UpdateTestHardwareChange();
                        UpdateOldInputTarget();
                        FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate,TurnOffRelayForWinding);
                        UpdateGraphVisibility();
                        OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });


                    } break;

                // Ratio and polarity test driven by voltage. It builds five frames inline: a 30 V
                // state, a zero-amplitude state, and three states at half, one and two times
                // Vtest.
                case CTTestTypes.RatioAndPolarity_WithVoltage:
                    {
                        //xHardware/Software setting
                        if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.DontChangeHardwareSettings == false)
                        {
                            HardwareData.ResetToDefault();
                                                        
                            // The range is chosen from twice Vtest, because the last frame outputs
                            // Vtest × 2. Example: Vtest 60 gives 120, which selects 150 V with a
                            // limit of 300. Vtest 100 gives 200, which selects 450 V with a limit
                            // of 600. Vtest 200 gives 400, which selects 1000 V with a limit of
                            // 1000.
                            if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest * 2 <= 150)
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e00_150V;
                                XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            }
                            else if ((TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest * 2 > 150) && (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest * 2 <= 300))
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e02_450V;                            
                                XRioData.XRio.Rio.Device.Limits.VMax = 600;
                            }
                            else
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e03_1000V;                            
                                XRioData.XRio.Rio.Device.Limits.VMax = 1000;
                            }
                            
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.e00_V1rms; ;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.e00_V1rms.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;
                                                      
                             // Same mode-to-input mapping as the current-driven resistance test,
                             // but here e02_1000mV has its own case, using the 188 V AC type with
                             // threshold 188. Every input is shown as analog rather than as a
                             // contact.
                             switch (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.VoltageMeasurmentMode)
                             {
                                    
                                case CBResistanceVMM.e00_150mV:
                                    {
                                        //Voltage Mis.
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                                    } break;
                                case CBResistanceVMM.e01_450mV:
                                    {
                                        //Voltage Mis.
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e15_30AC;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                                    } break;

                                case CBResistanceVMM.e02_1000mV:
                                    {
                                        //Voltage Mis.
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.e03_VoltagePriBin1.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                        HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e13_188AC;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;

                                    } break;
                                case CBResistanceVMM.e03_Ext:
                                    {
                                        HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.e11_VoltagePriBin10;
                                        HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.e11_VoltagePriBin10.GetDescription();
                                        HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                                    } break;
                            }                            
                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }

                        //xvalidation of signal view. 
                        ValidationSignalViewData();


                        SaveAndLoadZedGraphs graph;

                        // The main diagram and the V1rms line are shown in green. Both
                        // primary-voltage analog diagrams are shown as well, and the curve styling
                        // below again applies only to the Bin10 diagram, which is the last one
                        // looked up.
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Main];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].LineVisibility = true;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].symbolType = SymbolType.None;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogVoltageSignals.e00_V1rms].color = Color.Green;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin1Analog];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin10Analog];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = Color.Green;

                        }

                        SignalViewData.NumberOfOperation = 0;
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                        SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                        SignalViewData.OperationList[0].CurrentCorrection = false;
                        // Short states use the template's period count, and states longer than 1
                        // use 5. Example: StateTime 1 uses the template value, and StateTime 3
                        // uses 5.
                        if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime <= 1)
                        {
                            SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;
                        }
                        else
                        {
                            SignalViewData.NumberOfPeriod = 5;
                        }
                        SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                        SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;
                        SignalViewData.OperationList[0].Signals[0].UnitCoef = "V";
                        SignalViewData.OperationList[0].Signals[1].UnitCoef = "V";
                        SignalViewData.OperationList[0].Signals[0].Coef = 1;
                        SignalViewData.OperationList[0].Signals[1].Coef = 1;
                        SignalViewData.OperationList[0].AdvancedOperation = true;
                        SignalViewData.PeriodForRMS = 0.02;
                        SignalViewData.HighlightCurrentState = false;
                        SignalViewData.ShowOperation = false;
                        SignalViewData.AutoAddTime = 0;
                        SignalViewData.RMS = false;

                        //xInsert Frames                                 
                        _Frame fr0 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr0);
                        InitialFrame(fr0, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr0.HaveUserHeader = true;
                        
                        fr0.FragMain.Va1AmplitudeDoub = 30;
                        fr0.FragMain.Va1PhaseDoub = 0;
                        fr0.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                        fr0.FragMain.UpdateRowVisiblity();

                        fr0.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr0.ChangeType(FrameType.Normal);
                        fr0.TriggerSetting.TimeOut.Value = 1;
                        // The disable-relay value is 1 + 2 + 4 + 32 = 39, so bits 0, 1, 2 and 5
                        // are set.
                        fr0.DisableRelay = 1 + 2 + 4 + 32;

                        // The second frame outputs amplitude 0 at the test frequency for
                        // StateTime.
                        _Frame fr01 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr01);
                        InitialFrame(fr01, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr01.HaveUserHeader = true;                        
                        fr01.FragMain.Va1AmplitudeDoub = 0;
                        fr01.FragMain.Va1PhaseDoub = 0;
                        fr01.FragMain.Va1FrequencyDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Ftest;
                        fr01.FragMain.UpdateRowVisiblity();
                        // In easy mode a serial command is chosen from Vtest itself, not from
                        // Vtest × 2 as in the range choice above. Example: Vtest 100 selects the
                        // 150 command even though the output range chosen was 450 V. Vtest 250
                        // gives the 300 command and Vtest 400 gives the 450 command. The command
                        // is written to HardwareData even when the hardware block was skipped.
                        if (TestTemplate.CTtest.TestObject.EasyMode)
                        {
                            if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest <= 150)
                            {
                                HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_150#";
                            }
                            else if ((TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest > 150) && (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest <= 300))
                            {
                                HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_300#";
                            }
                            else
                            {
                                HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_450#";
                            }
                        }

                        fr01.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr01.ChangeType(FrameType.Normal);
                        fr01.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime;

                        // The last three frames step the voltage through half, one and two times
                        // Vtest, all at phase 90 and the test frequency. Example: Vtest 100 gives
                        // 50, 100 and 200. Each frame enables the overcurrent trigger, disables
                        // the overcurrent error, sets the overcurrent value to 10, and times out
                        // after StateTime.
                        _Frame fr1 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr1);
                        InitialFrame(fr1, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr1.HaveUserHeader = true;                        
                        fr1.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest / 2;
                        fr1.FragMain.Va1PhaseDoub = 90;
                        fr1.FragMain.Va1FrequencyDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Ftest;
                        fr1.FragMain.UpdateRowVisiblity();                        

                        //Main Parameter
                        fr1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;                        
                        fr1.TriggerSetting.EnableOvercurrentError = false;
                        fr1.TriggerSetting.EnableOvercurrentTrigger = true;
                        fr1.TriggerSetting.OvercurrentError.Value = 10;                        
                        fr1.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime;


                        _Frame fr2 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr2);
                        InitialFrame(fr2, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr2.HaveUserHeader = true;
                        //Main Parameter                        
                        fr2.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest;
                        fr2.FragMain.Va1PhaseDoub = 90;
                        fr2.FragMain.Va1FrequencyDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Ftest;
                        fr2.FragMain.UpdateRowVisiblity();
                        fr2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr2.TriggerSetting.EnableOvercurrentError = false;
                        fr2.TriggerSetting.EnableOvercurrentTrigger = true;
                        fr2.TriggerSetting.OvercurrentError.Value = 10;
                        fr2.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime;

                        _Frame fr3 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr3);
                        InitialFrame(fr3, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr3.HaveUserHeader = true;
                        //Main Parameter                        
                        fr3.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest * 2;
                        fr3.FragMain.Va1PhaseDoub = 90;
                        fr3.FragMain.Va1FrequencyDoub = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Ftest;
                        fr3.FragMain.UpdateRowVisiblity();
                        //Main Parameter
                        fr3.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;                        
                        fr3.TriggerSetting.EnableOvercurrentError = false;
                        fr3.TriggerSetting.EnableOvercurrentTrigger = true;
                        fr3.TriggerSetting.OvercurrentError.Value = 10;                        
                        fr3.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime;

                        UpdateTestHardwareChange();

                        FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate,TurnOffRelayForWinding);

                        // Passes the index of the last frame in TestNear, which is fr3 just added,
                        // so the ramp and test-info calculation starts from the final state. This
                        // call runs after FinalTestInfo.Load.
                        CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestNear.FrameList.Count - 1, null);

                        UpdateGraphVisibility();
                        OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
                        
                    } break;

                // Ratio and polarity test driven by current. It selects the 100 A current range
                // with an IMax of 128 and maps current channel 0 to the 1 A output.
                case CTTestTypes.RatioAndPolarity_WithCurrent:
                    {
                        //xHardware/Software setting
                        if (TestTemplate.CTtest.RatioAndPolarity_WithCurrent.DontChangeHardwareSettings == false)
                        {
                            HardwareData.ResetToDefault();

                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.e04_100A;
                            XRioData.XRio.Rio.Device.Limits.IMax = 128;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.e01_IOutAt1A; ;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.e01_IOutAt1A.GetDescription();
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                            // With a clamp-on meter, binary input 8 becomes the clamp-meter input,
                            // set to the e19_2mArh type with threshold 20, not reversed, and shown
                            // as analog. With any other ammeter setting, no binary input is mapped
                            // here.
                            if (TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Ampermeter == CTMeaurmentType.e01_ClampOnMeter)
                            {
                                //external clamp meter
                                HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.e35_ClampMeter;
                                HardwareData.BinaryInputConfig.ContactDataList[8].Label = BinaryInputContactTargets.e35_ClampMeter.GetDescription();
                                HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.e19_2mArh;
                                HardwareData.BinaryInputConfig.ContactDataList[8].Threshold = 20;
                                HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                                HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                            }

                            
                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }

                        //xvalidation of signal view. 
                        ValidationSignalViewData();


                        SaveAndLoadZedGraphs graph;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Resistance];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineVisibility = true;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].symbolType = SymbolType.None;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].color = Color.Green;
                        
                        // The clamp-meter diagram is shown only for the clamp-on meter, which
                        // matches the input 8 mapping above.
                        if (TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Ampermeter == CTMeaurmentType.e01_ClampOnMeter)
                        {
                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActCurrentCLAMPMETERBin9Analog];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }
                        }


                        SignalViewData.NumberOfOperation = 0;
                        SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                        SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                        SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                        SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                        SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                        SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                        SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                        SignalViewData.OperationList[0].Signals[0].Coef = 1;
                        SignalViewData.OperationList[0].Signals[1].Coef = 1;
                        SignalViewData.OperationList[0].AdvancedOperation = false;
                        SignalViewData.PeriodForRMS = 0.02;
                        SignalViewData.OperationList[0].CurrentCorrection = false;
                        SignalViewData.ShowOperation = false;
                        SignalViewData.HighlightCurrentState = false;
                        SignalViewData.RMS = false;
                        SignalViewData.AutoAddTime = 0;

                        // Tests of 0.1 or longer use the template's period count, and shorter ones
                        // use 1. Example: TimeTest 0.05 gives 1, and TimeTest 0.1 (inclusive)
                        // gives the template value.
                        if (TestTemplate.CTtest.RatioAndPolarity_WithCurrent.TimeTest >= 0.100)
                        {
                            SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;
                        }
                        else
                        {
                            SignalViewData.NumberOfPeriod = 1;
                        }

                        //xInsert Calssic Data
                        _Frame fr0 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr0);
                        InitialFrame(fr0, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr0.HaveUserHeader = true;
                        fr0.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr0.ChangeType(FrameType.Normal);

                        // In easy mode the serial command for the current ratio test is set once,
                        // whatever ITest is.
                        if (TestTemplate.CTtest.TestObject.EasyMode)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_CURRENT#";
                        }

                        fr0.FragMain.Ia1_Amplitude.Value = 0;
                        fr0.FragMain.Ia1_Phase.Value = 0;
                        fr0.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                        fr0.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithCurrent.TimeTest;
                       

                        _Frame fr1 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr1);
                        InitialFrame(fr1, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr1.HaveUserHeader = true;
                        fr1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr1.ChangeType(FrameType.Normal);
                        //Main Parameter
                        fr1.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ITest;
                        fr1.FragMain.Ia1_Phase.Value = 0;
                        fr1.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                        fr1.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.RatioAndPolarity_WithCurrent.TimeTest;
                        
                        UpdateTestHardwareChange();
                        UpdateOldInputTarget();
                        FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate,TurnOffRelayForWinding);
                        UpdateGraphVisibility();
                        OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
                        
                    } break;
                    
                // Ratio table test. The hardware block fixes the 150 V range with a limit of 300
                // and maps voltage channel 0 to V1rms. It then maps inputs 0 and 1 for the
                // secondary voltages, input 8 for an external current, and input 9 for an external
                // primary voltage.
                case CTTestTypes.RatioTable:
                    {
                        if (TestTemplate.CTtest.RatioTable.DontChangeHardwareSettings == false)
                        {
                            //xHardware/Software setting
                            HardwareData.ResetToDefault();
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.e00_150V;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.e00_V1rms; ;
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.e00_V1rms.GetDescription();
                            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;
                            //Voltage Secondary
                            if ((TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.e02_Analog5V) ||
                                (TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.Wet30v) ||
                                (TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.Wet188v))
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Vsec1";
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.e02_VoltageSec2;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Vsec2";
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                            }
                            if (TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.e02_Analog5V)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 4.5;
                            }
                            else if (TestTemplate.CTtest.RatioTable.SecondaryVoltage == RatioTableSecondaryVoltage.Wet30v)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e15_30AC;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.e15_30AC;
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e13_188AC;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.e13_188AC;
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 188;
                            }

                            if (TestTemplate.CTtest.RatioTable.SecondaryCurrent == RatioTablSecondaryCurrent.e00_Ext)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.e35_ClampMeter;
                                HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Ins";                            
                                HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                            }

                            // With an external primary voltage, input 9 is mapped to
                            // VoltagePriBin10. Otherwise inputs 0 and 1 are set again as 0–5 V
                            // analog inputs with threshold 4.5, which replaces the type picked
                            // above. Example: Wet188v with a non-external primary ends with the
                            // 0–5 V type, threshold 4.5.
                            if (TestTemplate.CTtest.RatioTable.PrimaryVoltage == RatioTablePrimaryVoltage.e01_Ext)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.e11_VoltagePriBin10;
                                HardwareData.BinaryInputConfig.ContactDataList[9].Label = "vpri";
                                HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Vsec1";
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.e02_VoltageSec2;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Vsec2";
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.e01_Analog;

                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;

                                HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 4.5;
                            }
                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }


                        {
                            //xvalidation of signal view. 
                            ValidationSignalViewData();


                            SaveAndLoadZedGraphs graph;

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Main];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            // The Bin1, Bin9 and Bin10 flags control only the visibility of their
                            // diagrams, independently of which inputs the hardware block mapped.
                            // The main and Ifault diagrams are shown unconditionally.
                            if (TestTemplate.CTtest.RatioTable.Bin1)
                            {
                                graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin1Analog];
                                if (graph != null)
                                {
                                    graph.Visibility = true;
                                }
                            }


                            if (TestTemplate.CTtest.RatioTable.Bin9)
                            {
                                graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActCurrentCLAMPMETERBin9Analog];
                                if (graph != null)
                                {
                                    graph.Visibility = true;
                                }
                            }


                            if (TestTemplate.CTtest.RatioTable.Bin10)
                            {
                                graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin10Analog];
                                if (graph != null)
                                {
                                    graph.Visibility = true;
                                }
                            }

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Ifault];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }


                            // No operation is computed (count 0, type None), and both signals are
                            // set to unit V with coefficient 1. The period count comes from the
                            // template, and the RMS window is a fixed 0.02.
                            SignalViewData.NumberOfOperation = 0;
                            SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                            SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                            SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                            SignalViewData.OperationList[0].CurrentCorrection = false;
                            SignalViewData.NumberOfPeriod =  TestTemplate.CTtest.TestObject.NumberOfPeriod;




                            SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                            SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;
                            SignalViewData.OperationList[0].Signals[0].UnitCoef = "V";
                            SignalViewData.OperationList[0].Signals[1].UnitCoef = "V";
                            SignalViewData.OperationList[0].Signals[0].Coef = 1;
                            SignalViewData.OperationList[0].Signals[1].Coef = 1;
                            SignalViewData.OperationList[0].AdvancedOperation = true;
                            SignalViewData.PeriodForRMS = 0.02;
                            SignalViewData.HighlightCurrentState = false;
                            SignalViewData.ShowOperation = false;
                            SignalViewData.AutoAddTime = 0;
                            SignalViewData.RMS = false;
                        }                        

                        // Frame creation is delegated to InsertCTRatioTable. As in the excitation
                        // case, this branch makes none of the finishing calls itself.
                        InsertCTRatioTable();

                        
                    } break;
                // Secondary burden test. The hardware block selects the 32 A current range and
                // sets limits of VMax 132 and IMax 32. Current channel 0 is mapped to the 1 A
                // output, and binary input 0 is used to measure the voltage across the burden.
                case CTTestTypes.SecondaryBurden_WithCurrent:
                    {
                        //xHardware/Software setting
                        if (TestTemplate.CTtest.SecondaryBurden_WithCurrent.DontChangeHardwareSettings == false)
                        {
                            HardwareData.ResetToDefault();

                            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.e03_32A;
                            XRioData.XRio.Rio.Device.Limits.VMax = 132;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.e01_IOutAt1A; ;
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.e01_IOutAt1A.GetDescription();
                            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.e03_VoltagePriBin1;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Meas. Voltage 1";
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.e01_Analog;
                            // Expected voltage is Burden / SecondaryCurrent² × Itest. Example:
                            // Burden 15 and SecondaryCurrent 5 give 0.6, and with Itest 5 that is
                            // 3, which selects the 0–5 V type. Burden 30, SecondaryCurrent 1 and
                            // Itest 1 give 30, which selects the 30 V type (30 is inclusive).
                            // Itest 2 gives 60, which selects the 188 V type. Because Math.Pow
                            // returns a double, a SecondaryCurrent of 0 gives Infinity or NaN, and
                            // both end in the last branch.
                            double volMeas = TestTemplate.CTtest.TestObject.Burden / Math.Pow(TestTemplate.CTtest.TestObject.SecondaryCurrent, 2) * TestTemplate.CTtest.SecondaryBurden_WithCurrent.Itest;

                            // The upper bounds are inclusive here, so exactly 4.5 stays on the 0–5
                            // V type. In the excitation branch, the 4.5 boundary instead moves to
                            // the 30 V type.
                            if (volMeas <= 4.5)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e17_Analog05V;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                            }
                            else if (volMeas > 4.5 && volMeas <= 30)
                            {

                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e15_30AC;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                            }
                            else
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.e13_188AC;
                                HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                            }


                            HardwareData.ShowActualValue = true;

                            UpdateShowActualSignalsInDiagrams();
                            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                        }

                        //xvalidation of signal view. 
                        ValidationSignalViewData();


                        SaveAndLoadZedGraphs graph;
                        // The Bin1 voltage diagram and the resistance diagram are shown, the
                        // latter with a solid red first curve. The I2rms line is drawn green with
                        // width 2, wider than in the other current-driven branches.
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ActVolPriBin1Analog];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Grr_Resistance];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = SymbolType.None;
                            graph.CurveList[0].dashStyle = DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = Color.Red;
                        }

                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].symbolType = SymbolType.None;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineWidth = 2;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].color = Color.Green;
                        SignalViewData.LineItemAnalogActualValue[(int)AnalogCurrentSignals.e06_I2rms].LineVisibility = true;

                        // Resets fewer fields than the other branches. Signal names, units,
                        // coefficients, NumberOfPeriod, PeriodForRMS and AutoAddTime are not
                        // assigned in this branch, so they keep whatever they held after
                        // ValidationSignalViewData.
                        SignalViewData.NumberOfOperation = 0;
                        SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                        SignalViewData.RMS = false;
                        SignalViewData.ShowOperation = false;
                        SignalViewData.HighlightCurrentState = false;
                        SignalViewData.OperationList[0].CurrentCorrection = false;


                        // A single frame injects Itest at phase 0 and the nominal frequency, and
                        // ends after StateTime. In easy mode, the burden serial command is set
                        // before the frame's trigger is finalized.
                        _Frame fr0 = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                        TestNear.AddFrame(fr0);
                        InitialFrame(fr0, (TestTemplate.CTtest.CTTestType.GetDescription()));
                        fr0.HaveUserHeader = true;
                        //Main Parameter
                        fr0.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.SecondaryBurden_WithCurrent.Itest;
                        fr0.FragMain.Ia1_Phase.Value = 0;
                        fr0.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        if (TestTemplate.CTtest.TestObject.EasyMode)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_SECONDARY_BURDEN#";
                        }

                        fr0.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                        fr0.ChangeType(FrameType.Normal);
                        fr0.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.SecondaryBurden_WithCurrent.StateTime;
                        UpdateTestHardwareChange();
                        UpdateOldInputTarget();

                      
                        FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate,TurnOffRelayForWinding);

                        UpdateGraphVisibility();
                        OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
                        
                    } break;                    
            }
            // Runs after whichever case executed, including a type that matched no case, so it
            // always sees the final state of the frames and signal view before the method returns.
            SetMinMAxOfContet();
            return true;         
           
        }
    }
}
