/*
 * A leaf of the report settings tree with two flags, Persian and Christian, most likely for how
 * dates are shown. It saves them to XML and loads them back, logging problems in ErrorWarnings.
 * The two flags are independent: nothing here stops both, or neither, from being set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class Format_TypeClass : IDisposable
    {
        #region Constructors

        public Format_TypeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies both flags by value along with a copy of the error list.
        /// </summary>
        public Format_TypeClass(Format_TypeClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Persian = other.Persian;
            Christian = other.Christian;
        }
        ~Format_TypeClass()
        {
        }
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "Format_TypeClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Persian { get; set; }
        public bool Christian { get; set; }
        #endregion

        /// <summary>
        /// True when at least one flag is set. With both true or only one true it gives true; with
        /// both false it gives false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Persian || Christian);
            }

        }

        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }

        /// <summary>
        /// forReport is ignored. The output is
        /// &lt;Format_TypeClass&gt;&lt;Persian&gt;…&lt;/Persian&gt;&lt;Christian&gt;…&lt;/Christian&gt;&lt;/Format_TypeClass&gt;.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Persian"), Persian));
            retValue.Add(new XElement(XName.Get("Christian"), Christian));

            return retValue;


        }

        /// <summary>
        /// Expects the &lt;Format_TypeClass&gt; root, which Date_and_TimeClass takes from inside
        /// its &lt;Format_Type&gt; wrapper. A missing child leaves the matching flag unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var xElementNode = (XElement)xElement.FirstNode;
                        xElementNode != null;
                        xElementNode = (XElement)xElementNode.NextNode)
                    {
                        switch (xElementNode.Name.LocalName)
                        {
                            case "Persian":
                                Persian = bool.Parse(xElementNode.Value);
                                continue;
                            case "Christian":
                                Christian = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        // Any child other than Persian or Christian adds one warning per
                        // occurrence, and loading goes on with its siblings.
                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" :
                            Utilities.GetPath(xElementNode, "/", false), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

                }

            }
            catch
            {
                // For example, <Persian>yes</Persian> makes bool.Parse throw. Loading stops there,
                // and one "Invalid element" warning is logged.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            return retValue;
        }

        /// <summary>
        /// Sets ErrorWarnings to null; the two flags are left as they are.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {

            }

        }

    }
}
