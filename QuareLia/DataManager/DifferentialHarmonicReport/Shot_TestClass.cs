/*
 * Holds a shot-test section's selections: three plain flags and two nested view objects,
 * Vector_view and Signal_view. GetXml writes the flags directly and wraps each view's own XML in
 * an element named after its property. LoadXml strips that wrapper and hands its first child to
 * the view's LoadXml. _checked, ClearErrors, GetErrors and Clone reach into both views without
 * null checks, while Dispose tolerates them being null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Shot_TestClass : IDisposable
    {
        /// <summary>
        /// Creates the views up front because the other members dereference them without null
        /// checks.
        /// </summary>
        public Shot_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Vector_view = new Vector_viewClass();
            Signal_view = new Signal_viewClass();
        }

        /// <summary>
        /// The views are copied through their own Clone, so editing the copy's views leaves the
        /// original's untouched. Flags are copied by value, and a null other throws.
        /// </summary>
        public Shot_TestClass(Shot_TestClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Table = other.Table;
            Vector_view = other.Vector_view.Clone();
            Signal_view = other.Signal_view.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
        }

        ~Shot_TestClass()
        {
        }

        /// <summary>
        /// Root name written by GetXml and required by LoadXml; renaming it stops earlier XML from
        /// loading.
        /// </summary>
        public string TagName
        {
            get
            {
                return "Shot_TestClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public bool Table { get; set; }
        public Vector_viewClass Vector_view { get; set; }
        public Signal_viewClass Signal_view { get; set; }
        public bool Characteristic_Plane { get; set; }

        public bool _checked
        {
            get
            {
                // True if any flag is set or either view reports a selection. For example, all
                // three flags false but Signal_view.L2_E true yields true.
                return Short_Table || Table || Vector_view._checked || Signal_view._checked || Characteristic_Plane;
            }
        }

        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xElement.Add(new XElement(XName.Get("Table"), Table));
            // Produces Vector_view > Vector_viewClass > flags. The extra wrapper level is what
            // LoadXml strips with FirstNode, and forReport is passed down unchanged.
            xElement.Add(new XElement(XName.Get("Vector_view"), Vector_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Signal_view"), Signal_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // A non-element child node makes this cast throw, and the catch below records
                    // it.
                    for (XElement value = (XElement)xElement.FirstNode; value != null; value = (XElement)value.NextNode)
                    {
                        switch (value.Name.LocalName)
                        {
                            case "Short_Table":
                                Short_Table = bool.Parse(value.Value);
                                continue;
                            case "Table":
                                Table = bool.Parse(value.Value);
                                continue;
                            case "Vector_view":
                                // Passes the wrapper's first child to the view. If the wrapper is
                                // empty or starts with a non-element node, the view receives null
                                // and records "Invalid element" in its own list, which GetErrors
                                // still collects.
                                Vector_view.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "Signal_view":
                                Signal_view.LoadXml(value.FirstNode as XElement);
                                continue;
                            case "Characteristic_Plane":
                                Characteristic_Plane = bool.Parse(value.Value);
                                continue;
                        }
                        // Only names with no matching case get here, because every case ends with
                        // continue.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(value), ErrorWarningTypes.Warning));
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A bool.Parse failure on a flag lands here; values already read stay set and
                // later children are skipped.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and both views' lists, so GetErrors afterwards returns an empty list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Vector_view.ClearErrors();
            Signal_view.ClearErrors();
        }
        /// <summary>
        /// Own warnings come first, then Vector_view's, then Signal_view's. For example, 1 here, 0
        /// in Vector_view and 2 in Signal_view give a list of 3 in that order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Vector_view.GetErrors());
            list.AddRange(Signal_view.GetErrors());
            return list;
        }

        /// <summary>
        /// Disposes and nulls both views and swallows any exception. Afterwards _checked, GetXml
        /// and GetErrors would throw on the null members.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Vector_view?.Dispose();
                Vector_view = null;
                Signal_view?.Dispose();
                Signal_view = null;
            }
            catch
            {
            }
        }
    }
}
