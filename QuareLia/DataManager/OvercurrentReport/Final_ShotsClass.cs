/*
 * Holds two report selection flags and converts them to and from an XML element named
 * Final_ShotsClass, with one child element per flag. LoadXml records problems in ErrorWarnings
 * rather than throwing, and GetErrors and ClearErrors read and reset that list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO.Compression;


namespace QuareLia.DataManager.OvercurrentReport
{
    /// <summary>
    /// Final_ShotsClass
    /// <example>
    /// Final_ShotsClass
    /// </example>
    /// </summary>
    public class Final_ShotsClass : IDisposable
    {
        /// <summary>
        /// Final_ShotsClass
        /// </summary>
        public Final_ShotsClass()
        {
            // Only the list needs creating. Both flags start false, so a new instance reports
            // _checked as false.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Final_ShotsClass
        /// </summary>
        /// <param name="other">other</param>
        public Final_ShotsClass(Final_ShotsClass other)
        {
            // Both flags are value copies, so the copy can change them independently of other.
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }

        /// <summary>
        /// ~Final_ShotsClass
        /// </summary>
        ~Final_ShotsClass()
        {
        }

        /// <summary>
        /// TagName
        /// </summary>
        public string TagName
        {
            get
            {
                return "Final_ShotsClass";
            }
        }

        /// <summary>
        /// ErrorWarnings
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }        
        
        /// <summary>
        /// Cursor_Data
        /// </summary>
        public bool Cursor_Data { get; set; }        
        
        /// <summary>
        /// Signal_View
        /// </summary>
        public bool Signal_View { get; set; }        
        
        /// <summary>
        /// _checked
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when either flag is set. For example, Cursor_Data false and Signal_View
                // true gives true, and both false gives false.
                return (
                    Cursor_Data ||
                    Signal_View
                    );
            }
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Final_ShotsClass</returns>
        public Final_ShotsClass Clone()
        {
            return new Final_ShotsClass(this);
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="forReport">forReport</param>
        /// <returns>XElement</returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(this.TagName));

            // XElement writes a bool as the text true or false, which is exactly what bool.Parse
            // in LoadXml accepts.
            xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));

            return xElement;
        }

        /// <summary>
        /// LoadXml
        /// </summary>
        /// <param name="xElement">xElement</param>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element has a null Name, which never equals TagName. Both null and
                // wrongly named elements therefore produce an Invalid element warning; for null,
                // the name and path are empty.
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

                // Children are matched by local name in any order. A repeated child overwrites the
                // earlier value, and a missing one leaves that flag as it was. A child node that
                // is not an element, such as preserved white-space text, makes the cast throw, and
                // the loop stops in the catch.
                for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                {
                    switch (subElement.Name.LocalName)
                    {
                        case "Cursor_Data":
                            // Text other than true or false makes bool.Parse throw, and the catch
                            // turns that into an Invalid element warning. A flag assigned earlier
                            // in the loop keeps its new value.
                            Cursor_Data = bool.Parse(subElement.Value);
                            break;
                        case "Signal_View":
                            Signal_View = bool.Parse(subElement.Value);
                            break;
                        default:
                            // An unrecognised child adds a warning and is skipped, and reading
                            // continues with the next sibling.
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
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// GetErrors
        /// </summary>
        /// <returns>List of ErrorWarning</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers cannot add or remove entries in ErrorWarnings through
            // it.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // After Dispose, ErrorWarnings is null, so ClearErrors, GetErrors and LoadXml
                // would throw when they reach it. The null-conditional call lets Dispose run twice
                // without failing.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

            }
            catch
            {

            }
        }
    }
}
