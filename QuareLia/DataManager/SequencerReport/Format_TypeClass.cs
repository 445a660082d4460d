/*
 * Keeps two flags, Persian and Christian, saves and restores them as child elements of a
 * Format_TypeClass XML element, and records problems found while loading as warnings. The two
 * flags are independent: nothing here keeps them exclusive, so both or neither may be true, and
 * _checked only tells whether at least one is.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Format_TypeClass : IDisposable
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Persian { get; set; }
        public bool Christian { get; set; }
        /// <summary>
        /// Reading gives Persian OR Christian; assigning sets both, so assigning true selects both
        /// at once.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Persian || Christian;
            }
            internal set
            {
                Persian = Christian = value;
            }
        }

        public string TagName
        {
            get
            {
                return "Format_TypeClass";
            }
        }

        public Format_TypeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Reads other's members directly, so other must not be null.
        /// </summary>
        public Format_TypeClass(Format_TypeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Persian = other.Persian;
            Christian = other.Christian;
        }

        ~Format_TypeClass()
        {
        }

        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement thisXml = new XElement(XName.Get(TagName));

            // Written as lower-case true or false, which bool.Parse reads back.
            thisXml.Add(new XElement(XName.Get("Persian"), Persian));
            thisXml.Add(new XElement(XName.Get("Christian"), Christian));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // Only an unqualified Format_TypeClass element is accepted; null or another name
                // adds an Invalid element warning and leaves both flags as they were.
                if (xElement?.Name == TagName)
                {
                    // A missing child leaves that flag unchanged, so loading only Persian keeps
                    // Christian's earlier value; a non-element child throws in the cast and ends
                    // the load through the catch.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Persian":
                                Persian = bool.Parse(tempXml.Value);
                                break;
                            case "Christian":
                                Christian = bool.Parse(tempXml.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(tempXml), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A new list on each call, so the result is a snapshot.
            return new List<ErrorWarning>(ErrorWarnings);
        }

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
