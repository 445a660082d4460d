/*
 * Top-level container for a test-results section. It owns four nested section objects (Shot_Test,
 * Check_Test, Search_Test, Final_Shots) and one flag, DC_Power_Graph. Each nested object's XML is
 * wrapped in an element named after its property, and LoadXml unwraps it and delegates to that
 * object's LoadXml. _checked, ClearErrors, GetErrors and Clone visit the four objects in a fixed
 * order without null checks. Dispose disposes and drops them, tolerating null members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Test_ResultsClass : IDisposable
    {
        /// <summary>
        /// Creates all four sections here because every other member except Dispose dereferences
        /// them without checking for null.
        /// </summary>
        public Test_ResultsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Shot_Test = new Shot_TestClass();
            Check_Test = new Check_TestClass();
            Search_Test = new Search_TestClass();
            Final_Shots = new Final_ShotsClass();
        }

        /// <summary>
        /// Each section is copied through its own Clone rather than shared, and the flag is copied
        /// by value. A null other, or a null section in it, throws NullReferenceException.
        /// </summary>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Shot_Test = other.Shot_Test.Clone();
            Check_Test = other.Check_Test.Clone();
            Search_Test = other.Search_Test.Clone();
            Final_Shots = other.Final_Shots.Clone();
            DC_Power_Graph = other.DC_Power_Graph;
        }

        ~Test_ResultsClass()
        {
        }

        /// <summary>
        /// Root name that LoadXml requires; XML saved under another name loads only as an "Invalid
        /// element" warning.
        /// </summary>
        public string TagName
        {
            get
            {
                return "Test_ResultsClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Shot_TestClass Shot_Test { get; set; }
        public Check_TestClass Check_Test { get; set; }
        public Search_TestClass Search_Test { get; set; }
        public Final_ShotsClass Final_Shots { get; set; }
        public bool DC_Power_Graph { get; set; }

        /// <summary>
        /// Short-circuits left to right. For example, if Shot_Test._checked is true, the other
        /// sections are not asked, and DC_Power_Graph alone being true is also enough.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Shot_Test._checked || Check_Test._checked || Search_Test._checked || Final_Shots._checked || DC_Power_Graph;
            }
        }

        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }

        /// <summary>
        /// Each section's element sits one level down, for example Shot_Test &gt; Shot_TestClass.
        /// LoadXml relies on that level, and forReport is forwarded to every section.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Shot_Test"), Shot_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Check_Test"), Check_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Search_Test"), Search_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Final_Shots"), Final_Shots.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DC_Power_Graph"), DC_Power_Graph));
            return xElement;
        }

        /// <summary>
        /// A null or wrongly named element adds one "Invalid element" warning and leaves the
        /// sections and the flag unchanged. Children are matched by name, so their order is free,
        /// and a repeated child is loaded again into the same section.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // A child node that is not an element fails this cast, and the catch records
                    // the failure.
                    for (XElement value = (XElement)xElement.FirstNode; value != null; value = (XElement)value.NextNode)
                    {
                        switch (value.Name.LocalName)
                        {
                            case "Shot_Test":
                                // value.FirstNode as XElement yields null for an empty wrapper or
                                // a leading non-element node, and that null is handed to the
                                // section's LoadXml. For Shot_Test, that section then records the
                                // warning in its own list.
                                Shot_Test.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "Check_Test":
                                Check_Test.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "Search_Test":
                                Search_Test.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "Final_Shots":
                                Final_Shots.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "DC_Power_Graph":
                                DC_Power_Graph = bool.Parse(value.Value);
                                continue;
                        }
                        // Reached only by names with no case; the warning uses the child's path
                        // but this element's name.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(value), ErrorWarningTypes.Warning));
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A DC_Power_Graph value that bool.Parse rejects ends reading here. Sections
                // already loaded keep their new contents, and later children are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and then each section's list, so a following GetErrors returns nothing.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Shot_Test.ClearErrors();
            Check_Test.ClearErrors();
            Search_Test.ClearErrors();
            Final_Shots.ClearErrors();
        }
        /// <summary>
        /// Collects this object's warnings first, then Shot_Test, Check_Test, Search_Test and
        /// Final_Shots in that order. For example, 0, 2, 0, 1 and 0 give a list of 3 with
        /// Shot_Test's two first.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Shot_Test.GetErrors());
            list.AddRange(Check_Test.GetErrors());
            list.AddRange(Search_Test.GetErrors());
            list.AddRange(Final_Shots.GetErrors());
            return list;
        }

        /// <summary>
        /// Disposes and nulls every section and swallows any exception. Afterwards _checked, GetXml
        /// and GetErrors would throw on the null members.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Shot_Test?.Dispose();
                Shot_Test = null;
                Check_Test?.Dispose();
                Check_Test = null;
                Search_Test?.Dispose();
                Search_Test = null;
                Final_Shots?.Dispose();
                Final_Shots = null;
            }
            catch
            {
            }
        }
    }
}
