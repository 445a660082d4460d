/*
 * Holds one group of protection test points, split into search points and ordinary test points,
 * together with three deviation values, a nominal position and zone, and a search state, and
 * converts all of it to and from XML. LoadXml rebuilds each point list by creating the concrete
 * point class that matches each element name, handing every new point the RioData, HardwareData
 * and GlobalSetting this object was built with. Problems found while loading are added to
 * ErrorWarnings instead of being thrown. GetErrors and ClearErrors reach down into every point and
 * deviation value. The constructor must run before LoadXml, because loading refills the lists and
 * Content objects the constructor creates.
 */
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;
using QuareLia.Interfaces;
using QuareLia.DataManager;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Acts as a container that owns its points and deviation values: ClearErrors, GetErrors and
    /// Dispose each reach through to them.
    /// </summary>
    public class TestFolkElement : IDisposable, IXmlProvider, IErrorWarningProvider
    {

        /// <summary>
        /// LoadXml appends its warnings here, and nested Complex warnings from NominalPosition are
        /// added too; the deviation Contents keep their own and surface only through GetErrors.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// LoadXml reads these three context properties at load time, so replacing one later
        /// affects only points created after the change, not the Contents built in the constructor.
        /// </summary>
        public XRioDataContainer RioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// LoadXml clears and refills this list from the SearchPoints wrapper element; it uses the
        /// same name-to-class mapping as TestPointElements.
        /// </summary>
        public List<BaseTestPointElement> SearchPoints { get; set; }
        public List<BaseTestPointElement> TestPointElements { get; set; }
        public TestState SearchState { get; set; }
        public Content DevReal { get; set; }
        public Content DevImaginary { get; set; }
        public Content DevMagnitude { get; set; }
        /// <summary>
        /// X carries the real part and Y the imaginary part, matching how LoadXml fills it from a
        /// Complex.
        /// </summary>
        public PointPair NominalPosition { get; set; }
        /// <summary>
        /// Read back with int.Parse, so text that is not an integer throws and stops the rest of
        /// LoadXml through its catch.
        /// </summary>
        public int NominalZone { get; set; }

        /// <summary>
        /// Writes children in this order: SearchPoints, TestPointElements, NominalPosition,
        /// NominalZone, DevReal, DevImaginary, DevMagnitude, State. LoadXml matches children by
        /// name, so it accepts them in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement NodeTestPoint = new XElement("TestFolkElement");

            // The wrapper names here are the exact names LoadXml switches on, so renaming one
            // breaks loading.
            NodeTestPoint.Add(Utilities.GetXml(this.SearchPoints, "SearchPoints"));
            NodeTestPoint.Add(Utilities.GetXml(this.TestPointElements, "TestPointElements"));


            // The PointPair is cast to Complex so the position is stored in the same form that
            // LoadXml reads back through Complex.LoadXml.
            NodeTestPoint.Add(new XElement("NominalPosition", ((Complex)this.NominalPosition).GetXml()));
            NodeTestPoint.Add(new XElement("NominalZone", this.NominalZone));

            NodeTestPoint.Add(new XElement("DevReal", this.DevReal.GetXml(false)));
            NodeTestPoint.Add(new XElement("DevImaginary", this.DevImaginary.GetXml(false)));
            NodeTestPoint.Add(new XElement("DevMagnitude", this.DevMagnitude.GetXml(false)));
            // An enum placed in an XElement is written as its member name, which is the text
            // Enum.Parse expects in LoadXml.
            NodeTestPoint.Add(new XElement("State", (this.SearchState)));
            return NodeTestPoint;
        }

        /// <summary>
        /// Rejects a root not named TestFolkElement with a single warning. Any exception, including
        /// a null argument failing at the name check, is caught and turned into one "Invalid
        /// element" warning; children read before the failure stay loaded and later siblings are
        /// skipped. Example: a NominalZone of "x" throws FormatException, so a State element after
        /// it is never read.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string startName = "TestFolkElement";
            try
            {
                // The string becomes an XName with no namespace, so a root in any namespace fails
                // this test.
                if (xElement.Name == startName)
                {

                    // Walks direct children only. The cast yields null for a non-element node such
                    // as a comment or text, and the loop stops there.
                    for (XElement node = (xElement.FirstNode as XElement); node != null; node = (node.NextNode as XElement))
                    {
                        // Unlike the inner switches, this one uses LocalName, so the namespace of
                        // these children is ignored.
                        switch (node.Name.LocalName)
                        {
                            case "SearchPoints":
                                {
                                    // Clearing first makes loading replace the list's contents
                                    // rather than append to earlier ones.
                                    this.SearchPoints.Clear();
                                    
                                    foreach (XElement nodeTestPoint in node.Elements())
                                    {
                                        // Name.ToString includes the namespace in braces when
                                        // there is one, so a namespaced point element falls to the
                                        // default case.
                                        switch (nodeTestPoint.Name.ToString())
                                        {

                                            case "DistanceTestPointElement":
                                                {
                                                    // Each point is created with the shared context
                                                    // before its own LoadXml runs, so the point can rely
                                                    // on it while loading.
                                                    DistanceTestPointElement newElement = new DistanceTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }
                                            case "VIStartingTestPointElement":
                                                {
                                                    VIStartingTestPointElement newElement = new VIStartingTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }
                                            // Both names create the same
                                            // DifferentialNormalTestPointElement class.
                                            case "DifferentialTestPointElement":
                                            case "DifferentialNormalTestPointElement":
                                                {
                                                    DifferentialNormalTestPointElement newElement = new DifferentialNormalTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }
                                            case "DifferentialHarmonicTestPointElement":
                                                {
                                                    DifferentialHarmonicTestPointElement newElement = new DifferentialHarmonicTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }
                                            case "OvercurrentTestPointElement":
                                                {
                                                    OvercurrentTestPointElement newElement = new OvercurrentTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }
                                            case "SynchronizerTestPointElement":
                                                {
                                                    SynchronizerTestPointElement newElement = new SynchronizerTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.SearchPoints.Add(newElement);
                                                    break;
                                                }

                                            // An unrecognised point is skipped with a warning
                                            // naming its element and path, and the remaining
                                            // siblings are still loaded.
                                            default:
                                                {
                                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", startName + "/SearchPoints", nodeTestPoint.Name.LocalName, Utilities.GetPath(nodeTestPoint), ErrorWarningTypes.Warning));
                                                    break;
                                                }

                                        }
                                    }
                                    break;
                                }
                            // Uses the same mapping as SearchPoints, including the two names that
                            // both give DifferentialNormalTestPointElement; only the order of
                            // cases differs.
                            case "TestPointElements":
                                {
                                    this.TestPointElements.Clear();
                                    
                                    foreach (XElement nodeTestPoint in node.Elements())
                                    {
                                        switch (nodeTestPoint.Name.ToString())
                                        {
                                            case "DistanceTestPointElement":
                                                {
                                                    DistanceTestPointElement newElement = new DistanceTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }
                                            case "VIStartingTestPointElement":
                                                {
                                                    VIStartingTestPointElement newElement = new VIStartingTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }
                                            case "DifferentialHarmonicTestPointElement":
                                                {
                                                    DifferentialHarmonicTestPointElement newElement = new DifferentialHarmonicTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }
                                            case "DifferentialTestPointElement":
                                            case "DifferentialNormalTestPointElement":
                                                {
                                                    DifferentialNormalTestPointElement newElement = new DifferentialNormalTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }
                                            case "OvercurrentTestPointElement":
                                                {
                                                    OvercurrentTestPointElement newElement = new OvercurrentTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }
                                            case "SynchronizerTestPointElement":
                                                {
                                                    SynchronizerTestPointElement newElement = new SynchronizerTestPointElement(this.RioData, this.HardwareData, this.GlobalSetting);
                                                    newElement.LoadXml(nodeTestPoint);
                                                    this.TestPointElements.Add(newElement);
                                                    break;
                                                }



                                            default:
                                                {
                                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", startName + "/TestPointElements", nodeTestPoint.Name.LocalName, Utilities.GetPath(nodeTestPoint), ErrorWarningTypes.Warning));
                                                    break;
                                                }
                                        }
                                    }
                                    break;
                                }
                            case "NominalPosition":
                                {
                                    // A temporary Complex reads the first child element, and any
                                    // warnings its LoadXml returns are added to this object's
                                    // list.
                                    Complex temp = new Complex(0.0, 0.0);
                                    ErrorWarnings.AddRange(temp.LoadXml(node.FirstNode as XElement));
                                    // A new PointPair replaces the old one, so any outside
                                    // reference to the previous position stays unchanged.
                                    this.NominalPosition = new PointPair();
                                    this.NominalPosition.X = temp.Real;
                                    this.NominalPosition.Y = temp.Imaginary;
                                    break;
                                }
                            case "NominalZone":
                                {
                                    // Parses with the current culture; a failure jumps to the
                                    // outer catch.
                                    NominalZone = int.Parse(node.Value);
                                    break;
                                }
                            case "DevReal":
                                {
                                    // Loads into the Content made in the constructor, so its
                                    // format settings and Tag are kept and only its stored value
                                    // changes.
                                    DevReal.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "DevImaginary":
                                {
                                    DevImaginary.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "DevMagnitude":
                                {
                                    DevMagnitude.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "State":
                                {
                                    // Enum.Parse is case-sensitive here, so a name that is not a
                                    // TestState member throws ArgumentException and ends loading
                                    // through the catch.
                                    SearchState = (TestState)Enum.Parse(typeof(TestState), node.Value);
                                    break;
                                }
                            default:
                                {
                                    // An unknown child is only reported with a warning, and the
                                    // loop moves on to the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", startName, node.Name.LocalName, Utilities.GetPath(node), ErrorWarningTypes.Warning)); break;
                                }
                        }
                    }
                }
                else
                {
                    // Reached only when the root name does not match; nothing is loaded in that
                    // case.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", startName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A single warning for the root covers any failure, without the exception's
                // details.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", startName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this object's warnings and then those of every point and all three deviation
        /// values, so a later GetErrors starts from empty.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            for (int i = 0; i < SearchPoints.Count; i++)
            {
                SearchPoints[i].ClearErrors();
            }

            for (int i = 0; i < TestPointElements.Count; i++)
            {
                TestPointElements[i].ClearErrors();
            }


            DevReal.ClearErrors();
            DevImaginary.ClearErrors();
            DevMagnitude.ClearErrors();
        }

        /// <summary>
        /// Copies ErrorWarnings into a new list, so callers can change the result without touching
        /// this object's own list. Order of results: own warnings, then search points, test points,
        /// DevReal, DevImaginary, DevMagnitude.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> retval = new List<ErrorWarning>(ErrorWarnings);

            for (int i = 0; i < SearchPoints.Count; i++)
            {
                retval.AddRange(SearchPoints[i].GetErrors());
            }
            for (int i = 0; i < TestPointElements.Count; i++)
            {
                retval.AddRange(TestPointElements[i].GetErrors());
            }

            retval.AddRange(this.DevReal.GetErrors());
            retval.AddRange(this.DevImaginary.GetErrors());
            retval.AddRange(this.DevMagnitude.GetErrors());

            return retval;
        }

        /// <summary>
        /// Creates empty lists, a zero PointPair and three deviation Contents built with identical
        /// arguments. They differ only in Tag, which tells them apart.
        /// </summary>
        public TestFolkElement(
            XRioDataContainer xRioData,
            HardwareConfiguration hardwareData,
            GlobalSetting globalSetting
            )
        {
            ErrorWarnings = new List<ErrorWarning>();
            this.RioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;


            TestPointElements = new List<BaseTestPointElement>();
            this.SearchPoints = new List<BaseTestPointElement>();


            this.NominalPosition = new PointPair();

            DevReal = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            DevReal.Tag = "DevReal";
            DevImaginary = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            DevImaginary.Tag = "DevImaginary";
            DevMagnitude = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            DevMagnitude.Tag = "DevMagnitude";
        }
        /// <summary>
        /// Starts from the basic constructor, then replaces its empty test point list with a copy
        /// of the given one.
        /// </summary>
        public TestFolkElement(
            XRioDataContainer xRioData,
            HardwareConfiguration hardwareData,
            GlobalSetting globalSetting,
            List<BaseTestPointElement> TestPointList)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The new list is separate from the caller's list, but it holds the same point
            // objects, so Dispose here also disposes the caller's points.
            this.TestPointElements = new List<BaseTestPointElement>(TestPointList);
        }
        ~TestFolkElement()
        {
        }
        /// <summary>
        /// Disposes test points, then search points, then the three Contents. An exception from any
        /// of them is swallowed and skips every disposal after it. The lists are not cleared, so
        /// calling Dispose again disposes the same objects again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                for (int i = 0; i < this.TestPointElements.Count; i++)
                {
                    this.TestPointElements[i].Dispose();
                }

                for (int i = 0; i < this.SearchPoints.Count; i++)
                {
                    this.SearchPoints[i].Dispose();
                }


                this.DevReal.Dispose();
                this.DevImaginary.Dispose();
                this.DevMagnitude.Dispose();
            }
            catch
            {
            }
        }
    }
}
