/*
 * Builds the overcurrent controller's report sections and sets up its frames and settings. The
 * report methods share one scratch table, RA_inputData: each one clears or replaces it, adds rows
 * of strings, and hands it to a Utilities builder whose markup Add_Data_To_Array appends to the
 * report. Heading numbers go through RA_counter1 to RA_counter4 by ref, so the report numbers its
 * headings in the order the sections are written. The column flags are all reset to true and then
 * overridden from a saved XML file, if one exists. InitialData sets the room type and the global
 * setting, runs the base setup, and then builds the online fragment and two step/ramp frames.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.OvercurrentReport;
using QuareLia.Extra;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using LorroVan.Medium;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        /// <summary>
        /// Writes one heading and one table per supervised-current group. The element's
        /// SupervisedCurrent is cast to int and compared with a loop index that runs from 0 to the
        /// number of enum names minus one. With three names, for example, groups 0, 1 and 2 are
        /// tried, and an element whose enum value lies outside that range is never listed.
        /// </summary>
        private void ___ReportForm_Test_Object___Overcurrent_Parameters_Elements()
        {
            // The bound counts the enum's names, not its values, so it matches the groups only
            // while those values run 0, 1, 2 and so on.
            for (int supervisedCurrentIndex = 0; supervisedCurrentIndex < System.Enum.GetNames(typeof(QuareLia.Rio.OvercurrentElementSupervisedCurrentTypes)).Length; supervisedCurrentIndex++)
            {
                // The table is cleared for each group so that rows from the previous group do not
                // carry over; the first row added is the column header.
                RA_inputData.Clear();
                RA_inputData.Add(new List<string>() { "Active",
                        "Element Name",
                        "Tripping characteristic",
                        "I Pick-up",
                        "Time",
                        "Reset Ratio",
                        "Direction"});

                // Elements are read by list position, over all elements.
                for (int i = 0; i < XRioData.XRio.Rio.Overcurrent.OvercurrentElements.Count(QuareLia.CollectionIndexerOption.AllItems); i++)
                {
                    if ((int)XRioData.XRio.Rio.Overcurrent.OvercurrentElements[i, QuareLia.CollectionIndexerOption.AllItems].SupervisedCurrent == supervisedCurrentIndex)
                    {
                        var SelectedElement = XRioData.XRio.Rio.Overcurrent.OvercurrentElements[i, QuareLia.CollectionIndexerOption.AllItems];
                        // Only the first operating curve's name is shown, even when an element has
                        // more curves.
                        RA_inputData.Add(new List<string>() { SelectedElement.ElementActive ? "Yes" : "No",
                            SelectedElement.ElementNameParameter.Data.ValueContent.ToString(),
                            SelectedElement.OperatingCurves[0, QuareLia.CollectionIndexerOption.AllItems].CurveName_Table.Text,
                            SelectedElement.IPickUp_Table.Text,
                            SelectedElement.TimeMultiplierTripTime_Table.Text,
                            SelectedElement.PickUpDropOffRatio.NomValParameter.Data.ValueContent.ToString(),
                            SelectedElement.DirectionalMode.ToString(),});
                    }
                }

                // More than one row means at least one element matched beyond the header, so empty
                // groups produce neither a heading nor a table.
                if (RA_inputData.Count > 1)
                {
                    // The heading is level H3, and the counters passed by ref advance the shared
                    // heading numbering.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Elements - " + EnumExtentions.GetDescription((OvercurrentElementSupervisedCurrentTypes)supervisedCurrentIndex, 0) + ":", LevelIncludeNumber.H3,
                                                     ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // There are seven widths, one for each of the seven header columns.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 50, 150, 200, 75, 75, 100, 100 }));
                }
            }
        }
        /// <summary>
        /// Each row has three cells. The empty first cell and its width of 10 act as an indent
        /// before the label and value columns.
        /// </summary>
        private void ___ReportForm_Test_Object___Overcurrent_Parameters_Tolerances()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){"",
                                                "Time Tolerance Abs.:",
                                                Utilities.ToContentString(RioData.Overcurrent.General.TolTimeAbs, FormatTypes.Time, this.GlobalSetting) });

            RA_inputData.Add(new List<string>(){"",
                                                "Time Tolerance Rel.:",
                                                Utilities.ToContentString(RioData.Overcurrent.General.TolTimeRel, FormatTypes.Percent, this.GlobalSetting) });

            RA_inputData.Add(new List<string>(){"",
                                                "Current Tolerance Abs.:",
                                                Utilities.ToContentString(RioData.Overcurrent.General.TolCurrentAbs, FormatTypes.Current, this.GlobalSetting) });

            RA_inputData.Add(new List<string>(){"",
                                                "Current Tolerance Rel.:",
                                                Utilities.ToContentString(RioData.Overcurrent.General.TolCurrentRel, FormatTypes.Percent, this.GlobalSetting) });

            RA_inputData.Add(new List<string>(){"",
                                                "Directional:",
                                                RioData.Overcurrent.General.IsDirectional ? "yes" : "no" });

            // The VT connection and CT starpoint rows are added only for directional settings,
            // after the Directional row that reads yes.
            if (RioData.Overcurrent.General.IsDirectional)
            {
                RA_inputData.Add(new List<string>(){"",
                                                    "VT connection:",
                                                     EnumExtentions.GetDescription(RioData.Overcurrent.VT.VTConnection) });

                RA_inputData.Add(new List<string>(){"",
                                                    "CT starpoint connection:",
                                                     EnumExtentions.GetDescription(RioData.Overcurrent.CT.CTGrounding) });
            }
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 180, 100 }));
        }
        /// <summary>
        /// FaultType -1 is replaced by 0 while the note text is built, so the casts to both
        /// fault-type enums use index 0. The original value is written back once the image has been
        /// added.
        /// </summary>
        private void ___ReportForm_Test_Object___Overcurrent_Parameters_Characteristics()
        {
            var FaultTypex_backup = MagneticCursor.FaultType;
            if (MagneticCursor.FaultType == -1)
            {
                MagneticCursor.FaultType = 0;
            }

            // A new list is assigned here instead of clearing the shared one, so the table holds
            // only this single-cell note row.
            RA_inputData = new List<List<string>>();
            // The same index is cast to two fault-type enums, and both descriptions appear in the
            // note. The bold tags are HTML that is passed through into the report markup.
            RA_inputData.Add(new List<string>() { "Important Note: Characteristic for <b>FaultType=" +  EnumExtentions.GetDescription((FaultTypesx)MagneticCursor.FaultType) + "</b> and <b>FaultType="
                                                  + EnumExtentions.GetDescription((OvercurrentFaultTypes)MagneticCursor.FaultType) + "</b> and <b>Angle=" + MagneticCursor.DirectionalAngle+ "</b>" });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(false, RA_inputData, new int[] { 700 }));

            // The image path is ImagePath plus a fixed file name plus the configured image type,
            // for example "Overcurrent_ImpedanceView_Zone.png" when ImageType is png.
            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Overcurrent_ImpedanceView_Zone."+ ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));

            MagneticCursor.FaultType = FaultTypex_backup; 
        }
        private void ___ReportForm_Test_Object___Overcurrent_Parameters_Directional_Plane()
        {
            // The section is skipped entirely when FaultType is 0 and the angle is 0. This check
            // runs before the -1 to 0 mapping, so FaultType -1 with angle 0 still produces the
            // section.
            if (MagneticCursor.FaultType == 0 && MagneticCursor.DirectionalAngle.Value == 0)
            {
                return;
            }

            var FaultTypex_backup = MagneticCursor.FaultType;
            if (MagneticCursor.FaultType == -1)
            {
                MagneticCursor.FaultType = 0;
            }

            // Unlike the characteristic section, this one adds its own H2 heading, which advances
            // the shared counters.
            Add_Data_To_Array(Utilities.ReportAddHeader("Directional Plane", LevelIncludeNumber.H2,
                                                         ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            RA_inputData = new List<List<string>>();
            RA_inputData.Add(new List<string>() { "Important Note: Characteristic for <b>FaultType=" +  EnumExtentions.GetDescription((FaultTypesx)MagneticCursor.FaultType) 
                                                  + "</b> and <b>FaultType=" + EnumExtentions.GetDescription((OvercurrentFaultTypes)MagneticCursor.FaultType)
                                                  + "</b> and <b>Angle=" + MagneticCursor.DirectionalAngle+ "</b>" });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(false, RA_inputData, new int[] { 700 }));

            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Overcurrent_Parameters_Directional_Plane."+ ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.DetailViewImageWidth, true));

            MagneticCursor.FaultType = FaultTypex_backup;
        }
        /// <summary>
        /// Writes a one-row table that names what triggers the pickup/trip timing. The text stays
        /// "Space Key Press" when the space key is active, or when no binary input qualifies.
        /// </summary>
        private void ___ReportForm_Test_Settings_PickUp_DropOff_Contact()
        {
            string triggerOnText = "Space Key Press";

            if (!SpacekeyIsActive)
            {
                // The scan can match only the input at triggerOnIndexOfPickupTrip, and only if its
                // target is not OFF. For example, index 2 with a live target gives "C3: " followed
                // by the target's description. An index outside the loop range, or an OFF target,
                // keeps the default text.
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.OFF && i == triggerOnIndexOfPickupTrip) 
                    {
                        triggerOnText = "C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Target.GetDescription();
                        break;
                    }
                }
            }


            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){"",
                                                triggerOnText });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150 }));
        }





        /// <summary>
        /// Writes a table of signal phasors followed by the vector image for the given suffix.
        /// </summary>
        private void ___ReportForm_Test_Results_Final_Shots_Vector_View(string extention, DataView DvVector)
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Real", "Imaginary" });
            int FaultIndexForStarOption = 0;
            for (int i = 0; i < DvVector.Count; i++)
            {
                //0:vsignal,1:amp,2:phase,3:angel,4:real,5:imagin,
                FaultIndexForStarOption += DvVector[i][0].ToString().Contains("V") ? 1 : 0;
                // Source column 3 is skipped, so the five cells are signal, amplitude, phase, real
                // part and imaginary part.
                RA_inputData.Add(new List<string>() { DvVector[i][0].ToString(), DvVector[i][1].ToString(), DvVector[i][2].ToString(), DvVector[i][4].ToString(), DvVector[i][5].ToString() });
            }

            Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, System.Drawing.Color.Silver, System.Drawing.Color.Silver, System.Drawing.Color.LightYellow, FaultIndexForStarOption, new int[] { 120, -95, -95, -95, -95 }));

            // The vector image file name is "Vectorview" plus the suffix plus the image type. It
            // is wrapped in a 500px bordered div.
            Add_Data_To_Array("<div style='border: 1px solid #ccc; width:500px'>" + Utilities.ReportAddImage(ImagePath + "Vectorview" + extention + "." + ReportSettings.ReportForm.ReportDocumentSettings.ImageType, ReportSettings.ReportForm.ReportDocumentSettings.VectorViewImageWidth, true) + "</div>");
        }


        #region private Agr(s)
        /// <summary>
        /// These flags record which result-table columns the report shows. Each one defaults to
        /// true and is reset to true before each file is read.
        /// </summary>
        bool _iTest = true;
        bool _angle = true;
        bool _iPickUpRelative = true;
        bool _factor = true;
        bool _unit = true;
        bool _tnom = true;
        bool _tact = true;
        bool _dev = true;
        bool _dev_Sec = true;
        bool _tmin = true;
        bool _tmax = true;
        bool _userComment = true;
        //-------------------------
        bool _targetType = true;
        /// <summary>
        /// The flags from here down are set only when the pickup/drop-off file is read.
        /// _userComment is shared by both readers.
        /// </summary>
        bool _resetRatio = true;
        bool _ΔTPickup = true;
        bool _ΔTDropoff = true;
        bool _Δvar = true;
        bool _start = true;
        bool _endPickup = true;
        bool _endDropoff = true;
        bool _pickUpAct = true;
        bool _dropOffAct = true;
        bool _ratioPickUpDropOff = true;
        bool _errorPickUpAct = true;
        bool _errorDropOffAct = true;
        #endregion

        #region GetActiveColumnsOfDtblShot
        /// <summary>
        /// Reads the shot-table column flags from AutoSaveFolder + room type + "Shot" + the
        /// show/hide extension. If the file is missing, or its root name is not the room type plus
        /// "Shot", every flag stays true.
        /// </summary>
        private void GetActiveColumnsOfDtblShot()
        {
            //Set All to true
            _iTest = _angle = _iPickUpRelative = _factor = _unit = _tnom = _tact = _dev = _dev_Sec = _tmin = _tmax = _userComment
            = _targetType = _resetRatio = _ΔTPickup = _ΔTDropoff = _Δvar = _start = _endPickup = _endDropoff = _pickUpAct = _dropOffAct = _ratioPickUpDropOff = _errorPickUpAct = _errorDropOffAct = true;


            var FilePath = AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention;

            if (!File.Exists(FilePath))
            {
                return;
            }
            // The root element is expected to be the document's first node. A leading comment
            // would make this cast return null.
            XElement xmlDoc = XDocument.Load(FilePath).FirstNode as XElement;

            if (xmlDoc.Name.ToString() == Type.ToString() + "Shot")
            {

                // The walk goes through the root's children through NextNode and ends at the first
                // node that is not an element.
                for (XElement element = xmlDoc.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                {
                    // Names that are not listed here are ignored. bool.Parse accepts only "True"
                    // or "False", case-insensitive with surrounding whitespace trimmed, and throws
                    // FormatException for any other text.
                    switch (element.Name.LocalName)
                    {
                        case "ITest":
                            _iTest = bool.Parse(element.Value);
                            break;
                        case "Angle":
                            _angle = bool.Parse(element.Value);
                            break;
                        case "IsRelative":
                            _iPickUpRelative = bool.Parse(element.Value);
                            break;
                        case "Factor":
                            _factor = bool.Parse(element.Value);
                            break;
                        case "Unit":
                            _unit = bool.Parse(element.Value);
                            break;
                        case "TNom":
                            _tnom = bool.Parse(element.Value);
                            break;
                        case "TAct":
                            _tact = bool.Parse(element.Value);
                            break;
                        case "Dev":
                            _dev = bool.Parse(element.Value);
                            break;
                        case "Dev_Sec":
                            _dev_Sec = bool.Parse(element.Value);
                            break;
                        case "TMin":
                            _tmin = bool.Parse(element.Value);
                            break;
                        case "TMax":
                            _tmax = bool.Parse(element.Value);
                            break;
                        case "UserComment":
                            _userComment = bool.Parse(element.Value);
                            break;
                    }
                }
            }
        }
        #endregion

        #region GetActiveColumnsOfDtblPD
        /// <summary>
        /// Works like the shot reader, but uses the "PickupDropOff" file and root name and reads
        /// the pickup/drop-off columns. A missing file or a different root name leaves every flag
        /// true.
        /// </summary>
        private void GetActiveColumnsOfDtblPD()
        {
            //Set All to true
            _iTest = _angle = _iPickUpRelative = _factor = _unit = _tnom = _tact = _dev = _dev_Sec = _tmin = _tmax = _userComment
            = _targetType = _resetRatio = _ΔTPickup = _ΔTDropoff = _Δvar = _start = _endPickup = _endDropoff = _pickUpAct = _dropOffAct = _ratioPickUpDropOff = _errorPickUpAct = _errorDropOffAct = true;


            var FilePath = AutoSaveFolder + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention;

            if (!File.Exists(FilePath))
            {
                return;
            }
            XElement xmlDoc = XDocument.Load(FilePath).FirstNode as XElement;

            if (xmlDoc.Name.ToString() == Type.ToString() + "PickupDropOff")
            {

                // As in the shot reader, the walk ends at the first child node that is not an
                // element.
                for (XElement element = xmlDoc.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                {
                    // Element names map to fields, and the "D" names map to the Δ fields, for
                    // example DTPickup to _ΔTPickup.
                    switch (element.Name.LocalName)
                    {
                        case "TargetType":
                            _targetType = bool.Parse(element.Value);
                            break;
                        case "ITest":
                            _iTest = bool.Parse(element.Value);
                            break;
                        case "Angle":
                            _angle = bool.Parse(element.Value);
                            break;
                        case "ResetRatio":
                            _resetRatio = bool.Parse(element.Value);
                            break;
                        case "DTPickup":
                            _ΔTPickup = bool.Parse(element.Value);
                            break;
                        case "DTDropoff":
                            _ΔTDropoff = bool.Parse(element.Value);
                            break;
                        case "DVar":
                            _Δvar = bool.Parse(element.Value);
                            break;
                        case "Start":
                            _start = bool.Parse(element.Value);
                            break;
                        case "EndPickup":
                            _endPickup = bool.Parse(element.Value);
                            break;
                        case "EndDropoff":
                            _endDropoff = bool.Parse(element.Value);
                            break;
                        case "PickUpAct":
                            _pickUpAct = bool.Parse(element.Value);
                            break;
                        case "DropOffAct":
                            _dropOffAct = bool.Parse(element.Value);
                            break;
                        case "RatioPickUpDropOff":
                            _ratioPickUpDropOff = bool.Parse(element.Value);
                            break;
                        case "ErrorPickUpAct":
                            _errorPickUpAct = bool.Parse(element.Value);
                            break;
                        case "ErrorDropOffAct":
                            _errorDropOffAct = bool.Parse(element.Value);
                            break;
                        case "UserComment":
                            _userComment = bool.Parse(element.Value);
                            break;
                    }
                }
            }
        }
        #endregion

        public  GraphicData GraphicData { get; set; } = new GraphicData();

        /// <summary>
        /// vccSwitch and initialControllerType go to the base constructor, and newArgument is
        /// passed on to New. All three parameters are optional.
        /// </summary>
        public AMProOvercurrentController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
            New(newArgument);
        }

        ~AMProOvercurrentController()
        {
        }

        #region Override properties.
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.OvercurrentDirectory; }
        }
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.OvercurrentReportSettingsDirectory; }
        }
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.OvercurrentReportFilesDirectory; }
        }
        public override string FileExtention
        {
            get { return Constants.OvercurrentFileExtention; }
        }
        public override int FaultTypeCount
        {
            get { return 12; }
        }
        /// <summary>
        /// This hides the base property with a typed view. The getter uses "as", so it returns null
        /// when the base cursor is not an OvercurrentTestPointElement.
        /// </summary>
        public new OvercurrentTestPointElement MagneticCursor
        {
            get { return base.MagneticCursor as OvercurrentTestPointElement; }
            set { base.MagneticCursor = value; }
        }
        /// <summary>
        /// The same typed view is applied to the base pickup/drop-off object, and it returns null
        /// when the stored object is of another type.
        /// </summary>
        public new OvercurrentPickupDropoff PickUpDropOff
        {
            get { return base.PickUpDropOff as OvercurrentPickupDropoff; }
            set { base.PickUpDropOff = value; }
        }
        #endregion

        public List<List<string>> UnitNameList { get; set; }
        public List<List<double>> IPickUpValueList { get; set; }
        /// <summary>
        /// The characteristic curves last drawn (tolerance fill and main curves), removed from the
        /// graph before the next redraw.
        /// </summary>
        public List<ZedGraph.LineItem> CharacteristicCurveList { get; set; }

        public _BaseFrag FragPDOnline { get; set; }

        public _Frame frame1 { get; set; }
        public _Frame frame2 { get; set; }

        /// <summary>
        /// Type is set before anything else, and the global setting is prepared before
        /// base.InitialData runs. The online fragment and the frames are created afterwards, so
        /// they receive XRioData, HardwareData, GlobalSetting and CharacteristicViewData as those
        /// stand at that point.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            Type = ControllerRoomTypes.Overcurrent;

            //Create GlobalSetting
            UpdateGlobalSetting(newArgument.GlobalSetting);
            //Create tblTestPoints...
            base.InitialData(newArgument);

            //---------------OnlineData-----------
            FragPDOnline = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);

            //---------------frame1-----------
            frame1 = new _Frame("Pickup", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            // The pickup frame is a step/ramp frame with six fragments, each built from the same
            // data and settings.
            frame1.Type = FrameType.StepRamp;
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame1.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            //---------------frame2-----------
            frame2 = new _Frame("DropOff", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            // The drop-off frame matches the pickup frame, with step/ramp type and six fragments.
            frame2.Type = FrameType.StepRamp;
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));
            frame2.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, true));

            //==============
            Harmonic_AddSignal = false;
            // Voltage starts disabled. OnRioChangeWhenTestIsClear turns it on once the settings
            // become directional.
            IsVoltageEnable = false;
        }

        #region Override methods

        /// <summary>
        /// When no setting exists yet, it is cloned from the overcurrent template, or newly created
        /// for Overcurrent if byTemplate is false. An existing setting is overwritten from the
        /// template only when byTemplate is true; otherwise it is left unchanged.
        /// </summary>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            if (GlobalSetting == null)
            {
                GlobalSetting = byTemplate ? Global.SWS.Settings.GlobalSettingsPackage.OvercurrentGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.Overcurrent);
            }
            else if (byTemplate)
            {
                GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.OvercurrentGlobalSettings);
            }
        }
        /// <summary>
        /// The overcurrent controller answers this hook by redrawing its curves.
        /// </summary>
        public override void UpdateCurve_IfOverCurrent()
        {
            UpdateCurves();
        }

        /// <summary>
        /// EnabledVoltage is called only when voltage goes from disabled to enabled. For example,
        /// if a directional setting arrives while voltage is off, it is called once, and later
        /// calls find the backup already true and skip it. This method never disables voltage.
        /// </summary>
        public override void OnRioChangeWhenTestIsClear()
        {
            bool IsVoltageEnable_backup = IsVoltageEnable;

            if (RioData.Overcurrent.General.IsDirectional)
            {
                IsVoltageEnable = true;
            }
            if (!IsVoltageEnable_backup && IsVoltageEnable)
            {
                EnabledVoltage();
            }

            // The base handling runs last, after the voltage state has been updated.
            base.OnRioChangeWhenTestIsClear();
        }
        #endregion

    }
}
