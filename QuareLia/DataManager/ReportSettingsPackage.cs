/*
 * Holds one report-settings object per report and test type, plus document-wide settings, and
 * moves them as a unit through cloning, XML save and load, error collection and disposal. The
 * parameterless constructor builds every child and gives each its ReportAndSettingTypes value;
 * eleven of them share the SequencerReportSettings class and differ only by that value. GetXml
 * writes every child under one ReportSettingsPackage element, and LoadXml sends each child element
 * back to the matching property, telling the sequencer-class children apart by a Type attribute.
 * GetSubPackage and SetSubPackage read and replace a single child by its type, while ClearErrors,
 * GetErrors, GetXml and Clone call into every child without a null check, so the properties are
 * expected to stay non-null until Dispose sets them all to null.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report Settings packages are just what it says they are.
    /// Holds the report groups, parameters, display names, groups, selected status, etc..
    /// Basically what is shown is the report and what is not is not.
    /// </summary>
    public class ReportSettingsPackage : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSettingsPackage"/> class.
        /// </summary>
        public ReportSettingsPackage()
        {
            // The package's own list is created before the children so that LoadXml and GetErrors
            // find it in place; it only receives warnings raised at this level, such as unknown or
            // invalid elements and unknown attributes, while each child keeps its own list.
            ErrorWarnings = new List<ErrorWarning>();

            // Each child is handed its ReportAndSettingTypes value here; SetSubPackage later
            // switches on the Type of whatever object it is given to decide which property it
            // replaces, so an object's type value, not its variable name, decides its slot.
            DistanceReportSettings = new DistanceReportSettings(ReportAndSettingTypes.Distance);
            DifferentialNormalReportSettings = new DifferentialNormalReportSettings(ReportAndSettingTypes.DifferentialNormal);
            DifferentialHarmonicReportSettings = new DifferentialHarmonicReportSettings(ReportAndSettingTypes.DifferentialHarmonic);
            OvercurrentReportSettings = new OvercurrentReportSettings(ReportAndSettingTypes.Overcurrent);

            // Eleven properties share the SequencerReportSettings class and differ only by the
            // type value given here: Sequencer, CT, CB, CVT, TRANS, RESISTANCE, RTD, TEMPLATE,
            // FUNCTION, OC_Quick and UO_Voltage. LoadXml reads all of them from elements named
            // SequencerReportSettings and picks the target by that element's Type attribute.
            SequencerReportSettings = new SequencerReportSettings(ReportAndSettingTypes.Sequencer);
            CTReportSettings = new SequencerReportSettings(ReportAndSettingTypes.CT);
            CBReportSettings = new SequencerReportSettings(ReportAndSettingTypes.CB);
            CVTReportSettings = new SequencerReportSettings(ReportAndSettingTypes.CVT);
            TRANSReportSettings = new SequencerReportSettings(ReportAndSettingTypes.TRANS);
            RESISTANCEReportSettings = new SequencerReportSettings(ReportAndSettingTypes.RESISTANCE);
            RTDReportSettings = new SequencerReportSettings(ReportAndSettingTypes.RTD);
            TEMPLATEReportSettings = new SequencerReportSettings(ReportAndSettingTypes.TEMPLATE);
            FUNCTIONReportSettings = new SequencerReportSettings(ReportAndSettingTypes.FUNCTION);
            OC_QuickReportSettings = new SequencerReportSettings(ReportAndSettingTypes.OC_Quick);
            UO_VoltageReportSettings = new SequencerReportSettings(ReportAndSettingTypes.UO_Voltage);

            // Meter, Transducer, Synchronizer and VIStarting each have their own class, so
            // SetSubPackage only stores a replacement for them when the incoming object is of that
            // exact class or derives from it; otherwise the cast yields null.
            MeterReportSettings = new MeterReportSettings(ReportAndSettingTypes.Meter);
            TransducerReportSettings = new TransducerReportSettings(ReportAndSettingTypes.Transducer);
            SynchronizerReportSettings = new SynchronizerReportSettings(ReportAndSettingTypes.Synchronizer);
            VIStartingReportSettings = new VIStartingReportSettings(ReportAndSettingTypes.VIStarting);
            TestObjectReportSettings = new TestObjectReportSettings(ReportAndSettingTypes.TestObject);
            HardwareConfigReportSettings = new HardwareConfigReportSettings(ReportAndSettingTypes.HardwareConfig);
            PauseReportSettings = new PauseReportSettings(ReportAndSettingTypes.Pause);
            // ReportDocumentSettings takes no type value and is handled apart from the others: it
            // is built, cloned, saved, loaded and disposed with them, but it is not part of
            // ReportSettingsList, ClearErrors, GetErrors, GetSubPackage or SetSubPackage.
            ReportDocumentSettings = new ReportDocumentSettings();
        }
        /// <summary>
        /// Copy constructor - includes errors and warnings.
        /// </summary>
        /// <param name="other">The other ReportSettingsPackage to copy.</param>
        public ReportSettingsPackage(ReportSettingsPackage other)
        {
            // The source's own warnings are copied through Utilities.Clone, so the new package
            // starts with the same package-level warnings as the one it copies.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            // Each child is copied by its own Clone and cast back with as, so the new package
            // holds separate child objects. Every child of the source must be non-null, because
            // each Clone call is made directly; a disposed package, whose children are all null,
            // throws NullReferenceException here.
            DistanceReportSettings = other.DistanceReportSettings.Clone() as DistanceReportSettings;
            DifferentialNormalReportSettings = other.DifferentialNormalReportSettings.Clone() as DifferentialNormalReportSettings;
            DifferentialHarmonicReportSettings = other.DifferentialHarmonicReportSettings.Clone() as DifferentialHarmonicReportSettings;
            OvercurrentReportSettings = other.OvercurrentReportSettings.Clone() as OvercurrentReportSettings;

            // The eleven sequencer-class children are all cast back to SequencerReportSettings,
            // matching the shared property type, whatever type value each one carries.
            SequencerReportSettings = other.SequencerReportSettings.Clone() as SequencerReportSettings;
            CTReportSettings = other.CTReportSettings.Clone() as SequencerReportSettings;
            CBReportSettings = other.CBReportSettings.Clone() as SequencerReportSettings;
            CVTReportSettings = other.CVTReportSettings.Clone() as SequencerReportSettings;
            TRANSReportSettings = other.TRANSReportSettings.Clone() as SequencerReportSettings;
            RESISTANCEReportSettings = other.RESISTANCEReportSettings.Clone() as SequencerReportSettings;
            RTDReportSettings = other.RTDReportSettings.Clone() as SequencerReportSettings;
            TEMPLATEReportSettings = other.TEMPLATEReportSettings.Clone() as SequencerReportSettings;
            FUNCTIONReportSettings = other.FUNCTIONReportSettings.Clone() as SequencerReportSettings;
            OC_QuickReportSettings = other.OC_QuickReportSettings.Clone() as SequencerReportSettings;
            UO_VoltageReportSettings = other.UO_VoltageReportSettings.Clone() as SequencerReportSettings;

            MeterReportSettings = other.MeterReportSettings.Clone() as MeterReportSettings;
            TransducerReportSettings = other.TransducerReportSettings.Clone() as TransducerReportSettings;
            SynchronizerReportSettings = other.SynchronizerReportSettings.Clone() as SynchronizerReportSettings;
            VIStartingReportSettings = other.VIStartingReportSettings.Clone() as VIStartingReportSettings;
            TestObjectReportSettings = other.TestObjectReportSettings.Clone() as TestObjectReportSettings;
            HardwareConfigReportSettings = other.HardwareConfigReportSettings.Clone() as HardwareConfigReportSettings;
            PauseReportSettings = other.PauseReportSettings.Clone() as PauseReportSettings;
            ReportDocumentSettings = other.ReportDocumentSettings.Clone() as ReportDocumentSettings;
        }
        /// <summary>
        /// Finalizes an instance of the <see cref="ReportSettingsPackage"/> class.
        /// </summary>
        ~ReportSettingsPackage()
        {
        }
        #region Functions
        /// <summary>
        /// Gets and sets a list of <see cref="ErrorWarning"/> objects for the report settings package.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Gets and sets the test object report settings.
        /// </summary>
        public TestObjectReportSettings TestObjectReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the hardware configuration report settings.
        /// </summary>
        public HardwareConfigReportSettings HardwareConfigReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the pause report settings.
        /// </summary>
        public PauseReportSettings PauseReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the distance report settings.
        /// </summary>
        public DistanceReportSettings DistanceReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the differential normal report settings.
        /// </summary>
        public DifferentialNormalReportSettings DifferentialNormalReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the differential harmonic report settings.
        /// </summary>
        public DifferentialHarmonicReportSettings DifferentialHarmonicReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the overcurrent report settings.
        /// </summary>
        public OvercurrentReportSettings OvercurrentReportSettings { get; set; }

        /// <summary>
        /// Gets and sets the sequencer report settings.
        /// </summary>
        public SequencerReportSettings SequencerReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the CT test report settings.
        /// </summary>
        public SequencerReportSettings CTReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the CB test report settings.
        /// </summary>
        public SequencerReportSettings CBReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the CVT test report settings.
        /// </summary>
        public SequencerReportSettings CVTReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the TRANS test report settings.
        /// </summary>
        public SequencerReportSettings TRANSReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the RESISTANCE test report settings.
        /// </summary>
        public SequencerReportSettings RESISTANCEReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the RTD test report settings.
        /// </summary>
        public SequencerReportSettings RTDReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the TEMPLATE test report settings.
        /// </summary>
        public SequencerReportSettings TEMPLATEReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the FUNCTION test report settings.
        /// </summary>
        public SequencerReportSettings FUNCTIONReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the OC QUICK test report settings.
        /// </summary>
        public SequencerReportSettings OC_QuickReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the UO VOLTAGE test report settings.
        /// </summary>
        public SequencerReportSettings UO_VoltageReportSettings { get; set; }

        /// <summary>
        /// Gets and sets the meter report settings.
        /// </summary>
        public MeterReportSettings MeterReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the transducer report settings.
        /// </summary>
        public TransducerReportSettings TransducerReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the synchronizer report settings.
        /// </summary>
        public SynchronizerReportSettings SynchronizerReportSettings { get; set; }
        /// <summary>
        /// Gets and sets the VI starting report settings.
        /// </summary>
        public VIStartingReportSettings VIStartingReportSettings { get; set; }

        /// <summary>
        /// Gets and sets the report document settings.
        /// </summary>
        public ReportDocumentSettings ReportDocumentSettings { get; set; }
        /// <summary>
        /// Gets a list of ReportSettingsList for the report settings package.
        /// </summary>
        public List<ReportSettings> ReportSettingsList => 
            new List<ReportSettings>() {
            TestObjectReportSettings,
            HardwareConfigReportSettings,
            PauseReportSettings,
            DistanceReportSettings,
            DifferentialNormalReportSettings,
            DifferentialHarmonicReportSettings,
            OvercurrentReportSettings,
            SequencerReportSettings,
            CTReportSettings,
            CBReportSettings,
            CVTReportSettings,
            TRANSReportSettings,
            RESISTANCEReportSettings,
            RTDReportSettings,
            TEMPLATEReportSettings,
            FUNCTIONReportSettings,
            OC_QuickReportSettings,
            UO_VoltageReportSettings,
            MeterReportSettings,
            TransducerReportSettings,
            SynchronizerReportSettings,
            VIStartingReportSettings};
        #endregion Functions
        #region ICloneable Members
        /// <summary>
        /// Makes a deep copy of self.
        /// </summary>
        /// <returns>A deep copy of self.</returns>
        public object Clone()
        {
            // Delegates to the copy constructor, so a clone gets its own copies of every child
            // including ReportDocumentSettings; it throws if any child of this package is null.
            return new ReportSettingsPackage(this);
        }
        /// <summary>
        /// Clear any error or warnings from the last load/import.
        /// </summary>
        public void ClearErrors()
        {
            // Clears this package's own warnings first and then asks each typed child to clear its
            // own; ReportDocumentSettings is not cleared here. Every child must be non-null,
            // because a null one throws NullReferenceException and the children after it keep
            // their warnings.
            ErrorWarnings.Clear();
            DistanceReportSettings.ClearErrors();
            DifferentialNormalReportSettings.ClearErrors();
            DifferentialHarmonicReportSettings.ClearErrors();
            OvercurrentReportSettings.ClearErrors();

            SequencerReportSettings.ClearErrors();
            CTReportSettings.ClearErrors();
            CBReportSettings.ClearErrors();
            CVTReportSettings.ClearErrors();
            TRANSReportSettings.ClearErrors();
            RESISTANCEReportSettings.ClearErrors();
            RTDReportSettings.ClearErrors();
            TEMPLATEReportSettings.ClearErrors();
            FUNCTIONReportSettings.ClearErrors();
            OC_QuickReportSettings.ClearErrors();
            UO_VoltageReportSettings.ClearErrors();

            MeterReportSettings.ClearErrors();
            TransducerReportSettings.ClearErrors();
            SynchronizerReportSettings.ClearErrors();
            VIStartingReportSettings.ClearErrors();
            TestObjectReportSettings.ClearErrors();
            HardwareConfigReportSettings.ClearErrors();
            PauseReportSettings.ClearErrors();
        }
        /// <summary>
        /// Sets the subpackage (report settings) from the passed report settings.
        /// </summary>
        /// <param name="reportSettings">The passed report settings.</param>
        public void SetSubPackage(ReportSettings reportSettings)
        {
            // Chooses the property by the incoming object's Type, not by its class. The as cast
            // yields null when the object is not of the property's class, so a Distance-typed
            // object of another class sets DistanceReportSettings to null, and later calls such as
            // GetErrors or GetXml then throw. The passed object itself is stored, not a copy, so
            // changes through either reference are seen by both. A null argument throws on the
            // Type read.
            switch (reportSettings.Type)
            {
                case ReportAndSettingTypes.TestObject:
                    TestObjectReportSettings = reportSettings as TestObjectReportSettings;
                    break;
                case ReportAndSettingTypes.HardwareConfig:
                    HardwareConfigReportSettings = reportSettings as HardwareConfigReportSettings;
                    break;
                case ReportAndSettingTypes.Pause:
                    PauseReportSettings = reportSettings as PauseReportSettings;
                    break;

                case ReportAndSettingTypes.Distance:
                    DistanceReportSettings = reportSettings as DistanceReportSettings;
                    break;
                case ReportAndSettingTypes.DifferentialNormal:
                    DifferentialNormalReportSettings = reportSettings as DifferentialNormalReportSettings;
                    break;
                case ReportAndSettingTypes.DifferentialHarmonic:
                    DifferentialHarmonicReportSettings = reportSettings as DifferentialHarmonicReportSettings;
                    break;
                case ReportAndSettingTypes.Overcurrent:
                    OvercurrentReportSettings = reportSettings as OvercurrentReportSettings;
                    break;

                // A SequencerReportSettings whose Type is CT goes into CTReportSettings and one
                // whose Type is Sequencer into SequencerReportSettings; the shared class alone
                // does not decide the slot.
                case ReportAndSettingTypes.Sequencer:
                    SequencerReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.CT:
                    CTReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.CB:
                    CBReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.CVT:
                    CVTReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.TRANS:
                    TRANSReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.RESISTANCE:
                    RESISTANCEReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.RTD:
                    RTDReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.TEMPLATE:
                    TEMPLATEReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.FUNCTION:
                    FUNCTIONReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.OC_Quick:
                    OC_QuickReportSettings = reportSettings as SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.UO_Voltage:
                    UO_VoltageReportSettings = reportSettings as SequencerReportSettings;
                    break;

                case ReportAndSettingTypes.Transducer:
                    TransducerReportSettings = reportSettings as TransducerReportSettings;
                    break;
                case ReportAndSettingTypes.Synchronizer:
                    SynchronizerReportSettings = reportSettings as SynchronizerReportSettings;
                    break;
                case ReportAndSettingTypes.VIStarting:
                    VIStartingReportSettings = reportSettings as VIStartingReportSettings;
                    break;
                case ReportAndSettingTypes.Meter:
                    MeterReportSettings = reportSettings as MeterReportSettings;
                    break;
                // Any other type value leaves every property unchanged and gives the caller no
                // sign that nothing was stored.
                default:
                    return;
            }
        }
        /// <summary>
        /// Returns the respective report settings.
        /// </summary>
        /// <param name="type">The report and setting type.</param>
        /// <returns></returns>
        public ReportSettings GetSubPackage(ReportAndSettingTypes type)
        {
            // Starts from null so that a type value with no case below returns null; callers must
            // check for it before use.
            ReportSettings reportSetting = null;
            // Returns the stored object itself, not a copy, so edits made through the result
            // change this package. The cases cover the same types as SetSubPackage, letting a
            // caller fetch a child by type, edit or rebuild it, and put it back.
            switch (type)
            {
                case ReportAndSettingTypes.TestObject:
                    reportSetting = TestObjectReportSettings;
                    break;
                case ReportAndSettingTypes.HardwareConfig:
                    reportSetting = HardwareConfigReportSettings;
                    break;
                case ReportAndSettingTypes.Pause:
                    reportSetting = PauseReportSettings;
                    break;

                case ReportAndSettingTypes.Distance:
                    reportSetting = DistanceReportSettings;
                    break;
                case ReportAndSettingTypes.DifferentialNormal:
                    reportSetting = DifferentialNormalReportSettings;
                    break;
                case ReportAndSettingTypes.DifferentialHarmonic:
                    reportSetting = DifferentialHarmonicReportSettings;
                    break;
                case ReportAndSettingTypes.Overcurrent:
                    reportSetting = OvercurrentReportSettings;
                    break;

                case ReportAndSettingTypes.Sequencer:
                    reportSetting = SequencerReportSettings;
                    break;
                case ReportAndSettingTypes.CT:
                    reportSetting = CTReportSettings;
                    break;
                case ReportAndSettingTypes.CB:
                    reportSetting = CBReportSettings;
                    break;
                case ReportAndSettingTypes.CVT:
                    reportSetting = CVTReportSettings;
                    break;
                case ReportAndSettingTypes.TRANS:
                    reportSetting = TRANSReportSettings;
                    break;
                case ReportAndSettingTypes.RESISTANCE:
                    reportSetting = RESISTANCEReportSettings;
                    break;
                case ReportAndSettingTypes.RTD:
                    reportSetting = RTDReportSettings;
                    break;
                case ReportAndSettingTypes.TEMPLATE:
                    reportSetting = TEMPLATEReportSettings;
                    break;
                case ReportAndSettingTypes.FUNCTION:
                    reportSetting = FUNCTIONReportSettings;
                    break;
                case ReportAndSettingTypes.OC_Quick:
                    reportSetting = OC_QuickReportSettings;
                    break;
                case ReportAndSettingTypes.UO_Voltage:
                    reportSetting = UO_VoltageReportSettings;
                    break;
                case ReportAndSettingTypes.Meter:
                    reportSetting = MeterReportSettings;
                    break;

                case ReportAndSettingTypes.Transducer:
                    reportSetting = TransducerReportSettings;
                    break;
                case ReportAndSettingTypes.Synchronizer:
                    reportSetting = SynchronizerReportSettings;
                    break;
                case ReportAndSettingTypes.VIStarting:
                    reportSetting = VIStartingReportSettings;
                    break;
            }
            return reportSetting;
        }
        /// <summary>
        /// Gets a list of ErrorWarnings for self.
        /// </summary>
        /// <returns>A list of ErrorWarnings for self.</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Builds a fresh list so callers can add to or clear the result without altering
            // ErrorWarnings. The package's own entries come first, then each child's in the fixed
            // order below, ending with TestObject, HardwareConfig and Pause; for example one
            // package warning, two from Distance and one from Meter give four entries in that
            // order. ReportDocumentSettings is not asked, and a null child throws
            // NullReferenceException.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);

            errors.AddRange(DistanceReportSettings.GetErrors());
            errors.AddRange(DifferentialNormalReportSettings.GetErrors());
            errors.AddRange(DifferentialHarmonicReportSettings.GetErrors());
            errors.AddRange(OvercurrentReportSettings.GetErrors());

            errors.AddRange(SequencerReportSettings.GetErrors());
            errors.AddRange(CTReportSettings.GetErrors());
            errors.AddRange(CBReportSettings.GetErrors());
            errors.AddRange(CVTReportSettings.GetErrors());
            errors.AddRange(TRANSReportSettings.GetErrors());
            errors.AddRange(RESISTANCEReportSettings.GetErrors());
            errors.AddRange(RTDReportSettings.GetErrors());
            errors.AddRange(TEMPLATEReportSettings.GetErrors());
            errors.AddRange(FUNCTIONReportSettings.GetErrors());
            errors.AddRange(OC_QuickReportSettings.GetErrors());
            errors.AddRange(UO_VoltageReportSettings.GetErrors());

            errors.AddRange(MeterReportSettings.GetErrors());
            errors.AddRange(TransducerReportSettings.GetErrors());
            errors.AddRange(SynchronizerReportSettings.GetErrors());
            errors.AddRange(VIStartingReportSettings.GetErrors());
            errors.AddRange(TestObjectReportSettings.GetErrors());
            errors.AddRange(HardwareConfigReportSettings.GetErrors());
            errors.AddRange(PauseReportSettings.GetErrors());

            return errors;
        }
        #endregion ICloneable Members
        #region IXmlProvider Members
        /// <summary>
        /// Gets the XML element representation of self.
        /// Indicating whether this is for the report itself or not.
        /// </summary>
        /// <param name="forReport">True to return a report XML.</param>
        /// <returns>The XML element from self.</returns>
        public XElement GetXml(bool forReport = false)
        {
            // Writes a ReportSettingsPackage element holding one element per child, in the order
            // below; every child is asked for its XML with false, whatever forReport holds, and
            // nothing from the package's own ErrorWarnings is written.
            XElement xElement = new XElement(XName.Get("ReportSettingsPackage"));

            xElement.Add(DistanceReportSettings.GetXml(false));
            xElement.Add(DifferentialNormalReportSettings.GetXml(false));
            xElement.Add(DifferentialHarmonicReportSettings.GetXml(false));
            xElement.Add(OvercurrentReportSettings.GetXml(false));

            // LoadXml tells these eleven apart only by a Type attribute on an element named
            // SequencerReportSettings, so their round trip depends on each child writing that
            // element name and its type value.
            xElement.Add(SequencerReportSettings.GetXml(false));
            xElement.Add(CTReportSettings.GetXml(false));
            xElement.Add(CBReportSettings.GetXml(false));
            xElement.Add(CVTReportSettings.GetXml(false));
            xElement.Add(TRANSReportSettings.GetXml(false));
            xElement.Add(RESISTANCEReportSettings.GetXml(false));
            xElement.Add(RTDReportSettings.GetXml(false));
            xElement.Add(TEMPLATEReportSettings.GetXml(false));
            xElement.Add(FUNCTIONReportSettings.GetXml(false));
            xElement.Add(OC_QuickReportSettings.GetXml(false));
            xElement.Add(UO_VoltageReportSettings.GetXml(false));

            xElement.Add(MeterReportSettings.GetXml(false));
            xElement.Add(TransducerReportSettings.GetXml(false));
            xElement.Add(SynchronizerReportSettings.GetXml(false));
            xElement.Add(VIStartingReportSettings.GetXml(false));
            xElement.Add(TestObjectReportSettings.GetXml(false));
            xElement.Add(HardwareConfigReportSettings.GetXml(false));
            xElement.Add(PauseReportSettings.GetXml(false));
            // ReportDocumentSettings is written last; LoadXml matches children by element name, so
            // it accepts them in any order.
            xElement.Add(ReportDocumentSettings.GetXml(false));
            
            return xElement;
        }
        /// <summary>
        /// Reads self from the provided XML element.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public virtual void LoadXml(XElement xElement)
        {
            // Reads child elements into the existing child objects rather than building new ones,
            // so anything absent from the XML keeps the value the child held before. Problems
            // become warnings in ErrorWarnings instead of exceptions reaching the caller.
            string elementName = "ReportSettingsPackage";
            try
            {
                // The string converts to an XName with no namespace, so a root element in any
                // namespace fails this test even when its local name matches, unlike the LocalName
                // checks used for the children. A null xElement throws here and is handled by the
                // catch below.
                if (xElement.Name == elementName)
                {
                    // Need to check for destination subnode.
                    for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        // Handle based on type.
                        switch (subElement.Name.LocalName)
                        {
                            // An element with this name is accepted and skipped: it loads nothing
                            // and, unlike names that reach the default case, adds no warning.
                            case "CBTestReportSettings":
                                break;
                            case "DistanceReportSettings":
                                // Each case hands the whole element to the child's own LoadXml,
                                // which checks it and records its own warnings; a repeated element
                                // of the same name is loaded into the same object again.
                                DistanceReportSettings.LoadXml(subElement);
                                break;
                            case "DifferentialNormalReportSettings":
                                DifferentialNormalReportSettings.LoadXml(subElement);
                                break;
                            case "DifferentialHarmonicReportSettings":
                                DifferentialHarmonicReportSettings.LoadXml(subElement);
                                break;
                            case "OvercurrentReportSettings":
                                OvercurrentReportSettings.LoadXml(subElement);
                                break;

                            case "SequencerReportSettings":
                                // With no attribute at all the element is loaded into
                                // SequencerReportSettings. With attributes, only a Type attribute
                                // loads anything, into the slot its value names; for example
                                // Type="CT" loads CTReportSettings. Every other attribute adds an
                                // Unknown attribute warning, so an element whose attributes
                                // include no Type loads nothing.
                                if (subElement.FirstAttribute != null)
                                {
                                    for (XAttribute attribute = subElement.FirstAttribute; attribute != null; attribute = attribute.NextAttribute)
                                    {
                                        switch (attribute.Name.LocalName)
                                        {
                                            case "Type":
                                                // Enum.Parse here is case-sensitive and also accepts
                                                // numeric strings. A value naming no member throws,
                                                // the catch below adds one Invalid element warning,
                                                // and the sibling elements after this one are not
                                                // read. A valid value with no case below, such as
                                                // Distance, is passed over with no warning.
                                                switch ((ReportAndSettingTypes)Enum.Parse(typeof(ReportAndSettingTypes), attribute.Value))
                                                {
                                                    case ReportAndSettingTypes.Sequencer:
                                                        SequencerReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.CT:
                                                        CTReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.CB:
                                                        CBReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.CVT:
                                                        CVTReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.TRANS:
                                                        TRANSReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.RESISTANCE:
                                                        RESISTANCEReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.RTD:
                                                        RTDReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.TEMPLATE:
                                                        TEMPLATEReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.FUNCTION:
                                                        FUNCTIONReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.OC_Quick:
                                                        OC_QuickReportSettings.LoadXml(subElement);
                                                        break;
                                                    case ReportAndSettingTypes.UO_Voltage:
                                                        UO_VoltageReportSettings.LoadXml(subElement);
                                                        break;
                                                }
                                                break;

                                            default:
                                                // The warning records the package element's name and
                                                // path rather than the element that carried the
                                                // attribute, and reading goes on with the next
                                                // attribute.
                                                ErrorWarnings.Add(new ErrorWarning("Unknown attribute", elementName, xElement.Name.LocalName,
                                                    Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                                                break;
                                        }
                                    }
                                }
                                else
                                    // Old version.
                                    SequencerReportSettings.LoadXml(subElement);
                                break;

                            case "MeterReportSettings":
                                MeterReportSettings.LoadXml(subElement);
                                break;
                            case "TransducerReportSettings":
                                TransducerReportSettings.LoadXml(subElement);
                                break;
                            case "SynchronizerReportSettings":
                                SynchronizerReportSettings.LoadXml(subElement);
                                break;
                            case "VIStartingReportSettings":
                                VIStartingReportSettings.LoadXml(subElement);
                                break;
                            case "TestObjectReportSettings":
                                TestObjectReportSettings.LoadXml(subElement);
                                break;
                            case "HardwareConfigReportSettings":
                                HardwareConfigReportSettings.LoadXml(subElement);
                                break;
                            case "PauseReportSettings":
                                PauseReportSettings.LoadXml(subElement);
                                break;
                            case "ReportDocumentSettings":
                                ReportDocumentSettings.LoadXml(subElement);
                                break;

                            default:
                                // Names with no case add an Unknown element warning and the loop
                                // moves on, so one unexpected element does not stop the others
                                // from loading.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, subElement.Name.LocalName,
                                    Utilities.GetPath(subElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A root element with another name loads nothing; the single warning records
                    // the name and path it did have.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }

            }
            catch
            {
                // Any exception inside the try lands here: a null xElement, an Enum.Parse failure,
                // or a cast failure when a sibling node is text or a comment, since the loop casts
                // every node to XElement. Children read before the failure keep their new values
                // and the ones after it are not read. The null checks let this handler record a
                // warning with empty name and path when xElement is null.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion IXmlProvider Members
        #region IDisposable Support
        /// <summary>
        /// Empties and drops the package's own warnings, then disposes every child and sets each
        /// property to null; the null-conditional calls let a second Dispose run through without
        /// throwing. Afterwards Clone, ClearErrors, GetErrors and GetXml throw
        /// NullReferenceException, and GetSubPackage returns null.
        /// </summary>
        public void Dispose()
        {
            // An exception from any step is caught and ignored, and the properties after that step
            // keep their current objects.
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                // TestObject, HardwareConfig and Pause are released first here, whereas
                // ClearErrors and GetErrors reach them last.
                TestObjectReportSettings?.Dispose();
                TestObjectReportSettings = null;
                HardwareConfigReportSettings?.Dispose();
                HardwareConfigReportSettings = null;
                PauseReportSettings?.Dispose();
                PauseReportSettings = null;

                DistanceReportSettings?.Dispose();
                DistanceReportSettings = null;
                DifferentialNormalReportSettings?.Dispose();
                DifferentialNormalReportSettings = null;
                DifferentialHarmonicReportSettings?.Dispose();
                DifferentialHarmonicReportSettings = null;
                OvercurrentReportSettings?.Dispose();
                OvercurrentReportSettings = null;

                SequencerReportSettings?.Dispose();
                SequencerReportSettings = null;
                CTReportSettings?.Dispose();
                CTReportSettings = null;
                CBReportSettings?.Dispose();
                CBReportSettings = null;
                CVTReportSettings?.Dispose();
                CVTReportSettings = null;
                TRANSReportSettings?.Dispose();
                TRANSReportSettings = null;
                RESISTANCEReportSettings?.Dispose();
                RESISTANCEReportSettings = null;
                RTDReportSettings?.Dispose();
                RTDReportSettings = null;
                TEMPLATEReportSettings?.Dispose();
                TEMPLATEReportSettings = null;
                FUNCTIONReportSettings?.Dispose();
                FUNCTIONReportSettings = null;
                OC_QuickReportSettings?.Dispose();
                OC_QuickReportSettings = null;
                UO_VoltageReportSettings?.Dispose();
                UO_VoltageReportSettings = null;

                MeterReportSettings?.Dispose();
                MeterReportSettings = null;
                TransducerReportSettings?.Dispose();
                TransducerReportSettings = null;
                SynchronizerReportSettings?.Dispose();
                SynchronizerReportSettings = null;
                VIStartingReportSettings?.Dispose();
                VIStartingReportSettings = null;

                // ReportDocumentSettings is released after all typed children.
                ReportDocumentSettings?.Dispose();
                ReportDocumentSettings = null;
                ReportSettingsList?.Clear();
            }
            catch { }
        }
        #endregion
    }
}
