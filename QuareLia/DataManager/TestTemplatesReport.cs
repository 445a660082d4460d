/*
 * Holds one test report per test template type and combines them into a single ordered list for
 * display. On load, GetXml's wrapper elements are routed to the matching sub-report, and
 * SetPriorityOfReport then rebuilds ReportListByPriority. That rebuild merges each report's test
 * objects with its flattened result elements, ordered by priority or by insert time, and renumbers
 * every Priority to its position in the combined list. HaveReport, Remove and ClearAll inspect or
 * change the sub-reports in place. ErrorWarnings collects problems found while loading, and
 * GetErrors gathers these together with the sub-reports' errors.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Aggregate over the eight sub-reports; each property is set in the constructor, so members
    /// other than ClearErrors and Dispose assume none of them is null.
    /// </summary>
    public class TestTemplatesReport : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// Each sub-report is built with its own TestTemplateTypes value.
        /// HaveReport(Base_InstrumentReports) switches on that value, so it must match the concrete
        /// class created here. ReportListByPriority starts empty until SetPriorityOfReport runs.
        /// </summary>
        public TestTemplatesReport()
        {
            ErrorWarnings = new List<ErrorWarning>();
            CBtest = new CBTestReport(TestTemplateTypes.CBTest);
            CTtest = new CTTestReport(TestTemplateTypes.CTTest);
            TransTest = new TransformerReport(TestTemplateTypes.TransformerTest);
            ResistanceTest = new InstrumentReport(TestTemplateTypes.ResistanceTest);
            RTDTest = new InstrumentReport(TestTemplateTypes.RTDTest);
            OC_QuickTest = new InstrumentReport(TestTemplateTypes.OC_QuickTest);
            CVTTest = new CVTReport(TestTemplateTypes.CVTTest);
            UO_Test = new UV_VoltageReport(TestTemplateTypes.UO_VoltageTest);
            ReportListByPriority = new List<object>();
        }
        /// <summary>
        /// Runs the default constructor first, so ErrorWarnings and ReportListByPriority are new,
        /// empty lists and errors from the source are not carried over. The freshly built
        /// sub-reports are then replaced with clones of the source's.
        /// </summary>
        public TestTemplatesReport(TestTemplatesReport other) : this()
        {
            CBtest = other.CBtest.Clone();
            CTtest = other.CTtest.Clone();
            TransTest = other.TransTest.Clone();
            ResistanceTest = other.ResistanceTest.Clone();
            RTDTest = other.RTDTest.Clone();
            OC_QuickTest = other.OC_QuickTest.Clone();
            CVTTest = other.CVTTest.Clone();
            UO_Test = other.UO_Test.Clone();
            // Rebuilds the merged list from the cloned elements, so it holds the copies and not
            // the source's objects. This also renumbers the priorities of the copies.
            SetPriorityOfReport();
        }

        #region Properties
        /// <summary>
        /// Warnings recorded by LoadXml for this level only; sub-report warnings stay in the
        /// sub-reports and are merged in by GetErrors.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public CBTestReport CBtest { get; set; }
        public CTTestReport CTtest { get; set; }
        public TransformerReport TransTest { get; set; }
        public InstrumentReport ResistanceTest { get; set; }
        public InstrumentReport RTDTest { get; set; }
        public InstrumentReport OC_QuickTest { get; set; }
        public CVTReport CVTTest { get; set; }
        public UV_VoltageReport UO_Test { get; set; }

        /// <summary>
        /// Flat list of test objects and result elements from all sub-reports, in display order. It
        /// mixes element types, hence object, and is filled only by SetPriorityOfReport.
        /// </summary>
        public List<object> ReportListByPriority { get; set; }

        /// <summary>
        /// Highest Priority over every test object and result element in all sub-reports. The
        /// nested Math.Max starts from 0, so the result is never negative and is 0 when there are
        /// no elements or none has a positive priority.
        /// </summary>
        public int MaxPriority
        {
            get
            {
                return Math.Max(Math.Max(Math.Max(Math.Max(Math.Max(Math.Max(Math.Max(Math.Max(0, GetMaxPriority(CBtest)), GetMaxPriority(CTtest)), GetMaxPriority(TransTest)),
                    GetMaxPriority(ResistanceTest)), GetMaxPriority(RTDTest)), GetMaxPriority(OC_QuickTest)), GetMaxPriority(CVTTest)), GetMaxPriority(UO_Test));
            }
        }
        /// <summary>
        /// Scans the sub-report's child lists and then its TestObjects, keeping the running
        /// maximum. The type tests run in order and the first match wins. Child lists of any other
        /// type are skipped.
        /// </summary>
        private int GetMaxPriority(Base_InstrumentReports report)
        {
            // Starting at 0 means a report with only zero or negative priorities contributes 0.
            int priority = 0;
            for (int ind = 0; ind < report.Count; ind++)
            {
                if (report[ind] is CBTimingReportList)
                {
                    for (int i = 0; i < (report[ind] as CBTimingReportList).Count(); i++)
                    {
                        priority = Math.Max((report[ind] as CBTimingReportList)[i].Priority, priority);
                    }
                }
                else if (report[ind] is ExitationReportList)
                {
                    for (int i = 0; i < (report[ind] as ExitationReportList).Count(); i++)
                    {
                        priority = Math.Max((report[ind] as ExitationReportList)[i].Priority, priority);
                    }
                }
                else if (report[ind] is UV_VoltageReportList)
                {
                    for (int i = 0; i < (report[ind] as UV_VoltageReportList).Count(); i++)
                    {
                        priority = Math.Max((report[ind] as UV_VoltageReportList)[i].Priority, priority);
                    }
                }
                else if (report[ind] is InstrumentReportList)
                {
                    for (int i = 0; i < (report[ind] as InstrumentReportList).Count(); i++)
                    {
                        priority = Math.Max((report[ind] as InstrumentReportList)[i].Priority, priority);
                    }
                }
            }
            // Test objects are counted alongside result elements because both are merged and
            // renumbered together in SetPriorityOfReport.
            for (int i = 0; i < report.TestObjects.Count; i++)
            {
                priority = Math.Max(report.TestObjects[i].Priority, priority);
            }
            return priority;
        }
        #endregion

        #region Methods

        #region Read/Write XMl
        /// <summary>
        /// Writes each sub-report inside a wrapper element named after the property. LoadXml reads
        /// back the wrapper's first child node, so the two methods must keep the same names and
        /// nesting.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("TestTemplatesReport"));
            element.Add(new XElement(XName.Get("CBtest"), CBtest.GetXml(false)));
            element.Add(new XElement(XName.Get("CTtest"), CTtest.GetXml(false)));
            element.Add(new XElement(XName.Get("TransTest"), TransTest.GetXml(false)));
            element.Add(new XElement(XName.Get("ResistanceTest"), ResistanceTest.GetXml(false)));
            element.Add(new XElement(XName.Get("RTDTest"), RTDTest.GetXml(false)));
            element.Add(new XElement(XName.Get("OC_QuickTest"), OC_QuickTest.GetXml(false)));
            element.Add(new XElement(XName.Get("CVTTest"), CVTTest.GetXml(false)));
            element.Add(new XElement(XName.Get("UO_Test"), UO_Test.GetXml(false)));
            return element;
        }

        /// <summary>
        /// Reads the structure written by GetXml and reports problems as warnings in ErrorWarnings
        /// instead of throwing.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string strEle = "TestTemplatesReport";
            try
            {
                // A null xElement throws here and lands in the catch, which checks for null before
                // building its warning.
                if (xElement.Name == strEle)
                {
                    // Walks the direct children through FirstNode/NextNode, casting each to
                    // XElement. Any exception raised inside the loop goes to the catch below,
                    // which records one warning and skips SetPriorityOfReport.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            // This element is accepted without a warning but its content is not
                            // read; the order is rebuilt from the loaded elements instead.
                            case "PriorityOfInstrumentInReport":
                                break;
                            case "CBtest":
                                // Each wrapper's first child node is handed on; if it is not an
                                // XElement, the sub-report receives null.
                                CBtest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "CTtest":
                                CTtest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TransTest":
                                TransTest.LoadXml(element.FirstNode as XElement);
                                break;
                            // "CableTest" is read into ResistanceTest just like "ResistanceTest".
                            // If both appear, both are loaded into that same report.
                            case "CableTest":
                            case "ResistanceTest":
                                ResistanceTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "RTDTest":
                                RTDTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "OC_QuickTest":
                                OC_QuickTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "CVTTest":
                                CVTTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "UO_Test":
                                UO_Test.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                // Unknown names add a warning and loading continues with the next
                                // sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", strEle, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                    // Runs only after a complete, successful pass, so the merged list and
                    // priorities reflect the loaded data.
                    SetPriorityOfReport();
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", strEle, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", strEle, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Rebuilds ReportListByPriority from scratch. Sub-reports are appended in a fixed order,
        /// CBtest first and UO_Test last, and never interleave with each other.
        /// </summary>
        public void SetPriorityOfReport()
        {
            ReportListByPriority.Clear();
            // Computed once before any renumbering. If no element has a priority above 0, every
            // report is ordered by InsertDateTime; otherwise every report is ordered by Priority.
            int maxP = MaxPriority;
            SetPriorityOfReportForOldType(CBtest, maxP == 0);
            SetPriorityOfReportForOldType(CTtest, maxP == 0);
            SetPriorityOfReportForOldType(TransTest, maxP == 0);
            SetPriorityOfReportForOldType(ResistanceTest, maxP == 0);
            SetPriorityOfReportForOldType(RTDTest, maxP == 0);
            SetPriorityOfReportForOldType(OC_QuickTest, maxP == 0);
            SetPriorityOfReportForOldType(CVTTest, maxP == 0);
            SetPriorityOfReportForOldType(UO_Test, maxP == 0);
        }

        /// <summary>
        /// Appends one sub-report's items to ReportListByPriority and then renumbers the whole
        /// list. Reports for which HaveReport is false add nothing.
        /// </summary>
        private void SetPriorityOfReportForOldType(Base_InstrumentReports report, bool sortByTime = false)
        {
            if (HaveReport(report))
            {
                // Flattens the result elements of every recognised child list into one list. Test
                // objects are kept apart for the merge below.
                List<object> reportChild = new List<object>();
                for (int i = 0; i < report.Count; i++)
                {
                    if (report[i] is InstrumentReportList)
                    {
                        for (int j = 0; j < (report[i] as InstrumentReportList).Count; j++)
                        {
                            reportChild.Add((report[i] as InstrumentReportList)[j]);
                        }
                    }
                    else if (report[i] is CBTimingReportList)
                    {
                        for (int j = 0; j < (report[i] as CBTimingReportList).Count; j++)
                        {
                            reportChild.Add((report[i] as CBTimingReportList)[j]);
                        }
                    }
                    else if (report[i] is UV_VoltageReportList)
                    {
                        for (int j = 0; j < (report[i] as UV_VoltageReportList).Count; j++)
                        {
                            reportChild.Add((report[i] as UV_VoltageReportList)[j]);
                        }
                    }
                    else if (report[i] is ExitationReportList)
                    {
                        for (int j = 0; j < (report[i] as ExitationReportList).Count; j++)
                        {
                            reportChild.Add((report[i] as ExitationReportList)[j]);
                        }
                    }
                }

                List<object> instrumentReports;
                if (sortByTime)
                {
                    // LINQ OrderBy is stable, so elements with equal keys keep the order in which
                    // they were flattened.
                    instrumentReports = reportChild.OrderBy(r => (r as Base_ReportElement).InsertDateTime).ToList();
                }
                else
                {
                    instrumentReports = reportChild.OrderBy(r => (r as Base_ReportElement).Priority).ToList();
                }

                // Two-pointer merge of TestObjects, used in their stored order and not sorted
                // here, with the sorted result elements. On a tie the test object goes first.
                // Example by priority: test objects [1, 4] and elements [2, 3] give T1, E2, E3,
                // T4.
                int ind1 = 0;
                int ind2 = 0;
                while (ind1 < report.TestObjects.Count() && ind2 < instrumentReports.Count())
                {
                    // The else-if below tests the exact opposite key comparison, so each pass
                    // advances one of the two indexes and the loop ends.
                    if ((sortByTime && (report.TestObjects[ind1].InsertDateTime <= (instrumentReports[ind2] as Base_ReportElement).InsertDateTime)) ||
                        (!sortByTime && (report.TestObjects[ind1].Priority <= (instrumentReports[ind2] as Base_ReportElement).Priority)))
                    {
                        ReportListByPriority.Add(report.TestObjects[ind1]);
                        ind1++;
                    }
                    else if ((sortByTime && (report.TestObjects[ind1].InsertDateTime > (instrumentReports[ind2] as Base_ReportElement).InsertDateTime)) ||
                       (!sortByTime && (report.TestObjects[ind1].Priority > (instrumentReports[ind2] as Base_ReportElement).Priority)))
                    {
                        ReportListByPriority.Add(instrumentReports[ind2]);
                        ind2++;
                    }
                }
                // Once one side runs out, the rest of the other side is appended unchanged.
                for (int i = ind1; i < report.TestObjects.Count(); i++)
                {
                    ReportListByPriority.Add(report.TestObjects[i]);
                }
                for (int i = ind2; i < instrumentReports.Count(); i++)
                {
                    ReportListByPriority.Add(instrumentReports[i]);
                }
                // Renumbers the entire combined list, including entries from earlier reports, to
                // positions starting at 1. Example: if CBtest contributed 2 items and CTtest 3,
                // the CTtest items become priorities 3, 4 and 5. Anything not matched by the
                // earlier type tests is treated as ExitationReportElement.
                for (int i = 0; i < ReportListByPriority.Count; i++)
                {
                    if (ReportListByPriority[i] is TestObjectReportElement)
                    {
                        (ReportListByPriority[i] as TestObjectReportElement).Priority = i + 1;
                    }
                    else if (ReportListByPriority[i] is InstrumentReportElement)
                    {
                        (ReportListByPriority[i] as InstrumentReportElement).Priority = i + 1;
                    }
                    else if (ReportListByPriority[i] is CBTimingReportElement)
                    {
                        (ReportListByPriority[i] as CBTimingReportElement).Priority = i + 1;
                    }
                    else if (ReportListByPriority[i] is UV_VoltageReportElement)
                    {
                        (ReportListByPriority[i] as UV_VoltageReportElement).Priority = i + 1;
                    }
                    else  //as ExitationReportElement
                    {
                        (ReportListByPriority[i] as ExitationReportElement).Priority = i + 1;
                    }
                }
            }
        }
        #endregion

        #region Report has content
        /// <summary>
        /// Return true if currently have report
        /// </summary>
        public bool HaveReport()
        {
            // The leading false only starts the chain; evaluation stops at the first sub-report
            // with content.
            return false
                || HaveReport(CBtest)
                || HaveReport(CTtest)
                || HaveReport(TransTest)
                || HaveReport(ResistanceTest)
                || HaveReport(RTDTest)
                || HaveReport(OC_QuickTest)
                || HaveReport(CVTTest)
                || HaveReport(UO_Test);
        }

        /// <summary>
        /// Return true if currently have report
        /// </summary>
        public bool HaveReport(Base_InstrumentReports report)
        {
            // Any test object counts as content. Otherwise the result depends on the template type
            // and on the object really being the expected class, so a mismatch yields false.
            // Template types not listed in the switch also yield false.
            bool readOnly = report.TestObjects.Count > 0;
            if (!readOnly)
            {
                switch (report.TestTemplateType)
                {
                    case TestTemplateTypes.CBTest:
                        readOnly = (report is CBTestReport) && (((report as CBTestReport).TimingTest.Count > 0) || ((report as CBTestReport).ContactResistance.Count > 0) || ((report as CBTestReport).MinimumVoltage.Count > 0) || ((report as CBTestReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.CTTest:
                        readOnly = (report is CTTestReport) && (((report as CTTestReport).ExcitationTest.Count > 0)
                            || ((report as CTTestReport).Resistance_WithVoltage.Count > 0) || ((report as CTTestReport).Resistance_WithCurrent.Count > 0)
                            || ((report as CTTestReport).RatioAndPolarity_WithCurrent.Count > 0) || ((report as CTTestReport).RatioAndPolarity_WithVoltage.Count > 0)
                            || ((report as CTTestReport).SecondaryBurden_WithVoltage.Count > 0) || ((report as CTTestReport).SecondaryBurden_WithCurrent.Count > 0)
                            || ((report as CTTestReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.TransformerTest:
                        readOnly = (report is TransformerReport) && (((report as TransformerReport).WindingResistance.Count > 0)
                            || ((report as TransformerReport).TTR.Count > 0) || ((report as TransformerReport).MagneticBalance.Count > 0)
                            || ((report as TransformerReport).UkPercent.Count > 0) || ((report as TransformerReport).Demagnetize.Count > 0)
                            || ((report as TransformerReport).ContinuityTapChanger.Count > 0) || ((report as TransformerReport).VectorGroupCheck.Count > 0)
                            || ((report as TransformerReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.ResistanceTest:
                        readOnly = (report is InstrumentReport) && (((report as InstrumentReport).Tests.Count > 0) || ((report as InstrumentReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.RTDTest:
                        readOnly = (report is InstrumentReport) && (((report as InstrumentReport).Tests.Count > 0) || ((report as InstrumentReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.CVTTest:
                        readOnly = (report is CVTReport) && (((report as CVTReport).Resistance.Count > 0)
                            || ((report as CVTReport).UK.Count > 0) || ((report as CVTReport).Excitation.Count > 0)
                            || ((report as CVTReport).Ratio.Count > 0) || ((report as CVTReport).Megger.Count > 0)
                            || ((report as CVTReport).SecondaryBurden.Count > 0));
                        break;
                    case TestTemplateTypes.OC_QuickTest:
                        readOnly = (report is InstrumentReport) && (((report as InstrumentReport).Tests.Count > 0) || ((report as InstrumentReport).Megger.Count > 0));
                        break;
                    case TestTemplateTypes.UO_VoltageTest:
                        readOnly = (report is UV_VoltageReport) && (((report as UV_VoltageReport).UOVoltageTest.Count > 0) || ((report as UV_VoltageReport).Megger.Count > 0));
                        break;
                }
            }
            return readOnly;
        }

        /// <summary>
        /// Return true if currently have report
        /// </summary>
        public bool HaveReport(Enum testType)
        {
            // Checks one test kind of one template. The enum's own type selects the sub-report.
            // Enum types or members not handled below return false.
            bool readOnly = false;
            if (testType is CBTestTypes)
            {
                switch ((CBTestTypes)testType)
                {
                    case CBTestTypes.TimeTest:
                        readOnly = CBtest.TimingTest.Count > 0;
                        break;
                    case CBTestTypes.ContactResistance:
                        readOnly = CBtest.ContactResistance.Count > 0;
                        break;
                    case CBTestTypes.MinVoltageCB:
                        readOnly = CBtest.MinimumVoltage.Count > 0;
                        break;
                    case CBTestTypes.Megger:
                        readOnly = CBtest.Megger.Count > 0;
                        break;
                }
            }
            if (testType is CTTestTypes)
            {
                switch ((CTTestTypes)testType)
                {
                    case CTTestTypes.Excitation:
                        readOnly = CTtest.ExcitationTest.Count > 0;
                        break;
                    case CTTestTypes.Resistance_WithVoltage:
                        readOnly = CTtest.Resistance_WithVoltage.Count > 0;
                        break;
                    case CTTestTypes.Resistance_WithCurrent:
                        readOnly = CTtest.Resistance_WithCurrent.Count > 0;
                        break;
                    case CTTestTypes.RatioAndPolarity_WithVoltage:
                        readOnly = CTtest.RatioAndPolarity_WithVoltage.Count > 0;
                        break;
                    case CTTestTypes.RatioAndPolarity_WithCurrent:
                        readOnly = CTtest.RatioAndPolarity_WithCurrent.Count > 0;
                        break;
                    case CTTestTypes.RatioTable:
                        // The ratio table has no list of its own here, so it never counts as
                        // content.
                        readOnly = false;
                        break;
                    case CTTestTypes.SecondaryBurden_WithVoltage:
                        readOnly = CTtest.SecondaryBurden_WithVoltage.Count > 0;
                        break;
                    case CTTestTypes.SecondaryBurden_WithCurrent:
                        readOnly = CTtest.SecondaryBurden_WithCurrent.Count > 0;
                        break;
                    case CTTestTypes.Megger:
                        readOnly = CTtest.Megger.Count > 0;
                        break;
                }
            }
            if (testType is TransformerTestTypes)
            {
                switch ((TransformerTestTypes)testType)
                {
                    case TransformerTestTypes.WindingResistance:
                        readOnly = TransTest.WindingResistance.Count > 0;
                        break;
                    case TransformerTestTypes.TurnsRatioAndVectorGroup:
                        readOnly = TransTest.TTR.Count > 0;
                        break;
                    case TransformerTestTypes.MagneticBalance:
                        readOnly = TransTest.MagneticBalance.Count > 0;
                        break;
                    case TransformerTestTypes.UkPercent:
                        readOnly = TransTest.UkPercent.Count > 0;
                        break;
                    case TransformerTestTypes.Demagnetize:
                        readOnly = TransTest.Demagnetize.Count > 0;
                        break;
                    case TransformerTestTypes.ContinuityTapChanger:
                        readOnly = TransTest.ContinuityTapChanger.Count > 0;
                        break;
                    case TransformerTestTypes.Megger:
                        readOnly = TransTest.Megger.Count > 0;
                        break;
                    case TransformerTestTypes.VectorGroupCheck:
                        readOnly = TransTest.VectorGroupCheck.Count > 0;
                        break;
                }
            }
            if (testType is ResistanceTestTypes)
            {
                switch ((ResistanceTestTypes)testType)
                {
                    case ResistanceTestTypes.Resistance:
                        readOnly = ResistanceTest.Tests.Count > 0;
                        break;
                    case ResistanceTestTypes.Megger:
                        readOnly = ResistanceTest.Megger.Count > 0;
                        break;
                }
            }
            if (testType is RTDTestTypes)
            {
                switch ((RTDTestTypes)testType)
                {
                    case RTDTestTypes.RTD:
                        readOnly = RTDTest.Tests.Count > 0;
                        break;
                    case RTDTestTypes.Megger:
                        readOnly = RTDTest.Megger.Count > 0;
                        break;
                }
            }
            if (testType is CVTTestTypes)
            {
                switch ((CVTTestTypes)testType)
                {
                    case CVTTestTypes.SecondaryBurden:
                        readOnly = CVTTest.SecondaryBurden.Count > 0;
                        break;
                    case CVTTestTypes.UK:
                        readOnly = CVTTest.UK.Count > 0;
                        break;
                    case CVTTestTypes.Resistance:
                        readOnly = CVTTest.Resistance.Count > 0;
                        break;
                    case CVTTestTypes.Excitation:
                        readOnly = CVTTest.Excitation.Count > 0;
                        break;
                    case CVTTestTypes.Ratio_and_Polarity:
                        // Ratio_and_Polarity is backed by the Ratio list.
                        readOnly = CVTTest.Ratio.Count > 0;
                        break;
                    case CVTTestTypes.Megger:
                        readOnly = CVTTest.Megger.Count > 0;
                        break;
                }
            }
            if (testType is OC_QuickTestTypes)
            {
                switch ((OC_QuickTestTypes)testType)
                {
                    case OC_QuickTestTypes.QuickTest:
                        readOnly = OC_QuickTest.Tests.Count > 0;
                        break;
                    case OC_QuickTestTypes.Megger:
                        readOnly = OC_QuickTest.Megger.Count > 0;
                        break;
                }
            }
            return readOnly;
        }
        #endregion

        #region VCL View 
        /// <summary>
        /// Disposes and empties the child lists and test objects of every sub-report, then hands
        /// the merged list to Utilities.DisposeAllContent.
        /// </summary>
        public void ClearAll()
        {
            ClearAll(CBtest);
            ClearAll(CTtest);
            ClearAll(TransTest);
            ClearAll(ResistanceTest);
            ClearAll(RTDTest);
            ClearAll(OC_QuickTest);
            ClearAll(CVTTest);
            ClearAll(UO_Test);
            Utilities.DisposeAllContent(ReportListByPriority, null);
        }

        /// <summary>
        /// Only CBTimingReportList, ExitationReportList and InstrumentReportList children are
        /// cleared; the sub-report's own collection and its other children stay as they are.
        /// </summary>
        public void ClearAll(Base_InstrumentReports report)
        {
            for (int ind = 0; ind < report.Count; ind++)
            {
                if (report[ind] is CBTimingReportList)
                {
                    Utilities.DisposeClear((report[ind] as CBTimingReportList));
                }
                else if (report[ind] is ExitationReportList)
                {
                    Utilities.DisposeClear((report[ind] as ExitationReportList));
                }
                else if (report[ind] is InstrumentReportList)
                {
                    Utilities.DisposeClear((report[ind] as InstrumentReportList));
                }
            }
            Utilities.DisposeClear(report.TestObjects);
        }

        /// <summary>
        /// Removes and disposes one element, dispatching on its runtime type. ReportListByPriority
        /// is not changed here, so it still holds the element until SetPriorityOfReport rebuilds
        /// it.
        /// </summary>
        public void Remove(object reportElement)
        {
            if (reportElement is TestObjectReportElement)
            {
                // A test object is removed from every sub-report that holds it, not only the
                // first.
                Remove(CBtest, reportElement as TestObjectReportElement);
                Remove(CTtest, reportElement as TestObjectReportElement);
                Remove(TransTest, reportElement as TestObjectReportElement);
                Remove(ResistanceTest, reportElement as TestObjectReportElement);
                Remove(RTDTest, reportElement as TestObjectReportElement);
                Remove(OC_QuickTest, reportElement as TestObjectReportElement);
                Remove(CVTTest, reportElement as TestObjectReportElement);
                Remove(UO_Test, reportElement as TestObjectReportElement);
                return;
            }
            if (reportElement is InstrumentReportElement)
            {
                // A result element is removed only from the first sub-report, in field order, that
                // holds it; the search stops once a removal succeeds.
                bool removed = Remove(CBtest, reportElement as InstrumentReportElement);
                if (!removed)
                {
                    removed = Remove(CTtest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(TransTest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(ResistanceTest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(RTDTest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(OC_QuickTest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(CVTTest, reportElement as InstrumentReportElement);
                }
                if (!removed)
                {
                    removed = Remove(UO_Test, reportElement as InstrumentReportElement);
                }
                return;
            }
            // Timing elements are looked for only in CBtest's TimingTest list.
            if (reportElement is CBTimingReportElement)
            {
                if (CBtest.TimingTest.Contains(reportElement))
                {
                    CBtest.TimingTest.Remove(reportElement as CBTimingReportElement);
                    (reportElement as CBTimingReportElement).Dispose();
                }
                return;
            }
            // Every other element is assumed to be an excitation element and is looked for only in
            // CTtest's ExcitationTest. Anything not found there is left untouched.
            if (CTtest.ExcitationTest.Contains(reportElement))
            {
                CTtest.ExcitationTest.Remove(reportElement as ExitationReportElement);
                (reportElement as ExitationReportElement).Dispose();
            }
        }

        /// <summary>
        /// Disposes the test object only if this report actually held it. This lets the caller try
        /// every sub-report without disposing the same object twice.
        /// </summary>
        private void Remove(Base_InstrumentReports report, TestObjectReportElement testObject)
        {
            if (report.TestObjects.Contains(testObject))
            {
                report.TestObjects.Remove(testObject);
                testObject.Dispose();
            }
        }
        /// <summary>
        /// Returns true after removing and disposing the element from the first
        /// InstrumentReportList that contains it, or false if no such list holds it. Other child
        /// list types are not searched.
        /// </summary>
        private bool Remove(Base_InstrumentReports report, InstrumentReportElement reportElement)
        {
            for (int ind = 0; ind < report.Count; ind++)
            {
                if (report[ind] is InstrumentReportList)
                {
                    for (int j = 0; j < (report[ind] as InstrumentReportList).Count; j++)
                    {
                        if ((report[ind] as InstrumentReportList).Contains(reportElement))
                        {
                            (report[ind] as InstrumentReportList).Remove(reportElement);
                            reportElement.Dispose();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Deep copy through the copy constructor. The copy starts with an empty ErrorWarnings list
        /// and with its own merged list and priorities.
        /// </summary>
        public object Clone()
        {
            return new TestTemplatesReport(this);
        }

        #region Error warnings
        /// <summary>
        /// The null-conditional calls let this run after Dispose has nulled the fields.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
            CBtest?.ClearErrors();
            CTtest?.ClearErrors();
            TransTest?.ClearErrors();
            ResistanceTest?.ClearErrors();
            RTDTest?.ClearErrors();
            OC_QuickTest?.ClearErrors();
            CVTTest?.ClearErrors();
            UO_Test?.ClearErrors();
        }
        /// <summary>
        /// Returns a new list: this level's warnings first, then each sub-report's errors in field
        /// order. Unlike ClearErrors, it uses every field directly, so it expects an instance that
        /// has not been disposed.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errs = new List<ErrorWarning>(ErrorWarnings);
            errs.AddRange(CBtest.GetErrors());
            errs.AddRange(CTtest.GetErrors());
            errs.AddRange(TransTest.GetErrors());
            errs.AddRange(ResistanceTest.GetErrors());
            errs.AddRange(RTDTest.GetErrors());
            errs.AddRange(OC_QuickTest.GetErrors());
            errs.AddRange(CVTTest.GetErrors());
            errs.AddRange(UO_Test.GetErrors());
            return errs;
        }
        #endregion

        /// <summary>
        /// Each sub-report is disposed and then set to null. If a Dispose call throws, the catch
        /// swallows it and the fields after that point stay assigned and undisposed.
        /// ReportListByPriority is left as it is.
        /// </summary>
        public void Dispose()
        {
            try
            {
                CBtest?.Dispose();
                CBtest = null;
                CTtest?.Dispose();
                CTtest = null;
                TransTest?.Dispose();
                TransTest = null;
                ResistanceTest?.Dispose();
                ResistanceTest = null;
                RTDTest?.Dispose();
                RTDTest = null;
                OC_QuickTest?.Dispose();
                OC_QuickTest = null;
                CVTTest?.Dispose();
                CVTTest = null;
                UO_Test?.Dispose();
                UO_Test = null;
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
        #endregion
    }
}
