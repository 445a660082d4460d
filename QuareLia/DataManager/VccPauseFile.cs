/*
 * Holds what a pause is shown with: an image, a description, and the font and colour for that
 * text, plus a list of load warnings. GetXml writes each part as element text, turning the image
 * into a string from a BMP and the colour into a Win32 colour string. LoadXml reads the same names
 * back with the matching Utilities decoders. Unknown children and malformed input become warnings
 * in ErrorWarnings instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using System.Drawing;

using QuareLia;

using QuareLia.Interfaces;


namespace QuareLia.DataManager
{
    public class VccPauseFile : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Constructors/Destructors
        public VccPauseFile(string fileName = "")
        {
            ErrorWarnings = new List<ErrorWarning>();
            // Only the default empty name creates an image, a 20 by 20 bitmap filled red; any
            // other name leaves Image null until LoadXml sets it, and GetXml reads Image without a
            // null check.
            if (fileName == "")
            {
                Image = new System.Drawing.Bitmap(20, 20);
                Utilities.FillImage(Image, System.Drawing.Color.Red);
            }
        }

        ~VccPauseFile()
        { }

        #endregion

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public System.Drawing.Image Image { get; set; }

        public string Description { get; set; }

        public System.Drawing.Font Font { get; set; }

        public System.Drawing.Color FontColor { get; set; }

        #endregion

        #region Error/Warning

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {

            // Returns a copy, so callers may change it without affecting ErrorWarnings.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        
        #endregion

        #region Load/save Methods

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("VccPauseFile"));
            // The image is always encoded as BMP, so an image loaded in another format is written
            // back as a bitmap.
            element.Add(new XElement(XName.Get("Image"), Utilities.StreamToString(Image.ImageToStream(System.Drawing.Imaging.ImageFormat.Bmp), "")));
            element.Add(new XElement(XName.Get("Description"), Description));
            element.Add(new XElement(XName.Get("Font"), Utilities.GetString(Font)));
            element.Add(new XElement(XName.Get("FontColor"), Utilities.GetWin32ColorString(FontColor)));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            string tagName = "VccPauseFile";
            try
            {
                if (xElement.Name == tagName)
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Image":
                                // The stored string is turned back into a stream for
                                // Image.FromStream, and the result replaces the current Image.
                                Image = System.Drawing.Image.FromStream(Utilities.StringToStream(element.Value));
                                break;

                            case "Description":
                                Description = element.Value;
                                break;

                            case "Font":
                                Font = Utilities.Parse(Font, element.Value);
                                break;

                            case "FontColor":
                                FontColor = Utilities.ParseFromWin32ColorString(FontColor, element.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", tagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }//switch (element.Name.LocalName)
                    }// for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement or a decoding failure, such as a bad image string, lands here;
                // loading stops, and fields read before the failure keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion


        #region IDisposable

        public void Dispose()
        {
            try
            {
                // Clears and drops the warning list, then releases the image; any failure, such as
                // an image that is already null, is swallowed.
                ErrorWarnings.Clear();
                ErrorWarnings = null;

                Image.Dispose();
                Image = null;
            }
            catch { }
        }
        #endregion IDisposable
    }
}
