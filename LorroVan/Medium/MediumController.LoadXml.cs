/*
 * Restores a MediumController's settings from its saved XML element, reading each child element by
 * name into a property, a settings object or the base class. Each nested settings object loads
 * from its element's first child, and its ErrorWarnings are added to this controller's list. Names
 * the switch does not know are recorded as warnings rather than stopping the load, while a parse
 * failure ends it through the catch. After the read, MaxFaultTimeAbs gets a fallback and frame 1
 * of TestNear may get one more frag. The small point helpers keep each test point's LineItem on
 * the chart or take it off.
 */
using LorroVan;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;

namespace LorroVan.Medium
{
    public partial class MediumController : MasterController
    {
        /// <summary>
        /// The Add helpers put each point's LineItem on the chart through
        /// CharacteristicViewCurveListAddAndAntiAlias; the Remove helpers take it off GraphCurveList,
        /// the RemovePointsAll ones every copy of it.
        /// </summary>
        private void CharacteristicViewRemovePoints(TestFolkElement tfe) { tfe.TestPointElements.ForEach(tpeP => GraphCurveList.Remove(tpeP.LineItem));; }
        /// <summary>
        /// List Remove takes off only the first match and does nothing if the item is absent, so if
        /// Add ran twice for one point, one Remove still leaves one copy on the chart.
        /// </summary>
        private void CharacteristicViewRemovePoints(BaseTestPointElement tpeP) { GraphCurveList.Remove(tpeP.LineItem); }
        /// <summary>
        /// Each LineItem goes through CharacteristicViewCurveListAddAndAntiAlias, not straight into
        /// GraphCurveList, so every point added here is handled the same way as other curves.
        /// </summary>
        private void CharacteristicViewAddPoints(TestFolkElement tfe) { tfe.TestPointElements.ForEach(tpeP => CharacteristicViewCurveListAddAndAntiAlias(tpeP.LineItem));; }
        private void CharacteristicViewAddPoints(BaseTestPointElement tpeP) { CharacteristicViewCurveListAddAndAntiAlias(tpeP.LineItem); }
        /// <summary>
        /// RemoveAll tests each curve with ==, so two entries for one point go in a single call
        /// where Remove would need two.
        /// </summary>
        private void CharacteristicViewRemovePointsAll(TestFolkElement tfe) { tfe.TestPointElements.ForEach(tpeP => GraphCurveList.RemoveAll(c => c == tpeP.LineItem)); }
        private void CharacteristicViewRemovePointsAll(BaseTestPointElement tpeP) { GraphCurveList.RemoveAll(c => c == tpeP.LineItem); }

        /// <summary>
        /// oldVersion is not read here; it is only passed on to base.LoadXml.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // Used both as the root name the element must have and as the source tag on every
            // ErrorWarning recorded here.
            string myName = "MediumController";
            // Reset first so the flag is true only if this load read an ImpedanceForSaveLoadData
            // element.
            LoadCharacteristicViewData = false;
            try
            {

                // If xElement is null, reading Name throws, and the catch below records the
                // warning with empty name and path.
                if (xElement.Name.LocalName == myName)
                {
                    // The walk uses FirstNode/NextNode with a hard cast, so every child must be an
                    // element: a comment or text node throws, and the catch ends the load at that
                    // point.
                    XElement _xElement = (XElement)xElement.FirstNode;
                    bool hasMaxFaultTime = false;
                    while (_xElement != null)
                    {
                        switch (_xElement.Name.LocalName)
                        {
                            // These names are accepted and dropped, so files that still contain
                            // them load without an "Unknown element" warning.
                            case "RefrenceAngle":
                                break;
                            case "TolCurrentAbs":
                                break;
                            case "TolCurrentRel":
                                break;
                            case "TolAngle":
                                break;
                            case "FragForVector":
                                break;
                            // Both names hand their element to the base class, so a file may store
                            // base data under either one.
                            case "MasterController":
                                base.LoadXml(_xElement, oldVersion);
                                break;
                            case "AbstractController":
                                base.LoadXml(_xElement, oldVersion);
                                break;
                            case "AbsoluteSearchResolution":
                                // The element's first child is passed as the nested root; if it
                                // has none, the as-cast gives null to the nested LoadXml.
                                AbsoluteSearchResolution.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(AbsoluteSearchResolution.ErrorWarnings);
                                break;
                            case "FaultInceptionModel":
                                // Enum.Parse accepts a member name or a number string; any other
                                // text throws, the catch records "Invalid element", and elements
                                // after it are not read.
                                FaultInceptionModel = (FaultInceptionModels)Enum.Parse(typeof(FaultInceptionModels), _xElement.Value);
                                break;
                            case "ILoadAmplitude":
                                ILoadAmplitude.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(ILoadAmplitude.ErrorWarnings);
                                break;
                            case "ILoadAngle":
                                ILoadAngle.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(ILoadAngle.ErrorWarnings);
                                break;
                            case "DCDelay":
                            // Both names fill DCDelay, so a file saved under either name loads
                            // into the same setting.
                            case "DCDecay":
                                DCDelay.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(DCDelay.ErrorWarnings);
                                break;
                            case "VoltageLN":
                                VoltageLN.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(VoltageLN.ErrorWarnings);
                                break;
                            case "VoltageLL":
                                VoltageLL.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(VoltageLL.ErrorWarnings);
                                break;
                            case "VoltageVB_Amp":
                                VoltageVB_Amp.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(VoltageVB_Amp.ErrorWarnings);
                                break;
                            case "VoltageVB_Phase":
                                VoltageVB_Phase.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(VoltageVB_Phase.ErrorWarnings);
                                break;
                            case "IsVoltageEnable":
                                // bool.Parse takes only "True" or "False" in any letter case, with
                                // surrounding white space allowed; "1" or an empty value throws
                                // and ends the load.
                                IsVoltageEnable = bool.Parse(_xElement.Value);
                                break;
                            case "IsVoltageVBEnable":
                                IsVoltageVBEnable = bool.Parse(_xElement.Value);
                                break;
                            case "PreFaultCurrentAmplitudeIsFixedCurrent":
                                PreFaultCurrentAmplitudeIsFixedCurrent = bool.Parse(_xElement.Value);
                                break;
                            case "PreFaultCurrentAngleIsFixedAngle":
                                PreFaultCurrentAngleIsFixedAngle = bool.Parse(_xElement.Value);
                                break;
                            case "IgnorNominalCaracteristic":
                                // The stored name and the property differ, so this element fills
                                // IgnoreToAllSearchLinesFromOldFiles.
                                IgnoreToAllSearchLinesFromOldFiles = bool.Parse(_xElement.Value);
                                break;
                            case "ShotPassedOnlyActInZone":
                                ShotPassedOnlyActInZone = bool.Parse(_xElement.Value);
                                break;
                            case "TestPassedOnlyActInZones":
                            // Both names set the same flag, so either form of the file loads it.
                            case "SearchPassedOnlyActInZone":
                                TestPassedOnlyActInZones = bool.Parse(_xElement.Value);
                                break;
                            case "IsActiveDCOffsett":
                                IsActiveDCOffsett = bool.Parse(_xElement.Value);
                                break;
                            case "RelativeSearchResolution":
                                RelativeSearchResolution.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(RelativeSearchResolution.ErrorWarnings);
                                break;
                            case "SearchInterval":
                                SearchInterval.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(SearchInterval.ErrorWarnings);
                                break;
                            case "SearchMaxPointNumber":
                                SearchMaxPointNumber.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(SearchMaxPointNumber.ErrorWarnings);
                                break;
                            case "TestViewSelectedTabIndex":
                                // The element is named as an index, but its value goes through
                                // Enum.Parse, so a stored number such as "2" loads as well as a
                                // TestViewTabs name.
                                TestViewSelectedTab = (TestViewTabs)Enum.Parse(typeof(TestViewTabs), _xElement.Value);
                                break;
                            case "TimeReference":
                                TimeReference = (TimeRefrences)Enum.Parse(typeof(TimeRefrences), _xElement.Value);
                                break;
                            case "FaultInceptionAngle":
                                FaultInceptionAngle.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(FaultInceptionAngle.ErrorWarnings);
                                break;
                            case "MaxFaultTimeAbs":
                                MaxFaultTimeAbs.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeAbs.ErrorWarnings);
                                // Marks that a stored absolute maximum fault time was read, so the
                                // fallback after the loop does not overwrite it.
                                hasMaxFaultTime = true;
                                break;
                            case "MaxFaultTimeRel_AddPercentOfTNom":
                                MaxFaultTimeRel_AddPercentOfTNom.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeRel_AddPercentOfTNom.ErrorWarnings);
                                break;
                            case "MaxFaultTimeRel_AddAbsolute":
                                MaxFaultTimeRel_AddAbsolute.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeRel_AddAbsolute.ErrorWarnings);
                                break;
                            case "MaxFaultTimeRel_NoTripTime":
                                MaxFaultTimeRel_NoTripTime.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeRel_NoTripTime.ErrorWarnings);
                                break;
                            case "MaxFaultTimeType":
                                MaxFaultTimeType = (MaxFaultTimeTypes)Enum.Parse(typeof(MaxFaultTimeTypes), _xElement.Value);
                                break;
                            case "LinkManager":
                                // A new LinkToXRioManager replaces any earlier one before loading,
                                // so links from a previous state do not carry over.
                                linkManager = new LinkToXRioManager();
                                linkManager.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(linkManager.ErrorWarnings);
                                break;
                            case "SequenceFaultTypeManualSelection":
                                // The list is cleared, then each "data" child is appended in file
                                // order; with three children holding True, False, True the list
                                // becomes [true, false, true]. A bad value stops the load and
                                // leaves the list holding only the values read before it.
                                SequenceFaultTypeManualSelection.Clear();
                                foreach (XElement x in _xElement.Elements("data").ToList())
                                {
                                    SequenceFaultTypeManualSelection.Add(bool.Parse(x.Value));
                                }
                                break;
                            case "ImpedanceForSaveLoadData":
                                CharacteristicViewData.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(CharacteristicViewData.ErrorWarnings);
                                // Set only after the nested load and its warning merge have
                                // returned without throwing.
                                LoadCharacteristicViewData = true;
                                break;
                            case "ZTForSaveLoadData":
                                // Only a controller of type Distance is cast to
                                // AMProDistanceController here; for any other type the element is
                                // skipped without a warning.
                                if (Type == ControllerRoomTypes.Distance)
                                {
                                    (this as AMProDistance.AMProDistanceController).ZTForSaveLoadData.LoadXml(_xElement.FirstNode as XElement);
                                    ErrorWarnings.AddRange((this as AMProDistance.AMProDistanceController).ZTForSaveLoadData.ErrorWarnings);
                                }
                                break;
                            case "ShotSelectedIndex":
                                // int.Parse throws on an empty or non-integer value, which ends
                                // the load through the catch.
                                ShotSelectedIndex = int.Parse(_xElement.Value);
                                break;
                            case "CheckSelectedIndex":
                                CheckSelectedIndex = int.Parse(_xElement.Value);
                                break;
                            case "SearchSelectedIndex":
                                SearchSelectedIndex = int.Parse(_xElement.Value);
                                break;
                            case "PDSelectedIndex":
                                PDSelectedIndex = int.Parse(_xElement.Value);
                                break;
                            case "StabilitySelectedIndex":
                                StabilitySelectedIndex = int.Parse(_xElement.Value);
                                break;
                            case "triggerOnIndexOfPickupTrip":
                                triggerOnIndexOfPickupTrip = int.Parse(_xElement.Value);
                                break;
                            case "SpacekeyIsActive":
                                SpacekeyIsActive = bool.Parse(_xElement.Value);
                                break;
                            case "FirstRunPickUpDropOff":
                                FirstRunPickUpDropOff = bool.Parse(_xElement.Value);
                                break;
                            case "PassIfGetAnyTrip":
                                PassIfGetAnyTrip = bool.Parse(_xElement.Value);
                                break;
                            case "DCDecay_AddSignal":
                                DCDecay_AddSignal = bool.Parse(_xElement.Value);
                                break;
                            case "DCDecayTime_AddSignal":
                            // Both names load into DCDecayPhase_AddSignal.
                            case "DCDecayPhase_AddSignal":
                                DCDecayPhase_AddSignal.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(DCDecayPhase_AddSignal.ErrorWarnings);
                                break;
                            case "DCDecayAmplitiude_AddSignal":
                                DCDecayAmplitiude_AddSignal.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(DCDecayAmplitiude_AddSignal.ErrorWarnings);
                                break;
                            case "Harmonic_AddSignal":
                                Harmonic_AddSignal = bool.Parse(_xElement.Value);
                                break;
                            case "HarmonicIndex":
                                HarmonicIndex = int.Parse(_xElement.Value);
                                break;
                            case "Amplitude_AddSignal":
                                Amplitude_AddSignal.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(Amplitude_AddSignal.ErrorWarnings);
                                break;
                            case "Phase_AddSignal":
                                Phase_AddSignal.LoadXml(_xElement.FirstNode as XElement);
                                ErrorWarnings.AddRange(Phase_AddSignal.ErrorWarnings);
                                break;
                            case "ShowPanelPickupDropOffInformation":
                                ShowPanelPickupDropOffInformation = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // Unknown names are recorded with their path and the walk goes on
                                // to the next element.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", myName, _xElement.Name.LocalName, Utilities.GetPath(_xElement, "/")));
                                break;
                        }
                        // NextNode is null after the last child, which ends the loop.
                        _xElement = (XElement)_xElement.NextNode;
                    }
                    if (!hasMaxFaultTime)
                    {
                        // Files without MaxFaultTimeAbs take a Clone() of frame 1's trigger
                        // TimeOut rather than the TimeOut object itself, so later edits to
                        // MaxFaultTimeAbs are made on the clone.
                        MaxFaultTimeAbs = TestNear.FrameList[1].TriggerSetting.TimeOut.Clone();
                    }
                }
                else
                {
                    // The root name did not match, so no child is read; the null checks keep the
                    // warning itself from throwing.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", myName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/")));
                }

                // This runs after a wrong root name as well as after a full read. Only a frag list
                // of exactly 2 grows to 3; with 3 or more, or with 0 or 1, nothing is added, so a
                // second load does not add again.
                if (TestNear.FrameList[1].FragList.Count == 2)
                    TestNear.FrameList[1].AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, false));
            }
            catch
            {
                // Any exception ends here with one "Invalid element" warning for the root. Values
                // set before the failure keep their new values, and the frag step above is
                // skipped.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/")));
            }
        }
    }
}
