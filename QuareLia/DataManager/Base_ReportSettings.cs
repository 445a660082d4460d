/*
 * Holds on/off choices for which report sections to include. An abstract set of seven shared flags
 * sits beneath four derived sets, and each derived set adds its own flags, all starting true. Each
 * derived GetXml writes an element named after its type, with the shared flags nested first as a
 * Base_ReportSettings child and its own flags after. Each derived LoadXml walks the children by
 * name, passes the nested Base_ReportSettings child to the base LoadXml, and parses its own flags.
 * Problems are added as warnings to the one ErrorWarnings list, and loading never clears that
 * list.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Adds a Cursor_Data flag to the shared ones. Unlike the other derived sets, its LoadXml also
    /// reads the shared flags when they sit directly under its own element instead of inside a
    /// nested Base_ReportSettings child.
    /// </summary>
    public class TestTemplatesReportSettings : Base_ReportSettings, System.ICloneable
    {
        /// <summary>
        /// The base constructor has already set all seven shared flags to true, so a new instance
        /// starts with all eight flags on.
        /// </summary>
        public TestTemplatesReportSettings() : base()
        {
            Cursor_Data = true;
        }

        /// <summary>
        /// The base copy constructor copies the shared flags and the warning list; only this
        /// class's own flag is copied here.
        /// </summary>
        public TestTemplatesReportSettings(TestTemplatesReportSettings other) : base(other)
        {
            Cursor_Data = other.Cursor_Data;
        }

        public bool Cursor_Data { get; set; }

        /// <summary>
        /// True when any flag is on. For example, all seven shared flags false and Cursor_Data true
        /// gives true; it is false only when all eight are false.
        /// </summary>
        public override bool IsChecked
        {
            get { return base.IsChecked || Cursor_Data; }
        }
        
        /// <summary>
        /// Declared new, so it hides the base GetXml rather than overriding it. A call through a
        /// Base_ReportSettings reference runs the base method, which writes only the shared flags
        /// and no Cursor_Data. The forReport argument is not used.
        /// </summary>
        public new XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("TestTemplatesReportSettings"));
            // The shared flags go in as a nested Base_ReportSettings child, which LoadXml
            // recognises by that name and hands to the base LoadXml.
            xe.Add(base.GetXml());
            // XElement writes a bool as "true" or "false", which bool.Parse in LoadXml reads back.
            xe.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            return xe;
        }

        /// <summary>
        /// Also hides the base method rather than overriding it. A flag whose child is missing
        /// keeps its current value, so loading into a new instance leaves it true.
        /// </summary>
        public new void LoadXml(XElement xElement)
        {
            string element = "TestTemplatesReportSettings";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    // An empty element gives a null first node, and the loop does not run. A first
                    // child that is text or a comment, not an element, makes this cast throw, and
                    // control goes to the catch.
                    var xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            // This is the nested layout that GetXml writes. The base LoadXml adds
                            // its warnings to the same ErrorWarnings list.
                            case "Base_ReportSettings":
                                base.LoadXml(xelement);
                                break;
                            case "Cursor_Data":
                                // bool.Parse accepts "true" or "false" in any letter case. Any
                                // other text throws, which ends the walk in the catch, and the
                                // flags already parsed keep their new values.
                                Cursor_Data = bool.Parse(xelement.Value);
                                break;
                            // Shared flags written flat under this element, not nested, are
                            // accepted here too and set the same base properties.
                            case "Test_Setting":
                                Test_Setting = bool.Parse(xelement.Value);
                                break;
                            case "Wiring":
                                Wiring = bool.Parse(xelement.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(xelement.Value);
                                break;
                            case "Assessment":
                                Assessment = bool.Parse(xelement.Value);
                                break;
                            case "Title":
                                Title = bool.Parse(xelement.Value);
                                break;
                            case "Comment":
                                Comment = bool.Parse(xelement.Value);
                                break;
                            case "Status":
                                Status = bool.Parse(xelement.Value);
                                break;
                            // An unknown child is logged as a warning and skipped, and reading
                            // goes on with the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));

                                break;
                        }
                        // NextNode returns nodes of any kind, so the same cast rule applies to
                        // siblings. After the last child it returns null, which ends the loop.
                        xelement = (XElement)xelement.NextNode;
                    }



                }
                else
                {
                    // The root name does not match, so nothing is read and one warning is added.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception from a cast or a parse adds a single "Invalid element" warning for
                // the whole element, and the children after it are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Builds a new copy through the copy constructor. Because the class lists ICloneable,
        /// ICloneable.Clone maps to this method.
        /// </summary>
        public new object Clone()
        {
            return new TestTemplatesReportSettings(this);
        }
    }

    /// <summary>
    /// Adds TableOfPoint and Lissajous flags. Its LoadXml reads an ExitationReportSettings root and
    /// a CTExitationReportSettings root the same way.
    /// </summary>
    public class ExitationReportSettings : Base_ReportSettings, System.ICloneable
    {
        /// <summary>
        /// Both extra flags start true, on top of the shared defaults.
        /// </summary>
        public ExitationReportSettings() : base()
        {
            TableOfPoint = true;
            Lissajous = true;
        }
        
        public ExitationReportSettings(ExitationReportSettings other) : base(other)
        {
            TableOfPoint = other.TableOfPoint;
            Lissajous = other.Lissajous;
        }

        public bool TableOfPoint { get; set; }

        public bool Lissajous { get; set; }

        /// <summary>
        /// For example, all shared flags false, TableOfPoint false and Lissajous true gives true.
        /// </summary>
        public override bool IsChecked
        {
            get { return base.IsChecked || TableOfPoint || Lissajous; }
        }

        /// <summary>
        /// The root is always written as ExitationReportSettings, even when the data was loaded
        /// from the alternate root name.
        /// </summary>
        public new XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("ExitationReportSettings"));
            xe.Add(base.GetXml());
            xe.Add(new XElement(XName.Get("TableOfPoint"), TableOfPoint));
            xe.Add(new XElement(XName.Get("Lissajous"), Lissajous));
            return xe;
        }

        public new void LoadXml(XElement xElement)
        {
            string element = "ExitationReportSettings";
            try
            {
                // The alternate root name follows the same child rules, and its warnings still
                // name ExitationReportSettings as the element.
                if ((xElement.Name == XName.Get(element)) || (xElement.Name == XName.Get("CTExitationReportSettings")))
                {
                    var xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            // Shared flags placed flat under this element are not matched here, so
                            // they become unknown-element warnings.
                            case "Base_ReportSettings":
                                base.LoadXml(xelement);
                                break;
                            case "TableOfPoint":
                                TableOfPoint = bool.Parse(xelement.Value);
                                break;
                            case "Lissajous":
                                Lissajous = bool.Parse(xelement.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));

                                break;
                        }
                        xelement = (XElement)xelement.NextNode;
                    }



                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public new object Clone()
        {
            return new ExitationReportSettings(this);
        }
    }

    /// <summary>
    /// Adds Sequence and Cursor_Data flags. The shared flags are read only from inside the nested
    /// Base_ReportSettings child.
    /// </summary>
    public class CBTimingReportSettings : Base_ReportSettings, System.ICloneable
    {
        public CBTimingReportSettings() : base()
        {
            Sequence = true;
            Cursor_Data = true;
        }

        public CBTimingReportSettings(CBTimingReportSettings other) : base(other)
        {
            Sequence = other.Sequence;
            Cursor_Data = other.Cursor_Data;
        }

        public bool Sequence { get; set; }

        public bool Cursor_Data { get; set; }

        /// <summary>
        /// For example, Sequence false and Cursor_Data true gives true even when all shared flags
        /// are false.
        /// </summary>
        public override bool IsChecked
        {
            get { return base.IsChecked || Sequence || Cursor_Data; }
        }

        public new XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("CBTimingReportSettings"));
            xe.Add(base.GetXml());
            // LoadXml matches children by name, so the order written here does not need to match
            // the order in the input.
            xe.Add(new XElement(XName.Get("Sequence"), Sequence));
            xe.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            return xe;
        }

        /// <summary>
        /// Shared flags written flat under this element are reported as unknown here, unlike in
        /// TestTemplatesReportSettings.
        /// </summary>
        public new void LoadXml(XElement xElement)
        {
            string element = "CBTimingReportSettings";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    var xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            case "Base_ReportSettings":
                                base.LoadXml(xelement);
                                break;
                            case "Sequence":
                                Sequence = bool.Parse(xelement.Value);
                                break;
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse(xelement.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));

                                break;
                        }
                        xelement = (XElement)xelement.NextNode;
                    }



                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public new object Clone()
        {
            return new CBTimingReportSettings(this);
        }
    }

    /// <summary>
    /// Adds Test_Plan, Table_View, Detail_View and Cursor_Data flags, all starting true.
    /// </summary>
    public class UV_VoltageReportSettings : Base_ReportSettings, System.ICloneable
    {
        public UV_VoltageReportSettings() : base()
        {
            Test_Plan = true;
            Table_View = true;
            Detail_View = true;
            Cursor_Data = true;
        }

        public UV_VoltageReportSettings(UV_VoltageReportSettings other) : base(other)
        {
            Test_Plan = other.Test_Plan;
            Table_View = other.Table_View;
            Detail_View = other.Detail_View;
            Cursor_Data = other.Cursor_Data;
        }

        public bool Test_Plan { get; set; }

        public bool Table_View { get; set; }

        public bool Detail_View { get; set; }

        public bool Cursor_Data { get; set; }

        /// <summary>
        /// False only when all eleven flags are false. One true flag, for example Detail_View,
        /// makes the result true.
        /// </summary>
        public override bool IsChecked
        {
            get { return base.IsChecked || Test_Plan || Table_View || Detail_View || Cursor_Data; }
        }

        public new XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("UV_VoltageReportSettings"));
            xe.Add(base.GetXml());
            xe.Add(new XElement(XName.Get("Test_Plan"), Test_Plan));
            xe.Add(new XElement(XName.Get("Table_View"), Table_View));
            xe.Add(new XElement(XName.Get("Detail_View"), Detail_View));
            xe.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            return xe;
        }

        /// <summary>
        /// A bad value stops the walk at that child. For example, if Detail_View fails after
        /// Test_Plan and Table_View were read, those two keep their loaded values and Cursor_Data
        /// keeps its current one.
        /// </summary>
        public new void LoadXml(XElement xElement)
        {
            string element = "UV_VoltageReportSettings";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    var xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            case "Base_ReportSettings":
                                base.LoadXml(xelement);
                                break;
                            case "Test_Plan":
                                Test_Plan = bool.Parse(xelement.Value);
                                break;
                            case "Table_View":
                                Table_View = bool.Parse(xelement.Value);
                                break;
                            case "Detail_View":
                                Detail_View = bool.Parse(xelement.Value);
                                break;
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse(xelement.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));

                                break;
                        }
                        xelement = (XElement)xelement.NextNode;
                    }



                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public new object Clone()
        {
            return new UV_VoltageReportSettings(this);
        }
    }

    /// <summary>
    /// The shared part: seven flags, an IsChecked summary, and the ErrorWarnings list that every
    /// LoadXml in the hierarchy adds to. It is abstract, so it exists only as the base of the
    /// derived sets.
    /// </summary>
    public abstract class Base_ReportSettings : IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// All seven flags default to true and the warning list starts empty, so a fresh object
        /// reports IsChecked as true.
        /// </summary>
        public Base_ReportSettings()
        {
            Test_Setting = true;
            Wiring = true;
            Signal_View = true;
            Assessment = true;
            Title = true;
            Comment = true;
            Status = true;
            ErrorWarnings = new List<ErrorWarning>();

        }

        /// <summary>
        /// Runs the default constructor first. The flags are then overwritten from the source, and
        /// the new empty list is replaced by Utilities.Clone of the source's warnings.
        /// </summary>
        public Base_ReportSettings(Base_ReportSettings other) : this()
        {
            Test_Setting = other.Test_Setting;
            Wiring = other.Wiring;
            Signal_View = other.Signal_View;
            Assessment = other.Assessment;
            Title = other.Title;
            Comment = other.Comment;
            Status = other.Status;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        #region Properties

        public bool Test_Setting { get; set; }

        public bool Wiring { get; set; }

        public bool Signal_View { get; set; }

        public bool Assessment { get; set; }

        public bool Title { get; set; }

        public bool Comment { get; set; }

        public bool Status { get; set; }

        /// <summary>
        /// Virtual so that each derived set can OR in its own flags.
        /// </summary>
        public virtual bool IsChecked
        {
            get { return Test_Setting || Wiring || Signal_View || Assessment || Title || Comment || Status; }
        }
        #endregion

        /// <summary>
        /// One list for the whole object. A derived LoadXml and the base LoadXml it calls both
        /// append to it. The public setter allows null, which ClearErrors tolerates.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Writes only the seven shared flags, and the derived classes embed this element as their
        /// first child. The forReport argument is not used.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("Base_ReportSettings"));
            xe.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
            xe.Add(new XElement(XName.Get("Wiring"), Wiring));
            xe.Add(new XElement(XName.Get("Signal_View"), Signal_View));
            xe.Add(new XElement(XName.Get("Assessment"), Assessment));
            xe.Add(new XElement(XName.Get("Title"), Title));
            xe.Add(new XElement(XName.Get("Comment"), Comment));
            xe.Add(new XElement(XName.Get("Status"), Status));
            return xe;
        }

        /// <summary>
        /// The root must be named Base_ReportSettings. Only the seven shared flags are recognised,
        /// and anything else becomes a warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string element = "Base_ReportSettings";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    // A non-element first child throws here and goes to the catch; an empty
                    // element skips the loop.
                    var xelement = (XElement) xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            case "Test_Setting":
                                Test_Setting = bool.Parse(xelement.Value);
                                break;
                            case "Wiring":
                                Wiring = bool.Parse(xelement.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(xelement.Value);
                                break;
                            case "Assessment":
                                Assessment = bool.Parse(xelement.Value);
                                break;
                            case "Title":
                                Title = bool.Parse(xelement.Value);
                                break;
                            case "Comment":
                                Comment = bool.Parse(xelement.Value);
                                break;
                            case "Status":
                                Status = bool.Parse(xelement.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));

                                break;
                        }
                        xelement = (XElement) xelement.NextNode;
                    }
                    
                    

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A parse or cast failure adds one warning and stops reading, and the flags read
                // before it keep their values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties the list in place, so any reference to it obtained earlier also sees it empty. A
        /// null list is left as it is.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }

        /// <summary>
        /// Returns a new list that holds the same ErrorWarning objects, so a caller can add or
        /// remove entries without changing this object's list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
    }
}
