/*
 * Holds five on/off flags for a resistance test and maps them to and from XML. Warnings from
 * loading are collected in ErrorWarnings and not thrown. GetXml's child element names and
 * LoadXml's case labels form one shared list that must stay in step. _checked summarises the
 * flags.
 */
#define Trace

using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    /// Resistance_TestClass class is used to hold Resistance_Test  
    /// that is both Resistance 1 and Resistance 2 node 
    /// </summary>
	public  class Resistance_TestClass : IDisposable
    {
        #region Public Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Resistance_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public Resistance_TestClass(Resistance_TestClass other)
        {
            this.ErrorWarnings = QuareLia.Utilities.Clone(other.ErrorWarnings);
            // The flags are copied as values, and the warning list is copied through
            // Utilities.Clone.
            Test_Setting=other.Test_Setting;
            Wiring=other.Wiring;
            Assessment=other.Assessment;
            Cursor_Data=other.Cursor_Data;
            Signal_View=other.Signal_View;
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Destructor
        /// </summary>
        ~Resistance_TestClass()
        {
        }
        #endregion

        #region Public properties

        public string TagName { get { return "Resistance_TestClass"; } }//Do not remove the comment.

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// Any single true flag, such as Assessment alone, makes the getter return true. The
        /// internal setter overwrites all five flags at once.
        /// </summary>
        public bool _checked 
        {
            get
            {
                return Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set 
            {
                Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
            }
        }
        #endregion

        #region Public methods
        public Resistance_TestClass Clone()
        {
            return new Resistance_TestClass(this);
        }
        /// <summary>
        /// Children are written as "true" or "false" text, which LoadXml can parse back. forReport
        /// is not read.
        /// </summary>
        public XElement GetXml(bool forReport=false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Test_Setting"),Test_Setting));
            xElement.Add(new XElement(XName.Get("Wiring"),Wiring));
            xElement.Add(new XElement(XName.Get("Assessment"),Assessment));
            xElement.Add(new XElement(XName.Get("Cursor_Data"),Cursor_Data));
            xElement.Add(new XElement(XName.Get("Signal_View"),Signal_View));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // If the element is null, or its name or namespace differs from TagName, a warning
                // is added and no flag is touched.
                if (xElement?.Name != XName.Get(TagName))
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    return;
                }
                // A non-element child fails the cast and jumps to the catch. Absent flags stay as
                // they were, and a repeated flag keeps its last value.
                for (XElement xElement1 = (XElement)xElement.FirstNode; xElement1 != null; xElement1 = (XElement)xElement1.NextNode)
                {
                    switch (xElement1.Name.LocalName)
                    {
                        case "Test_Setting":
                            // Case and surrounding whitespace are ignored, but text other than
                            // true or false throws; the remaining children are then skipped by way
                            // of the catch.
                            Test_Setting = bool.Parse(xElement1.Value);
                            break;
                        case "Wiring":
                            Wiring = bool.Parse(xElement1.Value);
                            break;
                        case "Assessment":
                            Assessment = bool.Parse(xElement1.Value);
                            break;
                        case "Cursor_Data":
                            Cursor_Data = bool.Parse(xElement1.Value);
                            break;
                        case "Signal_View":
                            Signal_View = bool.Parse(xElement1.Value);
                            break;
                        // Records the unknown child's path under this element's name, then
                        // continues the loop.
                        default:
                            ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement1), ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                // Turns any exception from the loop into one warning instead of passing it on.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a separate list, so changes made by the caller do not reach ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Nulls ErrorWarnings, so GetErrors and ClearErrors throw on this instance afterwards; a
        /// repeated call is harmless because of the ?. check.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
        #endregion
   }
}
