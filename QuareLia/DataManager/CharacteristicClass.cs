/*
 * Holds three bool selections and moves them to and from one XML element named by TagName, with
 * one child per flag. LoadXml matches children by local name and records problems in ErrorWarnings
 * instead of throwing. GetErrors copies that list out and ClearErrors empties it. _checked reports
 * whether any flag is set, and Clone goes through the copy constructor.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class CharacteristicClass : IDisposable
    {
        public CharacteristicClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public CharacteristicClass(CharacteristicClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            LE = other.LE;
            LL = other.LL;
            All = other.All;
        }

        ~CharacteristicClass()
        {
        }

        public string TagName { get { return "CharacteristicClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool LE { get; set; }
        public bool LL { get; set; }
        public bool All { get; set; }


        /// <summary>
        /// True when at least one flag is set; for example LE false, LL true, All false gives true,
        /// and all three false gives false.
        /// </summary>
        public bool _checked => LE || LL || All;

        public CharacteristicClass Clone() => new CharacteristicClass(this);

        public XElement GetXml(bool forReport = false)
        {
            // With LE true and the others false this yields a CharacteristicClass element with
            // children LE "true", LL "false" and All "false". bool.Parse in LoadXml reads that
            // lowercase text back.
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("LE"), LE));
            element.Add(new XElement(XName.Get("LL"), LL));
            element.Add(new XElement(XName.Get("All"), All));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null or differently named root adds an Invalid element warning and leaves all
                // flags unchanged.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Nothing is reset first, so a missing child keeps its flag's current value
                    // and a repeated child lets the later value win. A child node that is not an
                    // element makes the cast throw into the catch.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "LE":
                                // Text that bool.Parse rejects throws into the catch, so flags set
                                // by earlier children stay and later children are not read.
                                LE = bool.Parse(element.Value);
                                break;

                            case "LL":
                                LL = bool.Parse(element.Value);
                                break;

                            case "All":
                                All = bool.Parse(element.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            { ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning)); }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region IDisposable
        /// <summary>
        /// After this ErrorWarnings is null, so ClearErrors and GetErrors throw, and so does any
        /// LoadXml path that adds a warning.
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
