/*
 * Turns selected rows of the shot and check tables, or the single magnetic cursor point or check
 * line, into TestPackage entries, and later turns measured results back into point states and plot
 * markers. MakeShotTestReady and MakeCheckTestReady walk DtblShot or DtblCheck according to the
 * selection flags and call MakeOneShotTest or MakeOneCheckSearchTest. Those fill each point's
 * TestInfo from testNearCloneForRunningTest and append packages to TestPackages. When a result
 * arrives, UseShotTestResult finds the point through the current package, set and info indices and
 * passes it to CalculateShotCheckSearchStabilityState, which reads start and trip times through
 * GetStartTime and GetTripTime. ClearShot and ClearCheck return tested points to Not_Tested;
 * IsFirstPoint is shared state that controls the start condition written into each queued point.
 */
namespace LorroVan.Medium
{
#region Uses

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio;

using ZedGraph;

using Master;

using General;

using QuareLia.Arithmetic;

using LorroVan.Properties;


#endregion
    public partial class MediumController : MasterController
    {
        #region Shot Methods

        #region Protected
        /// <summary>
        /// Sets btpe.State and OutputActDouble from the recorded result data, using 1e16 as the
        /// no-value mark, which is shown as "na". Start and trip times are first compared with the
        /// frame timeout, and only the last branch goes on to the type-specific pass or fail rules.
        /// </summary>
        protected void CalculateShotCheckSearchStabilityState(BaseTestPointElement btpe, bool isOnlineTestResult)
        {
            // Both times are compared with the timeout of the first frame only, whatever frame is
            // current.
            double frameTimeOut = TestNear.FrameList[0].TriggerSetting.TimeOut.Value;
            var resultDataList = btpe.TestInfo.ResultDataList;
            double tripTime, startTime;
            #region Set startTime, tripTime
            // GetTripTime and GetStartTime each return -1 when nothing was found, so every branch
            // below tests for -1 before it compares values.
            tripTime = GetTripTime(btpe);
            startTime = GetStartTime(btpe);
            if (startTime == -1 && tripTime != -1)
            {
                // A trip with no start edge gives no usable interval, so the state is Unknown and
                // the actual value stays unset.
                btpe.State = TestState.Unknown;
                btpe.OutputActDouble = 1e16;
                btpe.OutputAct.PositiveInfinityValue = "na";
            }
            else if (startTime != -1 && tripTime != -1 && startTime < frameTimeOut && tripTime < frameTimeOut)
            {
                // Both events came before the timeout, so the point is still Running; for example
                // start 0.02 and trip 0.05 with a timeout of 1. Because the branches are tried in
                // order, each later branch sees only cases where at least one time is at or past
                // the timeout.
                btpe.State = TestState.Running;
                btpe.OutputActDouble = 1e16;
                btpe.OutputAct.PositiveInfinityValue = "na";
            }
            else if (startTime != -1 && tripTime != -1 && startTime < frameTimeOut)
            {
                // Reached when the start is before the timeout and the trip is at or after it, for
                // example start 0.1, trip 1.2, timeout 1.
                btpe.State = TestState.Error;
                btpe.OutputActDouble = 1e16;
                btpe.OutputAct.PositiveInfinityValue = "na";
            }
            else if (startTime != -1 && tripTime != -1 && tripTime < frameTimeOut)
            {
                // Reached when the trip is before the timeout and the start is not. A non-contact
                // time reference makes the start equal to the timeout, so an earlier trip lands
                // here.
                btpe.State = TestState.Canceled;
                btpe.OutputActDouble = 1e16;
                btpe.OutputAct.PositiveInfinityValue = "na";
            }
            else if (startTime != -1 && tripTime != -1 && tripTime < startTime)
            {
                // Both times are at or past the timeout, and the trip is earlier than the start,
                // so the interval would be negative.
                btpe.State = TestState.Invalid;
                btpe.OutputActDouble = 1e16;
                btpe.OutputAct.PositiveInfinityValue = "na";
            }
            else
            {
                // Remaining cases: no trip at all, or both times at or past the timeout with the
                // trip not earlier than the start. For example start 1.0 and trip 1.25 give 0.25,
                // and a missing trip gives 1e16.
                if (tripTime != -1)
                {
                    btpe.OutputActDouble = tripTime - startTime;
                }
                else
                {
                    btpe.OutputActDouble = 1e16;
                }
                #endregion
                #region for TransducerTestPointElement
                if (btpe is TransducerTestPointElement)
                {
                    // Only the last result record is used, and it must reach 80% of the current
                    // frame timeout; with a timeout of 2 that is 1.6. Channel 8 is averaged for
                    // contact transducer outputs and channel 9 otherwise. The point passes when
                    // the RMS lies inside [OutputMin, OutputMax], ends included. With no records,
                    // or a record that is too short, the state is left as it was.
                    if (resultDataList.Count > 0)
                    {
                        var resultData = resultDataList.Last();
                        var calculateTimeExtent = (CurrentFrame.TriggerSetting.TimeOut.Value * 0.8);
                        if (resultData != null && resultData.TotalTime >= calculateTimeExtent)
                        {
                            var signalResult = CalculatePointByTimeAnySignal(SignalViewCalculateType.Digital, -1, RioData.Transducer.Output == TransducerOutputTypes.Contact ? 8 : 9, BothRMSINS.AVR, false, calculateTimeExtent, 0d, -1, false, false, false, false, false);
                            btpe.OutputAct.Value = signalResult.RMS;
                            btpe.State = (signalResult.RMS >= btpe.OutputMin.Value && signalResult.RMS <= btpe.OutputMax.Value) ? TestState.Passed : TestState.Failed;
                        }
                        else
                        {
                            btpe.OutputAct.Value = 1e16;
                            btpe.OutputAct.PositiveInfinityValue = "na";
                        }
                    }
                }
                #endregion
                #region for Stability
                else if (btpe is BaseStability)
                {
                    // A stability point passes only when no trip was measured, that is, while the
                    // actual value is still the 1e16 mark.
                    if (btpe.OutputActDouble == 1e16)
                    {
                        btpe.State = TestState.Passed;
                    }
                    else
                    {
                        btpe.State = TestState.Failed;
                    }
                    (btpe as DifferentialNormalStability).CorrectLineItem();
                }
                #endregion
                #region for SynchronizerTestPointElement
                else if (btpe is SynchronizerTestPointElement)
                {
                    // Function-type synchronizer points get their state and drawing from
                    // CalculateFunctionStateAndDrawLine instead of the nominal trip kind.
                    if (btpe.TestType == TestTypes.F)
                    {
                        CalculateFunctionStateAndDrawLine(btpe);
                    }
                    else
                    {
                        // && binds tighter than ||. So an ANY nominal (tolerance band) always
                        // passes, TRIPPING passes only when a trip was seen, and NONTRIPPING
                        // passes only when none was seen.
                        if (btpe.OutputNom.PositiveInfinityValue == SynchronizerTripTypes.ANY.ToString() ||
                                               btpe.OutputNom.PositiveInfinityValue == SynchronizerTripTypes.TRIPPING.ToString() && tripTime != -1 ||
                                                btpe.OutputNom.PositiveInfinityValue == SynchronizerTripTypes.NONTRIPPING.ToString() && tripTime == -1)

                        {
                            btpe.State = TestState.Passed;
                        }
                        else
                        {
                            btpe.State = TestState.Failed;
                        }
                    }
                }
                #endregion
                else if (PassIfGetAnyTrip)
                {
                    // A min of 1e16 means no trip is expected, so any measured trip fails. A max
                    // of 1e16 with a real min always passes. Otherwise the point passes as soon as
                    // any trip was measured.
                    if (btpe.OutputMinDouble == 1e16)
                    {
                        btpe.State = btpe.OutputActDouble != 1e16 ? TestState.Failed : TestState.Passed;
                    }
                    else if (btpe.OutputMaxDouble == 1e16)
                    {
                        btpe.State = TestState.Passed;
                    }
                    else
                    {
                        btpe.State = btpe.OutputActDouble != 1e16 ? TestState.Passed : TestState.Failed;
                    }
                }
                else if (!(btpe.OutputActDouble <= btpe.OutputMaxDouble) || !(btpe.OutputActDouble >= btpe.OutputMinDouble))
                {
                    // Each comparison is negated, so a NaN actual value also fails, as does the
                    // 1e16 mark against any finite max.
                    btpe.State = TestState.Failed;
                }
                else if (btpe.TestType == TestTypes.Shot && ShotPassedOnlyActInZone)
                {
                    CalculateStateBasedTestPassOnlyActInZones(btpe, true);
                }
                else if (TestPassedOnlyActInZones)
                {
                    CalculateStateBasedTestPassOnlyActInZones(btpe, false);
                }
                else
                {

                    btpe.State = TestState.Passed;
                }
            }
            // An intermediate online result overrides whatever state was just computed.
            // CorrectLineItem then leaves the marker untouched for DuringTest.
            if (isOnlineTestResult)
            {
                btpe.State = TestState.DuringTest;
            }
            // The marker is updated only after the state is final, so its symbol always matches
            // the state stored above.
            if (btpe.TestType == TestTypes.F && !isOnlineTestResult)
            {
                CorrectLineItem(btpe);
            }
            else
            {
                CorrectLineItem(btpe);
            }
            // Deviation is computed only when the point's text form is not "na", so points
            // carrying the no-value mark are skipped.
            if (btpe.ToString() != "na")
            {
                Utilities.CalculateDevBasedOnPoint(btpe);

            }
        }

        /// <summary>
        /// Finds the first rising edge (0 then 1) on the start contact input within frame 0 or 1
        /// and returns that record's TotalTime divided by MathConst.Pow_10_4. It returns -1 when no
        /// edge is found.
        /// </summary>
        protected double GetStartTime(BaseTestPointElement btpe)
        {
            double startTime = -1;
            double frameTimeOut = TestNear.FrameList[0].TriggerSetting.TimeOut.Value;
            var hci = HardwareData.BinaryInputConfig;
            var startContactNumber = hci.StartContactNumber;
            var resultDataList = btpe.TestInfo.ResultDataList;
            if (TimeReference == TimeRefrences.Contact)
            {
                // The bound Count - 2 means that fewer than three records give no search and a
                // result of -1. With exactly three records only the pair 0 and 1 is compared.
                for (int i = 0; i < resultDataList.Count - 2; i++)
                {
                    if (resultDataList[i].TripValues[startContactNumber] == 0 && resultDataList[i + 1].TripValues[startContactNumber] == 1 && resultDataList[i].FrameNumber <= 1)
                    {
                        startTime = resultDataList[i + 1].TotalTime / MathConst.Pow_10_4;
                        break;
                    }
                }
            }
            else
            {
                // For any other time reference, the start is fixed at the frame timeout instead of
                // being read from the inputs.
                startTime = frameTimeOut;
            }
            return startTime;
        }

        /// <summary>
        /// Returns the time of the first record in frame 0 or 1 that carries the trigger flag,
        /// scaled the same way as the start time, or -1 when there is none. The loop uses the same
        /// Count - 2 bound as GetStartTime.
        /// </summary>
        protected double GetTripTime(BaseTestPointElement btpe)
        {
            double tripTime = -1;
            double frameTimeOut = TestNear.FrameList[0].TriggerSetting.TimeOut.Value;

            var resultDataList = btpe.TestInfo.ResultDataList;
            for (int i = 0; i < resultDataList.Count - 2; i++)
            {
                if (resultDataList[i].HaveContactTriggerStartOfDelayAfterTrigger && resultDataList[i].FrameNumber <= 1)
                {


                    tripTime = resultDataList[i].TotalTime / MathConst.Pow_10_4;
                    // A trip that equals the timeout at precision 4 is moved 0.001 earlier. A
                    // timeout of 1.0 and a trip of 1.0 give 0.999, so the trip counts as before
                    // the timeout in the state checks.
                    if (Mathematics.IsEqual(tripTime, frameTimeOut, 4))
                    {
                        tripTime = frameTimeOut - 0.001;
                    }

                    break;

                }
            }
            return tripTime;

        }

        /// <summary>
        /// Passed points get a green plus of size 10. Every other state except DuringTest gets a
        /// red cross of size 8, and DuringTest keeps its current symbol. btpe.CorrectLineItem is
        /// then called to apply the change.
        /// </summary>
        protected void CorrectLineItem(BaseTestPointElement btpe)
        {
            if (btpe.State == TestState.Passed)
            {
                btpe.LineItem.Symbol.Type = SymbolType.Plus;
                btpe.LineItem.Symbol.Size = 10f;
                btpe.LineItem.Symbol.Border.Width = 3f;
                btpe.LineItem.Symbol.Border.Color = System.Drawing.Color.Green;
                btpe.CorrectLineItem();
                return;
            }
            if (btpe.State != TestState.DuringTest)
            {
                btpe.LineItem.Symbol.Type = SymbolType.XCross;
                btpe.LineItem.Symbol.Size = 8f;
                btpe.LineItem.Symbol.Border.Width = 3f;
                btpe.LineItem.Symbol.Border.Color = System.Drawing.Color.Red;
                btpe.CorrectLineItem();
            }
        }
        #endregion
        #endregion

        #region Check Methods

        #region Private

        /// <summary>
        /// مرحله ایجاد تست چک
        /// </summary>
        /// <param name="rowNumber"></param>
        /// <param name="testLine"></param>
        private void MakeOneCheckSearchTest(int rowNumber, BaseTestLineElement testLine, int testfolkIndex = -1, bool ClearAllPointForNeedToRefresh = true)
        {
            // Start timestamp of the packaging step; MakeOneShotTest sets the same field.
            Time_SendStartTest_ToSendList = DateTime.Now;
            for (int i = 0; i < testLine.TestFolks.Count; i++)
            {
                // A folk is packaged only for O-type lines or lines still Not_Tested; in any other
                // case the loop does nothing.
                if (testLine.TestType == TestTypes.O || testLine.State == TestState.Not_Tested)
                {
                    TestFolkElement testFolk = testLine.TestFolks[i];
                    if (testFolk.SearchState == TestState.Not_Tested)
                    {

                        #region FuncForSearch فاز از نوع سرچ فانکشن پاکسازی نقاط نامربوط
                        // O-type lines without pre-search keep only their first two points. The
                        // curves of the rest are removed from the graph before the points are
                        // dropped. This step expects at least two points, since RemoveRange and
                        // the two ClearPoint calls index into the list.
                        if ((testLine.TestType == TestTypes.O) && !testLine.NeedPreSearch)
                        {
                            if (testFolk.TestPointElements.Count > 2)
                            {
                                for (int n = 2; n < testFolk.TestPointElements.Count; n++)
                                {
                                    GraphCurveList.Remove(testFolk.TestPointElements[n].LineItem);
                                }
                            }
                            testFolk.TestPointElements.RemoveRange(2, testFolk.TestPointElements.Count - 2);
                            ClearPoint(testFolk.TestPointElements[0]);
                            ClearPoint(testFolk.TestPointElements[1]);
                            testFolk.SearchPoints.Clear();
                        }
                        #endregion
                        // Pre-search O-type lines reset every point to Not_Tested with no test
                        // index, so that the whole folk is queued again.
                        if ((testLine.TestType == TestTypes.O && testLine.NeedPreSearch) && ClearAllPointForNeedToRefresh)
                        {
                            for (int n = 0; n < testFolk.TestPointElements.Count; n++)
                            {
                                testFolk.TestPointElements[n].State = TestState.Not_Tested;
                                testFolk.TestPointElements[n].TestIndex = -1;
                            }
                        }
                        TestSet testSet = new TestSet();
                        testSet.TestFolkIndex = i;

                        // Set when a point's test index is moved ahead. The infos and points are
                        // then sorted by index before packaging.
                        bool isimportant = false;

                        for (int j = 0; j < testFolk.TestPointElements.Count; j++)
                        {
                            BaseTestPointElement btpe = testFolk.TestPointElements[j];
                            if (btpe.State == TestState.Not_Tested)
                            {
                                // An unassigned point, or any point on an N-type line, takes its
                                // list position as its index.
                                if (btpe.TestIndex == -1 || btpe.TestType == TestTypes.N)
                                {
                                    btpe.TestIndex = j;
                                }
                                else if (btpe.TestIndex == 1 && testFolk.TestPointElements.Count > j + 1 && testFolk.TestPointElements[j + 1].State == TestState.Not_Tested)
                                {
                                    // A point already at index 1 gives the next untested point
                                    // index 0. For points [A(1), B], B is sorted before A and runs
                                    // first.
                                    testFolk.TestPointElements[j + 1].TestIndex = 0;
                                    isimportant = true;
                                }

                                double dmin = 0d;
                                double dmax = 0d;
                                double dnom = 0d;
                                int zoneIndex = 0;

                                // For pre-search lines, min, max, nominal and zone are saved here
                                // and written back after CalcShotPointValues, so the values found
                                // by the search survive the call.
                                if (testLine.NeedPreSearch)
                                {
                                    dmin = btpe.OutputMinDouble;
                                    dmax = btpe.OutputMaxDouble;
                                    dnom = btpe.OutputNomDouble;
                                    zoneIndex = btpe.ZoneIndex;
                                }
                                CalcShotPointValues(testNearCloneForRunningTest, btpe);

                                if (testLine.NeedPreSearch)
                                {
                                    btpe.OutputMinDouble = dmin;
                                    btpe.OutputMaxDouble = dmax;
                                    btpe.OutputNomDouble = dnom;
                                    btpe.ZoneIndex = zoneIndex;
                                }
                                // TestInfo is filled from the running clone; it then carries the
                                // point's test index so that results can be ordered.
                                btpe.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
                                btpe.TestInfo.TestPointIndex = btpe.TestIndex;
                                testSet.TestInfoList.Add(btpe.TestInfo);

                                // Start conditions of 31 or above are rewritten per point: the
                                // first point queued gets 21, and later ones get the condition
                                // minus 20. With 33, the first gets 21 and the rest get 13.
                                // IsFirstPoint is shared with MakeOneShotTest.
                                if ((int)TestNear.StartCondition >= 31)
                                {
                                    if (!IsFirstPoint)
                                    {
                                        testSet.TestInfoList.Last().HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
                                    }
                                    else
                                    {
                                        testSet.TestInfoList.Last().HardwareConfigInfo.StartCondition = 21;
                                    }
                                }

                                IsFirstPoint = false;

                            }
                        }
                        if (// process اگر زمان ست ها از 2 بلند تر باشد ست را اضافه ميكنيم
                              testSet.TestInfoList.Count >= 2

                               ||
                               // تست چک شات
                               ((testLine.TestType == TestTypes.N && testSet.TestInfoList.Count >= 1)

                               ||
                               ((testLine.NeedPreSearch &&
                                   testLine.TestFolks[0].TestPointElements.Count >= 2))
                            ))
                        {
                            // Sorting keeps the order of the TestInfo list and of the folk's
                            // points in step with the indices changed above.
                            if (isimportant)
                            {
                                testSet.TestInfoList = testSet.TestInfoList.OrderBy(t => t.TestPointIndex).ToList();
                                testLine.TestFolks[i].TestPointElements = testLine.TestFolks[i].TestPointElements.OrderBy(t => t.TestIndex).ToList();
                            }
                            // -1 appends the package. Any other value inserts it right after that
                            // position; for example 3 places it at index 4.
                            if (testfolkIndex == -1)
                            {
                                TestPackages.Add(new TestPackage(testSet, (int)testLine.TestType, testLine.FaultType, rowNumber));
                            }
                            else
                            {
                                TestPackages.Insert(testfolkIndex + 1, new TestPackage(testSet, (int)testLine.TestType, testLine.FaultType, rowNumber));
                            }


                        }

                    }

                }
            }

        }

        /// <summary>
        /// Queues shot points. In single-test mode it uses the magnetic cursor. Otherwise it picks
        /// the first matching mode: selected rows, the whole current fault type, or every fault
        /// type when no other test category is selected.
        /// </summary>
        private void MakeShotTestReady()
        {
            if (IsSingleTest)
            {
                if (SingleTestType == TestTypes.Shot)
                {
                    BaseTestPointElement shot = MagneticCursor;
                    CalcShotPointValues(testNearCloneForRunningTest, shot);
                    shot.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
                    if (shot.State == TestState.Not_Tested)
                    {
                        // A single shot is queued only if it is untested; the empty-package check
                        // below then cancels the single test.
                        TestPackages.Add(new TestPackage(new TestSet(shot.TestInfo), 0, shot.FaultType, 0));
                    }
                    // The count covers all of TestPackages, so this cancel path runs only when
                    // nothing at all has been queued.
                    if (TestPackages.Count == 0)
                    {
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "No point find for applyng single test." });
                        CalculateMagneticCursorShape_Normal(false);
                        OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.Abstract_ShotCancelSingleTestByDevice });
                        return;
                    }
                }
            }
            else
            {
                if (IsSelectedShotTest)
                {
                    for (int i = 0; i < SelectedShotRows.Count; i++)
                    {
                        // Each row stores its point object in the colObject column; the row index
                        // is passed on as the package row number.
                        BaseTestPointElement btpe = DtblShot[FaultType].Rows[SelectedShotRows[i]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                        MakeOneShotTest(FaultType, SelectedShotRows[i], btpe);
                    }
                    return;
                }
                if (IsSelectedFaultType)
                {
                    for (int j = 0; j < DtblShot[FaultType].Rows.Count; j++)
                    {
                        BaseTestPointElement btpe = DtblShot[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                        MakeOneShotTest(FaultType, j, btpe);
                    }
                    return;
                }
                if (!IsSelectedCheckTest && !IsSelectedSearchTest && !IsSelectedPDTest && !IsSelectedStabilityTest && !IsSelectedFunctionTest)
                {
                    for (int k = 0; k < FaultTypeCount; k++)
                    {
                        for (int l = 0; l < DtblShot[k].Rows.Count; l++)
                        {
                            BaseTestPointElement btpe = DtblShot[k].Rows[l][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                            MakeOneShotTest(k, l, btpe);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// i and j are the fault type and row. They are stored in the package so that
        /// UseShotTestResult can find the row again. Points not in Not_Tested are skipped.
        /// </summary>
        private void MakeOneShotTest(int i, int j, BaseTestPointElement dtpe)
        {
            if (dtpe.State == TestState.Not_Tested)
            {
                Time_SendStartTest_ToSendList = DateTime.Now;
                CalcShotPointValues(testNearCloneForRunningTest, dtpe);
                dtpe.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
                // Same start-condition rewrite as for check points, sharing the same IsFirstPoint
                // flag.
                if ((int)TestNear.StartCondition >= 31)
                {
                    if (!IsFirstPoint)
                    {
                        dtpe.TestInfo.HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
                    }
                    else
                    {
                        dtpe.TestInfo.HardwareConfigInfo.StartCondition = 21;
                    }
                }
                TestPackages.Add(new TestPackage(new TestSet(dtpe.TestInfo), 0, i, j));
                IsFirstPoint = false;
            }
        }

        /// <summary>
        /// Clears shot rows in one of three modes: failed-only, selected rows, or all rows. A clone
        /// of TestNear is used to recompute overcurrent point values and is disposed at the end.
        /// </summary>
        public void ClearShot()
        {
            _Test TestNearClone = TestNear.Clone();
            if (IsFaildShotTest)
            {
                for (int i = 0; i < FaultTypeCount; i++)
                {
                    for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                    {
                        TestState state = (DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State;
                        // In failed-only mode, rows that are untested, out of range or passed are
                        // left alone.
                        if (state != TestState.Not_Tested)
                        {
                            if (state != TestState.Out_Of_Range)
                            {
                                if (state != TestState.Passed)
                                {
                                    DataRow dr = DtblShot[i].Rows[j];
                                    ClearOneShot(TestNearClone, dr);
                                }
                            }
                        }
                    }
                }
            }
            else if (IsSelectedShotTest)
            {
                for (int k = 0; k < SelectedShotRows.Count; k++)
                {
                    DataRow dr = DtblShot[FaultType].Rows[SelectedShotRows[k]];
                    ClearOneShot(TestNearClone, dr);
                }
            }
            else
            {
                for (int l = 0; l < FaultTypeCount; l++)
                {
                    for (int m = 0; m < DtblShot[l].Rows.Count; m++)
                    {
                        DataRow dr = DtblShot[l].Rows[m];
                        ClearOneShot(TestNearClone, dr);
                    }
                }
            }
            TestNearClone.Dispose();
        }

        /// <summary>
        /// Resets one row's point only when results are ready and the point was tested and is in
        /// range. The assessment text is refreshed in every case.
        /// </summary>
        private void ClearOneShot(_Test TestNearClone, DataRow dr)
        {
            BaseTestPointElement btpe = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            if (IsResultReady && btpe.State != TestState.Out_Of_Range && btpe.State != TestState.Not_Tested)
            {
                ClearPoint(btpe);
                if (Type == ControllerRoomTypes.TransformerOvercurrent)
                {
                    CalcShotPointValues(TestNearClone, btpe);
                }
                // The state is read after ClearPoint, so the image shows whatever state ClearPoint
                // left.
                dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = ((btpe.State == TestState.Out_Of_Range) ? Resources.outOfRange : Resources.notTested);
                btpe.CorrectLineItem();
            }
            (dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = btpe.State.GetDescription(0);
        }

        #endregion

        #region Shot
        /// <summary>
        /// بازگشت نتایج تست
        /// </summary>
        /// <param name="isOnlineTestResult"></param>
        private void UseShotTestResult(bool isOnlineTestResult)
        {
            // The current package, set and info numbers select the TestInfo that has just
            // completed. The package's fault type and row number locate the table row.
            TestInfo testInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage];
            int faultType = TestPackages[CurrentPackageNumberForPackage].FaultType;
            int rowNumber = TestPackages[CurrentPackageNumberForPackage].RowNumber;
            int testFolkIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestFolkIndex;
            int testTypeIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].TestPointIndex;
            BaseTestPointElement btpe;
            // In single-test mode, the result belongs to the magnetic cursor instead of a table
            // row.
            if (!IsSingleTest)
            {
                btpe = (DtblShot[faultType].Rows[rowNumber])[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            }
            else
            {
                btpe = MagneticCursor;
            }
            // The comment is built from fixed text plus the ShotPassedOnlyActInZone value, and its
            // last sentence is chosen by that flag.
            btpe.Comment = "1-نقطه در حالت تست Shot است.\n2-دقت شود که در تست Shot، زمان Tmax برابر حداکثر Tmax مربوط به زونهایی که نقطه تست در آنها یا در تلرانس آنها قرار دارد و Tmin برابر حذاقل بین Tmin های زونهایی که نقطه تست در داخل آنها یا داخل تلرانسهای آنها قرار دارد. در این راستا به زونهای Starting و NoTripping دقت شود." + "\n3-چون انتخاب Option مربوط به Shot Passed Only Act In Zone در حالت " + ShotPassedOnlyActInZone.ToString() + " است پس " + (ShotPassedOnlyActInZone ? " فقط باید در زمانی بین Tmin و Tmax به طوریکه زمان عملکرد در یکی از زونها باشد." : "باید در زمانی بین Tmin و Tmax عمل کند.");
            CalculateShotCheckSearchStabilityState(btpe, isOnlineTestResult);
            if (!IsSingleTest)
            {
                (DtblShot[faultType].Rows[rowNumber])[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = ((btpe.State == TestState.DuringTest) ? Resources.DuringTest : ((btpe.State == TestState.Passed) ? Resources.passed : Resources.failed));
                (((DtblShot[faultType].Rows[rowNumber])[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content)).SText = btpe.State.GetDescription(0);
            }
            // The test's state mirrors the point just evaluated.
            TestNear.State = btpe.State;
            // For transformer overcurrent tests, the actual value is copied into Time on both the
            // point and the cursor.
            if (Type == ControllerRoomTypes.TransformerOvercurrent)
            {
                (btpe as OvercurrentTestPointElement).Time.Value = btpe.OutputAct.Value;
                (MagneticCursor as OvercurrentTestPointElement).Time.Value = btpe.OutputAct.Value;
            }
            SetMagneticCursorExtraData(btpe);
            // The cursor is redrawn only for final results, not intermediate online ones.
            if (!isOnlineTestResult)
            {
                MagneticCursor.CorrectLineItem();
            }
        }
        #endregion
        #endregion

        #region Check

        /// <summary>
        /// Queues check lines in the same modes as shots. A single check uses MagneticCheckLine as
        /// row 0, and only when DtblCheck exists.
        /// </summary>
        private void MakeCheckTestReady()
        {
            if (IsSingleTest)
            {
                if (SingleTestType == TestTypes.N)
                {
                    BaseTestLineElement magneticCheck = MagneticCheckLine;
                    MakeOneCheckSearchTest(0, magneticCheck);
                    // Like the shot path, this checks the whole package list, and it only shows a
                    // message.
                    if (TestPackages.Count == 0)
                    {
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "No point find for applyng single test." });
                        return;
                    }
                }
            }
            else if (DtblCheck != null)
            {
                if (IsSelectedCheckTest)
                {
                    for (int i = 0; i < SelectedCheckRows.Count; i++)
                    {
                        BaseTestLineElement btle = (DtblCheck[FaultType].Rows[SelectedCheckRows[i]])[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                        MakeOneCheckSearchTest(SelectedCheckRows[i], btle);
                    }
                    return;
                }
                if (IsSelectedFaultType)
                {
                    for (int j = 0; j < DtblCheck[FaultType].Rows.Count; j++)
                    {
                        BaseTestLineElement btle = (DtblCheck[FaultType].Rows[j])[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                        MakeOneCheckSearchTest(j, btle);
                    }
                    return;
                }
                // All fault types are queued only when no other test category is selected.
                if (!IsSelectedShotTest && !IsSelectedSearchTest && !IsSelectedPDTest && !IsSelectedStabilityTest && !IsSelectedFunctionTest)
                {
                    for (int k = 0; k < FaultTypeCount; k++)
                    {
                        for (int l = 0; l < DtblCheck[k].Rows.Count; l++)
                        {
                            BaseTestLineElement btle = (DtblCheck[k].Rows[l])[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                            MakeOneCheckSearchTest(l, btle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The three clear modes are exclusive, because each of the first two returns when it is
        /// done.
        /// </summary>
        public void ClearCheck()
        {
            if (DtblCheck != null)
            {
                if (IsFaildCheckTest)
                {
                    for (int i = 0; i < FaultTypeCount; i++)
                    {
                        for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                        {
                            TestState state = (DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).State;
                            if (state != TestState.Not_Tested)
                            {
                                if (state != TestState.Out_Of_Range)
                                {
                                    if (state != TestState.Passed)
                                    {
                                        DataRow dr = DtblCheck[i].Rows[j];
                                        ClearOneCheck(dr);
                                    }
                                }
                            }
                        }
                    }
                    return;
                }
                if (IsSelectedCheckTest)
                {
                    for (int k = 0; k < SelectedCheckRows.Count; k++)
                    {
                        DataRow dr = DtblCheck[FaultType].Rows[SelectedCheckRows[k]];
                        ClearOneCheck(dr);
                    }
                    return;
                }
                for (int l = 0; l < FaultTypeCount; l++)
                {
                    for (int m = 0; m < DtblCheck[l].Rows.Count; m++)
                    {
                        DataRow dr = DtblCheck[l].Rows[m];
                        ClearOneCheck(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Resets only the points of the line's first folk. The row image follows the line's state,
        /// and the assessment text is refreshed even when results are not ready.
        /// </summary>
        private void ClearOneCheck(DataRow dr)
        {
            BaseTestLineElement btle = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            if (IsResultReady)
            {
                for (int j = 0; j < btle.TestFolks[0].TestPointElements.Count; j++)
                {
                    BaseTestPointElement btpe = btle.TestFolks[0].TestPointElements[j];
                    if (btpe.State != TestState.Out_Of_Range)
                    {
                        // Outside failed-only mode every in-range point is reset; in that mode,
                        // passed points are kept.
                        if (!IsFaildCheckTest || btpe.State != TestState.Passed)
                        {
                            if (btle is SynchronizerTestLineElement)
                            {
                                SynchronizerTestLineElement stle = (btle as SynchronizerTestLineElement);

                                // Synchronizer points are moved back to the line's start point,
                                // built from its DF and DV values.
                                btpe.Position = (PointPair)new Complex(stle.StartPoint.DF.Value, stle.StartPoint.DV.Value);
                            }
                            btpe.TestInfo.ResultDataList.Clear();
                            btpe.TestInfo.AnalogActualValue.Clear();
                            btpe.LineItem.Symbol.Type = SymbolType.Circle;
                            btpe.LineItem.Symbol.Size = 10f;
                            btpe.LineItem.Symbol.Border.Color = System.Drawing.Color.Gray;
                            btpe.LineItem.Symbol.Border.Width = 2f;
                            btpe.Comment = "";
                            // The actual value, deviation and secondary deviation fields are
                            // switched back to their empty-capable number format.
                            btpe.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                            btpe.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                            btpe.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                            btpe.State = TestState.Not_Tested;
                        }
                    }
                }
                // The image follows the line's state, not the points' states, which are now
                // Not_Tested.
                if ((btle.State == TestState.Out_Of_Range))
                {
                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.outOfRange;
                }
                else
                {
                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.notTested;
                }
            }
            Content assessment = (dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content);
            assessment.SText = btle.State.GetDescription(0);
        }

        #endregion
    }
}
