/*
 * Works out pass/fail results and summary counts for the sequencer controller's assessment tables.
 * CVTAssessment grades a CVT ratio/polarity result against limits picked from the test object's
 * model and class strings, then writes the verdict into the ratio-table row being tested. That row
 * is chosen by SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows], the same index
 * ChangeTap advances before it starts the next test. GetSummeryOfRoom builds an XML table from six
 * Get*Summery tallies, each adding into ref counters that the caller resets between tables. Other
 * helpers copy live channel data into the frame's hold fragment, reset every assessment table to
 * not-tested, and average a signal over several periods.
 */
using LorroVan.Master;
using LorroVan.Properties;
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.CVTTest;
using System;
using System.Data;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        #region Assessment data

        public TimeAssessmentData TimeAssessmentClippedData { get; set; } = null;

        public RampAssessmentData RampAssessmentClippedRow { get; set; } = null;

        /// <summary>
        /// The setter is private, so only members of this controller can replace this row, while
        /// the other clipped holders above can be set from outside.
        /// </summary>
        public ValueAssessmentData ValueAssessmentClippedRow { get; private set; } = null;

        public TransientAssessmentData TransientAssessmentClippedRow { get; set; } = null;

        public CalculatedConditionsData CalculatedConditionsClippedRow { get; set; } = null;

        #endregion

        #region DataTables

        /// <summary>
        /// The attribute's arguments give a table label and two column names; the level table below
        /// uses "colStateName" where the time and ramp tables use "colName".
        /// </summary>
        [QuareLia.ComponentModel.PropertyDescription("TimeAssessment", "colName", "colObj")]
        public DataTable DtblTimeAssessment { get; set; } = null;

        [QuareLia.ComponentModel.PropertyDescription("LevelAssessment", "colStateName", "colObj")]
        public DataTable DtblLevelAssessment { get; set; } = null;

        [QuareLia.ComponentModel.PropertyDescription("RampAssessment", "colName", "colObj")]
        public DataTable DtblRampAssessment { get; set; } = null;

        #endregion

        #region CVT Assessment

        /// <summary>
        /// Finds every test object whose CoreNumber text matches the result's and picks two pairs
        /// of limits for it. The main pair comes from CLM and the second pair from CLP, both
        /// depending on CVT_TestObje_Model. It then sets data.Assessment according to
        /// ChoiceAssessment and sets data.PolCheck from PhaseAct. Both values are stored in the
        /// dt_Ratio row of the instrument row currently under test, not in the row of the matching
        /// test object.
        /// </summary>
        private void CVTAssessment(CVT_Ratio_Polarity_Result data)
        {
            var coreNumber = data.CoreNumber.SText;

            // The limits are declared outside the loop. If the model matches no switch case they
            // keep the values from an earlier match, or stay 0, in which case only a deviation of
            // exactly 0 passes.
            double ratioAssessment = 0;
            double polAssessment = 0;

            double ratioAssessment2 = 0;
            double polAssessment2 = 0;

            // There is no break after a match. If several test objects share the core number, each
            // one regrades the result, rewrites the same dt_Ratio row, and the last match decides
            // the result.
            for (int i = 0; i < this.TestTemplate.CVTtest.TestObject.dt_TestObject.Rows.Count; i++)
            {
                // Each row keeps its CVT_TestObject_Result in the colObject column; the 'as' cast
                // gives null if the cell holds some other type.
                var testObj = this.TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colObject.ToString()] as CVT_TestObject_Result;
                if (testObj.CoreNumber.SText == data.CoreNumber.SText)
                {
                    // Maps the PrimFactor text to a divisor: "Sqrt3" gives about 1.732, "3" gives
                    // 3, and any other text gives 1.
                    double primFactor = testObj.PrimFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : (testObj.PrimFactor.ToString() == "3" ? 3 : 1);

                    // Test voltage as a percentage of Vprim divided by primFactor. Example: VTest
                    // 2 and Vprim 200 with factor "Sqrt3" give 200/1.732 = 115.47, then
                    // 2*100/115.47 ≈ 1.73. Only the _35450 branch uses this value, comparing it
                    // with 2.
                    double primLineRMS = this.TestTemplate.CVTtest.RatioPolarityTest.VTest.Value * 100 / (testObj.Vprim.Value / primFactor);

                    switch (this.TestTemplate.CVTtest.TestObject.CVT_TestObje_Model)
                    {
                        // For this model, neither pair of limits depends on primLineRMS.
                        case CVTModel._1050:
                            // CLM is compared as exact strings, so "0.50" or " 0.5" fall to the
                            // final else. There 1000000 serves as a limit that no realistic
                            // deviation reaches.
                            if (testObj.CLM == "0.1")
                            {
                                ratioAssessment = 0.1;
                                polAssessment = 5;
                            }
                            else if (testObj.CLM == "0.2")
                            {
                                ratioAssessment = 0.2;
                                polAssessment = 10;
                            }
                            else if (testObj.CLM == "0.5")
                            {
                                ratioAssessment = 0.5;
                                polAssessment = 20;
                            }
                            else if (testObj.CLM == "1")
                            {
                                ratioAssessment = 1;
                                polAssessment = 40;
                            }
                            else if (testObj.CLM == "3")
                            {
                                // Class "3" limits only the ratio deviation; a phase limit of
                                // 1000000 means the phase deviation never fails this pair.
                                ratioAssessment = 3;
                                polAssessment = 1000000;
                            }
                            else
                            {
                                ratioAssessment = 1000000;
                                polAssessment = 1000000;
                            }

                            // Any CLP text other than "3P" or "6P" makes the second pair 1000000,
                            // so that pair then passes for any realistic deviation.
                            if (testObj.CLP == "3P")
                            {
                                ratioAssessment2 = 3;
                                polAssessment2 = 120;
                            }
                            else if (testObj.CLP == "6P")
                            {
                                ratioAssessment2 = 6;
                                polAssessment2 = 240;
                            }
                            else
                            {
                                ratioAssessment2 = 1000000;
                                polAssessment2 = 1000000;
                            }

                            break;

                        // Unlike _1050, this model has no "0.1" branch, so CLM "0.1" lands in the
                        // final else with 1000000 limits.
                        case CVTModel._35450:
                            if (testObj.CLM == "0.2")
                            {
                                ratioAssessment = 0.2;
                                polAssessment = 10;
                            }
                            else if (testObj.CLM == "0.5")
                            {
                                ratioAssessment = 0.5;
                                polAssessment = 20;
                            }
                            else if (testObj.CLM == "1")
                            {
                                ratioAssessment = 1;
                                polAssessment = 40;
                            }
                            else if (testObj.CLM == "3")
                            {
                                ratioAssessment = 3;
                                polAssessment = 1000000;
                            }
                            else
                            {
                                ratioAssessment = 1000000;
                                polAssessment = 1000000;
                            }

                            // At a test voltage of 2 percent or less the second pair is twice the
                            // limits used above 2. Example: "3P" at primLineRMS 1.73 gives 6 and
                            // 240, while at 5 it gives 3 and 120.
                            if (testObj.CLP == "3P")
                            {
                                if (primLineRMS <= 2)
                                {
                                    ratioAssessment2 = 6;
                                    polAssessment2 = 240;
                                }
                                else
                                {
                                    ratioAssessment2 = 3;
                                    polAssessment2 = 120;
                                }
                            }
                            else
                            {
                                // This branch takes every CLP other than "3P", including "6P" and
                                // empty text. At 2 percent or less it doubles the 6/240 limits to
                                // 12/480.
                                if (primLineRMS <= 2)
                                {
                                    ratioAssessment2 = 12;
                                    polAssessment2 = 480;
                                }
                                else
                                {
                                    ratioAssessment2 = 6;
                                    polAssessment2 = 240;
                                }
                            }
                            break;

                        // An unknown model leaves all four limits unchanged (see the note at their
                        // declaration).
                        default:
                            break;
                    }

                    // IEC passes only if both pairs hold. Example: _1050 with CLM "0.5" and CLP
                    // "3P" gives limits 0.5/20 and 3/120. RatioDev 0.8 with PhaseDev 15 fails
                    // here, because 0.8 > 0.5, yet passes under FullTest.
                    if (this.TestTemplate.CVTtest.RatioPolarityTest.ChoiceAssessment == CVTRatioAssessment.IEC)
                    {
                        data.Assessment = (ratioAssessment >= Math.Abs(data.RatioDev.Value)) && (polAssessment >= Math.Abs(data.PhaseDev.Value)) && (ratioAssessment2 >= Math.Abs(data.RatioDev.Value)) && (polAssessment2 >= Math.Abs(data.PhaseDev.Value)) ?
                                                        (PolAssessment.Passed) : (PolAssessment.Failed);
                    }

                    // AvgTest checks only the CLM pair. Deviations are compared by absolute value,
                    // so -0.4 and 0.4 give the same verdict.
                    if (this.TestTemplate.CVTtest.RatioPolarityTest.ChoiceAssessment == CVTRatioAssessment.AvgTest)
                    {
                        data.Assessment = ratioAssessment >= Math.Abs(data.RatioDev.Value) && polAssessment >= Math.Abs(data.PhaseDev.Value) ? (PolAssessment.Passed) : (PolAssessment.Failed);
                    }
                    // FullTest checks only the CLP pair. If ChoiceAssessment is none of the three
                    // values, data.Assessment keeps whatever it held and that value is still
                    // written below.
                    if (this.TestTemplate.CVTtest.RatioPolarityTest.ChoiceAssessment == CVTRatioAssessment.FullTest)
                    {
                        data.Assessment = ratioAssessment2 >= Math.Abs(data.RatioDev.Value) && polAssessment2 >= Math.Abs(data.PhaseDev.Value) ? (PolAssessment.Passed) : (PolAssessment.Failed);
                    }
                    // Polarity passes only when PhaseAct is strictly between -45 and 45; exactly
                    // 45 or -45 fails. It is stored as the text of the TestState name.
                    data.PolCheck = (data.PhaseAct.Value < 45 && data.PhaseAct.Value > -45) ? (TestState.Passed.ToString()) : (TestState.Failed.ToString());

                    // The target row comes from the selected-instruments index, so this index must
                    // point at the row being measured when the result arrives. ChangeTap moves it
                    // on afterwards.
                    this.TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[this.SelectedInstrumentRows[this.CurrentRowIndexOfSelectedInstrumentRows]][colCVTRatio.colAssessment.ToString()] = data.Assessment;
                    this.TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[this.SelectedInstrumentRows[this.CurrentRowIndexOfSelectedInstrumentRows]][colCVTRatio.colPolCheck.ToString()] = data.PolCheck;
                }
            }
        }

        #endregion CVT Assessment

        #region Change tap for AssessmentState

        /// <summary>
        /// Moves CurrentRowIndexOfSelectedInstrumentRows by step, then starts the next test if a
        /// selected row is left and the user has not asked to stop. ChangeWiringMessage chooses
        /// between inserting a change-wiring step and a transformer test before the start.
        /// </summary>
        private void ChangeTap(bool ChangeWiringMessage, int step)
        {
            // The index is advanced before the bounds check and stays advanced when no test
            // starts. Once past the end, later calls keep failing the check.
            this.CurrentRowIndexOfSelectedInstrumentRows = this.CurrentRowIndexOfSelectedInstrumentRows + step;
            // Only the upper bound is compared here; the index is not checked against zero.
            if (

                                    this.SelectedInstrumentRows.Count > this.CurrentRowIndexOfSelectedInstrumentRows)
            {
                // A stop request from the user leaves the index advanced but inserts and starts
                // nothing.
                if (this.SendStopFromUser == false)
                {
                    if (ChangeWiringMessage)
                        InsertChangeWiring();
                    else
                        InsertTransformerTest();

                    // The event is queued after the insert and before StartTest, so it follows the
                    // newly inserted test item.
                    FillExternalEventList(new General.OnControllerChangeEventArgs() { Type = General.ControllerChangeTypes.f01_Abstract_InsertTransTest });
                    this.StartTest();
                }
            }
        }

        #endregion Change tap for AssessmentState

        #region Summery Of Room

        /// <summary>
        /// Builds a "Table" element with one VccTableRow per assessment kind, in this order: Time,
        /// Level, Ramp, Value, Calculated Conditions, Transient. Each row carries Count, NotTested,
        /// Passed, Failed and OutOfRange, taken from the matching Get*Summery call.
        /// </summary>
        public override System.Xml.Linq.XElement GetSummeryOfRoom()
        {
            int totalCount = 0;
            int passedCount = 0;
            int faildCount = 0;
            int notTestedCount = 0;
            int outOfRangeCount = 0;

            // The "row" attribute is fixed at "6", matching the six VccTableRow children added
            // below. Adding or removing a section means changing it.
            var Tsummary = new System.Xml.Linq.XElement("Table",
                           new System.Xml.Linq.XAttribute("row", "6"));
            // The Get*Summery methods add to the counters they receive and never reset them, so
            // each call needs zeroed counters.
            GetTimeAssessmentSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);

            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                                           new System.Xml.Linq.XElement("Test", "Time Assessment"),
                                           new System.Xml.Linq.XElement("Count", totalCount),
                                           new System.Xml.Linq.XElement("NotTested", notTestedCount),
                                           new System.Xml.Linq.XElement("Passed", passedCount),
                                           new System.Xml.Linq.XElement("Failed", faildCount),
                                           new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));
            // Resets the counters; without this, Level's counts would include Time's. For example,
            // Time with 2 passed would start Level's Passed at 2.
            totalCount = 0; passedCount = 0; faildCount = 0; notTestedCount = 0; outOfRangeCount = 0;

            GetLevelAssessmentSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                                           new System.Xml.Linq.XElement("Test", "Level Assessment"),
                                           new System.Xml.Linq.XElement("Count", totalCount),
                                           new System.Xml.Linq.XElement("NotTested", notTestedCount),
                                           new System.Xml.Linq.XElement("Passed", passedCount),
                           new System.Xml.Linq.XElement("Failed", faildCount),
                           new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));
            totalCount = 0; passedCount = 0; faildCount = 0; notTestedCount = 0; outOfRangeCount = 0;

            GetRampAssessmentSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                                           new System.Xml.Linq.XElement("Test", "Ramp Assessment"),
                                           new System.Xml.Linq.XElement("Count", totalCount),
                                           new System.Xml.Linq.XElement("NotTested", notTestedCount),
                                           new System.Xml.Linq.XElement("Passed", passedCount),
                                           new System.Xml.Linq.XElement("Failed", faildCount),
                                           new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));
            totalCount = 0; passedCount = 0; faildCount = 0; notTestedCount = 0; outOfRangeCount = 0;

            GetValueAssessmentSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                               new System.Xml.Linq.XElement("Test", "Value Assessment"),
                               new System.Xml.Linq.XElement("Count", totalCount),
                               new System.Xml.Linq.XElement("NotTested", notTestedCount),
                               new System.Xml.Linq.XElement("Passed", passedCount),
                               new System.Xml.Linq.XElement("Failed", faildCount),
                               new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));
            totalCount = 0; passedCount = 0; faildCount = 0; notTestedCount = 0; outOfRangeCount = 0;

            GetCalculatedConditionsSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                               new System.Xml.Linq.XElement("Test", "Calculated Conditions"),
                               new System.Xml.Linq.XElement("Count", totalCount),
                               new System.Xml.Linq.XElement("NotTested", notTestedCount),
                               new System.Xml.Linq.XElement("Passed", passedCount),
                               new System.Xml.Linq.XElement("Failed", faildCount),
                               new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));
            totalCount = 0; passedCount = 0; faildCount = 0; notTestedCount = 0; outOfRangeCount = 0;

            GetTransientAssessmentSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
            Tsummary.Add(new System.Xml.Linq.XElement("VccTableRow",
                               new System.Xml.Linq.XElement("Test", "Transient Assessment"),
                               new System.Xml.Linq.XElement("Count", totalCount),
                               new System.Xml.Linq.XElement("NotTested", notTestedCount),
                               new System.Xml.Linq.XElement("Passed", passedCount),
                               new System.Xml.Linq.XElement("Failed", faildCount),
                               new System.Xml.Linq.XElement("OutOfRange", outOfRangeCount)));

            return Tsummary;
        }

        #region Time Assessment Summery

        /// <summary>
        /// Adds to the caller's counters from every DtblTimeAssessment row whose TimeAssessmentData
        /// has HaveData set. totalCount goes up for each such row and exactly one state counter
        /// goes up for the four known states. Example: four rows with three holding data (2 Passed,
        /// 1 Failed) add 3, 2 and 1 to total, passed and failed.
        /// </summary>
        public void GetTimeAssessmentSummery(
                    ref int totalCount,
                    ref int notTestedCount,
                    ref int passedCount,
                    ref int faildCount,
                    ref int outOfRangeCount)
        {
            // An empty table leaves every counter unchanged.
            for (int i = 0; i < this.DtblTimeAssessment.Rows.Count; i++)
            {
                // Rows without data are skipped entirely, so they count neither in the total nor
                // as not tested.
                if ((this.DtblTimeAssessment.Rows[i][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    // A state outside the four cases still counts in totalCount but in no bucket,
                    // so Count can exceed the sum of the four columns.
                    switch ((this.DtblTimeAssessment.Rows[i][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Time Assessment Summery

        #region Level Assessment Summery

        /// <summary>
        /// Same tallying as the time version, over DtblLevelAssessment rows holding
        /// LevelAssessmentData; it also only adds, so callers must zero the counters first.
        /// </summary>
        public void GetLevelAssessmentSummery(
            ref int totalCount,
            ref int notTestedCount,
            ref int passedCount,
            ref int faildCount,
            ref int outOfRangeCount)
        {
            for (int i = 0; i < this.DtblLevelAssessment.Rows.Count; i++)
            {
                if ((this.DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    switch ((this.DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Level Assessment Summery

        #region Ramp Assessment Summery

        /// <summary>
        /// Same tallying over DtblRampAssessment rows holding RampAssessmentData; rows without data
        /// are left out of every counter.
        /// </summary>
        public void GetRampAssessmentSummery(
            ref int totalCount,
            ref int notTestedCount,
            ref int passedCount,
            ref int faildCount,
            ref int outOfRangeCount)
        {
            for (int i = 0; i < this.DtblRampAssessment.Rows.Count; i++)
            {
                if ((this.DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    switch ((this.DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Ramp Assessment Summery

        #region Value Assessment Summery

        /// <summary>
        /// Same tallying over DtblValueAssessment rows holding ValueAssessmentData; an unlisted
        /// state adds to totalCount only.
        /// </summary>
        public void GetValueAssessmentSummery(
           ref int totalCount,
           ref int notTestedCount,
           ref int passedCount,
           ref int faildCount,
           ref int outOfRangeCount)
        {
            for (int i = 0; i < this.DtblValueAssessment.Rows.Count; i++)
            {
                if ((this.DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    switch ((this.DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Value Assessment Summery

        #region Calculated Conditions Summery

        /// <summary>
        /// Same tallying over DtblCalculatedConditions rows holding CalculatedConditionsData; it
        /// adds to the ref counters without resetting them.
        /// </summary>
        public void GetCalculatedConditionsSummery(
           ref int totalCount,
           ref int notTestedCount,
           ref int passedCount,
           ref int faildCount,
           ref int outOfRangeCount)
        {
            for (int i = 0; i < this.DtblCalculatedConditions.Rows.Count; i++)
            {
                if ((this.DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    switch ((this.DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Calculated Conditions Summery

        #region Transient Assessment Summery

        /// <summary>
        /// Same tallying over DtblTransientAssessment rows holding TransientAssessmentData;
        /// GetSummeryOfRoom calls it last for the sixth table row.
        /// </summary>
        public void GetTransientAssessmentSummery(
            ref int totalCount,
            ref int notTestedCount,
            ref int passedCount,
            ref int faildCount,
            ref int outOfRangeCount)
        {
            for (int i = 0; i < this.DtblTransientAssessment.Rows.Count; i++)
            {
                if ((this.DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).HaveData == true)
                {
                    totalCount = totalCount + 1;
                    switch ((this.DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).State)
                    {
                        case TestState.Not_Tested:
                            notTestedCount = notTestedCount + 1;
                            break;

                        case TestState.Passed:
                            passedCount = passedCount + 1;
                            break;

                        case TestState.Failed:
                            faildCount = faildCount + 1;
                            break;

                        case TestState.Out_Of_Range:
                            outOfRangeCount = outOfRangeCount + 1;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        #endregion Transient Assessment Summery

        #endregion Summery Of Room

        #region Put data in Hold

        /// <summary>
        /// Copies amplitude, phase and frequency for twelve channels from the first fragment of
        /// frameInfo into frame.FragHold. Table[0], Table[1] and Table[2] supply amplitude, phase
        /// and frequency. The column index follows the order Va1–Va3, Vb1–Vb3, Ia1–Ia3, Ib1–Ib3, so
        /// each of the three tables needs at least 12 entries.
        /// </summary>
        private void PutDataInHold(_Frame frame, FrameInfo frameInfo)
        {
            // The index starts at -1 and is incremented before each channel, so Va1 reads column 0
            // and Ib3 reads column 11. Reordering the blocks changes which column each channel
            // gets.
            int index = -1;
            index++;
            frame.FragHold.Va1AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Va1PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Va1FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            // Phase format and Min/Max are copied from FragMain, so held phases use the same
            // format and bounds as the live values.
            frame.FragHold.Va1_Phase.FormatType = frame.FragMain.Va1_Phase.FormatType;
            frame.FragHold.Va1_Phase.Min = frame.FragMain.Va1_Phase.Min;
            frame.FragHold.Va1_Phase.Max = frame.FragMain.Va1_Phase.Max;

            index++;
            frame.FragHold.Va2AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Va2PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Va2FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Va2_Phase.FormatType = frame.FragMain.Va2_Phase.FormatType;
            frame.FragHold.Va2_Phase.Min = frame.FragMain.Va2_Phase.Min;
            frame.FragHold.Va2_Phase.Max = frame.FragMain.Va2_Phase.Max;

            index++;
            frame.FragHold.Va3AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Va3PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Va3FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Va3_Phase.FormatType = frame.FragMain.Va3_Phase.FormatType;
            frame.FragHold.Va3_Phase.Min = frame.FragMain.Va3_Phase.Min;
            frame.FragHold.Va3_Phase.Max = frame.FragMain.Va3_Phase.Max;

            index++;
            frame.FragHold.Vb1AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Vb1PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Vb1FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Vb1_Phase.FormatType = frame.FragMain.Vb1_Phase.FormatType;
            frame.FragHold.Vb1_Phase.Min = frame.FragMain.Vb1_Phase.Min;
            frame.FragHold.Vb1_Phase.Max = frame.FragMain.Vb1_Phase.Max;

            index++;
            frame.FragHold.Vb2AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Vb2PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Vb2FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Vb2_Phase.FormatType = frame.FragMain.Vb2_Phase.FormatType;
            frame.FragHold.Vb2_Phase.Min = frame.FragMain.Vb2_Phase.Min;
            frame.FragHold.Vb2_Phase.Max = frame.FragMain.Vb2_Phase.Max;

            index++;
            frame.FragHold.Vb3AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Vb3PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Vb3FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Vb3_Phase.FormatType = frame.FragMain.Vb3_Phase.FormatType;
            frame.FragHold.Vb3_Phase.Min = frame.FragMain.Vb3_Phase.Min;
            frame.FragHold.Vb3_Phase.Max = frame.FragMain.Vb3_Phase.Max;

            index++;
            frame.FragHold.Ia1AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ia1PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ia1FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ia1_Phase.FormatType = frame.FragMain.Ia1_Phase.FormatType;
            frame.FragHold.Ia1_Phase.Min = frame.FragMain.Ia1_Phase.Min;
            frame.FragHold.Ia1_Phase.Max = frame.FragMain.Ia1_Phase.Max;

            index++;
            frame.FragHold.Ia2AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ia2PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ia2FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ia2_Phase.FormatType = frame.FragMain.Ia2_Phase.FormatType;
            frame.FragHold.Ia2_Phase.Min = frame.FragMain.Ia2_Phase.Min;
            frame.FragHold.Ia2_Phase.Max = frame.FragMain.Ia2_Phase.Max;

            index++;
            frame.FragHold.Ia3AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ia3PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ia3FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ia3_Phase.FormatType = frame.FragMain.Ia3_Phase.FormatType;
            frame.FragHold.Ia3_Phase.Min = frame.FragMain.Ia3_Phase.Min;
            frame.FragHold.Ia3_Phase.Max = frame.FragMain.Ia3_Phase.Max;

            index++;
            frame.FragHold.Ib1AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ib1PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ib1FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ib1_Phase.FormatType = frame.FragMain.Ib1_Phase.FormatType;
            frame.FragHold.Ib1_Phase.Min = frame.FragMain.Ib1_Phase.Min;
            frame.FragHold.Ib1_Phase.Max = frame.FragMain.Ib1_Phase.Max;

            index++;
            frame.FragHold.Ib2AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ib2PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ib2FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ib2_Phase.FormatType = frame.FragMain.Ib2_Phase.FormatType;
            frame.FragHold.Ib2_Phase.Min = frame.FragMain.Ib2_Phase.Min;
            frame.FragHold.Ib2_Phase.Max = frame.FragMain.Ib2_Phase.Max;

            index++;
            frame.FragHold.Ib3AmplitudeDoub = frameInfo.FragInfoList[0].Table[0][index];
            frame.FragHold.Ib3PhaseDoub = frameInfo.FragInfoList[0].Table[1][index];
            frame.FragHold.Ib3FrequencyDoub = frameInfo.FragInfoList[0].Table[2][index];
            frame.FragHold.Ib3_Phase.FormatType = frame.FragMain.Ib3_Phase.FormatType;
            frame.FragHold.Ib3_Phase.Min = frame.FragMain.Ib3_Phase.Min;
            frame.FragHold.Ib3_Phase.Max = frame.FragMain.Ib3_Phase.Max;
        }

        #endregion Put data in Hold

        #region Clear measurement data

        /// <summary>
        /// Resets all six assessment tables: each row's data object clears its result, and its
        /// status picture is set back to the not-tested resource. Afterwards TestNear's state is
        /// also set to not tested.
        /// </summary>
        public void ClearMeasurementView()
        {
            //TimeAssessment
            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
            {
                DataRow row = DtblTimeAssessment.Rows[i];

                (row[DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).ClearResult();
                // Time and Level keep the status picture in colImage; the other four tables keep
                // it in colAssessment.
                row[DtblTimeAssessmentColumnNames.colImage.ToString()] = Resources.notTested;
            }

            //LevelAssessment
            for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
            {
                DataRow row = DtblLevelAssessment.Rows[i];

                (row[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).ClearResult();
                row[DtblLevelAssessmentColumnNames.colImage.ToString()] = Resources.notTested;
            }

            //RampAssessment
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
            {
                DataRow row = DtblRampAssessment.Rows[i];

                (row[DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).ClearResult();
                // Ramp, Value, Calculated Conditions and Transient rows store the picture in
                // colAssessment, not colImage.
                row[DtblRampAssessmentColumnNames.colAssessment.ToString()] = Resources.notTested;
            }

            //ValueAssessment
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
            {
                DataRow row = DtblValueAssessment.Rows[i];

                (row[DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).ClearResult();
                row[DtblValueAssessmentColumnNames.colAssessment.ToString()] = Resources.notTested;
            }

            //CalculatedConditions
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
            {
                DataRow row = DtblCalculatedConditions.Rows[i];

                (row[DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).ClearResult();
                row[DtblCalculatedConditionsColumnNames.colAssessment.ToString()] = Resources.notTested;
            }
            //TransientAssessment
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
            {
                DataRow row = DtblTransientAssessment.Rows[i];

                (row[DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).ClearResult();
                row[DtblTransientAssessmentColumnNames.colAssessment.ToString()] = Resources.notTested;
            }
            // Done after the table loops, so TestNear is reset together with the tables.
            this.TestNear.State = TestState.Not_Tested;
        }

        #endregion Clear measurement data

        /// <summary>
        /// Averages 20 samples per period over NumberOfPeriod periods, going backwards from time in
        /// steps of PeriodForRMS/20. Example: NumberOfPeriod 2 and PeriodForRMS 0.02 take 40
        /// samples from time down to time − 0.039, 0.001 apart, and return their mean.
        /// </summary>
        private double CalculateDC(SignalViewCalculateType cactype, int signalNumber, double time, int NumberOfPeriod, double PeriodForRMS)
        {
            double DC = 0;
            SignalResult result = null;
            // With NumberOfPeriod 0 the loop does not run and the division below is 0.0/0, which
            // returns NaN.
            for (int j = 0; j < 20 * NumberOfPeriod; j++)
            {
                if (cactype == SignalViewCalculateType.InV)
                {
                    // For InV the signal number goes in the voltage argument with -1 in the
                    // current argument; the InA call below swaps them.
                    result = CalculatePointByTimeAnySignal(cactype, -1, signalNumber, BothRMSINS.all, true, time - j * PeriodForRMS / 20.0, 0, -1, false, false, false, false);
                }

                if (cactype == SignalViewCalculateType.InA)
                {
                    result = CalculatePointByTimeAnySignal(cactype, signalNumber, -1, BothRMSINS.all, true, time - j * PeriodForRMS / 20.0, 0, -1, false, false, false, false);
                }

                // A cactype other than InV or InA leaves result unassigned from these calls.
                DC += result.Value;
            }
            // The divisor is the same sample count the loop used, so the result is the plain mean
            // of the samples.
            DC = DC / (20 * NumberOfPeriod);

            return DC;
        }
    }
}
