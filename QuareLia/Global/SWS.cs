/*
 * Holds the application-wide settings: a list of AMTData entries, a service flag and five settings
 * packages, reachable through a lazily created shared instance. InitialData fills in defaults,
 * GetXml writes everything under an SWS root, and LoadXml reads such a document back into the
 * existing parts, collecting problems as warnings. ClearErrors and GetErrors walk the same parts,
 * so warnings from every level are handled together. Clone and the copy constructor build a
 * separate instance through CloneFrom, and Dispose releases the parts and leaves the properties
 * null.
 */
namespace QuareLia.Global
{
    using QuareLia.DataManager;
    using QuareLia.Extra;
    using QuareLia.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class SWS : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        /// <summary>
        /// Backing field for Settings; created on first read and replaced by Reset.
        /// </summary>
        private static SWS instance;

        /// <summary>
        /// Creates the instance on first access and sets InitialDirectory to true at that moment;
        /// later reads return the same object, even after it has been disposed.
        /// </summary>
        public static SWS Settings
        {
            get
            {
                if (instance == null)
                {
                    instance = new SWS();
                    InitialDirectory = true;
                }
                return instance;
            }
        }

        /// <summary>
        /// Set to true only when Settings creates a new instance; Reset and the constructors leave
        /// it alone.
        /// </summary>
        public static bool InitialDirectory { get; set; }

        #region Constructor and Destructor

        #region Constructor

        public SWS()
        {
            InitialData();
        }
        /// <summary>
        /// Does not run InitialData; every property comes from other via CloneFrom, so other's
        /// parts must be non-null.
        /// </summary>
        public SWS(SWS other)
        {
            CloneFrom(other);
        }

        #endregion
        #region Destructor
        ~SWS()
        {
        }

        #endregion

        #endregion
        #region Public Properties

        /// <summary>
        /// Built on each read from the config folder constant, the name SWS and the SWS file
        /// extension, joined in that order.
        /// </summary>
        public string SWS_FilePath { get { return Constants.Path_Rooming_Elvotec_ConfigFiles + "" + "SWS" + Constants.SWSFileExtention; } }

        public List<AMTData> AMTDataList { get; set; }
        public bool UseService { get; set; }
        public GeneralDirectoryData GeneralDirectoryData { get; set; }
        public RoomSettings GeneralSettings { get; set; }
        public ReportSettingsPackage ReportSettingsPackage { get; set; }
        public GlobalSettingsPackage GlobalSettingsPackage { get; set; }
        public InstrumentTestObjectPackage InstrumentTestObjectPackage { get; set; }

        #endregion
        #region Interface

        #region IXmlProvider

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public object Clone()
        {
            return new SWS(this);
        }

        /// <summary>
        /// Calls Clone on each part of other, so none may be null; a part whose Clone returns a
        /// different type ends up null through the 'as' cast.
        /// </summary>
        public void CloneFrom(SWS other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            AMTDataList = Utilities.Clone(other.AMTDataList);
            GeneralDirectoryData = other.GeneralDirectoryData.Clone() as GeneralDirectoryData;
            GeneralSettings = other.GeneralSettings.Clone() as RoomSettings;
            ReportSettingsPackage = other.ReportSettingsPackage.Clone() as ReportSettingsPackage;
            GlobalSettingsPackage = other.GlobalSettingsPackage.Clone() as GlobalSettingsPackage;
            InstrumentTestObjectPackage = other.InstrumentTestObjectPackage.Clone() as InstrumentTestObjectPackage;
            UseService = other.UseService;
        }

        /// <summary>
        /// GlobalSettingsPackage is created before InstrumentTestObjectPackage because the latter
        /// starts from a clone of its sequencer global settings; the AMT list begins with one entry
        /// built from the string 'AMT'.
        /// </summary>
        public void InitialData()
        {
            ErrorWarnings = new List<ErrorWarning>();
            AMTDataList = new List<AMTData>() { new AMTData("AMT") };
            GeneralDirectoryData = new GeneralDirectoryData();
            GeneralSettings = new RoomSettings(false);
            ReportSettingsPackage = new ReportSettingsPackage();
            GlobalSettingsPackage = new GlobalSettingsPackage();
            InstrumentTestObjectPackage = new InstrumentTestObjectPackage(GlobalSettingsPackage.SequencerGlobalSettings.Clone() as GlobalSetting);
            UseService = true;
        }

        /// <summary>
        /// Appends the entry and returns its index: with the default single entry, the first added
        /// AMTData gets index 1.
        /// </summary>
        public int AddAMTData(AMTData amtData)
        {
            AMTDataList.Add(amtData);
            return AMTDataList.Count - 1;
        }

        /// <summary>
        /// AMT entries are wrapped in one AMTDataList element while each package writes its own
        /// element; LoadXml matches these by element name, so their order does not matter when
        /// reading.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("SWS"));

            result.Add(new XElement(XName.Get("AMTDataList"), AMTDataList.Select((amtData) => { return amtData.GetXml(false); })));

            result.Add(GeneralDirectoryData.GetXml(false));
            result.Add(GeneralSettings.GetXml(false));
            result.Add(ReportSettingsPackage.GetXml(false));
            result.Add(GlobalSettingsPackage.GetXml(false));
            result.Add(InstrumentTestObjectPackage.GetXml(false));
            result.Add(new XElement(XName.Get("UseService"), UseService));


            return result;
        }

        public void LoadXml(XElement xElement)
        {
            string typeName = "SWS";
            try
            {
                // A null element throws on this name check and is handled in the catch, which is
                // why the catch tests for null.
                if (xElement.Name == typeName)
                {
                    // Children are cast to XElement; a text or comment child throws to the catch,
                    // stopping the load with the parts read so far kept.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            // These names are accepted and skipped without adding a warning.
                            case "LanData":
                                break;
                            case "LanDataList":
                                break;
                            case "GeneralHardwareSettings": break;
                            case "MultimeterData": break;

                            case "AMTDataList":
                                // The list is rebuilt from the file; an empty AMTDataList element
                                // still leaves one default entry, so the list is not left empty
                                // here.
                                AMTDataList.Clear();
                                foreach (var item in element.Elements())
                                {
                                    AMTData tmp = new AMTData("AMT");
                                    tmp.LoadXml(item);
                                    AMTDataList.Add(tmp);
                                }
                                if (AMTDataList.Count == 0)
                                {
                                    AMTDataList.Add(new AMTData("AMT"));
                                }
                                break;
                            // Packages are loaded into the objects already held rather than
                            // replaced.
                            case "GeneralDirectoryData":
                                GeneralDirectoryData.LoadXml(element);
                                break;
                            case "GeneralSettings":
                                GeneralSettings.LoadXml(element);
                                break;
                            case "ReportSettingsPackage":
                                ReportSettingsPackage.LoadXml(element);
                                break;
                            case "GlobalSettingsPackage":
                                GlobalSettingsPackage.LoadXml(element);
                                break;
                            case "InstrumentTestObjectPackage":
                                InstrumentTestObjectPackage.LoadXml(element);
                                break;
                            case "UseService": UseService = Utilities.ParseBool(element, typeName, ErrorWarnings); break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element"
                                                                , typeName
                                                                , element.Name.LocalName
                                                                , Utilities.GetPath(element)
                                                                , ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                        , typeName
                                                                        , xElement == null ? "" : xElement.Name.LocalName
                                                                        , xElement == null ? "" : Utilities.GetPath(xElement)
                                                                        , ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception while loading, from this object or a part, becomes one 'Invalid
                // element' warning here.
                ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                    , typeName
                                                                    , xElement == null ? "" : xElement.Name.LocalName
                                                                    , xElement == null ? "" : Utilities.GetPath(xElement)
                                                                    , ErrorWarningTypes.Warning));
            }
        }


        /// <summary>
        /// Clears warnings here and in every AMT entry and package.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            for (int i = 0; i < AMTDataList.Count; i++)
            {
                AMTDataList[i].ClearErrors();
            }

            GeneralDirectoryData.ClearErrors();
            GeneralSettings.ClearErrors();
            ReportSettingsPackage.ClearErrors();
            GlobalSettingsPackage.ClearErrors();
            InstrumentTestObjectPackage.ClearErrors();
        }

        /// <summary>
        /// Returns a new list: this object's warnings first, then each AMT entry's in list order,
        /// then the five packages in fixed order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            for (int i = 0; i < AMTDataList.Count; i++)
            {
                errorWarnings.AddRange(AMTDataList[i].GetErrors());
            }

            errorWarnings.AddRange(GeneralDirectoryData.GetErrors());
            errorWarnings.AddRange(GeneralSettings.GetErrors());
            errorWarnings.AddRange(ReportSettingsPackage.GetErrors());
            errorWarnings.AddRange(GlobalSettingsPackage.GetErrors());
            errorWarnings.AddRange(InstrumentTestObjectPackage.GetErrors());


            return errorWarnings;
        }
        #endregion
        #endregion
        #region Methods

        /// <summary>
        /// Replaces the shared instance with a new default one; the object it is called on is
        /// unchanged and not disposed, and InitialDirectory is not touched.
        /// </summary>
        public void Reset()
        {
            instance = new SWS();
        }

        #endregion
        #region Overrides

        #region Disposable Methods

        /// <summary>
        /// Disposes each part and sets it to null; the null checks and ?. make a second call do
        /// nothing, and any exception is swallowed. If this is the shared instance, Settings keeps
        /// returning it until Reset.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (AMTDataList != null)
                {
                    Utilities.DisposeClear(AMTDataList);
                }
                AMTDataList = null;

                GeneralDirectoryData?.Dispose();
                GeneralDirectoryData = null;

                GeneralSettings?.Dispose();
                GeneralSettings = null;

                ReportSettingsPackage?.Dispose();
                ReportSettingsPackage = null;

                GlobalSettingsPackage?.Dispose();
                GlobalSettingsPackage = null;

                InstrumentTestObjectPackage?.Dispose();
                InstrumentTestObjectPackage = null;

                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
        #endregion
        #endregion
    }
}
