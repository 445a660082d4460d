/*
 * Holds the fields shared by all report entries and turns them into and out of a flat XML element
 * named Base_ReportElement, with one child element per field. Derived report elements place this
 * element inside their own XML and give it back to LoadXml when reading. Problems found while
 * loading are not thrown. They are collected in ErrorWarnings, which ClearErrors and Dispose empty
 * and GetErrors copies out. ReportSetting is kept here, but this class never writes or reads it;
 * the derived classes set it, clone it and serialize it.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The Base_ReportElement is a class for safe save Report element class object
    /// </summary>
    public abstract class Base_ReportElement : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Base_ReportElement"/> class.
        /// </summary>
        public Base_ReportElement()
        {
            // Most strings start empty, but Wiring and TestType stay null. XElement drops null
            // content, so those two are written as empty elements and come back from LoadXml as
            // empty strings rather than null.
            ID = 0;
            Test_Setting = "";

            Assessment = "";
            SignalView = "";

            Title = "";
            Comment = "";
            Status = false;

            ErrorWarnings = new List<ErrorWarning>();

            // Set to the construction time; LoadXml replaces it only when an InsertDateTime child
            // is present.
            InsertDateTime = DateTime.Now;
            Priority = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Base_ReportElement"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public Base_ReportElement(Base_ReportElement other)
        {
            // ReportSetting is not copied here; each derived copy constructor assigns its own
            // clone of the settings.
            ID = other.ID;
            Test_Setting = other.Test_Setting;
            Wiring = other.Wiring;

            Assessment = other.Assessment;
            SignalView = other.SignalView;

            Title = other.Title;
            Comment = other.Comment;
            Status = other.Status;
            TestType = other.TestType;

            InsertDateTime = other.InsertDateTime;
            Priority = other.Priority;

            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        /// <summary>
        /// LoadXml resets this to 0 before reading, so an element loaded from XML with no ID child
        /// ends up with ID 0. The report lists derive NextID from these values.
        /// </summary>
        public int ID { get; set; }

        public string Test_Setting { get; set; }

        public string Wiring { get; set; }

        public string Assessment { get; set; }

        public string SignalView { get; set; }

        public string Title { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// XElement writes this as lowercase true or false, and bool.Parse in LoadXml accepts
        /// either case.
        /// </summary>
        public bool Status { get; set; }

        public string TestType { get; set; }

        public Base_ReportSettings ReportSetting { get; set; }

        /// <summary>
        /// LoadXml appends to this list without clearing it first, so warnings from repeated loads
        /// pile up until ClearErrors runs.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public DateTime InsertDateTime { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// forReport has no effect on the output. Children are written in a fixed order, but
        /// LoadXml matches them by name, so their order does not matter when reading.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("Base_ReportElement"));

            xElement.Add(new XElement(XName.Get(nameof(ID)), ID));
            xElement.Add(new XElement(XName.Get(nameof(Test_Setting)), Test_Setting));
            xElement.Add(new XElement(XName.Get(nameof(Wiring)), Wiring));
            xElement.Add(new XElement(XName.Get(nameof(Assessment)), Assessment));
            xElement.Add(new XElement(XName.Get(nameof(SignalView)), SignalView));
            xElement.Add(new XElement(XName.Get(nameof(Title)), Title));
            xElement.Add(new XElement(XName.Get(nameof(Comment)), Comment));
            xElement.Add(new XElement(XName.Get(nameof(Status)), Status));
            xElement.Add(new XElement(XName.Get(nameof(TestType)), TestType));
            // Stored as an OLE Automation date, a day count as double; for example noon on the
            // base day 1899-12-30 is written as 0.5. ToString uses the invariant culture, so the
            // decimal separator is always a dot.
            xElement.Add(new XElement(XName.Get(nameof(InsertDateTime)), InsertDateTime.ToOADate().ToString(CultureInfo.InvariantCulture)));
            xElement.Add(new XElement(XName.Get(nameof(Priority)), Priority));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public void LoadXml(XElement xElement)
        {
            // The same name serves as the expected root name and as the source recorded in every
            // warning.
            string name = nameof(Base_ReportElement);
            try
            {
                // Any other root name adds one Invalid element warning and leaves every field
                // unchanged.
                if (xElement.Name == name)
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    // ID is the only field reset before reading; every other field keeps its
                    // current value unless a matching child replaces it.
                    ID = 0;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            // Signal_View children are accepted without effect; they produce no
                            // warning, and SignalView is loaded only from the SignalView child.
                            case "Signal_View":
                                break;
                            case nameof(ID):
                                // A non-numeric value throws here, and the catch below turns that
                                // into a single warning. Fields read earlier keep their new
                                // values, and no later children are read.
                                ID = int.Parse(currentElement.Value);
                                break;
                            case nameof(Test_Setting):
                                Test_Setting = currentElement.Value;
                                break;
                            case nameof(Assessment):
                                Assessment = currentElement.Value;
                                break;
                            case nameof(SignalView):
                                SignalView = currentElement.Value;
                                break;
                            case nameof(Title):
                                Title = currentElement.Value;
                                break;
                            case nameof(Comment):
                                Comment = currentElement.Value;
                                break;
                            case nameof(Status):
                                Status = bool.Parse(currentElement.Value);
                                break;
                            case nameof(Wiring):
                                Wiring = currentElement.Value;
                                break;
                            case nameof(TestType):
                                TestType = currentElement.Value;
                                break;
                            case nameof(InsertDateTime):
                                // Slashes and commas are turned into dots before parsing with the
                                // invariant culture, so values written with any of these separators
                                // load on every machine.
                                InsertDateTime = DateTime.FromOADate(double.Parse(currentElement.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture));
                                break;
                            case nameof(Priority):
                                Priority = int.Parse(currentElement.Value);
                                break;
                            default:
                                // The unknown child is recorded with its path, and the loop then
                                // goes on to the next sibling.
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element", name, currentElement.Name.LocalName,
                                    Utilities.GetPath(currentElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Every exception ends here, including a parse failure or a null xElement, which
                // throws on its first use at the Name check. For null input, the element name and
                // path in the warning are empty strings.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears the errors.
        /// </summary>
        public void ClearErrors()
        {
            // Also clears the errors of the attached settings, if any, so one call resets both
            // levels.
            ReportSetting?.ClearErrors();
            ErrorWarnings?.Clear();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Does the same work as ClearErrors; nothing else is released, and the instance can
            // still be used afterward.
            ReportSetting?.ClearErrors();
            ErrorWarnings?.Clear();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list holding the same ErrorWarning objects, so a caller can add or
            // remove entries without changing ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }
    }
}
