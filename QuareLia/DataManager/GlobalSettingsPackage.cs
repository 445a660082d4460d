/*
 * Bundles eleven GlobalSetting objects, one for each ReportAndSettingTypes value used in the
 * constructor, and treats them as one unit. Cloning, clearing errors, gathering errors, writing
 * XML, loading XML and disposing each fan out to all eleven in turn. GetXml wraps each setting's
 * own element in a named container, and LoadXml depends on that shape, passing the container's
 * first child to the matching setting. Loading problems at this level go into this object's own
 * ErrorWarnings, while each child keeps its own, and GetErrors merges them.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// All eleven setting properties must be non-null for ClearErrors, GetErrors, GetXml and
    /// LoadXml to work; the constructors guarantee this until Dispose sets them to null.
    /// </summary>
    public class GlobalSettingsPackage : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
    {
        /// <summary>
        /// Creates each child with its own ReportAndSettingTypes value, so every child is tied to
        /// one kind of report or setting from the start.
        /// </summary>
        public GlobalSettingsPackage()
        {
            ErrorWarnings = new List<ErrorWarning>();
            DistanceGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Distance);
            DifferentialNormalGlobalSettings = new GlobalSetting(ReportAndSettingTypes.DifferentialNormal);
            DifferentialHarmonicGlobalSettings = new GlobalSetting(ReportAndSettingTypes.DifferentialHarmonic);
            OvercurrentGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Overcurrent);
            SequencerGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Sequencer);
            TransducerGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Transducer);
            SynchronizerGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Synchronizer);
            VIStartingGlobalSettings = new GlobalSetting(ReportAndSettingTypes.VIStarting);
            MeterGlobalSettings = new GlobalSetting(ReportAndSettingTypes.Meter);
            TestObjectGlobalSettings = new GlobalSetting(ReportAndSettingTypes.TestObject);
            HardwareConfigGlobalSettings = new GlobalSetting(ReportAndSettingTypes.HardwareConfig);
        }
        /// <summary>
        /// Duplicates the package for Clone by cloning each child through its own Clone method, so
        /// changes to the copy's settings do not affect the source.
        /// </summary>
        public GlobalSettingsPackage(GlobalSettingsPackage other)
        {
            // Copies the list through Utilities.Clone, so the copy's warnings can change
            // independently of the source's.
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            DistanceGlobalSettings = other.DistanceGlobalSettings.Clone() as GlobalSetting;
            DifferentialNormalGlobalSettings = other.DifferentialNormalGlobalSettings.Clone() as GlobalSetting;
            DifferentialHarmonicGlobalSettings = other.DifferentialHarmonicGlobalSettings.Clone() as GlobalSetting;
            OvercurrentGlobalSettings = other.OvercurrentGlobalSettings.Clone() as GlobalSetting;
            SequencerGlobalSettings = other.SequencerGlobalSettings.Clone() as GlobalSetting;
            TransducerGlobalSettings = other.TransducerGlobalSettings.Clone() as GlobalSetting;
            SynchronizerGlobalSettings = other.SynchronizerGlobalSettings.Clone() as GlobalSetting;
            VIStartingGlobalSettings = other.VIStartingGlobalSettings.Clone() as GlobalSetting;
            MeterGlobalSettings = other.MeterGlobalSettings.Clone() as GlobalSetting;
            TestObjectGlobalSettings = other.TestObjectGlobalSettings.Clone() as GlobalSetting;
            HardwareConfigGlobalSettings = other.HardwareConfigGlobalSettings.Clone() as GlobalSetting;
        }
        ~GlobalSettingsPackage()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public GlobalSetting TestObjectGlobalSettings { get; set; }
        public GlobalSetting HardwareConfigGlobalSettings { get; set; }
        public GlobalSetting DistanceGlobalSettings { get; set; }
        public GlobalSetting DifferentialNormalGlobalSettings { get; set; }
        public GlobalSetting DifferentialHarmonicGlobalSettings { get; set; }
        public GlobalSetting OvercurrentGlobalSettings { get; set; }
        public GlobalSetting SequencerGlobalSettings { get; set; }
        public GlobalSetting TransducerGlobalSettings { get; set; }
        public GlobalSetting SynchronizerGlobalSettings { get; set; }
        public GlobalSetting VIStartingGlobalSettings { get; set; }
        public GlobalSetting MeterGlobalSettings { get; set; }
        /// <summary>
        /// Builds a new list on each read, starting with TestObject and HardwareConfig; adding to
        /// or clearing the returned list leaves the eleven properties untouched.
        /// </summary>
        public List<GlobalSetting> GlobalSettingsList
        {
            get
            {
                return new List<GlobalSetting>()
                {
                    TestObjectGlobalSettings,
                    HardwareConfigGlobalSettings,
                    DistanceGlobalSettings,
                    DifferentialNormalGlobalSettings,
                    DifferentialHarmonicGlobalSettings,
                    OvercurrentGlobalSettings,
                    SequencerGlobalSettings,
                    TransducerGlobalSettings,
                    SynchronizerGlobalSettings,
                    VIStartingGlobalSettings,
                    MeterGlobalSettings
                };
            }
        }

        /// <summary>
        /// Delegates to the copy constructor, so the result has its own clone of every child
        /// setting.
        /// </summary>
        public Object Clone()
        {
            return new GlobalSettingsPackage(this);
        }

        /// <summary>
        /// Clears this object's list and then each child's. A later GetErrors therefore returns
        /// nothing until new warnings are recorded.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            DistanceGlobalSettings.ClearErrors();
            DifferentialNormalGlobalSettings.ClearErrors();
            DifferentialHarmonicGlobalSettings.ClearErrors();
            OvercurrentGlobalSettings.ClearErrors();
            SequencerGlobalSettings.ClearErrors();
            TransducerGlobalSettings.ClearErrors();
            SynchronizerGlobalSettings.ClearErrors();
            VIStartingGlobalSettings.ClearErrors();
            MeterGlobalSettings.ClearErrors();
            TestObjectGlobalSettings.ClearErrors();
            HardwareConfigGlobalSettings.ClearErrors();
        }

        /// <summary>
        /// Merges the warnings into one new list: this object's own first, then each child's in a
        /// fixed order that differs from the order of GlobalSettingsList.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Starts from a copy, so AddRange below never adds to this object's own ErrorWarnings.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(DistanceGlobalSettings.GetErrors());
            errorWarnings.AddRange(DifferentialNormalGlobalSettings.GetErrors());
            errorWarnings.AddRange(DifferentialHarmonicGlobalSettings.GetErrors());
            errorWarnings.AddRange(OvercurrentGlobalSettings.GetErrors());
            errorWarnings.AddRange(SequencerGlobalSettings.GetErrors());
            errorWarnings.AddRange(TransducerGlobalSettings.GetErrors());
            errorWarnings.AddRange(SynchronizerGlobalSettings.GetErrors());
            errorWarnings.AddRange(VIStartingGlobalSettings.GetErrors());
            errorWarnings.AddRange(MeterGlobalSettings.GetErrors());
            errorWarnings.AddRange(TestObjectGlobalSettings.GetErrors());
            errorWarnings.AddRange(HardwareConfigGlobalSettings.GetErrors());
            return errorWarnings;
        }

        /// <summary>
        /// Returns a new element each call. No child's element is added directly; each is nested
        /// inside a container named after the property, and LoadXml expects this two-level shape.
        /// The forReport flag is not forwarded; every child is written with false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement GlobalSettingsPackage = new XElement(XName.Get("GlobalSettingsPackage"));
            // Produces, for example, a DistanceGlobalSettings container holding whatever element
            // DistanceGlobalSettings.GetXml returns.
            GlobalSettingsPackage.Add(new XElement(XName.Get("DistanceGlobalSettings"), DistanceGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("DifferentialNormalGlobalSettings"), DifferentialNormalGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("DifferentialHarmonicGlobalSettings"), DifferentialHarmonicGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("OvercurrentGlobalSettings"), OvercurrentGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("SequencerGlobalSettings"), SequencerGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("TransducerGlobalSettings"), TransducerGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("SynchronizerGlobalSettings"), SynchronizerGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("VIStartingGlobalSettings"), VIStartingGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("MeterGlobalSettings"), MeterGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("TestObjectGlobalSettings"), TestObjectGlobalSettings.GetXml(false)));
            GlobalSettingsPackage.Add(new XElement(XName.Get("HardwareConfigGlobalSettings"), HardwareConfigGlobalSettings.GetXml(false)));
            return GlobalSettingsPackage;
        }

        /// <summary>
        /// Virtual, so a derived package can replace the loading logic. Children whose containers
        /// are missing keep their current values, and any exception becomes one "Invalid element"
        /// warning instead of being thrown.
        /// </summary>
        public virtual void LoadXml(XElement xElement)
        {
            var functionName = "GlobalSettingsPackage";
            try
            {
                // Matches only an unqualified GlobalSettingsPackage element; a root with another
                // name or a namespace goes to the else branch.
                if (xElement.Name == functionName)
                {
                    // Each sibling is cast to XElement, so a text or comment node between
                    // containers throws and ends the loop through the catch block.
                    for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        switch (subElement.Name.LocalName)
                        {
                            case "DistanceGlobalSettings":
                                // Passes the container's first child, not the container itself,
                                // because GetXml nested the setting's own element one level down.
                                // A container whose first node is not an element throws here and
                                // is caught below.
                                DistanceGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "DifferentialNormalGlobalSettings":
                                DifferentialNormalGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "DifferentialHarmonicGlobalSettings":
                                DifferentialHarmonicGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "OvercurrentGlobalSettings":
                                OvercurrentGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "SequencerGlobalSettings":
                                SequencerGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "TransducerGlobalSettings":
                                TransducerGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "SynchronizerGlobalSettings":
                                SynchronizerGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "VIStartingGlobalSettings":
                                VIStartingGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "MeterGlobalSettings":
                                MeterGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "TestObjectGlobalSettings":
                                TestObjectGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            case "HardwareConfigGlobalSettings":
                                HardwareConfigGlobalSettings.LoadXml((XElement)subElement.FirstNode);
                                break;
                            // An unrecognized container records a warning in this object's list,
                            // not in any child's, and loading continues with the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", functionName,
                                    subElement.Name.LocalName, Utilities.GetPath(subElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Reached for a wrong root name; the null checks only matter when this branch
                    // is reached some other way.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", functionName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception ex)
            {
                // Also covers a null xElement, whose Name access throws above; the warning is then
                // recorded with an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", functionName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Releases the warning list and every child, setting each reference to null after
        /// disposing it. Exceptions are swallowed, so a failure in one child's Dispose skips the
        /// children after it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Once this is null, GetErrors and ClearErrors throw, so the package must not be
                // used after Dispose.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                // The null-conditional calls make a second Dispose call do nothing for the
                // children.
                TestObjectGlobalSettings?.Dispose();
                TestObjectGlobalSettings = null;
                HardwareConfigGlobalSettings?.Dispose();
                HardwareConfigGlobalSettings = null;
                DistanceGlobalSettings?.Dispose();
                DistanceGlobalSettings = null;
                DifferentialNormalGlobalSettings?.Dispose();
                DifferentialNormalGlobalSettings = null;
                DifferentialHarmonicGlobalSettings?.Dispose();
                DifferentialHarmonicGlobalSettings = null;
                OvercurrentGlobalSettings?.Dispose();
                OvercurrentGlobalSettings = null;
                SequencerGlobalSettings?.Dispose();
                SequencerGlobalSettings = null;
                TransducerGlobalSettings?.Dispose();
                TransducerGlobalSettings = null;
                SynchronizerGlobalSettings?.Dispose();
                SynchronizerGlobalSettings = null;
                VIStartingGlobalSettings?.Dispose();
                VIStartingGlobalSettings = null;
                MeterGlobalSettings?.Dispose();
                MeterGlobalSettings = null;
                GlobalSettingsList?.Clear();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
