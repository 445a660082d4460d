/*
 * Sets up and starts a sequencer test session on the controller: choosing the test template for
 * the selected instrument test type, wiring hardware channels, preparing the signal and
 * characteristic graph views, and validating state selection before a run. InitialData runs the
 * setup in a fixed order: global settings, then base data, data sources and views, then the
 * template built from XRioData, HardwareData and GlobalSetting. Those three objects are also
 * published into Global.SWS.Settings.InstrumentTestObjectPackage, which the template's test
 * objects then load their XML from. PreStartTest may refuse a start or reset trigger settings of
 * excluded states before StartTest rewinds to the first frame and hands off to the base run.
 */
using LorroVan.General;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Extra;
using QuareLia.Rio;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorroVan.Master;
using ZedGraph;
using Color = System.Drawing.Color;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Runs the full session setup; the steps are ordered so that each one sees the state its
        /// predecessors built, and the template is created only after base.InitialData, data
        /// sources and views exist.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            // Both types are reset to Unknown first, so nothing set below can see values left over
            // from an earlier initialisation.
            Type = ControllerRoomTypes.Unknown;
            TestType = SequencerTestTypes.Unknown;

            // A null argument is replaced by a default instance, so the calls below can read
            // newArgument.GlobalSetting without a null check.
            if (newArgument == null)
                newArgument = new NewArgumentParameters();

            UpdateGlobalSetting(newArgument.GlobalSetting);

            // TestType is copied from the sequencerTestTypes field, not from newArgument, so the
            // test type must already be stored on the controller before this method runs.
            TestType = sequencerTestTypes;

            rctAct = new List<double>();

            base.InitialData(newArgument);

            InitializeDataSources();

            InitTest();

            OnReportBrowseCustomChange();

            InitImpedanceViewCurveList();
            InitSignalViewSaveLoad();
            UpdateShowActualSignalsInDiagrams();

            BilbilakTimeOrange = 0;
            BilbilakTimeGreen = 0;

            stateType = StateType.AllState;

            // A fresh template and report object replace any previous ones on each initialisation,
            // built from the current XRioData, HardwareData and GlobalSetting.
            TestTemplate = new TestTemplates(XRioData, HardwareData, GlobalSetting);
            TestTemplateReport = new TestTemplatesReport();

            // The shared instrument package is updated before the switch, and the switch reads
            // each instrument's test object XML back from that same package.
            Global.SWS.Settings.InstrumentTestObjectPackage.XRioData = XRioData;
            Global.SWS.Settings.InstrumentTestObjectPackage.GlobalSetting = GlobalSetting;
            Global.SWS.Settings.InstrumentTestObjectPackage.HardwareData = HardwareData;

            // Each instrument case sets the template type and copies its test object from the
            // package's XML. CT, CB, CVT, TRANS, RESISTANCE and RTD also load a megger template if
            // the file exists and build a 1000 by 1000 table. Protection and Analyze set only the
            // type, TapChanger also inserts a quick test, and UO_Voltage loads its object but no
            // megger template.
            switch (TestType)
            {
                case SequencerTestTypes.Unknown:
                case SequencerTestTypes.Normal:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.None;

                        break;
                    }


                case SequencerTestTypes.CT:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.CTTest;


                        TestTemplate.CTtest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.CT.GetXml(false));

                        // If the megger template file is missing, the megger part is left as
                        // constructed and no table is created; no error is raised.
                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.CTtest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.CTtest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }
                case SequencerTestTypes.CB:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.CBTest;

                        TestTemplate.CBtest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.CB.GetXml(false));

                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.CBtest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.CBtest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }
                case SequencerTestTypes.CVT:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.CVTTest;

                        TestTemplate.CVTtest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.CVT.GetXml(false));

                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.CVTtest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.CVTtest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }

                case SequencerTestTypes.TRANS:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.TransformerTest;

                        TestTemplate.TransTest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.Transformer.GetXml(false));

                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.TransTest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.TransTest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }
                case SequencerTestTypes.RESISTANCE:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.ResistanceTest;
                        TestTemplate.ResistanceTest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.Resistance.GetXml(false));

                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.ResistanceTest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.ResistanceTest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }
                case SequencerTestTypes.RTD:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.RTDTest;
                        TestTemplate.RTDTest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.RTD.GetXml(false));

                        if (File.Exists(MeggerTemplatePath))
                        {
                            TestTemplate.RTDTest.Megger.LoadXml(Utilities.Load_Zip(MeggerTemplatePath, "", null));
                            TestTemplate.RTDTest.Megger.CreateTable(1000, 1000);
                        }
                        break;
                    }
                case SequencerTestTypes.Protection:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.SampleProtection;
                        break;
                    }
                case SequencerTestTypes.Analyze:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.SampleAnalyze;
                        break;
                    }
                case SequencerTestTypes.TapChanger:
                    {

                        TestTemplate.TemplateType = TestTemplateTypes.SampleTapchanger;
                        InsertQuickTestSVR();

                        break;
                    }
                case SequencerTestTypes.UO_Voltage:
                    {
                        TestTemplate.TemplateType = TestTemplateTypes.UO_VoltageTest;
                        TestTemplate.UOVoltageTest.TestObject.LoadXml(Global.SWS.Settings.InstrumentTestObjectPackage.UOV.GetXml(false));
                        break;
                    }
            }

            // The clone of the main fragment is taken only when no copy exists yet, so repeated
            // initialisation keeps the first snapshot.
            if (OldFrag_Copy == null)
            {
                OldFrag_Copy = (_BaseFrag)CurrentFrame.FragMain.Clone();
            }
            DetailViewSelectedTab = DetailViewTabs.AnalogOut;
            LoadMagneticCursor();
            InitialLissajousLineItem();
            InitialLineItemOrangeAndBlueAndKnee();

            ShowTriggerConditionOnDetailView = false;
            ShowTriggerConditionOnTableView = false;
        }

        /// <summary>
        /// Four outcomes: null and byTemplate gives a clone of the shared sequencer settings; null
        /// and not byTemplate gives new default Sequencer settings; non-null and byTemplate copies
        /// the shared values into the existing object, so other holders of that reference see the
        /// change; non-null and not byTemplate leaves the settings untouched.
        /// </summary>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            if (GlobalSetting == null)
            {
                GlobalSetting = (byTemplate) ?
                Global.SWS.Settings.GlobalSettingsPackage.SequencerGlobalSettings.Clone() as GlobalSetting :
                    new GlobalSetting(ReportAndSettingTypes.Sequencer);
            }
            else if (byTemplate)
            {
                GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.SequencerGlobalSettings);
            }
        }

        /// <summary>
        /// The fault type is stored before the change event fires, so handlers read the new value.
        /// </summary>
        public override void FaultTypeChange(int faultType)
        {
            FaultType = faultType;
            OnFaultTypeChange();
        }

        /// <summary>
        /// Rebuilds derived view state after a load: image paths, the characteristic curve list and
        /// graph visibility, then results and the winding table highlighting.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            base.AfterLoad(forReport);

            ModifyImagePath();
            InitImpedanceViewCurveList();
            UpdateGraphVisibility();

            // Instrument results are recalculated only for a CB test whose results are ready and
            // only when not loading for a report.
            if (IsResultReady && !ForReport && TestType == SequencerTestTypes.CB)
                CalculateTestResultOfInstrument();

            UpdateMeasurementViewResults();

            // Only for manual winding resistance: each row's GoodMin cell is highlighted when its
            // value exceeds GoodMax. For example, GoodMin 5 and GoodMax 3 gives ActiveCaption,
            // while equal values give Control. Every cell in both columns must hold a Content,
            // because the cast result is dereferenced directly.
            if (TestType == SequencerTestTypes.TRANS && TestTemplate.TransTest.TransTestType == TransformerTestTypes.ManualWindingResistance)
            {
                if (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows.Count > 0)
                {
                    for (int ii = 0; ii < TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows.Count; ii++)
                    {

                        if ((TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[ii][colTransWindingDataTable.GoodMin.ToString()] as Content).Value >
                            (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[ii][colTransWindingDataTable.GoodMax.ToString()] as Content).Value)
                        {
                            (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[ii][colTransWindingDataTable.GoodMin.ToString()] as Content).ReadOnlyColor = SystemColors.ActiveCaption;
                        }
                        else
                        {
                            (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[ii][colTransWindingDataTable.GoodMin.ToString()] as Content).ReadOnlyColor = SystemColors.Control;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, so the test does not start, when the base check fails, when a transformer
        /// test of one of three row-based kinds is chosen, or when the chosen state selection is
        /// empty. Otherwise it prepares the excluded states and returns true.
        /// </summary>
        public override bool PreStartTest(SelectModeOfStates selectModeOfStates)
        {
            if (base.PreStartTest(selectModeOfStates))
            {
                // Magnetization and both winding resistance kinds are never started from here; the
                // user is told to pick one row and apply it via the right-click menu instead.
                if (TestType == SequencerTestTypes.TRANS && (TestTemplate.TransTest.TransTestType == TransformerTestTypes.Magnetization ||
                   TestTemplate.TransTest.TransTestType == TransformerTestTypes.ManualWindingResistance ||
                   TestTemplate.TransTest.TransTestType == TransformerTestTypes.BatchWindingResistance))
                {
                    OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "Please select one row, by click on the row header then push apply on right click.", Caption = "Select one tap", MessageBoxButtons = AMPro_MessageBoxButtons.OK, MessageBoxIcon = AMPro_MessageBoxIcon.Warning });
                    return false;
                }

                // For CT excitation the binary over-voltage error is disabled for the single index
                // 2 before the run.
                if (TestType == SequencerTestTypes.CT && TestTemplate.CTtest.CTTestType == CTTestTypes.Excitation)
                {
                    Disable_Error_Binary_OverVoltage(new[] { 2 });
                }

                if (selectModeOfStates != SelectModeOfStates.Normal)
                {
                    // && binds tighter than ||, so this reads as (Selected mode and no selected
                    // frame) or (UnSelected mode and no unselected frame).
                    if (selectModeOfStates == SelectModeOfStates.SelectedStates && TestNear.FrameList.Count(r => r.IsSelected) == 0 || selectModeOfStates == SelectModeOfStates.UnSelectedStates && TestNear.FrameList.Count(r => !r.IsSelected) == 0)
                    {
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "There are no State to start the test; Please check the status of your State selection.", Caption = "Select State", MessageBoxButtons = AMPro_MessageBoxButtons.OK, MessageBoxIcon = AMPro_MessageBoxIcon.Warning });
                        return false;
                    }

                    // Given the guard above, this holds whenever the mode is SelectedStates or
                    // UnSelectedStates; any other non-Normal mode skips the preparation but still
                    // returns true.
                    if (selectModeOfStates == SelectModeOfStates.SelectedStates && TestNear.FrameList.Count(r => r.IsSelected) != 0 ||
                        selectModeOfStates == SelectModeOfStates.UnSelectedStates && TestNear.FrameList.Count(r => !r.IsSelected) != 0)
                    {

                        // Frames left out of the run get their trigger setting cloned into
                        // TriggerSettingCopy and reset to default. For example, in SelectedStates
                        // mode with frames [selected, not, selected], only frame 1 is reset. The
                        // loop runs to FrameCount, so it must not exceed TestNear.FrameList.Count.
                        for (int i = 0; i < FrameCount; i++)
                        {
                            if (selectModeOfStates == SelectModeOfStates.SelectedStates && !TestNear.FrameList[i].IsSelected ||
                                selectModeOfStates == SelectModeOfStates.UnSelectedStates && TestNear.FrameList[i].IsSelected)
                            {
                                TestNear.FrameList[i].TriggerSettingCopy = TestNear.FrameList[i].TriggerSetting.Clone();
                                TestNear.FrameList[i].TriggerSetting.ResetToDefult(true);
                            }
                        }

                        // The final test info is loaded after the resets, so it captures the
                        // default trigger settings of the excluded frames.
                        FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, base.TesterSampleRate, TurnOffRelayForWinding);

                        OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f02_MainForm_Sequencer_RemoveState });
                    }
                }

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// When output is not static and the view is on a later frame, it moves back to frame 0,
        /// reloads the cursor, refreshes visibility and notifies listeners before the base run
        /// begins.
        /// </summary>
        public override void StartTest()
        {
            if (!StaticOutput && CurrentFrameIndex != 0)
            {
                CurrentFrameIndex = 0;
                LoadMagneticCursor();
                UpdateGraphVisibility();
                OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_IndexChangeByStartTest });
            }

            base.StartTest();
        }
        /// <summary>
        /// Creates the magnetic cursor and its three helper lines from the current data objects.
        /// The cursor's line item holds one point from single-element arrays, drawn as a size-12
        /// magenta plus.
        /// </summary>
        protected override void InitCursor()
        {
            MagneticCursor = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCheckLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting);
            MagneticSearchLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting);
            MagneticTempLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting);

            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], Color.Magenta, SymbolType.Plus, 12F, false);
        }
        /// <summary>
        /// Replaces the signal view data with a new instance and validates it, then sets fixed Y
        /// ranges and visibility for two diagrams and visibility only for a third. Missing diagrams
        /// are skipped through the null checks.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            ValidationSignalViewData();

            SaveAndLoadZedGraphs zedGraphData = SignalViewData.ZedgraphData[SignalViewDiagrams.Id1Id2];
            if (zedGraphData != null)
            {
                zedGraphData.Ymin = -98.79596;
                zedGraphData.Ymax = 99.24504;
                zedGraphData.Visibility = true;
            }

            zedGraphData = SignalViewData.ZedgraphData[SignalViewDiagrams.Vr];
            if (zedGraphData != null)
            {
                zedGraphData.Ymin = -1.55563;
                zedGraphData.Ymax = 1.5627;
                zedGraphData.Visibility = true;
            }

            zedGraphData = SignalViewData.ZedgraphData[SignalViewDiagrams.NameBtNo];
            if (zedGraphData != null)
            {
                zedGraphData.Visibility = true;
            }

            // This test reads the sequencerTestTypes field, not TestType, and it applies only to
            // Normal tests.
            if (sequencerTestTypes == SequencerTestTypes.Normal)
            {
                SignalViewData.C4Time = 999;
                SignalViewData.C5Time = -999;
            }
        }

        // ***** rio objest
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            // The room type is set after the base creates the RIO data, and OrderBlocks runs after
            // that.
            base.InitRioObjects(newArgument);

            RioData.RoomRioType = RioTypes.Sequencer;
            RioData.OrderBlocks();
        }
        /// <summary>
        /// Overrides the base hardware mapping for the sequencer. The first three voltage and
        /// current table channels map to V1–V3 and I1–I3, and channels 3–5 are Unknown. Each label
        /// comes from its target's enum description. Both ChannelsForDTBL lists need at least six
        /// entries and the binary output list at least four.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();

            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Normal;
            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Normal;


            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V1;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.V2;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.V3;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Unknown;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Unknown;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Unknown;

            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I1;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.I2;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.I3;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Unknown;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Unknown;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Unknown;

            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V1.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.V2.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.V3.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Unknown.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Unknown.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Unknown.GetDescription();

            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I1.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.I2.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.I3.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Unknown.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Unknown.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Unknown.GetDescription();


            //// ******** Binary In Port 1
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.In1.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.In1;
            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.NONC;

            //// ******** Binary Out Primary Port 1
            HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Out1;
            HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Out2;
            HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Out3;
            HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Out4;
            HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.Out1.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Out2.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Out3.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Out4.GetDescription();

            // These two updates run last so that they see the targets and labels assigned above.
            UpdateOldInputTarget();
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }







        /// <summary>
        /// Rebuilds the characteristic view curve list from scratch: it syncs the view data with
        /// the current frame, sets axis ranges by view type, draws zones and then re-adds hidden
        /// magnetic cursor and line items.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            // The current frame's view data is adopted only when a frame index is set and that
            // frame has data that differs from the present reference. If TestNear is null, the ?.
            // makes the comparison false and the present data is kept.
            if (CharacteristicViewData != null && CurrentFrameIndex != -1)
            {
                if (TestNear?.FrameList[CurrentFrameIndex].CharacteristicViewData != null && CharacteristicViewData != TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData)
                {
                    CharacteristicViewData = TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData;
                }
            }

            base.InitImpedanceViewCurveList();

            // The existing list is cleared rather than replaced, so holders of that list object
            // see it emptied.
            if (GraphCurveList == null)
                GraphCurveList = new CurveList();
            else
                GraphCurveList.Clear();

            // CharacteristicViewData must be non-null here. View types other than the three shown
            // keep their previous axis limits.
            if (CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
            {
                CharacteristicViewXAxisMin = Constants.ZminFormZoom;
                CharacteristicViewXAxisMax = Constants.ZmaxFormZoom;
                CharacteristicViewYAxisMin = Constants.ZminFormZoom;
                CharacteristicViewYAxisMax = Constants.ZmaxFormZoom;
            }
            else if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
            {
                CharacteristicViewXAxisMin = Constants.IdiffBiasMinForZoom;
                CharacteristicViewXAxisMax = Constants.IdiffBiasMaxForZoom;
                CharacteristicViewYAxisMin = Constants.IdiffBiasMinForZoom;
                CharacteristicViewYAxisMax = Constants.IdiffBiasMaxForZoom;
            }
            else if (CharacteristicViewData.Type == CharacteristicViewTypes.Overcurrent)
            {
                CharacteristicViewXAxisMin = Constants.IminOverCurrentForZoom;
                CharacteristicViewXAxisMax = Constants.ImaxOverCurrentForZoom;
                CharacteristicViewYAxisMin = Constants.TMinOvercurrentForZoom;
                CharacteristicViewYAxisMax = Constants.TMaxOvercurrentForZoom;
            }

            DrawZones();

            // The old temporary line is disposed before a new one is built with both ends at the
            // origin, drawn dark grey with no symbols.
            MagneticTempLine?.Dispose();
            MagneticTempLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, TestTypes.Distance);
            MagneticTempLine.LineElement.LineItem.Color = Color.DarkGray;
            MagneticTempLine.LineElement.LineItem.Symbol.Type = SymbolType.None;
            MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            // All magnetic elements start hidden; UpdateGraphVisibility at the end decides what is
            // shown.
            MagneticCursor.IsVisible = MagneticCheckLine.IsVisible = MagneticSearchLine.IsVisible = MagneticTempLine.IsVisible = false;
            MagneticCursor.Z.Value = MagneticCursor.Z.Value;
            MagneticCheckLine.Z.Value = MagneticCheckLine.Z.Value;
            MagneticCheckLine.Length.Value = MagneticCheckLine.Length.Value;
            MagneticSearchLine.Z.Value = MagneticSearchLine.Z.Value;

            // Every magnetic item is added through the anti-alias helper: the cursor, the
            // temporary line, then each of the check and search lines followed by every test point
            // of every one of its TestFolks entries.
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticTempLine.LineElement.LineItem);

            CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.LineElement.LineItem);
            for (int i = 0; i < MagneticCheckLine.TestFolks.Count; i++)
            {
                for (int j = 0; j < MagneticCheckLine.TestFolks[i].TestPointElements.Count; j++)
                {
                    CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.TestFolks[i].TestPointElements[j].LineItem);
                }
            }

            CharacteristicViewCurveListAddAndAntiAlias(MagneticSearchLine.LineElement.LineItem);
            for (int i = 0; i < MagneticSearchLine.TestFolks.Count; i++)
            {
                for (int j = 0; j < MagneticSearchLine.TestFolks[i].TestPointElements.Count; j++)
                {
                    CharacteristicViewCurveListAddAndAntiAlias(MagneticSearchLine.TestFolks[i].TestPointElements[j].LineItem);
                }
            }

            UpdateGraphVisibility();
        }

    }


}
