/*
 * Configures and drives an overcurrent relay test on top of the shared MediumController hooks. The
 * hooks fix the tester wiring (three current outputs, Trip and Start binary inputs, one binary
 * output) and build a three-frame test of prefault, fault and post fault. They also set the
 * signal-view time window, create one shot table and one pickup/dropoff table per fault type, and
 * draw the relay characteristic with the test points. UpdateUnitNameIPickUpList fills the shared
 * UnitNameList and IPickUpValueList, which UpdatePointIPickUp then reads, so UpdateOfValues always
 * runs them in that order. InitDataSourcesAndVariables reads TestNear.FrameList[0], so
 * InitTestNear must already have added the prefault frame.
 */
using System;
using System.Collections.Generic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using QuareLia;
using QuareLia.Extra;
using QuareLia.Rio;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System.Linq;
using System.Data;
using ZedGraph;
using LorroVan.Medium;
using System.Drawing;
using System.IO;
namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        /// <summary>
        /// Calls the base setup first, then overwrites the analog and binary channel mapping with a
        /// fixed overcurrent layout. Every label is taken from the description of the same enum
        /// value written to Target, so a label always matches its target.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            // Must come first, because the assignments below replace whatever the base method set
            // for these channels.
            base.InitHardwareConfiguration();
            ///////////////////////////////////////////////////// For Analog
            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.multiple1A;
            // All six voltage channels get the None target, so this layout drives no voltage
            // output.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.None;
            // Only the first three current channels carry signals (I1, I2, I3); channels 3 to 5
            // are set to None.
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I1;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.I2;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.I3;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.None;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.None;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.None;
            // Labels mirror the targets set above, channel by channel; changing a target without
            // its label leaves the two out of step.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I1.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.I2.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.I3.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.None.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.None.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.None.GetDescription();
            ///////////////////////////////////////////////// For Binary
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Trip.GetDescription();
            // Binary input 0 is the Trip contact and input 1 the Start contact, both normally
            // open; InitSignalViewSaveLoad titles signals 0 and 1 the same way.
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trip;
            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.NormallyOpen;
            HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Start_1a.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start_1a;
            HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.NormallyOpen;
            // Only binary output 0 is mapped (BinOut1); outputs 1 to 3 are marked Not_Used.
            HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.BinOut1;
            HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.BinOut1.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            // Runs last so it works on the finished target mapping above.
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }
        /// <summary>
        /// Marks the RIO data as an overcurrent room, orders its blocks, and draws the overcurrent
        /// graphic with a directional angle of 0. AfterLoad later redraws it with the cursor's real
        /// angle.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);
            RioData.RoomRioType = RioTypes.Overcurrent;
            RioData.OrderBlocks();
            RioData.Overcurrent.UpdateGraphic(0);
        }
        /// <summary>
        /// Builds the test sequence as three frames, added to TestNear in this order: Prefault with
        /// a 1 timeout, Fault with a 6 timeout or a binary trigger, and Post Fault with a 0.5
        /// timeout. The Fault frame holds its main frag plus two extra frags created with false.
        /// After the frames exist, the magnetic cursor's test info and FinalTestInfo are both
        /// loaded from TestNear.
        /// </summary>
        protected override void InitTestNear()
        {
            // Set before any frame is built; the Fault frame is the second frame added below.
            triggerOnIndexOfPickupTrip = 1;

            TestNear.HavePreFault = true;

            //////////////////////////////Prefault/////////////////////////////////
            _Frame framePre_Fault = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(framePre_Fault);

            // Each frame gets its main frag right after the frame itself is added to TestNear.
            _BaseFrag baseFragPre = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            framePre_Fault.AddFrag(baseFragPre);

            // The prefault state ends on its timeout alone; no binary input can end it early.
            framePre_Fault.TriggerSetting.TimeOut.Value = 1;
            framePre_Fault.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;

            // فقط فرکانس را بر روی فرکانس نامی قرار میدهیم
            SetFerquencyAndAmplitudeToNominalValue(baseFragPre, RioData.Device.NominalValues.FNom);

            //////////////////////////////Fault/////////////////////////////////
            _Frame frameFault = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(frameFault);

            _BaseFrag baseFragFault = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            // Only the fault frag is switched to the IN analog output mode; the prefault and
            // post-fault frags keep their default mode.
            baseFragFault.AnalogeOutputMode = AnalogOutputModes.IN;
            frameFault.AddFrag(baseFragFault);


            // The fault state ends on whichever comes first: the 6 timeout or the binary input
            // that matches condition 0. After that trigger, it waits for a delay linked to the
            // circuit-breaker trip time in the XRIO data.
            frameFault.TriggerSetting.TimeOut.Value = 6;
            frameFault.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            // Only condition slot 0 is written here; any other slots keep the values they were
            // created with.
            frameFault.TriggerSetting.Conditions[0] = TriggerConditions._01;
            frameFault.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", 1, 0);

            //////////////////////////// for Vlimit ///////////
            baseFragFault.VLimitFrag.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1.2, 0);
            baseFragFault.UpdateValue(null, false);
            ////////////////////////////////////////////////// end of Vlimit

            for (int i = 0; i < VectorViewData.Count; i++)
            {
                for (int k = 0; k < VectorViewData[i].Count; k++)
                {
                    // Every entry of every vector view gets a very small non-zero voltage and
                    // impedance (1e-7) and an amplitude of 1. Each also gets its overcurrent and
                    // directional-angle menus turned on.
                    VectorViewData[i][k].txt_V = 0.0000001;
                    VectorViewData[i][k].txt_A = 1;
                    VectorViewData[i][k].txt_Ohm = 0.0000001;

                    VectorViewData[i][k].Menue_OverCurrent = true;
                    VectorViewData[i][k].Menue_AngleForDirectional = true;
                }
            }
            // Runs after the vector view loop, on the same fault frag as above.
            SetFerquencyAndAmplitudeToNominalValue(baseFragFault, RioData.Device.NominalValues.FNom);

            // Both extra frags are created with false and added to the Fault frame, not to a frame
            // of their own. After this the Fault frame holds three frags.
            _BaseFrag baseFragPostFault1 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            frameFault.AddFrag(baseFragPostFault1);

            _BaseFrag baseFragPostFault2 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            frameFault.AddFrag(baseFragPostFault2);
            //////////////////////////////Post Fault/////////////////////////////////
            _Frame framePost_Fault = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(framePost_Fault);

            _BaseFrag baseFragPost = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            framePost_Fault.AddFrag(baseFragPost);

            // The post-fault state ends on its 0.5 timeout alone. As in the prefault frame, only
            // the frequency is set to the nominal value.
            framePost_Fault.TriggerSetting.TimeOut.Value = 0.5;
            framePost_Fault.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;

            // فقط فرکانس را بر روی فرکانس نامی قرار میدهیم
            SetFerquencyAndAmplitudeToNominalValue(baseFragPost, RioData.Device.NominalValues.FNom);

            ////////////////////

            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            ////////////////////////
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.Overcurrent, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }
        /// <summary>
        /// Creates a new signal-view store, validates it, then sets a fixed time window and cursor
        /// set. It makes the Ia analog diagram and the digital diagram visible, and names the first
        /// two recorded signals Trip and Start.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);

            ValidationSignalViewData();

            // The window runs from -1 to 6.5, which covers the fault frame's 6 timeout.
            SignalViewData.Tmin = -1;
            SignalViewData.Tmax = 6.5;
            SignalViewData.C1Time = -1;
            SignalViewData.C2Time = 6.5;
            SignalViewData.C3Time = -1;
            // The derived cursor values follow from the three above: C4 = 6.5 - (-1) = 7.5, C5 =
            // -1 - 6.5 = -7.5, and C6 = -1 - (-1) = 0.
            SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;

            SaveAndLoadZedGraphs diagram;

            // Each diagram is changed only when the lookup returns non-null.
            diagram = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa];
            if (diagram != null)
            {
                // The Y range is set almost symmetric, from -0.0055 to 0.00552.
                diagram.Ymin = -0.0055;
                diagram.Ymax = 0.00552;
                diagram.Visibility = true;
            }

            diagram = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital];
            if (diagram != null)
            {
                diagram.Visibility = true;
            }

            // Every signal title is first reset to "Not Used". Only indices 0 and 1 are then
            // renamed, so the list must hold at least two entries.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            }
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }
        /// <summary>
        /// Runs the base setup, then sets format types and defaults for this room's values. It
        /// builds one pickup/dropoff table and one shot table per fault type, fills one
        /// manual-selection flag per fault type, sets the selection indices to -1, and fills a
        /// fixed 15-entry list.
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            base.InitDataSourcesAndVariables();
            ///////////////////////// FormatType
            AbsoluteSearchResolution.FormatType = FormatTypes.Current;
            RelativeSearchResolution.FormatType = FormatTypes.Percent;
            SearchInterval.FormatType = FormatTypes.Current;
            SearchInterval.Value = 0.2;
            ILoadAmplitude.FormatType = FormatTypes.Current;
            /////////////////////////

            DCDelay.Value = 0.1;
            // Both voltages come from the main frag of the first frame, the prefault frame. For
            // example, with Vnom = 100, VoltageLN = 50 and VoltageLL = 100 * 1.732 / 2 ≈ 86.6.
            VoltageLN.Value = TestNear.FrameList[0].FragMain.Vnom / 2;
            VoltageLL.Value = TestNear.FrameList[0].FragMain.Vnom * Constants.Sqrt3 / 2;
            MaxFaultTimeAbs.Value = 6.0;
            MaxFaultTimeRel_AddPercentOfTNom.Value = 0.05;
            MaxFaultTimeRel_AddAbsolute.Value = 1;
            MaxFaultTimeRel_NoTripTime.Value = 10;
            DCDecayAmplitiude_AddSignal.Value = 15;
            DCDecayPhase_AddSignal.Value = 5;
            Amplitude_AddSignal.Value = 10;
            Phase_AddSignal.Value = 0;
            ////////////////////////
            DtblPD = new List<DataTable>();
            // Tables are named DTBLPD0, DTBLPD1, and so on, one per fault type, so
            // DtblPD[FaultType] is valid for every fault type from 0 to FaultTypeCount - 1.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                DtblPD.Add(new DataTable("DTBLPD" + i.ToString()));
            }
            for (int i = 0; i < DtblPD.Count; i++)
            {
                DataTable dtbl = DtblPD[i];
                // Column order matters: SavePDPrimitives relies on column index 2 being
                // colTargetType. The colObject column holds the OvercurrentPickupDropoff that
                // later code casts back out.
                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));

                dtbl.Columns.Add(OvercurrentPDTableColumns.colTargetType.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colITest.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colAngle.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colDTPickup.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colDTDropoff.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colDVar.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colStart.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colEndPickup.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentPDTableColumns.colEndDropoff.ToString(), typeof(object));

                dtbl.Columns.Add(MutualPDTableColumns.colPickUpAct.ToString(), typeof(object));
                dtbl.Columns.Add(MutualPDTableColumns.colDropOffAct.ToString(), typeof(object));
                dtbl.Columns.Add(MutualPDTableColumns.colRatioPickUpDropOff.ToString(), typeof(object));
                dtbl.Columns.Add(MutualPDTableColumns.colResetRatio.ToString(), typeof(object));
                dtbl.Columns.Add(MutualPDTableColumns.colErrorPickUpAct.ToString(), typeof(object));
                dtbl.Columns.Add(MutualPDTableColumns.colErrorDropOffAct.ToString(), typeof(object));

                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));

                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }

            // Shot tables follow the same per-fault-type pattern, named DTBLShot0 and onward.
            DtblShot = new List<DataTable>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                DtblShot.Add(new DataTable("DTBLShot" + i.ToString()));
            }

            foreach (var dtbl in DtblShot)
            {
                // The column order gives the indices SaveShotPrimitives relies on: 4 is
                // colIsRelative and 6 is colUnit. colIsRelative is typed string because its text
                // is compared with "Yes".
                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));

                dtbl.Columns.Add(OvercurrentShotTableColumns.colITest.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentShotTableColumns.colAngle.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentShotTableColumns.colIsRelative.ToString(), typeof(string));
                dtbl.Columns.Add(OvercurrentShotTableColumns.colFactor.ToString(), typeof(object));
                dtbl.Columns.Add(OvercurrentShotTableColumns.colUnit.ToString(), typeof(object));

                dtbl.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotTableColumns.colDev.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotTableColumns.colDev_Sec.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotTableColumns.colTMin.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotTableColumns.colTMax.ToString(), typeof(object));

                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                dtbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }

            // One flag per fault type, all starting as false.
            SequenceFaultTypeManualSelection = new List<bool>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                SequenceFaultTypeManualSelection.Add(false);
            }

            PreFaultCurrentAmplitudeIsFixedCurrent = true;
            PreFaultCurrentAngleIsFixedAngle = true;

            SpacekeyIsActive = false;

            MaxFaultTimeType = MaxFaultTimeTypes.Absolute_Relative;

            // Runs before UpdateLinks, so the limits are set before the linked values are
            // refreshed.
            SetMinMaxOfContet();

            UpdateLinks();
            //////
            ShotSelectedIndex = -1;
            // All five selection indices start at -1. The Save*Primitives methods use them as row
            // indices, so a real row must be selected before those run.
            PDSelectedIndex = -1;
            CheckSelectedIndex = -1;
            SearchSelectedIndex = -1;
            StabilitySelectedIndex = -1;

            // A fixed list of 15 entries. Indices 8 and 9 hold 75, indices 11 and 13 hold 1, and
            // all the others hold 0.
            AddfaultTypeAndAngle = new List<double>();
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(75);
            AddfaultTypeAndAngle.Add(75);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(1);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(1);
            AddfaultTypeAndAngle.Add(0);
            //////
        }
        /// <summary>
        /// Refreshes every linked value on this controller through Utilities.UpdateValueByLink,
        /// with null as the second argument.
        /// </summary>
        protected override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this, null);
        }
        /// <summary>
        /// The pickup lists and point values are rebuilt before the base refresh runs, so the base
        /// refresh sees the updated values.
        /// </summary>
        protected override void RefreshAllAfterHardwareConfigChange()
        {
            UpdateOfValues();
            base.RefreshAllAfterHardwareConfigChange();
        }
        /// <summary>
        /// Same order as after a hardware change: rebuild the pickup data, then run the base
        /// refresh.
        /// </summary>
        public override void RefreshAll()
        {
            UpdateOfValues();
            base.RefreshAll();
        }
        /// <summary>
        /// The lists must be rebuilt first, because UpdateIPickUp looks up every point's unit name
        /// in them.
        /// </summary>
        public override void UpdateOfValues()
        {
            UpdateUnitNameIPickUpList();
            UpdateIPickUp();
        }
        /// <summary>
        /// Writes an edited shot-table cell back to the test point stored in colObject of the
        /// selected row of the current fault type. Column 4 sets IPickUpRelative to true only when
        /// the cell text is exactly "Yes". Column 6 copies the unit name, then recomputes the
        /// pickup current from it. Any other column is ignored.
        /// </summary>
        protected override void SaveShotPrimitives(int colIndex)
        {
            if (colIndex == 4)
            {
                DataRow drv = DtblShot[FaultType].Rows[ShotSelectedIndex];
                (drv[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as OvercurrentTestPointElement).IPickUpRelative = (drv[OvercurrentShotTableColumns.colIsRelative.ToString()].ToString() == "Yes");
            }
            else if(colIndex == 6)
            {
                DataRow drv = DtblShot[FaultType].Rows[ShotSelectedIndex];
                ((OvercurrentTestPointElement)drv[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).UnitName = drv[OvercurrentShotTableColumns.colUnit.ToString()].ToString();
                UpdatePointIPickUp((OvercurrentTestPointElement)drv[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
            }
        }
        /// <summary>
        /// Only column 2 (colTargetType) is written back. The cell value is cast straight to
        /// PDTargetTypes and stored on the row's pickup/dropoff object.
        /// </summary>
        protected override void SavePDPrimitives(int colIndex)
        {
            if (colIndex == 2)
            {
                DataRow drv = DtblPD[FaultType].Rows[PDSelectedIndex];
                (drv[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as OvercurrentPickupDropoff).TargetType = (PDTargetTypes)drv[OvercurrentPDTableColumns.colTargetType.ToString()];
            }
        }
        /// <summary>
        /// Refreshes the pickup current of the magnetic cursor first, then of every shot row in
        /// every fault type. Each unit name is written back to the colUnit cell, because
        /// UpdatePointIPickUp may have replaced an unknown name with the first list entry.
        /// </summary>
        void UpdateIPickUp()
        {
            UpdatePointIPickUp(MagneticCursor);
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int k = 0; k < DtblShot[i].Rows.Count; k++)
                {
                    UpdatePointIPickUp((OvercurrentTestPointElement)DtblShot[i].Rows[k][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
                    DtblShot[i].Rows[k][OvercurrentShotTableColumns.colUnit.ToString()] = ((OvercurrentTestPointElement)DtblShot[i].Rows[k][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).UnitName;
                }
            }
        }
        /// <summary>
        /// Points whose FaultType is -1 are left untouched. Otherwise the point's unit name is
        /// looked up in that fault type's list, and IPickUp is taken from the value at the same
        /// index. If the name is missing, the point falls back to index 0 ("Inom") and gets INom.
        /// For example, with the names ["Inom", "I&gt;"], the unit "I&gt;&gt;" becomes "Inom".
        /// </summary>
        public void UpdatePointIPickUp(OvercurrentTestPointElement dtpe)
        {
            if (dtpe.FaultType != -1)
            {
                int index = UnitNameList[dtpe.FaultType].IndexOf(dtpe.UnitName);
                if (index == -1)
                {
                    index = 0;
                    dtpe.UnitName = UnitNameList[dtpe.FaultType][index];
                    // On the fallback path, a relative point has its flag cleared while IPickUp is
                    // assigned and set back afterwards, so the assignment happens with the flag
                    // off. The found-name path assigns without this toggle.
                    if (dtpe.IPickUpRelative)
                    {
                        dtpe.IPickUpRelative = false;
                        dtpe.IPickUp = IPickUpValueList[dtpe.FaultType][index];
                        dtpe.IPickUpRelative = true;
                    }
                    else
                    {
                        dtpe.IPickUp = IPickUpValueList[dtpe.FaultType][index];
                    }
                }
                else
                {
                    dtpe.IPickUp = IPickUpValueList[dtpe.FaultType][index];
                }
            }
        }
        /// <summary>
        /// Rebuilds both lists from scratch on every call. Every fault type gets the same content:
        /// "Inom" with the nominal current at index 0, then each enabled overcurrent element whose
        /// NomVal is not -1. Names and values are added in pairs, so index k of one list matches
        /// index k of the other.
        /// </summary>
        void UpdateUnitNameIPickUpList()
        {
            UnitNameList = new List<List<string>>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                UnitNameList.Add(new List<string>() { "Inom" });
            }
            ////////////////
            IPickUpValueList = new List<List<double>>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                IPickUpValueList.Add(new List<double>() { RioData.Device.NominalValues.INom });
            }
            //////
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int k = 0; k < RioData.Overcurrent.OvercurrentElements.Count(CollectionIndexerOption.OnlyEnabledItems); k++)
                {
                    // The element's pickup is stored as a multiple of the nominal current. For
                    // example, NomVal 1.5 with INom 5 gives 7.5.
                    double ipick = RioData.Overcurrent.OvercurrentElements[k, CollectionIndexerOption.OnlyEnabledItems].IPickUp.NomVal * RioData.Device.NominalValues.INom;
                    // This comparison is against the raw NomVal, so an element whose pickup is
                    // unset (-1) is left out.
                    if (RioData.Overcurrent.OvercurrentElements[k, CollectionIndexerOption.OnlyEnabledItems].IPickUp.NomVal != -1)
                    {
                        // Only enabled elements are walked, because both the count and the indexer
                        // use OnlyEnabledItems.
                        UnitNameList[i].Add(RioData.Overcurrent.OvercurrentElements[k, CollectionIndexerOption.OnlyEnabledItems].ElementName);
                        IPickUpValueList[i].Add(ipick);
                    }
                }
            }
        }
        /// <summary>
        /// Turns off the polar grid, switches the characteristic view to overcurrent, and redraws
        /// the overcurrent graphic at the cursor's directional angle. All of this happens before
        /// the base AfterLoad runs.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            CharacteristicViewData.ImpShow_Grid_PolarGrid = false;
            CharacteristicViewData.Type = CharacteristicViewTypes.Overcurrent;
            RioData.Overcurrent.UpdateGraphic(MagneticCursor.DirectionalAngle.Value);
            base.AfterLoad(forReport);
        }
        /// <summary>
        /// Runs the base setup and refreshes the active elements, then sets the axis limits from
        /// the overcurrent zoom constants and starts new, empty curve lists. It adds the curve of
        /// every shot point and both curves of every pickup/dropoff row, then the cursor and
        /// PickUpDropOff curves. UpdateCurveAlways finally adds the characteristic itself.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();

            RioData.Overcurrent.UpdateActiveElements();

            CharacteristicViewXAxisMin = Constants.IminOverCurrentForZoom;
            CharacteristicViewXAxisMax = Constants.ImaxOverCurrentForZoom;

            CharacteristicViewYAxisMin = Constants.TMinOvercurrentForZoom;
            CharacteristicViewYAxisMax = Constants.TMaxOvercurrentForZoom;

            // Both lists are replaced here, so the removal loop in the UpdateCurveAlways call
            // below finds no old characteristic curves.
            CharacteristicCurveList = new List<LineItem>();
            GraphCurveList = new CurveList();

            for (int j = 0; j < FaultTypeCount; j++)
            {
                for (int i = 0; i < DtblShot[j].Rows.Count; i++)
                {
                    OvercurrentTestPointElement dtpe = (OvercurrentTestPointElement)DtblShot[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    var curve = dtpe.LineItem;
                    CharacteristicViewCurveListAddAndAntiAlias(curve);
                }
            }

            for (int j = 0; j < FaultTypeCount; j++)
            {
                for (int i = 0; i < DtblPD[j].Rows.Count; i++)
                {
                    // Each pickup/dropoff row contributes two curves, LineItem and LineItem2.
                    OvercurrentPickupDropoff dtpe = (OvercurrentPickupDropoff)DtblPD[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    var curve = dtpe.LineItem;
                    CharacteristicViewCurveListAddAndAntiAlias(curve);
                    var curve2 = dtpe.LineItem2;
                    CharacteristicViewCurveListAddAndAntiAlias(curve2);
                }
            }

            {
                var curve = MagneticCursor.LineItem;
                CharacteristicViewCurveListAddAndAntiAlias(curve);
            }

            {
                var curve = PickUpDropOff.LineItem;
                CharacteristicViewCurveListAddAndAntiAlias(curve);
                var curve2 = PickUpDropOff.LineItem2;
                CharacteristicViewCurveListAddAndAntiAlias(curve2);
            }


            UpdateCurveAlways();
        }
        /// <summary>
        /// Redraws only the characteristic and tolerance curves; the test-point curves stay as they
        /// are.
        /// </summary>
        public override void UpdateCurves()
        {
            UpdateCurveAlways();
        }
        /// <summary>
        /// Clears the points of each curve in CharacteristicCurveList and removes it from the
        /// graph. It then regenerates the characteristic for the cursor's fault type and angle over
        /// the view's current range. The tolerance fill is added only when the upper tolerance line
        /// has points, and each main curve is always added.
        /// </summary>
        void UpdateCurveAlways()
        {
            for (int i = 0; i < CharacteristicCurveList.Count; i++)
            {
                CharacteristicCurveList[i].Clear();
                GraphCurveList.Remove(CharacteristicCurveList[i]);
            }

            // When ForReport is set and the cursor's FaultType is -1, L1 is drawn. In every other
            // case the cursor's value is cast directly.
            GraphicData.Essential.FaultType = (ForReport && MagneticCursor.FaultType == -1) ? OvercurrentFaultTypes.L1 : (OvercurrentFaultTypes)MagneticCursor.FaultType;
            GraphicData.Essential.Angle = MagneticCursor.DirectionalAngle.Value;
            // The characteristic is generated over the view's current X range, so it follows the
            // present zoom rather than the fixed axis limits.
            GraphicData.IMin = CharacteristicViewData.ImpXmin;
            GraphicData.IMax = CharacteristicViewData.ImpXmax;
            RioData.Overcurrent.GenerateGraphic(GraphicData);
            // The fill is added before the main curves and, like them, with -1 as the second
            // argument.
            if (GraphicData.UpperToleranceLineItem.NPts > 0)
            {
                CharacteristicViewCurveListAddAndAntiAlias(GraphicData.ToleranceFill, -1);
                CharacteristicCurveList.Add(GraphicData.ToleranceFill);
            }
            for (int i = 0; i < GraphicData.MainCurve.Count; i++)
            {
                CharacteristicViewCurveListAddAndAntiAlias(GraphicData.MainCurve[i], -1);
                CharacteristicCurveList.Add(GraphicData.MainCurve[i]);
            }
            //////////////////////////////////////////////////////////////////////////////
            UpdateGraphVisibility();
        }
    }
}
