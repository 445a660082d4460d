/*
 * Holds the state shared by a test room controller and builds it on start-up: the send packet
 * list, Rio and hardware data, the test and fragment objects, the cursor and line elements, the
 * row selections and the plot line items. InitialData runs these builders in a fixed order,
 * because the test and fragment objects and the signal property are built from the XRioData and
 * HardwareData that the earlier steps create. The FaultType property fans one value out to several
 * elements, chosen by the room Type. GetFaultTypeDescription turns a fault index into text by
 * casting it to the enum that fits that room Type.
 */
using LorroVan.General;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Extra;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using ZedGraph;
using DataManager = QuareLia.DataManager;
using Extra = QuareLia.Extra;
using LorroVan.AMProSequencer;
using System.Text;

namespace LorroVan.Master
{
    public partial class MasterController : Room.RoomController
    {
        /// <summary>
        /// Created in InitialData, so a lock taken on it before InitialData has run gets a null
        /// object and throws.
        /// </summary>
        public object LockObj;
        public bool CanDrawDragLine;
        /// <summary>
        /// Also created in InitialData; the same rule as LockObj applies before start-up.
        /// </summary>
        public object LockFillSendList;
        public bool have_Earth_Error;
        private DateTime finalTimeSendSync;
        private Double WattStoreEValueintegral;
        private Double WattDeltaStoreEValueintegral;
        private Boolean WattisfirstTime;
        private Int32 WattCounterPuls;
        private Double VarStoreEValueintegral;
        private Double VarDeltaStoreEValueintegral;
        private Boolean VarisfirstTime;
        private Int32 VarCounterPuls;
        public int RA_counter1;
        public int RA_counter2;
        public int RA_counter3;
        public int RA_counter4;

        /// <summary>
        /// Starts as an empty list when the object is constructed, before InitialData runs.
        /// </summary>
        public List<int> OneStepBeforValue { get; set; } = new List<int>();
        /// <summary>
        /// Set when the object is constructed and set again to the current time in InitialData.
        /// </summary>
        public DateTime Time_SendStartTest_ToSendList = DateTime.Now;
        double Time_ForWaitForStatrt = 5;
        /// <summary>
        /// Starts at -1, as do VarFinalTime, numberOfPointInGraph and
        /// oldDisable_Error_Binary_OverVoltag.
        /// </summary>
        private Double WattFinalTime = -1;
        private Double VarFinalTime = -1;
        private Int32 numberOfPointInGraph = -1;
        private Int32 oldDisable_Error_Binary_OverVoltag = -1;
        /// <summary>
        /// Sized by InitialData to one entry per actual binary input (Constants.CountActualBinary).
        /// </summary>
        double[] timeFirstchange;
        double[] dc; // dc_value in calibritation mode
        /// <summary>
        /// Sized by InitialData to one counter per analog voltage output, like dc and
        /// Counterdc_ForMinus_Ires.
        /// </summary>
        int[] Counterdc;
        int[] Counterdc_ForMinus_Ires;
        public FormatTypes CalculatedFormatType;
        private System.Xml.Linq.XElement bak_roomReportSettings;

        /// <summary>
        /// Only passes both arguments to the base room controller; all the state is built later in
        /// InitialData.
        /// </summary>
        public MasterController(VccArgumentSwitch vccSwitch = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
        }

        ~MasterController()
        {
        }

        /// <summary>
        /// by this we check about start payment serail number or no
        /// </summary>
        public bool FlagStartCheckSerial { get; set; }

        /// <summary>
        /// in document we need to recognize about some parameter after finish that test because 
        /// when we finish test we do setting to default state or set other amount to parameters like DirctCurrent
        /// </summary>
        public bool DC_Set_For_During_Test { get; set; }

        public string ReferencedSignalName { get; set; }

        public int CalibrationVoltageCurrentAndAnalogInputIndex { get; set; }

        public List<DataManager.AMProSendPacket> ListSend { get; set; }

        /// <summary>
        /// Reading this can change state: in a DifferentialHarmonic room a cursor fault type above
        /// 3 is written back as 3 before it is returned.
        /// </summary>
        public int FaultType
        {
            get
            {
                // A sequencer controller keeps its fault type in the characteristic view data, not
                // in the cursor, so it returns early and skips the clamp.
                if (this is AMProSequencerController)
                    return CharacteristicViewData.FaultType;
                // Example: a stored value of 5 becomes 3 in MagneticCursor and 3 is returned; a
                // value of 2 passes unchanged.
                if (Type == ControllerRoomTypes.DifferentialHarmonic && MagneticCursor.FaultType > 3)
                    MagneticCursor.FaultType = 3;
                return MagneticCursor.FaultType;
            }
            set
            {
                // The cursor, the characteristic view and the main fragment of the current frame
                // always get the value, whatever the room Type.
                MagneticCursor.FaultType = value;
                CharacteristicViewData.FaultType = value;
                CurrentFrame.FragMain.FaultType = value;
                // Only these three room types write the value to the check line and the search
                // line.
                if (Type == ControllerRoomTypes.Distance || Type == ControllerRoomTypes.DifferentialNormal || Type == ControllerRoomTypes.DifferentialHarmonic)
                {
                    MagneticCheckLine.FaultType = value;
                    MagneticSearchLine.FaultType = value;
                }
                // MagneticStability and PickUpDropOff are set only in the room type that uses them.
                if (Type == ControllerRoomTypes.DifferentialNormal)
                    MagneticStability.FaultType = value;
                if (Type == ControllerRoomTypes.Overcurrent)
                    PickUpDropOff.FaultType = value;
            }
        }

        public DataManager.TestInfo FinalTestInfo { get; set; }

        public TestTypes LastTestType { get; set; }

        [QuareLia.ComponentModel.PropertyDescriptionAttribute("State", "Header", "")]
        /// <summary>
        /// TestNear for calculating Z
        /// </summary>
        public DataManager._Test TestNear { get; set; }
        /// <summary>
        /// FragNew, FragDelta and FragFinal are built by InitTest from the same XRioData,
        /// HardwareData and GlobalSetting as TestNear.
        /// </summary>
        public DataManager._BaseFrag FragNew { get; set; }
        public DataManager._BaseFrag FragDelta { get; set; }
        public DataManager._BaseFrag FragFinal { get; set; }

        public DataManager._Test TestRemote { get; set; }

        #region CursorAndTest

        public DataManager.BaseTestPointElement MagneticCursor { get; set; }
        public DataManager.BaseTestLineElement MagneticCheckLine { get; set; }
        public DataManager.BaseTestLineElement MagneticSearchLine { get; set; }
        public DataManager.BaseTestLineElement MagneticTempLine { get; set; }
        public DataManager.BasePickUpDropOff PickUpDropOff { get; set; }
        public DataManager.BaseStability MagneticStability { get; set; }
        public DataManager.SynchronizerTestFunctionElement MagneticFunction { get; set; }
        #endregion

        public bool IsSingleTest { get; set; }
        public bool IsSingleTestNeedToClear { get; set; }
        StartStopClearStates tempState { get; set; }

        #region ListRows

        /// <summary>
        /// Each Selected*Rows list holds the indexes of the rows chosen for one kind of test.
        /// InitialData creates the Shot, Check, Search and PD lists empty.
        /// </summary>
        public List<int> SelectedShotRows { get; set; }
        public List<int> SelectedCheckRows { get; set; }
        public List<int> SelectedSearchRows { get; set; }
        public List<int> SelectedPDRows { get; set; }
        public List<int> SelectedStabilityRows { get; set; }
        public List<int> SelectedFunctionRows { get; set; }

        public bool IsSelectedFaultType { get; set; }

        /// <summary>
        /// Each IsSelected flag marks whether a kind of test is chosen, and its IsFaild partner
        /// holds that test's failed state.
        /// </summary>
        public bool IsSelectedShotTest { get; set; }
        public bool IsFaildShotTest { get; set; }
        public bool IsSelectedPDTest { get; set; }
        public bool IsFaildPDTest { get; set; }

        public bool IsSelectedCheckTest { get; set; }
        public bool IsFaildCheckTest { get; set; }

        public bool IsSelectedSearchTest { get; set; }
        public bool IsFaildSearchTest { get; set; }

        public bool IsSelectedStabilityTest { get; set; }
        public bool IsFaildStabilityTest { get; set; }

        public bool IsSelectedFunctionTest { get; set; }
        public bool IsFaildFunctionTest { get; set; }
        #endregion


        public TestTypes SingleTestType { get; set; }
        public List<DataManager.TestPackage> TestPackages { get; set; }
        public CurveList GraphCurveList { get; set; }
        public int CurrentPackageNumberForPackage { get; set; }
        public int CurrentSetNumberForPackage { get; set; }
        public int CurrentTestInfoNumberForPackage { get; set; }
        public int CurrentFrameNumberForPackage { get; set; }
        public int Counter_SendSync_Increase_Upto_500ms { get; set; }
        public DateTime LastDateTime { get; set; }
        public bool RunSyncThreadTimer { get; set; }
        public int CalibrationSignalForCalibration { get; set; }

        /// <summary>
        /// true : after complete calibration in this form start calibration therfore air will be remvoed
        /// false : in this form noting will be done
        /// default is true
        /// </summary>
        public bool CalibrationForBinaryOldCalibration { get; set; }

        public bool TestForAlnenia { get; set; }
        public bool DirectCalibration { get; set; }

        public CalibrationType CalibrationTypeForCalibration { get; set; }

        public bool StaticOutput { get; set; }

        #region Characteristic View

        /// <summary>
        /// if true it shows that user selct one control 
        /// </summary>
        public bool IsFirstPoint { get; set; }

        /// <summary>
        /// for characteristic view it stores Xmax
        /// </summary>
        public double CharacteristicViewXAxisMax { get; set; }

        /// <summary>
        /// for characteristic view it stores Xmin
        /// </summary>
        public double CharacteristicViewXAxisMin { get; set; }

        /// <summary>
        /// for characteristic view it stores Ymax
        /// </summary>
        public double CharacteristicViewYAxisMax { get; set; }

        /// <summary>
        /// for characteristic view it stores Ymin
        /// </summary>
        public double CharacteristicViewYAxisMin { get; set; }
        #endregion

        public bool IsPrimary { get; set; }
        public bool IsCycleBased { get; set; }
        public bool IsRelative { get; set; }

        public string OpendFileByRecovery { get; set; }
        public string GotoLinkedValue_Path { get; set; }

        /// <summary>
        /// Hides the base property with a typed view. The `as` cast gives null when the base holds
        /// a file of any other type, and the setter stores the value in the base.
        /// </summary>
        public DataManager.MasterControllerRoomFile OldRoomFile
        {
            get => base.OldRoomFile as DataManager.MasterControllerRoomFile;
            set => base.OldRoomFile = value;
        }

        /// <summary>
        /// Same typed view over the base auto-save file, with the same null result for a file of
        /// another type.
        /// </summary>
        public DataManager.MasterControllerRoomFile OldRoomFileAutoSave
        {
            get => base.OldRoomFileAutoSave as DataManager.MasterControllerRoomFile;
            set => base.OldRoomFileAutoSave = value;
        }

        #region Rio Proprety

        public DataManager.XRioDataContainer XRioData { get; set; }
        /// <summary>
        /// Reaches through XRioData, so it can only be read after InitRioObjects has assigned the
        /// container.
        /// </summary>
        public QuareLia.Rio._Rio RioData => XRioData.XRio.Rio;

        public DataManager.HardwareConfiguration HardwareData { get; set; }
        public DataManager.GlobalSetting GlobalSetting { get; set; }

        #region AI

        public DataManager.SaveAndLoadSignalView SignalViewData { get; set; }
        #endregion
        #region AV

        public DataManager.VectorViewsData VectorViewData { get; set; }

        public virtual int StaticOutputFrameIndex => throw new NotImplementedException();
        #endregion
        #region FileParameters

        public string Longitude { get; set; }
        public string Latitude { get; set; }

        public string DeviceSerialTestedForReportAndSaveToFile { get; set; }
        public string DeviceVersionTestedForReportAndSaveToFile { get; set; }
        #endregion
        #region Hardware

        /// <summary>
        /// Read live from the last received packet on each access, unlike
        /// DeviceSerialTestedForReportAndSaveToFile, which is a stored string that InitTest resets
        /// to empty.
        /// </summary>
        public string DeviceSerial => this.Communication.RecivePacket.DeviceSerial;

        public string DeviceVersion => this.Communication.RecivePacket.DeviceVersion;
        public string DeviceMinimunVersion => this.Communication.RecivePacket.DeviceMinimunVersion;
        public bool CanEdit { get; set; }

        #endregion

        #endregion
        public bool SendStop { get; set; }

        public bool SendStopFromUser { get; set; }

        public virtual int FaultTypeCount => throw new NotImplementedException();

        #region Room Options

        /// <summary>
        /// The base returns false; a room with a prefault stage must override it.
        /// </summary>
        public virtual bool HavePrefault => false;
        public Boolean RampInPrefault { get; set; }

        public int AD9 { get; set; }
        public int AD10 { get; set; }

        public List<int> SelectedInstrumentRows { get; set; }
        /// <summary>
        /// Starts at -1 in InitialData, because the list is still empty and no row index exists
        /// yet.
        /// </summary>
        public int CurrentRowIndexOfSelectedInstrumentRows { get; set; }
        #endregion

        #region ExportToComtrade

        public DataManager.ExportComtradeParameters ExportComtradeParameters { get; set; }
        #endregion

        #region GoToLinkValue

        #endregion


        #region Method
        /// <summary>
        /// Returns an empty string for a room Type not listed here, and for a Hub room whose
        /// characteristic view is StaticElements or any view type not listed.
        /// </summary>
        public string GetFaultTypeDescription(int faultTypeIndex)
        {
            string description = "";
            switch (Type)
            {
                case ControllerRoomTypes.Distance:
                    // The index is cast straight to the enum of the room, so the same number gives
                    // different text in different rooms.
                    description = ((DistanceFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.VIStarting:
                    description = ((VIStartingFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.DifferentialNormal:
                    description = ((DifferentialFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.DifferentialHarmonic:
                    description = ((DifferentialHarmonicsFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.Overcurrent:
                    description = ((OvercurrentFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.Meter:
                    // A Meter room reads the index as a measured quantity, not as a fault type.
                    description = ((MeterMeasuredQuandity)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.Transducer:
                    description = ((TransducerFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.Synchronizer:
                    description = ((SynchronizerFaultTypes)faultTypeIndex).GetDescription();
                    break;
                case ControllerRoomTypes.Hub:
                    // A Hub room has no fault enum of its own, so the characteristic view type
                    // picks the enum instead.
                    switch (CharacteristicViewData.Type)
                    {
                        case CharacteristicViewTypes.StaticElements:
                            break;
                        case CharacteristicViewTypes.Distance:
                            description = ((DistanceFaultTypes)faultTypeIndex).GetDescription();
                            break;
                        case CharacteristicViewTypes.Differential:
                            description = ((DifferentialFaultTypes)faultTypeIndex).GetDescription();
                            break;
                        case CharacteristicViewTypes.Overcurrent:
                            description = ((OvercurrentFaultTypes)faultTypeIndex).GetDescription();
                            break;
                    }
                    break;
            }
            return description;
        }
        #endregion

        #region Init

        /// <summary>
        /// The base data is set up first, so the steps below can use the base state such as
        /// Communication and Type.
        /// </summary>
        public override void InitialData(Extra.NewArgumentParameters newArgument)
        {
            base.InitialData(newArgument);
            MyExcelFile = new AMProUILibrary.WorkWithExcelFile();

            // Builds the packet list and sets its front and rear indices before anything else can
            // fill it.
            InitialSendList();

            // The chained assignment sets both external event indices to zero in one statement.
            ListExternalEventFront = ListExternalEventRear = 0;

            TestPackages = new List<DataManager.TestPackage>();
            CommunicationState = CommunicationStates.Disconnect;
            #region InitDataManager

            // These two steps must come before InitTest and SignalProperty, which are built from
            // XRioData and HardwareData.
            InitRioObjects(newArgument);
            InitHardwareConfiguration();
            InitCharacteristicViewSaveLoad();
            InitVectorViewSaveLoad();
            #endregion

            #region Init Options
            // InitCursor runs before InitTest. In this class it does nothing, so the cursor
            // elements are only created where a derived controller overrides it.
            InitCursor();
            InitTest();
            IsPrimary = false;
            IsRelative = false;
            IsCycleBased = false;
            RoomState = StartStopClearStates._000;

            GotoLinkedValue_Path = "";
            #endregion
            // The report is set up from the report settings passed in with the start-up arguments.
            InitReport(newArgument.ReportSettings);

            SelectedShotRows = new List<int>();
            SelectedCheckRows = new List<int>();
            SelectedSearchRows = new List<int>();
            SelectedPDRows = new List<int>();

            // Both calibration selectors start at -1, a value below any index 0 or above.
            CalibrationSignalForCalibration = -1;
            CalibrationTypeForCalibration = (CalibrationType)(-1);
            PermissionType = PermissionTypes.FullPermission;
            HtmlData = new StringBuilder();

            StaticOutput = false;
            // Empty room files are made for the saved state and the auto-save state, and
            // CalcUpdaters runs only after both exist.
            OldRoomFile = new DataManager.MasterControllerRoomFile();
            OldRoomFileAutoSave = new DataManager.MasterControllerRoomFile();
            CalcUpdaters();

            LockObj = new object();
            CanDrawDragLine = false;
            LockFillSendList = new object();
            have_Earth_Error = false;
            Time_SendStartTest_ToSendList = DateTime.Now;

            // Built after InitRioObjects because it takes the XRioData container.
            SignalProperty = new DataManager.SignalProperty(XRioData);
            ValueForTransientForDatatable = new List<double>();

            LineItemAnalogActualValueMain = new List<LineItem>();
            // One empty line item for each part of each analog signal. For example, with 2 signals
            // before the actual ones, 6 voltage outputs and 3 parts, the list gets (2 + 6) × 3 =
            // 24 items.
            for (Int32 i = 0; i < (DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem + DataManager.Constants.AnalogVoltageOutputCount) * DataManager.Constants.NumberOfLineItemPart; i++)
            {
                LineItemAnalogActualValueMain.Add(new LineItem(""));
            }

            LineItemDigitalActualValueMain = new List<LineItem>();
            // The same layout for binary inputs: CountActualBinary × NumberOfLineItemPart empty
            // items.
            for (Int32 i = 0; i < DataManager.Constants.CountActualBinary * DataManager.Constants.NumberOfLineItemPart; i++)
            {
                LineItemDigitalActualValueMain.Add(new LineItem(""));
            }
            timeFirstchange = new double[DataManager.Constants.CountActualBinary];

            // The three per-output arrays are sized by AnalogVoltageOutputCount, so index i of
            // each refers to the same output.
            dc = new double[DataManager.Constants.AnalogVoltageOutputCount];
            Counterdc = new Int32[DataManager.Constants.AnalogVoltageOutputCount];
            Counterdc_ForMinus_Ires = new Int32[DataManager.Constants.AnalogVoltageOutputCount];


            UpdateExportComtradeParameters();


            RA_inputData = new List<List<string>>();


            SelectedInstrumentRows = new List<int>();
            CurrentRowIndexOfSelectedInstrumentRows = -1;

            // The last step of start-up, run after every list and object above exists.
            SetToZeroAllTestPackageCounter();
        }

        /// <summary>
        /// Creates two separate containers, XRioData and InternalXRioData, both built with the
        /// ForReport flag.
        /// </summary>
        protected virtual void InitRioObjects(Extra.NewArgumentParameters newArgument)
        {
            XRioData = new DataManager.XRioDataContainer(ForReport);
            InternalXRioData = new DataManager.XRioDataContainer(ForReport);

            //CustomTemplate
            if (newArgument.IsCustomTemplate && newArgument.Devices)
            {
                XRioData.XRio.Rio.Device.LoadXml(Global.SWS.Settings.GeneralSettings.DeviceTemplate.GetXml(false));
            }
        }
        /// <summary>
        /// Creates separate public and internal hardware configurations, mirroring the two Rio
        /// containers.
        /// </summary>
        protected virtual void InitHardwareConfiguration()
        {
            HardwareData = new QuareLia.DataManager.HardwareConfiguration();
            InternalHardwareData = new QuareLia.DataManager.HardwareConfiguration();
        }
        /// <summary>
        /// Depends on XRioData and HardwareData from the earlier init steps and reads Communication
        /// from the base.
        /// </summary>
        private void InitTest()
        {
            CanEdit = true;

            RampInPrefault = false;
            // TestNear and the three fragments share one set of Rio, hardware and global setting
            // objects, so a change made through one of these objects is seen by all of them.
            TestNear = new DataManager._Test(XRioData, HardwareData, GlobalSetting);
            FragNew = new DataManager._BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            FragDelta = new DataManager._BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            FragFinal = new DataManager._BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            // FinalTestInfo bundles the test and fragments with the room Type, the tester's AMT
            // data, its sample rate and the winding relay flag.
            FinalTestInfo = new DataManager.TestInfo(
                    TestNear,
                    FragNew,
                    FragDelta,
                    FragFinal,
                    Type,
                    this.Communication.AMTData,
                    TesterSampleRate,
                    TurnOffRelayForWinding);

            // The three time stamps are reset to DateTime's default value until a test sets them.
            StartDateTime = new System.DateTime();
            StartDateTimeAccordingToGPS = new System.DateTime();
            EndDateTime = new System.DateTime();
            VersionOfHardware = 1;
            ADVersion = 2;
            NumberOf100u = 4;

            // "-" is what gets shown when no satellite data has been received.
            Longitude = "-";
            Latitude = "-";
            if (this.Communication.RecivePacket.SatteliteInformation != null)
            {
                // Reads a 32-bit integer at byte offset 4, divides it by 100000 as a float and
                // appends "° " and the byte at offset 32 as a character. For example, 5123456
                // gives 51.23456°. The array needs at least 34 bytes.
                Longitude = ((float)BitConverter.ToInt32(this.Communication.RecivePacket.SatteliteInformation, 4) / 100000).ToString() + "° " + ((Char)this.Communication.RecivePacket.SatteliteInformation[32]).ToString();
                // Same layout as Longitude, with the integer at offset 8 and the character at
                // offset 33.
                Latitude = ((float)BitConverter.ToInt32(this.Communication.RecivePacket.SatteliteInformation, 8) / 100000).ToString() + "° " + ((Char)this.Communication.RecivePacket.SatteliteInformation[33]).ToString();
            }
            // The stored serial and version strings start empty; DeviceSerial and DeviceVersion
            // give the live values instead.
            DeviceSerialTestedForReportAndSaveToFile = "";
            DeviceVersionTestedForReportAndSaveToFile = "";
            // Start conditions are reset before clear conditions, and both run after the test
            // objects exist.
            ResetToDefaultStartConditionParameter();
            ResetToDefaultClearTestConditionParameter();
        }

        /// <summary>
        /// Fills the list to its fixed size, SendExtraEventListSize, with packets that have a null
        /// byte array, so slots are reused by index instead of being added.
        /// </summary>
        private void InitialSendList()
        {
            ListSend = new List<DataManager.AMProSendPacket>();
            for (Int32 i = 0; i < DataManager.Constants.SendExtraEventListSize; i++)
            {
                ListSend.Add(new DataManager.AMProSendPacket((byte[])null));
            }

            // Front and rear indices start equal at zero, and both stop flags are cleared for a
            // fresh run.
            ListSendFront = 0; ListSendRear = 0;
            SendStop = false; SendStopFromUser = false;
            Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
        }
        protected virtual void InitCursor()
        {
        }

        #endregion
        #region Outputs
        /// <summary>
        /// Does nothing in this class; it only has an effect where a derived controller overrides
        /// it.
        /// </summary>
        public virtual void UpdateOfValues()
        {
        }
        #endregion

        #region OnHardwareConfigChange
        public virtual void OnHardwareConfigChange()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
