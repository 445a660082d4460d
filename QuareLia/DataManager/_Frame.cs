/*
 * Models one state of a test sequence as a frame. A frame holds an ordered list of signal
 * fragments whose count and roles are fixed by FrameType, plus trigger settings, a binary-output
 * setup, a Comtrade object, two characteristic tracking tables, simple-mode summaries and
 * synchronizer settings. GetXml and LoadXml write and read all of it as a "Frame" element, while
 * the copy constructor, Copy and Clone duplicate it. ChangeType reshapes the fragment list by
 * adding or removing fragments by index and then seeds the new ones; after that, the Frag*
 * accessors resolve each role from Type. Ramp helpers derive deltas, step counts and the trigger
 * timeout from the main, delta and final fragments, and the tracking helpers keep generated rows
 * between active characteristic points in line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio;
using ZedGraph;

namespace QuareLia.DataManager
{
    /// <summary>
    /// A frame owns its fragments, both triggers, the binary-output setup, the Comtrade objects and
    /// the tracking tables, and Dispose releases them. The XRio container, hardware configuration
    /// and global settings are only referenced; they are passed down to every child object the
    /// frame creates. Most methods assume that fragList already has the FragCountMustBe entries for
    /// the current Type, because roles are found by position and not by any tag on the fragment.
    /// </summary>
    public class _Frame : IDisposable
    {
        /// <summary>
        /// The position in this list is the fragment's role, as described on FragDelta. Outside
        /// code sees it only through the read-only FragList. Changes go through AddFrag,
        /// RemoveFragAt and ClearFragList, which also rebind or dispose fragments, so a fragment
        /// inserted by other means would miss that handling.
        /// </summary>
        private List<_BaseFrag> fragList;

        #region checkbox
        /// <summary>
        /// This is the backing field for ContinueLastStateAmplitudeStatus. The property setter also
        /// relabels the main fragment's amplitude cells, so the field should not be written
        /// directly if the labels are to stay in step.
        /// </summary>
        private bool _continueLastStateAmplitudeStatus;

        #endregion
        #region GetXml

        /// <summary>
        /// The result is one "Frame" element with a child per setting, in a fixed order. Nested
        /// objects write their own XML inside a named wrapper element, which LoadXml opens through
        /// FirstNode. forReport is passed on only to the two synchronizer Content values. The order
        /// matters to LoadXml in two places: FragList is written before Type, and
        /// Synchronizer_System2 before Synchronizer_DAmp.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // LoadXml rejects any element whose name is not exactly "Frame", so this root name and
            // the check there must be changed together.
            XElement xElement = new XElement(XName.Get("Frame"));

            // Each nested object's XML goes inside a wrapper named after the property. LoadXml
            // passes the wrapper's first child to the object's own LoadXml, so a wrapper must hold
            // exactly that one element first.
            xElement.Add(new XElement(XName.Get("BinOutConfig"), BinOutConfig.GetXml()));
            // For a Quick frame the last fragment, the hold fragment at index 4, is left out of
            // the saved list. A Quick frame loaded from this XML therefore comes back with four
            // fragments, not five.
            xElement.Add(new XElement(XName.Get("FragList"), FragList.Where(frag => Type != FrameType.Quick || frag != FragList.Last()).Select(frag => frag.GetXml())));

            // Plain values are passed to XElement as objects, so LINQ to XML turns booleans into
            // "true" or "false" and numbers into invariant text. LoadXml parses them back with
            // Utilities.ParseBool, Utilities.ParseDouble, int.Parse or bool.Parse, depending on
            // the element.
            xElement.Add(new XElement(XName.Get("HaveUserHeader"), HaveUserHeader));
            xElement.Add(new XElement(XName.Get("ContinuesFrequency"), ContinuesFrequency));
            xElement.Add(new XElement(XName.Get("DisableErrorOther"), DisableErrorOther));
            xElement.Add(new XElement(XName.Get("DisableErrorOvervoltageOfBinary"), DisableErrorOvervoltageOfBinary));
            xElement.Add(new XElement(XName.Get("DisableGetActual"), DisableGetActual));
            xElement.Add(new XElement(XName.Get("ContinueLastStateAmplitudeStatus"), ContinueLastStateAmplitudeStatus));
            xElement.Add(new XElement(XName.Get("DisableRelay"), DisableRelay));
            // The serial command is written as element text and read back from Value, so it
            // round-trips as the same string, including an empty one.
            xElement.Add(new XElement(XName.Get("SerialCommand"), SerialCommand));

            // These three RMS and limit flags, like the other booleans, are read back under the
            // same element names in LoadXml's switch.
            xElement.Add(new XElement(XName.Get("CalculateRMSAndOther"), CalculateRMSAndOther));
            xElement.Add(new XElement(XName.Get("SelectBothCurrenVoltage"), SelectBothCurrenVoltage));
            xElement.Add(new XElement(XName.Get("IsSmallMode"), IsSmallMode));
            xElement.Add(new XElement(XName.Get("IsSelected"), IsSelected));
            xElement.Add(new XElement(XName.Get("IsSimpleMode"), IsSimpleMode));
            xElement.Add(new XElement(XName.Get("LimitVminmaxAndIminmax"), LimitVminmaxAndIminmax));
            // Ramp types are written by enum name. LoadXml strips a "VL1L2L3_" or "IL1L2L3_"
            // prefix before Enum.Parse, so names written here, which carry no prefix, parse
            // directly.
            xElement.Add(new XElement(XName.Get("SimpleMode_Voltage_RampType"), SimpleMode_Voltage_RampType));
            xElement.Add(new XElement(XName.Get("SimpleMode_Voltage_StepValue"), SimpleMode_Voltage_StepValue.GetXml()));
            xElement.Add(new XElement(XName.Get("SimpleMode_Voltage_FinalValue"), SimpleMode_Voltage_FinalValue.GetXml()));
            xElement.Add(new XElement(XName.Get("SimpleMode_Current_RampType"), SimpleMode_Current_RampType));
            xElement.Add(new XElement(XName.Get("SimpleMode_Current_StepValue"), SimpleMode_Current_StepValue.GetXml()));
            xElement.Add(new XElement(XName.Get("SimpleMode_Current_FinalValue"), SimpleMode_Current_FinalValue.GetXml()));

            // The report settings and result selections are nested objects, written in the same
            // wrapper pattern as BinOutConfig.
            xElement.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml()));
            xElement.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml()));

            // The header goes in as element text. HaveUserHeader is stored separately above and is
            // not derived from this text.
            xElement.Add(new XElement(XName.Get("Header"), Header));
            // Only a view object this frame created itself is written. A frame that shares its
            // view with an owner saves no CharacteristicViewData, and on reload it keeps whatever
            // view it was constructed with.
            if (SaveCharacteristicViewData) xElement.Add(new XElement(XName.Get("CharacteristicViewData"), CharacteristicViewData.GetXml()));
            xElement.Add(new XElement(XName.Get("StartTimeRefrencesFromThisIndex"), StartTimeRefrencesFromThisIndex));
            // OriginalComtrade is always written, even when it is empty, so a reload always passes
            // an element to Comtrade.LoadXml.
            xElement.Add(new XElement(XName.Get("OriginalComtrade"), OriginalComtrade.GetXml()));
            xElement.Add(new XElement(XName.Get("TriggerSetting"), TriggerSetting.GetXml()));
            if (TriggerSettingCopy != null) xElement.Add(new XElement(XName.Get("TriggerSettingCopy"), TriggerSettingCopy.GetXml()));
            xElement.Add(new XElement(XName.Get("TriggerSettingForQuick"), TriggerSettingForQuick.GetXml()));
            // Type comes after FragList on purpose. When LoadXml reads a StepRamp type it calls
            // FragDelta.SetMinMAxOfContet, which needs fragList[1], so the fragments must already
            // be loaded.
            xElement.Add(new XElement(XName.Get("Type"), Type));
            xElement.Add(new XElement(XName.Get("NumberOfSteps"), NumberOfSteps));
            // FrameInfo elements are written straight into the wrapper with no per-item wrapper.
            // LoadXml therefore hands each child to FrameInfo.LoadXml directly.
            xElement.Add(new XElement(XName.Get("ChangeFrameInfoes"), ChangeFrameInfoes.Select(frag => frag.GetXml())));
            // Each trip-time slot becomes its own element named "tripTimeValue" plus its index.
            // For example, i = 3 writes "tripTimeValue3", which LoadXml maps back to
            // TripTimeValue[3] by stripping the prefix.
            for (int i = 0; i < Constants.BinaryInputCount + 2; i++)
            {
                xElement.Add(new XElement(XName.Get("tripTimeValue" + i), TripTimeValue[i]));
            }
            // The trip-time display options are written as plain values and read back by ParseBool
            // or ParseDouble.
            xElement.Add(new XElement(XName.Get("ShowTimeFromFinalStep"), ShowTimeFromFinalStep));
            xElement.Add(new XElement(XName.Get("LastChange_Any_1_0_10"), LastChange_Any_1_0_10));
            xElement.Add(new XElement(XName.Get("ShowOnlyLastChange"), ShowOnlyLastChange));
            xElement.Add(new XElement(XName.Get("ShowTimeFromState"), ShowTimeFromState));
            xElement.Add(new XElement(XName.Get("ClearTestAfterStartEdit"), ClearTestAfterStartEdit));

            // ApplyResetQuick is written in the same place in the order whatever the frame type,
            // so non-Quick frames carry it as well.
            xElement.Add(new XElement(XName.Get("ApplyResetQuick"), ApplyResetQuick));
            // Each quick report entry gets its own "ReportOfQuickElement" wrapper. LoadXml looks
            // only for that name under ReportOfQuick and reads the entry from the wrapper's first
            // child.
            xElement.Add(new XElement(XName.Get("ReportOfQuick"), ReportOfQuick.Select(reportOfQuick => new XElement(XName.Get("ReportOfQuickElement"), reportOfQuick.GetXml()))));

            #region synchronizer 2020.08.25
            // The synchronizer block writes System2 before DAmp. LoadXml refreshes DAmp's unit as
            // soon as System2 is read, so DAmp's own XML is then read under the matching unit.
            xElement.Add(new XElement(XName.Get("Synchronizer_Mode"), Synchronizer_Mode));
            xElement.Add(new XElement(XName.Get("Synchronizer_System2"), Synchronizer_System2));
            // forReport is passed only to the two synchronizer Content values. Every other nested
            // object writes the same XML whatever the flag.
            xElement.Add(new XElement(XName.Get("Synchronizer_DAmp"), Synchronizer_DAmp.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Synchronizer_DFreq"), Synchronizer_DFreq.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Synchronizer_AmpUp"), Synchronizer_AmpUp));
            xElement.Add(new XElement(XName.Get("Synchronizer_AmpDown"), Synchronizer_AmpDown));
            xElement.Add(new XElement(XName.Get("Synchronizer_FreqUp"), Synchronizer_FreqUp));
            xElement.Add(new XElement(XName.Get("Synchronizer_FreqDown"), Synchronizer_FreqDown));
            #endregion
            return xElement;
        }
        /// <summary>
        /// Settings are read from the children of a "Frame" element by local name, so their order
        /// does not matter except where noted. An element that is absent leaves the current value
        /// untouched, so loading into a frame that has been used merges rather than replaces. Parse
        /// failures end the load through the catch below. Elements handled before the failure stay
        /// applied, and no earlier state is restored.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // This name is used both for the root check and as the context in every warning added
            // to ErrorWarnings.
            string parentName = "Frame";
            // A single try covers the whole loop. The first exception from an Enum.Parse,
            // int.Parse, bool.Parse, cast or nested LoadXml stops the load at that element.
            try
            {
                // The string converts implicitly to an XName with no namespace, so a "Frame"
                // element in any XML namespace fails this test and takes the warning branch.
                if (xElement.Name == parentName)
                {
                    XElement _xElement;

                    // Each child node is cast straight to XElement. Any non-element node, such as
                    // an XML comment or text, throws, and the catch below records one warning and
                    // skips every element after it.
                    for (_xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        _BaseFrag frag;
                        // Matching uses the local name only, so namespace prefixes on child
                        // elements are ignored.
                        switch (_xElement.Name.LocalName)
                        {
                            // These four element names are accepted and read as nothing, so files
                            // that contain them raise no "Unknown element" warning.
                            case "ClearTestAfterStop":
                                break;
                            case "ContinueLastStateAmplitudeValue":
                                break;
                            case "KilowattHourPerPulsStatus":
                                break;
                            case "KilowattHourPerPulsValue":
                                break;
                            case "BinOutConfig":
                                // FirstNode is passed with an "as" cast, so a wrapper whose first
                                // child is text or a comment hands null to BinaryOutput.LoadXml.
                                BinOutConfig.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "FragList":
                                // Existing fragments are disposed before the saved ones are added.
                                // The order in the XML fixes each fragment's index and so its role
                                // (main, delta, reset and so on).
                                fragList.DisposeClear();
                                {
                                    frag = null;
                                    // Elements() yields element nodes only, so comments or text
                                    // inside FragList are skipped here, unlike the cast-based walk
                                    // over the outer children.
                                    var xElementList = _xElement.Elements();
                                    foreach (XElement e in xElementList)
                                    {
                                        switch (e.Name.LocalName)
                                        {
                                            // All six element names build the same _BaseFrag type.
                                            // The name only decides whether the element is
                                            // accepted, and the fragment reads its own content in
                                            // LoadXml.
                                            case "_Frag":
                                            case "BaseFrag":
                                            case "_BaseFrag":
                                            case "_DistanceFrag":
                                            case "_OvercurrentFrag":
                                            case "_DifferentialFrag":
                                                frag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
                                                break;
                                            default:
                                                // An unknown fragment element is only warned about
                                                // and skipped. This shifts every later fragment down
                                                // one index and so changes its role.
                                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName + "/FragList", e.Name.LocalName, Utilities.GetPath(e), ErrorWarningTypes.Warning));
                                                frag = null;
                                                break;
                                        }
                                        if (frag != null)
                                        {
                                            // The fragment is added before its XML is read, so
                                            // AddFrag has already given it this frame's XRio,
                                            // hardware and global settings when LoadXml runs.
                                            AddFrag(frag);

                                            frag.LoadXml(e);
                                        }
                                    }
                                }
                                break;
                            case "ChangeFrameInfoes":
                                {
                                    // An empty ChangeFrameInfoes element leaves the current list
                                    // as it is instead of clearing it.
                                    if (_xElement.Elements().Count() > 0)
                                    {
                                        // The list is cleared only after the element is known to
                                        // have children, so an empty wrapper keeps the existing
                                        // entries.
                                        ChangeFrameInfoes.Clear();
                                        //frame tar-deif-over should newe for loading
                                        new _Frame("temp", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
                                        new _BaseFrag(XRioData, HardwareData, GlobalSetting);
                                        new _BaseFrag(XRioData, HardwareData, GlobalSetting);
                                        new _BaseFrag(XRioData, HardwareData, GlobalSetting);

                                        // Each child element becomes a new FrameInfo in document
                                        // order, and FrameInfo.LoadXml handles the child's own
                                        // contents.
                                        var xElementList = _xElement.Elements();
                                        foreach (XElement e in xElementList)
                                        {
                                            var frameInfo = new FrameInfo();
                                            frameInfo.LoadXml(e);
                                            ChangeFrameInfoes.Add(frameInfo);
                                        }
                                    }
                                    break;
                                }
                            case "HaveUserHeader":
                                // Boolean settings go through Utilities.ParseBool, which receives
                                // the element, the parent name and the warning list instead of
                                // throwing through this method.
                                HaveUserHeader = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "CalculateRMSAndOther":
                                CalculateRMSAndOther = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "SelectBothCurrenVoltage":
                                SelectBothCurrenVoltage = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ContinuesFrequency":
                                ContinuesFrequency = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "DisableErrorOther":
                                DisableErrorOther = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "DisableErrorOvervoltageOfBinary":
                                DisableErrorOvervoltageOfBinary = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "DisableGetActual":
                                DisableGetActual = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ContinueLastStateAmplitudeStatus":
                                ContinueLastStateAmplitudeStatus = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "DisableRelay":
                                // The number is parsed as a double and truncated toward zero, so
                                // "2.9" becomes 2.
                                DisableRelay = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            case "SerialCommand":
                                // Value concatenates all descendant text, so markup nested inside
                                // SerialCommand would be flattened into the string.
                                SerialCommand = _xElement.Value;
                                break;
                            case "IsSmallMode":
                                IsSmallMode = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "IsSelected":
                                IsSelected = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "IsSimpleMode":
                                IsSimpleMode = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "LimitVminmaxAndIminmax":
                                LimitVminmaxAndIminmax = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "SimpleMode_Voltage_RampType":
                                // Stored values may carry a "VL1L2L3_" prefix, which is removed
                                // before parsing.
                                SimpleMode_Voltage_RampType = (SimpleModeRampType)Enum.Parse(typeof(SimpleModeRampType), _xElement.Value.Replace("VL1L2L3_", ""));
                                break;
                            case "SimpleMode_Voltage_StepValue":
                                SimpleMode_Voltage_StepValue.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "SimpleMode_Voltage_FinalValue":
                                SimpleMode_Voltage_FinalValue.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "SimpleMode_Current_RampType":
                                // Stored values may carry an "IL1L2L3_" prefix, which is removed
                                // before parsing.
                                SimpleMode_Current_RampType = (SimpleModeRampType)Enum.Parse(typeof(SimpleModeRampType), _xElement.Value.Replace("IL1L2L3_", ""));
                                break;
                            case "SimpleMode_Current_StepValue":
                                SimpleMode_Current_StepValue.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "SimpleMode_Current_FinalValue":
                                SimpleMode_Current_FinalValue.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "Header":
                                // The header is replaced even when HaveUserHeader is false. The
                                // two values are loaded independently.
                                Header = _xElement.Value;
                                break;
                            case "Test_Settings":
                                Test_Settings.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "Test_Results":
                                Test_Results.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "OriginalComtrade":
                                OriginalComtrade.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "TriggerSetting":
                                // The main trigger already exists from the constructor and is
                                // filled in place. Only TriggerSettingCopy is created during
                                // loading.
                                TriggerSetting.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "TriggerSettingCopy":
                                // A copy trigger exists only if the XML has one, so
                                // TriggerSettingCopy stays null otherwise. GetXml also writes it
                                // only when it is not null.
                                TriggerSettingCopy = new Trigger(XRioData, HardwareData, GlobalSetting);
                                TriggerSettingCopy.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "TriggerSettingForQuick":
                                TriggerSettingForQuick.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "Type":
                                // The older type name "Z_Tracking" is mapped onto Tracking. Any
                                // other unknown name makes Enum.Parse throw, and the catch below
                                // ends the load.
                                Type = _xElement.Value == "Z_Tracking" ? FrameType.Tracking : (FrameType)Enum.Parse(typeof(FrameType), _xElement.Value);
                                if (Type == FrameType.StepRamp)
                                    FragDelta.SetMinMAxOfContet();
                                break;
                            case "NumberOfSteps":
                                // int.Parse throws on anything that is not a plain integer, such
                                // as "2.0", which ends the load through the catch.
                                NumberOfSteps = int.Parse(_xElement.Value);
                                break;
                            case "StartTimeRefrencesFromThisIndex":
                                // bool.Parse accepts "True" or "true" in any case, but anything
                                // else throws and ends the load.
                                StartTimeRefrencesFromThisIndex = bool.Parse(_xElement.Value);
                                break;
                            case "CharacteristicViewData":
                                CharacteristicViewData.LoadXml(_xElement.FirstNode as XElement);
                                // Warnings from the characteristic view are copied into this
                                // frame's list so the caller sees them in one place.
                                ErrorWarnings.AddRange(CharacteristicViewData.ErrorWarnings);
                                break;
                            case "CharacteristicViewType":
                                // This older element sets only the view type. The tracking view is
                                // rebuilt after the loop, so the table choice follows whichever
                                // type is set last.
                                CharacteristicViewData.Type = (CharacteristicViewTypes)Enum.Parse(typeof(CharacteristicViewTypes), _xElement.Value);
                                break;
                            case "tripTimeValue0":
                            case "tripTimeValue1":
                            case "tripTimeValue2":
                            case "tripTimeValue3":
                            case "tripTimeValue4":
                            case "tripTimeValue5":
                            case "tripTimeValue6":
                            case "tripTimeValue7":
                            case "tripTimeValue8":
                            // Only indexes 0 to 9 are accepted, matching the ten slots of
                            // TripTimeValue. GetXml writes Constants.BinaryInputCount + 2 entries,
                            // so that sum must not exceed 10.
                            case "tripTimeValue9": TripTimeValue[int.Parse(_xElement.Name.LocalName.Replace("tripTimeValue", ""))] = _xElement.Value; break;

                            #region Trackings
                            case "DtblCharacteristic":
                                // In the older "DtblCharacteristic" layout, step counts are
                                // rebuilt from the row flags. An active row's NumberOfStep is the
                                // number of inactive rows since the previous active row, and the
                                // first active row always gets 0. For example, the flags A, f, f,
                                // A give the second A a count of 2.
                                int currentIndex = 0;
                                int rowIndex = 0;
                                bool isFirst = true;

                                // The Z table is emptied before the rows of the older layout are
                                // appended, so this element replaces the table's contents.
                                Dtbl_ZTracking.Rows.Clear();
                                // ToList takes a snapshot of the "row" elements. Child elements
                                // with any other name are ignored without a warning.
                                foreach (XElement dr in _xElement.Elements(XName.Get("row")).ToList())
                                {
                                    // Tracking data objects take XRio, then global settings, then
                                    // hardware. This order differs from _BaseFrag and Trigger,
                                    // which take XRio, hardware, then global settings.
                                    Z_TrackingData data = new Z_TrackingData(XRioData, GlobalSetting, HardwareData);
                                    // Columns are walked with direct XElement casts, so a comment
                                    // or text node inside a row throws and ends the whole load.
                                    for (XElement col = (XElement)dr.FirstNode; col != null; col = (XElement)col.NextNode)
                                    {
                                        // Name.ToString() includes any namespace in braces, so
                                        // only columns with no namespace match these cases.
                                        switch (col.Name.ToString())
                                        {
                                            case "colR": data.R.LoadXml(col.FirstNode as XElement); break;
                                            case "colX": data.X.LoadXml(col.FirstNode as XElement); break;
                                            case "coltnom": data.Tnom.LoadXml(col.FirstNode as XElement); break;
                                            case "TnomTemp": data.TnomTemp.LoadXml(col.FirstNode as XElement); break;
                                            case "colITest": data.Itest.LoadXml(col.FirstNode as XElement); break;
                                            case "colActiveRow":
                                                // bool.Parse throws on anything but "true" or
                                                // "false" in any case.
                                                data.ActiveRow = bool.Parse(col.Value);
                                                // Only inactive rows are counted toward the next
                                                // active row's step count.
                                                if (!data.ActiveRow) rowIndex++;
                                                break;
                                            default:
                                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName, col.Name.LocalName, Utilities.GetPath(col), ErrorWarningTypes.Warning));
                                                break;
                                        }
                                    }
                                    // Only active rows receive a step count here. Inactive rows
                                    // keep whatever NumberOfStep their new data object started
                                    // with.
                                    if (data.ActiveRow)
                                    {
                                        data.NumberOfStep.Value = isFirst ? 0 : rowIndex;
                                        rowIndex = 0;
                                        isFirst = false;
                                    }
                                    // RowIndex is the position in the file, counting active and
                                    // inactive rows alike.
                                    data.RowIndex = currentIndex;
                                    // Each row is appended in file order, so table positions match
                                    // currentIndex and RowIndex.
                                    Add_ZTrackingItem(data);


                                    // The position counter advances for every row, active or not,
                                    // unlike rowIndex, which counts only inactive rows.
                                    currentIndex++;
                                }


                                break;
                            case "Dtbl_ZTracking":
                                // Saved rows are loaded into a fresh object, and a clone of it is
                                // stored, so the table never holds the parsing instance.
                                Dtbl_ZTracking.Rows.DisposeClear();
                                // Only children named "Z_TrackingData" become rows. Other child
                                // elements are ignored without a warning.
                                var listZ = _xElement.Elements(XName.Get("Z_TrackingData")).ToList();
                                for (int j = 0; j < listZ.Count; j++)
                                {
                                    Z_TrackingData data = new Z_TrackingData(XRioData, GlobalSetting, HardwareData);
                                    data.LoadXml(listZ[j]);
                                    Add_ZTrackingItem((Z_TrackingData)data.Clone());
                                }
                                break;
                            case "Dtbl_DiffTracking":
                                // The differential table is rebuilt the same way as the Z table
                                // above: rows are disposed, then each saved object is loaded and a
                                // clone of it is appended.
                                Dtbl_DiffTracking.Rows.DisposeClear();
                                var listDiff = _xElement.Elements(XName.Get("Diff_TrackingData")).ToList();
                                for (int j = 0; j < listDiff.Count; j++)
                                {
                                    Diff_TrackingData data = new Diff_TrackingData(XRioData, GlobalSetting, HardwareData);
                                    data.LoadXml(listDiff[j]);
                                    Add_DiffTrackingItem((Diff_TrackingData)data.Clone());
                                }
                                break;
                            #endregion
                            case "ShowTimeFromFinalStep":
                                ShowTimeFromFinalStep = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "LastChange_Any_1_0_10":
                                // The value is read as a double and truncated toward zero, so
                                // "10.7" becomes 10.
                                LastChange_Any_1_0_10 = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ShowOnlyFinalTrip":
                            // "ShowOnlyFinalTrip" is read as the same setting, so both element
                            // names load into ShowOnlyLastChange.
                            case "ShowOnlyLastChange":
                                ShowOnlyLastChange = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ShowTimeFromState":
                                ShowTimeFromState = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ClearTestAfterStartEdit":
                                ClearTestAfterStartEdit = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ApplyResetQuick":
                                ApplyResetQuick = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "ReportOfQuick":
                                // Existing entries are dropped before the saved ones are read, so
                                // a ReportOfQuick element replaces the list rather than adding to
                                // it.
                                ReportOfQuick.Clear();
                                // The string converts implicitly to an XName with no namespace.
                                // Entries under any other element name are skipped without a
                                // warning.
                                foreach (XElement _xElement2 in _xElement.Elements("ReportOfQuickElement"))
                                {
                                    ReportOfQuickElements reportOfQuick = new ReportOfQuickElements();
                                    reportOfQuick.LoadXml(_xElement2.FirstNode as XElement);
                                    // An ID of 0 is treated as "none stored" and replaced by the
                                    // entry's 1-based position. Such an ID can equal one already
                                    // read from the file.
                                    if (reportOfQuick.ID == 0)
                                    {
                                        // For example, if the second entry in the file has ID 0,
                                        // it becomes 2. That can clash with a later entry whose
                                        // stored ID is also 2.
                                        reportOfQuick.ID = ReportOfQuick.Count + 1;
                                    }
                                    ReportOfQuick.Add(reportOfQuick);
                                }
                                break;


                            #region synchronizer 2020.08.25
                            case "Synchronizer_Mode":
                                Synchronizer_Mode = Utilities.ParseBool(_xElement, parentName, ErrorWarnings);
                                break;
                            case "Synchronizer_System2":
                                // An unknown signal name throws, and the load stops before the
                                // refresh below runs.
                                Synchronizer_System2 = (AnalogSignals)Enum.Parse(typeof(AnalogSignals), _xElement.Value);
                                // The DAmp unit depends on System2, so it is refreshed as soon as
                                // System2 is read. A DAmp element that comes later is then loaded
                                // into the right format.
                                UpdateFormatTypeOfSynchronizer();
                                break;
                            case "Synchronizer_DAmp":
                                // DAmp's unit has already been set from System2 if System2 came
                                // first in the file, as GetXml writes it.
                                Synchronizer_DAmp.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "Synchronizer_DFreq":
                                Synchronizer_DFreq.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            case "Synchronizer_AmpUp":
                                // The synchronizer intervals are stored as numbers and truncated
                                // to int, so "1.9" gives 1.
                                Synchronizer_AmpUp = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            case "Synchronizer_AmpDown":
                                Synchronizer_AmpDown = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            case "Synchronizer_FreqUp":
                                Synchronizer_FreqUp = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            case "Synchronizer_FreqDown":
                                Synchronizer_FreqDown = (int)Utilities.ParseDouble(_xElement, parentName, ErrorWarnings);
                                break;
                            #endregion
                            default:
                                // The warning carries the element's path, and loading goes on with
                                // the next element.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName, _xElement.Name.LocalName, Utilities.GetPath(_xElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                    // Dtbl_Tracking picks the Z or the differential table from
                    // CharacteristicViewData.Type, which may have changed during the load, so the
                    // view is rebuilt on the current table. The filter is the name of a boolean
                    // column, so only active rows are shown.
                    DV_Tracking = new DataView(Dtbl_Tracking);
                    DV_Tracking.RowFilter = TrackingTableColumns.colActiveRow.ToString();
                }
                else
                {
                    // Input that is null or not named "Frame" is reported as a warning and leaves
                    // the frame unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // The same "Invalid element" warning as the name check is recorded, and the
                // exception itself is discarded. Callers can tell that a load stopped early only
                // from this entry in ErrorWarnings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The references are stored first because every child object below is built with them. The
        /// new frame has an empty fragment list and Type at the enum's default value, so fragments
        /// must be added with AddFrag before any Frag* accessor, HaveError or ramp method is used.
        /// Passing a characteristicViewData shares that view with the caller, and the frame does
        /// not save it.
        /// </summary>
        public _Frame(string _frmHeader, XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CharacteristicViewExtraData characteristicViewData = null)
        {
            // XRioData must be set before any Content is built, because RioData reads
            // XRioData.XRio.Rio for nominal values in the synchronizer defaults below.
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            // This runs before fragList exists. It only creates the four simple-mode Content
            // objects; the fragment tables are read only when a ramp type is not None.
            UpdateRampSimpleModeContent();

            // The warning list starts empty. LoadXml only appends to it, so warnings build up
            // across repeated loads.
            ErrorWarnings = new List<ErrorWarning>();
            Header = _frmHeader;
            HaveUserHeader = false;
            CalculateRMSAndOther = true;
            SelectBothCurrenVoltage = false;
            // fragList is created only after UpdateRampSimpleModeContent has run. With both ramp
            // types at their default, that method reads no fragment.
            fragList = new List<_BaseFrag>();
            // Both triggers start as timeout-only terminations.
            TriggerSetting = new Trigger(XRioData, HardwareData, GlobalSetting) { StateTerminationType = Trigger.StateTerminationTypes.TimeOut };
            TriggerSettingForQuick = new Trigger(XRioData, HardwareData, GlobalSetting) { StateTerminationType = Trigger.StateTerminationTypes.TimeOut };
            // BinOutConfig is built before OriginalComtrade because the Comtrade object is given a
            // reference to it.
            BinOutConfig = new BinaryOutput(XRioData, HardwareData, GlobalSetting);
            OriginalComtrade = new Comtrade(XRioData, HardwareData, GlobalSetting, BinOutConfig);
            ChangeFrameInfoes = new List<FrameInfo>();
            ContinueLastStateAmplitudeStatus = false;

            DisableRelay = 0;
            SerialCommand = "";
            // Both tracking tables are created here. Dtbl_Tracking picks one of them later, once
            // CharacteristicViewData is known.
            InitZTrackingTable();
            InitDiffTrackingTable();
            // This array has ten slots, which the trip-time loops in GetXml, LoadXml and Copy
            // index into.
            TripTimeValue = new string[] { "", "", "", "", "", "", "", "", "", "" };
            // QuickSteps starts empty. It is neither written by GetXml nor read by LoadXml, so it
            // does not survive a save.
            QuickSteps = "";
            StartTimeRefrencesFromThisIndex = false;
            #region Test_Settings && Test_Results

            // The report defaults turn on every listed section of state, ramp, transient, harmonic
            // and quick details, so a new frame reports everything unless the user deselects
            // parts.
            Test_Settings = new SequencerReport.Test_SettingsClass();
            Test_Settings.State_Group.Analog_Outputs = true;
            Test_Settings.State_Group.Fault_Calculator = true;
            Test_Settings.State_Group.Binary_Outputs = true;
            Test_Settings.State_Group.Trigger_Details = true;
            Test_Settings.Type_Details.Ramp_Details.Start_Values = true;
            Test_Settings.Type_Details.Ramp_Details.Step_Values = true;
            Test_Settings.Type_Details.Ramp_Details.Final_Values = true;
            Test_Settings.Type_Details.Ramp_Details.Reset_Values = true;
            Test_Settings.Type_Details.Ramp_Details.Offset_Values = true;
            Test_Settings.Type_Details.Ramp_Details.Current_Values = true;
            Test_Settings.Type_Details.Transient_Details.Table = true;
            Test_Settings.Type_Details.Transient_Details.Impedance_View = true;
            Test_Settings.Type_Details.Transient_Details.Signal_View = true;
            Test_Settings.Type_Details.Harmonics_Details.Harmonic__1.Base_On_Value = true;
            Test_Settings.Type_Details.Harmonics_Details.Harmonic__2.Base_On_Value = true;
            Test_Settings.Type_Details.Quick_Details = true;

            // By default the result report includes trip time, the detail, first vector, impedance
            // and measurement views.
            Test_Results = new SequencerReport.Test_ResultsClass();
            Test_Results.All_State.Trip_Time = true;
            Test_Results.All_State.Detail_View = true;
            Test_Results.All_State.Vector_View.First = true;
            Test_Results.All_State.Impedance_View = true;
            Test_Results.All_State.Measurement = true;

            #endregion
            ShowTimeFromFinalStep = false;
            LastChange_Any_1_0_10 = 0;
            ShowOnlyLastChange = false;
            ShowTimeFromState = true;
            ClearTestAfterStartEdit = false;
            // The quick report list starts empty. Entries are added by LoadXml or by callers.
            ReportOfQuick = new List<ReportOfQuickElements>();
            // A view object passed in is shared with its owner and is not written by GetXml. Only
            // a view this frame created itself is saved with it.
            if (characteristicViewData == null)
            {
                CharacteristicViewData = new CharacteristicViewExtraData();
                SaveCharacteristicViewData = true;
            }
            else
            {
                CharacteristicViewData = characteristicViewData;
                SaveCharacteristicViewData = false;
            }

            // The view is built only after CharacteristicViewData is set, because Dtbl_Tracking
            // reads its Type to choose the Z or the differential table.
            DV_Tracking = new DataView(Dtbl_Tracking);
            DV_Tracking.RowFilter = TrackingTableColumns.colActiveRow.ToString();

            // The tracking view must follow CharacteristicViewData.Type; see
            // CharacteristicViewData_TypeChanged.
            CharacteristicViewData.TypeChanged += CharacteristicViewData_TypeChanged;

            ApplyResetQuick = false;
            #region synchronizer 2020.08.25
            // Synchronizer mode is off by default, with Va2 as the reference signal.
            Synchronizer_Mode = false;
            Synchronizer_System2 = AnalogSignals.Va2;
            // DAmp starts at the nominal voltage and DFreq at the nominal frequency, both without
            // range limits in practice (±1e16).
            Synchronizer_DAmp = new Arithmetic.Content(GlobalSetting, FormatTypes.VoltagePerSecond, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, RioData.Device.NominalValues.VNom, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            Synchronizer_DFreq = new Arithmetic.Content(GlobalSetting, FormatTypes.FrequencyPerSecond, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, RioData.Device.NominalValues.FNom, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            // The four interval settings default to the distinct values 0, 1, 2 and 3.
            Synchronizer_AmpUp = 0;
            Synchronizer_AmpDown = 1;
            Synchronizer_FreqUp = 2;
            Synchronizer_FreqDown = 3;
            // With System2 at Va2, which is at or before Vb3 in the enum, DAmp is set to voltage
            // per second, the same unit it was created with.
            UpdateFormatTypeOfSynchronizer();
            #endregion
        }

        /// <summary>
        /// This is a copy constructor. Fragments, triggers, the binary-output setup, Comtrade, the
        /// tracking rows and Content values are cloned. ReportOfQuick entries are shared with the
        /// source, while TripTimeValue and ChangeFrameInfoes start empty. Type is assigned directly
        /// without ChangeType, because the cloned fragment list already has the right layout.
        /// </summary>
        public _Frame(_Frame other)
        {
            // The XRio container, hardware and global settings are shared with the source frame,
            // not copied.
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            // The warning list is duplicated through a Clone extension, so later warnings on
            // either frame do not appear in the other's list.
            ErrorWarnings = other.ErrorWarnings.Clone();
            Header = other.Header;
            HaveUserHeader = other.HaveUserHeader;
            ContinuesFrequency = other.ContinuesFrequency;
            DisableErrorOther = other.DisableErrorOther;
            DisableErrorOvervoltageOfBinary = other.DisableErrorOvervoltageOfBinary;
            DisableGetActual = other.DisableGetActual;
            // fragList is still null at this point, so the setter skips updating the amplitude
            // labels.
            ContinueLastStateAmplitudeStatus = other.ContinueLastStateAmplitudeStatus;
            DisableRelay = other.DisableRelay;
            SerialCommand = other.SerialCommand;
            SelectBothCurrenVoltage = other.SelectBothCurrenVoltage;
            CalculateRMSAndOther = other.CalculateRMSAndOther;
            IsSmallMode = other.IsSmallMode;
            IsSelected = other.IsSelected;

            IsSimpleMode = other.IsSimpleMode;
            LimitVminmaxAndIminmax = other.LimitVminmaxAndIminmax;
            // Each simple-mode value is cloned so that editing one frame's value leaves the
            // other's alone.
            SimpleMode_Voltage_StepValue = other.SimpleMode_Voltage_StepValue.Clone();
            SimpleMode_Voltage_FinalValue = other.SimpleMode_Voltage_FinalValue.Clone();
            SimpleMode_Current_StepValue = other.SimpleMode_Current_StepValue.Clone();
            SimpleMode_Current_FinalValue = other.SimpleMode_Current_FinalValue.Clone();

            StartTimeRefrencesFromThisIndex = other.StartTimeRefrencesFromThisIndex;
            // The fragment list is duplicated through a Clone extension, with the source's order,
            // and so its roles, kept.
            fragList = other.fragList.Clone();
            TriggerSetting = other.TriggerSetting.Clone();
            TriggerSettingForQuick = other.TriggerSettingForQuick.Clone();
            BinOutConfig = other.BinOutConfig.Clone();
            OriginalComtrade = (Comtrade)other.OriginalComtrade.Clone();
            ChangeFrameInfoes = new List<FrameInfo>();
            // Each table is re-created empty and then filled with clones of the source's data
            // objects, so the rows share no Content instances.
            InitZTrackingTable();
            CloneZTrackingRows(other.Dtbl_ZTracking);
            InitDiffTrackingTable();
            CloneDiffTrackingRows(other.Dtbl_DiffTracking);
            TripTimeValue = new string[] { "", "", "", "", "", "", "", "", "", "" };
            ShowTimeFromFinalStep = other.ShowTimeFromFinalStep;
            LastChange_Any_1_0_10 = other.LastChange_Any_1_0_10;
            ShowOnlyLastChange = other.ShowOnlyLastChange;
            ShowTimeFromState = other.ShowTimeFromState;
            ClearTestAfterStartEdit = other.ClearTestAfterStartEdit;
            Type = other.Type;
            // QuickSteps is copied here, unlike in GetXml and LoadXml, where it does not appear.
            QuickSteps = other.QuickSteps;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
            // ReportOfQuick is always null in a new instance, so this clear has no effect.
            ReportOfQuick?.Clear();
            ReportOfQuick = new List<ReportOfQuickElements>();
            // Only the references are copied; both frames hold the same ReportOfQuickElements
            // objects.
            ReportOfQuick.AddRange(other.ReportOfQuick);
            ApplyResetQuick = other.ApplyResetQuick;
            // Ownership follows the source: an owned view is deep-copied, and a shared one stays
            // shared with the same owner.
            SaveCharacteristicViewData = other.SaveCharacteristicViewData;
            if (SaveCharacteristicViewData)
            {
                CharacteristicViewData = new CharacteristicViewExtraData();
                // The deep copy is made by serialising the source view to XML and loading that
                // into a fresh object.
                CharacteristicViewData.LoadXml(other.CharacteristicViewData.GetXml());
            }
            else
            {
                CharacteristicViewData = other.CharacteristicViewData;
            }
            // As in the other constructor, the view is built after CharacteristicViewData is
            // chosen and is then kept in step by the TypeChanged handler.
            DV_Tracking = new DataView(Dtbl_Tracking);
            DV_Tracking.RowFilter = TrackingTableColumns.colActiveRow.ToString();
            CharacteristicViewData.TypeChanged += CharacteristicViewData_TypeChanged;
            #region synchronizer 2020.08.25
            Synchronizer_Mode = other.Synchronizer_Mode;
            Synchronizer_System2 = other.Synchronizer_System2;
            // Both synchronizer Content values are cloned, and the format refresh below reapplies
            // DAmp's unit from the copied System2.
            Synchronizer_DAmp = other.Synchronizer_DAmp.Clone();
            Synchronizer_DFreq = other.Synchronizer_DFreq.Clone();
            Synchronizer_AmpUp = other.Synchronizer_AmpUp;
            Synchronizer_AmpDown = other.Synchronizer_AmpDown;
            Synchronizer_FreqUp = other.Synchronizer_FreqUp;
            Synchronizer_FreqDown = other.Synchronizer_FreqDown;
            UpdateFormatTypeOfSynchronizer();
            #endregion
        }

        #endregion
        /// <summary>
        /// Warnings from loading are kept here, including those copied from CharacteristicViewData.
        /// Nothing in this class ever removes entries except Dispose.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        /// <summary>
        /// This is a shortcut to the device data inside the XRio container. It throws if XRioData
        /// or its nested objects are null, for example after Dispose.
        /// </summary>
        public Rio._Rio RioData { get => XRioData.XRio.Rio; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Setting Type directly changes only which index each Frag* accessor returns. ChangeType
        /// must be used when the fragment layout should follow.
        /// </summary>
        public FrameType Type { get; set; }
        public string Header { get; set; }
        public bool HaveUserHeader { get; set; }
        /// <summary>
        /// A new read-only wrapper is created on every read. It reflects later changes to fragList
        /// but cannot be used to change it.
        /// </summary>
        public ReadOnlyCollection<_BaseFrag> FragList { get => fragList.AsReadOnly(); }
        /// <summary>
        /// Index 0 is the main fragment in every type. An empty list throws here.
        /// </summary>
        public _BaseFrag FragMain { get => fragList[0]; }
        /// <summary>
        /// Fragment layout by type: StepRamp and ContinuousRamp use 0 main, 1 delta, 2 reset, 3
        /// final, 4 copy, 5 offset. Quick uses 0 main, 1 delta, 2 reset, 3 offset, 4 hold. Harmonic
        /// uses 0 to 2. Every accessor returns null for types that lack that slot, and the list
        /// must already have FragCountMustBe entries.
        /// </summary>
        public _BaseFrag FragDelta
        {
            get
            {
                switch (Type)
                {
                    case FrameType.StepRamp: return fragList[1];
                    case FrameType.ContinuousRamp: return fragList[1];
                    case FrameType.Quick: return fragList[1];
                    case FrameType.Harmonic: return fragList[1];
                    default: return null;
                }
            }
        }
        public _BaseFrag FragReset
        {
            get
            {
                switch (Type)
                {
                    case FrameType.StepRamp: return fragList[2];
                    case FrameType.ContinuousRamp: return fragList[2];
                    case FrameType.Quick: return fragList[2];
                    case FrameType.Harmonic: return fragList[2];
                    default: return null;
                }
            }
        }
        public _BaseFrag FragFinal
        {
            get
            {
                switch (Type)
                {
                    case FrameType.StepRamp: return fragList[3];
                    case FrameType.ContinuousRamp: return fragList[3];
                    default: return null;
                }
            }
        }
        public _BaseFrag FragCopy
        {
            get
            {
                switch (Type)
                {
                    case FrameType.StepRamp: return fragList[4];
                    case FrameType.ContinuousRamp: return fragList[4];
                    default: return null;
                }
            }
        }
        public _BaseFrag FragOffset
        {
            get
            {
                switch (Type)
                {
                    case FrameType.StepRamp: return fragList[5];
                    case FrameType.ContinuousRamp: return fragList[5];
                    case FrameType.Quick: return fragList[3];
                    default: return null;
                }
            }
        }
        public _BaseFrag FragHold
        {
            get
            {
                switch (Type)
                {
                    case FrameType.Quick: return fragList[4];
                    default: return null;
                }
            }
        }
        /// <summary>
        /// The count of the fragments actually present, which can differ from FragCountMustBe when
        /// the list was built or loaded by other means.
        /// </summary>
        public int FragCount { get => FragList.Count; }
        /// <summary>
        /// This is the fragment count the current Type expects; ChangeType adds or removes
        /// fragments to reach it.
        /// </summary>
        public int FragCountMustBe
        {
            get
            {
                // For example, a Quick frame expects 5 fragments: main, delta, reset, offset and
                // hold.
                switch (Type)
                {
                    case FrameType.Normal: return 1;
                    case FrameType.StepRamp: return 6;
                    case FrameType.Quick: return 5;
                    case FrameType.Harmonic: return 3;
                    case FrameType.Transient: return 1;
                    case FrameType.ContinuousRamp: return 6;
                    case FrameType.Tracking: return 1;
                    // Any type not listed, such as the enum's default value, expects no fragments.
                    default: return 0;
                }
            }
        }
        /// <summary>
        /// This flag is stored and saved with the frame. Nothing in this class reads it to change
        /// behaviour.
        /// </summary>
        public bool StartTimeRefrencesFromThisIndex { get; set; }
        /// <summary>
        /// This is written by the HaveError getter. It holds an empty string until HaveError is
        /// read.
        /// </summary>
        public string ErrorString { get; set; }
        /// <summary>
        /// The getter has a side effect: it rebuilds ErrorString from scratch on every read. In a
        /// Quick frame the hold fragment at index 4 is not checked.
        /// </summary>
        public bool HaveError
        {
            get
            {
                bool value = false;
                // The message is rebuilt from scratch on every read, so it always reflects the
                // state at the time of the read.
                ErrorString = "";
                if (fragList.Count == 0)
                {
                    // An empty list is reported, and the loops below then find nothing to add.
                    ErrorString += "Not Frag in Frag list";
                    value = true;
                }
                // Trigger problems come first in the message, each entry on a new tab-indented
                // line.
                if (TriggerSetting.HaveError)
                {
                    ErrorString += "\n\tTrigger Setting : " + TriggerSetting.TriggerError;
                    value = true;
                }

                for (int i = 0; i < FragList.Count; i++)
                {
                    // For a Quick frame, index 4 is skipped. For example, a hold fragment with an
                    // error still gives HaveError false if every other part is clean.
                    if (Type != FrameType.Quick || i != 4)
                    {
                        if ((FragList[i]).HaveError)
                        {
                            ErrorString += "\n\t" + (FragList[i]).ErrorString;
                            value = true;
                        }
                    }

                }
                       
                return value;
            }
        }
        /// <summary>
        /// Only the empty list and the trigger are checked; fragment errors are ignored.
        /// </summary>
        public bool HaveErrorWihoutFragError
        {
            get
            {
                // No message is built here, so ErrorString keeps whatever the last HaveError read
                // left in it.
                if (fragList.Count == 0)
                {
                    return true;
                }
                if (TriggerSetting.HaveError) return true;

                return false;
            }
        }
        public SequencerReport.Test_SettingsClass Test_Settings { get; set; }
        public SequencerReport.Test_ResultsClass Test_Results { get; set; }
        /// <summary>
        /// This is set once by the constructors and decides whether GetXml writes
        /// CharacteristicViewData and whether the copy constructor deep-copies it.
        /// </summary>
        public bool SaveCharacteristicViewData { get; set; }
        public CharacteristicViewExtraData CharacteristicViewData { get; set; }
        public bool FrameCalculationEnd { get; set; }
        public int DisableRelay { get; set; }
        public string SerialCommand { get; set; }
        /// <summary>
        /// The active-row view over the current tracking table. It is replaced whenever the table
        /// choice may change, so callers should read it again rather than keep an old reference.
        /// </summary>
        public DataView DV_Tracking { get; set; }
        /// <summary>
        /// The choice follows the view type at the moment of each read. For example, switching the
        /// view to Differential makes every later call work on Dtbl_DiffTracking.
        /// </summary>
        public DataTable Dtbl_Tracking
        {
            get
            {
                return CharacteristicViewData.Type == CharacteristicViewTypes.Differential ? Dtbl_DiffTracking : Dtbl_ZTracking;
            }
        }
        /// <summary>
        /// Both tables are private, and row changes go through the Add, Insert, RemoveAt and
        /// Recalculate methods below so that RowIndex and the data objects stay consistent.
        /// </summary>
        private DataTable Dtbl_ZTracking { get; set; }
        private DataTable Dtbl_DiffTracking { get; set; }
        #region quick, pulse, cb counter

        public QuickType quickType { get; set; }
        /// <summary>
        /// This second trigger is kept alongside the main one. UpdateTrigger and
        /// UpdateFragsHardwareChange update both.
        /// </summary>
        public Trigger TriggerSettingForQuick { get; set; }
        public bool ClearTestAfterStartEdit { get; set; }
        /// <summary>
        /// This text is not part of the XML round trip. Only the constructors and Copy set it.
        /// </summary>
        public string QuickSteps { get; set; }
        public List<FrameInfo> ChangeFrameInfoes { get; set; }
        public List<ReportOfQuickElements> ReportOfQuick { get; set; }
        public bool ApplyResetQuick { get; set; }

        /// <summary>
        /// This is true when any row of the Quick delta fragment has a non-zero magnitude,
        /// harmonic, phase or frequency. The loop stops at the first such row. Other frame types
        /// always give false.
        /// </summary>
        public bool HaveStepForQuick
        {
            get
            {
                bool retValue = false;
                // Only Quick frames are checked. For any other type, FragDelta may be null or hold
                // another role.
                if (Type == FrameType.Quick)
                {
                    // The loop condition stops at the first row that sets retValue, so later rows
                    // are not read.
                    for (int i = 0; i < FragDelta.DvDetail.Count && retValue == false; i++)
                    {
                        // Each detail-view cell is cast to Content, so every row must hold Content
                        // objects in these four columns.
                        retValue |= (((Content)FragDelta.DvDetail[i][FragDTBLColumn.colMagnitude.ToString()]).Value != 0);
                        retValue |= (((Content)FragDelta.DvDetail[i][FragDTBLColumn.colHarmonic1.ToString()]).Value != 0);
                        retValue |= (((Content)FragDelta.DvDetail[i][FragDTBLColumn.colPhase.ToString()]).Value != 0);
                        retValue |= (((Content)FragDelta.DvDetail[i][FragDTBLColumn.colFrequency.ToString()]).Value != 0);
                    }
                }
                return retValue;
            }
        }

        #endregion
        #region Amplitude

        /// <summary>
        /// This is recomputed by CalculateRampAndCorrectLinkToXRioandCalculateStepNumber and is at
        /// least 1 after that runs. LoadXml and Copy also set it directly.
        /// </summary>
        public int NumberOfSteps { get; set; }
        public Comtrade OriginalComtrade { get; set; }
        /// <summary>
        /// This is replaced by an empty Comtrade whenever a frame leaves Transient, and Dispose
        /// releases it. Nothing here fills it.
        /// </summary>
        public Comtrade Sparse5000ComtradeFormIndexedSignal { get; set; }
        #endregion
        #region RMS

        public bool CalculateRMSAndOther { get; set; }
        public bool SelectBothCurrenVoltage { get; set; }
        public bool LimitVminmaxAndIminmax { get; set; }
        #endregion
        #region synchronizer 2020.08.25
        /// <summary>
        /// اگر فعال باشد، مولفه‌های ژنراتور از 
        /// سیگنالی که با نام
        /// Synchronizer_System2
        /// </summary>
        /// <see cref="Synchronizer_System2"/>
        /// که نمایش می‌دهد همگام می‌شوند
        /// <br/>
        /// Default Value = false
        /// </summary>
        public bool Synchronizer_Mode { get; set; }
        /// <summary>
        /// اگه حالت <see cref="Synchronizer_Mode"/>  فعال باشد، این مشخصه می‌گوید که مولفه‌های
        /// خروجی ژناتور از چه سیگنالی همگام می‌شوند
        /// <br/>
        /// default value = AnalogSignals.Va2
        /// </summary>
        public AnalogSignals Synchronizer_System2 { get; set; }
        /// <summary>
        /// تغییر دامنه ولتاژ در واحد زمان
        /// </summary>
        public Content Synchronizer_DAmp { get; set; }
        /// <summary>
        /// تغییر فرکانس در واحد زمان
        /// </summary>
        public Content Synchronizer_DFreq { get; set; }
        /// <summary>
        /// بازه زمانی تغییر دامنه
        /// <br/>
        /// default value = 0
        /// </summary>
        public int Synchronizer_AmpUp { get; set; }
        /// <summary>
        /// بازه زمانی تغییر دامنه
        /// <br/>
        /// default value = 1
        /// </summary>
        public int Synchronizer_AmpDown { get; set; }
        /// <summary>
        /// بازه زمانی تغییر فرکانس
        /// <br/>
        /// default value = 2
        /// </summary>
        public int Synchronizer_FreqUp { get; set; }
        /// <summary>
        /// بازه زمانی تغییر فرکانس
        /// <br/>
        /// default value = 3
        /// </summary>
        public int Synchronizer_FreqDown { get; set; }
        #endregion
        #region simple mode in all freme

        /// <summary>
        /// The simple-mode ramp types choose which column UpdateRampSimpleModeContent reads and
        /// which unit the step and final values show.
        /// </summary>
        public bool IsSimpleMode { get; set; }
        public SimpleModeRampType SimpleMode_Voltage_RampType { get; set; }
        public Content SimpleMode_Voltage_StepValue { get; set; }
        public Content SimpleMode_Voltage_FinalValue { get; set; }
        public SimpleModeRampType SimpleMode_Current_RampType { get; set; }
        public Content SimpleMode_Current_StepValue { get; set; }
        public Content SimpleMode_Current_FinalValue { get; set; }
        #endregion

        /// <summary>
        /// These two refresh flags are plain stored values. Nothing in this class sets or reads
        /// them.
        /// </summary>
        public bool NeedToRefreshState { get; set; }
        public bool NeedToRefreshBinaryInState { get; set; }
        /// <summary>
        /// This array always has ten slots after construction, and the load, save and copy loops
        /// index into it by position.
        /// </summary>
        public string[] TripTimeValue { get; set; }

        #region checkbox

        public bool ContinuesFrequency { get; set; }
        public bool DisableErrorOther { get; set; }
        public bool DisableErrorOvervoltageOfBinary { get; set; }
        public bool DisableGetActual { get; set; }
        /// <summary>
        /// The setter marks every main-fragment amplitude with "←" while the flag is on and clears
        /// the mark when it is off. The null and empty check lets the constructors set the flag
        /// before any fragment exists.
        /// </summary>
        public bool ContinueLastStateAmplitudeStatus
        {
            get => _continueLastStateAmplitudeStatus;
            set
            {
                _continueLastStateAmplitudeStatus = value;
                // The labels are applied only when fragments exist. A flag set before that is not
                // reapplied when fragments are added later.
                if (fragList != null && fragList.Count > 0)
                {
                    // Only the twelve Va, Vb, Ia and Ib amplitude cells of the main fragment are
                    // marked. Phases, frequencies and the other fragments keep their text.
                    FragMain.Va1_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Va2_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Va3_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Vb1_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Vb2_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Vb3_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ia1_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ia2_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ia3_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ib1_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ib2_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                    FragMain.Ib3_Amplitude.SetCustomTextAndValueRelation(_continueLastStateAmplitudeStatus ? "←" : "", TextValueRelations.TextBeforeValue);
                }
            }
        }

        #endregion
        #region Trip Time Setting

        /// <summary>
        /// These options control how trip times are shown. They are saved, loaded and copied with
        /// the frame, but nothing in this class reads them.
        /// </summary>
        public bool ShowTimeFromState { get; set; }
        public bool ShowTimeFromFinalStep { get; set; }
        public bool ShowOnlyLastChange { get; set; }
        public int LastChange_Any_1_0_10 { get; set; }
        public Trigger TriggerSetting { get; set; }
        /// <summary>
        /// This copy trigger is null unless LoadXml found one, so code that uses it must check for
        /// null first.
        /// </summary>
        public Trigger TriggerSettingCopy { get; set; }


        #endregion
        #region BinaryOutput

        public BinaryOutput BinOutConfig { get; set; }
        #endregion
        public bool IsSmallMode { get; set; }
        public bool IsSelected { get; set; }

        #region Methods
        /// <summary>
        /// Clone goes through the copy constructor, so the same sharing rules apply: ReportOfQuick
        /// entries are shared, and TripTimeValue starts empty.
        /// </summary>
        public _Frame Clone() => new _Frame(this);
        #region charakteristik
        /// <summary>
        /// The table is chosen by the characteristic view type. The caller must pass a data object
        /// of the matching kind, or the cast throws.
        /// </summary>
        public void Add_TrackingItem(TrackingData data, int insertIndex = -1)
        {
            if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
            {
                Add_DiffTrackingItem((Diff_TrackingData)data, insertIndex);
            }
            else
            {
                Add_ZTrackingItem((Z_TrackingData)data, insertIndex);
            }
        }
        /// <summary>
        /// The new row gets a fresh data object of the current view's kind.
        /// RecalculateTrackingValues later fills its values from the surrounding active rows.
        /// </summary>
        public void Insert_TrackingItem(int index)
        {
            if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
            {
                Insert_DiffTrackingItem(index);
            }
            else
            {
                Insert_ZTrackingItem(index);
            }
        }
        /// <summary>
        /// currentIndex is the row that was just edited. For example, with active rows at 0, 3 and
        /// 6 and row 3 edited, the segment from 0 to 3 is recalculated first; then the next active
        /// row after 0 is found, which is still 3, and the segment from 3 to 6 follows.
        /// </summary>
        public void RecalculateTrackingValues(int currentIndex)
        {
            // Editing the first row only affects the segment after it. Any other row closes one
            // segment and opens the next, so both neighbours are recalculated. The second call
            // starts from the next active row after the previous start, which accounts for rows
            // inserted or removed by the first call.
            if (currentIndex == 0)
            {
                RecalculateTrackingValues(currentIndex, FindNextEndIndex(currentIndex));
            }
            else
            {
                var previosStartIndex = FindPreviousStartIndex(currentIndex);
                RecalculateTrackingValues(previosStartIndex, currentIndex);

                currentIndex = FindNextEndIndex(previosStartIndex);
                RecalculateTrackingValues(currentIndex, FindNextEndIndex(currentIndex));
            }



            // The trigger timeout becomes the sum of Tnom over the active rows only. Inactive,
            // generated rows add nothing. colRowIndex is renumbered here because inserts and
            // deletes above shift rows.
            double totalTnom = 0;
            // The timeout is summed from scratch on each call. For example, active rows with Tnom
            // 0.2, 0.3 and 0.5 give a timeout of 1.0.
            for (int i = 0; i < Dtbl_Tracking.Rows.Count; i++)
            {
                Dtbl_Tracking.Rows[i][TrackingTableColumns.colRowIndex.ToString()] = i;
                // The ActiveRow cell is stored as an object, so it is converted to text and parsed
                // back into a bool.
                if (bool.Parse(Dtbl_Tracking.Rows[i][TrackingTableColumns.colActiveRow.ToString()].ToString()))
                {
                    totalTnom += ((Content)Dtbl_Tracking.Rows[i][TrackingTableColumns.coltnom.ToString()]).Value;
                }
            }
            // Every edit that goes through this method therefore overwrites any timeout the user
            // typed, including a value from an XRio link.
            TriggerSetting.TimeOut.Value = totalTnom;
        }
        /// <summary>
        /// Both indexes must point at active rows. If either is -1 there is no closed segment, and
        /// nothing is changed.
        /// </summary>
        private void RecalculateTrackingValues(int startIndex, int endIndex)
        {
            if (startIndex != -1 && endIndex != -1)
            {
                TrackingData start;
                TrackingData end;

                // The object column is cast with "as" to the type matching the view. A row holding
                // the other kind of data gives null, and the first use below then throws.
                if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
                {
                    start = Dtbl_Tracking.Rows[startIndex][TrackingTableColumns.colObject.ToString()] as Diff_TrackingData;
                    end = Dtbl_Tracking.Rows[endIndex][TrackingTableColumns.colObject.ToString()] as Diff_TrackingData;
                }
                else
                {
                    start = Dtbl_Tracking.Rows[startIndex][TrackingTableColumns.colObject.ToString()] as Z_TrackingData;
                    end = Dtbl_Tracking.Rows[endIndex][TrackingTableColumns.colObject.ToString()] as Z_TrackingData;
                }
                // The stored step count of the end row is the number of rows between the two
                // active points, so the number of intervals is that count plus one. For example,
                // with start R = 1, end R = 4 and two rows in between: NumberOfStep = 3 and deltaA
                // = 1, so the rows get R = 2, 3 and 4.
                var NumberOfStep = (int)((Content)Dtbl_Tracking.Rows[endIndex][TrackingTableColumns.colNumberOfStep.ToString()]).Value + 1;
                // In the differential view the same arithmetic runs on Idiff. For example, start
                // Idiff 0.2, end Idiff 0.8 and three intervals give 0.2 per row.
                var deltaA = (CharacteristicViewData.Type != CharacteristicViewTypes.Differential ?
                                        ((Z_TrackingData)end).R.Value - ((Z_TrackingData)start).R.Value : ((Diff_TrackingData)end).Idiff.Value - ((Diff_TrackingData)start).Idiff.Value) / NumberOfStep;

                var deltaB = (CharacteristicViewData.Type != CharacteristicViewTypes.Differential ?
                    ((Z_TrackingData)end).X.Value - ((Z_TrackingData)start).X.Value : ((Diff_TrackingData)end).Ibias.Value - ((Diff_TrackingData)start).Ibias.Value) / NumberOfStep;

                // The differential table has no test-current column, so its third delta is fixed
                // at 0 and is never written.
                var deltaC = CharacteristicViewData.Type != CharacteristicViewTypes.Differential ?
                    (((Z_TrackingData)end).Itest.Value - ((Z_TrackingData)start).Itest.Value) / NumberOfStep : 0;

                // The time increment comes from the end point's Tnom alone, not from a difference.
                // With end Tnom = 0.6 and three intervals, each row adds 0.2 to the start's
                // TnomTemp.
                var deltaD = (end.Tnom.Value) / NumberOfStep;
                // This makes the gap between start and end exactly NumberOfStep rows, deleting or
                // inserting rows right after start. start and end hold the row objects, not
                // indexes, so they stay valid while rows shift.
                if (endIndex - startIndex != NumberOfStep)
                {

                    // For example, if start is row 0, end is row 5 and three intervals are needed,
                    // row 1 is removed twice, which brings the end to row 3.
                    while (endIndex - startIndex > NumberOfStep)
                    {
                        Dtbl_Tracking.Rows.DisposeRemoveAt(startIndex + 1);
                        endIndex--;
                    }
                    // For example, if the end sits right after the start and three intervals are
                    // needed, two blank rows are inserted at start + 1, moving the end to start +
                    // 3.
                    while (endIndex - startIndex < NumberOfStep)
                    {
                        Insert_TrackingItem(startIndex + 1);
                        endIndex++;
                    }
                }
                // The loop runs up to and including j == NumberOfStep, so the end row is rewritten
                // as well. Because start + N·delta equals the end value, it gets the same R/X or
                // Idiff/Ibias it already had. Cells 0 and 1 are addressed by position, so
                // colR/colIdiff must stay the first column and colX/colIbias the second in both
                // Init methods.
                for (int j = 1; j <= NumberOfStep; j++)
                {
                    ((Content)Dtbl_Tracking.Rows[startIndex + j][0]).Value = (CharacteristicViewData.Type == CharacteristicViewTypes.Differential ?
                    ((Diff_TrackingData)start).Idiff.Value : ((Z_TrackingData)start).R.Value) + (j * deltaA);

                    ((Content)Dtbl_Tracking.Rows[startIndex + j][1]).Value = (CharacteristicViewData.Type == CharacteristicViewTypes.Differential ?
                        ((Diff_TrackingData)start).Ibias.Value : ((Z_TrackingData)start).X.Value) + (j * deltaB);

                    // The test current is written by column name because its position is not fixed
                    // by the shared column order.
                    if (CharacteristicViewData.Type != CharacteristicViewTypes.Differential)
                        ((Content)Dtbl_Tracking.Rows[startIndex + j][Z_TrackingTableColumns.colITest.ToString()]).Value = ((Z_TrackingData)start).Itest.Value + (j * deltaC);

                    ((Content)Dtbl_Tracking.Rows[startIndex + j][TrackingTableColumns.coltnomTemp.ToString()]).Value = start.TnomTemp.Value + (j * deltaD);
                }
            }
        }
        /// <summary>
        /// This returns the first active row after currentIndex, or -1 if there is none.
        /// </summary>
        private int FindNextEndIndex(int currentIndex)
        {
            int result = -1;
            // The loop stops at the first match because the condition also requires result to
            // still be -1.
            for (int i = currentIndex + 1; i < Dtbl_Tracking.Rows.Count && result == -1; i++)
            {
                if (((TrackingData)Dtbl_Tracking.Rows[i][TrackingTableColumns.colObject.ToString()]).ActiveRow)
                {
                    result = i;
                }
            }
            return result;
        }
        /// <summary>
        /// This returns the nearest active row before currentIndex, or -1 if there is none.
        /// </summary>
        private int FindPreviousStartIndex(int currentIndex)
        {
            int result = -1;
            // The search walks backward and stops at the nearest earlier active row, so inactive
            // rows in between are skipped.
            for (int i = currentIndex - 1; i >= 0 && result == -1; i--)
            {
                if (((TrackingData)Dtbl_Tracking.Rows[i][TrackingTableColumns.colObject.ToString()]).ActiveRow)
                {
                    result = i;
                }
            }
            return result;
        }

        /// <summary>
        /// An inactive row is simply removed. Removing an active row also removes the generated
        /// rows of every segment it bounds, up to the next active row that has a step count above
        /// 0.
        /// </summary>
        public void RemoveAt_Tracking(int rowIndex)
        {
            // Inactive rows are generated fills. Removing one leaves the neighbouring active rows
            // and their step counts as they are.
            if (!bool.Parse(Dtbl_Tracking.Rows[rowIndex][TrackingTableColumns.colActiveRow.ToString()].ToString()))
            {//if delete a fake row, we don't need to recalculate NumberOfSteps
                Dtbl_Tracking.Rows.DisposeRemoveAt(rowIndex);
            }
            else
            {
                int begin = rowIndex;
                int end = rowIndex;
                // Row 0 has nothing before it, so begin stays at the row itself.
                if (rowIndex > 0)
                {
                    // A backward search for the previous active row is needed only when the row
                    // being removed has steps before it.
                    if (((Content)Dtbl_Tracking.Rows[rowIndex][TrackingTableColumns.colNumberOfStep.ToString()]).Value > 0)
                    {
                        for (int i = rowIndex - 1; i >= 0; i--)
                        {
                            if (bool.Parse(Dtbl_Tracking.Rows[i][TrackingTableColumns.colActiveRow.ToString()].ToString()))
                            {
                                begin = i;
                                break;
                            }
                        }
                    }

                }
                // The forward search skips active rows whose step count is 0. For example, with
                // rows A0, g1, g2, A3 (steps 2) and A4 (steps 0), removing A3 gives begin 0 and
                // end 3, because A4 has no steps.
                for (int i = rowIndex + 1; i < Dtbl_Tracking.Rows.Count; i++)
                {
                    if (bool.Parse(Dtbl_Tracking.Rows[i][TrackingTableColumns.colActiveRow.ToString()].ToString()))
                    {
                        if (((Content)Dtbl_Tracking.Rows[i][TrackingTableColumns.colNumberOfStep.ToString()]).Value > 0)
                        {
                            end = i - 1;
                            break;
                        }
                    }
                }

                // When no generated rows lie between the bounds, only the chosen row is removed.
                if (end - 1 == begin || (end == begin && ((Content)Dtbl_Tracking.Rows[end][TrackingTableColumns.colNumberOfStep.ToString()]).Value == 0))
                {//no Number Of Step after delete a point
                    Dtbl_Tracking.Rows.DisposeRemoveAt(rowIndex);
                }
                else
                {
                    // Rows are removed from the highest index down so that the lower indexes stay
                    // valid. begin itself is kept.
                    for (int i = end; i > begin; i--)
                    {
                        Dtbl_Tracking.Rows.DisposeRemoveAt(i);
                    }
                }

            }
            // RowIndex is renumbered because the removals shifted the rows.
            for (int i = 0; i < Dtbl_Tracking.Rows.Count; i++)
            {
                Dtbl_Tracking.Rows[i][TrackingTableColumns.colRowIndex.ToString()] = i;
            }
        }
        /// <summary>
        /// Columns are typed as object so that cells hold the data object's Content instances. The
        /// recalculation code writes R and X by column position 0 and 1, so these two must stay
        /// first.
        /// </summary>
        private void InitZTrackingTable()
        {
            Dtbl_ZTracking = new DataTable("Dtbl_ZTracking");
            Dtbl_ZTracking.Columns.Add(Z_TrackingTableColumns.colR.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(Z_TrackingTableColumns.colX.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(Z_TrackingTableColumns.colITest.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.coltnom.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.coltnomTemp.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.colNumberOfStep.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.colActiveRow.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.colRowIndex.ToString(), typeof(object));
            Dtbl_ZTracking.Columns.Add(TrackingTableColumns.colObject.ToString(), typeof(object));
        }
        /// <summary>
        /// This appends a row with a new, default data object at the end of the Z table.
        /// </summary>
        public void Add_ZTrackingItem()
        {
            Add_ZTrackingItem(new Z_TrackingData(XRioData, GlobalSetting, HardwareData));
        }
        /// <summary>
        /// The Content cells hold the same instances as the data object, so editing a cell changes
        /// the data object. ActiveRow is a bool and is copied by value, which is why
        /// Update_ZTrackingData_ObjectPrimitives writes it back.
        /// </summary>
        private void Add_ZTrackingItem(Z_TrackingData data, int insertIndex = -1)
        {
            // NewRow builds a row with this table's columns but does not add it. The row joins the
            // table only in the Add or InsertAt call below.
            DataRow row = Dtbl_ZTracking.NewRow();
            row[Z_TrackingTableColumns.colR.ToString()] = data.R;
            row[Z_TrackingTableColumns.colX.ToString()] = data.X;
            row[Z_TrackingTableColumns.colITest.ToString()] = data.Itest;
            row[TrackingTableColumns.coltnom.ToString()] = data.Tnom;
            row[TrackingTableColumns.coltnomTemp.ToString()] = data.TnomTemp;
            row[TrackingTableColumns.colNumberOfStep.ToString()] = data.NumberOfStep;
            row[TrackingTableColumns.colActiveRow.ToString()] = data.ActiveRow;
            row[TrackingTableColumns.colRowIndex.ToString()] = data.RowIndex;
            row[TrackingTableColumns.colObject.ToString()] = data;

            // A negative or past-the-end index appends the row.
            if (insertIndex < 0 || insertIndex >= Dtbl_ZTracking.Rows.Count)
            {
                Dtbl_ZTracking.Rows.Add(row);
            }
            else
            {
                Dtbl_ZTracking.Rows.InsertAt(row, insertIndex);
            }
        }
        /// <summary>
        /// This inserts a default Z row at the given position, or appends it when the index is out
        /// of range.
        /// </summary>
        public void Insert_ZTrackingItem(int index)
        {
            Add_ZTrackingItem(new Z_TrackingData(XRioData, GlobalSetting, HardwareData), index);
        }
        /// <summary>
        /// This copies the edited ActiveRow cell back into the row's data object. Indexes past the
        /// end are ignored; negative indexes are not checked.
        /// </summary>
        public void Update_ZTrackingData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < Dtbl_ZTracking.Rows.Count)
            {
                // A negative index makes Rows[rowIndex] throw. Only indexes past the end are
                // filtered out above.
                DataRow row = Dtbl_ZTracking.Rows[rowIndex];
                ((Z_TrackingData)row[TrackingTableColumns.colObject.ToString()]).ActiveRow = bool.Parse(row[TrackingTableColumns.colActiveRow.ToString()].ToString());
            }
        }


        /// <summary>
        /// This table has the same layout as the Z table minus the test current. Idiff and Ibias
        /// must stay at positions 0 and 1 for the positional writes in the recalculation.
        /// </summary>
        private void InitDiffTrackingTable()
        {
            Dtbl_DiffTracking = new DataTable("Dtbl_DiffTracking");
            Dtbl_DiffTracking.Columns.Add(Diff_TrackingTableColumns.colIdiff.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(Diff_TrackingTableColumns.colIbias.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.coltnom.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.coltnomTemp.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.colNumberOfStep.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.colActiveRow.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.colRowIndex.ToString(), typeof(object));
            Dtbl_DiffTracking.Columns.Add(TrackingTableColumns.colObject.ToString(), typeof(object));
        }
        /// <summary>
        /// This appends a default differential row at the end of the differential table.
        /// </summary>
        public void Add_DiffTrackingItem()
        {
            Add_DiffTrackingItem(new Diff_TrackingData(XRioData, GlobalSetting, HardwareData));
        }
        /// <summary>
        /// This works the same way as Add_ZTrackingItem: the Content cells share instances with the
        /// data object, and ActiveRow is copied by value.
        /// </summary>
        private void Add_DiffTrackingItem(Diff_TrackingData data, int insertIndex = -1)
        {
            // As for the Z table, NewRow only creates the row; the Add or InsertAt call below
            // places it.
            DataRow row = Dtbl_DiffTracking.NewRow();
            row[Diff_TrackingTableColumns.colIdiff.ToString()] = data.Idiff;
            row[Diff_TrackingTableColumns.colIbias.ToString()] = data.Ibias;
            row[TrackingTableColumns.coltnom.ToString()] = data.Tnom;
            row[TrackingTableColumns.coltnomTemp.ToString()] = data.TnomTemp;
            row[TrackingTableColumns.colNumberOfStep.ToString()] = data.NumberOfStep;
            row[TrackingTableColumns.colActiveRow.ToString()] = data.ActiveRow;
            row[TrackingTableColumns.colRowIndex.ToString()] = data.RowIndex;
            row[TrackingTableColumns.colObject.ToString()] = data;

            // As for the Z table, a negative or past-the-end index appends the row.
            if (insertIndex < 0 || insertIndex >= Dtbl_DiffTracking.Rows.Count)
            {
                Dtbl_DiffTracking.Rows.Add(row);
            }
            else
            {
                Dtbl_DiffTracking.Rows.InsertAt(row, insertIndex);
            }
        }
        /// <summary>
        /// This inserts a default differential row, or appends it when the index is out of range.
        /// </summary>
        public void Insert_DiffTrackingItem(int index)
        {
            Add_DiffTrackingItem(new Diff_TrackingData(XRioData, GlobalSetting, HardwareData), index);
        }
        /// <summary>
        /// This works the same way as Update_ZTrackingData_ObjectPrimitives, for the differential
        /// table.
        /// </summary>
        public void Update_DiffTrackingData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < Dtbl_DiffTracking.Rows.Count)
            {
                DataRow row = Dtbl_DiffTracking.Rows[rowIndex];
                ((Diff_TrackingData)row[TrackingTableColumns.colObject.ToString()]).ActiveRow = bool.Parse(row[TrackingTableColumns.colActiveRow.ToString()].ToString());
            }
        }
        #endregion
        /// <summary>
        /// The text joins the trigger timeout, the trigger logic and the fragment count, for
        /// example "FT:&lt;timeout&gt;,TL:&lt;logic&gt;,FC:6" for a ramp frame.
        /// </summary>
        public override string ToString()
        {
            return string.Format("FT:{0},TL:{1},FC:{2}", TriggerSetting.TimeOut.ToString(), TriggerSetting.Logic, FragCount);
        }
        #region UpdateFrames
        /// <summary>
        /// Every added fragment is rebound to this frame's XRio, global and hardware settings,
        /// whatever it carried before.
        /// </summary>
        public void AddFrag(_BaseFrag frag)
        {
            // The fragment is appended at the end, so the order of AddFrag calls decides each
            // fragment's role index.
            fragList.Add(frag);
            frag.XRioData = XRioData;
            frag.GlobalSetting = GlobalSetting;
            frag.HardwareData = HardwareData;
        }
        /// <summary>
        /// The fragments are disposed as well as removed, so references held elsewhere must not be
        /// used afterwards.
        /// </summary>
        public void ClearFragList()
        {
            fragList.DisposeClear();
        }
        /// <summary>
        /// The main trigger is updated before the fragments. TriggerSettingForQuick is not part of
        /// this pass.
        /// </summary>
        public void UpdateFragsRioChange(bool changeValueOfLinkedContentAfterLoad = true)
        {
            TriggerSetting.UpdateRioChange(changeValueOfLinkedContentAfterLoad);
            for (int i = 0; i < fragList.Count; i++)
            {
                // In ramp and Quick frames the delta fragment at index 1 is updated with a false
                // first argument; every other fragment gets true.
                if (Type == FrameType.StepRamp || Type == FrameType.Quick || Type == FrameType.ContinuousRamp)
                {
                    // Index 1 is the delta fragment in StepRamp, Quick and ContinuousRamp, so it
                    // alone is updated with a false first argument.
                    if (i == 1)
                    {
                        fragList[i].UpdateRioChange(false, changeValueOfLinkedContentAfterLoad);
                    }
                    else { fragList[i].UpdateRioChange(true, changeValueOfLinkedContentAfterLoad); }
                }
                else
                {
                    fragList[i].UpdateRioChange(true, changeValueOfLinkedContentAfterLoad);
                }
            }
        }
        /// <summary>
        /// The frame-level resets run first, then the Comtrade objects, both triggers and every
        /// fragment receive the hardware change.
        /// </summary>
        public void UpdateFragsHardwareChange()
        {
            // The offset fragment is zeroed on every hardware change.
            if (Type == FrameType.StepRamp || Type == FrameType.ContinuousRamp)
            {
                // In both ramp types the offset is index 5. Zeroing it clears any offset that a
                // channel the new hardware lacks could still carry.
                FragOffset.SetToZero_Amplitude_Phase_Frequency_Channels();
            }
            if (Type == FrameType.StepRamp)
            {
                // Only StepRamp clears the delta of hidden channels. ContinuousRamp recomputes its
                // deltas from main and final in CalculateDeltaForContinueRamp.
                var hardwareRowVisibility = HardwareData.AnalogeRowVisibility;
                // Visibility entries 0 to 11 match the twelve analog channels Va1 to Ib3 in that
                // order. A hidden channel loses its XRio links and gets zero amplitude, phase and
                // frequency steps.
                if (!hardwareRowVisibility[00])
                {
                    FragDelta.Va1_Amplitude.RemoveLink();
                    FragDelta.Va1_Amplitude.Value = 0;
                    FragDelta.Va1_Frequency.RemoveLink();
                    FragDelta.Va1_Frequency.Value = 0;
                    FragDelta.Va1_Phase.RemoveLink();
                    FragDelta.Va1_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[01])
                {
                    FragDelta.Va2_Amplitude.RemoveLink();
                    FragDelta.Va2_Amplitude.Value = 0;
                    FragDelta.Va2_Frequency.RemoveLink();
                    FragDelta.Va2_Frequency.Value = 0;
                    FragDelta.Va2_Phase.RemoveLink();
                    FragDelta.Va2_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[02])
                {
                    FragDelta.Va3_Amplitude.RemoveLink();
                    FragDelta.Va3_Amplitude.Value = 0;
                    FragDelta.Va3_Frequency.RemoveLink();
                    FragDelta.Va3_Frequency.Value = 0;
                    FragDelta.Va3_Phase.RemoveLink();
                    FragDelta.Va3_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[03])
                {
                    FragDelta.Vb1_Amplitude.RemoveLink();
                    FragDelta.Vb1_Amplitude.Value = 0;
                    FragDelta.Vb1_Frequency.RemoveLink();
                    FragDelta.Vb1_Frequency.Value = 0;
                    FragDelta.Vb1_Phase.RemoveLink();
                    FragDelta.Vb1_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[04])
                {
                    FragDelta.Vb2_Amplitude.RemoveLink();
                    FragDelta.Vb2_Amplitude.Value = 0;
                    FragDelta.Vb2_Frequency.RemoveLink();
                    FragDelta.Vb2_Frequency.Value = 0;
                    FragDelta.Vb2_Phase.RemoveLink();
                    FragDelta.Vb2_Phase.Value = 0;
                }

                if (!hardwareRowVisibility[05])
                {
                    FragDelta.Vb3_Amplitude.RemoveLink();
                    FragDelta.Vb3_Amplitude.Value = 0;
                    FragDelta.Vb3_Frequency.RemoveLink();
                    FragDelta.Vb3_Frequency.Value = 0;
                    FragDelta.Vb3_Phase.RemoveLink();
                    FragDelta.Vb3_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[06])
                {
                    FragDelta.Ia1_Amplitude.RemoveLink();
                    FragDelta.Ia1_Amplitude.Value = 0;
                    FragDelta.Ia1_Frequency.RemoveLink();
                    FragDelta.Ia1_Frequency.Value = 0;
                    FragDelta.Ia1_Phase.RemoveLink();
                    FragDelta.Ia1_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[07])
                {
                    FragDelta.Ia2_Amplitude.RemoveLink();
                    FragDelta.Ia2_Amplitude.Value = 0;
                    FragDelta.Ia2_Frequency.RemoveLink();
                    FragDelta.Ia2_Frequency.Value = 0;
                    FragDelta.Ia2_Phase.RemoveLink();
                    FragDelta.Ia2_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[08])
                {
                    FragDelta.Ia3_Amplitude.RemoveLink();
                    FragDelta.Ia3_Amplitude.Value = 0;
                    FragDelta.Ia3_Frequency.RemoveLink();
                    FragDelta.Ia3_Frequency.Value = 0;
                    FragDelta.Ia3_Phase.RemoveLink();
                    FragDelta.Ia3_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[09])
                {
                    FragDelta.Ib1_Amplitude.RemoveLink();
                    FragDelta.Ib1_Amplitude.Value = 0;
                    FragDelta.Ib1_Frequency.RemoveLink();
                    FragDelta.Ib1_Frequency.Value = 0;
                    FragDelta.Ib1_Phase.RemoveLink();
                    FragDelta.Ib1_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[10])
                {
                    FragDelta.Ib2_Amplitude.RemoveLink();
                    FragDelta.Ib2_Amplitude.Value = 0;
                    FragDelta.Ib2_Frequency.RemoveLink();
                    FragDelta.Ib2_Frequency.Value = 0;
                    FragDelta.Ib2_Phase.RemoveLink();
                    FragDelta.Ib2_Phase.Value = 0;
                }
                if (!hardwareRowVisibility[11])
                {
                    FragDelta.Ib3_Amplitude.RemoveLink();
                    FragDelta.Ib3_Amplitude.Value = 0;
                    FragDelta.Ib3_Frequency.RemoveLink();
                    FragDelta.Ib3_Frequency.Value = 0;
                    FragDelta.Ib3_Phase.RemoveLink();
                    FragDelta.Ib3_Phase.Value = 0;
                }
            }
            if (Type == FrameType.Quick)
            {
                // In a Quick frame the offset is index 3, and it is zeroed on every hardware
                // change just as in the ramp types.
                FragOffset.SetToZero_Amplitude_Phase_Frequency_Channels();
            }
            // The Comtrade and both triggers are updated even when the frame type does not use
            // them, so they stay valid if the type changes later.
            OriginalComtrade.UpdateHardwareChange();
            TriggerSetting.UpdateHardwareChange();
            TriggerSettingForQuick.UpdateHardwareChange();
            for (int i = 0; i < fragList.Count; i++)
            {
                fragList[i].UpdateHardwareChange();
            }
        }

        /// <summary>
        /// Both trigger settings take the targets, labels and active count of the given binary
        /// inputs.
        /// </summary>
        public void UpdateTrigger(BinaryInputHardwareConfiguration binaryInputConfig)
        {
            // Both triggers get the same targets and labels, each as its own new list built from
            // the contact data.
            foreach (Trigger trigger in new[] { TriggerSetting, TriggerSettingForQuick })
            {
                trigger.Names = binaryInputConfig.ContactDataList.Select(contact => contact.Target).ToList();
                trigger.Lables = binaryInputConfig.ContactDataList.Select(contact => contact.Label).ToList();
                trigger.ActiveItems = binaryInputConfig.ActiveItems;
            }
        }

        /// <summary>
        /// The operation list goes unchanged to every fragment, in index order.
        /// </summary>
        public void UpdateCalculatedChannelName(List<SaveAndLoadOperationParameters> operationList)
        {
            for (int i = 0; i < fragList.Count; i++)
            {
                fragList[i].UpdateCalculatedChannelName(operationList);
            }
        }

        /// <summary>
        /// This changes the fragment layout to match the new type and resets the per-frame
        /// checkboxes and simple-mode settings. Asking for the current type does nothing at all,
        /// including no reset.
        /// </summary>
        public void ChangeType(FrameType type)
        {
            if (Type == type) { return; }
            // The timeout maximum is set before the fragments change. ContinuousRamp gets its own
            // ceiling, and every other type shares one value.
            if (type == FrameType.ContinuousRamp)
            {
                TriggerSetting.TimeOut.Max = Constants.TmaxForTimeOutForContinuousRamp;
            }
            else
            {
                TriggerSetting.TimeOut.Max = Constants.TmaxForTimeOutForAllStates;
            }
            // ContinuesFrequency survives only for StepRamp, Normal and ContinuousRamp.
            if (!(type == FrameType.StepRamp || type == FrameType.Normal || type == FrameType.ContinuousRamp))
            {
                ContinuesFrequency = false;
            }
            // These checkboxes return to their defaults on every real type change. The early
            // return above means that choosing the current type keeps them.
            DisableErrorOther = false;
            DisableErrorOvervoltageOfBinary = false;
            DisableGetActual = false;
            // The setter runs while fragList still has the old layout, so the arrow labels are
            // cleared on the current main fragment at index 0, which every layout keeps.
            ContinueLastStateAmplitudeStatus = false;
            DisableRelay = 0;
            SerialCommand = "";
            IsSmallMode = false;
            IsSelected = false;
            IsSimpleMode = false;
            LimitVminmaxAndIminmax = false;
            SimpleMode_Voltage_RampType = SimpleModeRampType.None;
            SimpleMode_Current_RampType = SimpleModeRampType.None;
            // Both ramp types were just set to None, so this call only resets the units and reads
            // no fragment, even though Type still names the old layout.
            UpdateRampSimpleModeContent();
            SimpleMode_Voltage_StepValue.Value = 0;
            SimpleMode_Voltage_FinalValue.Value = 0;
            SimpleMode_Current_StepValue.Value = 0;
            SimpleMode_Current_FinalValue.Value = 0;

            // The old type is kept so that the branches below can tell how many fragments exist
            // now and which to add or remove.
            FrameType oldType = Type;
            // Type is set before any fragment is added or removed, so the Frag* accessors in the
            // branches below already use the new layout.
            Type = type;
            #region Normal
            // A Normal frame has only the main fragment at index 0, so every target type is
            // reached by adding fragments.
            if (oldType == FrameType.Normal)
            {
                switch (type)
                {
                    case FrameType.Normal:
                        break;
                    case FrameType.Quick:
                        // Four additions give the five Quick slots: main, delta, reset, offset and
                        // hold.
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        QuickMinOfRampTime(type);
                        // Only the change from Normal to Quick clears the binary-output timing;
                        // the other paths into Quick keep it.
                        CorrectBinaryOutputData();
                        // A new Quick frame starts with a timeout of 999 and a delta ramp-time
                        // maximum of 999.
                        TriggerSetting.TimeOut.Value = 999;
                        FragDelta.RampTime.Max = 999;
                        UpdatePhaseStyle();
                        break;
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        // ContinuousRamp forces direct output on the main fragment before the ramp
                        // fragments copy its mode.
                        if (type == FrameType.ContinuousRamp)
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        // Five additions give the six ramp slots: main, delta, reset, final, copy
                        // and offset.
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        InitializeForthFifthRampFrag();
                        // The ramp-time minimum is applied before the timeout and step
                        // calculations, which use the delta ramp time.
                        RampMinOfRampTime(type);
                        CorrectTerminationType();
                        #region tagyir nakarde 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            // CalculateDeltaForContinueRamp divides by the timeout, so a timeout
                            // of 0 is replaced by 1. Values above 400 are reset to 1 as well.
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            // For StepRamp, this sets NumberOfSteps and derives the timeout from
                            // the ramp times and the step count.
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion 
                        break;
                    // Transient keeps a single fragment, so none is added, and the timeout starts
                    // at 0.
                    case FrameType.Transient:
                        CorrectTerminationType();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        TriggerSetting.TimeOut.Value = 0;
                        break;
                    case FrameType.Harmonic:
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        // Two additions give Harmonic its three slots, reached through FragMain,
                        // FragDelta and FragReset.
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        break;
                    case FrameType.Tracking:
                        // Tracking keeps one fragment. This call also switches the characteristic
                        // view to Distance, so the Z table is used.
                        ChangeAnalogeOutputModeToZ_Iconstant();
                        break;

                }
            }
            #endregion
            #region Transient
            else if (oldType == FrameType.Transient)
            {
                // Leaving Transient discards both recordings and replaces them with empty ones
                // bound to the current binary-output setup.
                OriginalComtrade = new Comtrade(XRioData, HardwareData,GlobalSetting, BinOutConfig);
                Sparse5000ComtradeFormIndexedSignal = new Comtrade(XRioData, HardwareData, GlobalSetting, BinOutConfig);
                switch (type)
                {
                    // The Transient frame has one fragment, so Normal needs no change to the list.
                    // Only the timeout, which Transient set to 0, is raised to 1.
                    case FrameType.Normal:
                        TriggerSetting.TimeOut.Value = 1;
                        break;
                    case FrameType.Quick:
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        QuickMinOfRampTime(type);
                        TriggerSetting.TimeOut.Value = 999;
                        UpdatePhaseStyle();
                        break;
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        if (type == FrameType.ContinuousRamp)
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        InitializeForthFifthRampFrag();
                        RampMinOfRampTime(type);
                        // The timeout is set to 1 first. StepRamp then overwrites it in the step
                        // calculation, and ContinuousRamp divides by it.
                        TriggerSetting.TimeOut.Value = 1;
                        #region tikke yevaght fek kone 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion
                        break;

                    case FrameType.Transient:
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        break;
                    case FrameType.Harmonic:
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        TriggerSetting.TimeOut.Value = 1;
                        break;
                    case FrameType.Tracking:
                        ChangeAnalogeOutputModeToZ_Iconstant();
                        break;

                }
            }
            #endregion
            #region StepRamp , ContinuousRamp
            else if (oldType == FrameType.StepRamp || oldType == FrameType.ContinuousRamp)
            {
                switch (type)
                {
                    case FrameType.Normal:
                        // This keeps only the main fragment, leaving the single slot that Normal
                        // uses.
                        RemoveSixthFifthForthThirdSecoundFrag();
                        break;
                    // Type is already Quick here, so FragOffset is index 3 (the old final
                    // fragment) and FragReset is index 2. RemoveSixthFrag then drops index 5,
                    // which leaves the old copy fragment at index 4 as the hold fragment.
                    case FrameType.Quick:
                        TriggerSetting.TimeOut.Value = 999;
                        FragOffset.SetToZero_Amplitude_Phase_Frequency_Channels();
                        InitializeFrag(FragReset);
                        RemoveSixthFrag();
                        QuickMinOfRampTime(type);
                        UpdatePhaseStyle();
                        break;
                    // The ramp-to-ramp case keeps all six fragments but reseeds the reset fragment
                    // and zeroes the offset.
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        InitializeFrag(FragReset);
                        FragOffset.SetToZero_Amplitude_Phase_Frequency_Channels();
                        // Only a ContinuousRamp-to-StepRamp change resets the delta fragment. A
                        // StepRamp-to-ContinuousRamp change keeps it, and the deltas are
                        // recalculated below.
                        if (oldType == FrameType.ContinuousRamp && type == FrameType.StepRamp)
                        {
                            FragDelta.SetToZero_Amplitude_Phase_Frequency_Channels();
                            InitializeFrag1OfStepRamp();
                            RampMinOfRampTime(type);
                            CorrectTerminationType();
                        }
                        #region  بازتعریف مجدد روی مودهای موجی و نقطه توقف 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            if (type == FrameType.ContinuousRamp)
                                FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                            // The delta ramp time is put back to 0.5 before the step count, and so
                            // the timeout, is recomputed.
                            FragDelta.RampTime.Value = 0.5;
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion
                        break;

                    case FrameType.Transient:
                        // The five non-main fragments are disposed before the main fragment is
                        // switched to direct output.
                        RemoveSixthFifthForthThirdSecoundFrag();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        TriggerSetting.TimeOut.Value = 0;
                        break;
                    case FrameType.Harmonic:
                        // The old delta and reset are removed and two fresh fragments are
                        // appended, so Harmonic starts from blank slots 1 and 2.
                        RemoveSixthFifthForthThirdSecoundFrag();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        break;
                    case FrameType.Tracking:
                        RemoveSixthFifthForthThirdSecoundFrag();
                        ChangeAnalogeOutputModeToZ_Iconstant();
                        break;
                }
            }
            #endregion
            #region Quick
            else if (oldType == FrameType.Quick)
            {
                switch (type)
                {
                    case FrameType.Normal:
                        // Removing indexes 4, 3, 2 and 1 in that order leaves only the main
                        // fragment.
                        RemoveFifthForthThirdSecoundFrag();
                        break;
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        if (type == FrameType.ContinuousRamp)
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        // Adding a sixth fragment gives the StepRamp layout: the new fragment
                        // becomes the offset, and index 3 (the old Quick offset) becomes the final
                        // fragment, which InitializeForthFifthRampFrag overwrites with a copy of
                        // the main fragment.
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        FragOffset.SetToZero_Amplitude_Phase_Frequency_Channels();
                        InitializeFrag(FragReset);
                        InitializeForthFifthRampFrag();
                        RampMinOfRampTime(type);
                        CorrectTerminationType();
                        #region tikke yevaght fek kone 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion
                        break;

                    case FrameType.Transient:
                        RemoveFifthForthThirdSecoundFrag();
                        CorrectTerminationType();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        TriggerSetting.TimeOut.Value = 0;
                        break;
                    // Five fragments become one and then three, so Harmonic's slots 1 and 2 are
                    // new fragments rather than the old Quick delta and reset.
                    case FrameType.Harmonic:
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        RemoveFifthForthThirdSecoundFrag();
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        break;
                    case FrameType.Tracking:
                        RemoveFifthForthThirdSecoundFrag();
                        ChangeAnalogeOutputModeToZ_Iconstant();
                        break;
                }
            }
            #endregion
            #region Harmonic
            else if (oldType == FrameType.Harmonic)
            {
                switch (type)
                {
                    case FrameType.Normal:
                        RemoveThirdSecoundFrag();
                        break;
                    case FrameType.Quick:
                        // After the removal, four additions rebuild the five Quick slots on top of
                        // the kept main fragment.
                        RemoveThirdSecoundFrag();
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        QuickMinOfRampTime(type);
                        TriggerSetting.TimeOut.Value = 999;
                        UpdatePhaseStyle();
                        break;
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        if (type == FrameType.ContinuousRamp)
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        RemoveThirdSecoundFrag();
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        InitializeForthFifthRampFrag();
                        RampMinOfRampTime(type);
                        CorrectTerminationType();

                        #region tikke yevaght fek kone 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion
                        break;
                    case FrameType.Transient:
                        RemoveThirdSecoundFrag();
                        CorrectTerminationType();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        TriggerSetting.TimeOut.Value = 0;
                        break;
                    case FrameType.Tracking:
                        RemoveThirdSecoundFrag();
                        ChangeAnalogeOutputModeToZ_Iconstant();
                        break;
                }
            }
            #endregion
            #region Tracking
            else if (oldType == FrameType.Tracking)
            {
                // Both tracking tables are emptied whenever a frame leaves Tracking.
                Dtbl_ZTracking.Rows.DisposeClear();
                Dtbl_DiffTracking.Rows.DisposeClear();
                switch (type)
                {
                    case FrameType.Normal:
                        // The timeout is raised only from 0. Any other value is kept for a Normal
                        // frame.
                        if (TriggerSetting.TimeOut.Value == 0)
                            TriggerSetting.TimeOut.Value = 1;
                        break;
                    case FrameType.Quick:
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        QuickMinOfRampTime(type);
                        TriggerSetting.TimeOut.Value = 999;
                        UpdatePhaseStyle();
                        break;
                    case FrameType.StepRamp:
                    case FrameType.ContinuousRamp:
                        if (type == FrameType.ContinuousRamp)
                            FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        InitializeTwoRampFrag();
                        InitializeForthFifthRampFrag();
                        RampMinOfRampTime(type);
                        CorrectTerminationType();
                        #region tikke yevaght fek kone 2019.01.20
                        if (type == FrameType.ContinuousRamp)
                        {
                            if (TriggerSetting.TimeOut.Value == 0 || TriggerSetting.TimeOut.Value > 400)
                            {
                                TriggerSetting.TimeOut.Value = 1;
                            }
                            CalculateDeltaForContinueRamp();
                            SetReadOnlyOfFragDeltaForContinueRamp();
                        }
                        else
                        {
                            CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                        }
                        #endregion
                        break;
                    case FrameType.Transient:
                        CorrectTerminationType();
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        TriggerSetting.TimeOut.Value = 0;
                        break;
                    case FrameType.Harmonic:
                        if (TriggerSetting.TimeOut.Value == 0)
                            TriggerSetting.TimeOut.Value = 1;
                        // The main fragment's mode is set between the two additions; either way,
                        // both new fragments sit at indexes 1 and 2.
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        FragMain.AnalogeOutputMode = AnalogOutputModes.Direct;
                        AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));
                        break;
                }
            }
            #endregion  
            #region deltaT maximum 2019.01.20
            // This maximum is applied after every change to a type that has a delta fragment.
            if (Type == FrameType.StepRamp || Type == FrameType.Quick || Type == FrameType.Harmonic || Type == FrameType.ContinuousRamp)
            {
                FragDelta.RampTime.Max = 999;
            }
            #endregion
        }
        #region UpdateRampSimpleModeContent
        /// <summary>
        /// This sets the units of the simple-mode step and final values from their ramp types, then
        /// fills them in from the fragments. The step value is the smallest non-zero delta over the
        /// visible rows, and the final value is the largest non-zero final value, read only in
        /// StepRamp. The sentinels ±1e16 mean no row matched, and then the old value is kept.
        /// </summary>
        public void UpdateRampSimpleModeContent()
        {
            // The four Content objects are created lazily. This lets the constructor call this
            // method before any fragment or other Content exists.
            if (SimpleMode_Voltage_StepValue == null)
                SimpleMode_Voltage_StepValue = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            if (SimpleMode_Voltage_FinalValue == null)
                SimpleMode_Voltage_FinalValue = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            // The unit follows the ramp type. For example, Phase shows the step and final values
            // as angles, and None drops the unit.
            switch (SimpleMode_Voltage_RampType)
            {
                case SimpleModeRampType.None:
                    SimpleMode_Voltage_StepValue.FormatType = FormatTypes.NoUnit_Double;
                    SimpleMode_Voltage_FinalValue.FormatType = FormatTypes.NoUnit_Double;
                    break;
                case SimpleModeRampType.Amplitude:
                    SimpleMode_Voltage_StepValue.FormatType = FormatTypes.Voltage;
                    SimpleMode_Voltage_FinalValue.FormatType = FormatTypes.Voltage;
                    break;
                case SimpleModeRampType.Phase:
                    SimpleMode_Voltage_StepValue.FormatType = FormatTypes.Angle;
                    SimpleMode_Voltage_FinalValue.FormatType = FormatTypes.Angle;
                    break;
                case SimpleModeRampType.Frequency:
                    SimpleMode_Voltage_StepValue.FormatType = FormatTypes.Frequency;
                    SimpleMode_Voltage_FinalValue.FormatType = FormatTypes.Frequency;
                    break;
            }
            if (SimpleMode_Voltage_RampType != SimpleModeRampType.None)
            {
                // Rows 0 to 5 are the six voltage rows of the fragment table. The ramp type's
                // integer value is used as the column index.
                List<int> drowNumber_IfromA1toA3 = new List<int>() { 0, 1, 2, 3, 4, 5 };
                // The sentinels start outside any real value, so a reading that beats them shows
                // that some visible row had a non-zero entry.
                double stepMinimum = 1e16;
                double FinalMaximum = -1e16;
                for (int i = 0; i < drowNumber_IfromA1toA3.Count; i++)
                {
                    if (Type == FrameType.StepRamp)
                    {
                        // FragFinal is null outside StepRamp and ContinuousRamp, hence the guard.
                        // FragDelta below is read for any type, so a ramp type other than None
                        // needs a frame with a delta fragment.
                        if (FragFinal.RowVisibility[drowNumber_IfromA1toA3[i]])
                        {
                            // The comparison is signed. For example, final values of 50, 0 and 60
                            // give 60, and zero entries are skipped.
                            if (((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value != 0
                                && ((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value > FinalMaximum)
                            {
                                FinalMaximum = ((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value;
                            }
                        }
                    }
                    if (FragDelta.RowVisibility[drowNumber_IfromA1toA3[i]])
                    {
                        // The minimum is also signed. For example, delta values of 0.5 and -1 give
                        // -1, not 0.5.
                        if (((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value != 0
                            && ((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value < stepMinimum)
                        {
                            stepMinimum = ((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Voltage_RampType])).Value;
                        }
                    }
                }
                // When no row matched, the previous value stays, so a ramp with every delta at 0
                // keeps its old step value.
                if (stepMinimum != 1e16) SimpleMode_Voltage_StepValue.Value = stepMinimum;
                if (FinalMaximum != -1e16) SimpleMode_Voltage_FinalValue.Value = FinalMaximum;
            }

            // current
            if (SimpleMode_Current_StepValue == null)
                SimpleMode_Current_StepValue = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            if (SimpleMode_Current_FinalValue == null)
                SimpleMode_Current_FinalValue = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
            switch (SimpleMode_Current_RampType)
            {
                case SimpleModeRampType.None:
                    SimpleMode_Current_StepValue.FormatType = FormatTypes.NoUnit_Double;
                    SimpleMode_Current_FinalValue.FormatType = FormatTypes.NoUnit_Double;
                    break;
                case SimpleModeRampType.Amplitude:
                    SimpleMode_Current_StepValue.FormatType = FormatTypes.Current;
                    SimpleMode_Current_FinalValue.FormatType = FormatTypes.Current;
                    break;
                case SimpleModeRampType.Phase:
                    SimpleMode_Current_StepValue.FormatType = FormatTypes.Angle;
                    SimpleMode_Current_FinalValue.FormatType = FormatTypes.Angle;
                    break;
                case SimpleModeRampType.Frequency:
                    SimpleMode_Current_StepValue.FormatType = FormatTypes.Frequency;
                    SimpleMode_Current_FinalValue.FormatType = FormatTypes.Frequency;
                    break;
            }
            if (SimpleMode_Current_RampType != SimpleModeRampType.None)
            {
                // Rows 14 to 19 are the six current rows.
                List<int> drowNumber_IfromA1toA3 = new List<int>() { 14, 15, 16, 17, 18, 19 };
                double stepMinimum = 1e16;
                double FinalMaximum = -1e16;
                for (int i = 0; i < drowNumber_IfromA1toA3.Count; i++)
                {
                    if (Type == FrameType.StepRamp)
                    {
                        if (FragFinal.RowVisibility[drowNumber_IfromA1toA3[i]])
                        {
                            if (((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value != 0
                                && ((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value > FinalMaximum)
                            {
                                FinalMaximum = ((Content)(FragFinal.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value;
                            }
                        }
                    }
                    if (FragDelta.RowVisibility[drowNumber_IfromA1toA3[i]])
                    {
                        if (((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value != 0
                            && ((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value < stepMinimum)
                        {
                            stepMinimum = ((Content)(FragDelta.DtblMain.Rows[drowNumber_IfromA1toA3[i]][(int)SimpleMode_Current_RampType])).Value;
                        }
                    }
                }
                if (stepMinimum != 1e16) SimpleMode_Current_StepValue.Value = stepMinimum;
                if (FinalMaximum != -1e16) SimpleMode_Current_FinalValue.Value = FinalMaximum;
            }
        }

        #endregion
        /// <summary>
        /// Every phase of the hold fragment is set to 0.
        /// </summary>
        private void UpdatePhaseStyle()
        {
            // FragHold is null outside Quick, so this method is called only after Type has become
            // Quick and the hold fragment exists.
            FragHold.Va1_Phase.Value = 0;
            FragHold.Va2_Phase.Value = 0;
            FragHold.Va3_Phase.Value = 0;
            FragHold.Vb1_Phase.Value = 0;
            FragHold.Vb2_Phase.Value = 0;
            FragHold.Vb3_Phase.Value = 0;
            FragHold.Ia1_Phase.Value = 0;
            FragHold.Ia2_Phase.Value = 0;
            FragHold.Ia3_Phase.Value = 0;
            FragHold.Ib1_Phase.Value = 0;
            FragHold.Ib2_Phase.Value = 0;
            FragHold.Ib3_Phase.Value = 0;
        }
        /// <summary>
        /// Entering Quick from Normal clears all state-change times, input triggers and toggles on
        /// every binary output.
        /// </summary>
        private void CorrectBinaryOutputData()
        {
            // Every binary output up to Constants.BinaryOutputCount is cleared, including its
            // input trigger and toggle text.
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                BinOutConfig.BinaryOutputContacts[i].ChangeState1.Value = 0;
                BinOutConfig.BinaryOutputContacts[i].ChangeState2.Value = 0;
                BinOutConfig.BinaryOutputContacts[i].ChangeState3.Value = 0;// اگه واسه هر حالت تعریف کنیم باید تغییر یابد
                BinOutConfig.BinaryOutputContacts[i].ChangeState4.Value = 0;
                BinOutConfig.BinaryOutputContacts[i].InputTriger = "";
                BinOutConfig.BinaryOutputContacts[i].Toggle = "";
            }
        }
        /// <summary>
        /// Tracking frames always start in Z_Iconstant mode with the distance view, which makes
        /// Dtbl_Tracking the Z table.
        /// </summary>
        private void ChangeAnalogeOutputModeToZ_Iconstant()
        {
            FragMain.AnalogeOutputMode = AnalogOutputModes.Z_Iconstant;
            FragMain.FaultType = 6;
            // Setting the view type decides that Dtbl_Tracking returns the Z table from then on.
            CharacteristicViewData.Type = CharacteristicViewTypes.Distance;
        }
        /// <summary>
        /// NumberOfSteps is the largest step count any ramped channel needs, and never less than 1.
        /// The timeout becomes (delta ramp time + reset ramp time when enabled) × steps; for
        /// example, (0.5 + 0) × 5 = 2.5. The Vb and Ib channels are always included, and the others
        /// depend on the main fragment's output mode.
        /// </summary>
        public void CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(Content c = null)
        {
            // The three roles are read once into locals. FragFinal is null outside StepRamp and
            // ContinuousRamp, so this method needs one of those layouts.
            _BaseFrag first = FragMain;
            _BaseFrag delta = FragDelta;
            _BaseFrag final = FragFinal;
            // The count restarts at 1 on each call, so it reflects only the current values. Each
            // channel checked below can only raise it.
            NumberOfSteps = 1;
            CalculateNumberOfStep(c, first.Vb1_Amplitude, delta.Vb1_Amplitude, final.Vb1_Amplitude, delta);
            CalculateNumberOfStep(c, first.Vb1_Phase, delta.Vb1_Phase, final.Vb1_Phase, delta);
            CalculateNumberOfStep(c, first.Vb1_Frequency, delta.Vb1_Frequency, final.Vb1_Frequency, delta);

            CalculateNumberOfStep(c, first.Vb2_Amplitude, delta.Vb2_Amplitude, final.Vb2_Amplitude, delta);
            CalculateNumberOfStep(c, first.Vb2_Phase, delta.Vb2_Phase, final.Vb2_Phase, delta);
            CalculateNumberOfStep(c, first.Vb2_Frequency, delta.Vb2_Frequency, final.Vb2_Frequency, delta);

            CalculateNumberOfStep(c, first.Vb3_Amplitude, delta.Vb3_Amplitude, final.Vb3_Amplitude, delta);
            CalculateNumberOfStep(c, first.Vb3_Phase, delta.Vb3_Phase, final.Vb3_Phase, delta);
            CalculateNumberOfStep(c, first.Vb3_Frequency, delta.Vb3_Frequency, final.Vb3_Frequency, delta);

            CalculateNumberOfStep(c, first.Ib1_Amplitude, delta.Ib1_Amplitude, final.Ib1_Amplitude, delta);
            CalculateNumberOfStep(c, first.Ib2_Amplitude, delta.Ib2_Amplitude, final.Ib2_Amplitude, delta);
            CalculateNumberOfStep(c, first.Ib3_Amplitude, delta.Ib3_Amplitude, final.Ib3_Amplitude, delta);

            CalculateNumberOfStep(c, first.Ib1_Phase, delta.Ib1_Phase, final.Ib1_Phase, delta);
            CalculateNumberOfStep(c, first.Ib2_Phase, delta.Ib2_Phase, final.Ib2_Phase, delta);
            CalculateNumberOfStep(c, first.Ib3_Phase, delta.Ib3_Phase, final.Ib3_Phase, delta);

            CalculateNumberOfStep(c, first.Ib1_Frequency, delta.Ib1_Frequency, final.Ib1_Frequency, delta);
            CalculateNumberOfStep(c, first.Ib2_Frequency, delta.Ib2_Frequency, final.Ib2_Frequency, delta);
            CalculateNumberOfStep(c, first.Ib3_Frequency, delta.Ib3_Frequency, final.Ib3_Frequency, delta);
            // Which further channels are checked depends on the main fragment's output mode. The
            // Vb and Ib channels above are checked in every mode.
            switch (first.AnalogeOutputMode)
            {
                case AnalogOutputModes.Direct:
                    CalculateNumberOfStep(c, first.Va1_Amplitude, delta.Va1_Amplitude, final.Va1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va1_Phase, delta.Va1_Phase, final.Va1_Phase, delta);
                    CalculateNumberOfStep(c, first.Va1_Frequency, delta.Va1_Frequency, final.Va1_Frequency, delta);

                    CalculateNumberOfStep(c, first.Va2_Amplitude, delta.Va2_Amplitude, final.Va2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va2_Phase, delta.Va2_Phase, final.Va2_Phase, delta);
                    CalculateNumberOfStep(c, first.Va2_Frequency, delta.Va2_Frequency, final.Va2_Frequency, delta);

                    CalculateNumberOfStep(c, first.Va3_Amplitude, delta.Va3_Amplitude, final.Va3_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va3_Phase, delta.Va3_Phase, final.Va3_Phase, delta);
                    CalculateNumberOfStep(c, first.Va3_Frequency, delta.Va3_Frequency, final.Va3_Frequency, delta);

                    CalculateNumberOfStep(c, first.Ia1_Amplitude, delta.Ia1_Amplitude, final.Ia1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Ia2_Amplitude, delta.Ia2_Amplitude, final.Ia2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Ia3_Amplitude, delta.Ia3_Amplitude, final.Ia3_Amplitude, delta);

                    CalculateNumberOfStep(c, first.Ia1_Phase, delta.Ia1_Phase, final.Ia1_Phase, delta);
                    CalculateNumberOfStep(c, first.Ia2_Phase, delta.Ia2_Phase, final.Ia2_Phase, delta);
                    CalculateNumberOfStep(c, first.Ia3_Phase, delta.Ia3_Phase, final.Ia3_Phase, delta);

                    CalculateNumberOfStep(c, first.Ia1_Frequency, delta.Ia1_Frequency, final.Ia1_Frequency, delta);
                    CalculateNumberOfStep(c, first.Ia2_Frequency, delta.Ia2_Frequency, final.Ia2_Frequency, delta);
                    CalculateNumberOfStep(c, first.Ia3_Frequency, delta.Ia3_Frequency, final.Ia3_Frequency, delta);
                    break;
                case AnalogOutputModes.Line_Line:
                    CalculateNumberOfStep(c, first.V12_Amplitude, delta.V12_Amplitude, final.V12_Amplitude, delta);
                    CalculateNumberOfStep(c, first.V12_Phase, delta.V12_Phase, final.V12_Phase, delta);

                    CalculateNumberOfStep(c, first.V0_Amplitude, delta.V0_Amplitude, final.V0_Amplitude, delta);
                    CalculateNumberOfStep(c, first.V0_Phase, delta.V0_Phase, final.V0_Phase, delta);

                    CalculateNumberOfStep(c, first.Ia1_Amplitude, delta.Ia1_Amplitude, final.Ia1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Ia1_Phase, delta.Ia1_Phase, final.Ia1_Phase, delta);
                    CalculateNumberOfStep(c, first.Ia1_Frequency, delta.Ia1_Frequency, final.Ia1_Frequency, delta);

                    CalculateNumberOfStep(c, first.Ia2_Amplitude, delta.Ia2_Amplitude, final.Ia2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Ia2_Phase, delta.Ia2_Phase, final.Ia2_Phase, delta);
                    CalculateNumberOfStep(c, first.Ia2_Frequency, delta.Ia2_Frequency, final.Ia2_Frequency, delta);

                    CalculateNumberOfStep(c, first.Ia3_Amplitude, delta.Ia3_Amplitude, final.Ia3_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Ia3_Phase, delta.Ia3_Phase, final.Ia3_Phase, delta);
                    CalculateNumberOfStep(c, first.Ia3_Frequency, delta.Ia3_Frequency, final.Ia3_Frequency, delta);
                    break;
                case AnalogOutputModes.SymmetricalComponents:
                    CalculateNumberOfStep(c, first.V1_Amplitude, delta.V1_Amplitude, final.V1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.V1_Phase, delta.V1_Phase, final.V1_Phase, delta);

                    CalculateNumberOfStep(c, first.V2_Amplitude, delta.V2_Amplitude, final.V2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.V2_Phase, delta.V2_Phase, final.V2_Phase, delta);

                    CalculateNumberOfStep(c, first.V0_Amplitude, delta.V0_Amplitude, final.V0_Amplitude, delta);
                    CalculateNumberOfStep(c, first.V0_Phase, delta.V0_Phase, final.V0_Phase, delta);

                    CalculateNumberOfStep(c, first.I0_Amplitude, delta.I0_Amplitude, final.I0_Amplitude, delta);
                    CalculateNumberOfStep(c, first.I0_Phase, delta.I0_Phase, final.I0_Phase, delta);

                    CalculateNumberOfStep(c, first.I1_Amplitude, delta.I1_Amplitude, final.I1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.I1_Phase, delta.I1_Phase, final.I1_Phase, delta);

                    CalculateNumberOfStep(c, first.I2_Amplitude, delta.I2_Amplitude, final.I2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.I2_Phase, delta.I2_Phase, final.I2_Phase, delta);
                    break;
                case AnalogOutputModes.Powers:
                    CalculateNumberOfStep(c, first.Va1_Amplitude, delta.Va1_Amplitude, final.Va1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va1_Phase, delta.Va1_Phase, final.Va1_Phase, delta);
                    CalculateNumberOfStep(c, first.Va1_Frequency, delta.Va1_Frequency, final.Va1_Frequency, delta);

                    CalculateNumberOfStep(c, first.Va2_Amplitude, delta.Va2_Amplitude, final.Va2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va2_Phase, delta.Va2_Phase, final.Va2_Phase, delta);
                    CalculateNumberOfStep(c, first.Va2_Frequency, delta.Va2_Frequency, final.Va2_Frequency, delta);

                    CalculateNumberOfStep(c, first.Va3_Amplitude, delta.Va3_Amplitude, final.Va3_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Va3_Phase, delta.Va3_Phase, final.Va3_Phase, delta);
                    CalculateNumberOfStep(c, first.Va3_Frequency, delta.Va3_Frequency, final.Va3_Frequency, delta);

                    CalculateNumberOfStep(c, first.S1_Amplitude, delta.S1_Amplitude, final.S1_Amplitude, delta);
                    CalculateNumberOfStep(c, first.S1_Phase, delta.S1_Phase, final.S1_Phase, delta);

                    CalculateNumberOfStep(c, first.S2_Amplitude, delta.S2_Amplitude, final.S2_Amplitude, delta);
                    CalculateNumberOfStep(c, first.S2_Phase, delta.S2_Phase, final.S2_Phase, delta);

                    CalculateNumberOfStep(c, first.S3_Amplitude, delta.S3_Amplitude, final.S3_Amplitude, delta);
                    CalculateNumberOfStep(c, first.S3_Phase, delta.S3_Phase, final.S3_Phase, delta);

                    CalculateNumberOfStep(c, first.Sv_Amplitude, delta.Sv_Amplitude, final.Sv_Amplitude, delta);
                    CalculateNumberOfStep(c, first.Sv_Phase, delta.Sv_Phase, final.Sv_Phase, delta);

                    CalculateNumberOfStep(c, first.S1_Real, delta.S1_Real, final.S1_Real, delta);
                    CalculateNumberOfStep(c, first.S1_Image, delta.S1_Image, final.S1_Image, delta);

                    CalculateNumberOfStep(c, first.S2_Real, delta.S2_Real, final.S2_Real, delta);
                    CalculateNumberOfStep(c, first.S2_Image, delta.S2_Image, final.S2_Image, delta);

                    CalculateNumberOfStep(c, first.S3_Real, delta.S3_Real, final.S3_Real, delta);
                    CalculateNumberOfStep(c, first.S3_Image, delta.S3_Image, final.S3_Image, delta);

                    CalculateNumberOfStep(c, first.Sv_Real, delta.Sv_Real, final.Sv_Real, delta);
                    CalculateNumberOfStep(c, first.Sv_Image, delta.Sv_Image, final.Sv_Image, delta);
                    break;

                case AnalogOutputModes.FaultValues:
                    CalculateNumberOfStep(c, first.VFault_Amplitude, delta.VFault_Amplitude, final.VFault_Amplitude, delta);
                    CalculateNumberOfStep(c, first.VFault_Phase, delta.VFault_Phase, final.VFault_Phase, delta);
                    CalculateNumberOfStep(c, first.IFault_Amplitude, delta.IFault_Amplitude, final.IFault_Amplitude, delta);
                    CalculateNumberOfStep(c, first.IFault_Phase, delta.IFault_Phase, final.IFault_Phase, delta);
                    break;
                case AnalogOutputModes.Z_Iconstant:
                    CalculateNumberOfStep(c, first.ZFault_Amplitude, delta.ZFault_Amplitude, final.ZFault_Amplitude, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.ZFault_Real, delta.ZFault_Real, final.ZFault_Real, delta);
                    CalculateNumberOfStep(c, first.ZFault_Image, delta.ZFault_Image, final.ZFault_Image, delta);
                    CalculateNumberOfStep(c, first.ITest, delta.ITest, final.ITest, delta);
                    break;
                case AnalogOutputModes.Z_Vconstant:
                    CalculateNumberOfStep(c, first.ZFault_Amplitude, delta.ZFault_Amplitude, final.ZFault_Amplitude, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.ZFault_Real, delta.ZFault_Real, final.ZFault_Real, delta);
                    CalculateNumberOfStep(c, first.ZFault_Image, delta.ZFault_Image, final.ZFault_Image, delta);
                    CalculateNumberOfStep(c, first.VTest, delta.VTest, final.VTest, delta);
                    break;
                case AnalogOutputModes.Z_Zs:
                    CalculateNumberOfStep(c, first.ZFault_Amplitude, delta.ZFault_Amplitude, final.ZFault_Amplitude, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.ZFault_Real, delta.ZFault_Real, final.ZFault_Real, delta);
                    CalculateNumberOfStep(c, first.ZFault_Image, delta.ZFault_Image, final.ZFault_Image, delta);
                    CalculateNumberOfStep(c, first.SIR, delta.SIR, final.SIR, delta);
                    break;
                case AnalogOutputModes.Z_Percent_I_Constant:
                    CalculateNumberOfStep(c, first.ZPercent, delta.ZPercent, final.ZPercent, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.ITest, delta.ITest, final.ITest, delta);
                    break;
                case AnalogOutputModes.Z_Percent_V_Constant:
                    CalculateNumberOfStep(c, first.ZPercent, delta.ZPercent, final.ZPercent, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.VTest, delta.VTest, final.VTest, delta);
                    break;
                case AnalogOutputModes.Z_Percent_Zs_Constant:
                    CalculateNumberOfStep(c, first.ZPercent, delta.ZPercent, final.ZPercent, delta);
                    CalculateNumberOfStep(c, first.ZFault_Phase, delta.ZFault_Phase, final.ZFault_Phase, delta);
                    CalculateNumberOfStep(c, first.SIR, delta.SIR, final.SIR, delta);
                    break;
                case AnalogOutputModes.Differential:
                    CalculateNumberOfStep(c, first.Idiff, delta.Idiff, final.Idiff, delta);
                    CalculateNumberOfStep(c, first.IBias, delta.IBias, final.IBias, delta);
                    break;
                case AnalogOutputModes.Overcurrent:
                    CalculateNumberOfStep(c, first.ITestOvercurrent, delta.ITestOvercurrent, final.ITestOvercurrent, delta);
                    CalculateNumberOfStep(c, first.DirectionalAngle, delta.DirectionalAngle, final.DirectionalAngle, delta);
                    CalculateNumberOfStep(c, first.VoltageOvercurrent, delta.VoltageOvercurrent, final.VoltageOvercurrent, delta);
                    break;
            }
            // The reset ramp time counts only when the reset fragment has its reset time enabled.
            double refsetTime = FragReset.EnableResetTime ? FragReset.RampTime.Value : 0;
            // For example, a delta ramp time of 0.5, an enabled reset time of 0.25 and 4 steps
            // give a timeout of 3.
            TriggerSetting.TimeOut.Value = ((FragDelta.RampTime.Value + refsetTime) * NumberOfSteps);
        }
        /// <summary>
        /// A channel counts only when its step is non-zero and its start and final values differ.
        /// For example, start 10, final 20 and step 3 give 1 + ceil(10 / 3) = 5 steps. When the
        /// step is a rate, it is first multiplied by the delta ramp time.
        /// </summary>
        private void CalculateNumberOfStep(Content c, Content startValue, Content stepValue, Content finalValue, _BaseFrag stepFrag)
        {
            // A channel with a zero step or equal start and final values cannot raise the step
            // count, and its step keeps its sign.
            if (stepValue.Value != 0 && finalValue.Value != startValue.Value)
            {
                #region if delta different sign toward start  - final
                // A step pointing away from the final value is flipped, so start 20, final 10 and
                // step 3 become step -3. A linked step cannot be negated while linked, so its link
                // is removed first and the user is told.
                if ((finalValue.Value - startValue.Value) * stepValue.Value < 0)
                {
                    if (stepValue.IsLinkedToXRIO)
                    {
                        MySystem.Windows.Forms.MessageBox.Show("Bacause of need to multiple to negative, LinkToXrio of " + stepValue.Tag + " is removed", "Removed LinkToXrio", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Information);
                        stepValue.RemoveLink();
                    }
                    stepValue.Value *= -1;
                }
                #endregion

                // For a rate step, the step is scaled by the delta ramp time. For example, a rate
                // of 2, a ramp time of 0.5, start 10 and final 20 give 1 + ceil(10 / 1) = 11
                // steps.
                NumberOfSteps = (int)Math.Max(NumberOfSteps, 1 + Math.Ceiling((finalValue.Value - startValue.Value) / (stepValue.IsRate ? stepValue.Value * FragDelta.RampTime.Value : stepValue.Value)));
            }
        }
        /// <summary>
        /// In a ContinuousRamp, the final phases and frequencies of Va, Ia and Ib are read-only.
        /// </summary>
        public void SetReadOnlyOfFragDeltaForContinueRamp()
        {
            FragFinal.Va1_Phase.ReadOnly = true;
            FragFinal.Va1_Frequency.ReadOnly = true;
            FragFinal.Va2_Phase.ReadOnly = true;
            FragFinal.Va2_Frequency.ReadOnly = true;
            FragFinal.Va3_Phase.ReadOnly = true;
            FragFinal.Va3_Frequency.ReadOnly = true;
            FragFinal.Ia1_Phase.ReadOnly = true;
            FragFinal.Ia1_Frequency.ReadOnly = true;
            FragFinal.Ia2_Phase.ReadOnly = true;
            FragFinal.Ia2_Frequency.ReadOnly = true;
            FragFinal.Ia3_Phase.ReadOnly = true;
            FragFinal.Ia3_Frequency.ReadOnly = true;
            FragFinal.Ib1_Phase.ReadOnly = true;
            FragFinal.Ib1_Frequency.ReadOnly = true;
            FragFinal.Ib2_Phase.ReadOnly = true;
            FragFinal.Ib2_Frequency.ReadOnly = true;
            FragFinal.Ib3_Phase.ReadOnly = true;
            FragFinal.Ib3_Frequency.ReadOnly = true;
        }
        /// <summary>
        /// Each delta is (final − start) / timeout × the fixed tick length, so the ramp reaches the
        /// final value when the timeout runs out. For example, start 10, final 20, timeout 1 and a
        /// tick of 0.01 give a step of 0.1 per tick over 100 ticks. The reset time is always turned
        /// off here, and the timeout must not be 0.
        /// </summary>
        public void CalculateDeltaForContinueRamp()
        {
            // The timeout is read before anything else changes, and the reset time is switched off
            // so that it plays no part in a continuous ramp.
            double tmax = TriggerSetting.TimeOut.Value; FragReset.EnableResetTime = false;
            // The delta ramp time is forced to the fixed tick length, which is also used as the
            // multiplier in every delta below.
            FragDelta.RampTime.Value = Constants.deltatContiuousRamp;
            double deltat = Constants.deltatContiuousRamp;

            // c stays null unless the mode below picks a source Content, and it is then passed to
            // the main fragment's UpdateValue.
            Content c = null;
            _BaseFrag frag1 = FragMain;
            _BaseFrag frag2 = FragDelta;
            _BaseFrag frag3 = FragFinal;
            // The Vb and Ib channels are computed in every mode, before the mode switch adds the
            // mode-specific channels.
            frag2.Vb1_Amplitude.Value = (frag3.Vb1_Amplitude.Value - frag1.Vb1_Amplitude.Value) / tmax * deltat;
            frag2.Vb1_Phase.Value = (frag3.Vb1_Phase.Value - frag1.Vb1_Phase.Value) / tmax * deltat;
            frag2.Vb1_Frequency.Value = (frag3.Vb1_Frequency.Value - frag1.Vb1_Frequency.Value) / tmax * deltat;

            frag2.Vb2_Amplitude.Value = (frag3.Vb2_Amplitude.Value - frag1.Vb2_Amplitude.Value) / tmax * deltat;
            frag2.Vb2_Phase.Value = (frag3.Vb2_Phase.Value - frag1.Vb2_Phase.Value) / tmax * deltat;
            frag2.Vb2_Frequency.Value = (frag3.Vb2_Frequency.Value - frag1.Vb2_Frequency.Value) / tmax * deltat;

            frag2.Vb3_Amplitude.Value = (frag3.Vb3_Amplitude.Value - frag1.Vb3_Amplitude.Value) / tmax * deltat;
            frag2.Vb3_Phase.Value = (frag3.Vb3_Phase.Value - frag1.Vb3_Phase.Value) / tmax * deltat;
            frag2.Vb3_Frequency.Value = (frag3.Vb3_Frequency.Value - frag1.Vb3_Frequency.Value) / tmax * deltat;

            frag2.Ib1_Amplitude.Value = (frag3.Ib1_Amplitude.Value - frag1.Ib1_Amplitude.Value) / tmax * deltat;
            frag2.Ib2_Amplitude.Value = (frag3.Ib2_Amplitude.Value - frag1.Ib2_Amplitude.Value) / tmax * deltat;
            frag2.Ib3_Amplitude.Value = (frag3.Ib3_Amplitude.Value - frag1.Ib3_Amplitude.Value) / tmax * deltat;

            frag2.Ib1_Phase.Value = (frag3.Ib1_Phase.Value - frag1.Ib1_Phase.Value) / tmax * deltat;
            frag2.Ib2_Phase.Value = (frag3.Ib2_Phase.Value - frag1.Ib2_Phase.Value) / tmax * deltat;
            frag2.Ib3_Phase.Value = (frag3.Ib3_Phase.Value - frag1.Ib3_Phase.Value) / tmax * deltat;

            frag2.Ib1_Frequency.Value = (frag3.Ib1_Frequency.Value - frag1.Ib1_Frequency.Value) / tmax * deltat;
            frag2.Ib2_Frequency.Value = (frag3.Ib2_Frequency.Value - frag1.Ib2_Frequency.Value) / tmax * deltat;
            frag2.Ib3_Frequency.Value = (frag3.Ib3_Frequency.Value - frag1.Ib3_Frequency.Value) / tmax * deltat;
            switch (frag1.AnalogeOutputMode)
            {
                case AnalogOutputModes.Direct:
                    frag2.Va1_Amplitude.Value = (frag3.Va1_Amplitude.Value - frag1.Va1_Amplitude.Value) / tmax * deltat;
                    frag2.Va1_Phase.Value = (frag3.Va1_Phase.Value - frag1.Va1_Phase.Value) / tmax * deltat;
                    frag2.Va1_Frequency.Value = (frag3.Va1_Frequency.Value - frag1.Va1_Frequency.Value) / tmax * deltat;

                    frag2.Va2_Amplitude.Value = (frag3.Va2_Amplitude.Value - frag1.Va2_Amplitude.Value) / tmax * deltat;
                    frag2.Va2_Phase.Value = (frag3.Va2_Phase.Value - frag1.Va2_Phase.Value) / tmax * deltat;
                    frag2.Va2_Frequency.Value = (frag3.Va2_Frequency.Value - frag1.Va2_Frequency.Value) / tmax * deltat;

                    frag2.Va3_Amplitude.Value = (frag3.Va3_Amplitude.Value - frag1.Va3_Amplitude.Value) / tmax * deltat;
                    frag2.Va3_Phase.Value = (frag3.Va3_Phase.Value - frag1.Va3_Phase.Value) / tmax * deltat;
                    frag2.Va3_Frequency.Value = (frag3.Va3_Frequency.Value - frag1.Va3_Frequency.Value) / tmax * deltat;

                    frag2.Ia1_Amplitude.Value = (frag3.Ia1_Amplitude.Value - frag1.Ia1_Amplitude.Value) / tmax * deltat;
                    frag2.Ia1_Phase.Value = (frag3.Ia1_Phase.Value - frag1.Ia1_Phase.Value) / tmax * deltat;
                    frag2.Ia1_Frequency.Value = (frag3.Ia1_Frequency.Value - frag1.Ia1_Frequency.Value) / tmax * deltat;

                    frag2.Ia2_Amplitude.Value = (frag3.Ia2_Amplitude.Value - frag1.Ia2_Amplitude.Value) / tmax * deltat;
                    frag2.Ia2_Phase.Value = (frag3.Ia2_Phase.Value - frag1.Ia2_Phase.Value) / tmax * deltat;
                    frag2.Ia2_Frequency.Value = (frag3.Ia2_Frequency.Value - frag1.Ia2_Frequency.Value) / tmax * deltat;

                    frag2.Ia3_Amplitude.Value = (frag3.Ia3_Amplitude.Value - frag1.Ia3_Amplitude.Value) / tmax * deltat;
                    frag2.Ia3_Phase.Value = (frag3.Ia3_Phase.Value - frag1.Ia3_Phase.Value) / tmax * deltat;
                    frag2.Ia3_Frequency.Value = (frag3.Ia3_Frequency.Value - frag1.Ia3_Frequency.Value) / tmax * deltat;
                    // The main fragment is recalculated after its deltas change. Which Content is
                    // passed as the changed source depends on the mode below.
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Line_Line:
                    frag2.V12_Amplitude.Value = (frag3.V12_Amplitude.Value - frag1.V12_Amplitude.Value) / tmax * deltat;
                    frag2.V12_Phase.Value = (frag3.V12_Phase.Value - frag1.V12_Phase.Value) / tmax * deltat;

                    frag2.V0_Amplitude.Value = (frag3.V0_Amplitude.Value - frag1.V0_Amplitude.Value) / tmax * deltat;
                    frag2.V0_Phase.Value = (frag3.V0_Phase.Value - frag1.V0_Phase.Value) / tmax * deltat;

                    frag2.Ia1_Amplitude.Value = (frag3.Ia1_Amplitude.Value - frag1.Ia1_Amplitude.Value) / tmax * deltat;
                    frag2.Ia1_Phase.Value = (frag3.Ia1_Phase.Value - frag1.Ia1_Phase.Value) / tmax * deltat;
                    frag2.Ia1_Frequency.Value = (frag3.Ia1_Frequency.Value - frag1.Ia1_Frequency.Value) / tmax * deltat;

                    frag2.Ia2_Amplitude.Value = (frag3.Ia2_Amplitude.Value - frag1.Ia2_Amplitude.Value) / tmax * deltat;
                    frag2.Ia2_Phase.Value = (frag3.Ia2_Phase.Value - frag1.Ia2_Phase.Value) / tmax * deltat;
                    frag2.Ia2_Frequency.Value = (frag3.Ia2_Frequency.Value - frag1.Ia2_Frequency.Value) / tmax * deltat;

                    frag2.Ia3_Amplitude.Value = (frag3.Ia3_Amplitude.Value - frag1.Ia3_Amplitude.Value) / tmax * deltat;
                    frag2.Ia3_Phase.Value = (frag3.Ia3_Phase.Value - frag1.Ia3_Phase.Value) / tmax * deltat;
                    frag2.Ia3_Frequency.Value = (frag3.Ia3_Frequency.Value - frag1.Ia3_Frequency.Value) / tmax * deltat;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.SymmetricalComponents:
                    frag2.V1_Amplitude.Value = (frag3.V1_Amplitude.Value - frag1.V1_Amplitude.Value) / tmax * deltat;
                    frag2.V1_Phase.Value = (frag3.V1_Phase.Value - frag1.V1_Phase.Value) / tmax * deltat;

                    frag2.V2_Amplitude.Value = (frag3.V2_Amplitude.Value - frag1.V2_Amplitude.Value) / tmax * deltat;
                    frag2.V2_Phase.Value = (frag3.V2_Phase.Value - frag1.V2_Phase.Value) / tmax * deltat;

                    frag2.V0_Amplitude.Value = (frag3.V0_Amplitude.Value - frag1.V0_Amplitude.Value) / tmax * deltat;
                    frag2.V0_Phase.Value = (frag3.V0_Phase.Value - frag1.V0_Phase.Value) / tmax * deltat;

                    frag2.I0_Amplitude.Value = (frag3.I0_Amplitude.Value - frag1.I0_Amplitude.Value) / tmax * deltat;
                    frag2.I0_Phase.Value = (frag3.I0_Phase.Value - frag1.I0_Phase.Value) / tmax * deltat;

                    frag2.I1_Amplitude.Value = (frag3.I1_Amplitude.Value - frag1.I1_Amplitude.Value) / tmax * deltat;
                    frag2.I1_Phase.Value = (frag3.I1_Phase.Value - frag1.I1_Phase.Value) / tmax * deltat;

                    frag2.I2_Amplitude.Value = (frag3.I2_Amplitude.Value - frag1.I2_Amplitude.Value) / tmax * deltat;
                    frag2.I2_Phase.Value = (frag3.I2_Phase.Value - frag1.I2_Phase.Value) / tmax * deltat;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Powers:
                    frag2.Va1_Amplitude.Value = (frag3.Va1_Amplitude.Value - frag1.Va1_Amplitude.Value) / tmax * deltat;
                    frag2.Va1_Phase.Value = (frag3.Va1_Phase.Value - frag1.Va1_Phase.Value) / tmax * deltat;
                    frag2.Va1_Frequency.Value = (frag3.Va1_Frequency.Value - frag1.Va1_Frequency.Value) / tmax * deltat;

                    frag2.Va2_Amplitude.Value = (frag3.Va2_Amplitude.Value - frag1.Va2_Amplitude.Value) / tmax * deltat;
                    frag2.Va2_Phase.Value = (frag3.Va2_Phase.Value - frag1.Va2_Phase.Value) / tmax * deltat;
                    frag2.Va2_Frequency.Value = (frag3.Va2_Frequency.Value - frag1.Va2_Frequency.Value) / tmax * deltat;

                    frag2.Va3_Amplitude.Value = (frag3.Va3_Amplitude.Value - frag1.Va3_Amplitude.Value) / tmax * deltat;
                    frag2.Va3_Phase.Value = (frag3.Va3_Phase.Value - frag1.Va3_Phase.Value) / tmax * deltat;
                    frag2.Va3_Frequency.Value = (frag3.Va3_Frequency.Value - frag1.Va3_Frequency.Value) / tmax * deltat;

                    frag2.S1_Amplitude.Value = (frag3.S1_Amplitude.Value - frag1.S1_Amplitude.Value) / tmax * deltat;
                    frag2.S1_Phase.Value = (frag3.S1_Phase.Value - frag1.S1_Phase.Value) / tmax * deltat;

                    frag2.S2_Amplitude.Value = (frag3.S2_Amplitude.Value - frag1.S2_Amplitude.Value) / tmax * deltat;
                    frag2.S2_Phase.Value = (frag3.S2_Phase.Value - frag1.S2_Phase.Value) / tmax * deltat;

                    frag2.S3_Amplitude.Value = (frag3.S3_Amplitude.Value - frag1.S3_Amplitude.Value) / tmax * deltat;
                    frag2.S3_Phase.Value = (frag3.S3_Phase.Value - frag1.S3_Phase.Value) / tmax * deltat;

                    // In Powers mode the total power is handled by adjusting the main fragment.
                    // For example, an Sv delta of 3 adds 1 to each of S1, S2 and S3 and 3 to Sv.
                    if (frag2.Sv_Amplitude.Value != 0)
                    {
                        frag1.S1_Amplitude.Value += frag2.Sv_Amplitude.Value / 3;
                        frag1.S2_Amplitude.Value += frag2.Sv_Amplitude.Value / 3;
                        frag1.S3_Amplitude.Value += frag2.Sv_Amplitude.Value / 3;
                        frag1.Sv_Amplitude.Value += frag2.Sv_Amplitude.Value;
                    }
                    // All three phases end up equal to S3's old phase plus the delta. For example,
                    // S3 at 10 with a delta of 5 puts S1, S2 and S3 at 15.
                    if (frag2.Sv_Phase.Value != 0)
                    {
                        frag1.S1_Phase.Value = frag1.S3_Phase.Value + frag2.Sv_Phase.Value;
                        frag1.S2_Phase.Value = frag1.S3_Phase.Value + frag2.Sv_Phase.Value;
                        frag1.S3_Phase.Value = frag1.S3_Phase.Value + frag2.Sv_Phase.Value;
                    }

                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.FaultValues:
                    frag2.VFault_Amplitude.Value = (frag3.VFault_Amplitude.Value - frag1.VFault_Amplitude.Value) / tmax * deltat;
                    frag2.VFault_Phase.Value = (frag3.VFault_Phase.Value - frag1.VFault_Phase.Value) / tmax * deltat;

                    frag2.IFault_Amplitude.Value = (frag3.IFault_Amplitude.Value - frag1.IFault_Amplitude.Value) / tmax * deltat;
                    frag2.IFault_Phase.Value = (frag3.IFault_Phase.Value - frag1.IFault_Phase.Value) / tmax * deltat;
                    // The fault voltage phase is passed as the changed source when the main
                    // fragment is recalculated.
                    c = frag1.VFault_Phase; frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;

                case AnalogOutputModes.Z_Iconstant:
                    frag2.ZFault_Amplitude.Value = (frag3.ZFault_Amplitude.Value - frag1.ZFault_Amplitude.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;
                    frag2.ZFault_Real.Value = (frag3.ZFault_Real.Value - frag1.ZFault_Real.Value) / tmax * deltat;
                    frag2.ZFault_Image.Value = (frag3.ZFault_Image.Value - frag1.ZFault_Image.Value) / tmax * deltat;

                    frag2.ITest.Value = (frag3.ITest.Value - frag1.ITest.Value) / tmax * deltat;
                    // Rectangular impedance is used as the source only when the real or imaginary
                    // delta is non-zero; otherwise c stays null.
                    if (frag2.ZFault_Real.Value != 0 || frag2.ZFault_Image.Value != 0) c = frag1.ZFault_Real;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Z_Vconstant:
                    frag2.ZFault_Amplitude.Value = (frag3.ZFault_Amplitude.Value - frag1.ZFault_Amplitude.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;
                    frag2.ZFault_Real.Value = (frag3.ZFault_Real.Value - frag1.ZFault_Real.Value) / tmax * deltat;
                    frag2.ZFault_Image.Value = (frag3.ZFault_Image.Value - frag1.ZFault_Image.Value) / tmax * deltat;

                    frag2.VTest.Value = (frag3.VTest.Value - frag1.VTest.Value) / tmax * deltat;
                    if (frag2.ZFault_Real.Value != 0 || frag2.ZFault_Image.Value != 0) c = frag1.ZFault_Real;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Z_Zs:
                    frag2.ZFault_Amplitude.Value = (frag3.ZFault_Amplitude.Value - frag1.ZFault_Amplitude.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;
                    frag2.ZFault_Real.Value = (frag3.ZFault_Real.Value - frag1.ZFault_Real.Value) / tmax * deltat;
                    frag2.ZFault_Image.Value = (frag3.ZFault_Image.Value - frag1.ZFault_Image.Value) / tmax * deltat;

                    frag2.SIR.Value = (frag3.SIR.Value - frag1.SIR.Value) / tmax * deltat;
                    if (frag2.ZFault_Real.Value != 0 || frag2.ZFault_Image.Value != 0) c = frag1.ZFault_Real;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Z_Percent_I_Constant:
                    frag2.ZPercent.Value = (frag3.ZPercent.Value - frag1.ZPercent.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;

                    frag2.ITest.Value = (frag3.ITest.Value - frag1.ITest.Value) / tmax * deltat;
                    // In the percent-impedance modes, the main fragment is recalculated from
                    // ZPercent.
                    c = frag1.ZPercent;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Z_Percent_V_Constant:
                    frag2.ZPercent.Value = (frag3.ZPercent.Value - frag1.ZPercent.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;

                    frag2.VTest.Value = (frag3.VTest.Value - frag1.VTest.Value) / tmax * deltat;
                    c = frag1.ZPercent;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);

                    break;
                case AnalogOutputModes.Z_Percent_Zs_Constant:
                    frag2.ZPercent.Value = (frag3.ZPercent.Value - frag1.ZPercent.Value) / tmax * deltat;
                    frag2.ZFault_Phase.Value = (frag3.ZFault_Phase.Value - frag1.ZFault_Phase.Value) / tmax * deltat;

                    frag2.SIR.Value = (frag3.SIR.Value - frag1.SIR.Value) / tmax * deltat;
                    c = frag1.ZPercent;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Differential:
                    frag2.Idiff.Value = (frag3.Idiff.Value - frag1.Idiff.Value) / tmax * deltat;
                    frag2.IBias.Value = (frag3.IBias.Value - frag1.IBias.Value) / tmax * deltat;

                    // In the differential mode, the main fragment is recalculated from Idiff.
                    c = frag1.Idiff;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
                case AnalogOutputModes.Overcurrent:
                    frag2.ITestOvercurrent.Value = (frag3.ITestOvercurrent.Value - frag1.ITestOvercurrent.Value) / tmax * deltat;
                    frag2.DirectionalAngle.Value = (frag3.DirectionalAngle.Value - frag1.DirectionalAngle.Value) / tmax * deltat;
                    frag2.VoltageOvercurrent.Value = (frag3.VoltageOvercurrent.Value - frag1.VoltageOvercurrent.Value) / tmax * deltat;
                    // In the overcurrent mode, the main fragment is recalculated from the
                    // overcurrent test current.
                    c = frag1.ITestOvercurrent;
                    frag1.UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                    break;
            }
        }
        /// <summary>
        /// Removals go from the highest index down so that the earlier indexes still name the right
        /// fragments.
        /// </summary>
        private void RemoveSixthFrag()
        {
            RemoveFragAt(5);
        }
        private void RemoveThirdSecoundFrag()
        {
            // Index 2 is removed before index 1, so the second call still finds its fragment in
            // place.
            RemoveFragAt(2);
            RemoveFragAt(1);
        }
        private void RemoveFifthForthThirdSecoundFrag()
        {
            // Indexes 4 and 3 are removed first, then 2 and 1, which leaves only the main fragment
            // from a five-fragment list.
            RemoveFragAt(4);
            RemoveFragAt(3);
            RemoveThirdSecoundFrag();
        }
        /// <summary>
        /// This leaves only the main fragment at index 0.
        /// </summary>
        private void RemoveSixthFifthForthThirdSecoundFrag()
        {
            // Index 5 goes first, then the five-fragment removal clears 4 down to 1.
            RemoveSixthFrag();
            RemoveFifthForthThirdSecoundFrag();
        }

        /// <summary>
        /// This must run after the fragments are added and Type is set, because it reaches
        /// FragReset (index 2) and FragDelta (index 1).
        /// </summary>
        private void InitializeTwoRampFrag()
        {
            // The reset fragment is seeded with nominal values before the delta fragment is set up
            // from the main fragment.
            InitializeFrag(FragReset);
            InitializeFrag1OfStepRamp();
            // The reset ramp time is set after InitializeFrag, so this 0.5 is what the reset
            // fragment keeps.
            FragReset.RampTime.Value = 0.5;
        }
        /// <summary>
        /// The delta fragment takes the main fragment's output mode and row visibility, and its
        /// ramp cells follow the main fragment.
        /// </summary>
        private void InitializeFrag1OfStepRamp()
        {
            // The flag marks the fragment as the ramp or quick middle fragment, and frequency
            // linking is turned off for it.
            FragDelta.IsRampOrQuickMidFrag = true;
            FragDelta.IsLinkFrequency = false;
            FragDelta.SetMinMAxOfContet();
            // The delta fragment takes the main fragment's output mode before its row visibility
            // is refreshed, so the rows shown match that mode.
            FragDelta.AnalogeOutputMode = FragMain.AnalogeOutputMode;
            FragDelta.UpdateRowVisiblity();
            FragDelta.UpdateRampCellReadonly(FragMain);
            FragDelta.RampTime.Value = 0.5;
            // The hardware update runs last, after the mode and visibility are in place.
            FragDelta.UpdateHardwareChange();
        }
        private void InitializeForthFifthRampFrag()
        {
            // The final fragment starts as a copy of the main fragment, so a new ramp has no span
            // until the user edits it.
            FragFinal.Copy(FragMain, true, false);
        }
        /// <summary>
        /// The delta and reset ramp times are given the StepRamp minimum, and values below it are
        /// raised to it.
        /// </summary>
        private void RampMinOfRampTime(FrameType type)
        {
            // The minimum is applied as a lower bound. A ramp time below it is raised to it, while
            // one at or above it is kept.
            FragDelta.RampTime.Min = Constants.TminForDeltaForStepRamp;
            if (FragDelta.RampTime.Value < Constants.TminForDeltaForStepRamp) FragDelta.RampTime.Value = Constants.TminForDeltaForStepRamp;

            FragReset.RampTime.Min = Constants.TminForDeltaForStepRamp;
            if (FragReset.RampTime.Value < Constants.TminForDeltaForStepRamp)
            {
                FragReset.RampTime.Value = Constants.TminForDeltaForStepRamp;
            }
        }
        /// <summary>
        /// This works like RampMinOfRampTime, with the Quick minimum.
        /// </summary>
        private void QuickMinOfRampTime(FrameType type)
        {
            // This uses the Quick minimum in place of the StepRamp one, with the same raise-only
            // rule.
            FragDelta.RampTime.Min = Constants.TminForDeltaForQuick;
            if (FragDelta.RampTime.Value < Constants.TminForDeltaForQuick) FragDelta.RampTime.Value = Constants.TminForDeltaForQuick;

            FragReset.RampTime.Min = Constants.TminForDeltaForQuick;
            if (FragReset.RampTime.Value < Constants.TminForDeltaForQuick)
            {
                FragReset.RampTime.Value = Constants.TminForDeltaForQuick;
            }
        }
        /// <summary>
        /// Ramp, Transient and Quick-exit paths need a timeout term, so each termination without
        /// one gets the timeout variant. The timeout link is removed because ramp code sets the
        /// timeout itself.
        /// </summary>
        private void CorrectTerminationType()
        {
            // A termination that already includes the timeout is left as it is. Only the three
            // forms without a timeout are widened.
            if (TriggerSetting.StateTerminationType == Trigger.StateTerminationTypes.SpaceKeyPress)
                TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress;

            if (TriggerSetting.StateTerminationType == Trigger.StateTerminationTypes.BinaryInput)
                TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;

            if (TriggerSetting.StateTerminationType == Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput)
                TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
            // The link is removed even when the termination type was unchanged, so the timeout no
            // longer follows XRio.
            TriggerSetting.TimeOut.RemoveLink();
        }
        /// <summary>
        /// This resets a fragment to nominal values: nominal magnitudes and frequency, balanced
        /// phases of 0, -120 and 120 degrees, direct output, and every XRio link removed. The
        /// line-length and KS values are taken from XRio only when a distance block exists.
        /// </summary>
        public void InitializeFrag(_BaseFrag frag)
        {
            frag.KsEqualKl = true;
            frag.VLimitFrag.Value = -1;//if any ones has VLimit, it must be taken because symmetircComponenet changes
            frag.IsLinkFrequency = true;
            #region DeltaFrag
            // All six voltage channels get the nominal line-to-neutral voltage, and all six
            // current channels the nominal current.
            frag.Va1AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Va2AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Va3AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Vb1AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Vb2AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Vb3AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            frag.Ia1AmplitudeDoub = RioData.Device.NominalValues.INom;
            frag.Ia2AmplitudeDoub = RioData.Device.NominalValues.INom;
            frag.Ia3AmplitudeDoub = RioData.Device.NominalValues.INom;
            frag.Ib1AmplitudeDoub = RioData.Device.NominalValues.INom;
            frag.Ib2AmplitudeDoub = RioData.Device.NominalValues.INom;
            frag.Ib3AmplitudeDoub = RioData.Device.NominalValues.INom;
            // Each group of three gets phases 0, -120 and 120 degrees, a balanced positive
            // sequence.
            frag.Va1PhaseDoub = 0;
            frag.Va2PhaseDoub = -120;
            frag.Va3PhaseDoub = 120;
            frag.Vb1PhaseDoub = 0;
            frag.Vb2PhaseDoub = -120;
            frag.Vb3PhaseDoub = 120;
            frag.Ia1PhaseDoub = 0;
            frag.Ia2PhaseDoub = -120;
            frag.Ia3PhaseDoub = 120;
            frag.Ib1PhaseDoub = 0;
            frag.Ib2PhaseDoub = -120;
            frag.Ib3PhaseDoub = 120;
            // Every channel frequency is set to the nominal frequency, which matches the frequency
            // linking switched on above.
            frag.Va1FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Va2FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Va3FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Vb1FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Vb2FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Vb3FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ia1FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ia2FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ia3FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ib1FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ib2FrequencyDoub = RioData.Device.NominalValues.FNom;
            frag.Ib3FrequencyDoub = RioData.Device.NominalValues.FNom;

            // Fault defaults: an impedance of 0.5 at 80 degrees, a fault voltage of 10, and a
            // fault current of twice the nominal current, so a nominal current of 1 gives 2.
            frag.ZFault_Amplitude.Value = 0.5;
            frag.ZFault_Phase.Value = 80;
            frag.VFault_Amplitude.Value = 10;
            frag.IFault_Amplitude.Value = 2.0 * RioData.Device.NominalValues.INom;
            frag.VFault_Phase.Value = 0;
            frag.IFault_Phase.Value = 0;
            frag.Of = "Line length";
            // The line length is read only when the XRio data has a distance block. Otherwise
            // OfValue keeps its old value.
            if (RioData.Distance != null) frag.OfValue = RioData.Distance.ProtectedObject.LineLength;
            frag.FaultType = 0;
            #endregion
            // The mode is set to Direct after the channel values, so the frame ends in direct
            // output whatever mode it had before.
            frag.AnalogeOutputMode = AnalogOutputModes.Direct;
            frag.FaultType = 0;


            #region RemoveLinkToXLRio
            // Every linked cell, across all output modes, has its XRio link removed, so the
            // nominal values set above are not overwritten by linked values.
            frag.Va1_Amplitude.RemoveLink();
            frag.Va2_Amplitude.RemoveLink();
            frag.Va3_Amplitude.RemoveLink();

            frag.Vb1_Amplitude.RemoveLink();
            frag.Vb2_Amplitude.RemoveLink();
            frag.Vb3_Amplitude.RemoveLink();

            frag.Ia1_Amplitude.RemoveLink();
            frag.Ia2_Amplitude.RemoveLink();
            frag.Ia3_Amplitude.RemoveLink();

            frag.Ib1_Amplitude.RemoveLink();
            frag.Ib2_Amplitude.RemoveLink();
            frag.Ib3_Amplitude.RemoveLink();

            frag.Va1_Phase.RemoveLink();
            frag.Va2_Phase.RemoveLink();
            frag.Va3_Phase.RemoveLink();

            frag.Vb1_Phase.RemoveLink();
            frag.Vb2_Phase.RemoveLink();
            frag.Vb3_Phase.RemoveLink();

            frag.Ia1_Phase.RemoveLink();
            frag.Ia2_Phase.RemoveLink();
            frag.Ia3_Phase.RemoveLink();

            frag.Ib1_Phase.RemoveLink();
            frag.Ib2_Phase.RemoveLink();
            frag.Ib3_Phase.RemoveLink();

            frag.Va1_Frequency.RemoveLink();
            frag.Va2_Frequency.RemoveLink();
            frag.Va3_Frequency.RemoveLink();

            frag.Vb1_Frequency.RemoveLink();
            frag.Vb2_Frequency.RemoveLink();
            frag.Vb3_Frequency.RemoveLink();

            frag.Ia1_Frequency.RemoveLink();
            frag.Ia2_Frequency.RemoveLink();
            frag.Ia3_Frequency.RemoveLink();

            frag.Ib1_Frequency.RemoveLink();
            frag.Ib2_Frequency.RemoveLink();
            frag.Ib3_Frequency.RemoveLink();


            frag.V12_Amplitude.RemoveLink();
            frag.V12_Phase.RemoveLink();


            frag.V1_Amplitude.RemoveLink();
            frag.V1_Phase.RemoveLink();
            frag.V2_Amplitude.RemoveLink();
            frag.V2_Phase.RemoveLink();
            frag.V0_Amplitude.RemoveLink();
            frag.V0_Phase.RemoveLink();

            frag.I1_Amplitude.RemoveLink();
            frag.I1_Phase.RemoveLink();
            frag.I2_Amplitude.RemoveLink();
            frag.I2_Phase.RemoveLink();
            frag.I0_Amplitude.RemoveLink();
            frag.I0_Phase.RemoveLink();

            frag.S1_Amplitude.RemoveLink();
            frag.S1_Phase.RemoveLink();
            frag.S1_Real.RemoveLink();
            frag.S1_Image.RemoveLink();

            frag.S2_Amplitude.RemoveLink();
            frag.S2_Phase.RemoveLink();
            frag.S2_Real.RemoveLink();
            frag.S2_Image.RemoveLink();

            frag.S3_Amplitude.RemoveLink();
            frag.S3_Phase.RemoveLink();
            frag.S3_Real.RemoveLink();
            frag.S3_Image.RemoveLink();

            frag.Sv_Amplitude.RemoveLink();
            frag.Sv_Phase.RemoveLink();
            frag.Sv_Real.RemoveLink();
            frag.Sv_Image.RemoveLink();

            frag.VFault_Amplitude.RemoveLink();
            frag.VFault_Phase.RemoveLink();
            frag.IFault_Amplitude.RemoveLink();
            frag.IFault_Phase.RemoveLink();

            frag.ZFault_Amplitude.RemoveLink();
            frag.ZFault_Phase.RemoveLink();
            frag.ZFault_Real.RemoveLink();
            frag.ZFault_Image.RemoveLink();
            frag.ITest.RemoveLink();
            frag.VTest.RemoveLink();
            frag.ZPercent.RemoveLink();
            frag.SIR.RemoveLink();

            frag.KS_Amplitude.RemoveLink();
            frag.KS_Phase.RemoveLink();
            frag.KS_Real.RemoveLink();
            frag.KS_Image.RemoveLink();

            frag.ZS_Amplitude.RemoveLink();
            frag.ZS_Phase.RemoveLink();
            frag.ZS_Real.RemoveLink();
            frag.ZS_Image.RemoveLink();
            #endregion
            // The source-impedance type is set before KS is copied from the line's KL.
            frag.ConstantSourceImpedanceType = ConstantSourceImpedanceTypes.SirKs;
            // KL is cloned so that later edits to the fragment's KS do not change the XRio line
            // data.
            if (RioData.Distance != null) frag.KS = RioData.Distance.ProtectedObject.KL.Clone();
            // UpdateValue runs last so that the values derived from the direct channels are
            // refreshed after all the writes above.
            frag.UpdateValue();
        }
        /// <summary>
        /// The fragment is disposed as well as removed.
        /// </summary>
        public void RemoveFragAt(int index)
        {
            // Later fragments move down one index, which changes their roles.
            fragList.DisposeRemoveAt(index);
        }
        /// <summary>
        /// This copies the settings into this existing frame. ChangeType(other.Type) runs first so
        /// that both fragment lists have the same layout before they are copied index by index; it
        /// also resets the checkboxes and simple-mode values just copied above. The ramp values are
        /// then recalculated for the new type.
        /// </summary>
        public void Copy(_Frame other)
        {
            Header = other.Header;
            HaveUserHeader = other.HaveUserHeader;
            ContinuesFrequency = other.ContinuesFrequency;
            DisableErrorOther = other.DisableErrorOther;
            DisableErrorOvervoltageOfBinary = other.DisableErrorOvervoltageOfBinary;
            DisableGetActual = other.DisableGetActual;
            // The current fragments still have the old layout here. The setter labels the existing
            // main fragment before ChangeType runs.
            ContinueLastStateAmplitudeStatus = other.ContinueLastStateAmplitudeStatus;
            DisableRelay = other.DisableRelay;
            SerialCommand = other.SerialCommand;
            SelectBothCurrenVoltage = other.SelectBothCurrenVoltage;
            CalculateRMSAndOther = other.CalculateRMSAndOther;
            IsSmallMode = other.IsSmallMode;
            IsSelected = other.IsSelected;

            IsSimpleMode = other.IsSimpleMode;
            LimitVminmaxAndIminmax = other.LimitVminmaxAndIminmax;
            SimpleMode_Voltage_RampType = other.SimpleMode_Voltage_RampType;
            SimpleMode_Voltage_StepValue.Copy(other.SimpleMode_Voltage_StepValue);
            SimpleMode_Voltage_FinalValue.Copy(other.SimpleMode_Voltage_FinalValue);
            SimpleMode_Current_RampType = other.SimpleMode_Current_RampType;
            SimpleMode_Current_StepValue.Copy(other.SimpleMode_Current_StepValue);
            SimpleMode_Current_FinalValue.Copy(other.SimpleMode_Current_FinalValue);
            StartTimeRefrencesFromThisIndex = other.StartTimeRefrencesFromThisIndex;
            NumberOfSteps = other.NumberOfSteps;
            // When both frames already have the same type, ChangeType returns at once, so the
            // checkbox and simple-mode values copied above are kept.
            ChangeType(other.Type);
            // Fragments are copied by index. This needs the source to have at least as many
            // fragments as this frame has after ChangeType.
            for (int i = 0; i < FragList.Count; i++)
            {
                FragList[i].Copy(other.FragList[i], true, false);
            }

            TriggerSetting.Copy(other.TriggerSetting);
            TriggerSettingForQuick.Copy(other.TriggerSettingForQuick);
            BinOutConfig.Copy(other.BinOutConfig);
            // The copy is made into the existing Comtrade object, so references to it held
            // elsewhere stay valid.
            OriginalComtrade.Copy(other.OriginalComtrade);
            // The copied Comtrade is pointed at this frame's binary-output setup instead of the
            // source frame's.
            OriginalComtrade.BinOutConfig = BinOutConfig;

            // Ramp values are recalculated from the copied fragments, so the step count and
            // timeout follow them.
            if (other.Type == FrameType.StepRamp)
            {
                CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
            }
            if (other.Type == FrameType.ContinuousRamp)
            {
                CalculateDeltaForContinueRamp();
            }
            // BinaryInputCount + 2 slots are copied. The array has ten slots, so that sum must
            // stay at or below 10.
            for (int i = 0; i < Constants.BinaryInputCount + 2; i++)
            {
                TripTimeValue[i] = other.TripTimeValue[i];
            }
            // The tracking rows are replaced by clones, so neither frame can edit the other's
            // rows.
            CloneZTrackingRows(other.Dtbl_ZTracking);
            CloneDiffTrackingRows(other.Dtbl_DiffTracking);
            ShowTimeFromFinalStep = other.ShowTimeFromFinalStep;
            LastChange_Any_1_0_10 = other.LastChange_Any_1_0_10;
            ShowOnlyLastChange = other.ShowOnlyLastChange;
            ShowTimeFromState = other.ShowTimeFromState;
            ClearTestAfterStartEdit = other.ClearTestAfterStartEdit;
            QuickSteps = other.QuickSteps;
            ApplyResetQuick = other.ApplyResetQuick;
            #region synchronizer 2020.08.25
            // The synchronizer values are copied into the existing Content objects, and the format
            // refresh below follows the copied System2.
            Synchronizer_Mode = other.Synchronizer_Mode;
            Synchronizer_System2 = other.Synchronizer_System2;
            Synchronizer_DAmp.Copy(other.Synchronizer_DAmp);
            Synchronizer_DFreq.Copy(other.Synchronizer_DFreq);
            Synchronizer_AmpUp = other.Synchronizer_AmpUp;
            Synchronizer_AmpDown = other.Synchronizer_AmpDown;
            Synchronizer_FreqUp = other.Synchronizer_FreqUp;
            Synchronizer_FreqDown = other.Synchronizer_FreqDown;
            UpdateFormatTypeOfSynchronizer();
            #endregion
        }
        /// <summary>
        /// Existing rows are disposed, and every source row's data object is cloned, so the two
        /// frames share no tracking rows.
        /// </summary>
        private void CloneZTrackingRows(DataTable dataTable)
        {
            Dtbl_ZTracking.Rows.DisposeClear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The source cell is cast to the data type and cloned, and the clone becomes this
                // frame's row.
                Add_ZTrackingItem((Z_TrackingData)((Z_TrackingData)dataTable.Rows[i][TrackingTableColumns.colObject.ToString()]).Clone());
            }
        }
        private void CloneDiffTrackingRows(DataTable dataTable)
        {
            Dtbl_DiffTracking.Rows.DisposeClear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Add_DiffTrackingItem((Diff_TrackingData)((Diff_TrackingData)dataTable.Rows[i][TrackingTableColumns.colObject.ToString()]).Clone());
            }
        }
        /// <summary>
        /// This is true only in StepRamp, for a row visible in the detail view, when the start and
        /// final values differ and the delta is non-zero.
        /// </summary>
        public bool IsRampOn(PowerTypes powerType, FragDTBLColumn column)
        {
            if (Type == FrameType.StepRamp)
                if ((bool)FragMain.DtblMain.Rows[(int)powerType][FragDTBLColumn.colVisibleDetailView.ToString()])
                {
                    if (((Content)FragMain.DtblMain.Rows[(int)powerType][column.ToString()]).Value !=
                        ((Content)FragFinal.DtblMain.Rows[(int)powerType][column.ToString()]).Value
                        && ((Content)FragDelta.DtblMain.Rows[(int)powerType][column.ToString()]).Value != 0)
                    {
                        return true;
                    }
                }
            return false;
        }
        public bool IsRampOn(PresentableDiagrams rampOn)
        {
            if (Type == FrameType.StepRamp)
            {
                // Each diagram checks its rows in order and returns at the first ramped one. A
                // diagram not listed falls through to false.
                switch (rampOn)
                {
                    case PresentableDiagrams.Voltage:
                        if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.V1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.V2, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.V12, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.V0, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VFault, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VTest, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.VoltageOvercurrent, FragDTBLColumn.colMagnitude)) return true;
                        break;
                    case PresentableDiagrams.Current:
                        if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.I1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.I2, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.I0, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.IFault, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.ITest, FragDTBLColumn.colMagnitude)) return true;

                        break;
                    case PresentableDiagrams.Phase:
                        if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.V1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.V2, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.V12, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.V0, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.I1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.I2, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.I0, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.S1, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.S2, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.S3, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.Sv, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.VFault, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.IFault, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.ZFault, FragDTBLColumn.colPhase)) return true;

                        break;
                    case PresentableDiagrams.Frequency:
                        if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colFrequency)) return true;
                        if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colFrequency)) return true;

                        break;
                    case PresentableDiagrams.Power_S:
                        if (IsRampOn(PowerTypes.S1, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.S2, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.S3, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.Sv, FragDTBLColumn.colMagnitude)) return true;
                        break;
                    case PresentableDiagrams.Power_P:
                        if (IsRampOn(PowerTypes.S1_RI, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.S2_RI, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.S3_RI, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.Sv_RI, FragDTBLColumn.colMagnitude)) return true;
                        break;
                    case PresentableDiagrams.Power_Q:
                        if (IsRampOn(PowerTypes.S1_RI, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.S2_RI, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.S3_RI, FragDTBLColumn.colPhase)) return true;
                        if (IsRampOn(PowerTypes.Sv_RI, FragDTBLColumn.colPhase)) return true;
                        break;
                    case PresentableDiagrams.Z:
                        if (IsRampOn(PowerTypes.ZFault, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.ZFaultRX, FragDTBLColumn.colMagnitude)) return true;
                        if (IsRampOn(PowerTypes.ZFaultRX, FragDTBLColumn.colPhase)) return true;
                        break;
                }
            }
            return false;
        }
        public bool IsRampOn(PresentableSignals rampSignal)
        {
            if (Type == FrameType.StepRamp)
            {
                // Each signal maps onto one fragment row and column. For example, every
                // phase-specific ZFault phase signal reads the ZFault phase cell.
                switch (rampSignal)
                {
                    case PresentableSignals.VA1_Magnitude: if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.VA2_Magnitude: if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.VA3_Magnitude: if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.VB1_Magnitude: if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.V1_Magnitude: if (IsRampOn(PowerTypes.V1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.V2_Magnitude: if (IsRampOn(PowerTypes.V2, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.V0_Magnitude: if (IsRampOn(PowerTypes.V0, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IA1_Magnitude: if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IA2_Magnitude: if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IA3_Magnitude: if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IB1_Magnitude: if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IB2_Magnitude: if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.IB3_Magnitude: if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.I1_Magnitude: if (IsRampOn(PowerTypes.I1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.I2_Magnitude: if (IsRampOn(PowerTypes.I2, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.I0_Magnitude: if (IsRampOn(PowerTypes.I0, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.VA1_Phase: if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.VA2_Phase: if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.VA3_Phase: if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.VB1_Phase: if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IA1_Phase: if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IA2_Phase: if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IA3_Phase: if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IB1_Phase: if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IB2_Phase: if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.IB3_Phase: if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.V1_Phase: if (IsRampOn(PowerTypes.V1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.V2_Phase: if (IsRampOn(PowerTypes.V2, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.V0_Phase: if (IsRampOn(PowerTypes.V0, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.I1_Phase: if (IsRampOn(PowerTypes.I1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.I2_Phase: if (IsRampOn(PowerTypes.I2, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.I0_Phase: if (IsRampOn(PowerTypes.I0, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.S1_Phase: if (IsRampOn(PowerTypes.S1, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.S2_Phase: if (IsRampOn(PowerTypes.S2, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.S3_Phase: if (IsRampOn(PowerTypes.S3, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.Sv_Phase: if (IsRampOn(PowerTypes.Sv, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.ZFault_Phase_A:
                    case PresentableSignals.ZFault_Phase_B:
                    case PresentableSignals.ZFault_Phase_C:
                    case PresentableSignals.ZFault_Phase_AB:
                    case PresentableSignals.ZFault_Phase_BC:
                    case PresentableSignals.ZFault_Phase_AC: if (IsRampOn(PowerTypes.ZFault, FragDTBLColumn.colPhase)) return true; break;

                    case PresentableSignals.VA1_Frequency: if (IsRampOn(PowerTypes.VL1E, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.VA2_Frequency: if (IsRampOn(PowerTypes.VL2E, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.VA3_Frequency: if (IsRampOn(PowerTypes.VL3E, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.VB1_Frequency: if (IsRampOn(PowerTypes.VL1E_1, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IA1_Frequency: if (IsRampOn(PowerTypes.IL1, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IA2_Frequency: if (IsRampOn(PowerTypes.IL2, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IA3_Frequency: if (IsRampOn(PowerTypes.IL3, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IB1_Frequency: if (IsRampOn(PowerTypes.IL1_1, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IB2_Frequency: if (IsRampOn(PowerTypes.IL2_1, FragDTBLColumn.colFrequency)) return true; break;
                    case PresentableSignals.IB3_Frequency: if (IsRampOn(PowerTypes.IL3_1, FragDTBLColumn.colFrequency)) return true; break;

                    case PresentableSignals.S1_Real: if (IsRampOn(PowerTypes.S1, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.S2_Real: if (IsRampOn(PowerTypes.S2, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.S3_Real: if (IsRampOn(PowerTypes.S3, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.Sv_Real: if (IsRampOn(PowerTypes.Sv, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.S1_RI_Real: if (IsRampOn(PowerTypes.S1_RI, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.S2_RI_Real: if (IsRampOn(PowerTypes.S2_RI, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.S3_RI_Real: if (IsRampOn(PowerTypes.S3_RI, FragDTBLColumn.colMagnitude)) return true; break;
                    case PresentableSignals.Sv_RI_Real: if (IsRampOn(PowerTypes.Sv_RI, FragDTBLColumn.colMagnitude)) return true; break;

                    case PresentableSignals.S1_RI_Image: if (IsRampOn(PowerTypes.S1_RI, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.S2_RI_Image: if (IsRampOn(PowerTypes.S2_RI, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.S3_RI_Image: if (IsRampOn(PowerTypes.S3_RI, FragDTBLColumn.colPhase)) return true; break;
                    case PresentableSignals.Sv_RI_Image: if (IsRampOn(PowerTypes.Sv_RI, FragDTBLColumn.colPhase)) return true; break;

                    case PresentableSignals.ZFault_A:
                    case PresentableSignals.ZFault_B:
                    case PresentableSignals.ZFault_C:
                    case PresentableSignals.ZFault_AB:
                    case PresentableSignals.ZFault_BC:
                    case PresentableSignals.ZFault_CA: if (IsRampOn(PowerTypes.ZFault, FragDTBLColumn.colMagnitude)) return true; break;

                    // The R signals read the magnitude column of the ZFaultRX row, and the X
                    // signals below read its phase column.
                    case PresentableSignals.RFault_A:
                    case PresentableSignals.RFault_B:
                    case PresentableSignals.RFault_C:
                    case PresentableSignals.RFault_AB:
                    case PresentableSignals.RFault_BC:
                    case PresentableSignals.RFault_AC: if (IsRampOn(PowerTypes.ZFaultRX, FragDTBLColumn.colMagnitude)) return true; break;

                    case PresentableSignals.XFault_A:
                    case PresentableSignals.XFault_B:
                    case PresentableSignals.XFault_C:
                    case PresentableSignals.XFault_AB:
                    case PresentableSignals.XFault_BC:
                    case PresentableSignals.XFault_AC: if (IsRampOn(PowerTypes.ZFaultRX, FragDTBLColumn.colPhase)) return true; break;
                }
            }
            return false;
        }
        /// <summary>
        /// Each link is labelled with the frame header, and fragment links also carry their index
        /// in the form "frag[i]".
        /// </summary>
        internal IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            var result = new List<LinkToXRioReport>();
            // The frame's own links come first, labelled with the header.
            result.AddRange(Utilities.LinkToXRioReport(this, Header + " / "));
            // Each trigger link is re-wrapped so that its label starts with the frame header,
            // keeping the path, value and status.
            result.AddRange(TriggerSetting.GetLinkRefrences().Select(r => new LinkToXRioReport(Header + " / " + r.LinkedItem, r.LinkPath, r.Value,r.Status)));
            for (int i = 0; i < FragList.Count; i++)
            {
                // Fragment links include their index. For example, a link in fragment 1 of a frame
                // headed "State 1" is labelled "State 1 / frag[1] / …".
                result.AddRange(FragList[i].GetLinkRefrences().Select(r => new LinkToXRioReport(Header + " / frag[" + i + "] / " + r.LinkedItem, r.LinkPath, r.Value,r.Status)));
            }
            return result;
        }

        /// <summary>
        /// This relies on the enum order: every signal up to Vb3 is a voltage, and every later
        /// signal is a current.
        /// </summary>
        public void UpdateFormatTypeOfSynchronizer()//2020.08.25 synchronizer
        {
            // Synchronizer_System2 is compared by its enum position: Va2, at or before Vb3, gives
            // volts per second, and a later signal gives amperes per second.
            Synchronizer_DAmp.ChangeFormatType(Synchronizer_System2 <= AnalogSignals.Vb3 ? FormatTypes.VoltagePerSecond : FormatTypes.CurrentPerSecond);
        }

        /// <summary>
        /// Dtbl_Tracking switches tables when the view type changes, so the view has to be rebuilt
        /// on the new table.
        /// </summary>
        private void CharacteristicViewData_TypeChanged(object sender, EventArgs e)
        {
            // A new view is built on whichever table Dtbl_Tracking now returns, with the same
            // active-row filter.
            DV_Tracking = new DataView(Dtbl_Tracking);
            DV_Tracking.RowFilter = TrackingTableColumns.colActiveRow.ToString();
        }

        #region idispose

        /// <summary>
        /// Owned parts are disposed and every reference is set to null. A shared
        /// CharacteristicViewData is not disposed, and its TypeChanged handler stays attached. Any
        /// exception is swallowed, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Fragments are disposed first, then the triggers, recordings, binary-output setup
                // and tracking rows, each followed by clearing its reference.
                fragList?.DisposeClear();
                fragList = null;

                TriggerSetting?.Dispose();
                TriggerSetting = null;
                TriggerSettingForQuick?.Dispose();
                TriggerSettingForQuick = null;

                OriginalComtrade?.Dispose();
                OriginalComtrade = null;
                Sparse5000ComtradeFormIndexedSignal?.Dispose();
                Sparse5000ComtradeFormIndexedSignal = null;

                BinOutConfig?.Dispose();
                BinOutConfig = null;

                // The table rows are disposed and the table references cleared. The DataView left
                // in DV_Tracking is not touched.
                Dtbl_ZTracking?.Rows?.DisposeClear();
                Dtbl_ZTracking = null;
                Dtbl_DiffTracking?.Rows?.DisposeClear();
                Dtbl_DiffTracking = null;

                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                // The frame-info list is disposed and cleared, and the warning list is only
                // cleared, before both references are set to null.
                ChangeFrameInfoes?.DisposeClear();
                ChangeFrameInfoes = null;

                GlobalSetting = null;
                TripTimeValue = null;

                // The shared references are only cleared, not disposed, because other frames may
                // still use them.
                XRioData = null;
                HardwareData = null;
            }
            catch
            {
                // ignored
            }
        }
        #endregion
        #endregion
        #endregion

    }
}
