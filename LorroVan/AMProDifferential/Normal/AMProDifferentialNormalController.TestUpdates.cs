/*
 * Builds a three-frame differential test from one chosen operating point and keeps the
 * characteristic graph and the check, search and stability tables in step with it. UpdateTest does
 * the core work. It writes the point's differential and bias currents and fault type into the
 * fragment at FrameList[1], derives voltages and load currents for FrameList[0] and FrameList[2],
 * and rotates every frame by the inception angle. It then loads the finished test into the point's
 * TestInfo. The near-test, check, search and stability paths compute point or line values, add a
 * curve to the characteristic view, and append a row to a DataTable chosen by fault type.
 */
using System;
using ZedGraph;
using QuareLia.DataManager;
using DataManager = QuareLia.DataManager;
using LorroVan.Medium;
using LorroVan.Properties;
using System.Drawing;
using QuareLia.ComponentModel;
using QuareLia;
using QuareLia.Arithmetic;

namespace LorroVan.AMProDifferential.Normal
{
	public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
	{
		#region Functions for All
		/// <summary>
		/// Fills the test's frames from bPoint. The order matters: the fault fragment is set and
		/// recomputed first, because the pre-fault load currents are derived from a clone of it and
		/// its IBias. Phases are rotated only after every amplitude and base phase is in place. The
		/// ramp and TestInfo are computed last, from the finished frames. The source argument is
		/// not read here.
		/// </summary>
		protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
		{
			// Frame 0 is switched to the Normal type before the fragments below are read from it.
			if (test.FrameList[0].Type != FrameType.Normal)
				test.FrameList[0].ChangeType(FrameType.Normal);
			UpdateAllPointAndCurve(true);

			var frame_PreFault = test.FrameList[0].FragMain;
			var frame_PostFault = test.FrameList[2].FragMain;
			var frame_Fault = test.FrameList[1].FragMain;
			// Two sub-fragments of the fault frame are cleared further down: FragList[1] has every
			// voltage and current amplitude zeroed, and FragList[2] has amplitude, phase and
			// frequency zeroed.
			var frame_Fault_Fix = test.FrameList[1].FragList[1];
			var frame_PostFault_Line = test.FrameList[1].FragList[2];

			// The point's graph coordinates map Y to the differential current and X to the bias
			// current.
			frame_Fault.Idiff.Value = bPoint.Position.Y;
			frame_Fault.IBias.Value = bPoint.Position.X;
			frame_Fault.FaultType = bPoint.FaultType;
			// The fault frame is switched back to the Differential output mode with harmonics off
			// whenever either setting differs, so the currents derived next always use that mode.
			if (frame_Fault.AnalogeOutputMode != AnalogOutputModes.Differential || frame_Fault.IsHarmonic)
			{
				frame_Fault.AnalogeOutputMode = AnalogOutputModes.Differential;
				frame_Fault.IsHarmonic = false;
			}
			// Recomputes the fragment after Idiff, IBias, fault type and output mode are set, so
			// the phase currents read from it and from its clone reflect the new point.
			frame_Fault.UpdateValue();
			// Called only after the fault fragment has been recomputed for this point.
			CalculateMaxFaultTime(test, bPoint);
			// Both voltage groups start as a balanced set at 0, -120 and 120 degrees. The
			// inception angle is added to the Va phases in the loop further down.
			frame_Fault.Va1_Phase.Value = 0;
			frame_Fault.Va2_Phase.Value = -120;
			frame_Fault.Va3_Phase.Value = 120;
			frame_Fault.Vb1_Phase.Value = 0;
			frame_Fault.Vb2_Phase.Value = -120;
			frame_Fault.Vb3_Phase.Value = 120;
			// Pre-fault, post-fault and the zeroed fault sub-fragment all run at the nominal
			// frequency from the device's nominal values.
			SetFerquencyAndAmplitudeToNominalValue(frame_PreFault, RioData.Device.NominalValues.FNom);
			SetFerquencyAndAmplitudeToNominalValue(frame_PostFault, RioData.Device.NominalValues.FNom);
			SetFerquencyAndAmplitudeToNominalValue(frame_Fault_Fix, RioData.Device.NominalValues.FNom);
			// Each of the six software voltage channels is written only if it is active. Channels
			// 0 to 2 feed Va1 to Va3, and channels 3 to 5 feed Vb1 to Vb3. For the phase-to-phase
			// faults L1L2, L2L3 and L3L1 the fault amplitude is VoltageLL, and for any other type
			// it is VoltageLN. Pre-fault always gets the fault fragment's Vnom.
			var ft = (FaultTypesx)bPoint.FaultType;
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active)
			{
				frame_Fault.Va1AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Va1AmplitudeDoub = frame_Fault.Vnom;
			}
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active)
			{
				frame_Fault.Va2AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Va2AmplitudeDoub = frame_Fault.Vnom;
			}
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active)
			{
				frame_Fault.Va3AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Va3AmplitudeDoub = frame_Fault.Vnom;
			}
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active)
			{
				frame_Fault.Vb1AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Vb1AmplitudeDoub = frame_Fault.Vnom;
			}
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active)
			{
				frame_Fault.Vb2AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Vb2AmplitudeDoub = frame_Fault.Vnom;
			}
			if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active)
			{
				frame_Fault.Vb3AmplitudeDoub = ft is FaultTypesx.L1L2 or FaultTypesx.L2L3 or FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
				frame_PreFault.Vb3AmplitudeDoub = frame_Fault.Vnom;
			}

			// An all-zero fault sub-fragment: every voltage and current amplitude is set to 0.
			frame_Fault_Fix.Va1_Amplitude.Value = 0;
			frame_Fault_Fix.Va2_Amplitude.Value = 0;
			frame_Fault_Fix.Va3_Amplitude.Value = 0;
			frame_Fault_Fix.Vb1_Amplitude.Value = 0;
			frame_Fault_Fix.Vb2_Amplitude.Value = 0;
			frame_Fault_Fix.Vb3_Amplitude.Value = 0;
			frame_Fault_Fix.Ia1_Amplitude.Value = 0;
			frame_Fault_Fix.Ia2_Amplitude.Value = 0;
			frame_Fault_Fix.Ia3_Amplitude.Value = 0;
			frame_Fault_Fix.Ib1_Amplitude.Value = 0;
			frame_Fault_Fix.Ib2_Amplitude.Value = 0;
			frame_Fault_Fix.Ib3_Amplitude.Value = 0;
			// SetMinMAxOfContet is called after the values change.
			frame_PostFault_Line.SetToZero_Amplitude_Phase_Frequency_Channels();
			frame_PostFault_Line.SetMinMAxOfContet();
			// The clone carries the fault fragment's output mode and fault type, so load currents
			// come out in the same form without touching the fault fragment. Idiff is 0, so only
			// bias current flows.
			var loadFrag = (_BaseFrag)frame_Fault.Clone();
			loadFrag.Idiff.Value = 0;
			// In fixed mode ILoadAmplitude is the bias current itself. Otherwise it scales the
			// fault bias: for example, 0.5 with a fault IBias of 2 gives a load bias of 1.0.
			if (PreFaultCurrentAmplitudeIsFixedCurrent)
				loadFrag.IBias.Value = ILoadAmplitude.Value;
			else
				loadFrag.IBias.Value = ILoadAmplitude.Value * frame_Fault.IBias.Value;
			loadFrag.UpdateValue();
			// The pre-fault currents copy the clone's amplitudes, and each phase is shifted by
			// ILoadAngle. For example, a clone phase of -120 with ILoadAngle 30 gives -90, before
			// the inception angle is added.
			frame_PreFault.Ia1AmplitudeDoub = loadFrag.Ia1AmplitudeDoub;
			frame_PreFault.Ia1PhaseDoub = loadFrag.Ia1PhaseDoub + ILoadAngle.Value;
			frame_PreFault.Ia2AmplitudeDoub = loadFrag.Ia2AmplitudeDoub;
			frame_PreFault.Ia2PhaseDoub = loadFrag.Ia2PhaseDoub + ILoadAngle.Value;
			frame_PreFault.Ia3AmplitudeDoub = loadFrag.Ia3AmplitudeDoub;
			frame_PreFault.Ia3PhaseDoub = loadFrag.Ia3PhaseDoub + ILoadAngle.Value;
			frame_PreFault.Ib1AmplitudeDoub = loadFrag.Ib1AmplitudeDoub;
			frame_PreFault.Ib1PhaseDoub = loadFrag.Ib1PhaseDoub + ILoadAngle.Value;
			frame_PreFault.Ib2AmplitudeDoub = loadFrag.Ib2AmplitudeDoub;
			frame_PreFault.Ib2PhaseDoub = loadFrag.Ib2PhaseDoub + ILoadAngle.Value;
			frame_PreFault.Ib3AmplitudeDoub = loadFrag.Ib3AmplitudeDoub;
			frame_PreFault.Ib3PhaseDoub = loadFrag.Ib3PhaseDoub + ILoadAngle.Value;
			// The clone is disposed once its values have been copied.
			loadFrag.Dispose();
			// Post-fault carries no current: all six current amplitudes and phases are set to 0.
			frame_PostFault.Ia1AmplitudeDoub = 0;
			frame_PostFault.Ia1PhaseDoub = 0;
			frame_PostFault.Ia2AmplitudeDoub = 0;
			frame_PostFault.Ia2PhaseDoub = 0;
			frame_PostFault.Ia3AmplitudeDoub = 0;
			frame_PostFault.Ia3PhaseDoub = 0;
			frame_PostFault.Ib1AmplitudeDoub = 0;
			frame_PostFault.Ib1PhaseDoub = 0;
			frame_PostFault.Ib2AmplitudeDoub = 0;
			frame_PostFault.Ib2PhaseDoub = 0;
			frame_PostFault.Ib3AmplitudeDoub = 0;
			frame_PostFault.Ib3PhaseDoub = 0;

			// Ranges are refreshed after both frames have their final values.
			frame_PreFault.SetMinMAxOfContet();
			frame_PostFault.SetMinMAxOfContet();
			// Adds FaultInceptionAngle to the Va, Ia and Ib phases of frames 0 to 2 and wraps each
			// result with AngleFullSimplify. Vb phases are not shifted here. For example, Va2 at
			// -120 with an angle of 30 becomes -90.
			for (var i = 0; i < 3; i++)
			{
				test.FrameList[i].FragMain.Va1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va1_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Va2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va2_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Va3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va3_Phase.Value + FaultInceptionAngle.Value);

				test.FrameList[i].FragMain.Ia1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia1_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Ia2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia2_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Ia3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia3_Phase.Value + FaultInceptionAngle.Value);

				test.FrameList[i].FragMain.Ib1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib1_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Ib2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib2_Phase.Value + FaultInceptionAngle.Value);
				test.FrameList[i].FragMain.Ib3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib3_Phase.Value + FaultInceptionAngle.Value);
			}

			// The pre-fault ramp is calculated from the already rotated phases.
			CalculateRampInPrefault(test);

			// TestInfo is loaded from the finished test, so its error flags refer to these values.
			bPoint.TestInfo.Load(test, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
		}

		public override void OnRioChangeWhenTestIsClear()
		{
			base.OnRioChangeWhenTestIsClear();
		}


		#endregion

		#region Functions for Near
		/// <summary>
		/// Rebuilds the near test for the cursor and does nothing when TestNear is null. A
		/// stability cursor is calculated from MagneticStability, and any other test type from
		/// MagneticCursor itself.
		/// </summary>
		public override void UpdateTestNear()
		{
			if (TestNear is null)
				return;

			if (MagneticCursor.TestType != TestTypes.Stability)
				CalcShotPointValues(TestNear, MagneticCursor);
			else
				CalcStabilityPointValues(TestNear, MagneticStability);
			FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
			var stateContent = MagneticCursor.StateContent;
			// Error text from the test and from FinalTestInfo is appended to the cursor's state
			// text after " : ". With no error, an empty string is appended.
			stateContent.SText += (TestNear.HaveError || FinalTestInfo.HaveError ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "");


			// FrameList[1]'s main fragment supplies the per-phase restraint and differential
			// currents for the two extra markers.
			var fB_PostFault_Line = TestNear.FrameList[1].FragMain;
			// Both extra markers are shown only when the fault type is below 3 and
			// CharacteristicViewData.ShowOtherPoint is set.
			MagneticCursor.LineItemB.IsVisible = MagneticCursor.FaultType < 3 && CharacteristicViewData.ShowOtherPoint;
			MagneticCursor.LineItemC.IsVisible = MagneticCursor.FaultType < 3 && CharacteristicViewData.ShowOtherPoint;
			// For L1E, L2E and L3E the markers go to the two phases the fault type does not name.
			// For example, L2E uses phases A and C. Any other type leaves the marker points as
			// they were.
			switch ((DifferentialFaultTypes)MagneticCursor.FaultType)
			{
				case DifferentialFaultTypes.L1E:
					MagneticCursor.LineItemB.Points[0].X = fB_PostFault_Line.IRest_B_LN;
					MagneticCursor.LineItemB.Points[0].Y = fB_PostFault_Line.IDiff_B_LN;

					MagneticCursor.LineItemC.Points[0].X = fB_PostFault_Line.IRest_C_LN;
					MagneticCursor.LineItemC.Points[0].Y = fB_PostFault_Line.IDiff_C_LN;

					break;
				case DifferentialFaultTypes.L2E:
					MagneticCursor.LineItemB.Points[0].X = fB_PostFault_Line.IRest_A_LN;
					MagneticCursor.LineItemB.Points[0].Y = fB_PostFault_Line.IDiff_A_LN;

					MagneticCursor.LineItemC.Points[0].X = fB_PostFault_Line.IRest_C_LN;
					MagneticCursor.LineItemC.Points[0].Y = fB_PostFault_Line.IDiff_C_LN;

					break;
				case DifferentialFaultTypes.L3E:
					MagneticCursor.LineItemB.Points[0].X = fB_PostFault_Line.IRest_A_LN;
					MagneticCursor.LineItemB.Points[0].Y = fB_PostFault_Line.IDiff_A_LN;

					MagneticCursor.LineItemC.Points[0].X = fB_PostFault_Line.IRest_B_LN;
					MagneticCursor.LineItemC.Points[0].Y = fB_PostFault_Line.IDiff_B_LN;

					break;
			}
		}

		/// <summary>
		/// Writes the active cursor position into FrameList[1]'s main fragment and then calls the
		/// base method. TestNear must be set, because it is read before anything else.
		/// </summary>
		public override void LoadMagneticCursorToFaultFrag()
		{
			var fB_PostFault_Line = TestNear.FrameList[1].FragMain;

			// For stability, the cursor first takes the stability point's position, so the
			// fragment gets that point.
			if (MagneticCursor.TestType == TestTypes.Stability)
			{
				MagneticCursor.Position.Y = MagneticStability.Position.Y;
				MagneticCursor.Position.X = MagneticStability.Position.X;
			}

			fB_PostFault_Line.Idiff.Value = MagneticCursor.Position.Y;
			fB_PostFault_Line.IBias.Value = MagneticCursor.Position.X;

			base.LoadMagneticCursorToFaultFrag();
		}
		#endregion

		#region Functions For Check Search Line
		/// <summary>
		/// Builds a fresh point from the given point's position, fault type and test type only.
		/// </summary>
		protected override BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
		{
			return new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting,
				tpe.Position, tpe.FaultType, tpe.TestType);
		}
		#endregion

		#region Functions For Check
		/// <summary>
		/// Adds a check test: a copy of the given line with ignore 0, the given fault type and the
		/// Check type. The copy is drawn with small gray circles, its values are calculated, and it
		/// is added to the graph and the check table.
		/// </summary>
		protected override void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
		{
			var dntle = tle as DifferentialNormalTestLineElement;
			var dntleCheck = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting,
				dntle.LineElement.StartPoint, dntle.LineElement.Angle, dntle.LineElement.Length, 0, faultType, TestTypes.Check);
			// Symbol size 2 is kept fixed, because DoChangeSizeScale is off.
			dntleCheck.LineElement.LineItem.Color = Color.Gray;
			dntleCheck.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
			dntleCheck.LineElement.LineItem.Symbol.Size = 2;
			dntleCheck.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
			this.CalcCheckLineValues(test, dntleCheck);
			dntleCheck.IsVisible = true;
			// The row goes to the table for the new line's FaultType, which it takes from the
			// faultType argument.
			var newRow = DtblCheck[dntleCheck.FaultType].NewRow();
			// An Out_Of_Range state shows the out-of-range image. Every other state shows not-tested
			// until the test has run.
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = dntleCheck.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.notTested;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(dntleCheck.State.GetDescription());
			newRow[CheckSearchStabilityTableColumnNames.colIdiff.ToString()] = dntleCheck.Idiff;
			newRow[CheckSearchStabilityTableColumnNames.colIbias.ToString()] = dntleCheck.Ibias;
			newRow[MutualCheckSearchTableColumns.colAngle.ToString()] = dntleCheck.Angle;
			newRow[MutualCheckSearchTableColumns.colLength.ToString()] = dntleCheck.Length;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = dntleCheck.UserComment;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = dntleCheck;

			// The curve is added to the view before its label is set and before the row is added.
			CharacteristicViewCurveListAddAndAntiAlias(dntleCheck.LineElement.LineItem);
			dntleCheck.LineElement.LineItem.Label.Text = dntleCheck.ToString();
			DtblCheck[dntleCheck.FaultType].Rows.Add(newRow);
		}

		public override void CalculateMagneticCheckLine()
		{
			CalculateMagneticCheckLineInRoom();
		}

		protected override void RefreshCheckDTBL()
		{
			RefreshDTBLCheck();
		}
		#endregion

		#region Functions For Search
		/// <summary>
		/// Same as AddCheckTest, except that the new line keeps the source line's Ignore value and
		/// uses the Search type. Its row also fills the Reach and Ignore columns.
		/// </summary>
		public override void AddSearchTest(_Test test, BaseTestLineElement tle, int faultType)
		{
			var dntle = tle as DifferentialNormalTestLineElement;
			var dntleSearch = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting,
				dntle.LineElement.StartPoint, dntle.LineElement.Angle, dntle.LineElement.Length,
				dntle.Ignore.Value, faultType, TestTypes.Search);
			dntleSearch.LineElement.LineItem.Color = Color.Gray;
			dntleSearch.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
			dntleSearch.LineElement.LineItem.Symbol.Size = 2;
			dntleSearch.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
			CalcSearchLineValues(test, dntleSearch);

			// The table is picked directly by the faultType argument.
			var newRow = DtblSearch[faultType].NewRow();
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = dntleSearch.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.notTested;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(dntleSearch.State.GetDescription());
			newRow[CheckSearchStabilityTableColumnNames.colIdiff.ToString()] = dntleSearch.Idiff;
			newRow[CheckSearchStabilityTableColumnNames.colIbias.ToString()] = dntleSearch.Ibias;
			newRow[MutualCheckSearchTableColumns.colAngle.ToString()] = dntleSearch.Angle;
			newRow[MutualCheckSearchTableColumns.colLength.ToString()] = dntleSearch.Length;
			newRow[MutualCheckSearchTableColumns.colReach.ToString()] = dntleSearch.Reach;
			newRow[MutualCheckSearchTableColumns.colIgnore.ToString()] = dntleSearch.Ignore;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = dntleSearch.UserComment;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = dntleSearch;

			CharacteristicViewCurveListAddAndAntiAlias(dntleSearch.LineElement.LineItem);
			dntleSearch.LineElement.LineItem.Label.Text = dntleSearch.ToString();
			DtblSearch[faultType].Rows.Add(newRow);
		}

		/// <summary>
		/// Sets the expected output time window from the differential settings. Zone 1 uses the GG
		/// values and zone 0 the G values. Zone -1 sets all three to 1e16, and any other index
		/// leaves the times unchanged.
		/// </summary>
		public override void SetPointTimesByZoneIndex(BaseTestPointElement tpe)
		{
			if (tpe.ZoneIndex == 1)
			{
				tpe.OutputMinDouble = RioData.Differential.TMinGG;
				tpe.OutputMaxDouble = RioData.Differential.TMaxGG;
				tpe.OutputNomDouble = RioData.Differential.DiffBias.Diff.TDiffGG;
			}
			else if (tpe.ZoneIndex == 0)
			{
				tpe.OutputMinDouble = RioData.Differential.TMinG;
				tpe.OutputMaxDouble = RioData.Differential.TMaxG;
				tpe.OutputNomDouble = RioData.Differential.DiffBias.Diff.TDiffG;
			}
			else if (tpe.ZoneIndex == -1)
			{
				tpe.OutputMinDouble = 1e16;
				tpe.OutputMaxDouble = 1e16;
				tpe.OutputNomDouble = 1e16;
			}
		}

		public override void CalculateMagneticSearchLine()
		{
			CalculateMagneticSearchLineInRoom();
		}

		public override void RefreshSearchDTBL(bool onlyNotResult)
		{
			RefreshDTBLSearch(onlyNotResult);
		}
		#endregion

		#region Functions For Stability
		/// <summary>
		/// Errors from either the test or its info mark the point Out_Of_Range, and its time window
		/// becomes NaN. The measured ranges are then copied from the fault fragment's Idiff and
		/// IBias bounds.
		/// </summary>
		protected override void CalcStabilityPointValues(_Test test, BaseTestPointElement tpe)
		{
			// The point is first rebuilt through UpdateTest, so its TestInfo errors reflect this
			// test.
			var dnStability = tpe as DifferentialNormalStability;
			this.UpdateTest(test, dnStability);
			dnStability.State = test.HaveError || dnStability.TestInfo.HaveError ? TestState.Out_Of_Range : TestState.Unknown;
			if (dnStability.State == TestState.Out_Of_Range)
			{
				dnStability.OutputMinDouble = double.NaN;
				dnStability.OutputMaxDouble = double.NaN;
				dnStability.OutputNomDouble = double.NaN;
			}
			// CorrectLineItem is called after the state and times are final.
			dnStability.CorrectLineItem();
			var f2_fragFault = test.FrameList[1].FragMain;
			dnStability.IdiffMeasur.Min = f2_fragFault.Idiff.Min;
			dnStability.IdiffMeasur.Max = f2_fragFault.Idiff.Max;
			dnStability.IbiasMesure.Min = f2_fragFault.IBias.Min;
			dnStability.IbiasMesure.Max = f2_fragFault.IBias.Max;
		}

		/// <summary>
		/// Creates a stability point at tpe's position with the given fault type and calculates it.
		/// It then adds its curve to the view and a row to that fault type's stability table.
		/// </summary>
		public override void AddStabilityTest(_Test test, BaseTestPointElement tpe, int faultType)
		{
			var dnStability = new DifferentialNormalStability(XRioData, HardwareData, GlobalSetting,
				tpe.Position, faultType, TestTypes.Stability);
			CalcStabilityPointValues(test, dnStability);

			var newRow = DtblStability[faultType].NewRow();
			// Only the Unknown state shows not-tested. Every other state, including Out_Of_Range,
			// shows out-of-range.
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = dnStability.State == TestState.Unknown ? Resources.notTested : Resources.outOfRange;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = dnStability.StateContent;
			// The row holds the point's test current, actual output time and six phase currents,
			// followed by the measured Idiff and IBias ranges.
			newRow[StabilityTableColumnNames.colITest.ToString()] = dnStability.ITest;
			newRow[StabilityTableColumnNames.colTact.ToString()] = dnStability.OutputAct;
			newRow[StabilityTableColumnNames.colIa1.ToString()] = dnStability.Ia1;
			newRow[StabilityTableColumnNames.colIa2.ToString()] = dnStability.Ia2;
			newRow[StabilityTableColumnNames.colIa3.ToString()] = dnStability.Ia3;
			newRow[StabilityTableColumnNames.colIb1.ToString()] = dnStability.Ib1;
			newRow[StabilityTableColumnNames.colIb2.ToString()] = dnStability.Ib2;
			newRow[StabilityTableColumnNames.colIb3.ToString()] = dnStability.Ib3;
			newRow[ShotTableColumnNames.colIdiff.ToString()] = dnStability.IdiffMeasur;
			newRow[ShotTableColumnNames.colIbias.ToString()] = dnStability.IbiasMesure;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = dnStability.UserComment;
			newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = dnStability;

			// The curve is added to the view before the row is added.
			CharacteristicViewCurveListAddAndAntiAlias(dnStability.LineItem);
			DtblStability[faultType].Rows.Add(newRow);
		}
		#endregion
	}
}
