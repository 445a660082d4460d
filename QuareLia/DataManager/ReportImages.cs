using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report images are images in the report (ReportData.cshtml) at a specified location by name.
    /// </summary>
    public class ReportImages : ICloneable, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportImages"/> class.
        /// </summary>
        public ReportImages()
        {
            // Name starts empty and Value starts as an empty stream, so GetXml works on a fresh
            // instance without null checks.
            Name = "";
            Value = new MemoryStream();
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copy constructor - includes errors and warnings.
        /// </summary>
        /// <param name="other">The other ReportImages to copy.</param>
        public ReportImages(ReportImages other)
        {
            // The error list goes through Utilities.Clone, so adding to or clearing one object's
            // warnings leaves the other object's list alone.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Name = other.Name;
            // Value is assigned by reference, so the copy and the original hold the same
            // MemoryStream object; reading or writing through either one moves the shared position
            // and changes the shared content.
            Value = other.Value;
        }
        /// <summary>
        /// Finalizes an instance of the <see cref="ReportImages"/> class.
        /// </summary>
        ~ReportImages()
        {
        }
        #region Functions
        /// <summary>
        /// Gets and sets a list of <see cref="ErrorWarning"/> objects for the report images.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Gets the name of the report image in ReportData.cshtml.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets the Value or bitmap of the image.
        /// </summary>
        public MemoryStream Value { get; set; }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Makes a deep copy of self.
        /// </summary>
        /// <returns>A deep copy of self.</returns>
        public virtual object Clone()
        {
            // The result has exactly the state the copy constructor gives, including the shared
            // Value stream.
            return new ReportImages(this);
        }
        /// <summary>
        /// Gets the XML element representation of self.
        /// Indicating whether this is for the report itself or not.
        /// </summary>
        /// <param name="forReport">True to return a report XML.</param>
        /// <returns>The XML element from self.</returns>
        public virtual XElement GetXml(bool forReport = false)
        {
            // The element and child names here must match the names LoadXml switches on, or a
            // saved image cannot be read back.
            XElement xElement = new XElement(XName.Get("ReportImages"));

            // Name.
            xElement.Add(new XElement(XName.Get("Name"), Name));

            // Value.
            xElement.Add(new XElement(XName.Get("Value"), Utilities.StreamToString(Value, "")));

            return xElement;
        }
        /// <summary>
        /// Reads self from the provided XML element.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public virtual void LoadXml(XElement xElement)
        {
            string elementName = "ReportImages";
            try
            {
                // A null element throws at this line, so a null input ends in the catch below and
                // is recorded with an empty name and path.
                if (xElement.Name.LocalName == elementName)
                {
                    // Need to check for destination subnode.
                    for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        // Handle based on type.
                        switch (subElement.Name.LocalName)
                        {
                            case "Name":
                                // Reading is additive: fields with no matching child element keep
                                // whatever value they held before the call.
                                Name = subElement.Value;
                                break;

                            case "Value":
                                // Each load replaces Value with a new stream; the stream held
                                // before is not disposed here.
                                Value = Utilities.StringToStream(subElement.Value);
                                break;

                            default:
                                // Unknown children only add a warning, and reading goes on with
                                // the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, subElement.Name.LocalName,
                                    Utilities.GetPath(subElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }

                xElement = (XElement)xElement.NextNode;

            }
            catch
            {
                // Any exception, including a child node that is not an element (text or comment)
                // failing the XElement cast, stops reading at that point and leaves only this
                // warning; the fields read before it keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            try
            {
            }
            catch { }
        }
        #endregion
    }
}
