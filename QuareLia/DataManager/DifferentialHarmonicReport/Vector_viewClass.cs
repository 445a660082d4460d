/*
 * Holds four per-phase selections for a vector view and converts them to and from XML in a fixed
 * shape. GetXml writes one element per flag, and LoadXml reads those elements back by name,
 * collecting bad input as warnings in ErrorWarnings. Shot_TestClass owns one instance. It wraps
 * this object's XML in a Vector_view element and reaches it through its own Clone, ClearErrors,
 * GetErrors and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Vector_viewClass : IDisposable
    {
        public Vector_viewClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the four flags by value and takes the warning list from Utilities.Clone; a null
        /// other throws.
        /// </summary>
        public Vector_viewClass(Vector_viewClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            L1_E = other.L1_E;
            L2_E = other.L2_E;
            L3_E = other.L3_E;
            L1L2L3 = other.L1L2L3;
        }

        ~Vector_viewClass()
        {
        }

        /// <summary>
        /// Root name LoadXml insists on; Shot_TestClass nests this element inside its Vector_view
        /// wrapper.
        /// </summary>
        public string TagName
        {
            get
            {
                return "Vector_viewClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool L1_E { get; set; }
        public bool L2_E { get; set; }
        public bool L3_E { get; set; }
        public bool L1L2L3 { get; set; }

        /// <summary>
        /// True if any phase flag is set. For example, only L3_E true gives true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return L1_E || L2_E || L3_E || L1L2L3;
            }
        }

        public Vector_viewClass Clone()
        {
            return new Vector_viewClass(this);
        }

        /// <summary>
        /// Bools are written as "true" or "false", the text that bool.Parse reads back in LoadXml.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("L1_E"), L1_E));
            xElement.Add(new XElement(XName.Get("L2_E"), L2_E));
            xElement.Add(new XElement(XName.Get("L3_E"), L3_E));
            xElement.Add(new XElement(XName.Get("L1L2L3"), L1L2L3));
            return xElement;
        }

        /// <summary>
        /// A null argument, such as from an empty wrapper in Shot_TestClass, or a wrongly named
        /// element adds one "Invalid element" warning and leaves the flags as they were. Missing
        /// elements keep their values, and a repeated element overwrites the earlier one.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // A non-element child node fails this cast and is recorded by the catch.
                    for (XElement value = (XElement)xElement.FirstNode; value != null; value = (XElement)value.NextNode)
                    {
                        switch (value.Name.LocalName)
                        {
                            case "L1_E":
                                L1_E = bool.Parse(value.Value);
                                continue;
                            case "L2_E":
                                L2_E = bool.Parse(value.Value);
                                continue;
                            case "L3_E":
                                L3_E = bool.Parse(value.Value);
                                continue;
                            case "L1L2L3":
                                L1L2L3 = bool.Parse(value.Value);
                                continue;
                        }
                        // Example: a child named L0_E adds one "Unknown element" warning with its
                        // own path and the parent's name.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(value), ErrorWarningTypes.Warning));
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A value that bool.Parse rejects stops reading here, and earlier flags remain
                // assigned.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// After this, ErrorWarnings is null, so ClearErrors, GetErrors and LoadXml would throw.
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
            }
        }
    }
}
