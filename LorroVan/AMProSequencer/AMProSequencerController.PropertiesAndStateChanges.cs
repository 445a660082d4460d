/*
 * Supplies the sequencer controller's default characteristic-view settings and picks the storage
 * folders and file extensions that follow TestType. It also gives shortcuts to the current frame,
 * its main frag and its analog output mode, and holds the handlers run after trigger, fault type
 * or state type changes. Those handlers first change the current frame, then call
 * CalculateTestInfoByFrameIndexAndExtraDataForRamps and UpdateGraphVisibility in that order, so
 * the graphs are drawn from the recalculated test info. ShowBinaryInputTime turns one frame's
 * recorded result samples into display text stored on the frame. The image folder properties
 * create their folders on demand, and ModifyImagePath moves matching images into one of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Global;
using ZedGraph;
using QuareLia.ComponentModel;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// A new CharacteristicViewExtraData replaces the current one, so any earlier view settings
        /// are dropped rather than merged. The defaults are then filled in: axis limits, zoom and
        /// snap modes, every display toggle switched on, colours from Constants, every fault loop
        /// flag shown, and the Distance view type.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();

            // These are the starting axis limits of the impedance plane. Zoom mode starts off,
            // snap-to-line starts on and snap-to-grid starts off.
            CharacteristicViewData.ImpXmin = -1.02643;
            CharacteristicViewData.ImpXmax = 1.28525;
            CharacteristicViewData.ImpYmin = -0.09659;
            CharacteristicViewData.ImpYmax = 1.06252;
            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSnapToLine = true;
            CharacteristicViewData.ImpSnapToGrid = false;
            CharacteristicViewData.ImpShow_Curve_Tolerance = true;
            CharacteristicViewData.ImpShow_Curve_LineAngle = true;
            CharacteristicViewData.ImpShow_Result_Reaches = true;
            CharacteristicViewData.ImpShow_Result_Shots = true;
            CharacteristicViewData.ImpShow_Tests_Shots = true;
            CharacteristicViewData.ImpShow_Tests_CheckLines = true;
            CharacteristicViewData.ImpShow_Tests_SearchLines = true;
            CharacteristicViewData.ImpShow_Grid_PolarGrid = true;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;
            CharacteristicViewData.ImpColor_BackGround = System.Drawing.Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            CharacteristicViewData.showZL1E = true;
            CharacteristicViewData.showZL2E = true;
            CharacteristicViewData.showZL3E = true;
            CharacteristicViewData.showZL1L2 = true;
            CharacteristicViewData.showZL2L3 = true;
            CharacteristicViewData.showZL3L1 = true;
            CharacteristicViewData.showL2ZL3 = true;
            CharacteristicViewData.Type = CharacteristicViewTypes.Distance;
        }

        /// <summary>
        /// The system line's visibility follows the line-angle toggle, and the characteristic
        /// colours are refreshed before anything is redrawn. The graph and impedance curve are
        /// cleared before any per-type helper runs, so no helper adds to what an earlier call drew.
        /// The five helpers are called every time, in a fixed order.
        /// </summary>
        public override void UpdateGraphVisibility()
        {
            RioData.Distance.ProtectedObject.SystemLine.IsVisible = CharacteristicViewData.ImpShow_Curve_LineAngle;
            UpdateCharacteristicColors();
            // Each list is created only when it is null, so later steps never see a null list. A
            // list that already exists is reused, not replaced.
            if (ImpedanceRampCurve == null)
                ImpedanceRampCurve = new List<LineItem>();
            if (PointOfCircleItem == null)
                PointOfCircleItem = new List<PointD>();
            ClearGraphAndImpedanceCurve();
            UpdateGraphVisibilityForStepRamp();
            UpdateGraphVisibilityForZ_Tracking();
            UpdateGraphVisibilityForContinuousRamp();
            UpdateGraphVisibilityForTransient();
            UpdateGraphVisibilityForZ();
        }

        /// <summary>
        /// StaticOutput is switched off unless the current frame is a Normal frame whose main frag
        /// uses the fault-type output mode. This method never sets it to true, so a false value
        /// stays false.
        /// </summary>
        public override void ValidationStaticOutput()
        {
            if (CurrentFrame.Type != FrameType.Normal || CurrentFrame.FragMain.AnalogeOutputMode != AnalogOutputModes.FalutType)
            {
                StaticOutput = false;
            }
        }

        public SequencerTestTypes TestType { get; set; }


        #region SaveAndLoadDirectoryData

        /// <summary>
        /// Picks the room file folder from TestType. RESISTANCE uses the cable folder, and any type
        /// not listed, such as Distance, falls back to SequencerDirectory.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get
            {
                switch (TestType)
                {
                    case SequencerTestTypes.CT:
                        return SWS.Settings.GeneralDirectoryData.CTDirectory;
                    case SequencerTestTypes.CB:
                        return SWS.Settings.GeneralDirectoryData.CBDirectory;
                    case SequencerTestTypes.CVT:
                        return SWS.Settings.GeneralDirectoryData.CVTDirectory;
                    case SequencerTestTypes.TRANS:
                        return SWS.Settings.GeneralDirectoryData.TRANSDirectory;
                    case SequencerTestTypes.RESISTANCE:
                        return SWS.Settings.GeneralDirectoryData.CABLEDirectory;
                    case SequencerTestTypes.RTD:
                        return SWS.Settings.GeneralDirectoryData.RTDDirectory;
                    case SequencerTestTypes.TEMPLATE:
                        return SWS.Settings.GeneralDirectoryData.TEMPLATEDirectory;
                    case SequencerTestTypes.FUNCTION:
                        return SWS.Settings.GeneralDirectoryData.FUNCTIONDirectory;
                    case SequencerTestTypes.OC_Quick:
                        return SWS.Settings.GeneralDirectoryData.OC_QuickDirectory;
                    case SequencerTestTypes.UO_Voltage:
                        return SWS.Settings.GeneralDirectoryData.UO_VoltageDirectory;
                    default:
                        return SWS.Settings.GeneralDirectoryData.SequencerDirectory;
                }
            }
        }

        /// <summary>
        /// Report settings and report files always use the sequencer folders, whatever TestType is.
        /// </summary>
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get
            {
                return SWS.Settings.GeneralDirectoryData.SequencerReportSettingsDirectory;
            }
        }
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get
            {
                return SWS.Settings.GeneralDirectoryData.SequencerReportFilesDirectory;
            }
        }

        #endregion

        /// <summary>
        /// The room name is the description text of the TestType enum value, so it changes as soon
        /// as TestType does.
        /// </summary>
        public override string RoomName
        {
            get
            {
                return TestType.GetDescription();
            }
        }

        /// <summary>
        /// Follows the same mapping as the folder switch, with RESISTANCE using the cable
        /// extension. It also lists O_Voltage, and unlisted types get SequencerFileExtention.
        /// </summary>
        public override string FileExtention
        {
            get
            {
                switch (TestType)
                {
                    case SequencerTestTypes.CT:
                        return Constants.CTFileExtention;
                    case SequencerTestTypes.CB:
                        return Constants.CBFileExtention;
                    case SequencerTestTypes.CVT:
                        return Constants.CVTFileExtention;
                    case SequencerTestTypes.TRANS:
                        return Constants.TRANSFileExtention;
                    case SequencerTestTypes.RESISTANCE:
                        return Constants.CABLEFileExtention;
                    case SequencerTestTypes.RTD:
                        return Constants.RTDFileExtention;
                    case SequencerTestTypes.TEMPLATE:
                        return Constants.TEMPLATEFileExtention;
                    case SequencerTestTypes.FUNCTION:
                        return Constants.FUNCTIONFileExtention;
                    case SequencerTestTypes.O_Voltage:
                        return Constants.O_VOltageFileExtention;
                    case SequencerTestTypes.OC_Quick:
                        return Constants.OC_QuickFileExtention;
                    case SequencerTestTypes.UO_Voltage:
                        return Constants.UO_VoltageFileExtention;
                    default:
                        return Constants.SequencerFileExtention;
                }
            }
        }

        /// <summary>
        /// Static output always runs on the frame that is currently selected.
        /// </summary>
        public override int StaticOutputFrameIndex
        {
            get
            {
                return CurrentFrameIndex;
            }
        }

        /// <summary>
        /// Fixed at seven, whatever the test type.
        /// </summary>
        public override int FaultTypeCount
        {
            get
            {
                return 7;
            }
        }

        public bool TimerAutoForQuick { get; set; }
        public List<PointD> PointOfCircleItem { get; set; }
        /// <summary>
        /// Each read checks the folder and creates it if needed, so callers can write to the
        /// returned path at once. The path is plain string concatenation, so AutoSaveFolder must
        /// end with a separator for the folder to land inside it.
        /// </summary>
        public string ImagePathOfQuick
        {
            get
            {
                if (!Directory.Exists(AutoSaveFolder + "ImagesOfQuick/"))
                {
                    Directory.CreateDirectory(AutoSaveFolder + "ImagesOfQuick/");
                }
                return AutoSaveFolder + "ImagesOfQuick/";
            }
        }
        /// <summary>
        /// Uses the same create-on-read pattern as ImagePathOfQuick. ModifyImagePath reads this
        /// property for every file it moves, which repeats the folder check each time.
        /// </summary>
        public string ImagePathOfInstrument
        {
            get
            {
                if (!Directory.Exists(AutoSaveFolder + "ImagesOfInstrument/"))
                {
                    Directory.CreateDirectory(AutoSaveFolder + "ImagesOfInstrument/");
                }
                return AutoSaveFolder + "ImagesOfInstrument/";
            }
        }
        public int CurrentRepNumber { get; set; }
        public StateType stateType { get; set; }
        public int MeasurmentTab { get; set; }

        public List<string> OldBinaryInputNames { get; set; }

        public List<string> LinkToXrio_RemoveLink_MenuItems { get; set; }




        /// <summary>
        /// For a Distance_Continuous frame, the getter reports FalutType whatever the frag holds.
        /// The setter still writes to the frag, so a value set on such a frame is stored but not
        /// read back here.
        /// </summary>
        public AnalogOutputModes CurrentAnalogOutputMode
        {
            get
            {
                if (CurrentFrame.Type == FrameType.Distance_Continuous) return AnalogOutputModes.FalutType;
                return CurrentFrag.AnalogeOutputMode;
            }
            set
            {
                CurrentFrag.AnalogeOutputMode = value;
            }
        }
        /// <summary>
        /// Only the current frame's FragMain is returned. FragDelta has to be reached through
        /// CurrentFrame.
        /// </summary>
        public _BaseFrag CurrentFrag
        {
            get
            {
                return CurrentFrame.FragMain;
            }
        }

        public FrameType CurrentFrameType
        {
            get
            {
                return CurrentFrame.Type;
            }
        }

        /// <summary>
        /// Gives 0 while TestNear is null, so it can be read before any test is loaded.
        /// </summary>
        public int FrameCount
        {
            get
            {
                if (TestNear == null) return 0;
                return TestNear.FrameList.Count;
            }
        }

        public bool BlockUpdateVectorview { get; set; }

        /// <summary>
        /// Hides the base property with a typed view. Because the getter uses "as", a base value of
        /// any other type reads as null here.
        /// </summary>
        public new DistanceTestPointElement MagneticCursor
        {
            get
            {
                return base.MagneticCursor as DistanceTestPointElement;
            }
            set
            {
                base.MagneticCursor = value;
            }
        }

        /// <summary>
        /// Uses the same typed "as" pattern as MagneticCursor, for the check line. The search line
        /// and temp line properties below follow it as well.
        /// </summary>
        public new DistanceTestLineElement MagneticCheckLine
        {
            get
            {
                return base.MagneticCheckLine as DistanceTestLineElement;
            }
            set
            {
                base.MagneticCheckLine = value;
            }
        }

        public new DistanceTestLineElement MagneticSearchLine
        {
            get
            {
                return base.MagneticSearchLine as DistanceTestLineElement;
            }
            set
            {
                base.MagneticSearchLine = value;
            }
        }

        public new DistanceTestLineElement MagneticTempLine
        {
            get
            {
                return base.MagneticTempLine as DistanceTestLineElement;
            }
            set
            {
                base.MagneticTempLine = value;
            }
        }
        /// <summary>
        /// OfList and OfValue are parallel lists, indexed first by fault type. UpdateFragOf finds a
        /// string's position in OfList[FaultType] and reads OfValue[FaultType] at that same
        /// position, so the inner lists must stay aligned.
        /// </summary>
        public List<List<string>> OfList { get; set; }
        public List<List<double>> OfValue { get; set; }

        public _BaseFrag OldFrag_Copy { get; set; }
        public bool HoldValue { get; set; }
        public int Ztracking_CurrentFrag { get; set; }

        /// <summary>
        /// The circle reference chooses the time: N_60 gives the orange time, N_120 gives the green
        /// time, and any other value gives the blue time.
        /// </summary>
        public double BilbilakTimeReference
        {
            get
            {
                if (CharacteristicViewData.CircleReference == CircleReferences.N_60)
                    return BilbilakTimeOrange;
                else if (CharacteristicViewData.CircleReference == CircleReferences.N_120)
                    return BilbilakTimeGreen;
                else
                    return BilbilakTimeBlue;
            }
        }
        public PointPairList ExtraPointOfLissajous { get; set; }

        public bool ShowTriggerConditionOnDetailView { get; set; }
        public bool ShowTriggerConditionOnTableView { get; set; }


        #region Prefault
        /// <summary>
        /// True only for a Distance test with exactly two frames. Because of the short-circuit,
        /// TestNear is dereferenced only when TestType is Distance.
        /// </summary>
        public override bool HavePrefault
        {
            get { return (TestType == SequencerTestTypes.Distance) && TestNear.FrameList.Count == 2; }
        }
        #endregion  Prefault

        #region Init

        private void InitReportSettingOfOtherTestTypes()
        {
            SetOldRoomFile();
        }
        #endregion Init

        #region Method
        /// <summary>
        /// With the binary trigger off, both trigger timing values are unlinked and then set to
        /// zero. Test info is then recalculated for the current frame before the graphs are
        /// redrawn.
        /// </summary>
        public void OnTriggerFromStateInputChange()
        {
            if (!CurrentFrame.TriggerSetting.IncludeBinaryTrigger)
            {
                CurrentFrame.TriggerSetting.DelayAfterTrigger.RemoveLink();
                CurrentFrame.TriggerSetting.DelayAfterTrigger.Value = 0;

                CurrentFrame.TriggerSetting.TriggerLogicMinimumTime.RemoveLink();
                CurrentFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            }

            CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            UpdateGraphVisibility();
        }

        /// <summary>
        /// The frag's Of string must be present in OfList[FaultType]; otherwise IndexOf returns -1
        /// and the indexer throws. After the value is set, the frag recomputes and the fault
        /// impedance is updated for the current frame at the magnetic cursor.
        /// </summary>
        public void UpdateFragOf()
        {
            CurrentFrame.FragMain.OfValue = OfValue[FaultType][OfList[FaultType].IndexOf(CurrentFrame.FragMain.Of)];
            CurrentFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.Model);
            UpdateZFault(TestNear, MagneticCursor, CurrentFrameIndex);
        }

        /// <summary>
        /// The frag is updated first. Only step-ramp and quick frames copy the fault type into
        /// FragDelta, and quick frames are also forced to StartEndTogether, before test info and
        /// graphs are rebuilt.
        /// </summary>
        public void OnFaultTypeChange()
        {
            CurrentFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.Model);
            if (CurrentFrame.Type == FrameType.StepRamp || CurrentFrame.Type == FrameType.Quick)
            { CurrentFrame.FragDelta.FaultType = FaultType; }
            if (CurrentFrame.Type == FrameType.Quick)
            { CurrentFrame.quickType = QuickType.StartEndTogether; }
            CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            UpdateGraphVisibility();
            // The main frag is passed on only after the recalculation and the redraw above.
            CheckFrameTypeForSendChangeToMain(CurrentFrame.FragMain);
        }

        /// <summary>
        /// Moves instrument result images from the top level of AutoSaveFolder into the
        /// ImagesOfInstrument folder. A file with the same name already in the target folder is
        /// deleted first, because File.Move throws when the destination exists.
        /// </summary>
        private void ModifyImagePath()
        {
            DirectoryInfo dir = new DirectoryInfo(AutoSaveFolder);
            // A file matches when its name contains an entry anywhere, not only at the start. The
            // three patterns are searched one at a time.
            List<string> types = new List<string>() { "*.EMF", "*.PNG", "*.JPG" };
            List<string> fileNames = new List<string>() { "WindingResistance_"
                                                         ,"VG_TR_NL_"
                                                         ,"TTR_"
                                                         ,"MagneticBalance_"
                                                         ,"UkPercent_"
                                                         ,"Demagnetize_"
                                                         ,"TimeTest_"
                                                         ,"ContactResistance_"
                                                         ,"MinimumVoltage_"
                                                         ,"Excitation_"
                                                         ,"ResistanceWithVoltage_"
                                                         ,"ResistanceWithCurrent_"
                                                         ,"RatioWithVoltage_"
                                                         ,"RatioWithCurrent_"
                                                         ,"SecondaryBurdenWithVoltage_"
                                                         ,"SecondaryBurdenWithCurrent_"
                                                         ,"Ratio_and_Polarity_"
                                                         ,"Resistance_"};
            // The folder is listed again for every name and pattern pair, so a file moved in an
            // earlier pass is absent from later listings. For example, WindingResistance_1.PNG is
            // moved under "WindingResistance_" and is not seen again under "Resistance_".
            for (int i = 0; i < fileNames.Count; i++)
            {
                for (int j = 0; j < types.Count; j++)
                {
                    foreach (FileInfo file in dir.GetFiles(types[j], SearchOption.TopDirectoryOnly))
                    {
                        if (file.Name.Contains(fileNames[i]))
                        {
                            if (File.Exists(ImagePathOfInstrument + file.Name))
                                File.Delete(ImagePathOfInstrument + file.Name);
                            File.Move(file.FullName, ImagePathOfInstrument + file.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Vector view data is reset, and the view's fault type is copied from the current main
        /// frag. Ramp and transient assessments are then updated for a frame type change before the
        /// recalculation and redraw. Signal view validation comes last.
        /// </summary>
        public void ChangeStateType()
        {
            VectorViewData.InitData();
            CharacteristicViewData.FaultType = CurrentFrame.FragMain.FaultType;
            UpdateRampAssessment(StateOperations.FrameType, CurrentFrameIndex);
            UpdateTransientAssessment(StateOperations.FrameType, CurrentFrameIndex);
            CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            UpdateGraphVisibility();
            ValidationSignalViewData();
        }

        /// <summary>
        /// Fills the frame's TripTimeValue entries, one per binary input, plus two extra slots and
        /// the QuickSteps text. It uses only samples from one repetition, and it does nothing when
        /// there are no results at all.
        /// </summary>
        public void ShowBinaryInputTime(int framenumber)
        {
            int repNumber;
            if (TestNear.ResultDataList.Count > 0)
            {
                repNumber = TestNear.ResultDataList.Last().RepetitionNumber;
                // A last repetition number of 10000 or more is skipped in favour of the entry
                // before it. With a single result, its own number is kept.
                if (repNumber >= 10000 && TestNear.ResultDataList.Count >= 2)
                {
                    repNumber = TestNear.ResultDataList[TestNear.ResultDataList.Count - 2].RepetitionNumber;
                }

                // "list" holds this frame's samples and "nextFrameList" holds the next frame's. The
                // next frame's first TotalTime marks where this frame ended.
                var list = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == framenumber);
                // nextFrameList is used only to find where this frame ended, for the "e:" entry
                // below.
                var nextFrameList = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == framenumber + 1);
                double frameStartOffset = 0;
                // frameStartOffset is an offset taken from the frame's first sample TotalTime. It is used
                // only when neither ShowTimeFromState nor ShowTimeFromFinalStep is set; otherwise
                // times stay relative to the frame.
                if (list.Count > 0 && !TestNear.FrameList[framenumber].ShowTimeFromState && !TestNear.FrameList[framenumber].ShowTimeFromFinalStep)
                {
                    // For example, a first sample TotalTime of 25000 gives an offset of 2.5, which
                    // is added to every time shown for this frame.
                    frameStartOffset = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == framenumber).First().TotalTime / 10000;
                }
                // Each input's text is reset first, then only value changes are recorded.
                // lastValue starts at -1, so the first sample always counts, as the initial state.
                // For example, trip values 0,0,1,1,0 give three entries, with values 0, 1 and 0.
                for (int BinaryInputNumber = 0; BinaryInputNumber < Constants.BinaryInputCount; BinaryInputNumber++)
                {
                    TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = "";
                    int lastValue = -1;
                    double finalStepTime = 0;
                    var valueList = new List<int>();
                    var toStringList = new List<string>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].TripValues[BinaryInputNumber] != lastValue)
                        {
                            // tripTime is in the same units as ChangeFrameInfoes TimeOut divided
                            // by MathConst.Pow_10_4 and as the ramp times, which is what lets the
                            // comparisons below work.
                            double tripTime = list[i].FrameTime / MathConst.Pow_10_4;
                            // finalStepTime is reset for each change, so each change's time is measured
                            // from its own final step.
                            finalStepTime = 0;
                            if (TestNear.FrameList[framenumber].ShowTimeFromFinalStep)
                            {
                                if (TestNear.FrameList[framenumber].Type == FrameType.Quick)
                                {
                                    // In a quick frame, entries whose first frag Bin is below 16
                                    // are value changes, as the QuickSteps labels below show. The
                                    // latest value change at or before tripTime becomes the
                                    // reference point.
                                    if (TestNear.FrameList[framenumber].ChangeFrameInfoes != null && TestNear.FrameList[framenumber].ChangeFrameInfoes.Count >= 2)
                                    {

                                        if (TestNear.FrameList[framenumber].ChangeFrameInfoes.FindLast(r => r.FragInfoList[0].Bin < 16) != null)
                                        {
                                            var valueStepsBeforeTrip = TestNear.FrameList[framenumber].ChangeFrameInfoes.FindAll(r => r.FragInfoList[0].Bin < 16 && r.TimeOut / MathConst.Pow_10_4 <= tripTime);
                                            if (valueStepsBeforeTrip != null && valueStepsBeforeTrip.Count >= 1)
                                            {
                                                FrameInfo LastChangeInThisFrame = valueStepsBeforeTrip.Last();
                                                // The first change entry is the frame start.
                                                // Matching it leaves finalStepTime at 0, so the time stays
                                                // measured from the frame start.
                                                if (LastChangeInThisFrame != TestNear.FrameList[framenumber].ChangeFrameInfoes[0])
                                                    finalStepTime = LastChangeInThisFrame.TimeOut / MathConst.Pow_10_4;
                                            }
                                        }
                                    }
                                }
                                else if (TestNear.FrameList[framenumber].Type == FrameType.StepRamp)
                                {
                                    // For a step-ramp frame, the two frag ramp times form
                                    // one period. The trip time is rounded down to whole periods.
                                    // For example, ramps of 0.2 and 0.3 with a trip at 1.3 give
                                    // finalStepTime = 2 × 0.5 = 1.0, so 0.3 is shown.
                                    double rampPeriod = FinalTestInfo.FrameInfoList[framenumber].FragInfoList[0].RampTime + FinalTestInfo.FrameInfoList[framenumber].FragInfoList[1].RampTime;
                                    finalStepTime = (int)(tripTime / rampPeriod) * rampPeriod;
                                }
                            }
                            // The value is stored beside its text, so that the last-change modes
                            // can search by value.
                            lastValue = list[i].TripValues[BinaryInputNumber];
                            valueList.Add(lastValue);
                            // Each entry is "time:value". The time is frameStartOffset plus the frame time
                            // divided by 10000, minus finalStepTime.
                            toStringList.Add((frameStartOffset + (list[i].FrameTime) / MathConst.Pow_10_4 - finalStepTime).ToContentString(FormatTypes.Time, GlobalSetting) + ":" + lastValue);
                        }
                    }
                    // In full mode, every entry is appended, each followed by a line break.
                    if (!TestNear.FrameList[framenumber].ShowOnlyLastChange)
                    {
                        for (int i = 0; i < toStringList.Count; i++)
                        {
                            TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] += toStringList[i] + "\n";
                        }
                    }
                    else
                    {
                        // Mode 0 keeps the last change, 1 the latest change to 1, 2 the latest
                        // change to 0, and 3 the last two changes. Each mode needs at least two
                        // entries, and the loops stop at index 1, because entry 0 is the initial
                        // state. When nothing matches, the text stays empty.
                        switch (TestNear.FrameList[framenumber].LastChange_Any_1_0_10)
                        {
                            case 0:
                                {
                                    if (toStringList.Count >= 2)
                                        TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = toStringList.Last();
                                    break;
                                }
                            case 1:
                                {
                                    if (toStringList.Count >= 2)
                                    {
                                        for (int i = toStringList.Count - 1; i >= 1; i--)
                                        {
                                            if (valueList[i] == 1)
                                            {
                                                TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = toStringList[i];
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    if (toStringList.Count >= 2)
                                    {
                                        for (int i = toStringList.Count - 1; i >= 1; i--)
                                        {
                                            if (valueList[i] == 0)
                                            {
                                                TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = toStringList[i];
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    // For example, entries "0:0", "0.1:1" and "0.3:0" give "0.1:1"
                                    // and "0.3:0" on two lines. With only two entries, just the
                                    // second one is shown.
                                    if (toStringList.Count >= 3)
                                        TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = toStringList[toStringList.Count - 2] + "\n" + toStringList[toStringList.Count - 1];
                                    else if (toStringList.Count == 2)
                                        TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = toStringList[1];
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                    if (!TestNear.FrameList[framenumber].ShowOnlyLastChange)
                    {
                        // The end entry is added only in full mode. With an offset of 0, a
                        // next-frame first TotalTime of 30000 and this frame's first TotalTime of
                        // 10000, it shows 2. Without next-frame samples, it uses the last sample's
                        // FrameTime, minus the final step time of this input's last change.
                        if (nextFrameList.Count != 0 && list.Count > 0)
                            TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] += "e:" + (frameStartOffset + (nextFrameList.ElementAt(0).TotalTime / MathConst.Pow_10_4) - (list[0].TotalTime / MathConst.Pow_10_4)).ToContentString(FormatTypes.Time, GlobalSetting);
                        else if (list.Count > 0)
                            TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] += "e:" + (frameStartOffset + (list.Last().FrameTime / MathConst.Pow_10_4) - finalStepTime).ToContentString(FormatTypes.Time, GlobalSetting);
                    }
                    // "@" marks an input that ended at 0 or had no samples (lastValue -1). "#"
                    // marks any other final value, such as 1.
                    TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber] = (lastValue == 0 || lastValue == -1 ? "@" : "#") + TestNear.FrameList[framenumber].TripTimeValue[BinaryInputNumber];
                }
                // Slots 8 and 9 are filled after the input loop, from two entries of the last
                // received packet, formatted as a frequency and a short time. They are written
                // whenever results exist, whatever this frame's samples are.
                TestNear.FrameList[framenumber].TripTimeValue[8] = (Communication.RecivePacket.Data_SSPRed[76] / 1000.0).ToContentString(FormatTypes.Frequency, GlobalSetting);
                TestNear.FrameList[framenumber].TripTimeValue[9] = (Communication.RecivePacket.Data_SSPRed[77] * -1.07e-05 - 4.58e-05).ToContentString(FormatTypes.ShortTime, GlobalSetting);

                // The header is always written. Steps are listed newest first, down to index 1,
                // leaving out entry 0, the frame start. The list appears only when at least one
                // value change exists.
                TestNear.FrameList[framenumber].QuickSteps = "Changes\n--------------------------------------------\n";
                if (TestNear.FrameList[framenumber].ChangeFrameInfoes != null && TestNear.FrameList[framenumber].ChangeFrameInfoes.Count >= 2)
                {

                    if (TestNear.FrameList[framenumber].ChangeFrameInfoes.FindLast(r => r.FragInfoList[0].Bin < 16) != null)
                    {
                        for (int i = TestNear.FrameList[framenumber].ChangeFrameInfoes.Count - 1; i >= 1; i--)
                        {
                            TestNear.FrameList[framenumber].QuickSteps += i + ":    " + (TestNear.FrameList[framenumber].ChangeFrameInfoes[i].TimeOut / MathConst.Pow_10_4).ToContentString(FormatTypes.Time, GlobalSetting) + (TestNear.FrameList[framenumber].ChangeFrameInfoes[i].FragInfoList[0].Bin < 16 ? " (Value Change)" : " (Binary Change)") + "\n";
                        }
                    }
                }
                // Both filtered lists are emptied and dropped once the text has been built.
                list?.Clear();
                list = null;
                nextFrameList?.Clear();
                nextFrameList = null;
            }
        }

        /// <summary>
        /// The index is clamped into range: with three frames, 5 becomes 2 and -1 becomes 0. An
        /// empty FrameList still throws, because the index ends at 0.
        /// </summary>
        public _Frame FrameByIndex(_Test TestNear, int CurrentFrameIndex)
        {
            if (CurrentFrameIndex >= TestNear.FrameList.Count)
                CurrentFrameIndex = TestNear.FrameList.Count - 1;
            if (CurrentFrameIndex < 0)
                CurrentFrameIndex = 0;
            return TestNear.FrameList[CurrentFrameIndex];
        }
        /// <summary>
        /// Applies the same Distance_Continuous override as CurrentAnalogOutputMode, for any frame,
        /// reached through the clamped index.
        /// </summary>
        public AnalogOutputModes AnalogOutputModeFromFrameByIndex(_Test TestNear, int CurrentFrameIndex)
        {
            if (FrameByIndex(TestNear, CurrentFrameIndex).Type == FrameType.Distance_Continuous)
                return AnalogOutputModes.FalutType;
            return FragFromFrameByIndex(TestNear, CurrentFrameIndex).AnalogeOutputMode;
        }
        public _BaseFrag FragFromFrameByIndex(_Test TestNear, int CurrentFrameIndex)
        {
            return FrameByIndex(TestNear, CurrentFrameIndex).FragMain;
        }
        public FrameType FrameTypeFromFrameByIndex(_Test TestNear, int CurrentFrameIndex)
        {
            return FrameByIndex(TestNear, CurrentFrameIndex).Type;
        }

        /// <summary>
        /// Needs at least one sample for frame i in the given repetition, because Last() throws on
        /// an empty list. The stop time is that sample's FrameTime, and the chosen frag is the
        /// first whose RampTime is at or above it. For example, ramp times 0.5, 1.0 and 1.5 with a
        /// stop at 12000 (1.2) pick index 2. If none qualifies, index 0 is used.
        /// </summary>
        private void CalculateZTrackingValueForOnlineShow(int repNumber, int i)
        {
            var list = TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber && r.FrameNumber == i);
            double stopANDTimeOut = list.Last().FrameTime;
            var frag = TestNear.FrameList[i].FragMain;
            Ztracking_CurrentFrag = 0;
            for (int a = 0; a < FinalTestInfo.FrameInfoList[i].FragInfoList.Count; a++)
            {
                if (FinalTestInfo.FrameInfoList[i].FragInfoList[a].RampTime >= stopANDTimeOut / MathConst.Pow_10_4)
                {
                    Ztracking_CurrentFrag = a;
                    break;
                }
            }
            // The tracking row at the chosen index is read from the Itest column and cast with
            // "as" to the type that matches the view. Distance views copy R, X, Tnom and Itest
            // into the main frag; other views copy Idiff, Ibias and Tnom.
            if (TestNear.FrameList[i].CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
            {
                var z_TrackingData = TestNear.FrameList[i].Dtbl_Tracking.Rows[Ztracking_CurrentFrag][TrackingTableColumns.Itest.ToString()] as Z_TrackingData;
                frag.ZFault_Real.Value = z_TrackingData.R.Value;
                frag.ZFault_Image.Value = z_TrackingData.X.Value;
                frag.RampTime.Value = z_TrackingData.Tnom.Value;
                frag.ITest.Value = z_TrackingData.Itest.Value;
            }
            else
            {
                var diffTrackingData = TestNear.FrameList[i].Dtbl_Tracking.Rows[Ztracking_CurrentFrag][TrackingTableColumns.Itest.ToString()] as Diff_TrackingData;
                frag.Idiff.Value = diffTrackingData.Idiff.Value;
                frag.IBias.Value = diffTrackingData.Ibias.Value;
                frag.RampTime.Value = diffTrackingData.Tnom.Value;
            }
            // The frag recomputes with ZFault_Real given as the changed value in both branches.
            // The sample list is then emptied and dropped.
            frag.UpdateValue(frag.ZFault_Real, false, TransducerMeterChangedRefrences.Model);
            list?.Clear();
            list = null;
        }
        #endregion Method
    }
}
