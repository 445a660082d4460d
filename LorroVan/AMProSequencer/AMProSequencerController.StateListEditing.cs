/*
 * Edits the sequencer's list of test states and keeps three lists index-aligned: the frames in
 * TestNear.FrameList, the computed FrameInfo entries in FinalTestInfo.FrameInfoList, and the rows
 * of DtblLevelAssessment. Every add, insert or paste follows the same order. It creates a frame,
 * gives it a base frag, inserts a FrameInfo at the same index, fills or copies the frame,
 * recalculates that index, renames the headers and only then adds the assessment row.
 * CalculateTestInfoByFrameIndexAndExtraDataForRamps clears and reloads FinalTestInfo.FrameInfoList
 * at its index, so the FrameInfo must already be in place when it runs. The rest covers
 * hardware-change propagation, clearing results, fault-distance lists, Comtrade import, frame
 * defaults and the quick-test change packet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LorroVan.General;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using LorroVan.Master;
namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Runs after a hardware configuration change. It refreshes every frame's main frag, then
        /// strips inactive binary outputs from all frames. It snapshots the binary input targets
        /// and recomputes test info for every frame, but never calls UpdateGraphVisibility itself.
        /// </summary>
        void UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility()
        {
            UpdateTestHardwareChange();
            for (int i = 0; i < FrameCount; i++)
            {
                TestNear.FrameList[i].FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.HardwareChange);
            }
            // For each output disabled in the hardware config, every frame's copy of that contact
            // becomes open circuit. Its four change-state values are set to 0 and its trigger and
            // toggle text to empty, the same values SetFrameDefaultValues uses.
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (HardwareData.BinaryOutputConfig.ContactDataList[i].Active == false)
                {
                    for (int j = 0; j < FrameCount; j++)
                    {

                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].Status = BinaryOutputContactStatus.OpenCircuit;
                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].ChangeState1.Value = 0;
                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].ChangeState2.Value = 0;
                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].ChangeState3.Value = 0;
                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].ChangeState4.Value = 0;

                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].InputTriger = "";
                        TestNear.FrameList[j].BinOutConfig.BinaryOutputContacts[i].Toggle = "";

                    }
                }
            }
            // The input target snapshot is taken only after UpdateTestHardwareChange has run, so
            // it records the targets of the new configuration.
            UpdateOldInputTarget();
            for (int i = 0; i < FrameCount; i++)
            {
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(i);
            }
        }
        /// <summary>
        /// Clears results only when all of these hold: the test has exactly one frame, that frame
        /// is a Quick frame, RoomState is one of the two listed states, and the frame asks for
        /// clearing after an edit. Listeners are notified only when a clear happened.
        /// </summary>
        public void ClearResultForQuick()
        {
            if (FrameCount == 1 && CurrentFrame.Type == FrameType.Quick)
            {
                if (RoomState == StartStopClearStates._101 || RoomState == StartStopClearStates._001)
                {
                    if (CurrentFrame.ClearTestAfterStartEdit)
                    {
                        ClearResult();
                        OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_Sequencer_ClearTestResult });
                    }
                }
            }
        }
        /// <summary>
        /// Resets the quick-test step to -1 and restores each frame's trigger setting from any
        /// saved copy. It reloads FinalTestInfo only if at least one copy was restored, then resets
        /// the selected instrument row and the excitation-test turn count before the base clear
        /// runs.
        /// </summary>
        public override bool ClearResult()
        {
            TestTemplate.QuickTest.IntStep = -1;
            bool doLoadFinalInfo = false;
            for (int i = 0; i < FrameCount; i++)
            {
                // The saved copy is disposed and set to null after restoring, so a second
                // ClearResult finds nothing, restores nothing and skips the FinalTestInfo reload.
                if (TestNear.FrameList[i].TriggerSettingCopy != null)
                {
                    TestNear.FrameList[i].TriggerSetting.Copy(TestNear.FrameList[i].TriggerSettingCopy);
                    TestNear.FrameList[i].TriggerSettingCopy.Dispose();
                    TestNear.FrameList[i].TriggerSettingCopy = null;
                    doLoadFinalInfo = true;
                }
            }
            if (doLoadFinalInfo)
            {
                FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData,TesterSampleRate,TurnOffRelayForWinding);
            }

            CurrentRowIndexOfSelectedInstrumentRows = -1;
            TestTemplate.CTtest.ExcitationTest.NTurn = 0;
            return base.ClearResult();
        }

        /// <summary>
        /// Builds the change packet for one frame and parks it in the Glb_ fields for later
        /// sending. The FrameInfo is built from CurrentFrameIndex. The frame argument only supplies
        /// the short-circuit contacts and receives the packet in its ChangeFrameInfoes list.
        /// </summary>
        public void SendChangedFrame(QuareLia.DataManager._Frame frame, int frameNumber, bool isBinaryOut, bool sendZero)
        {

            Block_Quick_Stuff = BlockQuickTypes.FromTestAsistant;
            BeforeSendQuickPacket = SendQuickAndAnswer.BeforeSend;
            FrameInfo frameInfo = new FrameInfo(FinalTestInfo.FrameInfoList[CurrentFrameIndex]);
            // With sendZero, rows 0–2 and columns 0–9 of the first frag's Table and TableOutput
            // are zeroed before the packet is taken.
            if (sendZero)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        frameInfo.FragInfoList[0].Table[i][j] = 0;
                        frameInfo.FragInfoList[0].TableOutput[i][j] = 0;
                    }
                }
            }
            // Bit value 16 marks a binary-output change on top of the contact bits. For example,
            // ShortCircuitContacts of 5 with isBinaryOut gives 21.
            frameInfo.FragInfoList[0].Bin = frame.BinOutConfig.ShortCircuitContacts;
            if (isBinaryOut)
            {
                frameInfo.FragInfoList[0].Bin += 16;
            }
            FrameInfo changeFrameInfo = frameInfo.SubFragList(0, 10);
            frame.ChangeFrameInfoes.Add(changeFrameInfo);
            Glb_changeFrameInfo = changeFrameInfo;
            // The stored count comes from the full frameInfo, not from the sub-list taken from
            // frags 0 to 10.
            Glb_frameInfo_count = frameInfo.FragInfoList.Count;
            Glb_frameNumber = frameNumber;
        }
        /// <summary>
        /// Recomputes one frame's entry in FinalTestInfo. Step ramps first get their ramp, XRio
        /// links and step count recalculated, passing the optional content c through, and the delta
        /// frag's read-only cells are synced to the main frag. Continuous ramps get their delta
        /// recalculated, and all other types go straight to the reload. The index must already
        /// exist in both TestNear.FrameList and FinalTestInfo.FrameInfoList.
        /// </summary>
        public void CalculateTestInfoByFrameIndexAndExtraDataForRamps(int calculatedIndex,Content c=null)
        {
            if (TestNear.FrameList[calculatedIndex].Type == FrameType.StepRamp)
            {
                TestNear.FrameList[calculatedIndex].CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(c);
                TestNear.FrameList[calculatedIndex].FragDelta.UpdateRampCellReadonly(TestNear.FrameList[calculatedIndex].FragMain);
            }
            else if (TestNear.FrameList[calculatedIndex].Type == FrameType.ContinuousRamp)
            {
                TestNear.FrameList[calculatedIndex].CalculateDeltaForContinueRamp();
            }
            // The old frag entries are cleared first so Load rebuilds the list rather than
            // appending to stale entries.
            FinalTestInfo.FrameInfoList[calculatedIndex].FragInfoList.Clear();
            FinalTestInfo.FrameInfoList[calculatedIndex].Load(TestNear.FrameList[calculatedIndex], Type,TesterSampleRate);
        }
        /// <summary>
        /// Rebuilds OfList (labels) and OfValue (distances) as two parallel lists per fault type,
        /// with matching positions. Entry 0 is always the line length. For example, a fault type
        /// with active zones Z1 and Z2 gives labels [Line length, All Zones, Z1, Z2] with values
        /// [length, AllZoneZMax, Z of Z1, Z of Z2]. A fault type with no active zone keeps only the
        /// line length entry.
        /// </summary>
        public void UpdateOfList()
        {
            OfList = new List<List<string>>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                OfList.Add(new List<string>() { "Line length" });
            }
            OfValue = new List<List<double>>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                OfValue.Add(new List<double>() { RioData.Distance.ProtectedObject.LineLength });
            }

            for (int j = 0; j < FaultTypeCount; j++)
            {
                for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(); i++)
                {
                    if (RioData.Distance.ProtectionDevice.Zones[i].ZoneActive 
                        && RioData.Distance.ProtectionDevice.Zones[i].BelongsToFaultType(j))//Zones in Neer type
                    {
                        // A count of 1 means only the line-length entry exists, so "All Zones" is
                        // added exactly once, just before the first matching zone.
                        if (OfList[j].Count == 1) // Add all fault type
                        {
                            OfList[j].Add("All Zones");
                            OfValue[j].Add(RioData.Distance.ProtectionDevice.AllZoneZMax(j));
                        }
                        OfList[j].Add("" + RioData.Distance.ProtectionDevice.Zones[i].Label);
                        OfValue[j].Add(RioData.Distance.ProtectionDevice.Zones[i].Z);
                    }
                }
            }
        }
        /// <summary>
        /// Rescales one signal row of the current frame's imported Comtrade data, then reruns the
        /// transient assessment on the results of the current repetition.
        /// </summary>
        public void Transient_Channel_Scale_Table(int rowIndex)
        {
            TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(rowIndex);
            this.UpdateTransientAssessment(CalculateCurrentRepetionNumberResultList());
        }
        /// <summary>
        /// With cmd, a new state is added first. AddState selects it, so it is switched to
        /// Transient and the vector view reset before the import writes into it. A failed import
        /// shows the Comtrade read error and returns false.
        /// </summary>
        public bool LoadComtrade(string path, bool cmd = false)
        {
            if (cmd)
            {
                AddState();
                CurrentFrame.ChangeType(FrameType.Transient);
                VectorViewData.InitData();
            }
            bool done = TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.Import(path);
            if (!done)
            {
                CursorForbidden(ForbiddenText.ReadingComtrade, MessageTypes.Error, MessageFormats.Ok);
            }
            return done;
        }

        /// <summary>
        /// Shows the magnetic cursor at a point whose real part is 10 / (4 × nominal current) and
        /// whose imaginary part is 80. It then creates the first state and pushes the hardware
        /// state into the frames.
        /// </summary>
        void InitTest()
        {
            MagneticCursor.IsVisible = true;
            SetMagneticCursorPosition(new Complex(10 / (4 * this.RioData.Device.NominalValues.INom), 80));
            // -1 clears the selection, and AddState then selects the newly added last frame.
            CurrentFrameIndex = -1;
            AddState();
            TestNear.UpdateFramesHardwareChange();

        }

        /// <summary>
        /// Replaces the snapshot with the target of each binary input contact. It reads
        /// BinaryInputCount + 2 entries, so ContactDataList must hold at least that many.
        /// </summary>
        void UpdateOldInputTarget()
        {
            OldBinaryInputNames = new List<string>();
            for (int i = 0; i < Constants.BinaryInputCount + 2; i++)
            {
                OldBinaryInputNames.Add(HardwareData.BinaryInputConfig.ContactDataList[i].Target.ToString());
            }
        }

        /// <summary>
        /// Fills the data sources the controller uses: fault-distance lists, link-to-XRio menu
        /// items, then calibration and assessment sources.
        /// </summary>
        void InitializeDataSources()
        {
            UpdateOfList();
            LinkToXrio_RemoveLink_MenuItems = Constants.LinkToXrioContexMenuItems;
            InitializeCalibrationDataSources();
            InitializeAssessementDataSources();
        }
        //-------------------------- SequencerController
        /// <param name="header">Frame.Header</param>
        void InitialFrame(_Frame frame, string header)
        {
            // Leaves the frame with a single fresh base frag, applies the defaults under the given
            // header and loads the characteristic view from the controller's own view XML.
            frame.ClearFragList();            
            frame.AddFrag(new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting));
            SetFrameDefaultValues(frame, header);
            frame.CharacteristicViewData.LoadXml(CharacteristicViewData.GetXml(ForReport));

        }
        /// <summary>
        /// Resets the current frame to defaults with a one-based header, so index 2 becomes "State
        /// 3", then recomputes its test info.
        /// </summary>
        public void DefaultValueAndCalculateTestInfo()
        {
            SetFrameDefaultValues(TestNear.FrameList[CurrentFrameIndex], "State " + (CurrentFrameIndex + 1).ToString());
            this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
        }
        /// <summary>
        /// Puts a frame back into a plain Normal state. It clears the mode and error flags and
        /// trims the frag list to one frag, which it reinitialises as the main frag. It opens all
        /// binary outputs and sets the trigger to end on a 1-unit timeout, with delay and minimum
        /// logic time at 0 and their links removed.
        /// </summary>
        void SetFrameDefaultValues(_Frame frame, string header)
        {
            frame.ChangeType(FrameType.Normal);
            frame.CalculateRMSAndOther = true;
            frame.ContinuesFrequency = false;
            frame.DisableErrorOther = false;
            frame.DisableErrorOvervoltageOfBinary = false;
            frame.DisableGetActual = false;

            frame.ContinueLastStateAmplitudeStatus = false;

            frame.IsSmallMode = false;
            frame.IsSelected = false;
            frame.IsSimpleMode = false;
            frame.LimitVminmaxAndIminmax = false;
            frame.UpdateRampSimpleModeContent();
            // Frags are removed from the end until only the first one is left.
            while (frame.FragList.Count > 1)
            {
                frame.RemoveFragAt(frame.FragList.Count - 1);
            }
            frame.Header = header;
            // The header counts as generated, not typed by the user.
            frame.HaveUserHeader = false;

            _BaseFrag F = frame.FragMain;
            frame.InitializeFrag(F);
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                frame.BinOutConfig.BinaryOutputContacts[i].Status = BinaryOutputContactStatus.OpenCircuit;
                frame.BinOutConfig.BinaryOutputContacts[i].ChangeState1.Value = 0;
                frame.BinOutConfig.BinaryOutputContacts[i].ChangeState2.Value = 0;
                frame.BinOutConfig.BinaryOutputContacts[i].ChangeState3.Value = 0;
                frame.BinOutConfig.BinaryOutputContacts[i].ChangeState4.Value = 0;


                frame.BinOutConfig.BinaryOutputContacts[i].InputTriger = "";
                frame.BinOutConfig.BinaryOutputContacts[i].Toggle = "";

            }
            frame.TriggerSetting.CommentForSpaceKey.SText = "";
            frame.TriggerSetting.TimeOut.Value = 1;
            frame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;
            frame.TriggerSetting.TimeOut.RemoveLink();

            frame.TriggerSetting.DelayAfterTrigger.RemoveLink();
            frame.TriggerSetting.DelayAfterTrigger.Value = 0;

            frame.TriggerSetting.TriggerLogicMinimumTime.RemoveLink();
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
        }
        /// <summary>
        /// Appends a new state at the end and selects it. The first state gets defaults, "State 1"
        /// and a fresh assessment row. Later states are copies of the current state, with an
        /// assessment row cloned from the current row when rows exist, or a new one when none do.
        /// The new row is named after the state and marked NotRanDue.
        /// </summary>
        public void AddState()
        {
            _Frame frame = new _Frame("", this.XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame);
            frame.AddFrag(new _BaseFrag(this.XRioData, HardwareData, GlobalSetting));
            // The FrameInfo is appended before the recalculation below, because that call reloads
            // FinalTestInfo.FrameInfoList at the new index.
            FinalTestInfo.FrameInfoList.Add(new FrameInfo(frame, this.FragNew, this.FragDelta, this.FragFinal, Type, TesterSampleRate));
            if (TestNear.FrameList.Count == 1)
            {
                InitialFrame(frame, "State " + TestNear.FrameList.Count);
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestNear.FrameList.Count - 1);
                var data = new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = frame.Header
                };
                AddLevelAssessmentItem(data, -1);
                CurrentFrameIndex = FrameCount-1;
            }
            else
            {
                // CopyFrame takes the destination index first and the source second, so the
                // current state is copied into the new last frame.
                TestNear.CopyFrame(TestNear.FrameList.Count - 1, CurrentFrameIndex);
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestNear.FrameList.Count - 1);
                UpdateStateHeaders();
                LevelAssessmentData data;
                if (DtblLevelAssessment.Rows.Count > 0)
                {
                    data = (LevelAssessmentData)(DtblLevelAssessment.Rows[CurrentFrameIndex][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Clone();
                }
                else
                {
                    data = new LevelAssessmentData(XRioData, HardwareData, GlobalSetting);
                }
                data.StateName = frame.Header;
                data.State = TestState.NotRanDue;
                AddLevelAssessmentItem(data, -1);
                CurrentFrameIndex = FrameCount - 1;
                UpdateGraphVisibility();


            }
        }

        /// <summary>
        /// Inserts a copy of the current state at index 0 and selects it, then turns state 0 into
        /// a plain step named "Prefault" with default trigger settings.
        /// </summary>
        public void AddPrefultState()
        {
            // Passing an explicit index makes InsertBefore copy the frame object rather than copy
            // by index. Once the new frame is inserted at 0, that object sits one position later.
            this.InsertBefore(TestNear.FrameList[CurrentFrameIndex], 0);
            CurrentFrameIndex = 0;
            TestNear.FrameList[0].Header = "Prefault";
            TestNear.FrameList[0].ChangeType(FrameType.Normal);
            TestNear.FrameList[0].TriggerSetting.ResetToDefult(false);
            TestNear.FrameList[0].UpdateFragsHardwareChange();
        }
        /// <summary>
        /// With the default index, the new frame goes in at the current index. The state that was
        /// there shifts one position later and is copied back into the new frame. For example, with
        /// current 2 the new state is 2 and the old one becomes 3, copied 3→2. Otherwise the given
        /// frame is copied. CurrentFrameIndex is not changed, so it now points at the new frame.
        /// </summary>
        public void InsertBefore(_Frame frame = null, int frameIndex = -1)
        {
            bool doCopy = frameIndex == -1;
            frameIndex = frameIndex == -1 ? CurrentFrameIndex : frameIndex;
            _Frame tmpFrame = new _Frame("", this.XRioData, HardwareData, GlobalSetting);
            TestNear.InsertFrame(frameIndex, tmpFrame);
            tmpFrame.AddFrag(new _BaseFrag(this.XRioData, HardwareData, GlobalSetting));
            if (doCopy)
            {
                TestNear.CopyFrame(frameIndex, frameIndex + 1);
            }
            else
            {
                tmpFrame.Copy(frame);
            }

            FinalTestInfo.FrameInfoList.Insert(frameIndex, new FrameInfo(tmpFrame, this.FragNew, this.FragDelta, this.FragFinal, Type, TesterSampleRate));
            CalculateTestInfoByFrameIndexAndExtraDataForRamps(frameIndex);
            UpdateStateHeaders();
            // The assessment rows have not shifted yet, so row frameIndex still belongs to the
            // state that was copied, and its clone is inserted at frameIndex.
            var data = (LevelAssessmentData)(DtblLevelAssessment.Rows[frameIndex][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Clone();
            data.StateName = tmpFrame.Header;
            data.State = TestState.NotRanDue;
            AddLevelAssessmentItem(data, frameIndex);
            UpdateMeaserment(StateOperations.InsertPasteBefore, frameIndex);
            UpdateGraphVisibility();
            ValidationSignalViewData();


        }
        /// <summary>
        /// The new frame goes in just after frameIndex and takes a copy of the state at frameIndex,
        /// or of the given frame. Only the default call moves the selection onto the new state.
        /// With an explicit index the selection stays.
        /// </summary>
        public void InsertAfter(_Frame frame = null, int frameIndex = -1)
        {
            bool doCopy = frameIndex == -1;
            frameIndex = frameIndex == -1 ? CurrentFrameIndex : frameIndex;
            _Frame tmpFrame = new _Frame("", this.XRioData, HardwareData, GlobalSetting);
            TestNear.InsertFrame(frameIndex + 1, tmpFrame);
            tmpFrame.AddFrag(new _BaseFrag(this.XRioData, HardwareData, GlobalSetting));
            if (doCopy)
            {
                TestNear.CopyFrame(frameIndex + 1, frameIndex);
            }
            else
            {
                tmpFrame.Copy(frame);
            }

            FinalTestInfo.FrameInfoList.Insert(frameIndex + 1, new FrameInfo(tmpFrame, this.FragNew, this.FragDelta, this.FragFinal, Type, TesterSampleRate));
            this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(frameIndex + 1);
            UpdateStateHeaders();
            var data = (LevelAssessmentData)(DtblLevelAssessment.Rows[frameIndex][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Clone();
            data.StateName = tmpFrame.Header;
            data.State = TestState.NotRanDue;
            AddLevelAssessmentItem(data, frameIndex + 1);
            UpdateMeaserment(StateOperations.InsertPasteAfter, frameIndex);
            if (doCopy)
            {
                CurrentFrameIndex++;
            }
            UpdateGraphVisibility();
            ValidationSignalViewData();
        }

        /// <summary>
        /// Stores clones of the current state and of its assessment data in static fields on
        /// Constants, acting as a clipboard. The assessment clone is marked NotRanDue so a pasted
        /// state starts unrun.
        /// </summary>
        public void CopyState()
        {
            Constants.CopyOfState = TestNear.FrameList[CurrentFrameIndex].Clone();
            Constants.CopyOfLevelAssessmentData = (LevelAssessmentData)(DtblLevelAssessment.Rows[CurrentFrameIndex][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Clone();
            Constants.CopyOfLevelAssessmentData.State = TestState.NotRanDue;
            ValidationSignalViewData();
        }
        /// <summary>
        /// Overwrites the current state and its assessment row with the clipboard contents and
        /// keeps the current header. It expects CopyState to have filled the clipboard first.
        /// </summary>
        public void PasteState()
        {
            TestNear.FrameList[CurrentFrameIndex].Copy(Constants.CopyOfState);
            UpdateStateHeaders();
            DataRow row = DtblLevelAssessment.Rows[CurrentFrameIndex];
            // The clipboard's own assessment object is renamed before it is copied, so the
            // clipboard keeps the last name it was pasted under.
            Constants.CopyOfLevelAssessmentData.StateName = CurrentFrame.Header;
            (row[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Copy(Constants.CopyOfLevelAssessmentData);
            LevelAssessmentRowReloadData(row);

            UpdateMeaserment(StateOperations.PasteContent, CurrentFrameIndex);
            ValidationSignalViewData();
        }
        /// <summary>
        /// When the clipboard holds a state, a copy of it is inserted after the current state and
        /// selected. Graph visibility and signal validation run either way.
        /// </summary>
        public void InsertClipAfter()
        {
            if (Constants.CopyOfState != null)
            {
                _Frame tmpFrame = new _Frame("", this.XRioData, HardwareData, GlobalSetting);
                TestNear.InsertFrame(CurrentFrameIndex + 1, tmpFrame);
                tmpFrame.AddFrag(new _BaseFrag(this.XRioData, HardwareData, GlobalSetting));
                FinalTestInfo.FrameInfoList.Insert(CurrentFrameIndex + 1, new FrameInfo(tmpFrame, this.FragNew, this.FragDelta, this.FragFinal, Type, TesterSampleRate));
                TestNear.FrameList[CurrentFrameIndex + 1].Copy(Constants.CopyOfState);
                this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex + 1);
                UpdateStateHeaders();
                // The header is read after UpdateStateHeaders, so the pasted assessment row takes
                // the renamed header. A clone is inserted so the clipboard object stays reusable.
                Constants.CopyOfLevelAssessmentData.StateName = tmpFrame.Header;
                AddLevelAssessmentItem((LevelAssessmentData)Constants.CopyOfLevelAssessmentData.Clone(), CurrentFrameIndex + 1);
                UpdateMeaserment(StateOperations.InsertPasteAfter, CurrentFrameIndex);
                CurrentFrameIndex++;

                
            }
            UpdateGraphVisibility();
            ValidationSignalViewData();
        }
        /// <summary>
        /// The pasted state is inserted at the current index, and the old current state moves one
        /// position later. CurrentFrameIndex is left unchanged, so the selection lands on the
        /// pasted state.
        /// </summary>
        public void InsertClipBefore()
        {
            if (Constants.CopyOfState != null)
            {
                _Frame tmpFrame = new _Frame("", this.XRioData, HardwareData, GlobalSetting);
                TestNear.InsertFrame(CurrentFrameIndex, tmpFrame);
                tmpFrame.AddFrag(new _BaseFrag(this.XRioData, HardwareData, GlobalSetting));
                FinalTestInfo.FrameInfoList.Insert(CurrentFrameIndex, new FrameInfo(tmpFrame, this.FragNew, this.FragDelta, this.FragFinal, Type, TesterSampleRate));
                TestNear.FrameList[CurrentFrameIndex].Copy(Constants.CopyOfState);
                this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
                UpdateStateHeaders();
                Constants.CopyOfLevelAssessmentData.StateName = tmpFrame.Header;
                AddLevelAssessmentItem((LevelAssessmentData)Constants.CopyOfLevelAssessmentData.Clone(), CurrentFrameIndex);
                UpdateMeaserment(StateOperations.InsertPasteBefore, CurrentFrameIndex);                
            }
            UpdateGraphVisibility();
            ValidationSignalViewData();
        }
    }
}
