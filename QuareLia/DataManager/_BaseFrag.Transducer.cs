/*
 * Converts between a transducer test quantity and the three-phase voltages, currents and powers
 * that produce it, in the direction the caller names. TestValues solves amplitudes and angles from
 * InputValue_Transducer. GeneratorSetting_VI takes the set amplitudes and angles, for many fault
 * types first making amplitudes non-negative and wrapping angles, and for most fault types derives
 * InputValue_Transducer back from them. The Powers_* values spread a total or per-phase power
 * through Changed_Apparent, Changed_Active and Changed_Reactive. FaultType selects the formula,
 * and a phase count from the configured transducer decides whether all three phases or only the
 * one in testPhaseActive are written.
 */
using System;

namespace QuareLia.DataManager
{
	public partial class _BaseFrag
	{
		/// <summary>
		/// Runs one recalculation step for the change named by changedRefrences and returns
		/// nothing; every result goes into the amplitude and phase fields, the *Doub fields or
		/// InputValue_Transducer. For the fault types that handle powers, a first switch takes
		/// TestValues and GeneratorSetting_VI and a second takes the Powers_* values, so any single
		/// call goes through at most one of them. A change value that a fault type does not handle,
		/// or a fault type not listed, leaves every field unchanged.
		/// </summary>
		private void CalculateTransducer(TransducerMeterChangedRefrences changedRefrences)
		{
			// phaseCount shares the requested total between the phases: 1 only when a transducer is
			// configured and its function reports Phases 0, otherwise 3, including when no
			// transducer is configured.
			int phaseCount = (XRioData.XRio.Rio.Transducer == null || XRioData.XRio.Rio.Transducer.Function((Rio.TransducerFunctionTypes)FaultType).Phases != 0) ? 3 : 1;
			// Flags for the phases this call writes. With three phases all three are true; with
			// one, only the phase equal to testPhaseActive is. In single-phase mode, if
			// testPhaseActive is none of L1, L2 or L3, all three are false and every per-phase
			// block below changes nothing. VV_PHASE and II_PHASE later set a second flag to true.
			bool TransducerL1 = phaseCount == 3 || testPhaseActive == TestPhaseActives.L1;
			bool TransducerL2 = phaseCount == 3 || testPhaseActive == TestPhaseActives.L2;
			bool TransducerL3 = phaseCount == 3 || testPhaseActive == TestPhaseActives.L3;
			// The same FaultType integer that was cast to Rio.TransducerFunctionTypes above is
			// read here as TransducerFaultTypes, so one number selects an entry in both enums. A
			// value that matches no case leaves the switch with no field changed.
			switch ((TransducerFaultTypes)FaultType)
			{
			case TransducerFaultTypes.ACT_PWR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					// referencesVariable chooses what is solved. Current holds each active phase's
					// voltage at the nominal line-to-neutral value and solves the current. Voltage
					// holds the current at nominal and solves the voltage. Any other value leaves
					// the fields unchanged.
					switch (referencesVariable)
					{
					case TransducerReferencesVariable.Current:
						if (TransducerL1)
						{
							// The voltage and both angles of this phase are set before the current
							// is solved, so the cosine term uses only these fixed angles and not
							// angles left from an earlier call.
							Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va1PhaseDoub = 0.0;
							Ia1PhaseDoub = 0.0;
							// The requested total is shared equally: per-phase P = input / phaseCount,
							// and I = P / (V·cos φ). Voltage and current angles are equal here, so
							// cos 0 = 1. Example: 300 W over 3 phases at 57.74 V gives 100 / 57.74
							// = 1.732 A. A zero voltage amplitude gives an infinite or NaN double;
							// it does not throw.
							Ia1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va1_Amplitude.Value / Math.Cos((Va1PhaseDoub - Ia1PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL2)
						{
							Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							// L2 takes −120° for both voltage and current, so its angle difference
							// is also 0° and, with equal voltages, it receives the same current as
							// L1.
							Va2PhaseDoub = -120.0;
							Ia2PhaseDoub = -120.0;
							Ia2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va2_Amplitude.Value / Math.Cos((Va2PhaseDoub - Ia2PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL3)
						{
							Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va3PhaseDoub = 120.0;
							Ia3PhaseDoub = 120.0;
							Ia3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va3_Amplitude.Value / Math.Cos((Va3PhaseDoub - Ia3PhaseDoub) * Math.PI / 180.0);
						}
						break;
					case TransducerReferencesVariable.Voltage:
						if (TransducerL1)
						{
							Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia1PhaseDoub = 0.0;
							Va1PhaseDoub = 0.0;
							Va1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia1_Amplitude.Value / Math.Cos((Va1PhaseDoub - Ia1PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL2)
						{
							Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia2PhaseDoub = -120.0;
							Va2PhaseDoub = -120.0;
							Va2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia2_Amplitude.Value / Math.Cos((Va2PhaseDoub - Ia2PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL3)
						{
							Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia3PhaseDoub = 120.0;
							Va3PhaseDoub = 120.0;
							Va3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia3_Amplitude.Value / Math.Cos((Va3PhaseDoub - Ia3PhaseDoub) * Math.PI / 180.0);
						}
						break;
					}
					break;
				// Read-back path. On each active phase a negative current or voltage amplitude is
				// replaced by its magnitude; the current goes through Ia1_Amplitude.Value and the
				// voltage through Va1AmplitudeDoub. Example: −2 A becomes 2 A, and zero or
				// positive values are kept as they are.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					// After the amplitudes, each active phase's current angle and then its voltage
					// angle is passed through Arithmetic.Mathematics.Angle180, and the result is
					// written back to the same field.
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					// InputValue_Transducer is refreshed from real power. With three phases it
					// takes the total Sv_Real. Otherwise it takes the single active phase's value,
					// testing L1, then L2, then L3. Example: single-phase on L2 with S2_Real at
					// 150 gives 150. If no flag is true the chain ends at S3_Real.
					InputValue_Transducer.Value = ((phaseCount != 3) ? (TransducerL1 ? S1_Real.Value : (TransducerL2 ? S2_Real.Value : S3_Real.Value)) : Sv_Real.Value);
					break;
				}
				// Second switch: only the Powers_* values match here. Total cases spread the total
				// over the phases first. Per-phase cases recompute only that phase, and only if
				// its flag is set.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					// The total is divided by 3, not by phaseCount, so each phase gets a third
					// even in single-phase mode. Example: Sv_Amplitude at 300 VA puts 100 VA in
					// each of S1, S2 and S3.
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					// Before the per-phase recalculation, all three voltages are set to nominal
					// and the L2 and L3 angles are rebuilt from L1 as a balanced set, L2 = L1 −
					// 120° and L3 = L1 + 120°, separately for voltages and currents. Example: Va1
					// at 10° gives Va2 at −110° and Va3 at 130°. The sums are not wrapped, so L1
					// at 100° puts L3 at 220°.
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					// Changed_Apparent runs once per active phase, with the phase name as a
					// string. With one phase only that phase's call runs, even though all three
					// S*_Amplitude fields were set above.
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				// Per-phase change: only the named phase is recalculated, and nothing happens if
				// that phase is not active in this call.
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					// Same spreading as the apparent case, applied to real power: Sv_Real / 3 goes
					// into S1_Real, S2_Real and S3_Real, then Changed_Active runs for each active
					// phase.
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					// Reactive version: Sv_Image / 3 goes into the three S*_Image fields, then
					// Changed_Reactive runs for each active phase.
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// Reactive power. Per phase Q = V·I·sin(φV − φI). Each current is placed 90° behind
			// its voltage, so the sine term is 1 on every phase.
			case TransducerFaultTypes.REACT_PWR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					switch (referencesVariable)
					{
					case TransducerReferencesVariable.Current:
						if (TransducerL1)
						{
							Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va1PhaseDoub = 0.0;
							// With the voltage at 0° and the current at −90° the difference is
							// 90°, and sin 90° = 1, so the current reduces to Q / phaseCount / V.
							// Example: 300 var over 3 phases at 100 V gives 1 A.
							Ia1PhaseDoub = -90.0;
							Ia1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va1_Amplitude.Value / Math.Sin((Va1PhaseDoub - Ia1PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL2)
						{
							Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va2PhaseDoub = -120.0;
							// 150° is −210° shifted by a full turn. The difference −120° − 150° =
							// −270° still has a sine of 1, so L2 gets the same magnitude as L1.
							Ia2PhaseDoub = 150.0;
							Ia2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va2_Amplitude.Value / Math.Sin((Va2PhaseDoub - Ia2PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL3)
						{
							Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va3PhaseDoub = 120.0;
							// 120° − 30° = 90°, so the sine is 1 here as well.
							Ia3PhaseDoub = 30.0;
							Ia3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va3_Amplitude.Value / Math.Sin((Va3PhaseDoub - Ia3PhaseDoub) * Math.PI / 180.0);
						}
						break;
					// The voltage is solved from a nominal current as V = Q / phaseCount / (I·sin
					// φ), with the same angles as the Current branch. A zero current gives an
					// infinite or NaN voltage.
					case TransducerReferencesVariable.Voltage:
						if (TransducerL1)
						{
							Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia1PhaseDoub = -90.0;
							Va1PhaseDoub = 0.0;
							Va1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia1_Amplitude.Value / Math.Sin((Va1PhaseDoub - Ia1PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL2)
						{
							Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia2PhaseDoub = 150.0;
							Va2PhaseDoub = -120.0;
							Va2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia2_Amplitude.Value / Math.Sin((Va2PhaseDoub - Ia2PhaseDoub) * Math.PI / 180.0);
						}
						if (TransducerL3)
						{
							Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Ia3PhaseDoub = 30.0;
							Va3PhaseDoub = 120.0;
							Va3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia3_Amplitude.Value / Math.Sin((Va3PhaseDoub - Ia3PhaseDoub) * Math.PI / 180.0);
						}
						break;
					}
					break;
				// Same normalization as in ACT_PWR; only the read-back quantity differs.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					// Read-back uses reactive power: Sv_Image with three phases, otherwise the
					// active phase's S*_Image, tested L1, L2, L3.
					InputValue_Transducer.Value = ((phaseCount != 3) ? (TransducerL1 ? S1_Image.Value : (TransducerL2 ? S2_Image.Value : S3_Image.Value)) : Sv_Image.Value);
					break;
				}
				// Power spreading is the same as in the ACT_PWR case.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			case TransducerFaultTypes.APP_PWR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					switch (referencesVariable)
					{
					case TransducerReferencesVariable.Current:
						if (TransducerL1)
						{
							Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va1PhaseDoub = 0.0;
							Ia1PhaseDoub = -45.0;
							// Example: 300 VA over 3 phases at 100 V gives 1 A, whatever the
							// angle.
							Ia1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va1_Amplitude.Value;
						}
						if (TransducerL2)
						{
							Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va2PhaseDoub = -120.0;
							Ia2PhaseDoub = -165.0;
							Ia2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va2_Amplitude.Value;
						}
						if (TransducerL3)
						{
							Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
							Va3PhaseDoub = 120.0;
							Ia3PhaseDoub = 75.0;
							Ia3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Va3_Amplitude.Value;
						}
						break;
					// The voltage is solved as S / phaseCount / I, with the current at INom.
					// Example: 300 VA over 3 phases with 5 A gives 20 V.
					case TransducerReferencesVariable.Voltage:
						if (TransducerL1)
						{
							Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Va1PhaseDoub = 0.0;
							Ia1PhaseDoub = -45.0;
							Va1_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia1_Amplitude.Value;
						}
						if (TransducerL2)
						{
							Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Va2PhaseDoub = -120.0;
							Ia2PhaseDoub = -165.0;
							Va2_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia2_Amplitude.Value;
						}
						if (TransducerL3)
						{
							Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
							Va3PhaseDoub = 120.0;
							Ia3PhaseDoub = 75.0;
							Va3_Amplitude.Value = InputValue_Transducer.Value / phaseCount / Ia3_Amplitude.Value;
						}
						break;
					}
					break;
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					// Read-back uses apparent power: Sv_Amplitude with three phases, otherwise the
					// active phase's S*_Amplitude.
					InputValue_Transducer.Value = ((phaseCount != 3) ? (TransducerL1 ? S1_Amplitude.Value : (TransducerL2 ? S2_Amplitude.Value : S3_Amplitude.Value)) : Sv_Amplitude.Value);
					break;
				}
				// Power spreading is the same as in the ACT_PWR case.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// Frequency. Only TestValues does anything, and it only sets each active phase's
			// voltage to nominal. InputValue_Transducer is not read, and currents and angles keep
			// their values. GeneratorSetting_VI and every Powers_* value leave the fields
			// unchanged.
			case TransducerFaultTypes.FREQUENCY:
				if (changedRefrences == TransducerMeterChangedRefrences.TestValues)
				{
					if (TransducerL1)
					{
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
					if (TransducerL2)
					{
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
					if (TransducerL3)
					{
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
				}
				break;
			// AC current. The transducer value maps straight onto a current amplitude; TestValues
			// does not touch voltages or angles.
			case TransducerFaultTypes.AC_CURRENT:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						// The requested value is applied unchanged to each active phase. It is not
						// divided by phaseCount, because a current is not shared between phases.
						Ia1_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = InputValue_Transducer.Value;
					}
					break;
				// Each active phase overwrites InputValue_Transducer in turn, so with three phases
				// the L3 current is what remains. A negative amplitude sets that phase's current
				// angle to 180°, otherwise to 0°, and the amplitude itself is left negative.
				// Example: Ia1 at −2 A gives an InputValue of −2 and an Ia1 phase of 180°.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Ia1_Amplitude.Value;
						Ia1_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					if (TransducerL2)
					{
						InputValue_Transducer.Value = Ia2_Amplitude.Value;
						Ia2_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					if (TransducerL3)
					{
						InputValue_Transducer.Value = Ia3_Amplitude.Value;
						Ia3_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					break;
				}
				break;
			// AC voltage: the same direct mapping as AC_CURRENT, applied to the voltage
			// amplitudes.
			case TransducerFaultTypes.AC_VOLTAGE:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Va1_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL2)
					{
						Va2_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL3)
					{
						Va3_Amplitude.Value = InputValue_Transducer.Value;
					}
					break;
				// Read-back works as in AC_CURRENT: the last active phase's voltage remains, and a
				// negative amplitude sets its angle to 180°.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Va1_Amplitude.Value;
						Va1_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					if (TransducerL2)
					{
						InputValue_Transducer.Value = Va2_Amplitude.Value;
						Va2_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					if (TransducerL3)
					{
						InputValue_Transducer.Value = Va3_Amplitude.Value;
						Va3_Phase.Value = ((InputValue_Transducer.Value < 0.0) ? 180 : 0);
					}
					break;
				}
				break;
			// Power factor. TestValues fixes nominal amplitudes and the voltage angles, then
			// places each current at acos(power factor) from its voltage.
			case TransducerFaultTypes.PWR_FACTOR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va1PhaseDoub = 0.0;
					}
					if (TransducerL2)
					{
						Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va2PhaseDoub = -120.0;
					}
					if (TransducerL3)
					{
						Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va3PhaseDoub = 120.0;
					}
					// Cap adds the acos angle, putting the current ahead of its voltage. Ind
					// subtracts it. Example with 0.866: acos gives 30°, so Cap yields 30°, −90°
					// and 150°, and Ind yields −30°, −150° and 90° for L1, L2 and L3. An input
					// outside −1..1 makes Math.Acos return NaN. If SignPowerFactory is neither Cap
					// nor Ind, the current angles keep their previous values.
					if (TransducerL1 && SignPowerFactory == TransducerPowerFactorSigns.Cap)
					{
						// L1 leaves Va1PhaseDoub out of the sum. It was just set to 0, so the
						// result matches the L2 and L3 form.
						Ia1PhaseDoub = Arithmetic.Mathematics.Angle180(Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					if (TransducerL2 && SignPowerFactory == TransducerPowerFactorSigns.Cap)
					{
						// L2 and L3 are placed relative to their own voltage angles.
						Ia2PhaseDoub = Arithmetic.Mathematics.Angle180(Va2PhaseDoub + Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					if (TransducerL3 && SignPowerFactory == TransducerPowerFactorSigns.Cap)
					{
						Ia3PhaseDoub = Arithmetic.Mathematics.Angle180(Va3PhaseDoub + Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					if (TransducerL1 && SignPowerFactory == TransducerPowerFactorSigns.Ind)
					{
						// Ind subtracts the acos angle from the voltage angle, so the current
						// lags.
						Ia1PhaseDoub = Arithmetic.Mathematics.Angle180(Va1PhaseDoub - Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					if (TransducerL2 && SignPowerFactory == TransducerPowerFactorSigns.Ind)
					{
						Ia2PhaseDoub = Arithmetic.Mathematics.Angle180(Va2PhaseDoub - Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					if (TransducerL3 && SignPowerFactory == TransducerPowerFactorSigns.Ind)
					{
						Ia3PhaseDoub = Arithmetic.Mathematics.Angle180(Va3PhaseDoub - Math.Acos(InputValue_Transducer.Value) * 180.0 / Math.PI);
					}
					break;
				// Same normalization as in ACT_PWR, done before the power-factor read-back.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					// The read-back is the cosine of the L1 voltage-to-current angle difference,
					// taken after both angles are wrapped.
					InputValue_Transducer.Value = Math.Cos((Va1_Phase.Value - Ia1_Phase.Value) * Math.PI / 180.0);
					break;
				}
				// Power spreading is the same as in the ACT_PWR case.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// Load factor. Each current is placed behind its voltage by acos(1 − |input|).
			// Example: 0.5 gives acos 0.5 = 60°, putting the currents at −60°, −180° and 60° for
			// L1, L2 and L3. An input of 0 puts the current in phase, 1 gives a 90° lag, and
			// |input| above 2 makes Math.Acos return NaN. These angles are not passed through
			// Angle180.
			case TransducerFaultTypes.LF_TRDCR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va1PhaseDoub = 0.0;
						Ia1PhaseDoub = Va1PhaseDoub - Math.Acos(1.0 - Math.Abs(InputValue_Transducer.Value)) * 180.0 / Math.PI;
					}
					if (TransducerL2)
					{
						Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va2PhaseDoub = -120.0;
						Ia2PhaseDoub = Va2PhaseDoub - Math.Acos(1.0 - Math.Abs(InputValue_Transducer.Value)) * 180.0 / Math.PI;
					}
					if (TransducerL3)
					{
						Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va3PhaseDoub = 120.0;
						Ia3PhaseDoub = Va3PhaseDoub - Math.Acos(1.0 - Math.Abs(InputValue_Transducer.Value)) * 180.0 / Math.PI;
					}
					// A negative input mirrors each active phase's current about its voltage to a
					// leading angle. Example: -0.5 gives L1 +60°, L2 -60°, L3 180°. This step runs
					// after the per-phase blocks and overwrites their current angles.
					if (InputValue_Transducer.Value < 0.0)
					{
						Ia1PhaseDoub = TransducerL1 ? (2.0 * Va1PhaseDoub - Ia1PhaseDoub) : Ia1PhaseDoub;
						Ia2PhaseDoub = TransducerL2 ? (2.0 * Va2PhaseDoub - Ia2PhaseDoub) : Ia2PhaseDoub;
						Ia3PhaseDoub = TransducerL3 ? (2.0 * Va3PhaseDoub - Ia3PhaseDoub) : Ia3PhaseDoub;
					}
					break;
				// Only amplitudes and angles are normalized here; this fault type derives no
				// InputValue_Transducer from the generator settings.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					break;
				}
				// Power spreading is the same as in the ACT_PWR case.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// Voltage-to-voltage angle. The if/else chain picks one pair of phases: L1 with L2,
			// else L2 with L3, else L3 with L1. With three phases TransducerL1 is true, so only
			// the L1/L2 pair is used.
			case TransducerFaultTypes.VV_PHASE:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						// The input is written as L2's absolute voltage angle and Va1PhaseDoub is
						// not set here, so the measured difference Va2 − Va1 equals the input only
						// when L1 is at 0°.
						Va2PhaseDoub = InputValue_Transducer.Value;
						// Setting this flag lets the nominal-voltage step below also cover the
						// second phase of the pair in single-phase mode.
						TransducerL2 = true;
					}
					else if (TransducerL2)
					{
						Va3PhaseDoub = InputValue_Transducer.Value;
						TransducerL3 = true;
					}
					else if (TransducerL3)
					{
						Va1PhaseDoub = InputValue_Transducer.Value;
						TransducerL1 = true;
					}
					// Both phases of the pair, and any other phase already active, get the nominal
					// line-to-neutral voltage amplitude.
					if (TransducerL1)
					{
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
					if (TransducerL2)
					{
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
					if (TransducerL3)
					{
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					}
					break;
				// Read-back is the later phase's angle minus the earlier one, with no wrapping.
				// Example: Va2 at −120° and Va1 at 0° give −120, while Va3 at 120° and Va2 at
				// −120° give 240.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Va2_Phase.Value - Va1_Phase.Value;
						TransducerL2 = true;
					}
					else if (TransducerL2)
					{
						InputValue_Transducer.Value = Va3_Phase.Value - Va2_Phase.Value;
						TransducerL3 = true;
					}
					else if (TransducerL3)
					{
						InputValue_Transducer.Value = Va1_Phase.Value - Va3_Phase.Value;
						TransducerL1 = true;
					}
					break;
				}
				break;
			// Voltage-to-current angle. Amplitudes go to nominal and voltage angles are fixed;
			// each current is placed the input angle behind its voltage and then wrapped. Example:
			// an input of 30 gives currents at −30°, −150° and 90° for L1, L2 and L3.
			case TransducerFaultTypes.VI_PHASE:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va1PhaseDoub = 0.0;
						Ia1PhaseDoub = Arithmetic.Mathematics.Angle180(Va1PhaseDoub - InputValue_Transducer.Value);
					}
					if (TransducerL2)
					{
						Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va2PhaseDoub = -120.0;
						Ia2PhaseDoub = Arithmetic.Mathematics.Angle180(Va2PhaseDoub - InputValue_Transducer.Value);
					}
					if (TransducerL3)
					{
						Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va3PhaseDoub = 120.0;
						Ia3PhaseDoub = Arithmetic.Mathematics.Angle180(Va3PhaseDoub - InputValue_Transducer.Value);
					}
					break;
				// Normalization only; this fault type derives no InputValue_Transducer from the
				// generator settings.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					break;
				}
				// Power spreading is the same as in the ACT_PWR case.
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// Current-to-current angle, the current counterpart of VV_PHASE. No power switch
			// follows, so Powers_* values change nothing for this fault type.
			case TransducerFaultTypes.II_PHASE:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					// All three currents are set to nominal before any flag is checked, so in
					// single-phase mode the inactive phases change too.
					Ia1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
					Ia2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
					Ia3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.INom;
					// Same pair selection as VV_PHASE: the input becomes the absolute angle of the
					// next phase's current, and the earlier phase's current angle is not set.
					if (TransducerL1)
					{
						Ia2PhaseDoub = InputValue_Transducer.Value;
						TransducerL2 = true;
					}
					else if (TransducerL2)
					{
						Ia3PhaseDoub = InputValue_Transducer.Value;
						TransducerL3 = true;
					}
					else if (TransducerL3)
					{
						Ia1PhaseDoub = InputValue_Transducer.Value;
						TransducerL1 = true;
					}
					break;
				// Read-back is the later current angle minus the earlier one, unwrapped. Example:
				// Ia1 at 0° and Ia2 at −120° give −120.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Ia2_Phase.Value - Ia1_Phase.Value;
						TransducerL2 = true;
					}
					else if (TransducerL2)
					{
						InputValue_Transducer.Value = Ia3_Phase.Value - Ia2_Phase.Value;
						TransducerL3 = true;
					}
					else if (TransducerL3)
					{
						InputValue_Transducer.Value = Ia1_Phase.Value - Ia3_Phase.Value;
						TransducerL1 = true;
					}
					break;
				}
				break;
			// Signed average current. TestValues puts the full input on each active phase's
			// current, not divided by phaseCount. The current angle is made equal to its voltage
			// angle, and the voltage is set to nominal.
			case TransducerFaultTypes.I_AVG_SIGNED:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = InputValue_Transducer.Value;
						Ia1PhaseDoub = 0.0;
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va1PhaseDoub = 0.0;
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = InputValue_Transducer.Value;
						Ia2PhaseDoub = -120.0;
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va2PhaseDoub = -120.0;
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = InputValue_Transducer.Value;
						Ia3PhaseDoub = 120.0;
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Va3PhaseDoub = 120.0;
					}
					break;
				// Normalization as in ACT_PWR, which leaves every active current amplitude
				// non-negative before the signed average below.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = ((Ia1_Amplitude.Value < 0.0) ? (Ia1_Amplitude.Value * -1.0) : Ia1_Amplitude.Value);
						Va1AmplitudeDoub = ((Va1AmplitudeDoub < 0.0) ? (Va1AmplitudeDoub * -1.0) : Va1AmplitudeDoub);
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = ((Ia2_Amplitude.Value < 0.0) ? (Ia2_Amplitude.Value * -1.0) : Ia2_Amplitude.Value);
						Va2AmplitudeDoub = ((Va2AmplitudeDoub < 0.0) ? (Va2AmplitudeDoub * -1.0) : Va2AmplitudeDoub);
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = ((Ia3_Amplitude.Value < 0.0) ? (Ia3_Amplitude.Value * -1.0) : Ia3_Amplitude.Value);
						Va3AmplitudeDoub = ((Va3AmplitudeDoub < 0.0) ? (Va3AmplitudeDoub * -1.0) : Va3AmplitudeDoub);
					}
					if (TransducerL1)
					{
						Ia1_Phase.Value = Arithmetic.Mathematics.Angle180(Ia1_Phase.Value);
					}
					if (TransducerL2)
					{
						Ia2_Phase.Value = Arithmetic.Mathematics.Angle180(Ia2_Phase.Value);
					}
					if (TransducerL3)
					{
						Ia3_Phase.Value = Arithmetic.Mathematics.Angle180(Ia3_Phase.Value);
					}
					if (TransducerL1)
					{
						Va1_Phase.Value = Arithmetic.Mathematics.Angle180(Va1_Phase.Value);
					}
					if (TransducerL2)
					{
						Va2_Phase.Value = Arithmetic.Mathematics.Angle180(Va2_Phase.Value);
					}
					if (TransducerL3)
					{
						Va3_Phase.Value = Arithmetic.Mathematics.Angle180(Va3_Phase.Value);
					}
					// Each phase's current counts as negative when that phase's real power is
					// negative. The sum is divided by 3 whatever phaseCount is, and it uses all
					// three amplitudes, including those of inactive phases. Example: 1 A on each
					// phase with only S3_Real negative gives (1 + 1 − 1) / 3 ≈ 0.333.
					InputValue_Transducer.Value = ((((S1_Real.Value < 0.0) ? (-1.0 * Ia1_Amplitude.Value) : Ia1_Amplitude.Value) + ((S2_Real.Value < 0.0) ? (-1.0 * Ia2_Amplitude.Value) : Ia2_Amplitude.Value) + ((S3_Real.Value < 0.0) ? (-1.0 * Ia3_Amplitude.Value) : Ia3_Amplitude.Value)) / 3.0);
					break;
				}
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant:
					S1_Amplitude.Value = S2_Amplitude.Value = S3_Amplitude.Value = Sv_Amplitude.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					// This runs after the apparent-power recalculation of every active phase. The
					// per-phase apparent cases below make no such call.
					Calculate_InputValue_Signed_Average_Current();
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant:
					if (TransducerL1)
					{
						Changed_Apparent("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant:
					if (TransducerL2)
					{
						Changed_Apparent("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant:
					if (TransducerL3)
					{
						Changed_Apparent("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Active:
					S1_Real.Value = S2_Real.Value = S3_Real.Value = Sv_Real.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					// As in the apparent case, this runs after the active-power recalculation of
					// all active phases; the per-phase cases do not call it.
					Calculate_InputValue_Signed_Average_Current();
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Changed_Active("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Changed_Active("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Changed_Active("L3");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive:
					S1_Image.Value = S2_Image.Value = S3_Image.Value = Sv_Image.Value / 3.0;
					Va1AmplitudeDoub = Va2AmplitudeDoub = Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
					Va2PhaseDoub = Va1PhaseDoub - 120.0;
					Va3PhaseDoub = Va1PhaseDoub + 120.0;
					Ia2PhaseDoub = Ia1PhaseDoub - 120.0;
					Ia3PhaseDoub = Ia1PhaseDoub + 120.0;
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					// Runs after the reactive recalculation; the per-phase reactive cases below do
					// not call it.
					Calculate_InputValue_Signed_Average_Current();
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive:
					if (TransducerL1)
					{
						Changed_Reactive("L1");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive:
					if (TransducerL2)
					{
						Changed_Reactive("L2");
					}
					break;
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive:
					if (TransducerL3)
					{
						Changed_Reactive("L3");
					}
					break;
				}
				break;
			// DC current. Unlike AC_CURRENT, no angle is set in either direction.
			case TransducerFaultTypes.DC_CURRENT:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = InputValue_Transducer.Value;
					}
					break;
				// Each active phase overwrites the value, so with three phases the L3 current is
				// what remains.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Ia1_Amplitude.Value;
					}
					if (TransducerL2)
					{
						InputValue_Transducer.Value = Ia2_Amplitude.Value;
					}
					if (TransducerL3)
					{
						InputValue_Transducer.Value = Ia3_Amplitude.Value;
					}
					break;
				}
				break;
			// DC voltage: the same mapping as DC_CURRENT, applied to the voltage amplitudes.
			case TransducerFaultTypes.DC_VOLTAGE:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Va1_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL2)
					{
						Va2_Amplitude.Value = InputValue_Transducer.Value;
					}
					if (TransducerL3)
					{
						Va3_Amplitude.Value = InputValue_Transducer.Value;
					}
					break;
				// The last active phase wins, which is L3 when all three are active.
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Va1_Amplitude.Value;
					}
					if (TransducerL2)
					{
						InputValue_Transducer.Value = Va2_Amplitude.Value;
					}
					if (TransducerL3)
					{
						InputValue_Transducer.Value = Va3_Amplitude.Value;
					}
					break;
				}
				break;
			// DC power. Only TestValues, GeneratorSetting_VI and the three per-phase active-power
			// values are handled; totals, apparent values and reactive values change nothing.
			case TransducerFaultTypes.DC_PWR:
				switch (changedRefrences)
				{
				case TransducerMeterChangedRefrences.TestValues:
					if (TransducerL1)
					{
						Va1AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						// DC power is not split by phaseCount. Each active phase gets the full requested
						// power, so I = P / V.
						Ia1_Amplitude.Value = InputValue_Transducer.Value / Va1_Amplitude.Value;
					}
					if (TransducerL2)
					{
						Va2AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Ia2_Amplitude.Value = InputValue_Transducer.Value / Va2_Amplitude.Value;
					}
					if (TransducerL3)
					{
						Va3AmplitudeDoub = XRioData.XRio.Rio.Device.NominalValues.VNomLN;
						Ia3_Amplitude.Value = InputValue_Transducer.Value / Va3_Amplitude.Value;
					}
					break;
				case TransducerMeterChangedRefrences.GeneratorSetting_VI:
					if (TransducerL1)
					{
						InputValue_Transducer.Value = Va1_Amplitude.Value * Ia1_Amplitude.Value;
					}
					if (TransducerL2)
					{
						InputValue_Transducer.Value = Va2_Amplitude.Value * Ia2_Amplitude.Value;
					}
					if (TransducerL3)
					{
						InputValue_Transducer.Value = Va3_Amplitude.Value * Ia3_Amplitude.Value;
					}
					break;
				// A per-phase real-power change sets that phase's current to P / V. Example:
				// S1_Real at 50 with Va1 at 100 V gives 0.5 A. InputValue_Transducer takes S1_Real
				// even when L1 is not active.
				case TransducerMeterChangedRefrences.Powers_PhaseL1_Active:
					if (TransducerL1)
					{
						Ia1_Amplitude.Value = S1_Real.Value / Va1_Amplitude.Value;
					}
					InputValue_Transducer.Value = S1_Real.Value;
					break;
				// Same as the L1 case for L2: the current is S2_Real / Va2, and
				// InputValue_Transducer takes S2_Real whatever the L2 flag is.
				case TransducerMeterChangedRefrences.Powers_PhaseL2_Active:
					if (TransducerL2)
					{
						Ia2_Amplitude.Value = S2_Real.Value / Va2_Amplitude.Value;
					}
					InputValue_Transducer.Value = S2_Real.Value;
					break;
				// Same for L3, using S3_Real and Va3.
				case TransducerMeterChangedRefrences.Powers_PhaseL3_Active:
					if (TransducerL3)
					{
						Ia3_Amplitude.Value = S3_Real.Value / Va3_Amplitude.Value;
					}
					InputValue_Transducer.Value = S3_Real.Value;
					break;
				}
				break;
			// Line-to-line voltage. Any change value other than TestValues leaves at once with no
			// field changed.
			case TransducerFaultTypes.LL_VOLTAGE:
				if (changedRefrences != TransducerMeterChangedRefrences.TestValues)
				{
					break;
				}
				// Angles are written only for active phases. Each amplitude line below sits
				// outside the flag checks, so all three voltage amplitudes are set on every
				// TestValues call.
				if (TransducerL1)
				{
					Va1PhaseDoub = 0.0;
				}
				// The line-to-line input becomes a line-to-neutral amplitude by division by
				// Constants.Sqrt3. Example: 100 V gives 57.74 V if the constant holds √3.
				Va1_Amplitude.Value = InputValue_Transducer.Value / Constants.Sqrt3;
				if (TransducerL2)
				{
					Va2PhaseDoub = -120.0;
				}
				Va2_Amplitude.Value = InputValue_Transducer.Value / Constants.Sqrt3;
				if (TransducerL3)
				{
					Va3PhaseDoub = 120.0;
				}
				Va3_Amplitude.Value = InputValue_Transducer.Value / Constants.Sqrt3;
				break;
			}
		}
	}
}
