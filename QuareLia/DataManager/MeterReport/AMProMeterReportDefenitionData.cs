/*
 * Holds which sections of a meter test report are selected and converts that selection to and from
 * XML. The constructors create every section object, so the section properties start non-null. The
 * copy constructor clones the section objects and copies the two plain flags. GetXml writes the
 * base-class element first and then one wrapper element per section, and LoadXml depends on that
 * order: it hands the first child to the base class and matches the remaining children by name.
 * Load problems are recorded as ErrorWarning entries rather than thrown, and GetErrors gathers
 * them from this object and from its section objects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO.Compression;


namespace QuareLia.DataManager.MeterReport
{
    /// <summary>
    /// AMProMeterReportDefenitionData
    /// <example>
    /// AMProMeterReportDefenitionData
    /// </example>
    /// </summary>
    public class AMProMeterReportDefenitionData : ReportDefenitionData, IDisposable
    {
        /// <summary>
        /// AMProMeterReportDefenitionData
        /// </summary>
        /// <param name="title">title</param>
        public AMProMeterReportDefenitionData(string title = "") : base(title)
        {
            // Each section object is created here because _checked, GetXml, ClearErrors and
            // GetErrors use them without null checks. The two bool sections default to false.
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
        }

        /// <summary>
        /// AMProMeterReportDefenitionData
        /// </summary>
        /// <param name="other">other</param>
        public AMProMeterReportDefenitionData(AMProMeterReportDefenitionData other) : base(other)
        {
            // Section objects go through their own Clone, so the copy does not hold the same
            // instances as other. The two bool sections are plain values and are simply assigned.
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Test_Object___Meter_Parameters = other.Test_Object___Meter_Parameters;
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
        }

        /// <summary>
        /// ~AMProMeterReportDefenitionData
        /// </summary>
        ~AMProMeterReportDefenitionData()
        {
        }

        /// <summary>
        /// TagName
        /// </summary>
        public string TagName
        {
            get
            {
                // Root element name that GetXml writes and LoadXml requires. Loading an element
                // with any other name only records a warning and changes nothing.
                return "AMProMeterClass";
            }
        }

        /// <summary>
        /// ErrorWarnings
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }        
        
        /// <summary>
        /// Abstract
        /// </summary>
        public AbstractClass Abstract { get; set; }        
        
        /// <summary>
        /// Test_Object___General_Data
        /// </summary>
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }        
        
        /// <summary>
        /// Test_Object___Meter_Parameters
        /// </summary>
        public bool Test_Object___Meter_Parameters { get; set; }        
        
        /// <summary>
        /// Hardware_Configuration
        /// </summary>
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }        
        
        /// <summary>
        /// Linked_XRIO_References
        /// </summary>
        public bool Linked_XRIO_References { get; set; }        
        
        /// <summary>
        /// Test_Settings
        /// </summary>
        public Test_SettingsClass Test_Settings { get; set; }        
        
        /// <summary>
        /// Test_Results
        /// </summary>
        public Test_ResultsClass Test_Results { get; set; }        
        
        /// <summary>
        /// _checked
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when at least one section is selected. The two bool sections count
                // directly, and each section object contributes its own _checked. For example, if
                // every flag is false except that Test_Settings reports _checked as true, the
                // result is true.
                return (
                    Abstract._checked ||
                    Test_Object___General_Data._checked ||
                    Test_Object___Meter_Parameters ||
                    Hardware_Configuration._checked ||
                    Linked_XRIO_References ||
                    Test_Settings._checked ||
                    Test_Results._checked
                    );
            }
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>AMProMeterReportDefenitionData</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so section objects are cloned rather than shared
            // between the two instances.
            return new AMProMeterReportDefenitionData(this);
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="forReport">forReport</param>
        /// <returns>XElement</returns>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(this.TagName));

            // The base-class element must stay first, because LoadXml passes the first child to
            // base.LoadXml without checking its name. Putting any element before it would make
            // loading misread the document.
            xElement.Add(base.GetXml(forReport));
            // Each section's XML is wrapped in an element named after the property. LoadXml
            // unwraps it by taking the wrapper's first node.
            xElement.Add(new XElement(XName.Get("Abstract"), Abstract.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Test_Object___General_Data"), Test_Object___General_Data.GetXml(forReport)));
            // A bool written as element content becomes the text true or false, which bool.Parse
            // in LoadXml reads back.
            xElement.Add(new XElement(XName.Get("Test_Object___Meter_Parameters"), Test_Object___Meter_Parameters));
            xElement.Add(new XElement(XName.Get("Hardware_Configuration"), Hardware_Configuration.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Linked_XRIO_References"), Linked_XRIO_References));
            xElement.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml(forReport)));

            return xElement;
        }

        /// <summary>
        /// LoadXml
        /// </summary>
        /// <param name="xElement">xElement</param>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // A null element gives a null Name, which never equals TagName. So a missing
                // element is reported the same way as a wrongly named one, with an empty name and
                // path.
                if (xElement?.Name != TagName)
                {
                    this.ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        this.TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : xElement.GetPath(),
                        ErrorWarningTypes.Warning));
                    return;
                }

                // The cast assumes the first child is an element, so a leading text node makes it
                // throw. With no children, null reaches base.LoadXml and reading NextNode
                // afterwards throws. In every such case the catch records an Invalid element
                // warning.
                XElement subElement = (XElement)xElement.FirstNode;
                base.LoadXml(subElement);
                subElement = (XElement)subElement.NextNode;

                // Children after the base element are matched by local name, so their order does
                // not matter. A repeated name overwrites the earlier value, and a section that is
                // absent keeps whatever value it had before the call.
                for (; subElement != null; subElement = (XElement)subElement.NextNode)
                {
                    switch (subElement.Name.LocalName)
                    {
                        case "Abstract":
                            // The wrapper's first node is passed with as, so a wrapper that is
                            // empty or starts with text hands null to the section's LoadXml.
                            Abstract.LoadXml(subElement.FirstNode as XElement);
                            break;
                        case "Test_Object___General_Data":
                            Test_Object___General_Data.LoadXml(subElement.FirstNode as XElement);
                            break;
                        case "Test_Object___Meter_Parameters":
                            // bool.Parse accepts true or false in any letter case with surrounding
                            // white space. Any other text throws, which ends the loop in the
                            // catch; sections read before that point keep their new values.
                            Test_Object___Meter_Parameters = bool.Parse(subElement.Value);
                            break;
                        case "Hardware_Configuration":
                            Hardware_Configuration.LoadXml(subElement.FirstNode as XElement);
                            break;
                        case "Linked_XRIO_References":
                            Linked_XRIO_References = bool.Parse(subElement.Value);
                            break;
                        case "Test_Settings":
                            Test_Settings.LoadXml(subElement.FirstNode as XElement);
                            break;
                        case "Test_Results":
                            Test_Results.LoadXml(subElement.FirstNode as XElement);
                            break;
                        default:
                            // An unknown child is recorded and skipped, and the loop carries on
                            // with the next sibling. The warning carries the parent's local name
                            // together with the child's own path.
                            this.ErrorWarnings.Add(new ErrorWarning(
                                "Unknown element",
                                this.TagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : subElement.GetPath(),
                                ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                // Any exception during loading ends up here as a single warning. Values already
                // assigned before the failure are kept, so the object can be left partly loaded.
                this.ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    this.TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath(),
                    ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// ClearErrors
        /// </summary>
        public override void ClearErrors()
        {
            // Resets this object's list and each section object's list. The bool sections have no
            // error lists.
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
        }

        /// <summary>
        /// GetErrors
        /// </summary>
        /// <returns>List of ErrorWarning</returns>
        public override List<ErrorWarning> GetErrors()
        {
            // A new list is returned, so callers can add or remove entries without changing
            // ErrorWarnings. Entries come in a fixed order: this object's own first, then each
            // section object in declaration order.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Abstract.GetErrors());
            errors.AddRange(Test_Object___General_Data.GetErrors());
            errors.AddRange(Hardware_Configuration.GetErrors());
            errors.AddRange(Test_Settings.GetErrors());
            errors.AddRange(Test_Results.GetErrors());
            return errors;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Each section is disposed and set to null. After Dispose, the other members,
                // which use these properties without null checks, would throw
                // NullReferenceException. The null-conditional calls let Dispose itself run more
                // than once.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Abstract?.Dispose();
                Abstract = null;
                Test_Object___General_Data?.Dispose();
                Test_Object___General_Data = null;
                Hardware_Configuration?.Dispose();
                Hardware_Configuration = null;
                Test_Settings?.Dispose();
                Test_Settings = null;
                Test_Results?.Dispose();
                Test_Results = null;
            }
            catch
            {

            }
        }
    }
}
