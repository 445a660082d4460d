/*
 * Sets up a harmonic differential controller: its global settings, per-fault-type result tables,
 * default hardware channel mapping, the prefault/fault/postfault output sequence, signal view
 * defaults and the list of harmonic orders shown to the user. InitialData sets the room type,
 * creates or refreshes GlobalSetting and resets HarmonicIndex before handing over to the base
 * initialization. FaultTypeCount sizes the shot, check and search table lists and the manual
 * selection flags, so index i in each list refers to the same fault type. RefreshAll and
 * RefreshAllAfterHardwareConfigChange rebuild HarmonicOrders from the enabled harmonic
 * characteristics before running the base refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuareLia.Global;
using QuareLia;
using LorroVan.Medium;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using System.Drawing;
using System.IO.Compression;
using System.IO;
using QuareLia.Extra;
using QuareLia.Rio;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        #region Controller

        #region Properties

        /// <summary>
        /// Hides the base property with a typed view; the getter uses an "as" cast, so it returns
        /// null when the stored line is not a DifferentialHarmonicTestLineElement, while the setter
        /// stores the value in the base property.
        /// </summary>
        public new QuareLia.DataManager.DifferentialHarmonicTestLineElement MagneticSearchLine
        {
            get { return base.MagneticSearchLine as DifferentialHarmonicTestLineElement; }
            set { base.MagneticSearchLine = value; }
        }
        /// <summary>
        /// Same typed view over the base temporary line, with the same null result when the stored
        /// line is of another type.
        /// </summary>
        public new QuareLia.DataManager.DifferentialHarmonicTestLineElement MagneticTempLine
        {
            get { return base.MagneticTempLine as DifferentialHarmonicTestLineElement; }
            set { base.MagneticTempLine = value; }
        }

        /// <summary>
        /// Drives how many shot, check and search tables and manual selection flags
        /// InitDataSourcesAndVariables creates; changing it changes every per-fault list length.
        /// </summary>
        public override int FaultTypeCount { get { return 4; } }

        /// <summary>
        /// Factors the cursor's Idiff is multiplied by to give the fault fragment's Idiff, for the
        /// phase-earth faults and for the three-phase fault (saved with the room file).
        /// </summary>
        public Content CoeficientForSinglePhaseFactor { get; set; }
        /// <summary>
        /// Both factors are created in InitDataSourcesAndVariables with identical arguments, bound
        /// to the current GlobalSetting and XRioData.
        /// </summary>
        public Content CoeficientForThirdPhaseFactor { get; set; }

        #endregion

        #region Methodes

        #region Initial Methodes

        /// <summary>
        /// This method runs immediately after creating object of this class to create and initiate Global Setting
        /// of his controller and after that call other initial methodes to create all database
        /// </summary>
        /// <param name="newArgument">Argument that needs to create new document from global setting templates</param>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            // Create new settings by templates if necessary 
            this.Type = ControllerRoomTypes.DifferentialHarmonic;
            // Runs before base.InitialData, so a GlobalSetting already exists when the base
            // initialization starts; the flag from the argument decides whether the template
            // overwrites it.
            this.UpdateGlobalSetting(newArgument.GlobalSetting);
            // Resets the selected harmonic to the first position of the harmonic list.
            this.HarmonicIndex = 0;
            // Initial base controller
            base.InitialData(newArgument);
        }

        /// <summary>
        /// This method create new GlobalSetting or overwrite the setting on currect global setting by template
        /// </summary>
        /// <param name="byTemplate">If true overwrite template on currect global setting</param>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            // Four cases: null with template clones the template package; null without template
            // builds an empty DifferentialHarmonic setting; existing with template copies the
            // template into the same object, keeping its reference; existing without template
            // leaves it unchanged.
            if (this.GlobalSetting == null)
                this.GlobalSetting = byTemplate ? Global.SWS.Settings.GlobalSettingsPackage.DifferentialHarmonicGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.DifferentialHarmonic);
            else if (byTemplate)
                this.GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.DifferentialHarmonicGlobalSettings);
        }
        protected override void InitDataSourcesAndVariables()
        {
            // The base setup runs first; the lines below then set percent formats and default
            // values on the search variables for this test type.
            base.InitDataSourcesAndVariables();
            // Make Absolute search resulution variable
            this.AbsoluteSearchResolution.FormatType = FormatTypes.Percent;
            this.AbsoluteSearchResolution.Value = 0.5;
            // Make relative search resulution variable
            this.RelativeSearchResolution.FormatType = FormatTypes.Percent;
            // Make search interval variable
            this.SearchInterval.FormatType = FormatTypes.Percent;
            // The relative resolution only gets a percent format here, while the absolute
            // resolution and the interval also receive default values.
            this.SearchInterval.Value = 0.4;
            this.ILoadAmplitude.FormatType = FormatTypes.Percent;

            // Initial DataTable collections
            this.DtblShot = new List<System.Data.DataTable>();
            this.DtblCheck = new List<System.Data.DataTable>();
            this.DtblSearch = new List<System.Data.DataTable>();

            // Builds one shot, check and search table per fault type, named with its index; with
            // FaultTypeCount 4 this gives DTBLShot0 to DTBLShot3 and likewise for check and
            // search.
            for (int i = 0; i < this.FaultTypeCount; i++)
            {
                // Initial Shot DataTable
                this.DtblShot.Add(new DataTable("DTBLShot" + i.ToString()));
                // Initial Check DataTable
                this.DtblCheck.Add(new DataTable("DTBLCheck" + i.ToString()));
                // Initial Search DataTable
                this.DtblSearch.Add(new DataTable("DTBLSearch" + i.ToString()));
            }

            // Add Columns to data tables.
            foreach (DataTable table in this.DtblShot)
            {
                // Only the image column has a concrete type; every other column is typed object
                // and accepts any value. Columns are added in display order, ending with the user
                // comment and the row object.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIdiff.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIxfIdiff.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIxfIdiffPercent.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIxfIdiffAngle.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colDev.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colDev_Sec.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colTMin.ToString(), typeof(object));
                table.Columns.Add(MutualShotTableColumns.colTMax.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            foreach (DataTable table in this.DtblCheck)
            {
                // Check tables share the Idiff columns with shot tables but replace the time
                // columns with angle and length.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIdiff.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiff.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiffPercent.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiffAngle.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            foreach (DataTable table in this.DtblSearch)
            {
                // Search tables match the check schema and add reach and ignore columns before the
                // user comment.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIdiff.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiff.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiffPercent.ToString(), typeof(object));
                table.Columns.Add(CheckSearchTableColumnNames.colIxfIdiffAngle.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colReach.ToString(), typeof(object));
                table.Columns.Add(MutualCheckSearchTableColumns.colIgnore.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }

            // Initial variable for sequencual type selection in test result page
            this.SequenceFaultTypeManualSelection = new List<bool>();

            // One manual selection flag per fault type, all starting false, kept in step with the
            // per-fault tables by the same FaultTypeCount.
            for (int i = 0; i < this.FaultTypeCount; i++)
                this.SequenceFaultTypeManualSelection.Add(false);

            // Prefault current amplitude and angle start as fixed values.
            this.PreFaultCurrentAmplitudeIsFixedCurrent = true;
            this.PreFaultCurrentAngleIsFixedAngle = true;

            // Needs GlobalSetting to be set already, which InitialData ensures by calling
            // UpdateGlobalSetting before the base initialization.
            this.CoeficientForSinglePhaseFactor = new Content(this.GlobalSetting, FormatTypes.NoUnit_Coeficient_FormDiffHarmonic, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");

            this.CoeficientForThirdPhaseFactor = new Content(this.GlobalSetting, FormatTypes.NoUnit_Coeficient_FormDiffHarmonic, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            // Fault time limits start as absolute values.
            this.MaxFaultTimeType = MaxFaultTimeTypes.Absolute;
            this.SetMinMaxOfContet();
            // Runs after every Content in this method has been created, so the link update covers
            // the new coefficients as well.
            this.UpdateLinks();

            // initial result page selected index
            this.ShotSelectedIndex = -1;
            // -1 leaves every result page without a selected row.
            this.PDSelectedIndex = -1;
            this.CheckSelectedIndex = -1;
            this.SearchSelectedIndex = -1;
            this.StabilitySelectedIndex = -1;

            // Fills a list of fifteen entries: positions 0 to 7 are 0, positions 8 and 9 are 75,
            // positions 11 and 13 are 1, and positions 10, 12 and 14 are 0. Code reading it by
            // position depends on this exact order.
            this.AddfaultTypeAndAngle = new List<double>();
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(75);
            this.AddfaultTypeAndAngle.Add(75);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(1);
            this.AddfaultTypeAndAngle.Add(0);
            this.AddfaultTypeAndAngle.Add(1);
            this.AddfaultTypeAndAngle.Add(0);

        }

        /// <summary>
        /// Update controller links
        /// </summary>
        protected override void UpdateLinks()
        {
            // Delegates the link refresh for the whole controller to the shared utility.
            QuareLia.Utilities.UpdateValueByLink(this);
        }

        /// <summary>
        /// Init default value for hardware configuration
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            // Base defaults are applied first, then the output types for current and voltage are
            // replaced.
            base.InitHardwareConfiguration();
            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.TwoBirdgeCurrentTapOne;


            this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HighPower;



            //-----------------------------------------------------Setting Voltage-------------------------------------------------
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.None;
            // All six voltage channels are left unassigned; this test drives currents only.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.None;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.None;

            //--------------------------------------------------Setting-Current------------------------------------------------
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IaTestLineOne;
            // Current channels 0 to 2 carry the three phase currents of test line one, and
            // channels 3 to 5 are unused.
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IbTestLineOne;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IcTestLineOne;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.None;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.None;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.None;

            //--------------------------------------------------Update-Labels------------------------------------------------
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.None.GetDescription();
            // Each label is the description of the same enum value used as that channel's target,
            // so a target change must be matched by a label change.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.None.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.None.GetDescription();

            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.IaTestLineOne.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.IbTestLineOne.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.IcTestLineOne.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.None.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.None.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.None.GetDescription();

            // Binary input 0 is the trip contact and input 1 the pickup contact, both normally
            // open; the signal view titles Trip and Start follow this order.
            this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.TripContact.GetDescription();
            this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.TripContact;
            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.NO_NormallyOpened;

            this.HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.PickupContact.GetDescription();
            this.HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.PickupContact;
            this.HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.NO_NormallyOpened;

            // Only binary output 0 is assigned; outputs 1 to 3 are marked as not used.
            this.HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.BinOut1;
            this.HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
            this.HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
            this.HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;

            this.HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.BinOut1.GetDescription();
            this.HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            this.HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            this.HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription();

            // Called after every target is set, so the software and hardware channel mapping
            // reflects the final assignment.
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }

        protected override void InitTestNear()
        {
            // Marks the near test as starting with a prefault state, matching the first frame
            // added below.
            this.TestNear.HavePreFault = true;
            //--------------------------------------------------Prefault-Frame------------------------------------------------

            _Frame preFaultFrame = new _Frame("Prefault", this.XRioData, this.HardwareData, this.GlobalSetting, this.CharacteristicViewData);
            // Frames are added in run order: prefault, fault, then post fault.
            this.TestNear.AddFrame(preFaultFrame);
            _BaseFrag preFaultFrag = new _BaseFrag(this.XRioData, this.HardwareData, GlobalSetting, true);
            preFaultFrame.AddFrag(preFaultFrag);

            // Prefault ends purely on a 0.1 timeout.
            preFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            preFaultFrame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;

            //--------------------------------------------------Fault-Frame------------------------------------------------

            _Frame faultFrame = new _Frame("Fault", this.XRioData, this.HardwareData, this.GlobalSetting, this.CharacteristicViewData);
            this.TestNear.AddFrame(faultFrame);

            _BaseFrag faultFrag = new _BaseFrag(this.XRioData, this.HardwareData, GlobalSetting, true);
            // The fault fragment splits output between current and voltage and is flagged as
            // harmonic, unlike the prefault fragment.
            faultFrag.AnalogeOutputMode = AnalogOutputModes.HalfCurrentHalfVoltage;
            faultFrag.IsHarmonic = true;
            faultFrame.AddFrag(faultFrag);

            // Fault state ends on a 1.5 timeout or a binary input condition; the first trigger
            // condition is set and the delay after trigger follows the XRIO trip time entry
            // through a link.
            faultFrame.TriggerSetting.TimeOut.Value = 1.5;
            faultFrame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
            faultFrame.TriggerSetting.Conditions[0] = QuareLia.DataManager.Trigger.TriggerConditions._01;
            faultFrame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME");

            // Pushes the fragment values once after it is added to the frame, with no sender and
            // the fragment-value-change reason.
            faultFrag.UpdateValue(null, false, QuareLia.TransducerMeterChangedRefrences.FragmentValueChange);

            //--------------------------------------------------Postfault-Frame------------------------------------------------
            for (int j = 0; j < VectorViewData.Count; j++)
            {
                for (int i = 0; i < VectorViewData[j].Count; i++)
                {
                    // Every vector view entry is switched to the differential menu and given
                    // near-zero voltage and current values.
                    VectorViewData[j][i].Menue_Differential = true;
                    VectorViewData[j][i].txt_V = 0.0000001;
                    VectorViewData[j][i].txt_A = 0.0000001;
                }

            }

            // Both extra fragments go into the fault frame, not the post fault frame, and are
            // built with the flag false, so the fault frame holds three fragments.
            _BaseFrag postFaultFragOne = new _BaseFrag(this.XRioData, this.HardwareData, GlobalSetting, false);
            faultFrame.AddFrag(postFaultFragOne);
            _BaseFrag postFaultFragTwo = new _BaseFrag(this.XRioData, this.HardwareData, GlobalSetting, false);
            faultFrame.AddFrag(postFaultFragTwo);

            // Post fault frame mirrors prefault: one fragment ended by a 0.1 timeout.
            _Frame postFaultFrame = new _Frame("Post Fault", this.XRioData, this.HardwareData, GlobalSetting, this.CharacteristicViewData);
            this.TestNear.AddFrame(postFaultFrame);
            _BaseFrag postFaultFrag = new _BaseFrag(this.XRioData, this.HardwareData, GlobalSetting, true);
            postFaultFrame.AddFrag(postFaultFrag);
            // Make trigger
            postFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            postFaultFrame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;

            // Loaded only after all three frames exist, so the cursor's test info sees the
            // complete sequence.
            this.MagneticCursor.TestInfo.Load(this.TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        public override void InitSignalViewSaveLoad()
        {
            // Builds fresh signal view data and validates it before the defaults below are
            // applied.
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            this.ValidationSignalViewData();

            // The window from -0.1 to 1.6 spans 1.7, the sum of the 0.1 prefault, 1.5 fault
            // timeout and 0.1 post fault set in InitTestNear.
            this.SignalViewData.Tmin = -0.1;
            this.SignalViewData.Tmax = 1.6;

            this.SignalViewData.C1Time = -0.1;
            this.SignalViewData.C2Time = 1.6;
            this.SignalViewData.C3Time = -0.1;
            // The differences must follow the three cursor times: C4 = 1.6 - (-0.1) = 1.7, C5 =
            // -0.1 - 1.6 = -1.7, C6 = -0.1 - (-0.1) = 0.
            this.SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            this.SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            this.SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;

            // The diagram lookup may yield null, so each diagram is changed only when found.
            SaveAndLoadZedGraphs diagram = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa];

            if (diagram != null)
            {
                // The Ia diagram gets a narrow, slightly asymmetric Y range and is made visible.
                diagram.Ymin = -0.0055;
                diagram.Ymax = 0.00552;
                diagram.Visibility = true;
            }

            diagram = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital];

            if (diagram != null)
            {
                diagram.Visibility = true;
            }

            // Every signal title is reset first, then the first two are named Trip and Start in
            // the order of binary inputs 0 and 1; this needs at least two entries.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            }
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";


        }
        #endregion

        protected override void RefreshAllAfterHardwareConfigChange()
        {
            // The harmonic list is rebuilt before the base refresh, so the base refresh works with
            // the current list.
            this.UpdateHarmonicList();
            base.RefreshAllAfterHardwareConfigChange();
        }

        public override void RefreshAll()
        {
            // Same order as after a hardware change: rebuild harmonics, then refresh the base.
            this.UpdateHarmonicList();
            base.RefreshAll();
        }
        public override void UpdateHarmonicList()
        {
            // A new list is built on each call with fifteen entries for orders 2 to 16; an order
            // without an enabled characteristic gets " [n/a]", so with only orders 2 and 5 enabled
            // the third entry reads "4 [n/a]".
            HarmonicOrders = new System.Collections.Generic.List<string>();
            for (int i = 2; i <= 16; i++)
            {
                var s = i.ToString();
                if (RioData.Differential.DiffBias.Bias.HarmChars.Find(h => h.Enabled && h.Order == i) == null)
                    s = s + " [n/a]";
                HarmonicOrders.Add(s);

            }
        }
        #endregion
        #endregion
    }
}
