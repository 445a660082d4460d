/*
 * Handles the results of Check and Search test points for the test lines stored in the DtblCheck
 * and DtblSearch rows, and prepares and clears Search runs. MakeSearchTestReady queues lines into
 * TestPackages. Each executed point is then found through the package, set and info cursors and
 * passed to UseCheckTestResult or UseSearchTestResult. The Search handler runs a bisection per
 * folk: it keeps two bracket points and appends each next midpoint from GenerateSearchTestPoints
 * to the current set's TestInfoList, until the bracket is narrow enough or the point limit is
 * reached. Both handlers write the line state into its table row and copy the point state to
 * TestNear, while ClearSearch and ClearCurrentZone reset stored search results row by row or folk
 * by folk.
 */
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Properties;
using QuareLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using QuareLia.DataManager;
using ZedGraph;
using System.Drawing;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using LorroVan.AMProVIStarting;

namespace LorroVan.Medium
{
    public partial class MediumController : MasterController
	{
		#region Methods
		/// <summary>
		/// Applies one executed Check point's result. It locates the test line from the current
		/// package, set and info cursors, evaluates the point, and refreshes the line's table row
		/// in multi-line runs. It then copies the point's state to TestNear and the cursor display,
		/// and isOnlineTestResult is passed on to the state evaluation.
		/// </summary>
		private void UseCheckTestResult(bool isOnlineTestResult)
		{
            SynchronizerTestLineElement tle;
            // The package gives the fault-type table and row of the line, the set gives the folk
            // index and the info gives the point index inside that folk, so all four cursors must
            // refer to the test now being reported.
            int CurrentPackageFaultType = TestPackages[CurrentPackageNumberForPackage].FaultType;
			int CurrentPackageRowNumber = TestPackages[CurrentPackageNumberForPackage].RowNumber;
			int CurrentSetTestFolkIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestFolkIndex;
			int CurrentInfoTestPointIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].TestPointIndex;
			BaseTestLineElement currentTestLine;
            // A single test works on MagneticCheckLine alone; otherwise the line object is read
            // from the colObject cell of the package's row.
            if(!IsSingleTest)
                currentTestLine = DtblCheck[CurrentPackageFaultType].Rows[CurrentPackageRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            else
                currentTestLine = MagneticCheckLine;
			var currentTestPoint = currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[CurrentInfoTestPointIndex];
			// A fixed explanatory note is attached to the point, replacing any earlier text.
			currentTestPoint.Comment = "1-نقطه در حالت تست Check است.\n2-دقت شود که در تست Check، زمان Tmin و Tmax برابر Tmin و Tmax‌زونی است که نقطه تست در آن قرار دارد.";
		// Only synchronizer lines move their point: its position is taken from the measured time
		// instead of being kept where it was planned.
		if (currentTestLine is SynchronizerTestLineElement)
		{
			tle=currentTestLine as SynchronizerTestLineElement;
			var tpe=currentTestPoint as SynchronizerTestPointElement;
			
			// The start and final points become complex numbers, with DF as the real part and DV
			// as the imaginary part, so the segment between them can be interpolated.
			Complex point1 = new Complex(tle.StartPoint.DF.Value, tle.StartPoint.DV.Value);
			Complex point2 = new Complex(tle.FinalPoint.DF.Value, tle.FinalPoint.DV.Value);
			// This must run before TotalTimeResult is read below.
			CalculateTimeArrayAndStartTimeForCurrentState(true);
			// A negative TotalTimeResult puts the point exactly on the start point.
			if (TotalTimeResult < 0)
			{
				tpe.Position = (PointPair)point1.Clone();
			}
			else
			{
				// Linear interpolation by the share of the frame 1 timeout that elapsed. Start
				// (50, 0), final (51, 10), TotalTimeResult 0.5 and timeout 2 give a factor of
				// 0.25, so the point lands at (50.25, 2.5). A time above the timeout lands beyond
				// the final point.
				tpe.Position = (PointPair)(point1 + (TotalTimeResult / TestNear.FrameList[1].TriggerSetting.TimeOut.Value) * (point2 - point1)); ;
			}
			
			// Times are recalculated for the new position before the point is judged.
			CalcTestPointTimes(tpe);
            }
			// Evaluation runs for every line type, and only after any repositioning.
			CalculateShotCheckSearchStabilityState(currentTestPoint,isOnlineTestResult);
            if(!IsSingleTest)
            {
                DataRow dr = DtblCheck[CurrentPackageFaultType].Rows[CurrentPackageRowNumber];
                // The row image follows the line state: DuringTest, Passed, Not_Tested and
                // Out_Of_Range each have their own image, and every other state shows the failed
                // image.
                dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = currentTestLine.State == TestState.DuringTest ? Resources.DuringTest : (currentTestLine.State == TestState.Passed ? Resources.passed : (currentTestLine.State == TestState.Not_Tested ? Resources.notTested : (currentTestLine.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.failed)));
                (dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = currentTestLine.State.GetDescription();
            }
			// TestNear mirrors the latest point state.
			TestNear.State = currentTestPoint.State;
			SetMagneticCursorExtraData(currentTestPoint);
		}
		/// <summary>
		/// Queues Search lines through MakeOneCheckSearchTest. A single Search test queues
		/// MagneticSearchLine as row 0 and stops with a message when TestPackages is still empty.
		/// Table runs pick the first case that applies: the selected rows of the current FaultType,
		/// every row of that fault type, or every row of every fault type when no Shot, Check, PD,
		/// Stability or Function test is selected. If none of these applies, nothing is queued.
		/// </summary>
		private void MakeSearchTestReady()
		{
			if (IsSingleTest)
			{
				if (SingleTestType == TestTypes.Search)
				{
					BaseTestLineElement currentTestLine = MagneticSearchLine;
					MakeOneCheckSearchTest(0, currentTestLine, -1, true);
					// The empty-package check applies only to single tests; table runs are not
					// checked here.
					if (TestPackages.Count == 0)
					{
						OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "No point find for applyng single test." });
						return;
					}
				}
			}
			else if (DtblSearch != null)
			{
				if (IsSelectedSearchTest)
				{
					// Row indexes from SelectedSearchRows are read only in the table of the
					// current FaultType.
					for (int search = 0; search < SelectedSearchRows.Count; search++)
					{
						BaseTestLineElement currentTestLine = DtblSearch[FaultType].Rows[SelectedSearchRows[search]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
						MakeOneCheckSearchTest(SelectedSearchRows[search], currentTestLine, -1, true);
					}
				}
				else if (IsSelectedFaultType)
				{
					for (int search = 0; search < DtblSearch[FaultType].Rows.Count; search++)
					{
						BaseTestLineElement currentTestLine = DtblSearch[FaultType].Rows[search][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
						MakeOneCheckSearchTest(search, currentTestLine, -1, true);
					}
				}
				else if (IsSelectedShotTest == false && IsSelectedCheckTest == false && IsSelectedPDTest == false && IsSelectedStabilityTest == false && IsSelectedFunctionTest == false)
				{
					// All FaultTypeCount tables are walked, and each row passes its own row index.
					for (int ft = 0; ft < FaultTypeCount; ft++)
					{
						for (int search = 0; search < DtblSearch[ft].Rows.Count; search++)
						{
							BaseTestLineElement currentTestLine = DtblSearch[ft].Rows[search][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
							MakeOneCheckSearchTest(search, currentTestLine, -1, true);
						}
					}
				}
			}
		}
		/// <summary>
		/// Resets search results in DtblSearch and does nothing when it is null. Failed-only mode
		/// visits every fault table but skips lines whose state is Passed, Out_Of_Range or
		/// Not_Tested. Selected mode clears SelectedSearchRows in the current FaultType, and
		/// otherwise every row of every fault table is cleared.
		/// </summary>
		public void ClearSearch()
		{
			if (DtblSearch != null)
			{
				// One clone of TestNear is shared by all rows for recalculating line values, and
				// it is disposed after the loops finish.
				var TestNearClone = TestNear.Clone();
				if (IsFaildSearchTest)
				{
					for (int ft = 0; ft < FaultTypeCount; ft++)
					{
						for (int search = 0; search < DtblSearch[ft].Rows.Count; search++)
						{
							var state = ((BaseTestLineElement)DtblSearch[ft].Rows[search][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State;
							// Only lines in other states, such as Failed or DuringTest, reach the
							// clearing step.
							if (state == TestState.Passed || state == TestState.Out_Of_Range || state == TestState.Not_Tested) continue;
							DataRow dr = DtblSearch[ft].Rows[search];
							ClearOneSearch(TestNearClone, dr);
						}
					}
				}
				else if (IsSelectedSearchTest)
				{
					for (int search = 0; search < SelectedSearchRows.Count; search++)
					{
						DataRow dr = DtblSearch[FaultType].Rows[SelectedSearchRows[search]];
						ClearOneSearch(TestNearClone, dr);
					}
				}
				else
				{
					for (int ft = 0; ft < FaultTypeCount; ft++)
					{
						for (int search = 0; search < DtblSearch[ft].Rows.Count; search++)
						{
							DataRow dr = DtblSearch[ft].Rows[search];
							ClearOneSearch(TestNearClone, dr);
						}
					}
				}
				TestNearClone.Dispose();
			}
		}

		/// <summary>
		/// Resets one row's line. The line's folks and the row image change only while
		/// IsResultReady holds; the assessment and reach cells are refreshed from the line in every
		/// case.
		/// </summary>
		private  void ClearOneSearch(_Test TestNearClone, DataRow dr)
		{
			BaseTestLineElement tle = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
			if (IsResultReady)
			{
				// In failed-only mode, each folk whose SearchState is neither Out_Of_Range nor
				// Passed is cleared on its own through ClearFolkInSeachLine. Folks that already
				// found their boundary are kept.
				if (IsFaildSearchTest)
				{
					for (int folk = 0; folk < tle.TestFolks.Count; folk++)
					{
						if (tle.TestFolks[folk].SearchState == TestState.Out_Of_Range || tle.TestFolks[folk].SearchState == TestState.Passed) continue;
						ClearFolkInSeachLine(dr, folk);
					}
				}
				else
				{
					// Full reset: line values are recalculated from the TestNear clone, the stored
					// critical points are dropped, and each folk goes back to Not_Tested with an
					// empty, read-only reach.
					CalcSearchLineValues(TestNearClone, tle);
					tle.SearchCriticalPoints.Clear();
					for (int folk = 0; folk < tle.TestFolks.Count; folk++)
					{
						tle.TestFolks[folk].SearchState = TestState.Not_Tested;
						tle.Reach.SText = "";
						tle.Reach.ReadOnly =true;
					}
				}
				// The image is outOfRange only when the line state is Out_Of_Range and notTested
				// otherwise, even when folks were kept in failed-only mode.
				dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tle.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.notTested;
			}
			(dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = tle.State.GetDescription();
			(dr[MutualCheckSearchTableColumns.colReach.ToString()] as Content).SText = tle.Reach.SText;
		}
		/// <summary>
		/// Applies one executed Search point's result and decides the folk's next point. The folk
		/// keeps two bracket points in SearchPoints. The first and second points of a folk must
		/// pass to open the bracket; after that, each midpoint replaces the bracket end whose zone
		/// it passes in. New points are appended to the folk's TestPointElements and, if still
		/// Not_Tested, to the current set's TestInfoList, so the run continues inside the same set.
		/// </summary>
		private void UseSearchTestResult(bool isOnlineTestResult)
		{
			var TestInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage]
				.TestInfoList[CurrentTestInfoNumberForPackage];
			int CurrentPackageFaultType = TestPackages[CurrentPackageNumberForPackage].FaultType;
			int CurrentPackageRowNumber = TestPackages[CurrentPackageNumberForPackage].RowNumber;
			int CurrentSetTestFolkIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestFolkIndex;
			int CurrentInfoTestPointIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].TestPointIndex;
			// Single tests use MagneticSearchLine; otherwise the line comes from the colObject
			// cell of the package's row.
			var currentTestLine = IsSingleTest ? MagneticSearchLine : DtblSearch[CurrentPackageFaultType].Rows[CurrentPackageRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
			var currentTestPoint = currentTestLine.TestFolks[CurrentSetTestFolkIndex]
				.TestPointElements[CurrentInfoTestPointIndex];
			// IsCheckCondition stays true unless the pre-search path rebuilds the line. In that
			// case the symbol, table and TestNear updates at the end are skipped.
			bool IsCheckCondition = true; bool result;
			// Lines that need a pre-search are evaluated point by point here; the bisection
			// branches below run only once NeedPreSearch is false.
			if (currentTestLine.NeedPreSearch)
			{
				CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
				result = ProcessPreSearchForPoint(TestInfo, currentTestPoint, isOnlineTestResult);
				// Because && binds tighter than ||, the rebuild runs when the line has left
				// Not_Tested. It also runs for differential lines from the third point on, when
				// point i-2 lies in a zone different from both point i-1 and point i. Example:
				// zones 1, 2, 2 at indexes 0 to 2 qualify, while zones 1, 1, 2 do not.
				if (currentTestLine.State != TestState.Not_Tested || (Type == ControllerRoomTypes.DifferentialNormal || Type == ControllerRoomTypes.DifferentialHarmonic) && CurrentInfoTestPointIndex >= 2
					&& currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[CurrentInfoTestPointIndex - 2].ZoneIndex != currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[CurrentInfoTestPointIndex - 1].ZoneIndex && currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[CurrentInfoTestPointIndex - 2].ZoneIndex != currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[CurrentInfoTestPointIndex].ZoneIndex)
				{
					var CriticalPoints = new List<BaseTestPointElement>();
					// Only folk 0 is scanned. Every Passed point there becomes a critical point
					// that carries its position, the line's fault and test type, and its zone
					// index.
					for (int j = 0; j < currentTestLine.TestFolks[0].TestPointElements.Count; j++)
					{
						if (currentTestLine.TestFolks[0].TestPointElements[j].State == TestState.Passed)
						{
							int zoneIndex = currentTestLine.TestFolks[0].TestPointElements[j].ZoneIndex;
							BaseTestPointElement TPE = new BaseTestPointElement(XRioData, HardwareData, GlobalSetting)
							{
								Position = currentTestLine.TestFolks[0].TestPointElements[j].Position,
								FaultType = currentTestLine.FaultType,
								TestType = currentTestLine.TestType,
							};
							// The helper point only carries input for
							// CreatePointToCalcCheckSearchLineValues and is disposed right after.
							// The zone index is copied back only after CalcShotPointValues has run
							// on the new point.
							var cpeDistanceProtectionDevice = CreatePointToCalcCheckSearchLineValues(TPE, currentTestLine);
							TPE.Dispose();
							CalcShotPointValues(testNearCloneForRunningTest, cpeDistanceProtectionDevice);
							cpeDistanceProtectionDevice.ZoneIndex = zoneIndex;
							CriticalPoints.Add(cpeDistanceProtectionDevice);
						}
					}
					// The info cursor is moved to the folk's last point index before the line is
					// cleaned and rebuilt.
					CurrentTestInfoNumberForPackage = currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count - 1;
					IsCheckCondition = false;
					currentTestLine.Clean();
					// NeedPreSearch is set while the line is re-queued through
					// MakeOneCheckSearchTest and cleared afterwards, so later results for this
					// line take the bisection branches.
					currentTestLine.NeedPreSearch = true;
					currentTestLine.SearchCriticalPoints = CriticalPoints;
					// Folks are rebuilt from the critical points, and every new point's curve is
					// added to the characteristic view.
					Calc_TestFolks_From_SearchCriticalPoints(currentTestLine);
					currentTestLine.TestFolks.ForEach(tf =>
					{
						tf.TestPointElements.ForEach(tpeP =>
						{
							CharacteristicViewCurveListAddAndAntiAlias(tpeP.LineItem, -1);
						});
					});
					// Unlike the calls in MakeSearchTestReady, this call passes the running
					// package number and false.
					MakeOneCheckSearchTest(CurrentPackageRowNumber, currentTestLine, CurrentPackageNumberForPackage, false);
					currentTestLine.NeedPreSearch = false;
				}
			}
			else
			if (currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.Count == 0)
			{
				CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
				if (currentTestPoint.State == TestState.Passed)
				{
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.Add(currentTestPoint);
					result = true;
				}
				else
				{
					result = false;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Failed;
					TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList.RemoveAt(1);
				}
				currentTestPoint.Comment = "1-نقطه در حالت تست Search است و نقطه اول از این دسته Search است.\n2-این نقطه به شرطی Passed می‌شود که مانند Check، زمان عملکرد این نقطه بین Tmin و Tmax زونی باشد که این نقطه داخل آن است.";
			}
			else if (currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.Count == 1)
			{
				// Second point. A pass completes the bracket and queues its midpoint as the next
				// point.
				CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
				if (currentTestPoint.State == TestState.Passed)
				{
					result = true;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.Add(currentTestPoint);
					SearchResolution(currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[0],
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[1]);

					// The new point's index is the current count of TestPointElements, so
					// appending it keeps TestIndex equal to its position in the list.
					BaseTestPointElement searchTestPoint = GenerateSearchTestPoints(currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints, currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count, testNearCloneForRunningTest, currentTestLine);
					searchTestPoint.TestIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Add(searchTestPoint);
					// Only single tests add the curve to the characteristic view here.
					if (IsSingleTest)
					{
						CharacteristicViewCurveListAddAndAntiAlias(searchTestPoint.LineItem, -1);
					}
					CalcShotPointValues(testNearCloneForRunningTest, searchTestPoint);
					searchTestPoint.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate,
						TurnOffRelayForWinding);
					searchTestPoint.TestInfo.TestPointIndex = searchTestPoint.TestIndex;
					// Start conditions of 31 and above are remapped for the point's hardware: to
					// 21 when IsFirstPoint is set, otherwise to the value minus 20, so 35 becomes
					// 15.
					if ((int)TestNear.StartCondition >= 31)
					{
						if (!IsFirstPoint)
						{
							searchTestPoint.TestInfo.HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
						}
						else
						{
							searchTestPoint.TestInfo.HardwareConfigInfo.StartCondition = 21;
						}
					}
					// Only points that are still Not_Tested after calculation are queued to run.
					if (searchTestPoint.State==TestState.Not_Tested)
						TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList.Add(searchTestPoint.TestInfo);

				}
				else
				{
					result = false;
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Failed;
				}

				currentTestPoint.Comment = "1-نقطه در حالت تست Search است و نقطه دوم از این دسته Search است.\n2-این نقطه به شرطی Passed می‌شود که مانند Check، زمان عملکرد این نقطه بین Tmin و Tmax زونی باشد که این نقطه داخل آن است.";
			}
			else
			{
				// Third and later points. The result is judged first against the zone of
				// SearchPoints[0], then against the zone of SearchPoints[1]. A pass removes that
				// bracket end and leaves the other end at index 0, so the new point is appended as
				// the second end.
				currentTestPoint.ZoneIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[0].ZoneIndex;
				SetPointTimesByZoneIndex(currentTestPoint);
				CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
				// The OutputNomDouble, OutputMinDouble and OutputMaxDouble from the first
				// evaluation are kept so the fallback below can compare and merge both zones.
				double firstDev = currentTestPoint.OutputNomDouble;
				double secondMin = currentTestPoint.OutputMinDouble;
				double secondMax = currentTestPoint.OutputMaxDouble;
				double thirdDev, thirdMin, thirdMax;
				TestState firstState = currentTestPoint.State;
				if (currentTestPoint.State == TestState.Passed)
				{
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.RemoveAt(0);
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
					result = true;
				}
				else
				{
					currentTestPoint.ZoneIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[1].ZoneIndex;
					SetPointTimesByZoneIndex(currentTestPoint);
					CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
					thirdDev = currentTestPoint.OutputNomDouble;
					thirdMin = currentTestPoint.OutputMinDouble;
					thirdMax = currentTestPoint.OutputMaxDouble;
					TestState sceondState = currentTestPoint.State;
					if (currentTestPoint.State == TestState.Passed)
					{
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.RemoveAt(1);
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
						result = true;
					}
					else
					{
                        result = false;
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Failed;
						// Fallback when TestPassedOnlyActInZones is off and both zone checks
						// failed. The zone with the larger OutputNomDouble is chosen, with ties
						// going to SearchPoints[0], and the point is judged once more against both
						// zones' combined bounds. Example: nominals 0.3 and 0.5 pick
						// SearchPoints[1]'s zone, and Min values 0.2 and 0.4 with Max values 0.4
						// and 0.6 give bounds of 0.2 to 0.6.
						if (!TestPassedOnlyActInZones)
						if (firstState == TestState.Failed && sceondState == TestState.Failed)
						{
							if (firstDev < thirdDev)
                            {
								currentTestPoint.ZoneIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[1].ZoneIndex;
								SetPointTimesByZoneIndex(currentTestPoint);
								// The widened bounds are assigned after SetPointTimesByZoneIndex
								// and just before the evaluation.
								currentTestPoint.OutputMinDouble = Math.Min(secondMin, thirdMin);
								currentTestPoint.OutputMaxDouble = Math.Max(secondMax, thirdMax);
								CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
								if (currentTestPoint.State == TestState.Passed)
								{
									result = true;
									currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.RemoveAt(1);
									currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
								}
							}
							else
							{
								currentTestPoint.ZoneIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[0].ZoneIndex;
								SetPointTimesByZoneIndex(currentTestPoint);
								currentTestPoint.OutputMinDouble = Math.Min(secondMin, thirdMin);
								currentTestPoint.OutputMaxDouble = Math.Max(secondMax, thirdMax);
								CalculateShotCheckSearchStabilityState(currentTestPoint, isOnlineTestResult);
								if (currentTestPoint.State == TestState.Passed)
								{
									result = true;
									currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.RemoveAt(0);
									currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
								}
							}
						}
					}
				}
				// On a pass, the point becomes the new bracket end. Another midpoint is queued
				// while the bracket is wider than the resolution and the folk holds fewer than
				// SearchMaxPointNumber points, and always while the folk holds fewer than 4
				// points. Example: ends at 1.0 and 1.3 with resolution 0.1 give a width of 0.3, so
				// with 5 of 20 points a new point at 1.15 follows.
				if (result)
				{
					currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints.Add(currentTestPoint);
					// The resolution comes from the folk's first two points, not from the current
					// bracket.
					double ResolutionValue = SearchResolution(currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[0],
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements[1]);
					if ((Complex.Abs((Complex)currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[1].Position - (Complex)currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints[0].Position) > ResolutionValue && currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count < SearchMaxPointNumber.Value) || currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count < 4)
					{
						BaseTestPointElement cpeDistanceProtectionDevice = GenerateSearchTestPoints(currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchPoints, currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count, testNearCloneForRunningTest, currentTestLine);
						cpeDistanceProtectionDevice.TestIndex = currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Count;
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].TestPointElements.Add(cpeDistanceProtectionDevice);
						if (IsSingleTest)
						{
							CharacteristicViewCurveListAddAndAntiAlias(cpeDistanceProtectionDevice.LineItem, -1);
						}
						CalcShotPointValues(testNearCloneForRunningTest, cpeDistanceProtectionDevice);
						cpeDistanceProtectionDevice.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate,
							TurnOffRelayForWinding);
						cpeDistanceProtectionDevice.TestInfo.TestPointIndex = cpeDistanceProtectionDevice.TestIndex; 
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Not_Tested;
						// Same start condition remapping as for the second point: 21 for a first
						// point, otherwise the value minus 20.
						if ((int)TestNear.StartCondition >= 31)
						{
							if (!IsFirstPoint)
							{
								cpeDistanceProtectionDevice.TestInfo.HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
							}
							else
							{
								cpeDistanceProtectionDevice.TestInfo.HardwareConfigInfo.StartCondition = 21;
							}
						}
						if (cpeDistanceProtectionDevice.State == TestState.Not_Tested)
							TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList.Add(cpeDistanceProtectionDevice.TestInfo);
					}
					else
					{
						// This is the final point of the folk. The circle (ZedGraph draws symbols without
						// rotation) marks the found boundary by its size. It is
						// set before the generic symbol update below, which skips circles.
						currentTestPoint.State = isOnlineTestResult ? TestState.DuringTest : TestState.Passed;
						currentTestPoint.LineItem.Symbol.Type = SymbolType.Circle;
						currentTestLine.TestFolks[CurrentSetTestFolkIndex].SearchState = TestState.Passed;
						currentTestPoint.LineItem.Symbol.Angle = 90 - currentTestLine.LineElement.Angle;
						currentTestPoint.LineItem.Symbol.Size = 50;
						currentTestPoint.LineItem.Symbol.Border.Width = 3;
						currentTestPoint.LineItem.Symbol.Border.Color = Color.Green;

						// The folk's deviation is computed once its search has finished.
						CalcSearchFolkDev(currentTestLine.TestFolks[CurrentSetTestFolkIndex]);
					}
				}
				currentTestPoint.Comment = "1-نقطه در حالت تست Search است و نقطه سوم یا بالاتر از این دسته Search است.\n2-چون Test Passed Only Act In Zones در حالت " + (TestPassedOnlyActInZones ? "Checked" : "Unchecked") + (TestPassedOnlyActInZones ? " است باید زمان عملکرد نقطه تست بین Tmin‌و Tmax‌ یکی از دو زونی باشد که در حال تست آنها است " : "ابتدا چک می‌کند که زمان عملکرد نقطه بین Tmin و Tmax‌ یکی از دو زون در حال  تست است یا نه. اگر بود Passed شده و اگر نبود نگاه میکند اگر زمان عملکرد نقطه تست از زمان عملکرد زون سریعتر بالاتر بود، نقطه را در زون بالایی در نظر میگیرد و Search را ادادمه می‌دهد.");
			}
			// Result display: a pass gets a green cross unless the point is already the circle of
			// a finished folk, and a failure gets a red down-triangle. Online results keep the
			// point in DuringTest.
			if (IsCheckCondition)
			{
				if (result)
				{
					if (currentTestPoint.LineItem.Symbol.Type != SymbolType.Circle)
					{
						currentTestPoint.State = isOnlineTestResult ? TestState.DuringTest : TestState.Passed;
						currentTestPoint.LineItem.Symbol.Type = SymbolType.XCross;
						currentTestPoint.LineItem.Symbol.Size = 10;
						currentTestPoint.LineItem.Symbol.Border.Width = 3;
						currentTestPoint.LineItem.Symbol.Border.Color = Color.Green;
					}
				}
				else
				{
					currentTestPoint.State = isOnlineTestResult ? TestState.DuringTest : TestState.Failed;
					currentTestPoint.LineItem.Symbol.Type = SymbolType.TriangleDown;
					currentTestPoint.LineItem.Symbol.Size = 8;
					currentTestPoint.LineItem.Symbol.Border.Width = 3;
					currentTestPoint.LineItem.Symbol.Border.Color = Color.Red;
				}
				// Table runs refresh the row image and assessment the same way as Check, then
				// rebuild the reach text.
				if (!IsSingleTest)
				{
                    DataRow dr = DtblSearch[CurrentPackageFaultType].Rows[CurrentPackageRowNumber];
                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = currentTestLine.State == TestState.DuringTest ? Resources.DuringTest : (currentTestLine.State == TestState.Passed ? Resources.passed : (currentTestLine.State == TestState.Not_Tested ? Resources.notTested : (currentTestLine.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.failed)));
                    (dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = currentTestLine.State.GetDescription();
					// The reach text lists one entry per folk whose search Passed, separated by a
					// comma and space, and each entry is taken from the folk's last point.
					// Distance lines show the nominal zone label, or NoTrip for zone -1, then a
					// colon and Z. Differential lines show Id with Ib or Ih.
					string SReach = "";
					
					for (int j = 0; j < currentTestLine.TestFolks.Count; j++)
					{
						if (currentTestLine.TestFolks[j].SearchState == TestState.Passed)
						{
							switch (Type)
									{
										case ControllerRoomTypes.Distance:
											var ddpe = currentTestLine.TestFolks[j].TestPointElements[currentTestLine.TestFolks[j].TestPointElements.Count - 1] as DistanceTestPointElement;
											SReach += (string.IsNullOrEmpty(SReach) ? "" : ", ") +
												((currentTestLine.TestFolks[j].NominalZone == -1) ? "NoTrip" : RioData.Distance.ProtectionDevice.Zones[currentTestLine.TestFolks[j].NominalZone, CollectionIndexerOption.Test_GroupIndex].Label.SText)
												+":"+ ddpe.Z.ToString();
											break;
										case ControllerRoomTypes.DifferentialNormal:
											var dcpe = currentTestLine.TestFolks[j].TestPointElements[currentTestLine.TestFolks[j].TestPointElements.Count - 1] as DifferentialNormalTestPointElement;
											SReach += (string.IsNullOrEmpty(SReach) ? "" : ", ") +
												"(Id: "+dcpe.Idiff.ToString()+", Ib: " + dcpe.Ibias.ToString()+")";
											break;
										case ControllerRoomTypes.DifferentialHarmonic:
											var dhcpe = currentTestLine.TestFolks[j].TestPointElements[currentTestLine.TestFolks[j].TestPointElements.Count - 1] as DifferentialHarmonicTestPointElement;
											SReach += (string.IsNullOrEmpty(SReach) ? "" : ", ") +
												"(Id: " + dhcpe.Idiff.ToString() + ", Ih: " + dhcpe.IxfIdiffPercent.ToString() + ")";
											break;

										case ControllerRoomTypes.VIStarting:
											{
											// VIStarting points are ordered by rising voltage,
											// then by falling current. The first one in zone 1
											// sets the line's DropOff and the row's drop-off cell;
											// if no point is in zone 1, both keep their values.
											// The entry itself shows the line's pickup and
											// voltage.
											foreach (VIStartingTestPointElement r in currentTestLine.TestFolks[j].TestPointElements.OrderBy(r => (r as VIStartingTestPointElement).Voltage.Value).ThenByDescending(r => (r as VIStartingTestPointElement).Current.Value))
                                            {
												if (r.ZoneIndex == 1)
                                                {
												(currentTestLine as VIStartingTestLineElement).DropOff.Value = r.Current.Value;
												(dr[SearchTableColumnNames.colDropOff.ToString()] as Content).Value = r.Current.Value;
                                                    break;
                                                }
                                            }
											SReach += (string.IsNullOrEmpty(SReach) ? "" : ", ") +
												"(Ipickup: " + (currentTestLine as VIStartingTestLineElement).Pickup.ToString() + ", Voltage: " + (currentTestLine as VIStartingTestLineElement).Voltage.ToString() + ")";}
											break;
									}

						}
					}
					(dr[MutualCheckSearchTableColumns.colReach.ToString()] as Content).SText = SReach;
					(dr[MutualCheckSearchTableColumns.colReach.ToString()] as Content).ReadOnly = true;
				}
				// TestNear and the cursor display take the point's state only in this path, so a
				// pre-search rebuild leaves them unchanged.
				TestNear.State = currentTestPoint.State;
				SetMagneticCursorExtraData(currentTestPoint);
			}
		}
		/// <summary>
		/// Creates the next search point at the midpoint of the first two entries of list, with the
		/// first entry's fault type and Search as its test type, and calculates its values with
		/// test. The list needs at least two entries. Example: ends at (2, 4) and (4, 8) give (3,
		/// 6).
		/// </summary>
		protected BaseTestPointElement GenerateSearchTestPoints(List<BaseTestPointElement> list, int index, _Test test,BaseTestLineElement tle)
		{
			var cpeDistanceProtectionDevice = CreatePointToCalcCheckSearchLineValues(new BaseTestPointElement(XRioData, HardwareData, GlobalSetting) { Position = (PointPair)(((Complex)list[0].Position + (Complex)list[1].Position) / 2d), FaultType = list[0].FaultType, TestType = TestTypes.Search }, tle);
			CalcShotPointValues(test, cpeDistanceProtectionDevice);
			cpeDistanceProtectionDevice.TestIndex = index;
			return cpeDistanceProtectionDevice;
		}

		/// <summary>
		/// Clears folk FolkNumber in the SearchTable row at SearchSelectedIndex and returns the
		/// result of ClearFolkInSeachLine.
		/// </summary>
		public bool ClearCurrentZone()
		{
			return ClearFolkInSeachLine(SearchTable.Rows[SearchSelectedIndex], FolkNumber);
		}
		#endregion
	}
}
