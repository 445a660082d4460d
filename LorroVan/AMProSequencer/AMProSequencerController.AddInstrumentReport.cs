/*
 * Builds instrument test report entries and stores them in the report template.
 * AddToReportInstrument_Test picks an element subtype from the test type, numbers it from the
 * target collection's NextID and derives an image-name suffix. It gives the entry the next
 * priority, hands it to GenerateReportInstrument, and finally stores a clone in the matching
 * TestTemplateReport collection. GenerateReportInstrument fills the element in place: it copies
 * the chosen options into ReportSetting, sets a device-prefixed title and calls the section
 * builders for the device family. Wiring and SignalView load images from ImagePathOfInstrument and
 * replace that folder in the resulting text with a marker. The two switch chains and the type
 * checks in GenerateReportInstrument must agree on which subtype each test type uses.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Data.OleDb;
using LorroVan.Master;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// The method never reads the bool flags itself; it passes them all to
        /// GenerateReportInstrument, which copies them into ReportSetting. testType must belong to
        /// one of the device enums checked below. For any other enum these branches set no ID,
        /// suffix or title, GenerateReportInstrument still runs, and nothing is added to the
        /// template. The method returns nothing, and its only lasting effect is the clone added to
        /// TestTemplateReport.
        /// </summary>
        public void AddToReportInstrument_Test(bool testSetting, bool sequence, bool wiring, bool assessment, bool cursorData, bool signalView, bool tableOfPoint, bool lissajous, bool test_Plan, bool table_View, bool detail_View, Enum testType)
        {
            // The variable is held as the base type so it can carry any of the four subtypes. Code
            // below that needs subtype members casts it back.
            Base_ReportElement report;
            // The element type picked here must match the casts made later in this method and in
            // GenerateReportInstrument. Excitation (CT or CVT), CB timing and UO voltage each get
            // their own element type. Every other test type gets InstrumentReportElement.
            if (testType is CTTestTypes && (CTTestTypes)testType == CTTestTypes.Excitation)
                report = new ExitationReportElement();
            else if (testType is CVTTestTypes && (CVTTestTypes)testType == CVTTestTypes.Excitation)
                report = new ExitationReportElement();
            else if (testType is CBTestTypes && (CBTestTypes)testType == CBTestTypes.TimeTest)
                report = new CBTimingReportElement();
            else if (testType is UOVoltageTestTypes && (UOVoltageTestTypes)testType == UOVoltageTestTypes.UOVoltageTest)
                report = new UV_VoltageReportElement();
            else
                report = new InstrumentReportElement();

            // This name part is built from the test name and the entry number, for example
            // "Excitation_3". It is the suffix of the wiring and signal image files. For a test
            // type with no case below it stays empty, and the wiring file becomes just
            // "Wiring.JPG".
            string extention = "";
            // Only one family branch can match, because testType is a single enum value. Each case
            // reads NextID from the one collection that will later receive this report's clone.
            if (testType is CBTestTypes)
            {
                switch ((CBTestTypes)testType)
                {
                    case CBTestTypes.TimeTest:
                        // NextID is read before the clone is added further down, so the ID and the
                        // image name suffix use the same number that the stored entry will carry.
                        report.ID = TestTemplateReport.CBtest.TimingTest.NextID;
                        // For example, a NextID of 3 gives ID 3 and the suffix TimeTest_3, so the
                        // wiring file is looked up as WiringTimeTest_3.JPG.
                        extention = "TimeTest_" + report.ID.ToString();
                        break;
                    case CBTestTypes.ContactResistance:
                        report.ID = TestTemplateReport.CBtest.ContactResistance.NextID;
                        extention = "ContactResistance_" + report.ID.ToString();
                        break;
                    case CBTestTypes.MinVoltageCB:
                        report.ID = TestTemplateReport.CBtest.MinimumVoltage.NextID;
                        extention = "MinimumVoltage_" + report.ID.ToString();
                        break;
                    // CB Megger has no case here, so it keeps whatever ID the new element already
                    // holds and an empty suffix. The storing switch below still files it under
                    // CBtest.Megger.
                    default: break;
                }
            }
            else if (testType is CTTestTypes)
            {
                // Each of the seven CT test types with a case takes its number from its own CTtest
                // collection. CT Megger falls to the default and stays unnumbered.
                switch ((CTTestTypes)testType)
                {
                    case CTTestTypes.Excitation:
                        report.ID = TestTemplateReport.CTtest.ExcitationTest.NextID;
                        extention = "Excitation_" + report.ID.ToString();
                        break;
                    case CTTestTypes.Resistance_WithVoltage:
                        report.ID = TestTemplateReport.CTtest.Resistance_WithVoltage.NextID;
                        extention = "ResistanceWithVoltage_" + report.ID.ToString();
                        break;
                    case CTTestTypes.Resistance_WithCurrent:
                        report.ID = TestTemplateReport.CTtest.Resistance_WithCurrent.NextID;
                        extention = "ResistanceWithCurrent_" + report.ID.ToString();
                        break;
                    case CTTestTypes.RatioAndPolarity_WithVoltage:
                        report.ID = TestTemplateReport.CTtest.RatioAndPolarity_WithVoltage.NextID;
                        extention = "RatioWithVoltage_" + report.ID.ToString();
                        break;
                    case CTTestTypes.RatioAndPolarity_WithCurrent:
                        report.ID = TestTemplateReport.CTtest.RatioAndPolarity_WithCurrent.NextID;
                        extention = "RatioWithCurrent_" + report.ID.ToString();
                        break;
                    case CTTestTypes.SecondaryBurden_WithVoltage:
                        report.ID = TestTemplateReport.CTtest.SecondaryBurden_WithVoltage.NextID;
                        extention = "SecondaryBurdenWithVoltage_" + report.ID.ToString();
                        break;
                    case CTTestTypes.SecondaryBurden_WithCurrent:
                        report.ID = TestTemplateReport.CTtest.SecondaryBurden_WithCurrent.NextID;
                        extention = "SecondaryBurdenWithCurrent_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }
            else if (testType is TransformerTestTypes)
            {
                // Transformer Megger has no case here either, so it reaches
                // GenerateReportInstrument with an empty suffix.
                switch ((TransformerTestTypes)testType)
                {
                    case TransformerTestTypes.WindingResistance:
                        report.ID = TestTemplateReport.TransTest.WindingResistance.NextID;
                        extention = "WindingResistance_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.TurnsRatioAndVectorGroup:
                        // The turns ratio test is numbered from the TTR collection, and its images
                        // carry the TTR_ prefix, such as TTR_2, rather than the enum member name.
                        report.ID = TestTemplateReport.TransTest.TTR.NextID;
                        extention = "TTR_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.MagneticBalance:
                        report.ID = TestTemplateReport.TransTest.MagneticBalance.NextID;
                        extention = "MagneticBalance_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.UkPercent:
                        report.ID = TestTemplateReport.TransTest.UkPercent.NextID;
                        extention = "UkPercent_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.Demagnetize:
                        report.ID = TestTemplateReport.TransTest.Demagnetize.NextID;
                        extention = "Demagnetize_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.ContinuityTapChanger:
                        report.ID = TestTemplateReport.TransTest.ContinuityTapChanger.NextID;
                        extention = "ContinuityTapChanger_" + report.ID.ToString();
                        break;
                    case TransformerTestTypes.VectorGroupCheck:
                        report.ID = TestTemplateReport.TransTest.VectorGroupCheck.NextID;
                        // No underscore separates the name and the number here. Entry 4 therefore
                        // yields VectorGroupCheck4 and the wiring file
                        // WiringVectorGroupCheck4.JPG, and image files must use that exact
                        // spelling to be found.
                        extention = "VectorGroupCheck" + report.ID.ToString();
                        break;

                    default: break;
                }
            }
            else if (testType is CVTTestTypes)
            {
                switch ((CVTTestTypes)testType)
                {
                    case CVTTestTypes.Ratio_and_Polarity:
                        // Ratio_and_Polarity draws its number from the CVTTest.Ratio collection,
                        // which is also the collection its clone is added to below.
                        report.ID = TestTemplateReport.CVTTest.Ratio.NextID;
                        extention = "Ratio_and_Polarity_" + report.ID.ToString();
                        break;
                    case CVTTestTypes.Resistance:
                        report.ID = TestTemplateReport.CVTTest.Resistance.NextID;
                        extention = "Resistance_" + report.ID.ToString();
                        break;
                    case CVTTestTypes.Excitation:
                        report.ID = TestTemplateReport.CVTTest.Excitation.NextID;
                        extention = "Excitation_" + report.ID.ToString();
                        break;
                    case CVTTestTypes.UK:
                        report.ID = TestTemplateReport.CVTTest.UK.NextID;
                        extention = "UK_" + report.ID.ToString();
                        break;
                    case CVTTestTypes.SecondaryBurden:
                        report.ID = TestTemplateReport.CVTTest.SecondaryBurden.NextID;
                        extention = "SecondaryBurden_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }
            else if (testType is ResistanceTestTypes)
            {
                switch ((ResistanceTestTypes)testType)
                {
                    case ResistanceTestTypes.Resistance:
                        report.ID = TestTemplateReport.ResistanceTest.Tests.NextID;
                        // The cable resistance test uses the same Resistance_ prefix as the CVT
                        // resistance test. Both can produce the same suffix, such as Resistance_1,
                        // and so point to the same image file names.
                        extention = "Resistance_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }
            else if (testType is RTDTestTypes)
            {
                switch ((RTDTestTypes)testType)
                {
                    case RTDTestTypes.RTD:
                        report.ID = TestTemplateReport.RTDTest.Tests.NextID;
                        extention = "RTDTest_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }
            else if (testType is OC_QuickTestTypes)
            {
                switch ((OC_QuickTestTypes)testType)
                {
                    case OC_QuickTestTypes.QuickTest:
                        // The quick test numbers from OC_QuickTest.Tests, and its suffix keeps the
                        // OC_QuickTest_ prefix, for example OC_QuickTest_1.
                        report.ID = TestTemplateReport.OC_QuickTest.Tests.NextID;
                        extention = "OC_QuickTest_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }
            else if (testType is UOVoltageTestTypes)
            {
                switch ((UOVoltageTestTypes)testType)
                {
                    case UOVoltageTestTypes.UOVoltageTest:
                        report.ID = TestTemplateReport.UO_Test.UOVoltageTest.NextID;
                        // The UO voltage suffix is UO_Test_ plus the number, for example
                        // UO_Test_2. For this type GenerateReportInstrument passes it only to
                        // SignalView.
                        extention = "UO_Test_" + report.ID.ToString();
                        break;
                    default: break;
                }
            }

            // The priority is one above the template's current highest, so the new entry orders
            // after every existing one. For example, with MaxPriority at 4 the new report gets 5.
            report.Priority = TestTemplateReport.MaxPriority + 1;
            // The report is filled in before it is stored, so the copy added below carries the
            // finished title, settings, assessment, wiring picture and signal view.
            this.GenerateReportInstrument(report,extention, testSetting, sequence, wiring, assessment, cursorData, signalView, tableOfPoint, lissajous,test_Plan,table_View,detail_View, testType);

            // The collection chosen here must be the same one whose NextID numbered this report
            // above, or the IDs in a collection fall out of step.
            if (testType is CBTestTypes)
            {
                // The storing chain mirrors the numbering chain. It also has Megger cases for CB,
                // CT, transformer, CVT, cable and RTD, none of which were numbered there.
                switch ((CBTestTypes)testType)
                {
                    case CBTestTypes.TimeTest:
                        // A clone is stored rather than the working object, so later changes to
                        // report do not alter the entry already added to the template.
                        TestTemplateReport.CBtest.TimingTest.Add(((CBTimingReportElement)report).Clone() as CBTimingReportElement);
                        break;
                    case CBTestTypes.ContactResistance:
                        // The as cast and Clone rely on the element having been created as
                        // InstrumentReportElement. The first chain does this for every CB test
                        // except TimeTest. The result of Clone is cast back to the element type
                        // before it is added.
                        TestTemplateReport.CBtest.ContactResistance.Add(((report as InstrumentReportElement)).Clone() as InstrumentReportElement);
                        break;
                    case CBTestTypes.MinVoltageCB:
                        TestTemplateReport.CBtest.MinimumVoltage.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    // The Megger entry is added with the ID and empty suffix it kept, since the
                    // numbering chain had no Megger case.
                    case CBTestTypes.Megger:
                        TestTemplateReport.CBtest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is CTTestTypes)
            {
                switch ((CTTestTypes)testType)
                {
                    case CTTestTypes.Excitation:
                        // Excitation was created as ExitationReportElement, so it is cast and
                        // cloned as that subtype rather than as InstrumentReportElement.
                        TestTemplateReport.CTtest.ExcitationTest.Add((report as ExitationReportElement).Clone() as ExitationReportElement);
                        break;
                    case CTTestTypes.Resistance_WithVoltage:
                        TestTemplateReport.CTtest.Resistance_WithVoltage.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.Resistance_WithCurrent:
                        TestTemplateReport.CTtest.Resistance_WithCurrent.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.RatioAndPolarity_WithVoltage:
                        TestTemplateReport.CTtest.RatioAndPolarity_WithVoltage.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.RatioAndPolarity_WithCurrent:
                        TestTemplateReport.CTtest.RatioAndPolarity_WithCurrent.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.SecondaryBurden_WithVoltage:
                        TestTemplateReport.CTtest.SecondaryBurden_WithVoltage.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.SecondaryBurden_WithCurrent:
                        TestTemplateReport.CTtest.SecondaryBurden_WithCurrent.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CTTestTypes.Megger:
                        TestTemplateReport.CTtest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is TransformerTestTypes)
            {
                switch ((TransformerTestTypes)testType)
                {
                    case TransformerTestTypes.WindingResistance:
                        TestTemplateReport.TransTest.WindingResistance.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.TurnsRatioAndVectorGroup:
                        TestTemplateReport.TransTest.TTR.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.MagneticBalance:
                        TestTemplateReport.TransTest.MagneticBalance.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.UkPercent:
                        TestTemplateReport.TransTest.UkPercent.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.Demagnetize:
                        TestTemplateReport.TransTest.Demagnetize.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.ContinuityTapChanger:
                        TestTemplateReport.TransTest.ContinuityTapChanger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    // Transformer Megger is stored here even though it got no ID above.
                    // GenerateReportInstrument still built its settings, wiring and signal view,
                    // using an empty suffix.
                    case TransformerTestTypes.Megger:
                        TestTemplateReport.TransTest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case TransformerTestTypes.VectorGroupCheck:
                        TestTemplateReport.TransTest.VectorGroupCheck.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default:
                        break;
                }
            }
            else if (testType is CVTTestTypes)
            {
                switch ((CVTTestTypes)testType)
                {
                    case CVTTestTypes.Ratio_and_Polarity:
                        TestTemplateReport.CVTTest.Ratio.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CVTTestTypes.Resistance:
                        TestTemplateReport.CVTTest.Resistance.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CVTTestTypes.Excitation:
                        // As with CT, CVT excitation is stored as ExitationReportElement, matching
                        // the subtype created for it at the start.
                        TestTemplateReport.CVTTest.Excitation.Add((report as ExitationReportElement).Clone() as ExitationReportElement);
                        break;
                    case CVTTestTypes.UK:
                        TestTemplateReport.CVTTest.UK.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CVTTestTypes.Megger:
                        TestTemplateReport.CVTTest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case CVTTestTypes.SecondaryBurden:
                        TestTemplateReport.CVTTest.SecondaryBurden.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is ResistanceTestTypes)
            {
                switch ((ResistanceTestTypes)testType)
                {
                    case ResistanceTestTypes.Resistance:
                        TestTemplateReport.ResistanceTest.Tests.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    // The cable Megger clone holds the title, the options, the cursor data and the
                    // Megger assessment. GenerateReportInstrument builds no other section for it.
                    case ResistanceTestTypes.Megger:
                        TestTemplateReport.ResistanceTest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is RTDTestTypes)
            {
                switch ((RTDTestTypes)testType)
                {
                    case RTDTestTypes.RTD:
                        TestTemplateReport.RTDTest.Tests.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    case RTDTestTypes.Megger:
                        TestTemplateReport.RTDTest.Megger.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is OC_QuickTestTypes)
            {
                switch ((OC_QuickTestTypes)testType)
                {
                    case OC_QuickTestTypes.QuickTest:
                        TestTemplateReport.OC_QuickTest.Tests.Add((report as InstrumentReportElement).Clone() as InstrumentReportElement);
                        break;
                    default: break;
                }
            }
            else if (testType is UOVoltageTestTypes)
            {
                switch ((UOVoltageTestTypes)testType)
                {
                    case UOVoltageTestTypes.UOVoltageTest:
                        // UO voltage is the only case stored as UV_VoltageReportElement, matching
                        // the subtype created for it at the start.
                        TestTemplateReport.UO_Test.UOVoltageTest.Add((report as UV_VoltageReportElement).Clone() as UV_VoltageReportElement);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// The method fills the given element in place and returns nothing.
        /// AddToReportInstrument_Test calls it after numbering and before storing, passing the
        /// suffix it derived. The option flags are copied first. Then the title is set, and the
        /// section builders for the device family run in a fixed order, each writing its part onto
        /// report.
        /// </summary>
        public void GenerateReportInstrument(Base_ReportElement report, string extention, bool testSetting, bool sequence, bool wiring, bool assessment, bool cursorData, bool signalView, bool tableOfPoint, bool lissajous,bool test_Plan,bool table_View,bool detail_View, Enum testType)
        {
            // These counters are cleared at the start of every report, so values left over from
            // building the previous report do not carry into this one.
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;
            // The report options are written on the subtype's own ReportSetting. The cast must
            // match the element type chosen in AddToReportInstrument for the same test type.
            if (testType is CTTestTypes && (CTTestTypes)testType == CTTestTypes.Excitation)
            {
                (report as ExitationReportElement).ReportSetting.TableOfPoint = tableOfPoint;
                (report as ExitationReportElement).ReportSetting.Lissajous = lissajous;
            }

            else if (testType is CVTTestTypes && (CVTTestTypes)testType == CVTTestTypes.Excitation)
            {
                (report as ExitationReportElement).ReportSetting.TableOfPoint = tableOfPoint;
                (report as ExitationReportElement).ReportSetting.Lissajous = lissajous;
            }

            else if (testType is CBTestTypes && (CBTestTypes)testType == CBTestTypes.TimeTest)
            {
                (report as CBTimingReportElement).ReportSetting.Sequence = sequence;
                (report as CBTimingReportElement).ReportSetting.Cursor_Data = cursorData;
                (report as CBTimingReportElement).Cursor_Data = this.___ReportForm_Test_Results_Cursor_Data();
            }
            else if (testType is UOVoltageTestTypes && (UOVoltageTestTypes)testType == UOVoltageTestTypes.UOVoltageTest)
            {
                (report as UV_VoltageReportElement).ReportSetting.Test_Plan = test_Plan;
                (report as UV_VoltageReportElement).ReportSetting.Table_View = table_View;
                (report as UV_VoltageReportElement).ReportSetting.Detail_View = detail_View;
                (report as UV_VoltageReportElement).ReportSetting.Cursor_Data = cursorData;
                (report as UV_VoltageReportElement).Cursor_Data = this.___ReportForm_Test_Results_Cursor_Data();
            }
            else
            {
                (report as InstrumentReportElement).ReportSetting.Cursor_Data = cursorData;
                (report as InstrumentReportElement).Cursor_Data = this.___ReportForm_Test_Results_Cursor_Data();
            }

            // The stored test type is the enum member name, not its description.
            report.TestType = testType.ToString();
            // These options are common to every element type, so they are set through the base
            // ReportSetting after the type-specific ones.
            report.ReportSetting.Test_Setting = testSetting;
            // The bool values are copied as given. The section builders below are called whatever
            // these flags hold.
            report.ReportSetting.Wiring = wiring;
            report.ReportSetting.Assessment = assessment;
            report.ReportSetting.Signal_View = signalView;

            // At most one family branch runs. A test type from none of the listed enums gets its
            // options and cursor data but no title and no sections.
            if (testType is CBTestTypes)
            {
                // The title is a device prefix followed by the enum's description text.
                report.Title = "CB " + EnumExtentions.GetDescription(testType, 0);
                // For CB, the builders are called in this order: test settings, then the sequence
                // for timing only, then assessment, wiring and signal view.
                this.___Test_Setting((CBTestTypes)testType, report);
                // Only CB timing has a switching sequence section. The other CB tests skip it.
                if ((CBTestTypes)testType == CBTestTypes.TimeTest)
                    this.___Sequence((CBTestTypes)testType, report as CBTimingReportElement, extention);
                this.___Assessment((CBTestTypes)testType, report);
                // Wiring and SignalView both use the suffix from AddToReportInstrument_Test, so a
                // CB Megger, whose suffix is empty, looks up images without a suffix.
                this.Wiring(report, extention);
                this.SignalView(report, extention);
            }
            else if (testType is CTTestTypes)
            {
                report.Title = "CT " + EnumExtentions.GetDescription(testType, 0);
                // For CT tests the calculation runs before the settings and the assessment are
                // built.
                this.___Calculation((CTTestTypes)testType, report);
                // The settings and the assessment are built after ___Calculation, so they come
                // later in the call order than the calculated values they may show.
                this.___Test_Setting((CTTestTypes)testType, report);
                this.___Assessment((CTTestTypes)testType, report);
                this.Wiring(report, extention);
                // Excitation reports go through the overload that takes ExitationReportElement, so
                // the signal view is built for that subtype.
                if ((CTTestTypes)testType == CTTestTypes.Excitation)
                    this.___SignalView(report as ExitationReportElement, extention);
                else
                    this.SignalView(report, extention);
            }
            else if (testType is TransformerTestTypes)
            {
                // Transformer reports have no assessment step.
                report.Title = "Transformer " + EnumExtentions.GetDescription(testType, 0);
                // Every transformer test type, including Demagnetize and Megger, gets settings,
                // wiring and signal view, with no calculation step.
                this.___Test_Setting((TransformerTestTypes)testType, report);
                this.Wiring(report, extention);
                this.SignalView(report, extention);
            }
            else if (testType is CVTTestTypes)
            {
                report.Title = "CVT " + EnumExtentions.GetDescription(testType, 0);
                this.___Test_Setting((CVTTestTypes)testType, report);
                this.___Assessment((CVTTestTypes)testType, report);
                this.Wiring(report, extention);
                // CVT excitation uses the ExitationReportElement overload of ___SignalView, just
                // as CT excitation does.
                if ((CVTTestTypes)testType == CVTTestTypes.Excitation)
                    this.___SignalView(report as ExitationReportElement, extention);
                else
                    this.SignalView(report, extention);
            }
            else if (testType is ResistanceTestTypes)
            {
                // Resistance test types are titled with the Cable prefix, not with the enum family
                // name.
                report.Title = "Cable " + EnumExtentions.GetDescription(testType, 0);
                // A cable Megger report is built only from the assessment of the template's stored
                // Megger data. It gets no settings, wiring picture or signal view, and the
                // extention argument goes unused for it.
                if ((ResistanceTestTypes)testType == ResistanceTestTypes.Megger)
                    this.AssessmentMeggerReport(report, TestTemplate.ResistanceTest.Megger);
                else
                {
                    // Cable tests other than Megger follow the transformer pattern: settings,
                    // wiring and signal view, with no assessment.
                    this.___Test_Setting((ResistanceTestTypes)testType, report);
                    this.Wiring(report, extention);
                    this.SignalView(report, extention);
                }
            }
            else if (testType is RTDTestTypes)
            {
                // RTD reports run settings, assessment, wiring and signal view in the same order
                // as CB, without the sequence step.
                report.Title = "RTD " + EnumExtentions.GetDescription(testType, 0);
                this.___Test_Setting((RTDTestTypes)testType, report);
                this.___Assessment((RTDTestTypes)testType, report);
                this.Wiring(report, extention);
                this.SignalView(report, extention);
            }
            else if (testType is OC_QuickTestTypes)
            {
                // The title prefix keeps its underscore, so the title reads OC_Quick followed by a
                // space and the enum description.
                report.Title = "OC_Quick " + EnumExtentions.GetDescription(testType, 0);
                this.___Test_Setting((OC_QuickTestTypes)testType, report);
                this.___Assessment((OC_QuickTestTypes)testType, report);
                this.Wiring(report, extention);
                this.SignalView(report, extention);
            }
            else if (testType is UOVoltageTestTypes)
            {
                // UO voltage reports get a test plan, a table view and a detail view, but no
                // wiring picture. The casts assume the element was created as
                // UV_VoltageReportElement.
                report.Title = "UOVoltage " + EnumExtentions.GetDescription(testType, 0);
                // These direct casts throw InvalidCastException if report is not a
                // UV_VoltageReportElement. The as casts used elsewhere yield null instead.
                this.___Test_Setting((UOVoltageTestTypes)testType, (UV_VoltageReportElement)report);
                // The test plan, table view and detail view builders are called whatever the
                // test_Plan, table_View and detail_View flags hold. Those flags were only copied
                // into ReportSetting above.
                this.___Test_Plan((UOVoltageTestTypes)testType, (UV_VoltageReportElement)report);
                this.___Table_View((UOVoltageTestTypes)testType, (UV_VoltageReportElement)report);
                this.___Detail_View((UOVoltageTestTypes)testType, (UV_VoltageReportElement)report);
                this.___Assessment((UOVoltageTestTypes)testType, (UV_VoltageReportElement)report);
                // For UO voltage only the signal view uses the suffix, for example UO_Test_2.
                this.SignalView(report, extention);
            }
        }

        /// <summary>
        /// The wiring picture is looked up by name in the instrument image folder, as "Wiring" plus
        /// the extention suffix plus ".JPG". The values 310 and true are passed through to
        /// ReportAddImage unchanged.
        /// </summary>
        private void Wiring(Base_ReportElement report , string extention)
        {
            // The folder and the file name are joined by plain concatenation, so
            // ImagePathOfInstrument must already end with a path separator. For example, a folder
            // ending in Img\ and the suffix TTR_2 give ...Img\WiringTTR_2.JPG.
            report.Wiring = Utilities.ReportAddImage(ImagePathOfInstrument + "Wiring" + extention + ".JPG", 310, true);
            // The folder path inside the returned text is swapped for the "@@@@@@" marker, so the
            // stored report holds the marker rather than the local path. Any path text that
            // happens to equal the folder elsewhere in the string is replaced as well.
            report.Wiring = report.Wiring.Replace(ImagePathOfInstrument, "@@@@@@");
        }

        /// <summary>
        /// The signal view is produced from images in the same instrument folder as the wiring
        /// picture, selected by the same extention suffix.
        /// </summary>
        private void SignalView(Base_ReportElement report, string extention)
        {
            // The folder and the suffix are passed to ___ReportForm_Test_Results_Time_Signal
            // separately, with true passed unchanged. The returned string is stored as SignalView.
            report.SignalView = this.___ReportForm_Test_Results_Time_Signal(ImagePathOfInstrument, extention, true);
            // As with the wiring picture, the folder path is replaced with the "@@@@@@" marker
            // before the text is stored.
            report.SignalView = report.SignalView.Replace(ImagePathOfInstrument, "@@@@@@");
        }
    }
}
