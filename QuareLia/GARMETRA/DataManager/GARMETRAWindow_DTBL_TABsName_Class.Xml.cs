/*
 * Writes a tab's name, visibility flag and index as three child elements and reads them back by
 * name, in any order. Load problems are added to ErrorWarnings instead of being thrown, so a bad
 * element leaves the tab partly loaded rather than failing the caller.
 */
using System;
using System.Xml.Linq;

using QuareLia.DataManager;

namespace QuareLia.GARMETRA.DataManager
{
    /// <summary>
    /// XML of a tab: its name, visibility and index. The table rows are not stored (like the copy
    /// constructor, which starts with an empty table).
    /// </summary>
    public partial class GARMETRAWindow_DTBL_TABsName_Class
    {
        public XElement GetXml(bool forReport = false)
        {
            var root = new XElement(XName.Get("GARMETRAWindow_DTBL_TABsName_Class"));
            root.Add(new XElement(XName.Get("TabName"), TabName));
            root.Add(new XElement(XName.Get("TabIsInvisible"), TabIsInvisible));
            // The bool and the int are written as text, for example "true" and "3", which LoadXml
            // passes to ParseBool and ParseDouble.
            root.Add(new XElement(XName.Get("TabIndex_If_All_Tabs_are_Visible"), TabIndex_If_All_Tabs_are_Visible));
            return root;
        }

        public void LoadXml(XElement xElement)
        {
            var readedXmlElement = "GARMETRAWindow_DTBL_TABsName_Class";
            try
            {
                if (xElement.Name.LocalName == readedXmlElement)
                {
                    for (XElement child = xElement.FirstNode as XElement; child != null; child = child.NextNode as XElement)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "TabName":
                                // The raw text is taken as it is, so an empty element gives an
                                // empty name.
                                TabName = child.Value;
                                break;
                            case "TabIsInvisible":
                                TabIsInvisible = Utilities.ParseBool(child, readedXmlElement, ErrorWarnings);
                                break;
                            case "TabIndex_If_All_Tabs_are_Visible":
                                // The value is parsed as a number and the cast truncates it, so a
                                // parsed 2.7 gives index 2.
                                TabIndex_If_All_Tabs_are_Visible = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                break;
                            default:
                                // An unknown child is only a warning, and the following children
                                // are still read.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", readedXmlElement, child.Name.LocalName, child.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", readedXmlElement, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                // This catches a null xElement, whose Name throws before the check, and anything
                // else that throws inside the try. The warning then names the root rather than the
                // child being read, and the children after it stay unread.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", readedXmlElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
    }
}
