/*
 * Adds the distance test's report content, reads per-table column visibility flags from XML files,
 * and supplies the distance controller's default setup. The two report methods each append one
 * item, either an image or a one-cell table, through Add_Data_To_Array. The three
 * GetActiveColumnsOf... readers share one set of boolean fields: each reader resets the flags it
 * uses to true and then overrides them from a file named from AutoSaveFolder, Type and a table
 * suffix, so shared flags hold whatever the last reader left. The constructor hands its arguments
 * to the base class and calls New. The override methods fill in distance-specific global settings,
 * hardware channel assignments, RIO ordering, a three-state test sequence and signal view
 * defaults.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.DistanceReport;
using QuareLia.Extra;
using QuareLia.Global;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        /// <summary>
        /// The image path is ImagePath + "Distance_ZT." + the report's image type, so with an image
        /// type of "png" the file read is ImagePath + "Distance_ZT.png". Its width comes from
        /// ZTDiagramImageWidth.
        /// </summary>
        public void ___ReportForm_Test_Results_Final_Shots_ZT_Diagram()
        {
            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Distance_ZT." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.ZTDiagramImageWidth, true));
        }
        /// <summary>
        /// The report gets the zone characteristic image only when at least one protection zone is
        /// active. Otherwise it gets a one-row table holding the text "No zones", so this section
        /// is never left empty.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic()
        {
            bool anyZone = false;
            // The scan stops at the first active zone. With zero zones, or none active, anyZone
            // stays false and the table branch runs.
            for (int z = 0; z < RioData.Distance.ProtectionDevice.Zones.Count(); z++)
            {
                if (RioData.Distance.ProtectionDevice.Zones[z].ZoneActive)
                {
                    anyZone = true;
                    break;
                }
            }
            if (anyZone)
                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Distance_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
            else
            {
                // RA_inputData is replaced with a new list, so anything it held before is
                // discarded. The table has one row with one cell, and the width array passes the
                // single value 100 for that one column.
                RA_inputData = new List<List<string>>();
                List<string> l = new List<string>(); l.Add("No zones"); RA_inputData.Add(l);
                Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 100 }));
            }
        }
        #region Shot Temporary table visibility
        /// <summary>
        /// These are the column visibility flags for the shot table. They start as true, so a
        /// column stays shown unless a settings file says otherwise. _z, _phi, _r, _x, _percent,
        /// _percentOf and _userComment are shared with the check and search readers below.
        /// </summary>
        bool _z = true;
        bool _phi = true;
        bool _r = true;
        bool _x = true;
        bool _zRelative = true;
        bool _percent = true;
        bool _percentOf = true;
        bool _tNom = true;
        bool _tact = true;
        bool _dev = true;
        bool _dev_Sec = true;
        bool _tmin = true;
        bool _tmax = true;
        bool _iTest = true;
        bool _vTest = true;
        bool _typeTest = true;
        bool _userComment = true;

        /// <summary>
        /// Every shot flag is reset to true first, so values from an earlier read or from another
        /// table's reader never carry over. If the file is missing, or its root has the wrong name,
        /// every column stays visible. Only child elements whose local name matches a case change a
        /// flag. Unknown names are skipped, and an element that is absent leaves its flag true.
        /// </summary>
        private void GetActiveColumnsOfDtblShot()
        {
            _z = true;
            _phi = true;
            _r = true;
            _x = true;
            _zRelative = true;
            _percent = true;
            _percentOf = true;
            _tNom = true;
            _tact = true;
            _dev = true;
            _dev_Sec = true;
            _tmin = true;
            _tmax = true;
            _iTest = true;
            _vTest = true;
            _typeTest = true;
            _userComment = true;
            // With Type set to ControllerRoomTypes.Distance, as InitialData does, the enum name is
            // concatenated and the path becomes AutoSaveFolder + "DistanceShot" + the show/hide
            // extension.
            string path = AutoSaveFolder + Type + "Shot" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(path))
            {
                XDocument xdoc = XDocument.Load(path);
                // The document's first node is read as the root element. Name.ToString() includes
                // any namespace in braces, so the root must have no namespace and a name exactly
                // equal to Type + "Shot" for any flag to be read.
                if (((XElement)xdoc.FirstNode).Name.ToString() == Type + "Shot")
                {
                    // The loop walks the root's direct children in document order. XDocument.Load
                    // drops insignificant whitespace by default, so an indented file still gives a
                    // chain of sibling elements. A root with no children makes FirstNode null, and
                    // the loop does not run.
                    for (XElement e = (XElement)((XElement)xdoc.FirstNode).FirstNode; e != null; e = (XElement)e.NextNode)
                    {
                        // Local names are compared case-sensitively. If an element name appears
                        // twice, the later value overwrites the earlier one. bool.Parse accepts
                        // "true" or "false" in any letter case with surrounding whitespace, and
                        // throws FormatException on any other text.
                        switch (e.Name.LocalName)
                        {
                            case "Z":
                                _z = bool.Parse(e.Value);
                                break;
                            case "Phi":
                                _phi = bool.Parse(e.Value);
                                break;
                            case "R":
                                _r = bool.Parse(e.Value);
                                break;
                            case "X":
                                _x = bool.Parse(e.Value);
                                break;
                            case "ZRelative":
                                _zRelative = bool.Parse(e.Value);
                                break;
                            case "Percent":
                                _percent = bool.Parse(e.Value);
                                break;
                            case "PercentOf":
                                _percentOf = bool.Parse(e.Value);
                                break;
                            case "TNom":
                                _tNom = bool.Parse(e.Value);
                                break;
                            case "TAct":
                                _tact = bool.Parse(e.Value);
                                break;
                            case "Dev":
                                _dev = bool.Parse(e.Value);
                                break;
                            case "Dev_Sec":
                                _dev_Sec = bool.Parse(e.Value);
                                break;
                            case "TMin":
                                _tmin = bool.Parse(e.Value);
                                break;
                            case "TMax":
                                _tmax = bool.Parse(e.Value);
                                break;
                            case "ITest":
                                _iTest = bool.Parse(e.Value);
                                break;
                            case "VTest":
                                _vTest = bool.Parse(e.Value);
                                break;
                            case "TestType":
                                _typeTest = bool.Parse(e.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(e.Value);
                                break;
                        }
                    }
                }
            }

        }
        #endregion

        #region check Temporary table visibility

        /// <summary>
        /// These flags are used only by the check and search tables. Like the others, they default
        /// to true.
        /// </summary>
        bool _angle = true;
        bool _length = true;
        bool _lengthRelative = true;

        /// <summary>
        /// This reader uses the same pattern as the shot reader, applied to the file named Type +
        /// "Check" with a root of the same name. It resets only the ten flags this table uses, so
        /// the shot-only flags (_tNom, _tact, _dev, _iTest and the rest) keep whatever the last
        /// shot read left in them. Element names are matched exactly as written in the cases below.
        /// </summary>
        private void GetActiveColumnsOfDtblCheck()
        {
            _z = true;
            _phi = true;
            _r = true;
            _x = true;
            _angle = true;
            _length = true;
            _lengthRelative = true;
            _percent = true;
            _percentOf = true;
            _userComment = true;
            // For a distance room this is AutoSaveFolder + "DistanceCheck" + the show/hide
            // extension.
            string path = AutoSaveFolder + Type + "Check" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(path))
            {
                XDocument xdoc = XDocument.Load(path);
                // As in the shot reader, a root name other than Type + "Check", including one with
                // a namespace, leaves all ten flags at true.
                if (((XElement)xdoc.FirstNode).Name.ToString() == Type + "Check")
                {
                    for (XElement e = (XElement)((XElement)xdoc.FirstNode).FirstNode; e != null; e = (XElement)e.NextNode)
                    {
                        switch (e.Name.LocalName)
                        {
                            case "Z":
                                _z = bool.Parse(e.Value);
                                break;
                            case "Phi":
                                _phi = bool.Parse(e.Value);
                                break;
                            case "R":
                                _r = bool.Parse(e.Value);
                                break;
                            case "X":
                                _x = bool.Parse(e.Value);
                                break;
                            case "Angle":
                                _angle = bool.Parse(e.Value);
                                break;
                            case "Lenght":
                                _length = bool.Parse(e.Value);
                                break;
                            case "LenghtRelative":
                                _lengthRelative = bool.Parse(e.Value);
                                break;
                            case "Percent":
                                _percent = bool.Parse(e.Value);
                                break;
                            case "Percentof":
                                _percentOf = bool.Parse(e.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(e.Value);
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region search Temporary table visibility

        /// <summary>
        /// _reach and _ignore belong to the search table only. The shared flags above are reused
        /// for its other columns.
        /// </summary>
        bool _reach = true;
        bool _ignore = true;
        /// <summary>
        /// This reader reads the file named Type + "Search" the same way as the other two. It
        /// resets eleven flags and does not touch _z.
        /// </summary>
        private void GetActiveColumnsOfDtblSearch()
        {
            _phi = true;
            _r = true;
            _x = true;
            _angle = true;
            _length = true;
            _lengthRelative = true;
            _percent = true;
            _percentOf = true;
            _reach = true;
            _ignore = true;
            _userComment = true;
            // For a distance room this is AutoSaveFolder + "DistanceSearch" + the show/hide
            // extension.
            string path = AutoSaveFolder + Type + "Search" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(path))
            {
                XDocument xdoc = XDocument.Load(path);
                if (((XElement)xdoc.FirstNode).Name.ToString() == Type + "Search")
                {
                    for (XElement e = (XElement)((XElement)xdoc.FirstNode).FirstNode; e != null; e = (XElement)e.NextNode)
                    {
                        switch (e.Name.LocalName)
                        {
                            case "Z":
                                bool.Parse(e.Value);
                                break;
                            case "Phi":
                                _phi = bool.Parse(e.Value);
                                break;
                            case "R":
                                _r = bool.Parse(e.Value);
                                break;
                            case "X":
                                _x = bool.Parse(e.Value);
                                break;
                            case "Angle":
                                _angle = bool.Parse(e.Value);
                                break;
                            case "Lenght":
                                _length = bool.Parse(e.Value);
                                break;
                            case "LenghtRelative":
                                _lengthRelative = bool.Parse(e.Value);
                                break;
                            case "Percent":
                                _percent = bool.Parse(e.Value);
                                break;
                            case "Percentof":
                                _percentOf = bool.Parse(e.Value);
                                break;
                            case "Reach":
                                _reach = bool.Parse(e.Value);
                                break;
                            case "Ignore":
                                _ignore = bool.Parse(e.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(e.Value);
                                break;
                        }
                    }
                }
            }
        }

        #endregion
        public DataTable DtblTestModel { get; set; }
        /// <summary>
        /// Test current of the phase-to-earth loops, of the phase-to-phase loops, and test voltage.
        /// </summary>
        public Content ITestLE { get; set; }
        public Content ITestLL { get; set; }
        public Content VTest { get; set; }
        /// <summary>
        /// Settings of the Z/t diagram, saved with the test file.
        /// </summary>
        public ZTSaveLoadDataClass ZTForSaveLoadData { get; set; }
        /// <summary>
        /// Room files are saved to and loaded from the distance directory in the shared settings.
        /// The next two properties pick the distance directories for report settings and for report
        /// files in the same way.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get { return SWS.Settings.GeneralDirectoryData.DistanceDirectory; }
        }
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return SWS.Settings.GeneralDirectoryData.DistanceReportSettingsDirectory; }
        }
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return SWS.Settings.GeneralDirectoryData.DistanceReportFilesDirectory; }
        }
        public override string FileExtention { get { return Constants.DistanceFileExtention; } }
        /// <summary>
        /// The fault type count is fixed at 7 for this controller and does not depend on any
        /// setting.
        /// </summary>
        public override int FaultTypeCount { get { return 7; } }

        #region MyMagnetic Triangle Setting
        /// <summary>
        /// The new modifier hides the base property and gives it a typed view. The getter casts
        /// with as, so it returns null when the base holds an element of another type. The setter
        /// stores the value straight into the base property. The three line properties below follow
        /// the same pattern.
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
        #endregion

        #region MyOF
        public List<List<string>> OfList { get; set; }
        public List<List<double>> OfValue { get; set; }
        #endregion

        /// <summary>
        /// vccSwitch and initialControllerType go to the base constructor. newArgument, which may
        /// be null by default, is passed to New together with false.
        /// </summary>
        public AMProDistanceController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
            New(newArgument, false);
        }
        ~AMProDistanceController()
        {
        }
        /// <summary>
        /// Type is set before UpdateGlobalSetting and base.InitialData run, so code that builds
        /// names from Type sees Distance. newArgument is dereferenced here and must not be null.
        /// Its GlobalSetting flag chooses whether the distance template is applied.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            Type = ControllerRoomTypes.Distance;
            UpdateGlobalSetting(newArgument.GlobalSetting);
            base.InitialData(newArgument);
        }
        /// <summary>
        /// When no GlobalSetting exists, one is created: a clone of the distance template when
        /// byTemplate is true, or a fresh distance setting otherwise. When one already exists, the
        /// template values are copied into that same instance only when byTemplate is true.
        /// Otherwise it is left unchanged.
        /// </summary>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            if (GlobalSetting == null)
            {
                GlobalSetting = byTemplate ? SWS.Settings.GlobalSettingsPackage.DistanceGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.Distance);
            }
            else
            {
                if (byTemplate)
                {
                    GlobalSetting.Copy(SWS.Settings.GlobalSettingsPackage.DistanceGlobalSettings);
                }
            }
        }
        /// <summary>
        /// The base configuration runs first, and this method then overwrites the distance-relevant
        /// channels. The code indexes six voltage channels, six current channels, two binary inputs
        /// and four binary outputs, so those lists must have at least that many entries.
        /// UpdateSoftwareHardwawreChannel is called last, after every target and label has been
        /// assigned.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();
            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.ELSO75ma;
            // Voltage channels 0 to 2 are routed to GN, GM and RN, and channels 3 to 5 are
            // disabled. The current channels below follow the same layout with IA, IB and IC.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.GN;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.GM;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.RN;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Disable;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Disable;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Disable;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IA;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IB;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IC;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Disable;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Disable;
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Disable;

            // Each label is taken from the description of the same enum value used as the target,
            // so the label and the routing always agree.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.GN.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.GM.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.RN.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Disable.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Disable.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Disable.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.IA.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.IB.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.IC.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Disable.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Disable.GetDescription();
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Disable.GetDescription();

            // Binary input 0 is the trip contact and input 1 is the L1 start contact. Both are
            // configured as NO contacts.
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Trip.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trip;
            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.NO;
            HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Start_L1.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start_L1;
            HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.NO;

            // Only binary output 0 is used, for test start. Outputs 1 to 3 are marked not used,
            // with matching labels set below.
            HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.TestStart;
            HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;

            HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.TestStart.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }
        /// <summary>
        /// The base initialisation runs first. RoomRioType is then set to Distance before
        /// OrderBlocks is called on the same RioData.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);
            RioData.RoomRioType = RioTypes.Distance;
            RioData.OrderBlocks();
        }
        /// <summary>
        /// This method builds the near test as three states in order. Prefault ends on a 1.0
        /// timeout. Fault ends on a 2.0 timeout or on the binary input condition. Post Fault ends
        /// on a 0.5 timeout. HavePreFault is set so that the first frame counts as a prefault
        /// state.
        /// </summary>
        protected override void InitTestNear()
        {
            TestNear.HavePreFault = true;
            _Frame frame;
            _BaseFrag baseFrag;

            frame = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(frame);
            baseFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            frame.AddFrag(baseFrag);
            frame.TriggerSetting.TimeOut.Value = 1.0;
            // Prefault ends on the timeout alone, with no binary input involved.
            frame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;
            frame = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(frame);
            baseFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            frame.AddFrag(baseFrag);
            frame.TriggerSetting.TimeOut.Value = 2.0;
            // Fault can end either on the timeout or on the binary input condition set in
            // Conditions[0].
            frame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
            frame.TriggerSetting.Conditions[0] = QuareLia.DataManager.Trigger.TriggerConditions._01;
            // The delay after trigger is linked to the XRIO trip time path, and the voltage limit
            // of the fault fragment below is linked to the XRIO nominal voltage path. Both links
            // are made with the arguments 1.0 and 0.0.
            frame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", 1.0, 0.0);
            baseFrag.ZFault_Phase.Value = 75;
            baseFrag.VLimitFrag.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1.0, 0.0);
            baseFrag.AnalogeOutputMode = AnalogOutputModes.Z_Iconstant;
            // UpdateValue is called after the fault impedance angle, the voltage limit link and
            // the output mode have all been set on this fragment.
            baseFrag.UpdateValue();

            // Every vector view entry, in every group, gets Menue_Distance set to true and the
            // same fixed txt_A and txt_Ohm values.
            for (int i = 0; i < VectorViewData.Count; i++)
            {
                for (int j = 0; j < VectorViewData[i].Count; j++)
                {
                    VectorViewData[i][j].Menue_Distance = true;
                    VectorViewData[i][j].txt_A = 2;
                    VectorViewData[i][j].txt_Ohm = 40;
                }
            }
            // Two more default fragments are added to the Fault frame, so it ends up holding three
            // fragments. Only the first of them is configured above.
            baseFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            frame.AddFrag(baseFrag);
            baseFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            frame.AddFrag(baseFrag);
            frame = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(frame);
            baseFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            frame.AddFrag(baseFrag);
            frame.TriggerSetting.TimeOut.Value = 0.5;
            frame.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;

            // Both test-info objects are loaded from TestNear after all three frames exist.
            // MagneticCursor must already hold a DistanceTestPointElement at this point, because
            // the typed getter returns null for any other element.
            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.Distance, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }
        /// <summary>
        /// A new signal view object replaces the old one, and ValidationSignalViewData runs before
        /// the time window and cursor values below are set. The derived cursors work out as
        /// follows: C4 = 2.5 − (−1) = 3.5, C5 = −1 − 2.5 = −3.5, and C6 = −1 − (−1) = 0.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            ValidationSignalViewData();
            SignalViewData.Tmin = -1;
            SignalViewData.Tmax = 2.5;
            SignalViewData.C1Time = -1;
            SignalViewData.C2Time = 2.5;
            SignalViewData.C3Time = -1;
            SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;
            // Each diagram is configured only if its entry exists. The analog voltage and current
            // diagrams get fixed Y ranges, and all three are made visible.
            if (SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa].Ymin = -98.79609;
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa].Ymax = 99.24516;
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa].Visibility = true;
            }
            if (SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa].Ymin = -3.11127;
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa].Ymax = 3.12541;
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa].Visibility = true;
            }
            if (SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital].Visibility = true;
            }

            // Every actual signal title is first reset to "Not Used". Then entries 0 and 1 are
            // renamed Trip and Start, mirroring binary inputs 0 and 1 in
            // InitHardwareConfiguration. The list must hold at least two entries for this to work.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            }
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }
    }
}
