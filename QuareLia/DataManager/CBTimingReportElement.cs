/*
 * Extends the shared report fields with Sequence, Cursor_Data and a CBTimingReportSettings object.
 * GetXml nests the base element first, then its own string fields, then a ReportSetting wrapper
 * holding the settings' XML. LoadXml walks those children and passes each nested part to
 * base.LoadXml or to the settings' own LoadXml. Copies made by Clone get their own settings object
 * from the settings' Clone.
 */
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class CBTimingReportElement : Base_ReportElement, System.ICloneable
    {
        public CBTimingReportElement()
        {
            Sequence = "";
            Cursor_Data = "";

            // Created up front so that GetXml and LoadXml always have a settings object to work
            // with.
            ReportSetting = new CBTimingReportSettings();
        }

        public CBTimingReportElement(CBTimingReportElement other) : base(other)
        {
            Sequence = other.Sequence;
            Cursor_Data = other.Cursor_Data;

            // other.ReportSetting is dereferenced here, so the source must hold settings of this
            // type; a null value throws.
            ReportSetting = (CBTimingReportSettings)other.ReportSetting.Clone();
        }

        public string Sequence { get; set; }

        public string Cursor_Data { get; set; }


        /// <summary>
        /// Reads through as, so it returns null if the base slot holds settings of another type.
        /// The setter writes the base slot, which is also the one base ClearErrors uses.
        /// </summary>
        public new CBTimingReportSettings ReportSetting { get => base.ReportSetting as CBTimingReportSettings; set => base.ReportSetting = value; }

        public new object Clone()
        {
            return new CBTimingReportElement(this);
        }

        /// <summary>
        /// Declared with new, so a call through a Base_ReportElement reference runs the base method
        /// and writes only the shared fields.
        /// </summary>
        public new XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("CBTimingReportElement"));
            // The base XML is added as one child element, not merged in, which is why LoadXml
            // looks for a Base_ReportElement child.
            xElement.Add(base.GetXml(false));

            xElement.Add(new XElement(XName.Get(nameof(Sequence)), Sequence));
            xElement.Add(new XElement(XName.Get(nameof(Cursor_Data)), Cursor_Data));

            // Only the first child of this wrapper is read back, by the ReportSetting case in
            // LoadXml.
            xElement.Add(new XElement(XName.Get(nameof(ReportSetting)), ReportSetting.GetXml(false)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public new void LoadXml(XElement xElement)
        {
            string name = nameof(CBTimingReportElement);
            try
            {
                if (xElement.Name == name)
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    // base.LoadXml resets ID again and then reads it from the nested element, if
                    // one is present.
                    ID = 0;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            case nameof(Base_ReportElement):
                                base.LoadXml(currentElement);
                                break;
                            case nameof(Sequence):
                                Sequence = currentElement.Value;
                                break;
                            case nameof(Cursor_Data):
                                Cursor_Data = currentElement.Value;
                                break;
                            case nameof(ReportSetting):
                                ReportSetting.LoadXml(currentElement.FirstNode as XElement);
                                break;
                            default:
                                // Warnings from this level and from the nested base element go
                                // into the same ErrorWarnings list.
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
