/*
 * Queues pickup/dropoff (PD) and stability test points for a run, turns recorded trip samples into
 * measured pickup and dropoff values with a verdict, and resets points back to untested.
 * MakePDTestReady and MakeStabilityTestReady choose rows from DtblPD or DtblStability by mode:
 * single test, selected rows, the current fault type, or all fault types. Each untested point is
 * filled from testNearCloneForRunningTest and added to TestPackages with its fault type and row.
 * UsePDTestResult uses those two numbers to find the point again, CalculatePDState sets its values
 * and state, and the row's image and assessment follow that state. ClearPD and ClearStability
 * recompute points against a clone of TestNear that they dispose at the end, and IsFirstPoint is
 * shared by both queuing helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZedGraph;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using LorroVan.General;
using LorroVan.Master;

namespace LorroVan.Medium
{
	public partial class MediumController : MasterController
	{
		#region PD

		/// <summary>
		/// Resets one folk of a search line to untested while keeping its first two test points.
		/// Returns true only when the line is visible and has at least one folk, and otherwise
		/// changes nothing. folkNumber must still be a valid index, because Count &gt; 0 alone does
		/// not guarantee that.
		/// </summary>
		private bool ClearFolkInSeachLine(DataRow searchRow, int folkNumber)
		{
			BaseTestLineElement lineElement = (BaseTestLineElement)searchRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];

			if (lineElement.LineElement.LineItem.IsVisible)
			{
				if (lineElement.TestFolks.Count > 0)
				{
					// Walks backwards so RemoveAt never shifts an index still to be visited, and
					// stops at index 2 so points 0 and 1 survive to be cleared below. For example,
					// with 5 points this removes indexes 4, 3 and 2.
					for (int i = lineElement.TestFolks[folkNumber].TestPointElements.Count - 1; i >= 2; i--)
					{
						// The graphic is removed while the element is still reachable through the
						// list, before RemoveAt drops the list's reference to it.
						lineElement.TestFolks[folkNumber].TestPointElements[i].RemoveGraphic();
						lineElement.TestFolks[folkNumber].TestPointElements.RemoveAt(i);
					}

					lineElement.TestFolks[folkNumber].SearchState = TestState.Not_Tested;

					// The icon follows the whole line's State, not just the folk that was reset.
					// Passed, Not_Tested and Out_Of_Range get their own icons, and every other
					// state shows failed.
					searchRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = lineElement.State == TestState.Passed ? Properties.Resources.passed : lineElement.State == TestState.Not_Tested ? Properties.Resources.notTested : lineElement.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;
					((Content)searchRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()]).SText = lineElement.State.GetDescription(0);

					ClearPoint(lineElement.TestFolks[folkNumber].TestPointElements[0]);
					ClearPoint(lineElement.TestFolks[folkNumber].TestPointElements[1]);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only the Overcurrent room type queues PD points. The whole-table pass over every fault
		/// type runs only when no shot, check, search or stability test is selected.
		/// </summary>
		private void MakePDTestReady()
		{
			if (Type == ControllerRoomTypes.Overcurrent)
			{
				// Reset on every preparation so the pause flag starts false whatever an earlier
				// run left.
				PDPauseBeforeStartApplied = false;

				if (IsSingleTest)
				{
					if (SingleTestType == TestTypes.PickUp_DropOff)
					{
						BasePickUpDropOff pickUpDropOff = PickUpDropOff;

						// Point values are computed before Load, so the hardware configuration is
						// built from the updated point.
						CalcPDPointValues(testNearCloneForRunningTest, pickUpDropOff);
						pickUpDropOff.TestInfo.HardwareConfigInfo.Load(testNearCloneForRunningTest, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

						if (pickUpDropOff.State == TestState.Not_Tested)
						{
							// A single test has no table row, so row 0 is stored. Unlike
							// MakeOnePDTest, this path leaves HardwareConfigInfo.StartCondition as
							// Load set it.
							TestPackages.Add(new TestPackage(new TestSet(pickUpDropOff.TestInfo), (int)TestTypes.PickUp_DropOff, pickUpDropOff.FaultType, 0));
						}

						// An empty package list here means the cursor point was already tested and
						// nothing will run, so the single test is cancelled and the cursor shape
						// is restored.
						if (TestPackages.Count == 0)
						{
							OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "No point find for applyng single test." });
							CalculateMagneticCursorShape_Normal(false);
							OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ShotCancelSingleTestByDevice });
						}
					}
				}
				else
				{
					if (IsSelectedPDTest)
					{
						for (int i = 0; i < SelectedPDRows.Count; i++)
						{
							// Every colObject cell must hold a BasePickUpDropOff, because
							// MakeOnePDTest reads bpd.State directly.
							BasePickUpDropOff bpd = DtblPD[FaultType].Rows[SelectedPDRows[i]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;

							MakeOnePDTest(FaultType, SelectedPDRows[i], bpd);
						}
					}
					else if (IsSelectedFaultType)
					{
						for (int j = 0; j < DtblPD[FaultType].Rows.Count; j++)
						{
							BasePickUpDropOff bpd = DtblPD[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;

							MakeOnePDTest(FaultType, j, bpd);
						}
					}
					else if (!IsSelectedShotTest && !IsSelectedCheckTest && !IsSelectedSearchTest && !IsSelectedStabilityTest)
					{
						for (int i = 0; i < FaultTypeCount; i++)
						{
							for (int j = 0; j < DtblPD[i].Rows.Count; j++)
							{
								BasePickUpDropOff bpd = DtblPD[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;

								MakeOnePDTest(i, j, bpd);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Queues one PD point, but only while it is untested, so already tested rows are skipped
		/// in every mode. i and j become the package's fault type and row number, which
		/// UsePDTestResult later uses to find this row.
		/// </summary>
		private void MakeOnePDTest(int i, int j, BasePickUpDropOff bpd)
		{
			if (bpd.State == TestState.Not_Tested)
			{
				// Overwritten for each queued point, so after a batch it holds the time of the
				// last point queued.
				Time_SendStartTest_ToSendList = System.DateTime.Now;

				CalcPDPointValues(testNearCloneForRunningTest, bpd);
				bpd.TestInfo.HardwareConfigInfo.Load(testNearCloneForRunningTest, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
				// For start conditions from OnGps_StartTime_NextFull05s (31) up, the first queued point uses condition 21
				// and later points use the configured value minus 20. IsFirstPoint must be reset
				// by the caller before a new run.
				if (TestNear.StartCondition >= StartTestConditions.OnGps_StartTime_NextFull05s)
				{
					if (!IsFirstPoint)
					{
						// For example, a configured condition of 33 becomes 13 for every point
						// after the first.
						bpd.TestInfo.HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
					}
					else
					{
						bpd.TestInfo.HardwareConfigInfo.StartCondition = 21;
					}

				}

				TestPackages.Add(new TestPackage(new TestSet(bpd.TestInfo), (int)TestTypes.PickUp_DropOff, i, j));

				// Set after any queued point, so only the first package of a run can get condition
				// 21.
				IsFirstPoint = false;
			}
		}

		/// <summary>
		/// Clears PD results for Overcurrent in one of three modes: failed rows of the current
		/// fault type, selected rows, or every row of every fault type. Points are recomputed
		/// against a clone of TestNear, so the live test object is not touched and the clone is
		/// disposed at the end.
		/// </summary>
		public void ClearPD()
		{
			if (Type == ControllerRoomTypes.Overcurrent)
			{
				_Test testNearClone = TestNear.Clone();

				if (IsFaildPDTest)
				{
					for (int j = 0; j < DtblPD[FaultType].Rows.Count; j++)
					{
						TestState state = ((BaseTestPointElement)DtblPD[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State;

						// Untested, out-of-range and passed rows are left alone. Any other state,
						// such as failed, a timeout or a dual trip, is cleared.
						if (state == TestState.Not_Tested || state == TestState.Out_Of_Range || state == TestState.Passed)
						{ }
						else
						{
							DataRow dr = DtblPD[FaultType].Rows[j];
							ClearOnePD(testNearClone, dr);
						}
					}
				}
				else if (IsSelectedPDTest)
				{
					for (int j = 0; j < SelectedPDRows.Count; j++)
					{
						DataRow dr = DtblPD[FaultType].Rows[SelectedPDRows[j]];
						ClearOnePD(testNearClone, dr);
					}
				}
				else
				{
					for (int i = 0; i < FaultTypeCount; i++)
					{
						for (int j = 0; j < DtblPD[i].Rows.Count; j++)
						{
							DataRow dr = DtblPD[i].Rows[j];
							ClearOnePD(testNearClone, dr);
						}
					}
				}

				testNearClone.Dispose();
			}
		}

		/// <summary>
		/// Recomputes and clears the point only when IsResultReady. Afterwards the image shows
		/// out-of-range or not-tested depending on the recomputed state. The assessment text is
		/// refreshed in both cases from whatever State the point holds.
		/// </summary>
		private void ClearOnePD(_Test TestNearClone, DataRow dr)
		{
			BasePickUpDropOff bpd = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;

			if (IsResultReady)
			{
				CalcPDPointValues(TestNearClone, bpd);
				ClearPoint(bpd);
				dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = bpd.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
			}

			((Content)dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()]).SText = bpd.State.GetDescription(0);
		}

		/// <summary>
		/// Handles the test info addressed by the three Current...ForPackage indexes. For a single
		/// test it uses PickUpDropOff and skips the table. Otherwise the package's FaultType and
		/// RowNumber lead back to the row that MakeOnePDTest queued.
		/// </summary>
		public void UsePDTestResult(bool isOnlineTestResult)
		{
			TestInfo testInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage];
			int faultTypeNo = TestPackages[CurrentPackageNumberForPackage].FaultType;
			int rowNo = TestPackages[CurrentPackageNumberForPackage].RowNumber;
			BasePickUpDropOff bpd = IsSingleTest ? PickUpDropOff : DtblPD[faultTypeNo].Rows[rowNo][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;

			// With isOnlineTestResult true, every outcome is reported as DuringTest, so results
			// that arrive while the test is running never show passed or failed.
			CalculatePDState(bpd, isOnlineTestResult);

			if (!IsSingleTest)
			{
				// Only DuringTest and Passed have their own icons, so timeouts and dual trips show
				// the failed icon.
				DtblPD[faultTypeNo].Rows[rowNo][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = bpd.State == TestState.DuringTest ? Properties.Resources.DuringTest : bpd.State == TestState.Passed ? Properties.Resources.passed : Properties.Resources.failed;
				((Content)DtblPD[faultTypeNo].Rows[rowNo][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()]).SText = bpd.State.GetDescription(0);
			}

			// TestNear.State mirrors the state of the point processed last.
			TestNear.State = bpd.State;

			SetPDExtraData(bpd);
		}

		/// <summary>
		/// Reads one point's samples in one of two ways: trip-contact transitions when
		/// SpacekeyIsActive is false, or frame boundaries when it is true. It then converts the
		/// times into values along the ramp and judges them against the overcurrent tolerances. The
		/// early returns leave PickupAct and DropoffAct as they were. bpd must be an
		/// OvercurrentPickupDropoff, because opd is used without a null check.
		/// </summary>
		protected void CalculatePDState(BasePickUpDropOff bpd, bool isOnlineTestResult)
		{
			OvercurrentPickupDropoff opd = bpd as OvercurrentPickupDropoff;
			List<TestResultData> resultList = opd.TestInfo.ResultDataList;

			// Both times stay 0 when no matching sample is found, so the ramp formulas below then
			// give StartVar for pickup.
			double pickupTime = 0;
			double dropoffTime = 0;
			
			if(!this.SpacekeyIsActive)
				{				
				int pickupTransitionCount = 0;				
				// Scans adjacent sample pairs for a 0 to 1 trip change that lands in frame 1. The
				// bound Count - 1 checks every pair up to the final sample, and a list with fewer
				// than two samples gives zero transitions.
				for (int k = 0; k < resultList.Count - 1; k++)
				{
					// triggerOnIndexOfPickupTrip picks which trip channel in TripValues is
					// watched, and the same channel is used for both pickup and dropoff.
					if ((resultList[k].TripValues[triggerOnIndexOfPickupTrip] == 0) && (resultList[k + 1].TripValues[triggerOnIndexOfPickupTrip] == 1) && (resultList[k + 1].FrameNumber == 1))
					{
						pickupTransitionCount++;
					}
				}
				if (pickupTransitionCount == 0)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.TimedoutDuringFrame1;
					opd.CorrectLineItem();
					return;
				}
				if (pickupTransitionCount >= 2)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.DualTripsDuringFrame1;
					opd.CorrectLineItem();
					return;
				}				
				int dropoffTransitionCount = 0;
				for (int k = 0; k < resultList.Count - 1; k++)
				{
					if ((resultList[k].TripValues[triggerOnIndexOfPickupTrip] == 1) && (resultList[k + 1].TripValues[triggerOnIndexOfPickupTrip] == 0) && (resultList[k + 1].FrameNumber == 2))
					{
						dropoffTransitionCount++;
					}
				}
				// Frame-2 problems do not return. The pickup value is still computed, and the
				// State checks below skip the dropoff value.
				if (dropoffTransitionCount == 0)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.TimedoutDuringFrame2;
					opd.LineItem.Color = System.Drawing.Color.Red;
				}
				if (dropoffTransitionCount >= 2)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.DualTripsDuringFrame2;
					opd.LineItem.Color = System.Drawing.Color.Red;
				}				
				for (int k = 0; k < resultList.Count - 1; k++)
				{
					if ((resultList[k].TripValues[triggerOnIndexOfPickupTrip] == 0) && (resultList[k + 1].TripValues[triggerOnIndexOfPickupTrip] == 1) && (resultList[k + 1].FrameNumber == 1))
					{
						// Reached exactly once, because the checks above return unless there is
						// exactly one pickup transition. FrameTime is divided by
						// MathConst.Pow_10_4 before use.
						pickupTime = resultList[k + 1].FrameTime / MathConst.Pow_10_4;
					}

					// dropoffTime is taken only when exactly one dropoff transition was seen; otherwise
					// it stays 0.
					if ((dropoffTransitionCount == 1) && (resultList[k].TripValues[triggerOnIndexOfPickupTrip] == 1) && (resultList[k + 1].TripValues[triggerOnIndexOfPickupTrip] == 0) && (resultList[k + 1].FrameNumber == 2))
					{
						dropoffTime = resultList[k + 1].FrameTime / MathConst.Pow_10_4;
					}
				}
			}
			else
			{
				// In this mode no trip contacts are read. pickupTime is the last frame-1 sample before
				// frame 2 starts, and dropoffTime is the second-to-last sample when the last one is in
				// frame 2.
				for (int k = 0; k < resultList.Count - 1; k++)
				{
					if ((resultList[k].FrameNumber == 1) && (resultList[k + 1].FrameNumber == 2))
					{
						pickupTime = (resultList[k].FrameTime / MathConst.Pow_10_4);
					}
					// k == Count - 2 is the final sample pair, so dropoffTime is taken from the
					// next-to-last sample.
					if ((k == resultList.Count - 2) && (resultList[k + 1].FrameNumber == 2))
					{
						dropoffTime = resultList[k].FrameTime / MathConst.Pow_10_4;
					}
				}
				// An exact match with the frame's TimeOut marks a frame that ran to its limit. The
				// frame-2 check is reached only when frame 1 did not time out.
				if (pickupTime == opd.TestInfo.FrameInfoList[1].TimeOut)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.TimedoutDuringFrame1;
					opd.CorrectLineItem();
					return;
				}
				if (dropoffTime == opd.TestInfo.FrameInfoList[2].TimeOut)
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.TimedoutDuringFrame2;
					opd.LineItem.Color = System.Drawing.Color.Red;
					return;
				}
			}
			// A rising ramp (start below end) steps the value up per elapsed step; a falling ramp
			// mirrors it. The cast truncates to whole steps. For example, Start 1.0, Delta 0.05,
			// pickupTime 0.37, DeltaT 0.1 gives 3 steps, so pickup is 1.15.
			if (opd.StartVar.Value < opd.EndPickup.Value)
			{
				opd.PickupAct.Value
					= opd.StartVar.Value
					+ (opd.DeltaVar.Value) * (int)(pickupTime / opd.DeltaTPickup.Value);
				// The dropoff value is computed only when frame 2 produced exactly one transition,
				// or in the frame-boundary mode, where no dual-trip state is set.
				if ((opd.State != TestState.TimedoutDuringFrame2) && (opd.State != TestState.DualTripsDuringFrame2))
				{
					// Without ContinueLastStateAmplitudeStatus, the dropoff ramp starts from
					// EndPickup. With it, the ramp starts from the measured pickup and is clamped
					// at EndDropOff. For example, PickupAct 1.15, Delta 0.05, dropoffTime 0.25 and
					// DeltaTDropOff 0.1 give 2 steps, so 1.05, which becomes 1.10 if EndDropOff is
					// 1.10.
					if (!this.TestNear.FrameList[2].ContinueLastStateAmplitudeStatus)
					{
						opd.DropoffAct.Value
							= opd.EndPickup.Value
								- (opd.DeltaVar.Value) * (int)(dropoffTime / opd.DeltaTDropOff.Value);
					}
					else
					{
						opd.DropoffAct.Value
							= opd.PickupAct.Value
								- (opd.DeltaVar.Value) * (int)(dropoffTime / opd.DeltaTDropOff.Value);
						if (opd.DropoffAct.Value <
							opd.EndDropOff.Value)
							opd.DropoffAct.Value = opd.EndDropOff.Value;
					}
				}
			}
			else
			{
				opd.PickupAct.Value
					= opd.StartVar.Value
					- (opd.DeltaVar.Value) * (int)(pickupTime / opd.DeltaTPickup.Value);
				// This mirrors the rising case: the dropoff ramp climbs back, and the clamp keeps
				// it from going above EndDropOff.
				if ((opd.State != TestState.TimedoutDuringFrame2) && (opd.State != TestState.DualTripsDuringFrame2))
				{
					if (!this.TestNear.FrameList[2].ContinueLastStateAmplitudeStatus)
					{
						opd.DropoffAct.Value
							= opd.EndPickup.Value
								+ (opd.DeltaVar.Value) * (int)(dropoffTime / opd.DeltaTDropOff.Value);
					}
					else
					{
						opd.DropoffAct.Value
							= opd.PickupAct.Value
								+ (opd.DeltaVar.Value) * (int)(dropoffTime / opd.DeltaTDropOff.Value);
						if (opd.DropoffAct.Value >
							opd.EndDropOff.Value)
							opd.DropoffAct.Value = opd.EndDropOff.Value;
					}
				}
			}

			// A frame-2 timeout has no dropoff value, so the value is zeroed and shown as
			// non-numeric. The Passed/Failed assignment further down keeps this state.
			if (opd.State == TestState.TimedoutDuringFrame2)
			{
				opd.DropoffAct.Value = 0;
				opd.DropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
			}

			// For a current target, the point passes when the larger of |IPD − PickupAct| and
			// |IPD·ResetRatio − DropoffAct| is within max(TolCurrentAbs, TolCurrentRel% of IPD).
			// For example, IPD 1.0, ResetRatio 0.95, PickupAct 1.02 and DropoffAct 0.96 give
			// errors 0.02 and 0.01. With TolCurrentAbs 0.01 and TolCurrentRel 5, the limit is
			// 0.05, so the point passes.
			if (opd.TargetType == PDTargetTypes.Current)
			{
				opd.PickupAct.FormatType = FormatTypes.AmplifierPerUnit3Digits;
				opd.DropoffAct.FormatType = FormatTypes.AmplifierPerUnit3Digits;

				// The empty branch keeps a frame-2 timeout or dual-trip state instead of
				// overwriting it with a verdict.
				if ((opd.State == TestState.TimedoutDuringFrame2) || (opd.State == TestState.DualTripsDuringFrame2))
				{ }
				else if (Mathematics.IsInRange(Math.Max(Math.Abs(opd.IPD.Value - opd.PickupAct.Value), Math.Abs((opd.IPD.Value * opd.ResetRatio.Value)
					- (opd.DropoffAct.Value))), 0, Math.Max(XRioData.XRio.Rio.Overcurrent.General.TolCurrentAbs, (XRioData.XRio.Rio.Overcurrent.General.TolCurrentRel * opd.IPD.Value) / 100), 3))
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.Passed;
				}
				else
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.Failed;
				}

				if ((opd.State != TestState.TimedoutDuringFrame2) && (opd.State != TestState.DualTripsDuringFrame2))
				{
					// The ratio and percentage errors are computed only when a dropoff value
					// exists, and they are measured against IPD and IPD·ResetRatio.
					opd.RatioPickupDropoff.Value = (opd.DropoffAct.Value / opd.PickupAct.Value);
					opd.ErrorPickupAct.Value = ((opd.PickupAct.Value - opd.IPD.Value) / opd.IPD.Value) * 100;
					opd.ErrorPickupAct.FormatType = FormatTypes.Percent;
					opd.ErrorDropoffAct.Value = ((opd.DropoffAct.Value - (opd.IPD.Value * opd.ResetRatio.Value)) / (opd.IPD.Value * opd.ResetRatio.Value)) * 100;
					opd.ErrorDropoffAct.FormatType = FormatTypes.Percent;
				}
			}
			else
			{
				// For a non-current target, both pickup and dropoff are compared with
				// DirectionalAngle within TolAngle. The errors here are signed differences, and
				// unlike the current branch they are written even after a frame-2 failure.
				opd.PickupAct.FormatType = FormatTypes.Angle;
				opd.DropoffAct.FormatType = FormatTypes.Angle;

				if ((opd.State == TestState.TimedoutDuringFrame2) || (opd.State == TestState.DualTripsDuringFrame2))
				{ }
				else if (Mathematics.IsInRange(Math.Max(Math.Abs(opd.DirectionalAngle.Value - opd.PickupAct.Value),
					                                  Math.Abs(opd.DirectionalAngle.Value - opd.DropoffAct.Value)), 0, XRioData.XRio.Rio.Overcurrent.General.TolAngle, 3))
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.Passed;
				}
				else
				{
					opd.State = isOnlineTestResult ? TestState.DuringTest : TestState.Failed;
				}

				// No ratio is computed for angles, and the field is shown as read-only text.
				opd.RatioPickupDropoff.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
				opd.ErrorPickupAct.Value = opd.PickupAct.Value - opd.DirectionalAngle.Value;
				opd.ErrorPickupAct.FormatType = FormatTypes.Angle;
				opd.ErrorDropoffAct.Value = opd.DropoffAct.Value - opd.DirectionalAngle.Value;
				opd.ErrorDropoffAct.FormatType = FormatTypes.Angle;
			}

			// Reached by every path that did not return early, after State is final, so the line
			// item reflects the verdict.
			opd.CorrectLineItem();
		}

		#endregion

		#region Stability

		/// <summary>
		/// The stability counterpart of MakePDTestReady, run only for the Medium room type. The
		/// single test uses MagneticCursor with CalcShotPointValues, and the all-rows pass runs
		/// only when no shot, check, search, PD or function test is selected.
		/// </summary>
		private void MakeStabilityTestReady()
		{
			if (Type == ControllerRoomTypes.Medium)
			{
				if (IsSingleTest)
				{
					if (SingleTestType == TestTypes.Stability)
					{
						BaseTestPointElement bpd = MagneticCursor;
						CalcShotPointValues(testNearCloneForRunningTest, bpd);
						bpd.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

						if (bpd.State == TestState.Not_Tested)
						{
							TestPackages.Add(new TestPackage(new TestSet(bpd.TestInfo), (int)TestTypes.Stability, bpd.FaultType, 0));
						}

						if (TestPackages.Count == 0)
						{
							OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "No point find for applyng single test." });
							CalculateMagneticCursorShape_Normal(false);
							OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ShotCancelSingleTestByDevice });
						}
					}
				}
				else
				{
					if (IsSelectedStabilityTest)
					{
						for (int i = 0; i < SelectedStabilityRows.Count; i++)
						{
							BaseStability bpd = DtblStability[FaultType].Rows[SelectedStabilityRows[i]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;

							MakeOneStabilityTest(FaultType, SelectedStabilityRows[i], bpd);
						}
					}
					else if (IsSelectedFaultType)
					{
						for (int j = 0; j < DtblStability[FaultType].Rows.Count; j++)
						{
							BaseStability bpd = DtblStability[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;

							MakeOneStabilityTest(FaultType, j, bpd);
						}
					}
					else if (!IsSelectedShotTest && !IsSelectedCheckTest && !IsSelectedSearchTest && !IsSelectedPDTest && !IsSelectedFunctionTest)
					{
						for (int i = 0; i < FaultTypeCount; i++)
						{
							for (int j = 0; j < DtblStability[i].Rows.Count; j++)
							{
								BaseStability bpd = DtblStability[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;

								MakeOneStabilityTest(i, j, bpd);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same flow as MakeOnePDTest, but it uses CalcStabilityPointValues and TestInfo.Fill and
		/// does not set Time_SendStartTest_ToSendList. It shares IsFirstPoint with the PD path.
		/// </summary>
		private void MakeOneStabilityTest(int i, int j, BaseStability bpd)
		{
			if (bpd.State == TestState.Not_Tested)
			{
				CalcStabilityPointValues(testNearCloneForRunningTest, bpd);
				bpd.TestInfo.Fill(testNearCloneForRunningTest, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
				// The same start-condition rule as for PD points: 21 for the first queued point,
				// and the configured value minus 20 afterwards.
				if (TestNear.StartCondition >= StartTestConditions.OnGps_StartTime_NextFull05s)
				{
					if (!IsFirstPoint)
					{
						bpd.TestInfo.HardwareConfigInfo.StartCondition = (int)TestNear.StartCondition - 20;
					}
					else
					{
						bpd.TestInfo.HardwareConfigInfo.StartCondition = 21;
					}

				}

				TestPackages.Add(new TestPackage(new TestSet(bpd.TestInfo), (int)TestTypes.Stability, i, j));

				IsFirstPoint = false;

			}
		}

		/// <summary>
		/// The stability counterpart of ClearPD for the Medium room type, with the same three modes
		/// and the same disposable clone of TestNear.
		/// </summary>
		public void ClearStability()
		{
			if (Type == ControllerRoomTypes.Medium)
			{
				_Test testNearClone = TestNear.Clone();

				if (IsFaildStabilityTest)
				{
					for (int j = 0; j < DtblStability[FaultType].Rows.Count; j++)
					{
						TestState state = ((BaseTestPointElement)DtblStability[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State;

						if (state == TestState.Not_Tested || state == TestState.Out_Of_Range || state == TestState.Passed)
						{ }
						else
						{
							DataRow dr = DtblStability[FaultType].Rows[j];
							ClearOneStability(testNearClone, dr);
						}
					}
				}
				else if (IsSelectedStabilityTest)
				{
					for (int j = 0; j < SelectedStabilityRows.Count; j++)
					{
						DataRow dr = DtblStability[FaultType].Rows[SelectedStabilityRows[j]];
						ClearOneStability(testNearClone, dr);
					}
				}
				else
				{
					for (int i = 0; i < FaultTypeCount; i++)
					{
						for (int j = 0; j < DtblStability[i].Rows.Count; j++)
						{
							DataRow dr = DtblStability[i].Rows[j];
							ClearOneStability(testNearClone, dr);
						}
					}
				}

				testNearClone.Dispose();
			}
		}

		/// <summary>
		/// Same steps as ClearOnePD, except that the assessment text is copied from
		/// StateContent.SText instead of State.GetDescription.
		/// </summary>
		private void ClearOneStability(_Test TestNearClone, DataRow dr)
		{
			BaseStability bpd = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;

			if (IsResultReady)
			{
				CalcStabilityPointValues(TestNearClone, bpd);
				ClearPoint(bpd);
				dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = bpd.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
			}

			((Content)dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()]).SText = bpd.StateContent.SText;
		}

		#endregion
	}
}
