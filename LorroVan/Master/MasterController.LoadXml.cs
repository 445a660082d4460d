/*
 * Restores a master controller's state from XML by walking the direct children of a controller
 * element and dispatching each by its local name. Display-setting children are handed to Utilities
 * to be written under AutoSaveFolder, scalar children set properties, and nested children go to
 * the owning objects' own LoadXml. Some sections are read only when the caller flags an old-format
 * file. Loading TestNear reads XRioData and HardwareData, so LoadForReport loads those first and
 * then the room XML. Problems are added to ErrorWarnings rather than thrown by LoadXml and
 * LoadXmlAnalogActualValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LorroVan.General;
using LorroVan.Room;
using QuareLia;
using QuareLia.DataManager;

namespace LorroVan.Master
{
    public partial class MasterController:RoomController
    {
        #region Methods/Functions      

        #region Load

        /// <summary>
        /// Reads one controller element into this instance, appending problems to ErrorWarnings.
        /// When oldVersion is false, the XRio, hardware, report and block-report sections inside
        /// the element are skipped without any warning.
        /// </summary>
        public virtual void LoadXml(XElement xElement, bool oldVersion = false)//could be overridden 
        {
            string thisClassName = "MasterController";
            try
            {
                // The first test uses the local name only. The second compares the full XName
                // built from the string, so it matches an AbstractController root only when that
                // root has no namespace.
                if (xElement.Name.LocalName == thisClassName || xElement.Name == "AbstractController")
                {
                    // The explicit cast throws if the first child is text or a comment. The catch
                    // below then logs the whole element as invalid.
                    XElement xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        string loopxmlElementName = xelement.Name.LocalName;
                        // Name tests use Contains, so any name holding one of these substrings
                        // matches. Where the substring is built from Type, a Type of X matches
                        // names such as XShot or XCheck.
                        bool IsSpecialeRoomController = loopxmlElementName == "VectorView" ||
                            loopxmlElementName == "VectorView_Report" ||
                            loopxmlElementName == "SignalView" ||
                            loopxmlElementName == "SignalView_Report" ||
                            loopxmlElementName == "TestObject" ||
                            loopxmlElementName.Contains("TimeAssessment") ||
                            loopxmlElementName.Contains("LevelAssessment") ||
                            loopxmlElementName.Contains("RampAssessment") ||
                            loopxmlElementName.Contains("CalculatedConditions") ||
                            loopxmlElementName.Contains("TransientAssessment") ||
                            loopxmlElementName.Contains(Type.ToString() + "Shot")||
                            loopxmlElementName.Contains(Type.ToString() + "Check") ||
                            loopxmlElementName.Contains(Type.ToString() + "Search")||
                            loopxmlElementName.Contains(Type.ToString() + "Stability")||
                            loopxmlElementName.Contains(Type.ToString() + "PickupDropOff");
                        if (IsSpecialeRoomController)
                        {
                            string FileExtention = Constants.ShowHideTableFileExtention;
                            // A _Report suffix selects the report extension and is removed from
                            // the name. So VectorView_Report is saved under the name VectorView,
                            // with the report extension instead of the normal one.
                            if (loopxmlElementName.Contains("_Report"))
                            {
                                FileExtention = Constants.ShowHideTableInReportFileExtention;
                                loopxmlElementName = loopxmlElementName.Replace("_Report", "");
                            }
                            // xelement.Value is the concatenated text of the element and its
                            // descendants, passed on as the settings content.
                            Utilities.LoadXmlOfDisplaySetting(xelement.Value.ToString(), Constants.Path_Rooming_Elvotec_DisplaySettings_ShowHideTableColumns, AutoSaveFolder, loopxmlElementName, FileExtention);
                        }
                        else if (loopxmlElementName.Contains("MainFormLayout"))
                        {
                            // Layout content is filed under ControllerType rather than the element
                            // name, so any element whose name contains MainFormLayout lands in the
                            // same layout target.
                            Utilities.LoadXmlOfDisplaySetting(xelement.Value.ToString(), Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout, AutoSaveFolder, ControllerType, Constants.LayoutFileExtention);
                        }
                        else
                        {
                            switch (loopxmlElementName)
                            {
                                // These names are recognised but ignored. Listing them keeps them
                                // out of the default branch, which would report them as unknown.
                                case "StartingColor": break;
                                case "TrippingColor": break;
                                case "StateHtml": break;
                                case "WattStoreEValuerms": break;
                                case "VarStoreEValuerms": break;
                                case "Aspect": break;
                                case "ExtendedColor": break;
                                case "NoneTrippingColor": break;
                                case "TestRemote": break;
                                case "TestObjectName": break;
                                case "UserComment": break;
                                case "TesterMan": break;
                                case "TesterCompany": break;
                                case "TestApprovedBy": break;
                                case "ReportIncludeNumber": break;
                                case "ReportBrowseCustom": break;
                                case "ExcelFileName": break;
                                case "ReportBannerFileName": break;
                                case "SelectedReportForm": break;
                                case "ReportRefreshOnline": break;
                                case "isFirstPoint": break;
                                case "FragOrangeForVector": break;
                                case "FragForVector": break;
                                // A nested RoomController element carries the base-class state, so
                                // it goes to the base loader instead of this override.
                                case "RoomController": base.LoadXml(xelement); break;
                                // The password fields take the raw element text as it stands, with
                                // no parsing or checks.
                                case "PasswordFileFullPermision": PasswordFileFullPermisionMD5 = xelement.Value; break;
                                case "PasswordFileReadOnlyWithTest": PasswordFileReadOnlyWithTestMD5 = xelement.Value; break;
                                case "PasswordFileReadOnlyWithoutTest": PasswordFileReadOnlyWithoutTestMD5 = xelement.Value; break;
                                case "CanEdit": CanEdit = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings); break;
                                case "RampInPrefault": RampInPrefault = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings); break;
                                case "IsCycleBased":
                                    // The three flags below are copied into GlobalSetting as soon
                                    // as they are read.
                                    IsCycleBased = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings);
                                    GlobalSetting.IsCycleBased = IsCycleBased;
                                    break;
                                case "IsPrimary":
                                    IsPrimary = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings);
                                    GlobalSetting.IsPrimary = IsPrimary;
                                    break;
                                case "IsRelative":
                                    IsRelative = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings);
                                    GlobalSetting.IsRelative = IsRelative;
                                    break;

                                // Enum.Parse throws on a name not in the enum. The catch then
                                // stops the load, so later children are not read.
                                case "VectorViewType": VectorViewData.Primary.CurrentMode = (VectorViewModes)Enum.Parse(typeof(VectorViewModes), xelement.Value); break;
                                case "ReferencedSignalName": ReferencedSignalName = xelement.Value; break;

                                case "RoomState": RoomState = (StartStopClearStates)Enum.Parse(typeof(StartStopClearStates), xelement.Value); break;
                                case "TestNear":
                                    // TestNear gets this controller's XRioData before loading, so
                                    // XRioData must already be loaded at this point.
                                    TestNear.XRioData = this.XRioData;
                                    TestNear.LoadXml(xelement.FirstNode as XElement);
                                    // The binary-input calibration slots are rewritten only when
                                    // there are more than 30 values and the value at index 4 is
                                    // non-zero and outside the open range from 1.8e8 to 5.1e8. For
                                    // example, a value of 3e8 or 0 leaves the loaded values as
                                    // they are.
                                    if (TestNear.AnalogActualCount() > 30 &&
                                        !(TestNear.AnalogActualRead(4) > 1.8e8 && TestNear.AnalogActualRead(4) < 5.1e8 || TestNear.AnalogActualRead(4) == 0))
                                    {
                                        // Each binary input i owns two slots starting at 4 + 2i:
                                        // an Spi value and an AC value. Input 0 uses slots 4 and
                                        // 5, and input 2 uses slots 8 and 9.
                                        for (int i = 0; i < Constants.BinaryInputCount; i++)
                                        {
                                            // HardwareData must already be loaded here, because
                                            // each input's contact type picks the constants
                                            // written below. NewOldTypeForCalibration selects the
                                            // row of each constant table.
                                            switch (HardwareData.BinaryInputConfig.ContactDataList[i].Type)
                                            {
                                                case BinaryInputContactTypes.DC24:
                                                    TestNear.AnalogActualEdit(4 + (2 * i), 0);
                                                    TestNear.AnalogActualEdit(4 + (2 * i) + 1, 0);
                                                    break;
                                                case BinaryInputContactTypes.Ac188:
                                                    TestNear.AnalogActualEdit(4 + (2 * i), Constants.CalibrationBinaryInput_Wet188_Spi[i][(int)NewOldTypeForCalibration, 0]);
                                                    TestNear.AnalogActualEdit(4 + (2 * i) + 1, Constants.CalibrationBinaryInput_Wet188_ACValue[(int)NewOldTypeForCalibration, 0]);
                                                    break;
                                                case BinaryInputContactTypes.Ac30:
                                                    TestNear.AnalogActualEdit(4 + (2 * i), Constants.CalibrationBinaryInput_Wet30_Spi[i][(int)NewOldTypeForCalibration, 0]);
                                                    TestNear.AnalogActualEdit(4 + (2 * i) + 1, Constants.CalibrationBinaryInput_Wet30_ACValue[(int)NewOldTypeForCalibration, 0]);
                                                    break;
                                                case BinaryInputContactTypes.Ac45:
                                                    TestNear.AnalogActualEdit(4 + (2 * i), Constants.CalibrationBinaryInput_Wet45_Spi[i][(int)NewOldTypeForCalibration, 0]);
                                                    TestNear.AnalogActualEdit(4 + (2 * i) + 1, Constants.CalibrationBinaryInput_Wet45_ACValue[(int)NewOldTypeForCalibration, 0]);
                                                    break;
                                            }

                                            // These two writes run after the switch for inputs
                                            // that are not DC24, Ac188 or Ac30, so those pairs
                                            // hold the Wet45 constants.
                                            if (HardwareData.BinaryInputConfig.ContactDataList[i].Type != BinaryInputContactTypes.DC24 &&
                                                HardwareData.BinaryInputConfig.ContactDataList[i].Type != BinaryInputContactTypes.Ac188 &&
                                                HardwareData.BinaryInputConfig.ContactDataList[i].Type != BinaryInputContactTypes.Ac30)
                                            {
                                                TestNear.AnalogActualEdit(4 + (2 * i), Constants.CalibrationBinaryInput_Wet45_Spi[i][(int)NewOldTypeForCalibration, 0]);
                                                TestNear.AnalogActualEdit(4 + (2 * i) + 1, Constants.CalibrationBinaryInput_Wet45_ACValue[(int)NewOldTypeForCalibration, 0]);
                                            }
                                        }

                                        // After the per-input pairs, fixed slots 20 to 23 get the
                                        // Bin9 and Bin10 Spi and value constants from the same
                                        // NewOldTypeForCalibration row.
                                        TestNear.AnalogActualEdit(20, Constants.CalibrationAnalogInput_Bin9ACG1_Spi[(int)NewOldTypeForCalibration, 0]);
                                        TestNear.AnalogActualEdit(21, Constants.CalibrationAnalogInput_Bin9ACG1_Value[(int)NewOldTypeForCalibration, 0]);
                                        TestNear.AnalogActualEdit(22, Constants.CalibrationAnalogInput_Bin10ACG1_Spi[(int)NewOldTypeForCalibration, 0]);
                                        TestNear.AnalogActualEdit(23, Constants.CalibrationAnalogInput_Bin10ACG1_Value[(int)NewOldTypeForCalibration, 0]);
                                    }
                                    // The frame patch runs on every TestNear load, even when the
                                    // calibration block above was skipped. A StepRamp frame with
                                    // exactly 5 frags, or a Quick frame with exactly 4, gets one
                                    // new _BaseFrag added. A frame with another count is left
                                    // alone.
                                    for (int i = 0; i < TestNear.FrameList.Count; i++)
                                    {
                                        if (TestNear.FrameList[i].Type == FrameType.StepRamp && TestNear.FrameList[i].FragCount == 5)
                                        {
                                            TestNear.FrameList[i].AddFrag(new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false));
                                        }
                                        if (TestNear.FrameList[i].Type == FrameType.Quick && TestNear.FrameList[i].FragCount == 4)
                                        {
                                            TestNear.FrameList[i].AddFrag(new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false));
                                        }
                                    }
                                    // Runs after the calibration and frame changes, so the final
                                    // info is computed from the patched TestNear.
                                    CalculateFinalInfoInLoad();
                                    break;
                                case "TestObjectInfo": XRioData.TestObjectInfo.LoadXml(xelement.FirstNode as XElement); break;
                                case "StartDateTime":
                                    // The text 0 means no date stored, and the property keeps its
                                    // current value. Any other text is parsed as an OLE Automation
                                    // date, whose integer part counts days from 30 December 1899.
                                    if (xelement.Value != "0")
                                        StartDateTime = DateTime.FromOADate(Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings));//Dattime 
                                    break;
                                case "StartDateTimeAccordingToGPS":
                                    if (xelement.Value != "0")
                                        StartDateTimeAccordingToGPS = DateTime.FromOADate(Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings));//Dattime 
                                    break;
                                case "EndDateTime":
                                    if (xelement.Value != "0")
                                        EndDateTime = DateTime.FromOADate(Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings));//Dattime 
                                    break;
                                // The text ___ stands for the degree sign in the stored
                                // coordinates, so 12___30 becomes 12°30.
                                case "Longitude": Longitude = xelement.Value.Replace("___", "°"); break;
                                case "Latitude": Latitude = xelement.Value.Replace("___", "°"); break;
                                // NewFirmware and VersionOfHardware both set VersionOfHardware, so
                                // whichever element comes later in the file wins. The int cast
                                // truncates, so 2.9 becomes 2.
                                case "NewFirmware": VersionOfHardware = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "VersionOfHardware": VersionOfHardware = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "ADVersion": ADVersion = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "PowerProtectionOnMeansCalibLessThan4200":
                                    bool PowerProtectionOnMeansCalibLessThan4200 = Utilities.ParseBool(xelement, thisClassName, ErrorWarnings);
                                    // Element order matters here. The change from 2 to 3 only
                                    // happens if VersionOfHardware was already read from an
                                    // earlier sibling.
                                    if (VersionOfHardware == 2 && PowerProtectionOnMeansCalibLessThan4200)
                                        VersionOfHardware = 3;
                                    break;
                                case "NumberOf100u": NumberOf100u = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "DeviceSerial": DeviceSerialTestedForReportAndSaveToFile = xelement.Value; break;
                                case "DeviceVersion": DeviceVersionTestedForReportAndSaveToFile = xelement.Value; break;
                                case "CharacteristicViewData":
                                    CharacteristicViewData.LoadXml(xelement.FirstNode as XElement);
                                    // The child's warnings are merged into this controller's list,
                                    // so callers see one combined list.
                                    ErrorWarnings.AddRange(CharacteristicViewData.ErrorWarnings);
                                    break;
                                case "SignalViewData":
                                    SignalViewData.LoadXml(xelement.FirstNode as XElement);
                                    ErrorWarnings.AddRange(SignalViewData.ErrorWarnings);
                                    break;
                                case "VectorViewData":
                                    VectorViewData.LoadXml(xelement.FirstNode as XElement);
                                    ErrorWarnings.AddRange(SignalViewData.ErrorWarnings);
                                    break;
                                case "GlobalSetting":
                                    GlobalSetting.LoadXml(xelement.FirstNode as XElement);
                                    ErrorWarnings.AddRange(GlobalSetting.ErrorWarnings);
                                    break;
                                case "AD9": AD9 = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "AD10": AD10 = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                // Paired case labels accept several element names for the same
                                // field. For example, FinalTime and WattFinalTime both set
                                // WattFinalTime.
                                case "WattFinalTime":
                                case "FinalTime": WattFinalTime = Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "WattStoreEValueintegral":
                                case "StoreEValueintegral": WattStoreEValueintegral = Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "CounterPuls":
                                case "WattCounterPuls":
                                case "StoreEValuerms": WattCounterPuls = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "VarFinalTime": VarFinalTime = Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "VarStoreEValueintegral": VarStoreEValueintegral = Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "VarCounterPuls": VarCounterPuls = (int)Utilities.ParseDouble(xelement, thisClassName, ErrorWarnings); break;
                                case "RioDataContainer":
                                    // Without oldVersion this section is ignored. CalcUpdaters and
                                    // the error merge follow the XRio load, so both see the new
                                    // data.
                                    if (oldVersion)
                                    {
                                        XRioData.LoadXml(xelement);
                                        CalcUpdaters();
                                        ErrorWarnings.AddRange(XRioData.GetErrors());
                                    }
                                    break;
                                case "HardwareConfig":
                                    if (oldVersion)
                                    {
                                        HardwareData.LoadXml(xelement.FirstNode as XElement);
                                        ErrorWarnings.AddRange(HardwareData.ErrorWarnings);
                                    }
                                    break;

                                // ReportForms hands over the element itself, while ReportSettings
                                // hands over its first child. Both feed the same ReportSettings
                                // loader.
                                case "ReportForms":
                                    if (oldVersion)
                                    {
                                        ReportSettings.LoadXml(xelement);
                                    }
                                    break;
                                case "ReportSettings":
                                    if (oldVersion)
                                    {
                                        ReportSettings.LoadXml(xelement.FirstNode as XElement);
                                    }
                                    break;
                                case "XRioBlockReportItems":
                                    if (oldVersion)
                                    {
                                        LoadXmlXRioBlockReportItems(xelement);
                                    }
                                    break;
                                // An unknown name is logged with its path, and the loop carries on
                                // with the next sibling.
                                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", thisClassName, xelement.Name.LocalName, Utilities.GetPath(xelement), ErrorWarningTypes.Error)); break;
                            }
                        }
                        // Casting the next sibling throws if it is text or a comment. That ends
                        // the loop through the catch, and the siblings read so far keep their
                        // effects.
                        xelement = (XElement)xelement.NextNode;
                    }
                    // The actual main line and its RMS are recomputed only when there are values,
                    // and only for a Normal initial controller type or a non-Normal room type. A
                    // first value of exactly 0 selects the old-files variant of the calculation.
                    if ((InitialControllerType == InitialControllerTypes.Normal || Type != ControllerRoomTypes.Normal) && TestNear.AnalogActualCount() > 0)
                    {
                        if (TestNear.AnalogActualRead(0) == 0)
                            CalculateLineItemActualMainAndItsRMSOldFiles(0);
                        else
                            CalculateLineItemActualMainAndItsRMS(0);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", thisClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
                }
            }
            catch (Exception)
            {
                // An exception at any step leaves the properties already assigned in place and
                // adds one Invalid element entry for the root element.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", thisClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
            }
          
            // Runs even after an error, so channel names follow the current SignalViewData
            // operation list.
            UpdateCalculatedChannelName();

        }

        /// <summary>
        /// Replaces TestNear's actual analog values with one value per child of an
        /// AnalogActualValue element. It then recomputes the main line the same way LoadXml does.
        /// </summary>
        public void LoadXmlAnalogActualValue(XElement xElement)
        {
            string thisClassName = "AnalogActualValue";
            try
            {
                if (xElement.Name.LocalName == thisClassName)
                {
                    XElement xelement = (XElement)xElement.FirstNode;
                    // The list is emptied and the start index reset before parsing, so the values
                    // never mix with earlier ones.
                    TestNear.AnalogActualClear();
                    TestNear.StartIndexForCalculateActual = 0;
                    foreach (XNode innerXml in xElement.Nodes())
                    {

                        // A non-element child gives null here, and the next line then throws. The
                        // catch logs it, and the values added before it stay in the list.
                        var a = (innerXml as XElement);
                        // Double.Parse uses the current culture, so the decimal separator in the
                        // file must match it, or the parse throws and the catch logs it.
                        TestNear.AnalogActualAdd(Double.Parse(a.Value.ToString()));
                    }
                    if (TestNear.AnalogActualCount() > 0)
                    {
                        if (TestNear.AnalogActualRead(0) == 0)
                            CalculateLineItemActualMainAndItsRMSOldFiles(0);
                        else
                            CalculateLineItemActualMainAndItsRMS(0);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", thisClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", thisClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
            }
        }

        /// <summary>
        /// Rebuilds the block report list from scratch: each child element becomes one
        /// XRio_Block_Report loaded from that child. There is no try block here, so an exception
        /// from a child's load leaves the list partly filled and propagates to the caller.
        /// </summary>
        public void LoadXmlXRioBlockReportItems(XElement xElement)
        {
            XRioBlockReportItems.Clear();
            foreach (XElement XelementRootObject in xElement.Elements())
            {

                XRio_Block_Report blockReport = new XRio_Block_Report();
                blockReport.LoadXml(XelementRootObject);
                XRioBlockReportItems.Add(blockReport);
            }
        }

        /// <summary>
        /// Makes this controller a copy of other by serialising other's parts with this instance's
        /// ForReport flag and loading them back. The load order matters: XRio and hardware data
        /// come before the room XML because the TestNear load reads both.
        /// </summary>
        public void LoadForReport(MasterController other)
        {
            XElement roomXml = other.GetXml(ForReport);
            XElement analogActualValueXml = other.GetXmlAnalogActualValue(ForReport);
            XElement XRioXml = other.XRioData.GetXml(ForReport);
            XElement HardwareConfigXml = other.HardwareData.GetXml(ForReport);
            XElement ReportSetitngXml = other.ReportSettings.GetXml(ForReport);
            // The six fragments are bundled into one room-file object, and its properties supply
            // the XML for each load step below.
            MasterControllerRoomFile MasterControllerRoomFile = new MasterControllerRoomFile(roomXml, analogActualValueXml, XRioXml, HardwareConfigXml, ReportSetitngXml, other.GetXmlXRioBlockReportItems());
            this.XRioData.LoadXml(MasterControllerRoomFile.XRio);
            this.UpdateOfValues();
            this.HardwareData.LoadXml(MasterControllerRoomFile.HardwareConfig);
            this.ReportSettings.LoadXml(MasterControllerRoomFile.ReportSettings);
            // Called without oldVersion, so any XRio, hardware or report sections inside the room
            // XML are skipped. Those parts were loaded from their own fragments just above.
            this.LoadXml(MasterControllerRoomFile.RoomXml);
            this.CalcUpdaters();
            // For reports, the analog actual values and main line items are assigned straight from
            // other instead of being parsed from XML.
            if (ForReport)
            {
                TestNear.AnalogActualValue = other.TestNear.AnalogActualValue;
                LineItemAnalogActualValueMain = other.LineItemAnalogActualValueMain;
                LineItemDigitalActualValueMain = other.LineItemDigitalActualValueMain;
            }
            else
                this.LoadXmlAnalogActualValue(MasterControllerRoomFile.AnalogActualValue);
            LoadXmlXRioBlockReportItems(MasterControllerRoomFile.XRioBlockReport);
            // LiveData is assigned from other, not rebuilt. AfterLoad runs last, once every part
            // has been loaded.
            Communication.LiveData = other.Communication.LiveData;
            this.AfterLoad(true);
        }
        #endregion
        #region Save

        /// <summary>
        /// Passes the current SignalViewData operation list to TestNear. LoadXml calls this at its
        /// end, after SignalViewData has been loaded.
        /// </summary>
        public void UpdateCalculatedChannelName()
        {
            TestNear.UpdateCalculatedChannelName(SignalViewData.OperationList);
        }

        #endregion

        #endregion

    }
}
