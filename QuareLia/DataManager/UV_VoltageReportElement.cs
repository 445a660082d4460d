/*
 * Extends the shared report fields with four strings (Test_Plan, Table_View, Detail_View,
 * Cursor_Data) and a UV_VoltageReportSettings object. GetXml nests the base element, then the four
 * strings, then a ReportSetting wrapper holding the settings' XML. LoadXml matches children by
 * name and sends the nested base element and the settings to their own loaders. Clone copies the
 * strings and clones the settings.
 */
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class UV_VoltageReportElement : Base_ReportElement, System.ICloneable
    {
        public UV_VoltageReportElement()
        {
            // Starting as empty strings means GetXml writes empty elements for these fields
            // instead of leaving them out.
            Test_Plan = "";
            Table_View = "";
            Detail_View = "";

            Cursor_Data = "";

            // Created up front so that GetXml and LoadXml always have a settings object to work
            // with.
            ReportSetting = new UV_VoltageReportSettings();
        }

        public UV_VoltageReportElement(UV_VoltageReportElement other) : base(other)
        {
            Test_Plan = other.Test_Plan;
            Table_View = other.Table_View;
            Detail_View = other.Detail_View;

            Cursor_Data = other.Cursor_Data;

            // The source's settings must be non-null and of this type, or the cast and Clone fail.
            ReportSetting = (UV_VoltageReportSettings)other.ReportSetting.Clone();
        }

        public string Test_Plan { get; set; }

        public string Table_View { get; set; }

        public string Detail_View { get; set; }

        public string Cursor_Data { get; set; }

        /// <summary>
        /// Returns null through as if the base slot holds settings of another type; the setter
        /// writes the base slot that ClearErrors uses.
        /// </summary>
        public new UV_VoltageReportSettings ReportSetting { get => base.ReportSetting as UV_VoltageReportSettings; set => base.ReportSetting = value; }

        public new object Clone()
        {
            return new UV_VoltageReportElement(this);
        }

        /// <summary>
        /// Declared with new, so a call through a Base_ReportElement reference writes only the
        /// shared fields.
        /// </summary>
        public new XElement GetXml(bool forReport = false)
         {
            XElement xElement = new XElement(XName.Get("UV_VoltageReportElement"));
            // The nested base element is read back by the Base_ReportElement case in LoadXml.
            xElement.Add(base.GetXml(false));

            xElement.Add(new XElement(XName.Get(nameof(Test_Plan)), Test_Plan));
            xElement.Add(new XElement(XName.Get(nameof(Table_View)), Table_View));
            xElement.Add(new XElement(XName.Get(nameof(Detail_View)), Detail_View));
            xElement.Add(new XElement(XName.Get(nameof(Cursor_Data)), Cursor_Data));
            // Only the first child of this wrapper is read back, by the ReportSetting case below.
            xElement.Add(new XElement(XName.Get(nameof(ReportSetting)), ReportSetting.GetXml(false)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public new void LoadXml(XElement xElement)
        {
            string name = nameof(UV_VoltageReportElement);
            try
            {
                // Any other root name adds one Invalid element warning and changes no field.
                if (xElement.Name == name)
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    // base.LoadXml resets ID again and reads it from the nested element, if
                    // present.
                    ID = 0;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            case nameof(Base_ReportElement):
                                base.LoadXml(currentElement);
                                break;
                            case nameof(Test_Plan):
                                Test_Plan = currentElement.Value;
                                break;
                            case nameof(Table_View):
                                Table_View = currentElement.Value;
                                break;
                            case nameof(Detail_View):
                                Detail_View = currentElement.Value;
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
                // Any exception ends the loop with one Invalid element warning. Fields read
                // earlier keep their new values.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
