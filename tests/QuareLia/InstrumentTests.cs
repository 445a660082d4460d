using System.Linq;
using QuareLia;
using QuareLia.DataManager;
using ZedGraph;
using Xunit;

namespace PelsaTro.Tests
{
    // Instrument tests and test lines as the test rooms use them.
    public class InstrumentTests
    {
        static readonly XRioDataContainer XRio = null;
        static readonly HardwareConfiguration Hardware = new HardwareConfiguration();
        static readonly GlobalSetting Settings = new GlobalSetting(ReportAndSettingTypes.Sequencer);

        // VT, measuring class 0.2 (0.2 % / 10 min), protection class 6P (6 % / 240 min): the
        // defaults of a new CVT test object.
        [Fact]
        public void CvtRatioIsAssessedAgainstTheLimitsOfTheChosenClass()
        {
            var testObject = new CVTTest.CVT_TestObject(XRio, Hardware, Settings);
            var ratio = new CVTTest.CVT_Ratio_Polarity(XRio, Hardware, Settings, testObject);
            var row = new CVTTest.CVT_Ratio_Polarity_Result(XRio, Hardware, Settings);
            ratio.AddRow(row, 0);
            row.RatioDev.Value = -0.2;
            row.PhaseDev.Value = 10;

            ratio.ChoiceAssessment = CVTRatioAssessment.Measurning;
            ratio.CVTAssessment(row, 0);
            Assert.Equal(PolAssessment.Passed, row.Assessment);

            row.RatioDev.Value = 0.25;
            ratio.CVTAssessment(row, 0);
            Assert.Equal(PolAssessment.Failed, row.Assessment);
            Assert.Equal(PolAssessment.Failed, ratio.dt_Ratio.Rows[0]["colAssessment"]);

            ratio.ChoiceAssessment = CVTRatioAssessment.Protection;
            ratio.CVTAssessment(row, 0);
            Assert.Equal(PolAssessment.Passed, row.Assessment);
        }

        // A breaker test keeps the contact resistance measured on each phase when saved and read back.
        [Fact]
        public void CbContactResistanceRowsAreSavedAndLoadedPerPhase()
        {
            var cb = new CBTest(XRio, Hardware, Settings);
            var rows = cb.ContactResistance.dt_CB_ContactResistance.Rows;
            ((CBTest.CB_ContactResistance_Result)rows[1]["colObject"]).Rmeas.Value = 50e-6;

            var loaded = new CBTest(XRio, Hardware, Settings);
            loaded.LoadXml(cb.GetXml());

            var results = loaded.ContactResistance.dt_CB_ContactResistance.Rows.Cast<System.Data.DataRow>().Select(r => (CBTest.CB_ContactResistance_Result)r["colObject"]).ToList();
            Assert.Equal(new[] { "L1", "L2", "L3" }, results.Select(r => r.Phase.SText));
            Assert.Equal(new[] { 0, 50e-6, 0 }, results.Select(r => r.Rmeas.Value));
        }

        // Transformer, Middle mode: 5 taps around 63 kV in steps of 4 %, the rated voltage given
        // phase to phase, so the taps are phase voltages: 63000 / sqrt(3) times 1.08 down to 0.92.
        [Fact]
        public void MiddleModeTapsStepByThePercentOfThePhaseVoltage()
        {
            var testObject = new TransformerTest.Transformer_TestObject(XRio, Hardware, Settings);
            testObject.NoOfTaps.Value = 5;
            testObject.UHVFactor = true;
            testObject.TapChngerSide = SideOfTransformer.S1;
            testObject.ChangeTapValueCalculated(TapChangerCalculate.Middle);

            double middle = 63000 / System.Math.Sqrt(3);
            Assert.Equal(5, testObject.TapVoltagList.Count);
            Assert.Equal(middle * 1.08, double.Parse(testObject.TapVoltagList[0]), 3);
            Assert.Equal(middle * 0.92, double.Parse(testObject.TapVoltagList[4]), 3);
        }

        // The measured ratio rows of a CVT test are saved with the test and read back.
        [Fact]
        public void CvtRatioRowsAreSavedAndLoaded()
        {
            var testObject = new CVTTest.CVT_TestObject(XRio, Hardware, Settings);
            var ratio = new CVTTest.CVT_Ratio_Polarity(XRio, Hardware, Settings, testObject);
            var row = new CVTTest.CVT_Ratio_Polarity_Result(XRio, Hardware, Settings);
            row.RatioDev.Value = 0.25;
            ratio.AddRow(row, 0);

            var loaded = new CVTTest.CVT_Ratio_Polarity(XRio, Hardware, Settings, testObject);
            loaded.LoadXml(ratio.GetXml());

            Assert.Equal(1, loaded.dt_Ratio.Rows.Count);
            Assert.Equal(0.25, ((CVTTest.CVT_Ratio_Polarity_Result)loaded.dt_Ratio.Rows[0]["colObject"]).RatioDev.Value, 9);
            Assert.Empty(loaded.GetErrors());
        }

        // A search line of a VI starting test is saved with the test and read back.
        [Fact]
        public void TestLineIsSavedAndLoadedWithItsGeometry()
        {
            var line = new VIStartingTestLineElement(XRio, Hardware, Settings, new PointPair(1, 2), 90, 5, 0.5, 1, TestTypes.Search);
            line.ShowInReport = true;

            var loaded = new VIStartingTestLineElement(XRio, Hardware, Settings);
            loaded.LoadXml(line.GetXml());

            Assert.Empty(loaded.GetErrors());
            Assert.Equal(1, loaded.LineElement.StartPoint.X, 9);
            Assert.Equal(2, loaded.LineElement.StartPoint.Y, 9);
            Assert.Equal(90, loaded.Angle.Value, 9);
            Assert.Equal(5, loaded.Length.Value, 9);
            // the end point follows from start, angle and length
            Assert.Equal(7, loaded.LineElement.EndPoint.Y, 9);
            Assert.Equal(0.5, loaded.Ignore.Value, 9);
            Assert.Equal(1, loaded.FaultType);
            Assert.Equal(TestTypes.Search, loaded.TestType);
            Assert.True(loaded.ShowInReport);
        }

        // The CT excitation curve is read between its points, the last stretch included.
        [Fact]
        public void CurveIsInterpolatedUpToItsLastPoint()
        {
            var curve = new LineItem("Lissajous");
            curve.AddPoint(0, 0);
            curve.AddPoint(1, 10);
            curve.AddPoint(2, 30);
            Assert.Equal(20, curve.Interpolation(1.5), 9);
            Assert.Equal(1.5, curve.Interpolation(20, byX: false), 9);
        }

        // A trip time read back from its text, with and without an engineering prefix.
        [Fact]
        public void TimeTextGivesItsValueInSeconds()
        {
            Assert.Equal(1.25, "1.25s".ValueFromContentString(FormatTypes.Time, Settings, false), 9);
            Assert.Equal(0.04, "40 ms".ValueFromContentString(FormatTypes.Time, Settings, false), 9);
        }

        // The reference resistance and the temperature correction of a CT resistance test are
        // read back under the names they are saved with.
        [Fact]
        public void CtResistanceTestKeepsRrefAndTemperatureCorrection()
        {
            var testObject = new CTTest.CT_TestObject(XRio, Hardware, Settings);
            var test = new CTTest.CT_ResistanceTest(XRio, Hardware, Settings, testObject);
            test.TempCorrection = true;
            test.Rref = 2.5;

            var loaded = new CTTest.CT_ResistanceTest(XRio, Hardware, Settings, testObject);
            loaded.LoadXml(test.GetXml());

            Assert.True(loaded.TempCorrection);
            Assert.Equal(2.5, loaded.Rref, 9);
            Assert.Empty(loaded.GetErrors());
        }

        // A CT resistance test with current keeps its two measured rows when saved and loaded,
        // and a copy of it adds and calculates rows on its own table.
        [Fact]
        public void CtResistanceWithCurrentRowsAreSavedLoadedAndCopied()
        {
            var test = new CTTest.CT_Resistance_WithCurrent(XRio, Hardware, Settings, new CTTest.CT_TestObject(XRio, Hardware, Settings));
            test.CT_Resistance_DataTable();
            ((CTTest.CT_Resistance_WithCurrent_Result)test.dt_CT_Resistance.Rows[1]["colObject"]).Rmeas.Value = 3.5;

            var loaded = new CTTest.CT_Resistance_WithCurrent(XRio, Hardware, Settings, test.TestObject);
            loaded.LoadXml(test.GetXml());
            Assert.Equal(2, loaded.dt_CT_Resistance.Rows.Count);
            Assert.Equal(3.5, ((CTTest.CT_Resistance_WithCurrent_Result)loaded.dt_CT_Resistance.Rows[1]["colObject"]).Rmeas.Value, 9);

            var copy = (CTTest.CT_Resistance_WithCurrent)test.Clone();
            copy.CT_Resistance_DataTable();
            copy.CalcResistanceByTempereture();
            Assert.Equal(3, copy.dt_CT_Resistance.Rows.Count);
            Assert.Equal(2, test.dt_CT_Resistance.Rows.Count);
        }

        // An older CT resistance with current file holds only the results of one measurement,
        // no VDC: 12 ohm corrected against 10 ohm nominal with 5 % tolerance fails, and a file
        // with nothing measured stays not tested.
        [Fact]
        public void CtResistanceWithCurrentOlderFileAssessesItsRow()
        {
            var testObject = new CTTest.CT_TestObject(XRio, Hardware, Settings);
            testObject.TolRelativeResistanceTest = 0.05;
            var test = new CTTest.CT_Resistance_WithCurrent(XRio, Hardware, Settings, testObject);
            test.LoadXml(System.Xml.Linq.XElement.Parse("<ResistanceTest><Itest>1</Itest><Rmeas>12</Rmeas><Rnom>10</Rnom><Rref>12</Rref><Rdev>20</Rdev></ResistanceTest>"));
            Assert.Equal(PolAssessment.Failed, ((CTTest.CT_Resistance_WithCurrent_Result)test.dt_CT_Resistance.Rows[0]["colObject"]).Assessment);

            var unmeasured = new CTTest.CT_Resistance_WithCurrent(XRio, Hardware, Settings, testObject);
            unmeasured.LoadXml(System.Xml.Linq.XElement.Parse("<ResistanceTest><Itest>1</Itest><Rmeas>0</Rmeas></ResistanceTest>"));
            Assert.Equal(PolAssessment.Not_Tested, ((CTTest.CT_Resistance_WithCurrent_Result)unmeasured.dt_CT_Resistance.Rows[0]["colObject"]).Assessment);
        }

        // A CVT resistance row on core 1 takes the 3 ohm nominal resistance typed in core 1's
        // nameplate row after the row was made.
        [Fact]
        public void CvtResistanceRowTakesTheNominalResistanceOfItsCore()
        {
            var testObject = new CVTTest.CVT_TestObject(XRio, Hardware, Settings);
            var resistance = new CVTTest.CVT_Resistance(XRio, Hardware, Settings, testObject);
            ((CVTTest.CVT_TestObject_Result)testObject.dt_TestObject.Rows[0]["colObject"]).Rnom.Value = 3;

            resistance.CVT_Resistance_Rnom();
            Assert.Equal(3, ((CVTTest.CVT_Resistance_Result)resistance.dt_CVT_Resistance.Rows[0]["colObject"]).Rnom.Value, 9);
        }

        // A copied report owns its entries: disposing the copy or the source leaves the other's
        // entries as they were.
        [Fact]
        public void ReportCopyAndSourceKeepTheirEntriesWhenTheOtherIsDisposed()
        {
            var warning = new ErrorWarning("Unknown element", "InstrumentReportElement", "x", "", ErrorWarningTypes.Warning);
            var cvt = new CVTReport(TestTemplateTypes.CVTTest);
            cvt.Ratio.Add(new InstrumentReportElement());
            cvt.Ratio[0].ErrorWarnings.Add(warning);
            cvt.Clone().Dispose();
            Assert.Single(cvt.Ratio[0].GetErrors());

            var resistance = new InstrumentReport(TestTemplateTypes.ResistanceTest);
            resistance.Tests.Add(new InstrumentReportElement());
            resistance.Tests[0].ErrorWarnings.Add(warning);
            var copy = resistance.Clone();
            resistance.Dispose();
            Assert.Single(copy.Tests[0].GetErrors());
        }

        // A copied transformer session: its sub-tests follow its own test object, 63 kV over
        // 20 kV first, then over 10 kV, and the magnetic balance reads the session's own TTR.
        [Fact]
        public void CopiedTransformerSessionFollowsItsOwnTestObject()
        {
            var copy = (TransformerTest)new TransformerTest(XRio, Hardware, Settings).Clone();
            double ratio = copy.TTR.CalcTTR(63000, "");
            copy.TestObject.ULV.Value = 10000;

            Assert.Equal(2 * ratio, copy.TTR.CalcTTR(63000, ""), 9);
            Assert.Same(copy.TTR, copy.MagneticBalance.TransTTR);
        }

        // A copied winding resistance test keeps the measured rows, and removing them from the
        // copy leaves the source's rows.
        [Fact]
        public void CopiedWindingResistanceKeepsItsRows()
        {
            var source = new TransformerTest(XRio, Hardware, Settings).WindingResistance;
            var row = new TransformerTest.Transformer_WindingResistance_Result(XRio, Hardware, Settings, source.TestObject);
            row.Ract.Value = 0.5;
            source.Trans_Winding_Add(row, 0);

            var copy = (TransformerTest.Transformer_WindingResistance)source.Clone();
            Assert.Equal(0.5, ((TransformerTest.Transformer_WindingResistance_Result)copy.dt_Trans_Winding.Rows[0]["colObject"]).Ract.Value, 9);
            copy.Trans_Winding_RemoveAll();
            Assert.Equal(0.5, ((TransformerTest.Transformer_WindingResistance_Result)source.dt_Trans_Winding.Rows[0]["colObject"]).Ract.Value, 9);
        }

        // A transformer session saved with a measured winding resistance row of 0.5 ohm, the
        // TTR report set to all tables and a 7 A demagnetizing current keeps all three when it
        // is loaded back.
        [Fact]
        public void SavedTransformerSessionLoadsBackItsRowsAndSettings()
        {
            var saved = new TransformerTest(XRio, Hardware, Settings);
            var row = new TransformerTest.Transformer_WindingResistance_Result(XRio, Hardware, Settings, saved.TestObject);
            row.Ract.Value = 0.5;
            saved.WindingResistance.Trans_Winding_Add(row, 0);
            saved.TTR.ReportType = Trans_Report.AllTable;
            saved.Demagnetize.ITest.Value = 7;

            var loaded = new TransformerTest(XRio, Hardware, Settings);
            loaded.LoadXml(saved.GetXml());
            Assert.Equal(saved.WindingResistance.dt_Trans_Winding.Rows.Count, loaded.WindingResistance.dt_Trans_Winding.Rows.Count);
            Assert.Equal(0.5, ((TransformerTest.Transformer_WindingResistance_Result)loaded.WindingResistance.dt_Trans_Winding.Rows[0]["colObject"]).Ract.Value, 9);
            Assert.Equal(Trans_Report.AllTable, loaded.TTR.ReportType);
            Assert.Equal(7, loaded.Demagnetize.ITest.Value, 9);
        }
    }
}
