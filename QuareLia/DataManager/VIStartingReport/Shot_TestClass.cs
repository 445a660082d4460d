/*
 * Holds four report choices for a test, two simple flags and one more, plus two nested view
 * objects, and maps them to and from XML. For each nested view, GetXml wraps the view's own XML
 * inside a named child element. LoadXml hands that child's first node to the view's LoadXml. Error
 * handling is layered: each view keeps its own warnings, and GetErrors and ClearErrors reach into
 * both views as well as this object's list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //          <Shot_TestClass>
    //            <Short_Table/>
    //            <Table/>
    //            <Vector_view/>
    //            <Signal_view/>
    //            <Characteristic_Plane/>
    //          </Shot_TestClass>
    //----------------------------------------------------------------------
    public class Shot_TestClass : IDisposable
    {
        /// <summary>
        /// Both views are created here, so _checked, GetXml, LoadXml and the error methods can use
        /// them without null checks.
        /// </summary>
        public Shot_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Vector_view = new Vector_viewClass();
            Signal_view = new Signal_viewClass();
        }
        /// <summary>
        /// The views are copied through their own Clone rather than by sharing references. The
        /// source must therefore still hold both views, meaning it must not have been disposed.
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
        public string TagName { get { return "Shot_TestClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        //----------------------------
        public bool Short_Table { get; set; }
        public bool Table { get; set; }
        public Vector_viewClass Vector_view { get; set; }
        public Signal_viewClass Signal_view { get; set; }
        public bool Characteristic_Plane { get; set; }
        /// <summary>
        /// Combines the three flags with each view's own _checked. For example, all three flags
        /// false but Signal_view._checked true gives true.
        /// </summary>
        public bool _checked { get { return Short_Table || Table || Vector_view._checked || Signal_view._checked || Characteristic_Plane; } }
        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xElement.Add(new XElement(XName.Get("Table"), Table));
            // Produces a wrapper such as Vector_view containing the view's own root element.
            // LoadXml relies on that root being the wrapper's first node.
            xElement.Add(new XElement(XName.Get("Vector_view"), Vector_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Signal_view"), Signal_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A root with any other name, or null, yields one "Invalid element" warning, and
                // nothing is loaded into this object or the views.
                if (xElement?.Name == TagName)
                {
                    // < Shot_TestClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Short_Table />
                            case "Short_Table":
                                Short_Table = bool.Parse(_xElement.Value);
                                break;
                            //     <Table />
                            case "Table":
                                Table = bool.Parse(_xElement.Value);
                                break;
                            //     <Vector_view />
                            case "Vector_view":
                                // If the wrapper's first node is not an element, for example
                                // because it is empty or holds only text, the view receives null.
                                // Any warning about that is kept in the view's list, not here.
                                Vector_view.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <Signal_view />
                            case "Signal_view":
                                Signal_view.LoadXml(_xElement.FirstNode as XElement);
                                break;
                            //     <Characteristic_Plane />
                            case "Characteristic_Plane":
                                // bool.Parse throws on anything but true or false. The catch then
                                // stops reading, so later children, views included, are skipped.
                                Characteristic_Plane = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // Unknown children are reported with their path, and loading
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
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Resets this list and then each view's list, so a following GetErrors starts empty across
        /// all three.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Vector_view.ClearErrors();
            Signal_view.ClearErrors();

        }
        /// <summary>
        /// Order is this object's warnings first, then Vector_view's, then Signal_view's. For
        /// example, one own warning and two from Signal_view give three entries with the own one
        /// first.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings;

            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Vector_view.GetErrors());
            errorWarnings.AddRange(Signal_view.GetErrors());
            return errorWarnings;
        }
        /// <summary>
        /// Releases the list and both views, then nulls them. Afterwards _checked, GetXml and Clone
        /// would fail on the null views.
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
            catch { }
        }
    }
}
