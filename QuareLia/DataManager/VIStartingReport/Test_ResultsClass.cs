/*
 * Groups four nested result sections and one boolean flag into one object that serializes to and
 * from XML. Each section keeps its own state and warnings. This class forwards Clone, GetXml,
 * LoadXml, ClearErrors, GetErrors and Dispose to every section in the same order, Shot_Test,
 * Check_Test, Search_Test and Final_Shots. In GetXml each section's XML is wrapped in an element
 * of the section's name, and LoadXml unwraps it by passing the wrapper's first node down.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //        <Test_ResultsClass>
    //          <Shot_Test/>  
    //          <Check_Test/>
    //          <Search_Test/>
    //          <Final_Shots/>
    //          <DC_Power_Graph/>
    //        </Test_ResultsClass>
    //----------------------------------------------------------------------
    public class Test_ResultsClass : IDisposable
    {
        /// <summary>
        /// All four sections are built here. Every other member dereferences them without checking
        /// for null.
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
        /// Each section is copied through its own Clone, so the source must still have all four,
        /// which it will not after Dispose. The flag is copied by value.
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
        public string TagName { get { return "Test_ResultsClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        //----------------------------
        public Shot_TestClass Shot_Test { get; set; }
        public Check_TestClass Check_Test { get; set; }
        public Search_TestClass Search_Test { get; set; }
        public Final_ShotsClass Final_Shots { get; set; }
        public bool DC_Power_Graph { get; set; }
        /// <summary>
        /// True when any section reports _checked or DC_Power_Graph is set. For example, only
        /// Final_Shots._checked true gives true.
        /// </summary>
        public bool _checked { get { return Shot_Test._checked || Check_Test._checked || Search_Test._checked || Final_Shots._checked || DC_Power_Graph; } }
        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            xElement = new XElement(XName.Get(TagName));
            // Wraps each section's XML in a named element, for example a Shot_Test element whose
            // first child is the Shot_TestClass root. LoadXml expects exactly that shape.
            xElement.Add(new XElement(XName.Get("Shot_Test"), Shot_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Check_Test"), Check_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Search_Test"), Search_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Final_Shots"), Final_Shots.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DC_Power_Graph"), DC_Power_Graph));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A root that is null or named differently adds one "Invalid element" warning, and
                // no section is loaded.
                if (xElement?.Name == TagName)
                {
                    // < Test_ResultsClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Shot_Test >
                            case "Shot_Test":
                                // An empty wrapper passes null down. Shot_TestClass then records
                                // its own "Invalid element" warning, which reaches callers through
                                // GetErrors.
                                Shot_Test.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <Check_Test >
                            case "Check_Test":
                                Check_Test.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <Search_Test >
                            case "Search_Test":
                                Search_Test.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <Final_Shots >
                            case "Final_Shots":
                                Final_Shots.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <DC_Power_Graph />
                            case "DC_Power_Graph":
                                // bool.Parse throws on text other than true or false. The catch
                                // stops reading, so sections after this child are not loaded.
                                DC_Power_Graph = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // Unknown child names are reported with their path, and the loop
                                // continues.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", Utilities.GetPath(_xElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A single generic warning covers any exception in the read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears this object's list and then each section's, so GetErrors returns nothing until
        /// the next load.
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
        /// Collects this object's warnings first, then each section's in declaration order. For
        /// example, two own warnings and one from Search_Test give three entries, the Search_Test
        /// one last.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings;

            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Shot_Test.GetErrors());
            errorWarnings.AddRange(Check_Test.GetErrors());
            errorWarnings.AddRange(Search_Test.GetErrors());
            errorWarnings.AddRange(Final_Shots.GetErrors());
            return errorWarnings;
        }
        /// <summary>
        /// Disposes and nulls every section after clearing the list. Exceptions are swallowed, and
        /// the object must not be used afterwards.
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
            catch { }
        }
    }
}
