/*
 * Wraps a single voltage Content, VDC, which can be linked to a value in this object's own XRio
 * data container. LoadXRio fills that container from a file and refreshes a linked value. LoadXml
 * does the same refresh after reading the content, so a linked VDC follows the XRio data rather
 * than only the stored number. Problems while loading become warnings in ErrorWarnings, and the
 * exception message is included when one is thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;


namespace QuareLia.DataManager
{
    public class VccVDCFile: IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// GetXml and LoadXml both use this element name, which keeps the two in step.
        /// </summary>
        private string _TagName = "VccVDCFile";

        #region Constructors

        public VccVDCFile()
        {
            ErrorWarnings = new List<ErrorWarning>();

            // The container belongs to this object, and VDCContent is bound to it so that link
            // lookups resolve against whatever LoadXRio loads.
            XRioData = new XRioDataContainer(false);
            VDCContent = new Content(FormatTypes.Voltage, "XXXXXXXXXX")
            {
                XRioData = this.XRioData,
                Tag = "VDC",
                DefaultSelectionBackColor = System.Drawing.Color.White,
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems
            };
            
            VDCContent.CanLinkToXRIO = true;
            // This is the starting value before any load; a linked value is replaced by
            // UpdateValueByLink.
            VDCContent.Value = 150.0;
        }

        public VccVDCFile(VccVDCFile other)
        {
        }
        #endregion


        #region Properties

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Content VDCContent { get; set; }

        public string XRioPath { get; set; }

        public XRioDataContainer XRioData { get; set; }

        #endregion

        public int DelayBeforeClosing { get; set; }

        public void LoadXRio(string xrioPath)
        {
            // The XRio file is loaded first so that the link refresh below reads the new data; an
            // unlinked VDC keeps its value.
            Utilities.Load_Zip(XRioData.XRio, xrioPath);
            if (VDCContent.IsLinkedToXRIO)
            {
                VDCContent.UpdateValueByLink();
            }
        }

        #region Error/Warning

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }


        #endregion

        public object Clone()
        {
            return new VccVDCFile(this);
        }

        #region Error/Warning

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion


        #region File/XML Methods

        public XElement GetXml(bool forReport)
        {
            XElement element = new XElement(XName.Get(_TagName));
            element.Add(new XElement(XName.Get("VDC"), VDCContent.GetXml(false)));
            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement.Name == _TagName)
                {
                    //Iterate on Attributes
                    for (XAttribute attribute = xElement.FirstAttribute; attribute != null; attribute = Utilities.NextAttribute(attribute))
                    {
                        string attributeName = attribute.Name.LocalName;
                        // No attributes are expected, so each one found is reported as unknown and
                        // loading continues.
                        ErrorWarnings.Add(new ErrorWarning("Unknown Attribute!", _TagName, attributeName, Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                    }

                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = Utilities.NextElement(element))
                    {
                        string elementName = element.Name.LocalName;
                        switch (elementName)
                        {
                            case "VDC":
                                // The VDC element wraps the content's own XML one level down.
                                VDCContent.LoadXml(Utilities.FirstElement(element));
                                // Refreshing after the load makes a linked VDC take its value from
                                // the currently loaded XRio data instead of the saved number.
                                if (VDCContent.IsLinkedToXRIO)
                                {
                                    VDCContent.UpdateValueByLink();
                                }
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown Element", _TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }//switch (element.Name)
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid Element!", _TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception ex)
            {
                // Unlike the other loaders in this document, the warning text keeps the exception
                // message; a null xElement also ends up here, with an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Exception! " + ex.Message, _TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
