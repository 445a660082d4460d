/*
 * Holds the link of one value to an XRio entry: whether it is linked, whether the link is broken,
 * the channel path, and a factor and an offset that default to 1 and 0. LoadXml fills these fields
 * from a LinkToXRioData element and collects problems as warnings in ErrorWarnings. Clone produces
 * a separate object, while Copy overwrites an existing one in place, so every holder of that
 * reference sees the new values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;



namespace QuareLia.DataManager
{
    public class LinkToXRioData : IDisposable
    {


        /// <summary>
        /// Starts unlinked with an empty path; CanLinkToXRio keeps the bool default, false.
        /// </summary>
        public LinkToXRioData()
        {

            ErrorWarnings = new List<ErrorWarning>();
            IsLinked = false;
            IsLinkBroken= false;
            Path = "";
            Factor = 1;
            Offset = 0;

        }


        /// <summary>
        /// Copies the five link fields and clones the warnings list, so the copy owns its own list.
        /// </summary>
        public LinkToXRioData(LinkToXRioData other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            IsLinked = other.IsLinked;
            IsLinkBroken = other.IsLinkBroken;
            Path = other.Path;
            Factor = other.Factor;
            Offset =  other.Offset;

        }
        ~LinkToXRioData()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }


        public bool CanLinkToXRio { get; set; }
        public bool IsLinked { get; set; }
        public bool IsLinkBroken { get; set; }
        /// <summary>
        /// Full Path Of Channel
        /// </summary>
        public string Path { get; set; }
        public double Factor { get; set; }
        public double Offset { get; set; }

        public LinkToXRioData Clone()
        {
            return new LinkToXRioData(this);
        }

        /// <summary>
        /// Overwrites the five link fields in place; the receiver keeps its own ErrorWarnings and
        /// CanLinkToXRio.
        /// </summary>
        public void Copy(LinkToXRioData other)
        {
            IsLinked = other.IsLinked;
            IsLinkBroken = other.IsLinkBroken;
            Path = other.Path;
            Factor = other.Factor;
            Offset =  other.Offset;
        }

        /// <summary>
        /// Empties and drops the warnings list, so ClearErrors and GetErrors throw after this.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();

                this.ErrorWarnings = null;
            }
            catch { }
        }
       
        #region Converters


        /// <summary>
        /// Reads children by name into the fields. The factor element is matched in lower case, and
        /// XML names are case-sensitive, so an element named Factor falls to the unknown-element
        /// warning. Unit, Value and Result are skipped silently. A non-element child or a null
        /// argument throws, and the catch ends the read with one Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string node = "LinkToXRioData";

            try
            {
                if (xElement.Name == node)
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {

                        switch (element.Name.LocalName)
                        {
                            case "Unit":
                            case "Value":
                            case "Result":
                            {
                                break;
                            }
                            case "IsLinked" :
                            {
                                IsLinked = Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "IsLinkBroken" :
                            {
                                IsLinkBroken =  Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "Path" :
                            {
                                Path = element.Value;
                                break;
                            }
                            case "factor" :
                            {
                                Factor =  Utilities.ParseDouble(element, node, ErrorWarnings);
                                break;
                            }
                            case "Offset" :
                            {
                                Offset =  Utilities.ParseDouble(element, node, ErrorWarnings);
                                break;
                            }
                            default:
                                {
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", node, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }

                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }


        #endregion


        #region Error Warning Manager 

        /// <summary>
        /// Empties only this object's list.
        /// </summary>
        public void ClearErrors() => ErrorWarnings.Clear();


        /// <summary>
        /// Returns a copy of the list, so callers can change the result freely.
        /// </summary>
        public List<ErrorWarning> GetErrors() => new List<ErrorWarning>(this.ErrorWarnings);

        #endregion


    }

}
