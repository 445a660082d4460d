/*
 * Extends the shared report fields with Cursor_Data and a TestTemplatesReportSettings object.
 * GetXml writes the nested form: a Base_ReportElement child, Cursor_Data, and a ReportSetting
 * wrapper. LoadXml reads that form, and it also reads a flat form where the shared fields appear
 * directly under the root. Before reading, it resets ID, InsertDateTime and Priority, so values
 * missing from the input take defaults instead of keeping earlier values.
 */
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class InstrumentReportElement : Base_ReportElement, System.ICloneable
    {
        public InstrumentReportElement()
        {
            // Created up front so that GetXml and LoadXml always have a settings object to work
            // with.
            Cursor_Data = "";

            ReportSetting = new TestTemplatesReportSettings();
        }

        public InstrumentReportElement(InstrumentReportElement other) : base(other)
        {
            Cursor_Data = other.Cursor_Data;

            // The source's settings must be non-null and of this type for the cast and Clone to
            // succeed.
            ReportSetting = (TestTemplatesReportSettings)other.ReportSetting.Clone();
        }

        public string Cursor_Data { get; set; }


        /// <summary>
        /// Returns null through as if the base slot holds settings of another type.
        /// </summary>
        public new TestTemplatesReportSettings ReportSetting { get => base.ReportSetting as TestTemplatesReportSettings; set => base.ReportSetting = value; }

        public new object Clone()
        {
            return new InstrumentReportElement(this);
        }

        public new XElement GetXml(bool forReport = false)
        {
            // Declared with new; a call through a base reference runs the base GetXml and leaves
            // out Cursor_Data and the settings.
            XElement xElement = new XElement(XName.Get("InstrumentReportElement"));
            xElement.Add(base.GetXml(false));

            xElement.Add(new XElement(XName.Get(nameof(Cursor_Data)), Cursor_Data));

            xElement.Add(new XElement(XName.Get(nameof(ReportSetting)), ReportSetting.GetXml(false)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public new void LoadXml(XElement xElement)
        {
            string name = nameof(InstrumentReportElement);
            try
            {
                if (xElement.Name == name)
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    // These three are reset because the flat form has no cases for InsertDateTime
                    // or Priority. In that form they keep these defaults, while a nested base
                    // element later replaces them.
                    ID = 0;
                    InsertDateTime = System.DateTime.Now;
                    Priority = 0;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            // Signal_View is accepted without effect, as in the base loader.
                            case "Signal_View":
                                break;
                            case nameof(Base_ReportElement):
                                // Nested form: the shared fields are read by the base loader,
                                // which also resets ID again.
                                base.LoadXml(currentElement);
                                break;
                            case nameof(Cursor_Data):
                                Cursor_Data = currentElement.Value;
                                break;
                            case nameof(ReportSetting):
                                // Only the wrapper's first child element is handed to the
                                // settings.
                                ReportSetting.LoadXml(currentElement.FirstNode as XElement);
                                break;
                            // Flat form: shared fields found directly under the root are set here
                            // with the same parsing as the base loader. A bad ID throws into the
                            // catch below, which stops the loop.
                            case nameof(ID):
                                ID = int.Parse(currentElement.Value);
                                break;
                            case nameof(Test_Setting):
                                Test_Setting = currentElement.Value;
                                break;
                            case nameof(Assessment):
                                Assessment = currentElement.Value;
                                break;
                            case nameof(SignalView):
                                SignalView = currentElement.Value;
                                break;
                            case nameof(Title):
                                Title = currentElement.Value;
                                break;
                            case nameof(Comment):
                                Comment = currentElement.Value;
                                break;
                            case nameof(Status):
                                Status = bool.Parse(currentElement.Value);
                                break;
                            case nameof(Wiring):
                                Wiring = currentElement.Value;
                                break;
                            case nameof(TestType):
                                TestType = currentElement.Value;
                                break;
                            default:
                                // In the flat form, InsertDateTime and Priority children land here
                                // as Unknown element warnings.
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
                // Any exception ends the loop, and its effect is recorded as one Invalid element
                // warning. Fields already set keep their new values.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
