/*
 * Keeps the program's default storage folders, one TargetDirectoryData per file kind, with a
 * label, a file filter, a path and a colour. The same objects are reached in three ways that must
 * agree: named properties, an ordered list behind Count and the indexer, and an XML element.
 * InitDirectories builds default paths under the user's Documents folder and then has
 * BuildDirectoryList capture the current properties into the list. The copy constructor clones
 * each folder and captures the list the same way. GetXml wraps each folder's own XML in a named
 * child element, and LoadXml matches children by local name and passes the inner element to the
 * existing folder object, so loading changes values in place and logs problems to ErrorWarnings
 * instead of throwing. CreateDirectories makes the folders on disk from their current paths, and
 * Dispose clears the list and sets folder properties to null.
 */
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The four interfaces are served by GetXml and LoadXml, by the ErrorWarnings list together
    /// with ClearErrors and GetErrors, by Clone through the copy constructor, and by Dispose.
    /// LoadXml never rebuilds the folder objects. An instance can therefore be built with defaults
    /// and then overlaid with saved values, and any folder whose element is absent from the XML
    /// keeps its default.
    /// </summary>
    public class GeneralDirectoryData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {

        #region Enums

        /// <summary>
        /// Values start at 0 and run in declaration order. Inserting a member shifts the numbers of
        /// all later ones. Each description is also used as a folder name and display label.
        /// </summary>
        public enum AMProFileTypes
        {
            /// <summary>
            /// Distance is pinned to 0 explicitly, and the later members count up by one from
            /// there, so DistanceReportSettings is 1 and DistanceReportFiles is 2. Most test kinds
            /// below form a triad in the order base files, report settings, report files.
            /// InitDirectories reads the matching member's description to build each folder's label
            /// and path.
            /// </summary>
            [EnumDescription("AMPro-Distance Files")]
            Distance = 0,
            [EnumDescription("AMPro-Distance Report Settings Files")]
            DistanceReportSettings,
            [EnumDescription("AMPro-Distance Report Files")]
            DistanceReportFiles,

            [EnumDescription("AMPro-Differential Files")]
            DifferentialNormal,
            [EnumDescription("AMPro-Differential Report Settings Files")]
            DifferentialNormalReportSettings,
            [EnumDescription("AMPro-Differential Report Files")]
            DifferentialNormalReportFiles,

            [EnumDescription("AMPro-Differential (Harmonics) Files")]
            DifferentialHarmonic,
            [EnumDescription("AMPro-Differential (Harmonics) Report Settings Files")]
            DifferentialHarmonicReportSettings,
            [EnumDescription("AMPro-Differential (Harmonics) Report Files")]
            DifferentialHarmonicReportFiles,

            [EnumDescription("AMPro-Overcurrent Files")]
            Overcurrent,
            [EnumDescription("AMPro-Overcurrent Report Settings Files")]
            OvercurrentReportSettings,
            [EnumDescription("AMPro-Overcurrent Report Files")]
            OvercurrentReportFiles,

            /// <summary>
            /// The grabber kind has a single member. InitDirectories places its folder under an
            /// extra Characteristic Grabber level instead of directly under the base folder, so its
            /// default path is one level deeper than the test-file folders.
            /// </summary>
            [EnumDescription("AMPro-Overcurrent Characteristic Grabber Files")]
            OvercurrentGrabber,

            /// <summary>
            /// Help films also have a single member. InitDirectories gives the folder built from
            /// this description a colour variable of its own and puts it directly under the base
            /// folder.
            /// </summary>
            [EnumDescription("AMPro-Help Films")]
            HelpFilm,

            [EnumDescription("AMPro-Sequencer Files")]
            Sequencer,
            [EnumDescription("AMPro-Sequencer Report Settings Files")]
            SequencerReportSettings,
            [EnumDescription("AMPro-Sequencer Report Files")]
            SequencerReportFiles,

            [EnumDescription("AMPro-CT Files")]
            CT,
            [EnumDescription("AMPro-CT Report Settings Files")]
            CTReportSettings,
            [EnumDescription("AMPro-CT Report Files")]
            CTReportFiles,

            [EnumDescription("AMPro-CB Files")]
            CB,
            [EnumDescription("AMPro-CB Report Settings Files")]
            CBReportSettings,
            [EnumDescription("AMPro-CB Report Files")]
            CBReportFiles,

            [EnumDescription("AMPro-CVT Files")]
            CVT,
            [EnumDescription("AMPro-CVT Report Settings Files")]
            CVTReportSettings,
            [EnumDescription("AMPro-CVT Report Files")]
            CVTReportFiles,

            /// <summary>
            /// Member names and property names differ for some kinds. Transformer feeds
            /// TRANSDirectory, Cable feeds CABLEDirectory, Template feeds TEMPLATEDirectory and
            /// Function feeds FUNCTIONDirectory. To trace a folder back to its member, search for
            /// the description or the InitDirectories line rather than the property name.
            /// </summary>
            [EnumDescription("AMPro-Transformer Files")]
            Transformer,
            [EnumDescription("AMPro-Transformer Report Settings Files")]
            TransformerReportSettings,
            [EnumDescription("AMPro-Transformer Report Files")]
            TransformerReportFiles,

            [EnumDescription("AMPro-Cable Files")]
            Cable,
            [EnumDescription("AMPro-Cable Report Settings Files")]
            CableReportSettings,
            [EnumDescription("AMPro-Cable Report Files")]
            CableReportFiles,

            [EnumDescription("AMPro-RTD Files")]
            RTD,
            [EnumDescription("AMPro-RTD Report Settings Files")]
            RTDReportSettings,
            [EnumDescription("AMPro-RTD Report Files")]
            RTDReportFiles,

            [EnumDescription("AMPro-Template Files")]
            Template,
            [EnumDescription("AMPro-Template Report Settings Files")]
            TemplateReportSettings,
            [EnumDescription("AMPro-Template Report Files")]
            TemplateReportFiles,

            [EnumDescription("AMPro-Function Files")]
            Function,
            [EnumDescription("AMPro-Function Report Settings Files")]
            FunctionReportSettings,
            [EnumDescription("AMPro-Function Report Files")]
            FunctionReportFiles,

            [EnumDescription("AMPro-Overcurrent Quick Test Files")]
            OC_Quick,
            [EnumDescription("AMPro-Overcurrent Quick Test Report Settings Files")]
            OC_QuickReportSettings,
            [EnumDescription("AMPro-Overcurrent Quick Test Report Files")]
            OC_QuickReportFiles,

            [EnumDescription("AMPro-Under Over Voltage Test Files")]
            UO_Voltage,
            [EnumDescription("AMPro-Under Over Voltage Test Report Settings Files")]
            UO_VoltageReportSettings,
            [EnumDescription("AMPro-Under Over Voltage Test Report Files")]
            UO_VoltageReportFiles,

            [EnumDescription("AMPro-Transducer Files")]
            Transducer,
            [EnumDescription("AMPro-Transducer Report Settings Files")]
            TransducerReportSettings,
            [EnumDescription("AMPro-Transducer Report Files")]
            TransducerReportFiles,

            [EnumDescription("AMPro-Synchronizer Files")]
            Synchronizer,
            [EnumDescription("AMPro-Synchronizer Report Settings Files")]
            SynchronizerReportSettings,
            [EnumDescription("AMPro-Synchronizer Report Files")]
            SynchronizerReportFiles,

            [EnumDescription("AMPro-VIStarting Files")]
            VIStarting,
            [EnumDescription("AMPro-VIStarting Report Settings Files")]
            VIStartingReportSettings,
            [EnumDescription("AMPro-VIStarting Report Files")]
            VIStartingReportFiles,

            [EnumDescription("AMPro-Meter Files")]
            Meter,
            [EnumDescription("AMPro-Meter Report Settings Files")]
            MeterReportSettings,
            [EnumDescription("AMPro-Meter Report Files")]
            MeterReportFiles,

            /// <summary>
            /// The XRio and Rio descriptions have no AMPro- prefix, so their default folders are
            /// named XRio Files and Rio Files directly under the base folder. Their filters come
            /// from separate extension constants.
            /// </summary>
            [EnumDescription("XRio Files")]
            XRio,
            [EnumDescription("Rio Files")]
            Rio,

            /// <summary>
            /// TestObject has only report settings and report files, with no base member. Its
            /// report-file folder is the first one built under the ReportFiles level and the first
            /// entry of the report-file group in the indexer list.
            /// </summary>
            [EnumDescription("AMPro-TestObject Report Settings Files")]
            TestObjectReportSettings,
            [EnumDescription("AMPro-TestObject Report Files")]
            TestObjectReportFiles,

            [EnumDescription("AMPro-Hardware Configuration Files")]
            HardwareConfiguration,
            [EnumDescription("AMPro-Hardware Configuration Report Settings Files")]
            HardwareConfigurationReportSettings,
            [EnumDescription("AMPro-Hardware Configuration Report Files")]
            HardwareConfigurationReportFiles,

            /// <summary>
            /// Pause also has only the two report members. Its description text is used as written
            /// for the folder under ReportSettings, so editing it renames that default folder.
            /// </summary>
            [EnumDescription("AMProPause Report Settings Files")]
            PauseReportSettings,
            [EnumDescription("AMPro-Pause Report Files")]
            PauseReportFiles,

            /// <summary>
            /// Comtrade has no AMPro- prefix and no report members. Its folder sits with the XRio,
            /// Rio and hardware configuration folders in the first colour group.
            /// </summary>
            [EnumDescription("Comtrade Files")]
            Comtrade,

            /// <summary>
            /// VCC is declared after Comtrade, but its base folder is built at the end of the
            /// test-file group. In the indexer list it also follows Meter.
            /// </summary>
            [EnumDescription("AMPro-VCC Files")]
            VCC,
            [EnumDescription("AMPro-VCC Report Settings Files")]
            VCCReportSettings,
            [EnumDescription("AMPro-VCC Report Files")]
            VCCReportFiles,

            /// <summary>
            /// The package kind has a single member. Its folder is the first entry of the
            /// ReportSettings group, both in InitDirectories and in the indexer list.
            /// </summary>
            [EnumDescription("AMPro-ReportSettings Package Files")]
            ReportSettingsPackage,

            /// <summary>
            /// Report is the general report folder and is built directly under the base folder. The
            /// per-kind report folders go under ReportFiles instead, and all of them use the same
            /// report extension constant.
            /// </summary>
            [EnumDescription("AMPro-Report Files")]
            Report,

            [EnumDescription("AMPro-Config Files")]
            Config,

            /// <summary>
            /// DeviceSetting is the last member. Its property has the same name with no Directory
            /// suffix, and that name is also the XML element that GetXml writes and LoadXml
            /// matches.
            /// </summary>
            [EnumDescription("AMPro-DeviceSetting Files")]
            DeviceSetting
        }
        #endregion Enums


        #region Constructor
        /// <summary>
        /// The warning list must exist before any loading, because LoadXml adds to it directly.
        /// </summary>
        public GeneralDirectoryData()
        {
            ErrorWarnings = new List<ErrorWarning>();
            // InitDirectories fills every folder property and XRio_Rio_LastImport, then builds the
            // indexer list, so Count is 56 when the constructor returns.
            InitDirectories();
        }

        /// <summary>
        /// Each folder is deep-copied through its own Clone, so edits to the copy do not reach
        /// other. Every folder property of other must be non-null, or this throws.
        /// </summary>
        public GeneralDirectoryData(GeneralDirectoryData other)
        {
            // Each Clone result is cast back to TargetDirectoryData. The clones are assigned in a
            // different order from InitDirectories. That order has no effect, because the indexer
            // list is only built after the last assignment.
            XRioDirectory = (TargetDirectoryData)other.XRioDirectory.Clone();
            RioDirectory = (TargetDirectoryData)other.RioDirectory.Clone();
            HardwareConfigurationDirectory = (TargetDirectoryData)other.HardwareConfigurationDirectory.Clone();
            ReportDirectory = (TargetDirectoryData)other.ReportDirectory.Clone();
            ComtradeDirectory = (TargetDirectoryData)other.ComtradeDirectory.Clone();
            VCCDirectory = (TargetDirectoryData)other.VCCDirectory.Clone();
            DistanceDirectory = (TargetDirectoryData)other.DistanceDirectory.Clone();
            DifferentialNormalDirectory = (TargetDirectoryData)other.DifferentialNormalDirectory.Clone();
            DifferentialHarmonicDirectory = (TargetDirectoryData)other.DifferentialHarmonicDirectory.Clone();
            OvercurrentDirectory = (TargetDirectoryData)other.OvercurrentDirectory.Clone();
            SequencerDirectory = (TargetDirectoryData)other.SequencerDirectory.Clone();
            CTDirectory = (TargetDirectoryData)other.CTDirectory.Clone();
            CBDirectory = (TargetDirectoryData)other.CBDirectory.Clone();
            CVTDirectory = (TargetDirectoryData)other.CVTDirectory.Clone();
            TRANSDirectory = (TargetDirectoryData)other.TRANSDirectory.Clone();
            CABLEDirectory = (TargetDirectoryData)other.CABLEDirectory.Clone();
            RTDDirectory = (TargetDirectoryData)other.RTDDirectory.Clone();
            TEMPLATEDirectory = (TargetDirectoryData)other.TEMPLATEDirectory.Clone();
            FUNCTIONDirectory = (TargetDirectoryData)other.FUNCTIONDirectory.Clone();
            OC_QuickDirectory = (TargetDirectoryData)other.OC_QuickDirectory.Clone();
            UO_VoltageDirectory = (TargetDirectoryData)other.UO_VoltageDirectory.Clone();
            TransducerDirectory = (TargetDirectoryData)other.TransducerDirectory.Clone();
            SynchronizerDirectory = (TargetDirectoryData)other.SynchronizerDirectory.Clone();
            VIStartingDirectory = (TargetDirectoryData)other.VIStartingDirectory.Clone();
            MeterDirectory = (TargetDirectoryData)other.MeterDirectory.Clone();
            TestObjectReportFilesDirectory = (TargetDirectoryData)other.TestObjectReportFilesDirectory.Clone();
            HardwareConfigurationReportFilesDirectory = (TargetDirectoryData)other.HardwareConfigurationReportFilesDirectory.Clone();
            PauseReportFilesDirectory = (TargetDirectoryData)other.PauseReportFilesDirectory.Clone();
            DistanceReportFilesDirectory = (TargetDirectoryData)other.DistanceReportFilesDirectory.Clone();
            DifferentialNormalReportFilesDirectory = (TargetDirectoryData)other.DifferentialNormalReportFilesDirectory.Clone();
            DifferentialHarmonicReportFilesDirectory = (TargetDirectoryData)other.DifferentialHarmonicReportFilesDirectory.Clone();
            OvercurrentReportFilesDirectory = (TargetDirectoryData)other.OvercurrentReportFilesDirectory.Clone();
            SequencerReportFilesDirectory = (TargetDirectoryData)other.SequencerReportFilesDirectory.Clone();
            TransducerReportFilesDirectory = (TargetDirectoryData)other.TransducerReportFilesDirectory.Clone();
            SynchronizerReportFilesDirectory = (TargetDirectoryData)other.SynchronizerReportFilesDirectory.Clone();
            MeterReportFilesDirectory = (TargetDirectoryData)other.MeterReportFilesDirectory.Clone();
            VIStartingReportFilesDirectory = (TargetDirectoryData)other.VIStartingReportFilesDirectory.Clone();
            VCCReportFilesDirectory = (TargetDirectoryData)other.VCCReportFilesDirectory.Clone();
            ReportSettingsPackageDirectory = (TargetDirectoryData)other.ReportSettingsPackageDirectory.Clone();
            TestObjectReportSettingsDirectory = (TargetDirectoryData)other.TestObjectReportSettingsDirectory.Clone();
            HardwareConfigurationReportSettingsDirectory = (TargetDirectoryData)other.HardwareConfigurationReportSettingsDirectory.Clone();
            PauseReportSettingsDirectory = (TargetDirectoryData)other.PauseReportSettingsDirectory.Clone();
            DistanceReportSettingsDirectory = (TargetDirectoryData)other.DistanceReportSettingsDirectory.Clone();
            DifferentialNormalReportSettingsDirectory = (TargetDirectoryData)other.DifferentialNormalReportSettingsDirectory.Clone();
            DifferentialHarmonicReportSettingsDirectory = (TargetDirectoryData)other.DifferentialHarmonicReportSettingsDirectory.Clone();
            OvercurrentReportSettingsDirectory = (TargetDirectoryData)other.OvercurrentReportSettingsDirectory.Clone();
            SequencerReportSettingsDirectory = (TargetDirectoryData)other.SequencerReportSettingsDirectory.Clone();
            TransducerReportSettingsDirectory = (TargetDirectoryData)other.TransducerReportSettingsDirectory.Clone();
            SynchronizerReportSettingsDirectory = (TargetDirectoryData)other.SynchronizerReportSettingsDirectory.Clone();
            MeterReportSettingsDirectory = (TargetDirectoryData)other.MeterReportSettingsDirectory.Clone();
            VIStartingReportSettingsDirectory = (TargetDirectoryData)other.VIStartingReportSettingsDirectory.Clone();
            VCCReportSettingsDirectory = (TargetDirectoryData)other.VCCReportSettingsDirectory.Clone();
            ConfigDirectory = (TargetDirectoryData)other.ConfigDirectory.Clone();
            DeviceSetting = (TargetDirectoryData)other.DeviceSetting.Clone();
            OvercurrentGrabberDirectory = (TargetDirectoryData)other.OvercurrentGrabberDirectory.Clone();
            HelpFilmsDirectory = (TargetDirectoryData)other.HelpFilmsDirectory.Clone();
            // The import path is a string, so sharing the reference is enough: strings cannot be
            // changed in place, and a later assignment on either instance does not affect the
            // other.
            XRio_Rio_LastImport = other.XRio_Rio_LastImport;
            // Warnings held by other itself are not carried over; the copy starts with its own
            // empty list.
            ErrorWarnings = new List<ErrorWarning>();
            // This must come after all the assignments above, because the list copies the property
            // references as they are at this moment. If it ran earlier, it would hold nulls for
            // the folders not yet cloned.
            BuildDirectoryList();
        }

        ~GeneralDirectoryData()
        {

        }
        #endregion Constructor

        #region Propreties
        /// <summary>
        /// Each setter replaces only its property. The list behind Count and this[i] keeps the
        /// object it already held. After XRioDirectory = x, this[0] still returns the previous
        /// folder, while GetXml, LoadXml and CreateDirectories use x. Only the constructors and
        /// ResetToDefault rebuild the list.
        /// </summary>
        public TargetDirectoryData  XRioDirectory { get; set; }
        public TargetDirectoryData RioDirectory { get; set; }

        public TargetDirectoryData HardwareConfigurationDirectory { get; set; }

        public TargetDirectoryData ReportDirectory { get; set; }
        public TargetDirectoryData ComtradeDirectory { get; set; }
        public TargetDirectoryData VCCDirectory { get; set; }
        public TargetDirectoryData DistanceDirectory { get; set; }
        public TargetDirectoryData DifferentialNormalDirectory { get; set; }
        public TargetDirectoryData DifferentialHarmonicDirectory { get; set; }
        public TargetDirectoryData OvercurrentDirectory { get; set; }
        public TargetDirectoryData SequencerDirectory { get; set; }
        public TargetDirectoryData CTDirectory { get; set; }
        public TargetDirectoryData CBDirectory { get; set; }
        public TargetDirectoryData CVTDirectory { get; set; }
        public TargetDirectoryData TRANSDirectory { get; set; }
        public TargetDirectoryData CABLEDirectory { get; set; }
        public TargetDirectoryData RTDDirectory { get; set; }
        public TargetDirectoryData TEMPLATEDirectory { get; set; }
        public TargetDirectoryData FUNCTIONDirectory { get; set; }
        public TargetDirectoryData OC_QuickDirectory { get; set; }
        public TargetDirectoryData UO_VoltageDirectory { get; set; }
        public TargetDirectoryData VIStartingDirectory { get; set; }
        public TargetDirectoryData TransducerDirectory { get; set; }
        public TargetDirectoryData SynchronizerDirectory { get; set; }
        public TargetDirectoryData MeterDirectory { get; set; }

        /// <summary>
        /// This group and the ReportSettings group are set by InitDirectories under the ReportFiles
        /// and ReportSettings levels. In the indexer list this group's order differs from the
        /// declaration here: VIStarting comes before Transducer there.
        /// </summary>
        public TargetDirectoryData TestObjectReportFilesDirectory { get; set; }
        public TargetDirectoryData HardwareConfigurationReportFilesDirectory { get; set; }
        public TargetDirectoryData PauseReportFilesDirectory { get; set; }
        public TargetDirectoryData DistanceReportFilesDirectory { get; set; }
        public TargetDirectoryData DifferentialNormalReportFilesDirectory { get; set; }
        public TargetDirectoryData DifferentialHarmonicReportFilesDirectory { get; set; }
        public TargetDirectoryData OvercurrentReportFilesDirectory { get; set; }
        public TargetDirectoryData SequencerReportFilesDirectory { get; set; }
        public TargetDirectoryData TransducerReportFilesDirectory { get; set; }
        public TargetDirectoryData SynchronizerReportFilesDirectory { get; set; }
        public TargetDirectoryData MeterReportFilesDirectory { get; set; }
        public TargetDirectoryData VIStartingReportFilesDirectory { get; set; }
        public TargetDirectoryData VCCReportFilesDirectory { get; set; }


        /// <summary>
        /// In the indexer list the ReportSettings group follows nearly this order, except that
        /// VIStarting comes before Meter. Code that depends on index positions should read
        /// BuildDirectoryList, not this block.
        /// </summary>
        public TargetDirectoryData ReportSettingsPackageDirectory { get; set; }
        public TargetDirectoryData TestObjectReportSettingsDirectory { get; set; }
        public TargetDirectoryData HardwareConfigurationReportSettingsDirectory { get; set; }
        public TargetDirectoryData PauseReportSettingsDirectory { get; set; }
        public TargetDirectoryData DistanceReportSettingsDirectory { get; set; }
        public TargetDirectoryData DifferentialNormalReportSettingsDirectory { get; set; }
        public TargetDirectoryData DifferentialHarmonicReportSettingsDirectory { get; set; }
        public TargetDirectoryData OvercurrentReportSettingsDirectory { get; set; }
        public TargetDirectoryData SequencerReportSettingsDirectory { get; set; }
        public TargetDirectoryData TransducerReportSettingsDirectory { get; set; }
        public TargetDirectoryData SynchronizerReportSettingsDirectory { get; set; }
        public TargetDirectoryData MeterReportSettingsDirectory { get; set; }
        public TargetDirectoryData VIStartingReportSettingsDirectory { get; set; }
        public TargetDirectoryData VCCReportSettingsDirectory { get; set; }

        /// <summary>
        /// Config, DeviceSetting, the grabber folder and help films are the last four entries of
        /// the indexer list, at indexes 52 to 55 after construction.
        /// </summary>
        public TargetDirectoryData ConfigDirectory { get; set; }
        public TargetDirectoryData DeviceSetting { get; set; }

        public TargetDirectoryData OvercurrentGrabberDirectory { get; set; }

        public TargetDirectoryData HelpFilmsDirectory { get; set; }

        /// <summary>
        /// This holds a path string, not a folder object, so it is not in the indexer list and
        /// ClearErrors, GetErrors and CreateDirectories never touch it. InitDirectories sets it to
        /// XRioDirectory.Path, a path ending in XRio Files\, and LoadXml overwrites it with the
        /// element text.
        /// </summary>
        public string XRio_Rio_LastImport { get; set; }


        /// <summary>
        /// This one list backs Count, the indexer, ClearErrors and GetErrors. It holds references
        /// to the same objects as the properties, not copies, so changes made through this[i] show
        /// through the matching property until either side is replaced.
        /// </summary>
        private List<TargetDirectoryData> lstTargetDirectories { get; set; }
        /// <summary>
        /// Taken from the internal list, not from the number of properties. It follows whatever
        /// BuildDirectoryList put into the list.
        /// </summary>
        public int Count => lstTargetDirectories.Count;

        /// <summary>
        /// Read-only access in list order. An index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TargetDirectoryData this[int index]
        {
            get { return lstTargetDirectories[index]; }
        }

        #endregion Propreties



        #region IErrorWarningProvider
        /// <summary>
        /// Holds warnings raised by this object only. Folder warnings stay in each folder and are
        /// joined only by GetErrors. The setter is public and the methods here use the list without
        /// a null check, so assigning null makes LoadXml, ClearErrors and GetErrors throw.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion IErrorWarningProvider


        /// <summary>
        /// Returns a new instance built by the copy constructor.
        /// </summary>
        public object Clone()
        {
            // The result is typed object to satisfy ICloneable, so callers cast it back to
            // GeneralDirectoryData.
            return new GeneralDirectoryData(this);
        }

        /// <summary>
        /// Replaces every folder object with a new default one. References that callers took
        /// earlier still point to the old objects and are no longer part of this instance.
        /// </summary>
        public void ResetToDefault()
        {
            // ErrorWarnings is left as it is, so warnings from an earlier load stay visible after
            // a reset until ClearErrors runs. The import path goes back to the new XRio path too,
            // because InitDirectories sets it.
            InitDirectories();
        }

        /// <summary>
        /// Builds all folder descriptions in memory. It does not touch the disk; CreateDirectories
        /// does that.
        /// </summary>
        private void InitDirectories()
        {
            // Colours group the folders by family: imports and hardware, test files, reports,
            // report settings, config and device, and help films.
            Color greenbrown = Color.BlanchedAlmond;
            // The local names and the actual Color values differ; blue, for example, holds
            // PaleTurquoise. The names only label the groups below, and the value passed is what
            // each folder receives.
            Color blue = Color.PaleTurquoise;
            Color red = Color.MistyRose;
            Color green = Color.PaleGreen;
            Color orange = Color.PeachPuff;
            Color yellow = Color.Khaki;

            // Every default path has the form <My Documents>\<fixed folder>\<enum description>\,
            // for example ...\Documents\...\AMPro-Distance Files\. The EnumDescription text is
            // part of the folder name on disk, so changing it moves the default location.
            XRioDirectory = new TargetDirectoryData(AMProFileTypes.XRio.GetDescription(), "*" + Constants.XRioFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.XRio.GetDescription()}\\", true, greenbrown);
            // The last XRio/Rio import location starts at the XRio folder. Calling ResetToDefault
            // sets it back there as well.
            XRio_Rio_LastImport = XRioDirectory.Path;
            // The constructor arguments here and below are, in order: the description, a file
            // filter, the folder path, a boolean flag and a colour. The filter is * joined to the
            // extension constant, so a constant ".abc" gives "*.abc".
            RioDirectory = new TargetDirectoryData(AMProFileTypes.Rio.GetDescription(), "*" + Constants.RioFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Rio.GetDescription()}\\", true, greenbrown);
            // The hardware configuration folder lives directly under the base folder, while its
            // report folders are built further down under ReportFiles and ReportSettings.
            HardwareConfigurationDirectory = new TargetDirectoryData(AMProFileTypes.HardwareConfiguration.GetDescription(), "*" + Constants.HardwareConfigFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.HardwareConfiguration.GetDescription()}\\", true, greenbrown);
            ComtradeDirectory = new TargetDirectoryData(AMProFileTypes.Comtrade.GetDescription(), "*" + Constants.ComtradeFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Comtrade.GetDescription()}\\", true, greenbrown);

            // This is the first test-file folder, and its default path ends in AMPro-Distance
            // Files\, the Distance member's description. Every folder in this group, through VCC,
            // receives the blue variable and the true flag.
            DistanceDirectory = new TargetDirectoryData(AMProFileTypes.Distance.GetDescription(), "*" + Constants.DistanceFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Distance.GetDescription()}\\", true, blue);
            DifferentialNormalDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialNormal.GetDescription(), "*" + Constants.DifferentialNormalFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.DifferentialNormal.GetDescription()}\\", true, blue);
            DifferentialHarmonicDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialHarmonic.GetDescription(), "*" + Constants.DifferentialHarmonicFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.DifferentialHarmonic.GetDescription()}\\", true, blue);
            OvercurrentDirectory = new TargetDirectoryData(AMProFileTypes.Overcurrent.GetDescription(), "*" + Constants.OvercurrentFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Overcurrent.GetDescription()}\\", true, blue);
            SequencerDirectory = new TargetDirectoryData(AMProFileTypes.Sequencer.GetDescription(), "*" + Constants.SequencerFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Sequencer.GetDescription()}\\", true, blue);
            CTDirectory = new TargetDirectoryData(AMProFileTypes.CT.GetDescription(), "*" + Constants.CTFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.CT.GetDescription()}\\", true, blue);
            CBDirectory = new TargetDirectoryData(AMProFileTypes.CB.GetDescription(), "*" + Constants.CBFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.CB.GetDescription()}\\", true, blue);
            CVTDirectory = new TargetDirectoryData(AMProFileTypes.CVT.GetDescription(), "*" + Constants.CVTFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.CVT.GetDescription()}\\", true, blue);
            // TRANSDirectory takes the Transformer member's description, so its folder is
            // AMPro-Transformer Files even though the property and the extension constant use
            // TRANS.
            TRANSDirectory = new TargetDirectoryData(AMProFileTypes.Transformer.GetDescription(), "*" + Constants.TRANSFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Transformer.GetDescription()}\\", true, blue);
            CABLEDirectory = new TargetDirectoryData(AMProFileTypes.Cable.GetDescription(), "*" + Constants.CABLEFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Cable.GetDescription()}\\", true, blue);
            RTDDirectory = new TargetDirectoryData(AMProFileTypes.RTD.GetDescription(), "*" + Constants.RTDFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.RTD.GetDescription()}\\", true, blue);
            // Template follows the same pattern as TRANS and CABLE: the folder name comes from the
            // mixed-case enum member, while the property and the extension constant use upper
            // case. FUNCTION on the next line does the same.
            TEMPLATEDirectory = new TargetDirectoryData(AMProFileTypes.Template.GetDescription(), "*" + Constants.TEMPLATEFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Template.GetDescription()}\\", true, blue);
            FUNCTIONDirectory = new TargetDirectoryData(AMProFileTypes.Function.GetDescription(), "*" + Constants.FUNCTIONFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Function.GetDescription()}\\", true, blue);
            OC_QuickDirectory = new TargetDirectoryData(AMProFileTypes.OC_Quick.GetDescription(), "*" + Constants.OC_QuickFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.OC_Quick.GetDescription()}\\", true, blue);
            UO_VoltageDirectory = new TargetDirectoryData(AMProFileTypes.UO_Voltage.GetDescription(), "*" + Constants.UO_VoltageFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.UO_Voltage.GetDescription()}\\", true, blue);
            TransducerDirectory = new TargetDirectoryData(AMProFileTypes.Transducer.GetDescription(), "*" + Constants.TransducerFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Transducer.GetDescription()}\\", true, blue);
            SynchronizerDirectory = new TargetDirectoryData(AMProFileTypes.Synchronizer.GetDescription(), "*" + Constants.SynchronizerFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Synchronizer.GetDescription()}\\", true, blue);
            VIStartingDirectory = new TargetDirectoryData(AMProFileTypes.VIStarting.GetDescription(), "*" + Constants.VIStartingFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.VIStarting.GetDescription()}\\", true, blue);
            MeterDirectory = new TargetDirectoryData(AMProFileTypes.Meter.GetDescription(), "*" + Constants.MeterFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Meter.GetDescription()}\\", true, blue);
            // VCC's base folder is built last in this group. In BuildDirectoryList it is also
            // placed after Meter, at index 23, directly before ReportDirectory.
            VCCDirectory = new TargetDirectoryData(AMProFileTypes.VCC.GetDescription(), "*" + Constants.VCCFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.VCC.GetDescription()}\\", true, blue);

            // Report-file folders pass false where the other groups pass true. They all share the
            // one report extension, so only the folder tells their file kinds apart.
            ReportDirectory = new TargetDirectoryData(AMProFileTypes.Report.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Report.GetDescription()}\\", false, red);
            // Per-test report files go one level deeper, under a ReportFiles subfolder.
            TestObjectReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.TestObjectReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.TestObjectReportFiles.GetDescription()}\\", false, red);
            HardwareConfigurationReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.HardwareConfigurationReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.HardwareConfigurationReportFiles.GetDescription()}\\", false, red);
            // The Pause and TestObject report folders have no base-file folder to pair with. They
            // exist only in the report-file and report-settings groups.
            PauseReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.PauseReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.PauseReportFiles.GetDescription()}\\", false, red);
            // Each path in this block adds the ReportFiles level before the description, so the
            // Distance report folder ends in ReportFiles\AMPro-Distance Report Files\.
            // CreateDirectories creates that shared level along with the first of these folders.
            DistanceReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.DistanceReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.DistanceReportFiles.GetDescription()}\\", false, red);
            DifferentialNormalReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialNormalReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.DifferentialNormalReportFiles.GetDescription()}\\", false, red);
            DifferentialHarmonicReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialHarmonicReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.DifferentialHarmonicReportFiles.GetDescription()}\\", false, red);
            OvercurrentReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.OvercurrentReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.OvercurrentReportFiles.GetDescription()}\\", false, red);
            SequencerReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.SequencerReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.SequencerReportFiles.GetDescription()}\\", false, red);
            TransducerReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.TransducerReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.TransducerReportFiles.GetDescription()}\\", false, red);
            SynchronizerReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.SynchronizerReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.SynchronizerReportFiles.GetDescription()}\\", false, red);
            MeterReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.MeterReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.MeterReportFiles.GetDescription()}\\", false, red);
            VIStartingReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.VIStartingReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.VIStartingReportFiles.GetDescription()}\\", false, red);
            // This is the last of the report-file folders. All of them, like ReportDirectory, use
            // the red variable and the false flag.
            VCCReportFilesDirectory = new TargetDirectoryData(AMProFileTypes.VCCReportFiles.GetDescription(), "*" + Constants.ReportFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportFiles\\{AMProFileTypes.VCCReportFiles.GetDescription()}\\",false, red);

            // Report settings go under a ReportSettings subfolder, and each kind has its own
            // extension.
            ReportSettingsPackageDirectory = new TargetDirectoryData(AMProFileTypes.ReportSettingsPackage.GetDescription(), "*" + Constants.ReportSettingsPackageFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.ReportSettingsPackage.GetDescription()}\\", true, green);
            TestObjectReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.TestObjectReportSettings.GetDescription(), "*" + Constants.TestObjectReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.TestObjectReportSettings.GetDescription()}\\", true, green);
            HardwareConfigurationReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.HardwareConfigurationReportSettings.GetDescription(), "*" + Constants.HardwareConfigReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.HardwareConfigurationReportSettings.GetDescription()}\\", true, green);
            PauseReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.PauseReportSettings.GetDescription(), "*" + Constants.PauseReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.PauseReportSettings.GetDescription()}\\", true, green);
            // Settings folders use the true flag and the green variable and sit under the
            // ReportSettings level, so the Distance settings folder ends in
            // ReportSettings\AMPro-Distance Report Settings Files\.
            DistanceReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.DistanceReportSettings.GetDescription(), "*" + Constants.DistanceReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.DistanceReportSettings.GetDescription()}\\",true, green);
            DifferentialNormalReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialNormalReportSettings.GetDescription(), "*" + Constants.DifferentialNormalReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.DifferentialNormalReportSettings.GetDescription()}\\", true, green);
            DifferentialHarmonicReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.DifferentialHarmonicReportSettings.GetDescription(), "*" + Constants.DifferentialHarmonicReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.DifferentialHarmonicReportSettings.GetDescription()}\\", true, green);
            OvercurrentReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.OvercurrentReportSettings.GetDescription(), "*" + Constants.OvercurrentReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.OvercurrentReportSettings.GetDescription()}\\", true, green);
            SequencerReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.SequencerReportSettings.GetDescription(), "*" + Constants.SequencerReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.SequencerReportSettings.GetDescription()}\\", true, green);
            TransducerReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.TransducerReportSettings.GetDescription(), "*" + Constants.TransducerReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.TransducerReportSettings.GetDescription()}\\", true, green);
            SynchronizerReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.SynchronizerReportSettings.GetDescription(), "*" + Constants.SynchronizerReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.SynchronizerReportSettings.GetDescription()}\\", true, green);
            MeterReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.MeterReportSettings.GetDescription(), "*" + Constants.MeterReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.MeterReportSettings.GetDescription()}\\", true, green);
            VIStartingReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.VIStartingReportSettings.GetDescription(), "*" + Constants.VIStartingReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.VIStartingReportSettings.GetDescription()}\\", true, green);
            // This is the last folder of the settings group. In the indexer list it is likewise
            // the last settings entry, at index 51, directly before ConfigDirectory.
            VCCReportSettingsDirectory = new TargetDirectoryData(AMProFileTypes.VCCReportSettings.GetDescription(), "*" + Constants.VCCReportSettingsFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\ReportSettings\\{AMProFileTypes.VCCReportSettings.GetDescription()}\\", true, green);

            // Config sits directly under the base folder with the orange variable. Its filter
            // comes from the SWS extension constant, not from one named after Config, so the
            // filter and the folder name come from different names.
            ConfigDirectory = new TargetDirectoryData(AMProFileTypes.Config.GetDescription(), "*" + Constants.SWSFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.Config.GetDescription()}\\", true, orange);
            // Device settings and grabber files have their own intermediate subfolders, as the two
            // paths show.
            DeviceSetting = new TargetDirectoryData(AMProFileTypes.DeviceSetting.GetDescription(), "*" + Constants.DeviceSettingFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\Device Setting\\{AMProFileTypes.DeviceSetting.GetDescription()}\\", true, orange);
            // The grabber folder shares the orange group with Config and DeviceSetting, and its
            // path adds a Characteristic Grabber level before the description.
            OvercurrentGrabberDirectory = new TargetDirectoryData(AMProFileTypes.OvercurrentGrabber.GetDescription(), "*" + Constants.OvercurrentGrabberFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\Characteristic Grabber\\{AMProFileTypes.OvercurrentGrabber.GetDescription()}\\", true, orange);
            // Help films get the yellow variable, which no other folder uses, and sit directly
            // under the base folder.
            HelpFilmsDirectory = new TargetDirectoryData(AMProFileTypes.HelpFilm.GetDescription(), "*" + Constants.HelpFilmFileExtention, $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\\Elvotec\\{AMProFileTypes.HelpFilm.GetDescription()}\\", true, yellow);

            // This must run last. The list stores the references that exist at this moment, so
            // calling it before the assignments above would leave the previous folder objects, or
            // nulls on first construction, in the indexer.
            BuildDirectoryList();
        }

        private void BuildDirectoryList()
        {
            // This list is the source for Count and the indexer, so its order is the order callers
            // see through this[i]. It is rebuilt on every InitDirectories call and by the copy
            // constructor, and it holds the current folder objects rather than any earlier ones.
            lstTargetDirectories = new List<TargetDirectoryData>()
            {
                XRioDirectory,
                RioDirectory,
                HardwareConfigurationDirectory ,
                ComtradeDirectory,
                DistanceDirectory,
                DifferentialNormalDirectory,
                DifferentialHarmonicDirectory,
                OvercurrentDirectory,
                SequencerDirectory,
                CTDirectory,
                CBDirectory,
                CVTDirectory,
                TRANSDirectory,
                CABLEDirectory,
                RTDDirectory,
                TEMPLATEDirectory,
                FUNCTIONDirectory,
                OC_QuickDirectory,
                UO_VoltageDirectory,
                VIStartingDirectory,
                TransducerDirectory,
                SynchronizerDirectory,
                MeterDirectory,
                VCCDirectory,
                ReportDirectory,
                TestObjectReportFilesDirectory,
                HardwareConfigurationReportFilesDirectory,
                PauseReportFilesDirectory,
                DistanceReportFilesDirectory,
                DifferentialNormalReportFilesDirectory,
                DifferentialHarmonicReportFilesDirectory,
                OvercurrentReportFilesDirectory,
                SequencerReportFilesDirectory,
                VIStartingReportFilesDirectory,
                TransducerReportFilesDirectory,
                SynchronizerReportFilesDirectory,
                MeterReportFilesDirectory,
                VCCReportFilesDirectory,
                ReportSettingsPackageDirectory,
                TestObjectReportSettingsDirectory,
                HardwareConfigurationReportSettingsDirectory,
                PauseReportSettingsDirectory,
                DistanceReportSettingsDirectory,
                DifferentialNormalReportSettingsDirectory,
                DifferentialHarmonicReportSettingsDirectory,
                OvercurrentReportSettingsDirectory,
                SequencerReportSettingsDirectory,
                TransducerReportSettingsDirectory,
                SynchronizerReportSettingsDirectory,
                VIStartingReportSettingsDirectory,
                MeterReportSettingsDirectory,
                VCCReportSettingsDirectory,
                ConfigDirectory,
                DeviceSetting,
                OvercurrentGrabberDirectory,
                HelpFilmsDirectory
            };
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders and does nothing for a
        /// folder that already exists, so this can be called repeatedly. I/O or permission failures
        /// are thrown to the caller, because nothing here catches them.
        /// </summary>
        public void CreateDirectories()
        {
            // The paths come from the folder objects as they are now, so after LoadXml the saved
            // paths are created, not the defaults. The calls run one after another: if one throws,
            // the folders before it already exist and the ones after it are not created.
            Directory.CreateDirectory(XRioDirectory.Path);
            Directory.CreateDirectory(RioDirectory.Path);
            Directory.CreateDirectory(HardwareConfigurationDirectory.Path);
            // ReportDirectory is created in this first block, although it belongs to the report
            // group elsewhere. The order of these calls does not change the result, because each
            // call creates any missing parents itself.
            Directory.CreateDirectory(ReportDirectory.Path);
            Directory.CreateDirectory(ComtradeDirectory.Path);
            Directory.CreateDirectory(VCCDirectory.Path);
            Directory.CreateDirectory(DistanceDirectory.Path);
            Directory.CreateDirectory(DifferentialNormalDirectory.Path);
            Directory.CreateDirectory(DifferentialHarmonicDirectory.Path);
            Directory.CreateDirectory(OvercurrentDirectory.Path);
            Directory.CreateDirectory(SequencerDirectory.Path);
            Directory.CreateDirectory(CTDirectory.Path);
            Directory.CreateDirectory(CBDirectory.Path);
            Directory.CreateDirectory(CVTDirectory.Path);
            Directory.CreateDirectory(TRANSDirectory.Path);
            Directory.CreateDirectory(CABLEDirectory.Path);
            Directory.CreateDirectory(RTDDirectory.Path);
            Directory.CreateDirectory(TEMPLATEDirectory.Path);
            Directory.CreateDirectory(FUNCTIONDirectory.Path);
            Directory.CreateDirectory(OC_QuickDirectory.Path);
            Directory.CreateDirectory(UO_VoltageDirectory.Path);
            Directory.CreateDirectory(VIStartingDirectory.Path);
            Directory.CreateDirectory(TransducerDirectory.Path);
            Directory.CreateDirectory(SynchronizerDirectory.Path);
            Directory.CreateDirectory(MeterDirectory.Path);

            // For the default paths, this first call of the block also creates the shared
            // ReportFiles level; the later calls find it already present.
            Directory.CreateDirectory(TestObjectReportFilesDirectory.Path);
            Directory.CreateDirectory(HardwareConfigurationReportFilesDirectory.Path);
            Directory.CreateDirectory(PauseReportFilesDirectory.Path);
            Directory.CreateDirectory(DistanceReportFilesDirectory.Path);
            Directory.CreateDirectory(DifferentialNormalReportFilesDirectory.Path);
            Directory.CreateDirectory(DifferentialHarmonicReportFilesDirectory.Path);
            Directory.CreateDirectory(OvercurrentReportFilesDirectory.Path);
            Directory.CreateDirectory(SequencerReportFilesDirectory.Path);
            Directory.CreateDirectory(VIStartingReportFilesDirectory.Path);
            Directory.CreateDirectory(TransducerReportFilesDirectory.Path);
            Directory.CreateDirectory(SynchronizerReportFilesDirectory.Path);
            Directory.CreateDirectory(MeterReportFilesDirectory.Path);
            Directory.CreateDirectory(VCCReportFilesDirectory.Path);

            // On default paths this call creates the shared ReportSettings level in the same way,
            // before the remaining settings folders are added beneath it.
            Directory.CreateDirectory(ReportSettingsPackageDirectory.Path);
            Directory.CreateDirectory(TestObjectReportSettingsDirectory.Path);
            Directory.CreateDirectory(HardwareConfigurationReportSettingsDirectory.Path);
            Directory.CreateDirectory(PauseReportSettingsDirectory.Path);
            Directory.CreateDirectory(DistanceReportSettingsDirectory.Path);
            Directory.CreateDirectory(DifferentialNormalReportSettingsDirectory.Path);
            Directory.CreateDirectory(DifferentialHarmonicReportSettingsDirectory.Path);
            Directory.CreateDirectory(OvercurrentReportSettingsDirectory.Path);
            Directory.CreateDirectory(SequencerReportSettingsDirectory.Path);
            Directory.CreateDirectory(TransducerReportSettingsDirectory.Path);
            Directory.CreateDirectory(SynchronizerReportSettingsDirectory.Path);
            Directory.CreateDirectory(MeterReportSettingsDirectory.Path);
            Directory.CreateDirectory(VIStartingReportSettingsDirectory.Path);
            Directory.CreateDirectory(VCCReportSettingsDirectory.Path);

            Directory.CreateDirectory(ConfigDirectory.Path);
            Directory.CreateDirectory(DeviceSetting.Path);
            Directory.CreateDirectory(OvercurrentGrabberDirectory.Path);
            // That makes one call per entry of BuildDirectoryList, 56 in all. A folder whose path
            // is null or empty makes Directory.CreateDirectory throw at that point, and the calls
            // after it do not run.
            Directory.CreateDirectory(HelpFilmsDirectory.Path);
        }

        #region Xml
        /// <summary>
        /// Element names here must match the case labels in LoadXml exactly, or a saved value comes
        /// back as an "Unknown element" warning and keeps its default.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name is the same string LoadXml checks, so an element produced here is
            // accepted by LoadXml on this or another instance. It is created with no namespace,
            // which the root comparison in LoadXml requires.
            XElement xmlGeneral = new XElement(XName.Get("GeneralDirectoryData"));

            // Each folder is wrapped: the outer element carries the property name, and the
            // folder's own XML becomes its content, which LoadXml reads back through FirstNode.
            // The children are written in this order, but LoadXml matches them by name, so their
            // order in a file does not change what loads.
            xmlGeneral.Add(new XElement(XName.Get("XRioDirectory"), XRioDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("RioDirectory"), RioDirectory.GetXml()));
            // Written as element text, not as a nested folder element.
            xmlGeneral.Add(new XElement(XName.Get("XRio_Rio_LastImport"), XRio_Rio_LastImport));
            xmlGeneral.Add(new XElement(XName.Get("HardwareConfigurationDirectory"), HardwareConfigurationDirectory.GetXml(false)));
            xmlGeneral.Add(new XElement(XName.Get("ReportDirectory"), ReportDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("ComtradeDirectory"), ComtradeDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VCCDirectory"), VCCDirectory.GetXml()));

            // For example, this line writes a DistanceDirectory element with the distance folder's
            // XML inside, and LoadXml later passes that inner element to
            // DistanceDirectory.LoadXml.
            xmlGeneral.Add(new XElement(XName.Get("DistanceDirectory"), DistanceDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialNormalDirectory"), DifferentialNormalDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialHarmonicDirectory"), DifferentialHarmonicDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("OvercurrentDirectory"), OvercurrentDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("SequencerDirectory"), SequencerDirectory.GetXml()));

            xmlGeneral.Add(new XElement(XName.Get("CTDirectory"), CTDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("CBDirectory"), CBDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("CVTDirectory"), CVTDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("TRANSDirectory"), TRANSDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("CABLEDirectory"), CABLEDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("RTDDirectory"), RTDDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("TEMPLATEDirectory"), TEMPLATEDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("FUNCTIONDirectory"), FUNCTIONDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("OC_QuickDirectory"), OC_QuickDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("UO_VoltageDirectory"), UO_VoltageDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VIStartingDirectory"), VIStartingDirectory.GetXml()));


            xmlGeneral.Add(new XElement(XName.Get("TestObjectReportFilesDirectory"), TestObjectReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("HardwareConfigurationReportFilesDirectory"), HardwareConfigurationReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("PauseReportFilesDirectory"), PauseReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DistanceReportFilesDirectory"), DistanceReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialNormalReportFilesDirectory"), DifferentialNormalReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialHarmonicReportFilesDirectory"), DifferentialHarmonicReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("OvercurrentReportFilesDirectory"), OvercurrentReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("SequencerReportFilesDirectory"), SequencerReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VIStartingReportFilesDirectory"), VIStartingReportFilesDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VCCReportFilesDirectory"), VCCReportFilesDirectory.GetXml()));

            xmlGeneral.Add(new XElement(XName.Get("ReportSettingsPackageDirectory"), ReportSettingsPackageDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("TestObjectReportSettingsDirectory"), TestObjectReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("HardwareConfigurationReportSettingsDirectory"), HardwareConfigurationReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("PauseReportSettingsDirectory"), PauseReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DistanceReportSettingsDirectory"), DistanceReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialNormalReportSettingsDirectory"), DifferentialNormalReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DifferentialHarmonicReportSettingsDirectory"), DifferentialHarmonicReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("OvercurrentReportSettingsDirectory"), OvercurrentReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("SequencerReportSettingsDirectory"), SequencerReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("TransducerReportSettingsDirectory"), TransducerReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("SynchronizerReportSettingsDirectory"), SynchronizerReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("MeterReportSettingsDirectory"), MeterReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VIStartingReportSettingsDirectory"), VIStartingReportSettingsDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("VCCReportSettingsDirectory"), VCCReportSettingsDirectory.GetXml()));

            // The last four elements match the last four indexer entries. The DeviceSetting
            // element has no Directory suffix because it reuses the property name.
            xmlGeneral.Add(new XElement(XName.Get("ConfigDirectory"), ConfigDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("DeviceSetting"), DeviceSetting.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("OvercurrentGrabberDirectory"), OvercurrentGrabberDirectory.GetXml()));
            xmlGeneral.Add(new XElement(XName.Get("HelpFilmsDirectory"), HelpFilmsDirectory.GetXml()));
            // A new element is built on each call and nothing keeps it, so changes made to the
            // returned tree do not flow back into the folders.
            return xmlGeneral;
        }


        /// <summary>
        /// Values are read into the folder objects that already exist; no new ones are created.
        /// References held by callers and by the indexer list stay valid, and elements missing from
        /// the input leave their folders unchanged. Errors are added to ErrorWarnings rather than
        /// thrown.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // This one string is both the expected root name and the source label passed to every
            // warning added in this method.
            string elementName = "GeneralDirectoryData";
            // The root check compares the whole XName, namespace included, so a
            // GeneralDirectoryData element in any namespace is logged as invalid. The switch below
            // uses only the local names of the children.
            try
            {
                // Only a root element named GeneralDirectoryData is read. Anything else, including
                // null, is logged as one "Invalid element" warning and nothing is changed.
                if (xElement.Name == elementName)
                {
                    // Children are walked in document order, and every node is cast to XElement. A
                    // text or comment node between the elements makes the cast throw. The catch
                    // below then logs the whole element as invalid, and the children after that
                    // node are not read. Children read before it keep their loaded values.
                    for (XElement xmlgeneral = (XElement)xElement.FirstNode; xmlgeneral != null; xmlgeneral = (XElement)xmlgeneral.NextNode)
                    {
                        // Every element name GetXml writes has a case here, so reading GetXml
                        // output back adds no Unknown element warnings. A duplicate child name is
                        // loaded into the same folder object again, after the first.
                        switch (xmlgeneral.Name.LocalName)
                        {
                            // This element name is skipped on purpose, so it produces no "Unknown
                            // element" warning. It matches no folder this class keeps.
                            case "CBTestReportSettingsDirectory":
                                // Here continue and break both move on to the next sibling,
                                // because the switch is the last statement in the loop body.
                                continue;
                            case "XRioDirectory":
                                // Each folder element wraps the folder's own XML, so its first
                                // child is handed on. If that child is missing or is not an
                                // element, the folder receives null.
                                XRioDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "RioDirectory":
                                RioDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            // Value joins all text inside the element, so an empty element gives
                            // an empty string, and any nested elements would have their text
                            // merged into the path.
                            case "XRio_Rio_LastImport":
                                // Stored as plain text rather than as a nested folder element,
                                // which matches how GetXml writes it.
                                XRio_Rio_LastImport = xmlgeneral.Value;
                                break;
                            case "HardwareConfigurationDirectory":
                                HardwareConfigurationDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "ReportDirectory":
                                ReportDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "ComtradeDirectory":
                                ComtradeDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VCCDirectory":
                                VCCDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            // Example: a child DistanceDirectory element wrapping an inner element
                            // X hands X to DistanceDirectory.LoadXml. What the folder accepts or
                            // reports is decided there, and its warnings stay in the folder's own
                            // list.
                            case "DistanceDirectory":
                                DistanceDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialNormalDirectory":
                                DifferentialNormalDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialHarmonicDirectory":
                                DifferentialHarmonicDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "OvercurrentDirectory":
                                OvercurrentDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "SequencerDirectory":
                                SequencerDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "CTDirectory":
                                CTDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "CBDirectory":
                                CBDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "CVTDirectory":
                                CVTDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "TRANSDirectory":
                                TRANSDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "CABLEDirectory":
                                CABLEDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "RTDDirectory":
                                RTDDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "TEMPLATEDirectory":
                                TEMPLATEDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "FUNCTIONDirectory":
                                FUNCTIONDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "OC_QuickDirectory":
                                OC_QuickDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "UO_VoltageDirectory":
                                UO_VoltageDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VIStartingDirectory":
                                VIStartingDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;

                            // The report-file cases use the same hand-off as the test-file folders
                            // above. A missing case would send that name to the default branch as
                            // an unknown element.
                            case "TestObjectReportFilesDirectory":
                                TestObjectReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "HardwareConfigurationReportFilesDirectory":
                                HardwareConfigurationReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "PauseReportFilesDirectory":
                                PauseReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DistanceReportFilesDirectory":
                                DistanceReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialNormalReportFilesDirectory":
                                DifferentialNormalReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialHarmonicReportFilesDirectory":
                                DifferentialHarmonicReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "OvercurrentReportFilesDirectory":
                                OvercurrentReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "SequencerReportFilesDirectory":
                                SequencerReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VIStartingReportFilesDirectory":
                                VIStartingReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VCCReportFilesDirectory":
                                VCCReportFilesDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;

                            case "ReportSettingsPackageDirectory":
                                ReportSettingsPackageDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "TestObjectReportSettingsDirectory":
                                TestObjectReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "HardwareConfigurationReportSettingsDirectory":
                                HardwareConfigurationReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "PauseReportSettingsDirectory":
                                PauseReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DistanceReportSettingsDirectory":
                                DistanceReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialNormalReportSettingsDirectory":
                                DifferentialNormalReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DifferentialHarmonicReportSettingsDirectory":
                                DifferentialHarmonicReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "OvercurrentReportSettingsDirectory":
                                OvercurrentReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "SequencerReportSettingsDirectory":
                                SequencerReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "TransducerReportSettingsDirectory":
                                TransducerReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "SynchronizerReportSettingsDirectory":
                                SynchronizerReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "MeterReportSettingsDirectory":
                                MeterReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VIStartingReportSettingsDirectory":
                                VIStartingReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "VCCReportSettingsDirectory":
                                VCCReportSettingsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;

                            // The DeviceSetting case matches the property name with no Directory
                            // suffix, as GetXml writes it. A file that used DeviceSettingDirectory
                            // would be reported as an unknown element and keep its default.
                            case "ConfigDirectory":
                                ConfigDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "DeviceSetting":
                                DeviceSetting.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "OvercurrentGrabberDirectory":
                                OvercurrentGrabberDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            case "HelpFilmsDirectory":
                                HelpFilmsDirectory.LoadXml(xmlgeneral.FirstNode as XElement);
                                break;
                            // Unknown child names are logged as warnings and loading goes on with
                            // the next sibling. Older or newer files therefore load as far as
                            // their names match.
                            default:
                                // The warning names the unknown child and its slash-separated
                                // path, and loading goes on. Example: a Foo element between two
                                // folders adds one warning with Foo as the name, and the folders
                                // after it still load.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, xmlgeneral.Name.LocalName, Utilities.GetPath(xmlgeneral, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // If a folder's LoadXml throws, control also lands here. The loop stops at that
                // child, and the warning names the root element, not the folder that failed.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion Xml


        #region Methods
        /// <summary>
        /// Clears this object's warnings and then each listed folder's own warnings. The loop stops
        /// at the first null entry, so nothing after a null is cleared.
        /// </summary>
        public void ClearErrors()
        {
            // Own warnings are cleared first. The folder loop depends on Count, which is 0 after
            // Dispose, so a disposed object clears only its own list.
            ErrorWarnings.Clear();

            int i = 0;
            // The null check guards entries of the list. With the entries the constructors build,
            // an entry is null only if its folder property was null when the list was built.
            while (i < Count && this[i] != null)
            {
                this[i].ClearErrors();
                i++;
            }
        }

        /// <summary>
        /// Returns a new list: this object's warnings first, then each folder's warnings in indexer
        /// order. The caller can change the result without affecting stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ret = new List<ErrorWarning>(this.ErrorWarnings);
            for (int i = 0; i < this.Count; i++)
            {
                // Example: with 2 warnings of its own and 1 in XRioDirectory, the result holds 3,
                // the 2 own ones first and XRio's after them, because XRio is index 0.
                ret.AddRange(this[i].GetErrors());
            }
            return ret;
        }

        /// <summary>
        /// Empties the indexer list, so Count becomes 0, and drops every folder reference. Any
        /// exception here is swallowed. After this call, member access that goes through a folder
        /// property throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The null-conditional only matters if the list was never built, and after either
                // constructor it exists. Clearing sets Count to 0, so later ClearErrors and
                // GetErrors calls touch no folder.
                lstTargetDirectories?.Clear();

                // Setting a property to null does not clear or dispose the folder object itself.
                // Any caller still holding a reference to it sees it unchanged.
                XRioDirectory = null;
                RioDirectory = null;
                HardwareConfigurationDirectory = null;
                ReportDirectory = null;
                ComtradeDirectory = null;
                VCCDirectory = null;
                DistanceDirectory = null;
                DifferentialNormalDirectory = null;
                DifferentialHarmonicDirectory = null;
                OvercurrentDirectory = null;
                SequencerDirectory = null;
                CTDirectory = null;
                CBDirectory = null;
                CVTDirectory = null;
                TRANSDirectory = null;
                CABLEDirectory = null;
                RTDDirectory = null;
                TEMPLATEDirectory = null;
                FUNCTIONDirectory = null;
                OC_QuickDirectory = null;
                UO_VoltageDirectory = null;
                VIStartingDirectory = null;

                TestObjectReportFilesDirectory = null;
                HardwareConfigurationReportFilesDirectory = null;
                PauseReportFilesDirectory = null;
                DistanceReportFilesDirectory = null;
                DifferentialNormalReportFilesDirectory = null;
                DifferentialHarmonicReportFilesDirectory = null;
                OvercurrentReportFilesDirectory = null;
                SequencerReportFilesDirectory = null;
                VIStartingReportFilesDirectory = null;
                VCCReportFilesDirectory = null;

                ReportSettingsPackageDirectory = null;
                TestObjectReportSettingsDirectory = null;
                HardwareConfigurationReportSettingsDirectory = null;
                PauseReportSettingsDirectory = null;
                DistanceReportSettingsDirectory = null;
                DifferentialNormalReportSettingsDirectory = null;
                DifferentialHarmonicReportSettingsDirectory = null;
                OvercurrentReportSettingsDirectory = null;
                SequencerReportSettingsDirectory = null;
                TransducerReportSettingsDirectory = null;
                SynchronizerReportSettingsDirectory = null;
                MeterReportSettingsDirectory = null;
                VIStartingReportSettingsDirectory = null;
                VCCReportSettingsDirectory = null;

                ConfigDirectory = null;
                DeviceSetting = null;
                OvercurrentGrabberDirectory = null;
                HelpFilmsDirectory = null;
            }
            catch { }
        }
        #endregion Methods
    }


}
