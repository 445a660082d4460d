/*
 * Stores two independent bool flags, Persian and Christian, and reads and writes them as a flat
 * XML element. Date_and_TimeClass creates it and wraps its element in <Format_Type>. It has no
 * nested sections, so it manages only its own warning list. Nothing here keeps the flags
 * exclusive: both can be true at once.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class Format_TypeClass : IDisposable
    {
        /// <summary>
        /// Both flags start false; only the warning list is allocated.
        /// </summary>
        public Format_TypeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Both flags are copied by value; warnings are copied through Utilities.Clone.
        /// </summary>
        public Format_TypeClass(Format_TypeClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Persian = other.Persian;
            this.Christian = other.Christian;
        }
        ~Format_TypeClass()
        {
        }
        public string TagName { get { return "Format_TypeClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public bool Persian { get; set; }
        // Data
        public bool Christian { get; set; }

        /// <summary>
        /// True if either flag is set; both true also gives true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Persian || Christian;
            }
        }
        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }
        /// <summary>
        /// With only Christian set, writes
        /// &lt;Format_TypeClass&gt;&lt;Persian&gt;false&lt;/Persian&gt;&lt;Christian&gt;true&lt;/Christian&gt;&lt;/Format_TypeClass&gt;.
        /// forReport is not read.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Persian"), Persian));
            xElement.Add(new XElement(XName.Get("Christian"), Christian));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Null or misnamed input adds one "Invalid element" warning and keeps both flags.
                if (xElement?.Name == TagName)
                {
                    // Children are read by name in any order; a missing one keeps its flag as it
                    // was.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Persian":
                                // The parse ignores case; any other text throws to the catch.
                                Persian = bool.Parse(xNode.Value);
                                break;
                            case "Christian":
                                Christian = bool.Parse(xNode.Value);
                                break;
                            default:
                                // An unknown child is logged with its path and skipped.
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
                // One warning for any failure; a flag parsed earlier keeps its new value.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Call this before a reload, since LoadXml appends to the list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

        }
        /// <summary>
        /// Returns a new list, so changing it does not touch the stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

    
            return list;
        }
        /// <summary>
        /// Afterwards the list is null, so GetErrors and ClearErrors throw; a second call does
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
