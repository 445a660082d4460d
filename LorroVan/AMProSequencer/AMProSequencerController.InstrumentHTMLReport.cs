/*
 * Builds an HTML test report by walking the template's report elements in priority order and
 * concatenating HTML for each one. The public method dispatches on the element's runtime type. For
 * each supported type it looks up that element's report settings, skips the element unless they
 * are checked, and otherwise emits an edit button, a "Test Result" heading and the section HTML
 * from the matching private overload. Every heading call shares ContinuousHeadingNumber and
 * RA_counter1 to RA_counter4 by ref, so the order of calls fixes the heading numbering. Overloads
 * also fill image-path placeholders, turn embedded ReportHeader tags into real headings, and
 * rewrite Assessment on the element itself.
 */
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        /// <summary>
        /// Returns "" when ReportListByPriority is empty, because the closing rule is only added to
        /// non-empty output. Elements whose type matches none of the four checks add nothing, apart
        /// from the separator rule that comes before them.
        /// </summary>
        public string GenerateHTMLReportInstrument()
        {
            // Always true here and passed to every heading call, so headings in this report are
            // always requested with numbering.
            bool includeNumber = true;
            string report = "";
            for (int i = 0; i < TestTemplateReport.ReportListByPriority.Count; i++)
            {
                // Prefix used for untitled sections: CBTest gives "CB", CTTest gives "CT",
                // TransformerTest gives "Trans", and any other template type gives "". It is
                // recomputed on each pass even though it only depends on TestTemplate.
                string extention = TestTemplate.TemplateType == TestTemplateTypes.CBTest ? "CB" : TestTemplate.TemplateType == TestTemplateTypes.CTTest ? "CT" : TestTemplate.TemplateType == TestTemplateTypes.TransformerTest ? "Trans" : "";
                // The separator is added for every index after 0 before the type checks run. An
                // element that is later skipped because its settings are unchecked still leaves a
                // rule behind.
                report += i > 0 ? "<hr style='border: 0; height: 1px; background: #333; background-image: linear-gradient(to right, #ccc, #333, #ccc);'/>" : "";
                // Test-object entries are not gated by any report setting. They always render as a
                // button, a "Test Object:" heading and their stored HTML Value, which is inserted
                // unchanged.
                if (TestTemplateReport.ReportListByPriority[i] is TestObjectReportElement)
                {
                    // The button id has the form TemplateType__TestObject__<OA
                    // date>_EditAndDelete. The OA date is InsertDateTime converted with ToOADate
                    // to a double and then to a string, so the insert time identifies the entry.
                    // Instrument-style entries use TestType and ID in that slot instead.
                    report += Utilities.ReportAddButton("Edit & Delete Report", TestTemplate.TemplateType.ToString() + "__" + "TestObject" + "__" + (TestTemplateReport.ReportListByPriority[i] as TestObjectReportElement).InsertDateTime.ToOADate().ToString() + "_EditAndDelete", ButtonColor.Varmint);
                    report += Utilities.ReportAddHeader("Test Object: " + (TestTemplateReport.ReportListByPriority[i] as TestObjectReportElement).Title, LevelIncludeNumber.H1, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    report += (TestTemplateReport.ReportListByPriority[i] as TestObjectReportElement).Value;

                }
                else if (TestTemplateReport.ReportListByPriority[i] is InstrumentReportElement)
                {
                    // Only instrument elements pass TestType to GetReportSetting. The other types
                    // look up settings from their ReportSetting alone. The static type of
                    // reportSetting decides at compile time which private overload is called
                    // below.
                    var reportSetting = GetReportSetting((TestTemplateReport.ReportListByPriority[i] as InstrumentReportElement).ReportSetting, (TestTemplateReport.ReportListByPriority[i] as InstrumentReportElement).TestType);
                    // IsChecked is the on/off switch for the whole element: when it is false, no
                    // button, heading or body is written.
                    if (reportSetting.IsChecked)
                    {
                        report += Utilities.ReportAddButton("Edit & Delete Report", TestTemplate.TemplateType.ToString() + "__" + (TestTemplateReport.ReportListByPriority[i] as InstrumentReportElement).TestType + "__" + (TestTemplateReport.ReportListByPriority[i] as InstrumentReportElement).ID + "_EditAndDelete", ButtonColor.Varmint);
                        report += Utilities.ReportAddHeader("Test Result: ", LevelIncludeNumber.H1, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        // The "Test Result:" H1 is emitted first, so the overload's H2 title and
                        // H3/H4 subsections are numbered under it. Swapping this order would
                        // change the numbering.
                        report += GenerateHTMLReportInstrument(includeNumber, extention, (TestTemplateReport.ReportListByPriority[i] as InstrumentReportElement), reportSetting);
                    }
                }
                else if (TestTemplateReport.ReportListByPriority[i] is CBTimingReportElement)
                {
                    // The settings type returned here (CBTimingReportSettings in the overload)
                    // selects the CB timing overload. The UV and excitation branches below follow
                    // the same pattern with their own settings types.
                    var reportSetting = GetReportSetting((TestTemplateReport.ReportListByPriority[i] as CBTimingReportElement).ReportSetting);
                    if (reportSetting.IsChecked)
                    {
                        report += Utilities.ReportAddButton("Edit & Delete Report", TestTemplate.TemplateType.ToString() + "__" + (TestTemplateReport.ReportListByPriority[i] as CBTimingReportElement).TestType + "__" + (TestTemplateReport.ReportListByPriority[i] as CBTimingReportElement).ID + "_EditAndDelete", ButtonColor.Varmint);
                        report += Utilities.ReportAddHeader("Test Result: ", LevelIncludeNumber.H1, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report += GenerateHTMLReportInstrument(includeNumber, extention, (TestTemplateReport.ReportListByPriority[i] as CBTimingReportElement), reportSetting);
                    }
                }
                else if (TestTemplateReport.ReportListByPriority[i] is UV_VoltageReportElement)
                {
                    var reportSetting = GetReportSetting((TestTemplateReport.ReportListByPriority[i] as UV_VoltageReportElement).ReportSetting);
                    if (reportSetting.IsChecked)
                    {
                        report += Utilities.ReportAddButton("Edit & Delete Report", TestTemplate.TemplateType.ToString() + "__" + (TestTemplateReport.ReportListByPriority[i] as UV_VoltageReportElement).TestType + "__" + (TestTemplateReport.ReportListByPriority[i] as UV_VoltageReportElement).ID + "_EditAndDelete", ButtonColor.Varmint);
                        report += Utilities.ReportAddHeader("Test Result: ", LevelIncludeNumber.H1, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report += GenerateHTMLReportInstrument(includeNumber, extention, (TestTemplateReport.ReportListByPriority[i] as UV_VoltageReportElement), reportSetting);
                    }
                }
                else if (TestTemplateReport.ReportListByPriority[i] is ExitationReportElement)
                {
                    var reportSetting = GetReportSetting((TestTemplateReport.ReportListByPriority[i] as ExitationReportElement).ReportSetting);
                    if (reportSetting.IsChecked)
                    {
                        report += Utilities.ReportAddButton("Edit & Delete Report", TestTemplate.TemplateType.ToString() + "__" + (TestTemplateReport.ReportListByPriority[i] as ExitationReportElement).TestType + "__" + (TestTemplateReport.ReportListByPriority[i] as ExitationReportElement).ID + "_EditAndDelete", ButtonColor.Varmint);
                        report += Utilities.ReportAddHeader("Test Result: ", LevelIncludeNumber.H1, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report += GenerateHTMLReportInstrument(includeNumber, extention, (TestTemplateReport.ReportListByPriority[i] as ExitationReportElement), reportSetting);
                    }
                }
            }
            // The closing rule is only added when at least one entry produced output, so an empty
            // report stays an empty string.
            report += string.IsNullOrEmpty(report) ? "" : "<hr/>";
            // Used when the document image type is "PNG". The replacement is case-sensitive, so
            // only upper-case ".EMF" references become ".PNG" and ".emf" is left as is. The
            // Contains check just avoids a Replace call when there is nothing to change.
            if (ReportSettings.ReportForm.ReportDocumentSettings.ImageType == "PNG" && report.Contains(".EMF"))
            {
                report = report.Replace(".EMF", ".PNG");
            }
            return report;
        }
        /// <summary>
        /// Renders an instrument element. It writes an H2 title, then each section whose flag is
        /// set in reportSettings, in a fixed order: Test Setting, Wiring, Assessment, Cursor Data,
        /// Signal View. Each section gets its own H3 heading.
        /// </summary>
        private string GenerateHTMLReportInstrument(bool includeNumber, string extention, InstrumentReportElement report, TestTemplatesReportSettings reportSettings)
        {
            // An empty or null Title falls back to the prefix plus TestType. For example, a CTTest
            // template with TestType "Ratio" gives "CT Ratio".
            string reportResult = Utilities.ReportAddHeader(String.IsNullOrEmpty(report.Title) ? (extention + " " + report.TestType) : report.Title, LevelIncludeNumber.H2, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            if (reportSettings.Test_Setting)
            {
                reportResult += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // "@@@@@@" in the stored HTML is replaced with ImagePathOfInstrument at render
                // time, so image references resolve against the current instrument image folder.
                reportResult += report.Test_Setting.Replace("@@@@@@", ImagePathOfInstrument) ;
            }
            if (reportSettings.Wiring)
            {
                reportResult += Utilities.ReportAddHeader("Wiring: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Wiring.Replace("@@@@@@", ImagePathOfInstrument);
            }
            if (reportSettings.Assessment)
            {
                reportResult += Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Rewrites any img src ending in "ImagesOfInstrument" so it starts at
                // ImagePathOfInstrument. The literal "ImagesOfInstrument" is consumed by the
                // match. For example, <img src="X\ImagesOfInstrument\a.png"> becomes <img src=" +
                // ImagePathOfInstrument + \a.png">. The result is stored back into
                // report.Assessment, so the element keeps the rewritten text after this call.
                report.Assessment = Regex.Replace(report.Assessment, @"<img src=[^>]*(.*?)ImagesOfInstrument", "<img src=\"" + ImagePathOfInstrument);
                // The literal text "Constants.Path_Rooming_ElvotecData_Resources_Images" in the
                // HTML is a token and is replaced by the value of that constant.
                reportResult += report.Assessment.Replace("@@@@@@", ImagePathOfInstrument).Replace("Constants.Path_Rooming_ElvotecData_Resources_Images", Constants.Path_Rooming_ElvotecData_Resources_Images);
            }
            if (reportSettings.Cursor_Data)
            {
                reportResult += Utilities.ReportAddHeader("Cursor Data: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Cursor data HTML is appended as stored, with no placeholder or path
                // substitution.
                reportResult += report.Cursor_Data;
            }
            if (reportSettings.Signal_View)
            {
                reportResult += Utilities.ReportAddHeader("Signal View: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Placeholders are substituted before header extraction, so the match values below
                // are taken from the already-substituted text that Replace then edits.
                string signalView = report.SignalView.Replace("@@@@@@", ImagePathOfInstrument);
                // Singleline lets "." cross line breaks, so a ReportHeader block spanning several
                // lines still matches. The lazy (.*?) stops at the first closing tag, so each
                // block matches on its own.
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(signalView);
                foreach (Match match in matches)
                {
                    // The 14 skipped characters are the length of "<ReportHeader>", and the total
                    // of 29 also covers the 15 of "</ReportHeader>". For example,
                    // "<ReportHeader>1Voltage</ReportHeader>" has length 37, and Substring(14, 8)
                    // yields "1Voltage".
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    // The first character of the header text is a level marker. "1" gives an H3,
                    // and anything else gives an H4. The marker itself is dropped by Remove(0, 1)
                    // in both branches, so "1Voltage" becomes an H3 titled "Voltage".
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    // Replace swaps every occurrence of this exact block. A later block with
                    // identical text is therefore replaced in the same call and gets the heading
                    // produced here.
                    signalView = signalView.Replace(match.Value, header);
                }
                reportResult += signalView;
            }
            return reportResult;
        }

        /// <summary>
        /// Renders a CB timing element with the same section pattern as the instrument overload.
        /// Sequence and Wiring may instead be merged into a two-column table. Its Test_Setting is
        /// appended without placeholder substitution.
        /// </summary>
        private string GenerateHTMLReportInstrument(bool includeNumber, string extention, CBTimingReportElement report, CBTimingReportSettings reportSettings)
        {
            string reportResult = Utilities.ReportAddHeader(String.IsNullOrEmpty(report.Title) ? (extention + " " + report.TestType) : report.Title, LevelIncludeNumber.H2, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            if (reportSettings.Test_Setting)
            {
                reportResult += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Test_Setting;
            }
            // The side-by-side table is used when the passed settings enable Sequence and the
            // element's own ReportSetting has Wiring set. If Sequence is on but that flag is off,
            // only the Sequence branch runs and Wiring is not shown, even when
            // reportSettings.Wiring is true.
            if (reportSettings.Sequence && report.ReportSetting.Wiring)
            {
                // RA_inputData is a shared list, so it is cleared before the rows are built. The
                // first row holds the column captions and the second row holds the two HTML
                // bodies.
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Sequence ", "Wiring" });
                RA_inputData.Add(new List<string> { report.Sequence.Replace("@@@@@@", ImagePathOfInstrument), report.Wiring.Replace("@@@@@@", ImagePathOfInstrument) });
                // Fonts and fit-width come from the current ReportForm document settings. The two
                // columns are given 310 each, and no H3 heading is emitted for the table.
                reportResult += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { 310, 310 });
            }
            else if (reportSettings.Sequence)
            {
                reportResult += Utilities.ReportAddHeader("Sequence: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // This branch also upper-cases ".jpg" extensions to ".JPG" in the sequence HTML.
                // The Wiring path does not do this.
                reportResult += report.Sequence.Replace("@@@@@@", ImagePathOfInstrument).Replace(".jpg", ".JPG"); ;
            }
            else if (reportSettings.Wiring)
            {
                reportResult += Utilities.ReportAddHeader("Wiring: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Wiring.Replace("@@@@@@", ImagePathOfInstrument);
            }
            if (reportSettings.Assessment)
            {
                reportResult += Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Uses the same img src rewrite as the instrument overload and also persists it on
                // the element before the placeholder and constant-token replacements.
                report.Assessment = Regex.Replace(report.Assessment, @"<img src=[^>]*(.*?)ImagesOfInstrument", "<img src=\"" + ImagePathOfInstrument);
                reportResult += report.Assessment.Replace("@@@@@@", ImagePathOfInstrument).Replace("Constants.Path_Rooming_ElvotecData_Resources_Images", Constants.Path_Rooming_ElvotecData_Resources_Images);
            }
            if (reportSettings.Cursor_Data)
            {
                reportResult += Utilities.ReportAddHeader("Cursor Data: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Cursor_Data;
            }
            if (reportSettings.Signal_View)
            {
                reportResult += Utilities.ReportAddHeader("Signal View: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                string signalView = report.SignalView.Replace("@@@@@@", ImagePathOfInstrument);
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(signalView);
                foreach (Match match in matches)
                {
                    // Same tag-stripping arithmetic as above: 14 characters for the opening tag
                    // and 29 for both tags together.
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    signalView = signalView.Replace(match.Value, header);
                }
                reportResult += signalView;
            }
            return reportResult;
        }

        /// <summary>
        /// Renders a UV voltage element: H2 title, then the Test Setting, Test Plan, Table View,
        /// Detail View, Assessment, Cursor Data and Signal View sections as flagged.
        /// </summary>
        private string GenerateHTMLReportInstrument(bool includeNumber, string extention, UV_VoltageReportElement report, UV_VoltageReportSettings reportSettings)
        {
            string reportResult = Utilities.ReportAddHeader(String.IsNullOrEmpty(report.Title) ? (extention + " " + report.TestType) : report.Title, LevelIncludeNumber.H2, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            if (reportSettings.Test_Setting)
            {
                reportResult += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Test setting, test plan, table view and detail view HTML is appended unchanged,
                // with no "@@@@@@" substitution. Only Assessment and Signal View get path
                // rewriting here.
                reportResult += report.Test_Setting;
            }
            if (reportSettings.Test_Plan)
            {
                reportResult += Utilities.ReportAddHeader("Test Plan: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Test_Plan;
            }
            if (reportSettings.Table_View)
            {
                reportResult += Utilities.ReportAddHeader("Table View: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Table_View;
            }
            if (reportSettings.Detail_View)
            {
                reportResult += Utilities.ReportAddHeader("Detail View: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Detail_View;
            }
            if (reportSettings.Assessment)
            {
                reportResult += Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                report.Assessment = Regex.Replace(report.Assessment, @"<img src=[^>]*(.*?)ImagesOfInstrument", "<img src=\"" + ImagePathOfInstrument);
                reportResult += report.Assessment.Replace("@@@@@@", ImagePathOfInstrument).Replace("Constants.Path_Rooming_ElvotecData_Resources_Images", Constants.Path_Rooming_ElvotecData_Resources_Images);
            }
            if (reportSettings.Cursor_Data)
            {
                reportResult += Utilities.ReportAddHeader("Cursor Data: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Cursor_Data;
            }
            if (reportSettings.Signal_View)
            {
                reportResult += Utilities.ReportAddHeader("Signal View: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                string signalView = report.SignalView.Replace("@@@@@@", ImagePathOfInstrument);
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(signalView);
                foreach (Match match in matches)
                {
                    // The inner text is extracted by position, so a block such as
                    // "<ReportHeader>2Phase A</ReportHeader>" yields "2Phase A". Its marker is not
                    // "1", so it becomes an H4 titled "Phase A".
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    signalView = signalView.Replace(match.Value, header);
                }
                reportResult += signalView;
            }
            return reportResult;
        }
        /// <summary>
        /// Renders an excitation element. Test Setting, Wiring and Assessment get H3 headings as in
        /// the other overloads. TableOfPoint, Lissajous and Signal View get no section heading of
        /// their own, so their only headings come from ReportHeader blocks embedded in their HTML.
        /// </summary>
        private string GenerateHTMLReportInstrument(bool includeNumber, string extention, ExitationReportElement report, ExitationReportSettings reportSettings)
        {
            string reportResult = Utilities.ReportAddHeader(String.IsNullOrEmpty(report.Title) ? (extention + " " + report.TestType) : report.Title, LevelIncludeNumber.H2, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            if (reportSettings.Test_Setting)
            {
                reportResult += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Test_Setting;
            }
            if (reportSettings.Wiring)
            {
                reportResult += Utilities.ReportAddHeader("Wiring: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                reportResult += report.Wiring.Replace("@@@@@@", ImagePathOfInstrument);
            }
            if (reportSettings.Assessment)
            {
                reportResult += Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                report.Assessment = Regex.Replace(report.Assessment, @"<img src=[^>]*(.*?)ImagesOfInstrument", "<img src=\"" + ImagePathOfInstrument);
                reportResult += report.Assessment.Replace("@@@@@@", ImagePathOfInstrument).Replace("Constants.Path_Rooming_ElvotecData_Resources_Images", Constants.Path_Rooming_ElvotecData_Resources_Images);
            }

            // The table-of-points section needs no flag besides TableOfPoint. Each embedded
            // ReportHeader block is converted to an H3 or H4 heading, in document order, using the
            // same marker rule.
            if (reportSettings.TableOfPoint)
            {
                // Unlike Lissajous and Signal View, this text is not passed through the "@@@@@@"
                // substitution, so any such placeholder in it remains in the output.
                string tableOfPoint = report.TableOfPoint;
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(tableOfPoint);
                foreach (Match match in matches)
                {
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    tableOfPoint = tableOfPoint.Replace(match.Value, header);
                }
                reportResult += tableOfPoint;
            }



            // Lissajous HTML gets placeholder substitution and then header conversion. It runs
            // after the table of points, so its headings are numbered after those.
            if (reportSettings.Lissajous)
            {
                string lissajous = report.Lissajous.Replace("@@@@@@", ImagePathOfInstrument);
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(lissajous);
                foreach (Match match in matches)
                {
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    lissajous = lissajous.Replace(match.Value, header);
                }
                reportResult += lissajous;
            }



            // Signal view is converted last. With the counters shared by ref, its embedded
            // headings follow the numbering left by the table-of-points and Lissajous sections.
            if (reportSettings.Signal_View)
            {
                string signalView = report.SignalView.Replace("@@@@@@", ImagePathOfInstrument);
                Regex regex = new Regex(@"<ReportHeader[^>]*>(.*?)</ReportHeader>", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(signalView);
                foreach (Match match in matches)
                {
                    string header = match.Value.Substring(14, match.Value.Length - 29);
                    if (header.StartsWith("1"))
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H3, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    else
                    {
                        header = Utilities.ReportAddHeader(header.Remove(0, 1), LevelIncludeNumber.H4, includeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    signalView = signalView.Replace(match.Value, header);
                }
                reportResult += signalView;
            }
            return reportResult;
        }
    }
}
