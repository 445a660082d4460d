/*
 * Models a resistance test as a tree of three parts: test-object identification and nominal
 * values, resistance measurement settings and results, and a megger test. All three are built over
 * the same XRio container, hardware configuration and global setting. Copy constructors share
 * those three context objects but clone every Content child, so a clone can be edited and disposed
 * on its own. GetXml and LoadXml round-trip the tree, and LoadXml also accepts an older flat
 * "CableTest" layout. Parse problems are recorded in ErrorWarnings lists rather than thrown;
 * GetErrors merges these lists bottom-up and ClearErrors empties the same tree.
 */
using System;
using System.Collections.Generic;

using QuareLia.Interfaces;
using System.Xml.Linq;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Top-level owner of the three child sections; it creates them, and it clones and disposes
    /// them with itself.
    /// </summary>
    public class ResistanceTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Shared context handed to every child at construction; clones point at these same objects
        /// rather than copies.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Holds only problems found by this level's LoadXml, including Cable_* values parsed here;
        /// each child keeps its own list, which GetErrors merges.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Written to XML as the enum name and read back with Enum.TryParse in LoadXml.
        /// </summary>
        public ResistanceTestTypes ResistanceTestType { get; set; }
        public Resistance_TestObject TestObject { get; set; }
        public Resistance_Resistance Resistance { get; set; }
        public MeggerTest Megger { get; set; }
        

        /// <summary>
        /// Each child receives the same three context references, so a change made through one
        /// child's shared object is visible to the others.
        /// </summary>
        public ResistanceTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting  globalSetting)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // Default when nothing is loaded; LoadXml may overwrite it from either the new or the
            // legacy element name.
            ResistanceTestType = ResistanceTestTypes.Resistance;

            ErrorWarnings = new List<ErrorWarning>();
            TestObject = new Resistance_TestObject(xRioData, hardwareData, globalSetting);
            Resistance = new Resistance_Resistance(xRioData, hardwareData, globalSetting);
            Megger = new MeggerTest(xRioData, hardwareData, globalSetting);
        }
        
        /// <summary>
        /// Chains to the main constructor, which builds fresh default children; the body then
        /// throws those away in favour of clones of the source's children.
        /// </summary>
        public ResistanceTest(ResistanceTest other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            
            // The source's recorded errors are carried into the clone through Utilities.Clone.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            ResistanceTestType = other.ResistanceTestType;
            // The default child made by the chained constructor is disposed before being replaced,
            // and the cast is needed because Clone returns object.
            TestObject.Dispose(); TestObject = (Resistance_TestObject)other.TestObject.Clone();
            Resistance.Dispose(); Resistance = (Resistance_Resistance)other.Resistance.Clone();
            Megger.Dispose(); Megger = (MeggerTest)other.Megger.Clone();
        }

        /// <summary>
        /// Returns an object typed as object, so callers cast back to ResistanceTest.
        /// </summary>
        public Object Clone()
        {
            return new ResistanceTest(this);
        }

        /// <summary>
        /// forReport is passed down, so the children are written in the format the caller asks
        /// for.
        /// </summary>
        public XElement GetXml(Boolean forReport = false)
        {
            // The root name matches mainNodeName in LoadXml, so output from here can be read back
            // by it.
            XElement myXelement = new XElement(XName.Get("ResistanceTest"));

            myXelement.Add(new XElement(XName.Get("ResistanceTestType"), ResistanceTestType));
            // Each child's own element is nested inside a wrapper of the same name, giving for
            // example <TestObject><TestObject>...</TestObject></TestObject>; LoadXml undoes this
            // by reading the wrapper's FirstNode.
            myXelement.Add(new XElement(XName.Get("TestObject"), TestObject.GetXml(forReport: forReport)));
            myXelement.Add(new XElement(XName.Get("Resistance"), Resistance.GetXml(forReport: forReport)));
            myXelement.Add(new XElement(XName.Get("Megger"), Megger.GetXml(forReport: forReport)));

            return myXelement;
        }
        /// <summary>
        /// Reads the children of the root one by one and dispatches on their names; a wrong root, a
        /// null argument or any exception adds a single "Invalid element" warning instead of
        /// propagating.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            String mainNodeName = "ResistanceTest";
            try
            {
                // The legacy root name "CableTest" is accepted here as well. A null xElement
                // throws on .Name, and the catch below records it with an empty name and path.
                if (xElement.Name == mainNodeName || xElement.Name == "CableTest")
                {
                    //Perameters
                    for (XElement xType = (XElement)xElement.FirstNode; xType != null; xType = (XElement)xType.NextNode)
                    {
                        // Each child node is cast to XElement, so a text or comment node among the
                        // children throws, and the catch records one warning and leaves the
                        // remaining children unread.
                        switch (xType.Name.LocalName)
                        {
                            // Accepted and ignored, so older files containing it raise no "Unknown
                            // element" warning.
                            case "LayoutStyle":                 break;
                                
                            // Legacy spelling of the test type. If TryParse fails, temp holds the
                            // enum's zero value, and that value is still assigned, so an
                            // unreadable name replaces the current type rather than keeping it.
                            case "CableTestType":               { ResistanceTestTypes temp; Enum.TryParse(xType.Value, out temp);   ResistanceTestType = temp; } break;
                            case "ResistanceTestType":          { ResistanceTestTypes temp; Enum.TryParse(xType.Value, out temp);   ResistanceTestType = temp; } break;
                            
                            // The child is given the inner element, not the wrapper. If the
                            // wrapper's first node is not an element, null is passed, and the
                            // child's LoadXml records its own "Invalid element".
                            case "TestObject":          TestObject.LoadXml((xType.FirstNode as XElement));      break;
                            case "Resistance":         Resistance.LoadXml((xType.FirstNode as XElement));     break;
                            case "Megger":        Megger.LoadXml((xType.FirstNode as XElement));    break;

                            // Legacy flat values go straight into the children's Content values.
                            // ParseDouble is handed this level's list and the name
                            // "ResistanceTest", so anything it records appears here rather than
                            // under the child.
                            case "Cable_ResistanceNom":         TestObject.ResistanceNom.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                            case "Cable_ResistanceDevpluse":    TestObject.ResistanceDevpluse.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                            case "Cable_ResistanceDevMiun":     TestObject.ResistanceDevMiun.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                            case "Cable_ITest":                 Resistance.ITest.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                            case "Cable_StateTime":             Resistance.StateTime.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                            case "Cable_ResistanceAct":         Resistance.ResistanceAct.Value = QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings); break;
                
                            // An unrecognised name is only a warning; the loop goes on with the
                            // next sibling.
                            default:                                                                                            
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNodeName, xType.Name.LocalName, QuareLia.Utilities.GetPath(xType), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                }
                else
                {
                    // The root name matched neither accepted name, so no child is read and the
                    // current values stay as they were.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }

            }
            catch
            {
                // Values already assigned before the exception are kept, so a failed load can
                // leave a mix of loaded and earlier values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this level's list and then each child's list, so a following GetErrors starts
        /// from an empty result. This must not be called after Dispose, because the children are
        /// null by then.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            TestObject.ClearErrors();
            Resistance.ClearErrors();
            Megger.ClearErrors();
        }
        /// <summary>
        /// This gathers this object's own list plus each child's GetErrors result, so errors held
        /// inside their Content members are included here.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // A new list is built, so the caller can change the result without touching
            // ErrorWarnings. The order is this level's entries, then TestObject, Resistance and
            // Megger. After Dispose, ErrorWarnings is null and this constructor throws.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);

            result.AddRange(TestObject.GetErrors());
            result.AddRange(Resistance.GetErrors());
            result.AddRange(Megger.GetErrors());

            return result;
        }

        /// <summary>
        /// Releases the children and drops every reference. A second call hits a null child and
        /// throws inside the try; the empty catch swallows this, so repeated disposal has no
        /// visible effect.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear(); ErrorWarnings = null;

                // Each child is disposed before its reference is dropped, so its Content members
                // are released too.
                TestObject.Dispose(); TestObject = null;
                Resistance.Dispose(); Resistance = null;
                Megger.Dispose(); Megger = null;

                HardwareData = null; XRioData = null;
                GlobalSetting = null;
            }
            catch{ }
        }
        
        /// <summary>
        /// Holds who and what was tested, the nominal resistance with its plus and minus tolerance,
        /// correction, temperature and averaging settings, and who tested and approved it.
        /// </summary>
        public class Resistance_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public Content Company { get; set; }
            public Content Country { get; set; }
            public Content Station { get; set; }
            
            public Content Manufacturer { get; set; }
            public Content Type { get; set; }
            public Content SerialNumber { get; set; }
            public Content NameOfDivece { get; set; }

            public Content ResistanceNom { get; set; }
            public Content ResistanceDevpluse { get; set; }
            public Content ResistanceDevMiun { get; set; }

            public Content CorrectionFactor { get; set; }

            public Content AmbeddedTemp { get; set; }
            public Content AveragingRMS { get; set; }

            public Content TestedBy { get; set; }
            public Content ApprovedBy { get; set; }

            /// <summary>
            /// Backing field for TestDateTime, so the setter can adjust the stored value.
            /// </summary>
            DateTime testDateTime;
            public DateTime TestDateTime
            {
                get { return testDateTime; }
                // A value whose time of day is exactly 00:00:00, such as one from DateTime.Today,
                // keeps its date but takes the current clock time. Any other value is stored
                // unchanged.
                set
                {
                    testDateTime = value;
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }

            /// <summary>
            /// Text fields start from an empty string, and numeric fields are built with a format
            /// type and their own numeric arguments. All of them are tied to the same XRio
            /// container.
            /// </summary>
            public Resistance_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;

                Company = new Content("", XRioData);
                Country = new Content("", XRioData);
                Station = new Content("", XRioData);

                Manufacturer = new Content("", XRioData);
                Type = new Content("", XRioData);
                SerialNumber = new Content("", XRioData);

                ResistanceNom = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.07, 1E016, -1E016);
                ResistanceDevpluse = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.005, 1E016, -1E016);
                ResistanceDevMiun = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.005, 1E016, -1E016);

                TestedBy = new Content("", XRioData);
                ApprovedBy = new Content("", XRioData);
                NameOfDivece = new Content("", XRioData);

                CorrectionFactor = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, 1E016, 0.001);

                AmbeddedTemp = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20.0, 1E016, -1E016);
                AveragingRMS = new Content(GlobalSetting, FormatTypes.NoUnit_Integer, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, 1E016, 1.0);

                // Goes through the setter, so the midnight adjustment also applies here.
                TestDateTime = DateTime.Now;
            }
            /// <summary>
            /// Unlike the outer copy constructor, this does not chain to the main constructor, so
            /// each member starts null and is then filled from the source.
            /// </summary>
            public Resistance_TestObject(Resistance_TestObject other)
            {
                // The source's error list is carried over through Utilities.Clone.
                ErrorWarnings?.Clear(); ErrorWarnings = QuareLia.Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;

                // Each Content is cloned, so later edits to the clone's fields do not reach the
                // source's Content objects.
                Company?.Dispose(); Company = other.Company.Clone();

                Country?.Dispose(); Country = other.Country.Clone();
                Station?.Dispose(); Station = other.Station.Clone();

                Manufacturer?.Dispose(); Manufacturer = other.Manufacturer.Clone();
                Type?.Dispose(); Type = other.Type.Clone();
                SerialNumber?.Dispose(); SerialNumber = other.SerialNumber.Clone();

                ResistanceNom?.Dispose(); ResistanceNom = other.ResistanceNom.Clone();
                ResistanceDevpluse?.Dispose(); ResistanceDevpluse = other.ResistanceDevpluse.Clone();
                ResistanceDevMiun?.Dispose(); ResistanceDevMiun = other.ResistanceDevMiun.Clone();

                TestedBy?.Dispose(); TestedBy = other.TestedBy.Clone();
                ApprovedBy?.Dispose(); ApprovedBy = other.ApprovedBy.Clone();
                NameOfDivece?.Dispose(); NameOfDivece = other.NameOfDivece.Clone();

                CorrectionFactor?.Dispose(); CorrectionFactor = other.CorrectionFactor.Clone();

                AmbeddedTemp?.Dispose(); AmbeddedTemp = other.AmbeddedTemp.Clone();
                AveragingRMS?.Dispose(); AveragingRMS = other.AveragingRMS.Clone();

                // Assigned through the setter; a source value that is not exactly midnight is
                // copied unchanged.
                TestDateTime = other.TestDateTime;
            }

            /// <summary>
            /// Each call uses ?., so this does nothing rather than throwing once Dispose has nulled
            /// the members.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();

                Company?.ClearErrors();

                Country?.ClearErrors();
                Station?.ClearErrors();

                Manufacturer?.ClearErrors();
                Type?.ClearErrors();
                SerialNumber?.ClearErrors();

                ResistanceNom?.ClearErrors();
                ResistanceDevpluse?.ClearErrors();
                ResistanceDevMiun?.ClearErrors();

                TestedBy?.ClearErrors();
                ApprovedBy?.ClearErrors();
                NameOfDivece?.ClearErrors();

                CorrectionFactor?.ClearErrors();

                AmbeddedTemp?.ClearErrors();
                AveragingRMS?.ClearErrors();
            }
            /// <summary>
            /// Delegates to the copy constructor, which gives the clone its own Content members but
            /// the same shared context.
            /// </summary>
            public Object Clone()
            {
                return new Resistance_TestObject(this);
            }
            /// <summary>
            /// The shared context is only dereferenced here, never disposed, because the parent and
            /// its sibling children still use the same objects.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    XRioData = null; HardwareData = null;
                    GlobalSetting = null;

                    ErrorWarnings?.Clear(); ErrorWarnings = null;

                    Company?.Dispose(); Company = null;

                    Country?.Dispose(); Country = null;
                    Station?.Dispose(); Station = null;

                    Manufacturer?.Dispose(); Manufacturer = null;
                    Type?.Dispose(); Type = null;
                    SerialNumber?.Dispose(); SerialNumber = null;

                    ResistanceNom?.Dispose(); ResistanceNom = null;
                    ResistanceDevpluse?.Dispose(); ResistanceDevpluse = null;
                    ResistanceDevMiun?.Dispose(); ResistanceDevMiun = null;

                    TestedBy?.Dispose(); TestedBy = null;
                    ApprovedBy?.Dispose(); ApprovedBy = null;
                    NameOfDivece?.Dispose(); NameOfDivece = null;

                    CorrectionFactor?.Dispose(); CorrectionFactor = null;

                    AmbeddedTemp?.Dispose(); AmbeddedTemp = null;
                    AveragingRMS?.Dispose(); AveragingRMS = null;
                }
                catch { }
            }
            /// <summary>
            /// Not null-safe, unlike ClearErrors, so this must not be called after Dispose.
            /// TestDateTime is a plain DateTime and adds no entries.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);

                result.AddRange(Company.GetErrors());

                result.AddRange(Country.GetErrors());
                result.AddRange(Station.GetErrors());

                result.AddRange(Manufacturer.GetErrors());
                result.AddRange(Type.GetErrors());
                result.AddRange(SerialNumber.GetErrors());

                result.AddRange(ResistanceNom.GetErrors());
                result.AddRange(ResistanceDevpluse.GetErrors());
                result.AddRange(ResistanceDevMiun.GetErrors());

                result.AddRange(TestedBy.GetErrors());
                result.AddRange(ApprovedBy.GetErrors());
                result.AddRange(NameOfDivece.GetErrors());

                result.AddRange(CorrectionFactor.GetErrors());

                result.AddRange(AmbeddedTemp.GetErrors());
                result.AddRange(AveragingRMS.GetErrors());

                return result;
            }
            /// <summary>
            /// Element order differs from the field order, with ApprovedBy and TestedBy last. This
            /// is harmless because LoadXml matches elements by name, not position.
            /// </summary>
            public XElement GetXml(Boolean forReport = false)
            {
                XElement myXelement = new XElement(XName.Get("TestObject"));

                myXelement.Add(new XElement(XName.Get("Company"), Company.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("Country"), Country.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("Station"), Station.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("Manufacturer"), Manufacturer.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("Type"), Type.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("SerialNumber"), SerialNumber.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("ResistanceNom"), ResistanceNom.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("ResistanceDevpluse"), ResistanceDevpluse.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("ResistanceDevMiun"), ResistanceDevMiun.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("NameOfDivece"), NameOfDivece.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("CorrectionFactor"), CorrectionFactor.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("AmbeddedTemp"), AmbeddedTemp.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("AveragingRMS"), AveragingRMS.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("ApprovedBy"), ApprovedBy.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("TestedBy"), TestedBy.GetXml(forReport)));
                // Stored as an OLE Automation date: a double whose whole part counts days and
                // whose fraction is the time of day. For example, 18:00 gives a fraction of 0.75.
                myXelement.Add(new XElement(XName.Get("TestDateTime"), TestDateTime.ToOADate()));

                return myXelement;
            }
            /// <summary>
            /// Unlike the outer LoadXml, each property element is passed whole to its Content's
            /// LoadXmlParse, with no wrapper to unwrap.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                String mainNodeName = "TestObject";
                try
                {
                    if (xElement.Name == mainNodeName)
                    {
                        //Perameters
                        for (XElement xType = (XElement)xElement.FirstNode; xType != null; xType = (XElement)xType.NextNode)
                        {
                            switch (xType.Name.LocalName)
                            {
                                // Older elements that this class no longer holds are skipped
                                // silently, so they raise no "Unknown element" warning.
                                case "Feeder_Bay": break;
                                case "Material": break;
                                case "SampleNo": break;
                                case "Size": break;

                                case "length": break;

                                case "Company": Company.LoadXmlParse(xType); break;

                                case "Country": Country.LoadXmlParse(xType); break;
                                case "Station": Station.LoadXmlParse(xType); break;

                                case "Manufacturer": Manufacturer.LoadXmlParse(xType); break;
                                case "Type": Type.LoadXmlParse(xType); break;
                                case "SerialNumber": SerialNumber.LoadXmlParse(xType); break;

                                case "ResistanceNom": ResistanceNom.LoadXmlParse(xType); break;
                                case "ResistanceDevpluse": ResistanceDevpluse.LoadXmlParse(xType); break;
                                case "ResistanceDevMiun": ResistanceDevMiun.LoadXmlParse(xType); break;

                                case "NameOfDivece": NameOfDivece.LoadXmlParse(xType); break;

                                case "CorrectionFactor": CorrectionFactor.LoadXmlParse(xType); break;

                                case "AmbeddedTemp": AmbeddedTemp.LoadXmlParse(xType); break;
                                case "AveragingRMS": AveragingRMS.LoadXmlParse(xType); break;

                                case "ApprovedBy": ApprovedBy.LoadXmlParse(xType); break;
                                case "TestedBy": TestedBy.LoadXmlParse(xType); break;
                                // The text "0" means "now". Any other text is parsed as an OLE
                                // Automation date; a whole number has no time part, so the setter
                                // then fills in the current time of day.
                                case "TestDateTime": TestDateTime = xType.Value == "0" ? DateTime.Now : DateTime.FromOADate(QuareLia.Utilities.ParseDouble(xType, mainNodeName, ErrorWarnings)); break;

                                default:
                                    // An unrecognised child adds a warning, and reading continues
                                    // with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNodeName, xType.Name.LocalName, QuareLia.Utilities.GetPath(xType), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }

                    }
                    else
                    {
                        // The element given is not "TestObject", so nothing is loaded and the
                        // current values stay.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }

                }
                catch
                {
                    // Also reached for a null argument, which is why the name and path fall back
                    // to empty strings.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
        }
        /// <summary>
        /// Holds the test-current and state-time settings and the measured resistance, current and
        /// voltage. It also holds the hardware wiring, the binary input target and type, and the
        /// measurement model.
        /// </summary>
        public class Resistance_Resistance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public Content ITest { get; set; }
            public Content Iinj { get; set; }
            public Content Vmeas { get; set; }

            public Content StateTime { get; set; }

            public Content ResistanceAct { get; set; }

            /// <summary>
            /// Enum-valued settings are stored by value, so the copy constructor copies them
            /// directly and Dispose leaves them untouched.
            /// </summary>
            public Wiring Wiring { get; set; }

            public BinTarget BinTarget { get; set; }
            public BinTypes BinType { get; set; }

            public ResistanceModel Model { get; set; }
            /// <summary>
            /// Serialised as a boolean and read back through Utilities.ParseBool.
            /// </summary>
            public Boolean DontChangeHardwareSettings { get; set; }

            public Resistance_Resistance(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;

                // ITest and StateTime are settings with non-zero starting arguments. The three
                // Contents below them start from zero and pass an extra true argument.
                ITest = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, 128, -1E016);
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, 1E016, 0.001);

                ResistanceAct = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 1E016, -1E016, true);
                Iinj = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 1E016, -1E016, true);
                Vmeas = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 1E016, -1E016, true);

                // Default hardware and model choices used until LoadXml or the caller replaces
                // them.
                Wiring = Wiring._0_6x32A_100VA;
                BinTarget = BinTarget.Binary0;
                BinType = BinTypes.Wet30v;
                
                Model = ResistanceModel.OnePhase;
                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// Like the test-object copy constructor, this does not chain, so each Content starts
            /// null before being cloned from the source.
            /// </summary>
            public Resistance_Resistance(Resistance_Resistance other)
            {
                ErrorWarnings?.Clear(); ErrorWarnings = QuareLia.Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;

                ITest?.Dispose(); ITest = other.ITest.Clone();
                StateTime?.Dispose(); StateTime = other.StateTime.Clone();
                ResistanceAct?.Dispose(); ResistanceAct = other.ResistanceAct.Clone();
                Iinj?.Dispose(); Iinj = other.Iinj.Clone();
                Vmeas?.Dispose(); Vmeas = other.Vmeas.Clone();

                // Enums and the boolean are value types, so assignment gives the clone its own
                // independent copy.
                Wiring = other.Wiring;
                BinTarget = other.BinTarget;
                BinType = other.BinType;

                Model = other.Model;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// Null-safe, so calling it after Dispose does nothing.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                ITest?.ClearErrors();
                StateTime?.ClearErrors();
                ResistanceAct?.ClearErrors();
                Iinj?.ClearErrors();
                Vmeas?.ClearErrors();
            }
            public Object Clone()
            {
                return new Resistance_Resistance(this);
            }
            /// <summary>
            /// Only reference-type members are nulled; the enum and boolean settings keep their
            /// values after disposal.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    XRioData = null; HardwareData = null;
                    GlobalSetting = null;

                    ErrorWarnings?.Clear(); ErrorWarnings = null;
                    ITest?.Dispose(); ITest = null;
                    StateTime?.Dispose(); StateTime = null;
                    ResistanceAct?.Dispose(); ResistanceAct = null;
                    Iinj?.Dispose(); Iinj = null;
                    Vmeas?.Dispose(); Vmeas = null;

                }
                catch { }
            }

            /// <summary>
            /// Order is this level's list followed by ITest, StateTime, ResistanceAct, Iinj and
            /// Vmeas. This throws if called after Dispose, because the members are null by then.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);

                result.AddRange(ITest.GetErrors());

                result.AddRange(StateTime.GetErrors());

                result.AddRange(ResistanceAct.GetErrors());
                result.AddRange(Iinj.GetErrors());
                result.AddRange(Vmeas.GetErrors());

                return result;
            }
            /// <summary>
            /// Content members are written through their own GetXml. Enums are written as their
            /// names and the boolean as "true" or "false", which are the forms read back by
            /// Enum.Parse and ParseBool in LoadXml.
            /// </summary>
            public XElement GetXml(Boolean forReport = false)
            {
                XElement myXelement = new XElement(XName.Get("Resistance"));

                myXelement.Add(new XElement(XName.Get("ITest"), ITest.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("ResistanceAct"), ResistanceAct.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("Iinj"), Iinj.GetXml(forReport)));
                myXelement.Add(new XElement(XName.Get("Vmeas"), Vmeas.GetXml(forReport)));

                myXelement.Add(new XElement(XName.Get("Wiring"), Wiring));

                myXelement.Add(new XElement(XName.Get("BinTarget"), BinTarget));
                myXelement.Add(new XElement(XName.Get("BinType"), BinType));

                myXelement.Add(new XElement(XName.Get("Model"), Model));
                myXelement.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));

                return myXelement;
            }
            /// <summary>
            /// Element names must match those written by GetXml; any other name produces an
            /// "Unknown element" warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                String mainNodeName = "Resistance";
                try
                {
                    if (xElement.Name == mainNodeName)
                    {
                        //Perameters
                        for (XElement xType = (XElement)xElement.FirstNode; xType != null; xType = (XElement)xType.NextNode)
                        {
                            switch (xType.Name.LocalName)
                            {
                                case "ITest":           ITest.LoadXmlParse(xType);           break;
                                case "StateTime":       StateTime.LoadXmlParse(xType);       break;

                                case "ResistanceAct":   ResistanceAct.LoadXmlParse(xType);  break;
                                case "Iinj":            Iinj.LoadXmlParse(xType);           break;
                                case "Vmeas":           Vmeas.LoadXmlParse(xType);          break;

                                // Enum.Parse throws on a name it does not know. The catch then
                                // records one "Invalid element" for the whole Resistance node, and
                                // the remaining siblings are not read, unlike the TryParse used at
                                // the outer level.
                                case "Wiring":          Wiring = (Wiring)Enum.Parse(typeof(Wiring), xType.Value); break;

                                case "BinTarget":       BinTarget = (BinTarget)Enum.Parse(typeof(BinTarget), xType.Value); break;
                                case "BinType":         BinType = (BinTypes)Enum.Parse(typeof(BinTypes), xType.Value); break;

                                case "Model":           Model = (ResistanceModel)Enum.Parse(typeof(ResistanceModel), xType.Value); break;
                                // Parse problems are handed to this level's list under the name
                                // "Resistance".
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = QuareLia.Utilities.ParseBool(xType, mainNodeName, ErrorWarnings); break;
                

                                default:
                                    // Unknown names do not stop the loop, so valid siblings after
                                    // them are still loaded.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNodeName, xType.Name.LocalName, QuareLia.Utilities.GetPath(xType), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }

                    }
                    else
                    {
                        // The element given is not "Resistance", for example a wrapper passed
                        // without being unwrapped, so nothing is loaded.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }

                }
                catch
                {
                    // Values assigned before the failing element are kept, so a partial load is
                    // possible.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
        }
    }
}
