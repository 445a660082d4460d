/*
 * Extends the shared report fields with TableOfPoint, Lissajous and an ExitationReportSettings
 * object, and converts them to and from XML. The written form nests the base element, the two
 * strings and a ReportSetting wrapper. LoadXml also accepts roots named CTExitationReportElement
 * and InstrumentReportElement and parses them with the same child rules. Clone copies the fields
 * and clones the settings, so no settings object is shared between copies.
 */
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class ExitationReportElement : Base_ReportElement, System.ICloneable
    {
        public ExitationReportElement()
        {
            TableOfPoint = "";
            Lissajous = "";

            // Created up front so that GetXml and LoadXml always have a settings object to work
            // with.
            ReportSetting = new ExitationReportSettings();
        }

        public ExitationReportElement(ExitationReportElement other) : base(other)
        {
            TableOfPoint = other.TableOfPoint;
            Lissajous = other.Lissajous;

            // The source's settings must be non-null and of this type, or the cast and Clone call
            // fail.
            ReportSetting = (ExitationReportSettings)other.ReportSetting.Clone();
        }

        public string TableOfPoint { get; set; }

        public string Lissajous { get; set; }

        /// <summary>
        /// Returns null through as if the base slot holds settings of another type.
        /// </summary>
        public new ExitationReportSettings ReportSetting { get => base.ReportSetting as ExitationReportSettings; set => base.ReportSetting = value; }

        public new object Clone()
        {
            return new ExitationReportElement(this);
        }

        /// <summary>
        /// Declared with new, so a call through a base reference writes only the shared fields.
        /// </summary>
        public new XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("ExitationReportElement"));
            // The nested base element is read back by the Base_ReportElement case in LoadXml.
            xElement.Add(base.GetXml(false));

            xElement.Add(new XElement(XName.Get(nameof(TableOfPoint)), TableOfPoint));
            xElement.Add(new XElement(XName.Get(nameof(Lissajous)), Lissajous));

            xElement.Add(new XElement(XName.Get(nameof(ReportSetting)), ReportSetting.GetXml(false)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public new void LoadXml(XElement xElement)
        {
            string name = nameof(ExitationReportElement);
            try
            {
                // For example, XML written by InstrumentReportElement.GetXml passes this check,
                // but its Cursor_Data child has no case below and is recorded as an Unknown
                // element warning.
                if (xElement.Name == name || xElement.Name == "CTExitationReportElement" || xElement.Name == "InstrumentReportElement")
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    // Reset before the loop; the nested base element then sets ID again if it
                    // carries one.
                    ID = 0;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            case nameof(Base_ReportElement):
                                base.LoadXml(currentElement);
                                break;
                            case nameof(TableOfPoint):
                                TableOfPoint = currentElement.Value;
                                break;
                            case nameof(Lissajous):
                                Lissajous = currentElement.Value;
                                break;
                            case nameof(ReportSetting):
                                // Only the wrapper's first child element is handed to the
                                // settings.
                                ReportSetting.LoadXml(currentElement.FirstNode as XElement);
                                break;
                            default:
                                // Warnings from both levels go into the same ErrorWarnings list.
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element", name, currentElement.Name.LocalName,
                                    Utilities.GetPath(currentElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
