/*
 * Keeps the last known XML of a room and tells whether a newer copy differs from it.
 * MasterControllerRoomFile tracks six separate trees. IsChanged compares each against the stored
 * baseline and builds ChangeMessage from one line per changed part. Some comparisons first blank
 * or align elements that should not count, or cut long decimal fractions to five digits. When
 * asked to, each comparison writes the new and old XML to text files under the auto-save path, and
 * removes those files when nothing changed. VccControllerRoomFile does the same for a single room
 * tree with a plain deep comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace QuareLia.DataManager
{
    /// <summary>
    /// ChangeMessage is filled by the IsChanged methods of the derived classes and is replaced on
    /// every call.
    /// </summary>
    public class RoomFile
    {
        #region Properties
        public string ChangeMessage { get; set; }
        #endregion
    }

    
    public class MasterControllerRoomFile : RoomFile, IDisposable
    {
        #region Properties
        public XElement RoomXml { get; set; }
        public XElement AnalogActualValue { get; set; }
        public XElement XRio { get; set; }
        public XElement HardwareConfig { get; set; }
        public XElement ReportSettings { get; set; }
        public XElement XRioBlockReport { get; set; }
        #endregion
        #region Ctor
        public MasterControllerRoomFile()
        {

        }
        /// <summary>
        /// The parameter order differs from Set, but each argument is passed to its matching Set
        /// parameter, so every tree lands in the right property.
        /// </summary>
        public MasterControllerRoomFile(XElement roomXml = null, XElement analogActualValueXml = null, XElement xRio = null, XElement hardwareConfig = null, XElement reportSettings = null, XElement xRioBlockReport = null)
        {
            this.Set(xRio, hardwareConfig, reportSettings, roomXml, analogActualValueXml, xRioBlockReport);
        }
        #endregion
        #region Get Set
        /// <summary>
        /// Stores the given elements by reference, not as copies. A null argument keeps the current
        /// value, so Set can update some trees and leave the others alone. Because the references
        /// are shared, later comparisons and Dispose modify the caller's elements too.
        /// </summary>
        public void Set(XElement xRio = null, XElement hardwareConfig = null, XElement reportSettings = null, XElement roomXml = null, XElement analogActualValueXml = null, XElement xRioBlockReport = null)
        {
            if (roomXml != null)
            {
                this.RoomXml = roomXml;
            }
            if (analogActualValueXml != null)
            {
                this.AnalogActualValue = analogActualValueXml;
            }
            if (xRio != null)
            {
                this.XRio = xRio;
            }
            if (hardwareConfig != null)
            {
                this.HardwareConfig = hardwareConfig;
            }
            if (reportSettings != null)
            {
                this.ReportSettings = reportSettings;
            }
            if (xRioBlockReport != null)
            {
                this.XRioBlockReport = xRioBlockReport;
            }
        }
        #endregion
        #region Functions
        #region Patterns
        /// <summary>
        /// Keeps only the first five digits after a decimal point. For example, "1.2345678" matches
        /// with p1 = "1", p2 = "23456" and p3 = "78", and becomes "1.23456". A value with exactly
        /// five decimals matches as well and is rewritten unchanged, while one with fewer than five
        /// does not match.
        /// </summary>
        private string pattern1 = @"(?<p1>\d*)\.(?<p2>\d{5})(?<p3>\d*)";
        private string replace1 = "${p1}.${p2}";

        private string pattern2 = @"\-?\d*\.\d*E\-d*1\d";

        private string pattern3 = @"(?<p1>\d*)\.(?<p2>[1-9]*)(?<p3>0+<)";
        #endregion
        /// <summary>
        /// Walks the tree depth first and rewrites the text of leaf elements in place. Attributes
        /// are not touched, and the three patterns run in a fixed order on each leaf value.
        /// </summary>
        private void ReplaceXElementsByPatterns(XElement xelement)
        {
            foreach (XElement element in xelement.Elements())
            {
                if (element.HasElements)
                {
                    ReplaceXElementsByPatterns(element);
                }
                else
                {
                    if (Regex.IsMatch(element.Value, pattern1))
                    {
                        element.Value = Regex.Replace(element.Value, pattern1, replace1);
                    }
                    if (Regex.IsMatch(element.Value, pattern2))
                    {
                        element.Value = Regex.Replace(element.Value, pattern2, replace1);
                    }
                    if (Regex.IsMatch(element.Value, pattern3))
                    {
                        element.Value = Regex.Replace(element.Value, pattern3, replace1);
                    }
                }
            }
        }
        /// <summary>
        /// Both trees are changed in place before comparing, so after this call the stored baseline
        /// and the caller's new tree both hold the shortened numbers. Two values that differ only
        /// after the fifth decimal, such as "0.1234567" and "0.1234589", both become "0.12345" and
        /// compare equal.
        /// </summary>
        private bool IsChanged_IgnoreNumberOfDigitsAfterFloatingPoint(XElement oldXelement, XElement newXelement, bool writeToFile)
        {
            ReplaceXElementsByPatterns(oldXelement);

            ReplaceXElementsByPatterns(newXelement);


            bool isChanged = !XNode.DeepEquals(oldXelement, newXelement);
            
            // The files sit under the auto-save path with fixed names, so each call overwrites the
            // previous pair. Write errors are not caught, but delete errors are ignored.
            if (writeToFile)
            {
                string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlRoomNew.txt", newXelement.ToString());
                    File.WriteAllText(filename + "xmlRoomOld.txt", oldXelement.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlRoomNew.txt")) { File.Delete(filename + "xmlRoomNew.txt"); }
                        if (File.Exists(filename + "xmlRoomOld.txt")) { File.Delete(filename + "xmlRoomOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// On the first call the new tree is stored as a deep copy to serve as the baseline, and
        /// the result is false. The baseline is never replaced here after that, so later calls
        /// always compare against the first tree or the one given to Set.
        /// </summary>
        public bool IsChangedRoomXml(XElement newRoomXml, bool writeToFile)
        {
            // Elements with these local names hold view, layout, timing and device details. Their
            // text is emptied in both trees so that only the rest of the room counts as a change.
            string[] attributesThatShouldBeIgnoredInChangesDetection = new string[] { "Aspect", "Ymax", "Ymin", "ImpYmax", "ImpYmin", "ImpXmax", "ImpXmin", "zaribHeight",
                                                                                      "RoomState", "ExcelFileName", "StartDateTime", "EndDateTime", "DeviceSerial", "DeviceVersion", "CurveName", "Tmax", "C2Time", "C3Time",
                                                                                      "MeasurmentTab", "DetailViewSelectedTab", "TestViewSelectedTabIndex", "TestType", "IsVisible", "MainFormLayout", "LayoutStyle", "VectorView",
                                                                                      "SignalView", "TimeAssessment", "LevelAssessment", "RampAssessment", "CalculatedConditions", "TransientAssessment", "DistanceShot",
                                                                                      "DifferentialShot", "DifferentialHarmonicShot", "OvercurrentShot", "DistanceCheck", "DifferentialCheck", "DifferentialHarmonicCheck",
                                                                                      "DistanceSearch", "DifferentialSearch", "DifferentialHarmonicSearch", "DifferentialStability", "OvercurrentPickupDropOff",
                                                                                      "FragOrangeForVector", "FragBlueForVector", "FragForVector", "TemplateType"};
            
            
            bool isChanged = false;
            if (this.RoomXml == null)
            {
                this.RoomXml = new XElement(newRoomXml);
            }
            else
            {
                for (int methodCounter = 0; methodCounter < attributesThatShouldBeIgnoredInChangesDetection.Length; methodCounter++)
                {
                    // These queries are lazy, so every Count and ElementAt call below runs the
                    // search again over the tree as it is at that moment.
                    IEnumerable<XElement> newRoomXmlElements = newRoomXml.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]);
                    IEnumerable<XElement> oldRoomXmlElements = this.RoomXml.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]);

                    // Matches are blanked in document order, pair by pair. If the new tree has
                    // three "Aspect" elements and the old one has two, the first two of each are
                    // emptied and the third keeps its text. Counts that differ but are both
                    // non-zero can therefore still report a change.
                    for (int i = 0; i < Math.Min(newRoomXmlElements.Count(), oldRoomXmlElements.Count()); i++)
                    {
                        newRoomXmlElements.ElementAt(i).Value = "";
                        oldRoomXmlElements.ElementAt(i).Value = "";
                    }

                    // When one side has no match at all, every match on the other side is emptied.
                    // A part that was added or removed is then ignored as long as its text was the
                    // only difference.
                    if (newRoomXmlElements.Count() == 0 || oldRoomXmlElements.Count() == 0)
                    {
                        for (int i = 0; i < Math.Max(newRoomXmlElements.Count(), oldRoomXmlElements.Count()); i++)
                        {
                            if (newRoomXmlElements.Count() == 0)
                            {
                                oldRoomXmlElements.ElementAt(i).Value = "";
                            }

                            if (oldRoomXmlElements.Count() == 0)
                            {
                                newRoomXmlElements.ElementAt(i).Value = "";
                            }
                        }
                    }
                }
                // The decimal cut is tried only when the trees differ. The && short-circuits, so
                // an equal pair skips the helper and its file writes and deletes.
                isChanged = (!XNode.DeepEquals(this.RoomXml, newRoomXml) && this.IsChanged_IgnoreNumberOfDigitsAfterFloatingPoint(this.RoomXml, newRoomXml, writeToFile));
            }
            return isChanged;
        }

        /// <summary>
        /// The baseline is set on the first call in the same way as for the room tree. After that,
        /// any difference at all counts, with no fields ignored and no decimal cut.
        /// </summary>
        public bool IsChangedAnalogActualValue(XElement newAnalogActualValue, bool writeToFile)
        {
            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
            bool isChanged = false;
            if (this.AnalogActualValue == null)
            {
                this.AnalogActualValue = new XElement(newAnalogActualValue);
            }
            else
            {
                isChanged = (!XNode.DeepEquals(this.AnalogActualValue, newAnalogActualValue));
            }
            if (writeToFile)
            {
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlAnalogActualValueNew.txt", newAnalogActualValue.ToString());
                    // The old side written here is the stored baseline, which this method never
                    // replaces after the first call.
                    File.WriteAllText(filename + "xmlAnalogActualValueOld.txt", this.AnalogActualValue.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlAnalogActualValueNew.txt")) { File.Delete(filename + "xmlAnalogActualValueNew.txt"); }
                        if (File.Exists(filename + "xmlAnalogActualValueOld.txt")) { File.Delete(filename + "xmlAnalogActualValueOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// Only the first ChangeDate element is aligned, and only when both trees have one. The new
        /// tree is changed in place: it takes the old value, so that element can no longer cause a
        /// difference.
        /// </summary>
        public bool IsChangedXRio(XElement newXRio, bool writeToFile)
        {
            //set XRio ChangDate value the same in newRoomXml and RoomXml, so we wont have false detection if Changedate is the only difference
            string[] attributesThatShouldBeIgnoredInChangesDetection = new string[] { "ChangeDate" };

            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;

            bool isChanged = false;
            if (this.XRio == null)
            {
                this.XRio = new XElement(newXRio);
            }
            else
            {
                for (int methodCounter = 0; methodCounter < attributesThatShouldBeIgnoredInChangesDetection.Length; methodCounter++)
                {
                    if (newXRio.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]).Count() > 0 && this.XRio.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]).Count() > 0)
                    {
                        XElement newXRioElemnet = newXRio.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]).ElementAt(0);
                        XElement oldXRioElemnet = this.XRio.DescendantsAndSelf(attributesThatShouldBeIgnoredInChangesDetection[methodCounter]).ElementAt(0);
                        newXRioElemnet.Value = (oldXRioElemnet.Value);
                    }
                }
                // False is passed so the helper writes no files; this method writes its own XRio
                // files below.
                isChanged = (!XNode.DeepEquals(this.XRio, newXRio) && this.IsChanged_IgnoreNumberOfDigitsAfterFloatingPoint(this.XRio, newXRio, false));
            }
            if (writeToFile)
            {
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlXRioNew.txt", newXRio.ToString());
                    File.WriteAllText(filename + "xmlXRioOld.txt", this.XRio.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlXRioNew.txt")) { File.Delete(filename + "xmlXRioNew.txt"); }
                        if (File.Exists(filename + "xmlXRioOld.txt")) { File.Delete(filename + "xmlXRioOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        public bool IsChangedHardwareConfig(XElement newHardwareConfig, bool writeToFile)
        {
            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
            bool isChanged = false;
            if (this.HardwareConfig == null)
            {
                this.HardwareConfig = new XElement(newHardwareConfig);
            }
            else
            {
                // Same decimal cut as the XRio tree, with the file handling done here instead of
                // in the helper.
                isChanged = (!XNode.DeepEquals(this.HardwareConfig, newHardwareConfig) && this.IsChanged_IgnoreNumberOfDigitsAfterFloatingPoint(this.HardwareConfig, newHardwareConfig, false));
            }
            if (writeToFile)
            {
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlHardwareConfigNew.txt", newHardwareConfig.ToString());
                    File.WriteAllText(filename + "xmlHardwareConfigOld.txt", this.HardwareConfig.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlHardwareConfigNew.txt")) { File.Delete(filename + "xmlHardwareConfigNew.txt"); }
                        if (File.Exists(filename + "xmlHardwareConfigOld.txt")) { File.Delete(filename + "xmlHardwareConfigOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// A plain deep comparison: numeric formatting differences count as changes in this tree.
        /// </summary>
        public bool IsChangedReportSettings(XElement newReportSettings, bool writeToFile)
        {
            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
            bool isChanged = false;
            if (this.ReportSettings == null)
            {
                this.ReportSettings = new XElement(newReportSettings);
            }
            else
            {
                isChanged = (!XNode.DeepEquals(this.ReportSettings, newReportSettings));
            }
            if (writeToFile)
            {
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlReportSettingsNew.txt", newReportSettings.ToString());
                    File.WriteAllText(filename + "xmlReportSettingsOld.txt", this.ReportSettings.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlReportSettingsNew.txt")) { File.Delete(filename + "xmlReportSettingsNew.txt"); }
                        if (File.Exists(filename + "xmlReportSettingsOld.txt")) { File.Delete(filename + "xmlReportSettingsOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// Like the report settings, this compares without any ignored elements or decimal cut, and
        /// seeds the baseline on the first call.
        /// </summary>
        public bool IsChangedXRioBlockReport(XElement newXRioBlockReport, bool writeToFile)
        {
            bool isChanged = false;
            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
            if (this.XRioBlockReport == null)
            {
                this.XRioBlockReport = new XElement(newXRioBlockReport);
            }
            else
            {
                isChanged = (!XNode.DeepEquals(this.XRioBlockReport, newXRioBlockReport));
            }
            if (writeToFile)
            {
                if (isChanged)
                {
                    File.WriteAllText(filename + "xmlXRioBlockReportNew.txt", newXRioBlockReport.ToString());
                    File.WriteAllText(filename + "xmlXRioBlockReportOld.txt", this.XRioBlockReport?.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlXRioBlockReportNew.txt")) { File.Delete(filename + "xmlXRioBlockReportNew.txt"); }
                        if (File.Exists(filename + "xmlXRioBlockReportOld.txt")) { File.Delete(filename + "xmlXRioBlockReportOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;

        }

        /// <summary>
        /// All six comparisons always run, without stopping at the first change. Each one can seed
        /// its baseline, change the given trees in place and write or delete its own debug files.
        /// The message starts with a fixed question line, and one indented line is added for each
        /// part that differs.
        /// </summary>
        public bool IsChanged(MasterControllerRoomFile newRoomFile, bool writeToFile)
        {
            this.ChangeMessage = "Save all changes??\n";
            bool isChanged = false;
            if (this.IsChangedRoomXml(newRoomFile.RoomXml, writeToFile))
            {
                this.ChangeMessage += "    -Room information has changed\n";
                isChanged = true;
            }
            if (this.IsChangedAnalogActualValue(newRoomFile.AnalogActualValue, writeToFile))
            {
                this.ChangeMessage += "    -AnalogActualValue information has changed\n";
                isChanged = true;
            }
            if (this.IsChangedXRio(newRoomFile.XRio, writeToFile))
            {
                this.ChangeMessage += "    -Test Object information has changed\n";
                isChanged = true;
            }
            if (this.IsChangedHardwareConfig(newRoomFile.HardwareConfig, writeToFile))
            {
                this.ChangeMessage += "    -Hardware Config information has changed\n";
                isChanged = true;
            }
            if (this.IsChangedReportSettings(newRoomFile.ReportSettings, writeToFile))
            {
                this.ChangeMessage += "    -Report Settings information has changed\n";
                isChanged = true;
            }
            if (this.IsChangedXRioBlockReport(newRoomFile.XRioBlockReport, writeToFile))
            {
                this.ChangeMessage += "    -XRio Block Report has changed\n";
                isChanged = true;
            }
            return isChanged;
        }
        #endregion
        #region Interfaces
        #region Errors Warnings
        #endregion
        #region IXmlProvider
        #endregion
        #endregion
        /// <summary>
        /// RemoveAll clears the children and attributes of each stored element. The objects stay,
        /// but they become empty. Because Set keeps references, trees that the caller passed in are
        /// emptied too.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.RoomXml?.RemoveAll();
                this.AnalogActualValue?.RemoveAll();
                this.XRio?.RemoveAll();
                this.HardwareConfig?.RemoveAll();
                this.ReportSettings?.RemoveAll();
                this.XRioBlockReport?.RemoveAll();
            }
            catch { }
        }
        #region Containers
        #endregion

    }

    /// <summary>
    /// Tracks a single room tree and has no baseline seeding. A null stored tree compares as
    /// different from any non-null new tree.
    /// </summary>
    public class VccControllerRoomFile : RoomFile, IDisposable
    {
        #region Properties
        public XElement RoomXml { get; set; }
        #endregion
        #region Ctor
        public VccControllerRoomFile()
        {

        }
        public VccControllerRoomFile(XElement roomXml = null)
        {
            this.Set(roomXml);
        }
        #endregion
        #region Get Set
        public void Set(XElement roomXml = null)
        {
            if (roomXml != null)
            {
                this.RoomXml = roomXml;
            }
        }
        #endregion
        #region Functions

        public bool IsChangedRoomXml(XElement newRoomXml, bool writeToFile)
        {
            string filename = Constants.Path_Rooming_Elvotec_RoomAutoSave;
            bool isChanged = false;
            // There is no ignore list and no decimal cut here, so any textual difference,
            // including in formatting, counts as a change.
            isChanged = (!XNode.DeepEquals(this.RoomXml, newRoomXml));
            if (writeToFile)
            {
                if (isChanged)
                {
                    // The null-conditional calls let the files be written even when one of the two
                    // trees is null.
                    File.WriteAllText(filename + "xmlRoomNew.txt", newRoomXml?.ToString());
                    File.WriteAllText(filename + "xmlRoomOld.txt", this.RoomXml?.ToString());
                }
                else
                {
                    try
                    {
                        if (File.Exists(filename + "xmlRoomNew.txt")) { File.Delete(filename + "xmlRoomNew.txt"); }
                        if (File.Exists(filename + "xmlRoomOld.txt")) { File.Delete(filename + "xmlRoomOld.txt"); }
                    }
                    catch
                    {
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// The message is reset, and then at most one change line is added, for the room tree.
        /// </summary>
        public bool IsChanged(VccControllerRoomFile newRoomFile, bool writeToFile)
        {
            this.ChangeMessage = "Save all changes??\n";
            bool isChanged = false;
            if (this.IsChangedRoomXml(newRoomFile.RoomXml, writeToFile))
            {
                this.ChangeMessage += "    -Room information has changed\n";
                isChanged = true;
            }
            return isChanged;
        }
        #endregion
        #region Interfaces
        #region Errors Warnings
        #endregion
        #region IXmlProvider
        #endregion
        #endregion
        /// <summary>
        /// Empties the stored room element in place, which also affects any caller that holds the
        /// same element.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.RoomXml?.RemoveAll();
            }
            catch { }
        }
        #region Containers
        #endregion

    }
}
