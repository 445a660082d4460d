/*
 * Holds boolean flags, grouped into nested section objects, for a report definition: a root object
 * and its Abstract section, each with a _checked property that rolls up whether anything below is
 * set. Each node writes itself with GetXml into an element named by its TagName, with each child
 * section wrapped in an element named after its property. LoadXml walks the same shape back and
 * matches children by local name. Problems met while loading are kept as ErrorWarning entries on
 * the node where they occur; GetErrors gathers them from the whole subtree and ClearErrors empties
 * them. Clone copies nested sections through their own Clone methods, and Dispose clears and nulls
 * them, after which the object must not be used.
 */
using QuareLia.DataManager.MeterReport;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
    /// <summary>
    /// Root of the tree and a ReportDefenitionData. Its base data is written and read as the first
    /// child element, ahead of the section wrappers.
    /// </summary>
    public class AMProDistanceReportDefenitionData : ReportDefenitionData, IDisposable
    {
        /// <summary>
        /// Allocates every section and an empty error list up front, because _checked, GetXml,
        /// LoadXml, ClearErrors and GetErrors use them without null checks. The title goes to the
        /// base class.
        /// </summary>
        public AMProDistanceReportDefenitionData(string title = "") : base(title)
        {
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Test_Object___Distance_Parameters = new Test_Object___Distance_ParametersClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
        }

        /// <summary>
        /// Copy constructor behind Clone. Each section is copied through its own Clone, so changing
        /// the copy's sections leaves other untouched. The warnings go through Utilities.Clone.
        /// </summary>
        public AMProDistanceReportDefenitionData(AMProDistanceReportDefenitionData other) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Test_Object___Distance_Parameters = other.Test_Object___Distance_Parameters.Clone();
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            // A plain bool, so it is copied by value and needs no Clone call.
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
        }

        ~AMProDistanceReportDefenitionData()
        {
        }

        /// <summary>
        /// Element name written by GetXml and required by LoadXml. Changing it makes XML saved
        /// under the old name load only as an "Invalid element" warning.
        /// </summary>
        public string TagName => @"AMProDistanceClass";

        /// <summary>
        /// Warnings recorded by this object's own LoadXml. Section warnings stay on the sections
        /// and are merged only by GetErrors.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AbstractClass Abstract { get; set; }
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public Test_Object___Distance_ParametersClass Test_Object___Distance_Parameters { get; set; }
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
        public bool Linked_XRIO_References { get; set; }
        public Test_SettingsClass Test_Settings { get; set; }
        public Test_ResultsClass Test_Results { get; set; }
        /// <summary>
        /// Evaluated on every read, stopping at the first true term. For example, with only
        /// Test_Results.Shot_Test.Table set, Shot_Test._checked, Test_Results._checked and then
        /// this property all become true. After Dispose the sections are null, so reading this
        /// throws.
        /// </summary>
        public bool _checked => Abstract._checked || Test_Object___General_Data._checked || Test_Object___Distance_Parameters._checked || Hardware_Configuration._checked || Linked_XRIO_References || Test_Settings._checked || Test_Results._checked;

        /// <summary>
        /// Returns a separate instance built by the copy constructor, typed as object to match the
        /// base signature.
        /// </summary>
        public override object Clone()
        {
            return new AMProDistanceReportDefenitionData(this);
        }

        /// <summary>
        /// Builds &lt;AMProDistanceClass&gt; with the base data first, then one wrapper per
        /// section, e.g.
        /// &lt;Abstract&gt;&lt;AbstractClass&gt;…&lt;/AbstractClass&gt;&lt;/Abstract&gt;. forReport
        /// is handed on unchanged to every nested GetXml.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            // Must stay the first child. LoadXml gives the first child node to base.LoadXml
            // without checking its name and only matches names from the second child on.
            xElement.Add(base.GetXml(forReport));
            xElement.Add(new XElement(XName.Get(@"Abstract"), Abstract.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Test_Object___General_Data"), Test_Object___General_Data.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Test_Object___Distance_Parameters"), Test_Object___Distance_Parameters.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Hardware_Configuration"), Hardware_Configuration.GetXml(forReport)));
            // The bool is stored as element text, which LINQ to XML writes as "true" or "false".
            // LoadXml reads it back with bool.Parse.
            xElement.Add(new XElement(XName.Get(@"Linked_XRIO_References"), Linked_XRIO_References));
            xElement.Add(new XElement(XName.Get(@"Test_Settings"), Test_Settings.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Test_Results"), Test_Results.GetXml(forReport)));
            return xElement;
        }

        /// <summary>
        /// Fills this existing object in place from XML shaped like GetXml's output. Sections
        /// missing from the XML keep their current values, and a repeated child is applied again,
        /// so its last occurrence wins.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // A null element, or one with another name, is only logged. Nothing is read and
                // the object keeps its state.
                if (xElement?.Name != XName.Get(TagName))
                {
                    ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
                else
                {
                    // Assumes the first node is an element carrying the base data. A leading text
                    // or comment node makes the cast throw, and the whole load ends in the catch
                    // block.
                    var swap = (XElement)xElement.FirstNode;
                    base.LoadXml(swap);
                    // An element with no children leaves swap null, so loading ends in the catch
                    // block instead of reaching the loop.
                    swap = (XElement)swap.NextNode;
                    // Each later sibling is cast to XElement. A text or comment node between
                    // children throws there and stops the loop, leaving earlier sections loaded
                    // and later ones untouched.
                    for (; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Abstract":
                                // Section children are wrappers, so the section's own element is
                                // the wrapper's first node. An empty wrapper passes null, which
                                // the section logs in its own list.
                                Abstract.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Test_Object___General_Data":
                                Test_Object___General_Data.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Test_Object___Distance_Parameters":
                                Test_Object___Distance_Parameters.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Hardware_Configuration":
                                Hardware_Configuration.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Linked_XRIO_References":
                                // Parses the element text. Anything but true or false throws
                                // FormatException, which skips the remaining children and is
                                // logged below.
                                Linked_XRIO_References = bool.Parse((string)swap);
                                break;

                            case @"Test_Settings":
                                Test_Settings.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Test_Results":
                                Test_Results.LoadXml(swap.FirstNode as XElement);
                                break;

                            default:
                                // An unexpected child is logged with the parent's name and the
                                // child's path, then skipped, so unknown content does not stop the
                                // load.
                                ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(swap), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
            }
            catch
            {
                // Any exception at this level, including one from base.LoadXml, becomes a single
                // warning with this element's path. Values assigned before the failure remain.
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties this object's list, then each section's, and those clear their own nested
        /// sections in turn.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Test_Object___Distance_Parameters.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
        }

        /// <summary>
        /// Returns a fresh list, so callers can change it without touching stored warnings. Own
        /// entries come first, then each section's in this order: one root warning plus two in
        /// Abstract gives three entries, root first.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Abstract.GetErrors());
            errorWarnings.AddRange(Test_Object___General_Data.GetErrors());
            errorWarnings.AddRange(Test_Object___Distance_Parameters.GetErrors());
            errorWarnings.AddRange(Hardware_Configuration.GetErrors());
            errorWarnings.AddRange(Test_Settings.GetErrors());
            errorWarnings.AddRange(Test_Results.GetErrors());
            return errorWarnings;
        }

        /// <summary>
        /// Disposes each section before nulling it. The null-conditional calls let a second Dispose
        /// run without error, and any exception inside is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                Abstract?.Dispose();
                Abstract = null;

                Test_Object___General_Data?.Dispose();
                Test_Object___General_Data = null;

                Test_Object___Distance_Parameters?.Dispose();
                Test_Object___Distance_Parameters = null;

                Hardware_Configuration?.Dispose();
                Hardware_Configuration = null;

                Test_Settings?.Dispose();
                Test_Settings = null;

                Test_Results?.Dispose();
                Test_Results = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Section holding Test_State and Date_and_Time objects plus four bool flags. The root writes
    /// it as &lt;AbstractClass&gt; inside its &lt;Abstract&gt; wrapper.
    /// </summary>
    public class AbstractClass : IDisposable
    {
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Nested sections are cloned and the flags copied by value, so the copy shares no section
        /// object with other.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_State = other.Test_State.Clone();
            Date_and_Time = other.Date_and_Time.Clone();
            Location = other.Location;
            Test_Module = other.Test_Module;
            Comment = other.Comment;
            Tested_By = other.Tested_By;
        }

        ~AbstractClass()
        {
        }

        public string TagName => @"AbstractClass";

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Test_StateClass Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }
        /// <summary>
        /// Rolls up both nested sections and the four flags. With only Comment set this is true,
        /// and so is the root's _checked.
        /// </summary>
        public bool _checked => Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By;

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        /// <summary>
        /// Nested sections go inside wrappers named after their properties, and flags are written
        /// as text. LoadXml matches children by name, so their order here is not relied on.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get(@"Test_State"), Test_State.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Date_and_Time"), Date_and_Time.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"Location"), Location));
            xElement.Add(new XElement(XName.Get(@"Test_Module"), Test_Module));
            xElement.Add(new XElement(XName.Get(@"Comment"), Comment));
            xElement.Add(new XElement(XName.Get(@"Tested_By"), Tested_By));
            return xElement;
        }

        /// <summary>
        /// Follows the root's loading rules, but with no base element: every child, from the first,
        /// is matched by name.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name != XName.Get(TagName))
                {
                    ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
                else
                {
                    // A null FirstNode ends the loop at once, so an empty <AbstractClass/> loads
                    // nothing and records no warning.
                    for (var swap = (XElement)xElement.FirstNode; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Test_State":
                                Test_State.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Date_and_Time":
                                Date_and_Time.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"Location":
                                Location = bool.Parse((string)swap);
                                break;

                            case @"Test_Module":
                                Test_Module = bool.Parse((string)swap);
                                break;

                            case @"Comment":
                                Comment = bool.Parse((string)swap);
                                break;

                            case @"Tested_By":
                                Tested_By = bool.Parse((string)swap);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(swap), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears own warnings, then those of both nested sections.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// Own warnings first, then Test_State's, then Date_and_Time's, all in a new list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Test_State.GetErrors());
            errorWarnings.AddRange(Date_and_Time.GetErrors());
            return errorWarnings;
        }

        /// <summary>
        /// Disposes and nulls both nested sections. After this, _checked, GetXml and the error
        /// methods dereference null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                Test_State?.Dispose();
                Test_State = null;

                Date_and_Time?.Dispose();
                Date_and_Time = null;
            }
            catch
            {
                // ignored
            }
        }
    }
}
