/*
 * Defines four section classes of the report's flag tree, each holding boolean flags; the results
 * section also owns a nested Shot_TestClass. All four follow one pattern: a default constructor
 * allocates the error list and any nested section, a copy constructor sits behind Clone, and
 * _checked ORs the flags together. GetXml writes an element named by TagName with one child per
 * member, and LoadXml reads children back by name, logging problems as ErrorWarning entries.
 * GetErrors returns a fresh list of those entries, plus the nested section's for
 * Test_ResultsClass, and Dispose clears and nulls the list and nested object. Parents unwrap their
 * wrapper elements, so each LoadXml receives its own element.
 */
using QuareLia.DataManager.DistanceReport;
using QuareLia.DataManager.MeterReport;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    /// <summary>
    /// Six flags with no nested sections. The root writes it inside a
    /// &lt;Hardware_Configuration&gt; wrapper.
    /// </summary>
    public class Hardware_ConfigurationClass : IDisposable
    {
        public Hardware_ConfigurationClass()
        {
            // Only the list needs allocating, because every other member is a bool that starts
            // false.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies all six flags by value and the warnings through Utilities.Clone.
        /// </summary>
        public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Equipment = other.Test_Equipment;
            Hardware_Check = other.Hardware_Check;
            Analog_Outputs = other.Analog_Outputs;
            Binary_Analog_Inputs = other.Binary_Analog_Inputs;
            Binary_Outputs = other.Binary_Outputs;
            Analog_DC_Input = other.Analog_DC_Input;
        }

        ~Hardware_ConfigurationClass()
        {
        }

        /// <summary>
        /// Must match between GetXml and LoadXml. An element with another name is rejected with an
        /// "Invalid element" warning.
        /// </summary>
        public string TagName => @"Hardware_ConfigurationClass";

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Equipment { get; set; }
        public bool Hardware_Check { get; set; }
        public bool Analog_Outputs { get; set; }
        public bool Binary_Analog_Inputs { get; set; }
        public bool Binary_Outputs { get; set; }
        public bool Analog_DC_Input { get; set; }
        /// <summary>
        /// True when at least one of the six flags is set. If all are false, it adds nothing to the
        /// parent's roll-up.
        /// </summary>
        public bool _checked => Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input;

        public Hardware_ConfigurationClass Clone()
        {
            return new Hardware_ConfigurationClass(this);
        }

        /// <summary>
        /// Produces &lt;Hardware_ConfigurationClass&gt; with six text children, such as
        /// &lt;Test_Equipment&gt;false&lt;/Test_Equipment&gt;.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get(@"Test_Equipment"), Test_Equipment));
            xElement.Add(new XElement(XName.Get(@"Hardware_Check"), Hardware_Check));
            xElement.Add(new XElement(XName.Get(@"Analog_Outputs"), Analog_Outputs));
            xElement.Add(new XElement(XName.Get(@"Binary_Analog_Inputs"), Binary_Analog_Inputs));
            xElement.Add(new XElement(XName.Get(@"Binary_Outputs"), Binary_Outputs));
            xElement.Add(new XElement(XName.Get(@"Analog_DC_Input"), Analog_DC_Input));
            return xElement;
        }

        /// <summary>
        /// Updates flags in place. A flag whose child is missing keeps its previous value, and a
        /// duplicate child overwrites the earlier one.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Rejects null or wrongly named input. A parent passes that when its wrapper is
                // empty or holds another element.
                if (xElement?.Name != XName.Get(TagName))
                {
                    ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
                else
                {
                    // Casting each sibling to XElement throws on a text or comment node. That ends
                    // the loop in the catch block, with earlier flags already set.
                    for (var swap = (XElement)xElement.FirstNode; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Test_Equipment":
                                // Example: <Test_Equipment>true</Test_Equipment> sets the flag,
                                // while <Test_Equipment>yes</Test_Equipment> throws
                                // FormatException, so the flags after it are not read.
                                Test_Equipment = bool.Parse((string)swap);
                                break;

                            case @"Hardware_Check":
                                Hardware_Check = bool.Parse((string)swap);
                                break;

                            case @"Analog_Outputs":
                                Analog_Outputs = bool.Parse((string)swap);
                                break;

                            case @"Binary_Analog_Inputs":
                                Binary_Analog_Inputs = bool.Parse((string)swap);
                                break;

                            case @"Binary_Outputs":
                                Binary_Outputs = bool.Parse((string)swap);
                                break;

                            case @"Analog_DC_Input":
                                Analog_DC_Input = bool.Parse((string)swap);
                                break;

                            default:
                                // Unknown names are logged with the path of the offending child
                                // and skipped; reading goes on with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(swap), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
            }
            catch
            {
                // One warning with the whole section's path stands for whatever exception stopped
                // the load. It does not name the child that failed.
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// With no nested sections, only its own list is cleared.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Copies the list so callers cannot alter the stored warnings through the result. An empty
        /// list gives an empty copy.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// After this the list is null, so ClearErrors and GetErrors throw if called again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Another six-flag section, built like Hardware_ConfigurationClass but with its own TagName.
    /// The root writes it inside a &lt;Test_Settings&gt; wrapper.
    /// </summary>
    public class Test_SettingsClass : IDisposable
    {
        public Test_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Flags are value copies, so editing the clone never changes other.
        /// </summary>
        public Test_SettingsClass(Test_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_model = other.Test_model;
            Fault_Inception = other.Fault_Inception;
            Times = other.Times;
            Other = other.Other;
            Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
            Trigger_Details = other.Trigger_Details;
        }

        ~Test_SettingsClass()
        {
        }

        public string TagName => @"Test_SettingsClass";

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_model { get; set; }
        public bool Fault_Inception { get; set; }
        public bool Times { get; set; }
        public bool Other { get; set; }
        public bool Auxiliary_Binary_Outputs { get; set; }
        public bool Trigger_Details { get; set; }
        /// <summary>
        /// For example, with only Trigger_Details set this is true, and that makes the root's
        /// _checked true as well.
        /// </summary>
        public bool _checked => Test_model || Fault_Inception || Times || Other || Auxiliary_Binary_Outputs || Trigger_Details;

        public Test_SettingsClass Clone()
        {
            return new Test_SettingsClass(this);
        }

        /// <summary>
        /// Writes Test_model first. LoadXml matches by name, so saved XML with the children
        /// reordered still loads.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get(@"Test_model"), Test_model));
            xElement.Add(new XElement(XName.Get(@"Fault_Inception"), Fault_Inception));
            xElement.Add(new XElement(XName.Get(@"Times"), Times));
            xElement.Add(new XElement(XName.Get(@"Other"), Other));
            xElement.Add(new XElement(XName.Get(@"Auxiliary_Binary_Outputs"), Auxiliary_Binary_Outputs));
            xElement.Add(new XElement(XName.Get(@"Trigger_Details"), Trigger_Details));
            return xElement;
        }

        /// <summary>
        /// In-place update with the same rules as the other sections: unknown children are logged
        /// and skipped, and any exception becomes one warning.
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
                    for (var swap = (XElement)xElement.FirstNode; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Test_model":
                                // bool.Parse accepts true or false in any letter case, with
                                // surrounding whitespace. An empty element gives an empty string,
                                // which throws.
                                Test_model = bool.Parse((string)swap);
                                break;

                            case @"Fault_Inception":
                                Fault_Inception = bool.Parse((string)swap);
                                break;

                            case @"Times":
                                Times = bool.Parse((string)swap);
                                break;

                            case @"Other":
                                Other = bool.Parse((string)swap);
                                break;

                            case @"Auxiliary_Binary_Outputs":
                                Auxiliary_Binary_Outputs = bool.Parse((string)swap);
                                break;

                            case @"Trigger_Details":
                                Trigger_Details = bool.Parse((string)swap);
                                break;

                            default:
                                // Records the child's path and continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(swap), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
            }
            catch
            {
                // Reached on a cast or parse failure. Flags set before the failure keep their new
                // values.
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Only its own list exists to clear.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Fresh copy of this section's warnings, possibly empty.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Nulls the list; ClearErrors and GetErrors throw afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Results section: one nested Shot_TestClass plus the DC_Power_Graph flag. Clone, GetXml,
    /// LoadXml, the error methods and Dispose each recurse into Shot_Test.
    /// </summary>
    public class Test_ResultsClass : IDisposable
    {
        public Test_ResultsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            // Shot_Test is created up front so _checked and GetXml can dereference it.
            Shot_Test = new Shot_TestClass();
        }

        /// <summary>
        /// Shot_Test is cloned, not shared, and the flag is copied by value.
        /// </summary>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Shot_Test = other.Shot_Test.Clone();
            DC_Power_Graph = other.DC_Power_Graph;
        }

        ~Test_ResultsClass()
        {
        }

        public string TagName => @"Test_ResultsClass";

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Shot_TestClass Shot_Test { get; set; }
        public bool DC_Power_Graph { get; set; }
        /// <summary>
        /// Example: with Shot_Test.Signal_view true and DC_Power_Graph false, this is true. After
        /// Dispose, Shot_Test is null and reading this throws.
        /// </summary>
        public bool _checked => Shot_Test._checked || DC_Power_Graph;

        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            // Wraps the nested element as
            // <Shot_Test><Shot_TestClass>…</Shot_TestClass></Shot_Test>, which is why LoadXml
            // unwraps it with FirstNode.
            xElement.Add(new XElement(XName.Get(@"Shot_Test"), Shot_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get(@"DC_Power_Graph"), DC_Power_Graph));
            return xElement;
        }

        /// <summary>
        /// Same in-place rules as the flag-only sections, with the nested section loaded through
        /// its wrapper.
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
                    for (var swap = (XElement)xElement.FirstNode; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Shot_Test":
                                // Passes the wrapper's first child. An empty <Shot_Test/> passes
                                // null, and the resulting warning goes into Shot_Test's list, not
                                // this one.
                                Shot_Test.LoadXml(swap.FirstNode as XElement);
                                break;

                            case @"DC_Power_Graph":
                                // A bad value here stops the loop, so a Shot_Test child placed
                                // after it is not loaded.
                                DC_Power_Graph = bool.Parse((string)swap);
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
                // One warning for the whole section, whichever child caused the exception.
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list, then Shot_Test's.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Shot_Test.ClearErrors();
        }

        /// <summary>
        /// Own warnings first, then Shot_Test's. One here plus one from an empty &lt;Shot_Test/&gt;
        /// gives two entries.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Shot_Test.GetErrors());
            return errorWarnings;
        }

        /// <summary>
        /// Disposes Shot_Test before dropping it. The null-conditional calls make a second Dispose
        /// harmless.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                Shot_Test?.Dispose();
                Shot_Test = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Leaf section with two flags and no nested objects, held by Test_ResultsClass inside a
    /// &lt;Shot_Test&gt; wrapper.
    /// </summary>
    public class Shot_TestClass : IDisposable
    {
        public Shot_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Both flags are value copies, and the warnings go through Utilities.Clone.
        /// </summary>
        public Shot_TestClass(Shot_TestClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Table = other.Table;
            Signal_view = other.Signal_view;
        }

        ~Shot_TestClass()
        {
        }

        public string TagName => @"Shot_TestClass";

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Table { get; set; }
        public bool Signal_view { get; set; }
        /// <summary>
        /// True when Table or Signal_view is set. This result feeds Test_ResultsClass._checked.
        /// </summary>
        public bool _checked => Table || Signal_view;

        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }

        /// <summary>
        /// Produces &lt;Shot_TestClass&gt; with &lt;Table&gt; and &lt;Signal_view&gt; text children
        /// holding true or false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get(@"Table"), Table));
            xElement.Add(new XElement(XName.Get(@"Signal_view"), Signal_view));
            return xElement;
        }

        /// <summary>
        /// Expects the &lt;Shot_TestClass&gt; element itself, not the &lt;Shot_Test&gt; wrapper;
        /// Test_ResultsClass does the unwrapping.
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
                    for (var swap = (XElement)xElement.FirstNode; swap != null; swap = (XElement)swap.NextNode)
                    {
                        switch (swap.Name.LocalName)
                        {
                            case @"Table":
                                // The text must parse as a bool. Otherwise a Signal_view child
                                // after it stays unread.
                                Table = bool.Parse((string)swap);
                                break;

                            case @"Signal_view":
                                Signal_view = bool.Parse((string)swap);
                                break;

                            default:
                                // Unknown children are logged with their own path and skipped.
                                ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(swap), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
            }
            catch
            {
                // Cast or parse failures end here as one warning for this element.
                ErrorWarnings.Add(new ErrorWarning(@"Invalid element", TagName, xElement == null ? @"" : xElement.Name.LocalName, xElement == null ? @"" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// No nested sections, so only this list is cleared.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy, so the stored list cannot be changed through the result.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Nulls the list, leaving ClearErrors and GetErrors unusable afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }
}
