/*
 * Report object that holds two UV_VoltageReportList collections, UOVoltageTest and Megger, on top
 * of Base_InstrumentReports. The indexer and Count expose them by position. GetXml writes the base
 * XML followed by one wrapper per list, and LoadXml hands each part back to its owner.
 * ClearErrors, GetErrors and Dispose pass through both lists and then the base class, in that
 * order. After Dispose both lists are null, so the list-using methods must not be called on a
 * disposed instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The UV_VoltageReport is a class for safe save report class object
    /// </summary>
    public class UV_VoltageReport : Base_InstrumentReports
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UV_VoltageReport"/> class.
        /// </summary>
        /// <param name="testTemplateType">The test template type.</param>
        public UV_VoltageReport(TestTemplateTypes testTemplateType) : base(testTemplateType)
        {
            // Both lists exist right after construction, which lets the indexer, GetXml and
            // LoadXml use them without null checks.
            UOVoltageTest = new UV_VoltageReportList();
            Megger = new UV_VoltageReportList();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UV_VoltageReport"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public UV_VoltageReport(UV_VoltageReport other) : base(other)
        {
            // The list is created only if the base constructor did not supply one, then emptied
            // before the copy is added.
            if (UOVoltageTest == null) UOVoltageTest = new UV_VoltageReportList();
            UOVoltageTest?.DisposeClear();
            // The list copy constructor clones each entry, so the copy and the source share no
            // UV_VoltageReportList entries.
            UOVoltageTest.AddRange(new UV_VoltageReportList(other.UOVoltageTest));

            if (Megger == null) Megger = new UV_VoltageReportList();
            Megger?.DisposeClear();
            Megger.AddRange(new UV_VoltageReportList(other.Megger));
        }

        /// <summary>
        /// Position 0 in the indexer.
        /// </summary>
        public UV_VoltageReportList UOVoltageTest { get; set; }

        /// <summary>
        /// Position 1 in the indexer.
        /// </summary>
        public UV_VoltageReportList Megger { get; set; }

        /// <summary>
        /// Gets the <see cref="System.Object"/> at the specified index.
        /// </summary>
        /// <value>
        /// The <see cref="System.Object"/>.
        /// </value>
        /// <param name="index">The index.</param>
        public override object this[int index] => index switch
        {
            0 => UOVoltageTest,
            1 => Megger,
            _ => default,
        };

        /// <summary>
        /// Matches the indexer: positions 0 and 1 return the two lists, and any other index returns
        /// null.
        /// </summary>
        public override int Count => 2;

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public new UV_VoltageReport Clone()
        {
            // Declared with new and typed as UV_VoltageReport, so callers get a full copy without
            // a cast.
            return new UV_VoltageReport(this);
        }

        public new XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("UV_VoltageReport"));
            // The base XML goes in as one child element, which LoadXml finds under the
            // Base_InstrumentReports name.
            xElement.Add(base.GetXml(false));

            // Each list's XML is wrapped in an element named after the property, which LoadXml
            // matches by name.
            xElement.Add(new XElement(XName.Get(nameof(UOVoltageTest)), UOVoltageTest.GetXml(false)));
            xElement.Add(new XElement(XName.Get(nameof(Megger)), Megger.GetXml(false)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public void LoadXml(XElement xElement)
        {
            string name = nameof(UV_VoltageReport);
            try
            {
                // Any other root name adds one warning and leaves both lists unchanged.
                if (xElement.Name == name)
                {
                    XElement currentElement = (XElement)xElement.FirstNode;
                    for (; currentElement != null; currentElement = (XElement)currentElement.NextNode)
                    {
                        switch (currentElement.Name.LocalName)
                        {
                            case nameof(Base_InstrumentReports):
                                base.LoadXml(currentElement);
                                break;
                            case nameof(UOVoltageTest):
                                // An empty wrapper is skipped, so the list keeps its current
                                // entries.
                                if (!currentElement.HasElements) continue;
                                // Only the wrapper's first child element is handed to the list
                                // loader.
                                UOVoltageTest.LoadXml(currentElement.FirstNode as XElement);
                                break;
                            case nameof(Megger):
                                if (!currentElement.HasElements) continue;
                                Megger.LoadXml(currentElement.FirstNode as XElement);
                                break;
                            default:
                                // Unknown children are recorded here, and loading goes on with the
                                // next sibling.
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

        /// <summary>
        /// Clears the errors.
        /// </summary>
        public new void ClearErrors()
        {
            // Lists first, then the base, so one call clears warnings at every level.
            UOVoltageTest.ClearErrors();
            Megger.ClearErrors();

            base.ClearErrors();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public new void Dispose()
        {
            // Both lists are set to null after DisposeClear, so ClearErrors, GetErrors and GetXml
            // throw if called afterward.
            UOVoltageTest?.DisposeClear();
            UOVoltageTest = null;

            Megger?.DisposeClear();
            Megger = null;

            base.Dispose();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        public new List<ErrorWarning> GetErrors()
        {
            // The result is a new list: base warnings first, then UOVoltageTest's, then Megger's.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());
            errorWarnings.AddRange(UOVoltageTest.GetErrors());
            errorWarnings.AddRange(Megger.GetErrors());
            return errorWarnings;
        }
    }
}
