/*
 * Holds four flags and a saved template name and carries them as XML: GetXml writes one child
 * element per property under a NewArgumentParameters root, ToString returns that XML as text, and
 * the string constructor parses such text back through LoadXml. Problems found while loading are
 * not thrown but gathered as warnings in ErrorWarnings, which GetErrors copies and ClearErrors
 * empties. Argument uses the text form as the value of its NewArgument switch.
 */
using QuareLia.DataManager;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Extra
{
    public class NewArgumentParameters : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// Defaults are all flags false and an empty template name, which LoadXml keeps for any
        /// element it does not find.
        /// </summary>
        public NewArgumentParameters()
        {
            IsCustomTemplate = false;
            Devices = false;
            GlobalSetting = false;
            ReportSettings = false;

            SavedTemplate = "";

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// XElement.Parse runs before LoadXml's try block, so malformed text throws out of this
        /// constructor instead of becoming a warning.
        /// </summary>
        public NewArgumentParameters(string newArgument) : this()
        {
            ErrorWarnings.Clear();
            LoadXml(XElement.Parse(newArgument));
        }


        public bool IsCustomTemplate { get; set; }
        public bool Devices { get; set; }
        public bool GlobalSetting { get; set; }
        public bool ReportSettings { get; set; }
        public string SavedTemplate { get; set; }

        /// <summary>
        /// Collects warnings from LoadXml; Dispose sets it to null, after which ClearErrors and
        /// GetErrors throw.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }

        /// <summary>
        /// Returns a copy, so callers changing the list do not alter the stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Booleans are written as 'true' or 'false', the form bool.Parse in LoadXml reads back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("NewArgumentParameters"));

            result.Add(new XElement(XName.Get("IsCustomTemplate"), IsCustomTemplate));
            result.Add(new XElement(XName.Get("Devices"), Devices));
            result.Add(new XElement(XName.Get("GlobalSetting"), GlobalSetting));
            result.Add(new XElement(XName.Get("ReportSettings"), ReportSettings));

            result.Add(new XElement(XName.Get("SavedTemplate"), SavedTemplate));

            return result;
        }

        /// <summary>
        /// Reads only an element named NewArgumentParameters; any other root adds an 'Invalid
        /// element' warning and changes nothing.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string typeName = "NewArgumentParameters";
            try
            {
                if (xElement.Name.LocalName == typeName)
                {
                    // No attributes are expected, so each one adds an 'Unknown attribute' warning.
                    for (XAttribute element = xElement.FirstAttribute; element != null; element = element.NextAttribute)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown attribute"
                                                    , typeName
                                                    , xElement.Name.LocalName
                                                    , Utilities.GetPath(xElement)
                                                    , ErrorWarningTypes.Warning));
                                break;
                        }
                    }


                    // Each child node is cast to XElement; a text or comment child, or a value
                    // bool.Parse rejects, throws into the catch below, so properties read before
                    // that point keep their new values and later children are skipped.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "IsCustomTemplate": IsCustomTemplate = bool.Parse(element.Value); break;
                            case "Devices": Devices = bool.Parse(element.Value); break;
                            case "GlobalSetting": GlobalSetting = bool.Parse(element.Value); break;
                            case "ReportSettings": ReportSettings = bool.Parse(element.Value); break;

                            case "SavedTemplate": SavedTemplate = element.Value; break;

                            // Unknown children are reported by name and path and then skipped,
                            // letting the rest load.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element"
                                                                , typeName
                                                                , element.Name.LocalName
                                                                , Utilities.GetPath(element)
                                                                , ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                        , typeName
                                                                        , xElement.Name.LocalName
                                                                        , Utilities.GetPath(xElement)
                                                                        , ErrorWarningTypes.Warning));
                }

            }
            catch (Exception)
            {
                // Any exception while reading ends up here as one 'Invalid element' warning rather
                // than reaching the caller.
                ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                    , typeName
                                                                    , xElement.Name.LocalName
                                                                    , Utilities.GetPath(xElement)
                                                                    , ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Text form of GetXml, which the string constructor parses back.
        /// </summary>
        public override string ToString()
        {
            return GetXml().ToString();
        }
    }
}
