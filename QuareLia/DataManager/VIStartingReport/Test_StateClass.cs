/*
 * Holds two bool flags, Summary and Detail, and reads and writes them as a flat XML element.
 * AbstractClass creates it and wraps its element in <Test_State>. It has no nested sections, so it
 * only has its own warning list to collect, clear and release.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class Test_StateClass : IDisposable
    {
        /// <summary>
        /// Both flags start false.
        /// </summary>
        public Test_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Flags are value copies; warnings go through Utilities.Clone.
        /// </summary>
        public Test_StateClass(Test_StateClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Summary = other.Summary;
            this.Detail = other.Detail;
        }
        ~Test_StateClass()
        {
        }
        public string TagName { get { return "Test_StateClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public bool Summary { get; set; }
        // Data
        public bool Detail { get; set; }

        /// <summary>
        /// True if either flag is set; both can be true at once.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Summary || Detail;
            }
        }
        public Test_StateClass Clone()
        {
            return new Test_StateClass(this);
        }
        /// <summary>
        /// With only Summary set, gives
        /// &lt;Test_StateClass&gt;&lt;Summary&gt;true&lt;/Summary&gt;&lt;Detail&gt;false&lt;/Detail&gt;&lt;/Test_StateClass&gt;.
        /// forReport is not read.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Summary"), Summary));
            xElement.Add(new XElement(XName.Get("Detail"), Detail));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Null or misnamed input leaves both flags as they were and adds one "Invalid
                // element" warning.
                if (xElement?.Name == TagName)
                {
                    // Children are read by name in any order; a missing one keeps its value and a
                    // repeated one overwrites it.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Summary":
                                // "TRUE" and " false " parse; "yes" throws, and the catch ends the
                                // walk.
                                Summary = bool.Parse(xNode.Value);
                                break;
                            case "Detail":
                                Detail = bool.Parse(xNode.Value);
                                break;
                            default:
                                // An unknown child is logged with its own path and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                                  xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                      xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // One warning for any failure; a Summary set before a failing Detail stays set.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Call this before a reload; LoadXml only appends.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

        }
        /// <summary>
        /// Returns a new copy of the list; it is empty if nothing was logged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

    
            return list;
        }
        /// <summary>
        /// Sets the list to null, so GetErrors and ClearErrors throw afterwards; a second call does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

            }
            catch { }
        }

    }
}
