/*
 * Builds the harmonic-restraint differential test data: shot and check rows in per-fault-type
 * tables, the chart's x extent, and the output values of a test's frames. A shot or check element
 * is rebuilt with clones of the caller's harmonic percent and angle, then computed, then stored as
 * the row's colObject, which UpdateAllPointAndCurve later reads back. UpdateTest first recomputes
 * the curves and then fills the frames in order: fault Idiff, harmonic fragment, frequencies,
 * voltages, prefault and load currents, and last a phase shift of every fragment. The magnetic
 * cursor shares this flow through UpdateTestNear and LoadMagneticCursorToFaultFrag.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System.Linq;
using ZedGraph;
namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController
    {
        #region ShotTest
        /// <summary>
        /// Builds a new shot point from tpe's position and test type but with the given faultType,
        /// computes it and inserts its row at index in DtblShot[faultType]. tpe must be a
        /// DifferentialHarmonicTestPointElement, because the as cast gives null otherwise and the
        /// Clone calls would then throw.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            DifferentialHarmonicTestPointElement newTPE = tpe as DifferentialHarmonicTestPointElement;
            DifferentialHarmonicTestPointElement insertTPE = new DifferentialHarmonicTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, tpe.TestType);
            // The constructor's own angle and percent objects are disposed before being replaced,
            // so the new point holds clones of the source point's harmonic settings rather than
            // its defaults.
            insertTPE.IxfIdiffAngle?.Dispose();
            insertTPE.IxfIdiffAngle = newTPE.IxfIdiffAngle.Clone();
            insertTPE.IxfIdiffPercent?.Dispose();
            insertTPE.IxfIdiffPercent = newTPE.IxfIdiffPercent.Clone();
            // The row is filled only after this call, so Idiff, IxfIdiff, the nominal and actual
            // outputs, the deviations and the limits come from the computed point.
            CalcShotPointValues(test, insertTPE);//calc property of tpe
            // IxfIdiff is marked read only after it has been computed.
            insertTPE.IxfIdiff.ReadOnly = true;
            System.Data.DataRow row = DtblShot[faultType].NewRow();
            // Only the Not_Tested state gets the notTested image; every other state gets the
            // outOfRange image.
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] =
                insertTPE.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = insertTPE.StateContent;
            row[ShotTableColumnNames.colIdiff.ToString()] = insertTPE.Idiff;
            row[ShotTableColumnNames.colIxfIdiff.ToString()] = insertTPE.IxfIdiff;
            row[ShotTableColumnNames.colIxfIdiffPercent.ToString()] = insertTPE.IxfIdiffPercent;
            row[ShotTableColumnNames.colIxfIdiffAngle.ToString()] = insertTPE.IxfIdiffAngle;
            row[MutualShotTableColumns.colTNom.ToString()] = insertTPE.OutputNom;
            row[MutualShotTableColumns.colTAct.ToString()] = insertTPE.OutputAct;
            row[MutualShotTableColumns.colDev.ToString()] = insertTPE.Dev;
            row[MutualShotTableColumns.colDev_Sec.ToString()] = insertTPE.Dev_Sec;
            row[MutualShotTableColumns.colTMin.ToString()] = insertTPE.OutputMin;
            row[MutualShotTableColumns.colTMax.ToString()] = insertTPE.OutputMax;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = insertTPE.UserComment;
            // The point object is stored in the row so that later passes, such as
            // UpdateAllPointAndCurve, can read it back from colObject.
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = insertTPE;
            // The point's curve is added to the characteristic view before the magnetic cursor
            // data is set from it.
            CharacteristicViewCurveListAddAndAntiAlias(insertTPE.LineItem);
            insertTPE.LineItem.Symbol = insertTPE.LineItem.Symbol;//Recalc Zed
            SetMagneticCursorExtraData(insertTPE);
            // InsertAt places the row at the caller's position instead of appending it, so the
            // table order follows index.
            DtblShot[faultType].Rows.InsertAt(row, index);
        }
        #endregion ShotTest
        #region UpdateAllPointAndCurve
        /// <summary>
        /// Finds the largest x used by the chart and regenerates the harmonic and system curves up
        /// to it. For every fault type it takes the X of each shot point and the start and end X of
        /// each check and search line. It then adds the magnetic cursor, both ends of the magnetic
        /// check line and, when ConsiderImpedance is true, ImpXmax. Example: a shot at X=2, a check
        /// line from 1 to 3, a cursor at 0.5 and ImpXmax 4 give MaxX 4.
        /// </summary>
        public override void UpdateAllPointAndCurve(bool ConsiderImpedance = true)
        {
            // Clearing first keeps values from an earlier call from raising MaxX.
            AllPoints.Clear();
            for (var faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                for (int i = 0; i < DtblShot[faultType].Rows.Count; i++)
                {
                    // Each row's colObject must hold a BaseTestPointElement. The as cast gives
                    // null otherwise, and reading Position would then throw.
                    var tpe = DtblShot[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                    AllPoints.Add(tpe.Position.X);
                }
                for (int i = 0; i < DtblCheck[faultType].Rows.Count; i++)
                {
                    var dele = (BaseTestLineElement)DtblCheck[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AllPoints.Add(dele.LineElement.StartPoint.X);
                    AllPoints.Add(dele.LineElement.EndPoint.X);
                }
                for (int i = 0; i < DtblSearch[faultType].Rows.Count; i++)
                {
                    var dele = (BaseTestLineElement)DtblSearch[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AllPoints.Add(dele.LineElement.StartPoint.X);
                    AllPoints.Add(dele.LineElement.EndPoint.X);
                }
            }
            AllPoints.Add(MagneticCursor.Position.X);
            AllPoints.Add(MagneticCheckLine.LineElement.StartPoint.X);
            AllPoints.Add(MagneticCheckLine.LineElement.EndPoint.X);
            if (ConsiderImpedance)
                AllPoints.Add(CharacteristicViewData.ImpXmax);
            // After sorting in ascending order, Last is the largest value.
            AllPoints.Sort();
            if (AllPoints.Count > 0)
                MaxX = AllPoints.Last();
            else
                MaxX = 0;
            // MaxX is passed by ref, so the harmonic generator may change it, and the system
            // graphic uses whatever value it leaves. HarmonicIndex + 2 is the same multiplier that
            // UpdateTest applies to the harmonic fragment's frequency and phases.
            RioData.Differential.GenerateHarmonicGraphics(HarmonicIndex + 2, MainHarmonicLineItem, LowBandToleranceHarmonicLineItem, UpBandToleranceHarmonicLineItem, ref MaxX);
            RioData.Differential.GenerateSystemGraphic(IdiffGLineItem, IdiffGGLineItem, SlopeLineItem, MaxX);
        }
        #endregion UpdateAllPointAndCurve

        #region Update
        /// <summary>
        /// Fills the test's three frames from the point bPoint. Frame 0 is the prefault, frame 1
        /// the fault and frame 2 the load frame, as the local names use them. Fragments are taken
        /// by fixed index, so the fault frame needs at least three fragments.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            // Frame 0 is switched to Normal before any of its values are written.
            if (test.FrameList[0].Type != FrameType.Normal)
                test.FrameList[0].ChangeType(FrameType.Normal);
            // The curves and MaxX are refreshed first, with impedance considered, before the
            // frames are filled.
            UpdateAllPointAndCurve();
            DifferentialHarmonicTestPointElement tpe = bPoint as DifferentialHarmonicTestPointElement;
            var frag_Pre_BasicMain = test.FrameList[0].FragMain;
            var frag_Load_BasicMain = test.FrameList[2].FragMain;
            var frag_Fault_BasicMain = test.FrameList[1].FragMain;
            var frag_Fault_Basic_Main_Harmo = test.FrameList[1].FragList[1];
            var frag_Fault_Basic_Main_Rest = test.FrameList[1].FragList[2];



            // Fault types L1E, L2E and L3E scale the point's Y by CoeficientForSinglePhaseFactor,
            // and all others by CoeficientForThirdPhaseFactor. Example: Y=2 with a factor of 1.5
            // gives a fault Idiff of 3.
            FaultTypesx faultType = (FaultTypesx)tpe.FaultType;

            //Fault Frame
            if (faultType == FaultTypesx.L1E || faultType == FaultTypesx.L2E || faultType == FaultTypesx.L3E)
                frag_Fault_BasicMain.Idiff.Value = bPoint.Position.Y * CoeficientForSinglePhaseFactor.Value;
            else
                frag_Fault_BasicMain.Idiff.Value = bPoint.Position.Y * CoeficientForThirdPhaseFactor.Value;

            // The fault fragment must be in Differential output mode with the harmonic flag set. It is
            // only reassigned when different, which avoids needless change work.
            if (frag_Fault_BasicMain.AnalogeOutputMode != AnalogOutputModes.Differential || !frag_Fault_BasicMain.IsHarmonic)
            {
                frag_Fault_BasicMain.AnalogeOutputMode = AnalogOutputModes.Differential;
                frag_Fault_BasicMain.IsHarmonic = true;
            }
            // This runs before the harmonic fragment reads this fragment's channel amplitudes and
            // phases, so those reads see values based on the new Idiff and mode.
            frag_Fault_BasicMain.UpdateValue();
            CalculateMaxFaultTime(test, bPoint);
            //Harmonic
            frag_Fault_Basic_Main_Harmo.Va1_Phase.Value = 0;
            // The harmonic fragment's voltage phases are fixed at 0, -120 and 120 degrees for both
            // voltage groups.
            frag_Fault_Basic_Main_Harmo.Va2_Phase.Value = -120;
            frag_Fault_Basic_Main_Harmo.Va3_Phase.Value = 120;
            frag_Fault_Basic_Main_Harmo.Vb1_Phase.Value = 0;
            frag_Fault_Basic_Main_Harmo.Vb2_Phase.Value = -120;
            frag_Fault_Basic_Main_Harmo.Vb3_Phase.Value = 120;
            // Each harmonic current is the fault current times IxfIdiffPercent/100. Its phase is
            // IxfIdiffAngle plus (HarmonicIndex+2) times the fault phase, minus 180. Example: a
            // fault Ia1 of 2 A at 30°, 15 percent, angle 0 and HarmonicIndex 0 give 0.3 A at
            // 2·30−180 = −120°.
            frag_Fault_Basic_Main_Harmo.Ia1AmplitudeDoub = frag_Fault_BasicMain.Ia1AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ia1PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ia1PhaseDoub - 180;
            frag_Fault_Basic_Main_Harmo.Ia2AmplitudeDoub = frag_Fault_BasicMain.Ia2AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ia2PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ia2PhaseDoub - 180;
            frag_Fault_Basic_Main_Harmo.Ia3AmplitudeDoub = frag_Fault_BasicMain.Ia3AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ia3PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ia3PhaseDoub - 180;
            frag_Fault_Basic_Main_Harmo.Ib1AmplitudeDoub = frag_Fault_BasicMain.Ib1AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ib1PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ib1PhaseDoub - 180;
            frag_Fault_Basic_Main_Harmo.Ib2AmplitudeDoub = frag_Fault_BasicMain.Ib2AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ib2PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ib2PhaseDoub - 180;
            frag_Fault_Basic_Main_Harmo.Ib3AmplitudeDoub = frag_Fault_BasicMain.Ib3AmplitudeDoub * tpe.IxfIdiffPercent.Value / 100;
            frag_Fault_Basic_Main_Harmo.Ib3PhaseDoub = tpe.IxfIdiffAngle.Value + (HarmonicIndex + 2) * frag_Fault_BasicMain.Ib3PhaseDoub - 180;
            // FaultType 0 keeps only channel 1 of each current group, 1 keeps only channel 2 and 2
            // keeps only channel 3. Any other value leaves all three harmonic channels as
            // computed.
            if (tpe.FaultType == 0)
            {
                frag_Fault_Basic_Main_Harmo.Ia2AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ia3AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib2AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib3AmplitudeDoub = 0;
            }
            if (tpe.FaultType == 1)
            {
                frag_Fault_Basic_Main_Harmo.Ia1AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ia3AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib1AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib3AmplitudeDoub = 0;
            }
            if (tpe.FaultType == 2)
            {
                frag_Fault_Basic_Main_Harmo.Ia1AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ia2AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib1AmplitudeDoub = 0;
                frag_Fault_Basic_Main_Harmo.Ib2AmplitudeDoub = 0;
            }
            // The prefault, fault and load fragments get the nominal frequency.
            SetFerquencyAndAmplitudeToNominalValue(frag_Pre_BasicMain, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(frag_Fault_BasicMain, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(frag_Load_BasicMain, RioData.Device.NominalValues.FNom);//Calc
            // The harmonic frequency is read after the fault fragment was set to FNom, then
            // multiplied by HarmonicIndex+2. With a 50 Hz base and HarmonicIndex 0 this gives 100
            // Hz.
            SetFerquencyAndAmplitudeToNominalValue(frag_Fault_Basic_Main_Harmo, (HarmonicIndex + 2) * frag_Fault_BasicMain.Ia2FrequencyDoub);


            //Load Frame
            //1-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active)
            {
                // This applies to each of the six voltage channels, and only when that software
                // channel is active. L1L2, L2L3 and L3L1 faults use VoltageLL and all other fault
                // types use VoltageLN. The prefault amplitude is the fault fragment's Vnom.
                frag_Fault_BasicMain.Va1AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Va1AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }

            //2-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active)
            {
                frag_Fault_BasicMain.Va2AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Va2AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }

            //3-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active)
            {
                frag_Fault_BasicMain.Va3AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Va3AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }

            //4-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active)
            {
                frag_Fault_BasicMain.Vb1AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Vb1AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }

            //5-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active)
            {
                frag_Fault_BasicMain.Vb2AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Vb2AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }

            //6-U
            if (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active)
            {
                frag_Fault_BasicMain.Vb3AmplitudeDoub = faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 ? VoltageLL.Value : VoltageLN.Value;
                frag_Pre_BasicMain.Vb3AmplitudeDoub = frag_Fault_BasicMain.Vnom;
            }


            // A clone with Idiff set to 1 gives the per-unit current pattern of the fault without
            // changing the fault fragment itself.
            _BaseFrag tempF = (_BaseFrag)frag_Fault_BasicMain.Clone();
            tempF.Idiff.Value = 1;
            tempF.UpdateValue();

            // Each prefault current is the per-unit amplitude times ILoadAmplitude, with its phase
            // shifted by ILoadAngle. Example: 0.5 A at −30° with a load of 2 and an angle of 10
            // gives 1 A at −20°.
            frag_Pre_BasicMain.Ia1AmplitudeDoub = tempF.Ia1AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ia1PhaseDoub = tempF.Ia1PhaseDoub + ILoadAngle.Value;
            frag_Pre_BasicMain.Ia2AmplitudeDoub = tempF.Ia2AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ia2PhaseDoub = tempF.Ia2PhaseDoub + ILoadAngle.Value;
            frag_Pre_BasicMain.Ia3AmplitudeDoub = tempF.Ia3AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ia3PhaseDoub = tempF.Ia3PhaseDoub + ILoadAngle.Value;
            frag_Pre_BasicMain.Ib1AmplitudeDoub = tempF.Ib1AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ib1PhaseDoub = tempF.Ib1PhaseDoub + ILoadAngle.Value;
            frag_Pre_BasicMain.Ib2AmplitudeDoub = tempF.Ib2AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ib2PhaseDoub = tempF.Ib2PhaseDoub + ILoadAngle.Value;
            frag_Pre_BasicMain.Ib3AmplitudeDoub = tempF.Ib3AmplitudeDoub * ILoadAmplitude.Value;
            frag_Pre_BasicMain.Ib3PhaseDoub = tempF.Ib3PhaseDoub + ILoadAngle.Value;

            // The clone is disposed once the last prefault current has been read from it.
            tempF.Dispose();
            // All load-frame currents are set to zero amplitude and zero phase.
            frag_Load_BasicMain.Ia1AmplitudeDoub = 0;
            frag_Load_BasicMain.Ia1PhaseDoub = 0;
            frag_Load_BasicMain.Ia2AmplitudeDoub = 0;
            frag_Load_BasicMain.Ia2PhaseDoub = 0;
            frag_Load_BasicMain.Ia3AmplitudeDoub = 0;
            frag_Load_BasicMain.Ia3PhaseDoub = 0;
            frag_Load_BasicMain.Ib1AmplitudeDoub = 0;
            frag_Load_BasicMain.Ib1PhaseDoub = 0;
            frag_Load_BasicMain.Ib2AmplitudeDoub = 0;
            frag_Load_BasicMain.Ib2PhaseDoub = 0;
            frag_Load_BasicMain.Ib3AmplitudeDoub = 0;
            frag_Load_BasicMain.Ib3PhaseDoub = 0;
            // Content limits are set after the amplitudes above are final, and the harmonic
            // fragment is updated after its limits are set.
            frag_Pre_BasicMain.SetMinMAxOfContet();
            frag_Fault_Basic_Main_Harmo.SetMinMAxOfContet();
            frag_Load_BasicMain.SetMinMAxOfContet();
            frag_Fault_Basic_Main_Harmo.UpdateValue();
            // The fault frame's third fragment has all amplitudes, phases and frequencies zeroed.
            frag_Fault_Basic_Main_Rest.SetToZero_Amplitude_Phase_Frequency_Channels();
            frag_Fault_Basic_Main_Rest.SetMinMAxOfContet();

            //Fix fault inceptionangle
            for (int indexFrame = 0; indexFrame < 3; indexFrame++)
            {
                // Every fragment of the three frames has all twelve voltage and current phases
                // shifted by FaultInceptionAngle and reduced through AngleFullSimplify. This runs
                // after every phase above is set, so the shift is added on top of them.
                for (int indexFrag = 0; indexFrag < test.FrameList[indexFrame].FragList.Count; indexFrag++)
                {
                    test.FrameList[indexFrame].FragList[indexFrag].Va1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Va1_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Va2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Va2_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Va3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Va3_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Vb1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Vb1_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Vb2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Vb2_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Vb3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Vb3_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ia1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ia1_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ia2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ia2_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ia3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ia3_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ib1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ib1_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ib2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ib2_Phase.Value + FaultInceptionAngle.Value);
                    test.FrameList[indexFrame].FragList[indexFrag].Ib3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[indexFrame].FragList[indexFrag].Ib3_Phase.Value + FaultInceptionAngle.Value);
                }
            }
            // The prefault ramp is calculated after the phase shift, and the point's test info is
            // loaded last from the finished test.
            CalculateRampInPrefault(test);
            bPoint.TestInfo.Load(test, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }
        /// <summary>
        /// Recomputes the magnetic cursor against TestNear and loads the result into FinalTestInfo.
        /// It returns without changes when TestNear is null.
        /// </summary>
        public override void UpdateTestNear()
        {
            if (TestNear == null)
                return;
            CalcShotPointValues(TestNear, MagneticCursor);
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // The cursor's tooltip shows TestNear's error string.
            MagneticCursor.StateContent.ToolTipText = TestNear.ErrorString;
        }
        /// <summary>
        /// TestNear is used without a null check here, so it must be set before this call.
        /// </summary>
        public override void LoadMagneticCursorToFaultFrag()
        {
            var Frag_Fault_BasicMain = TestNear.FrameList[1].FragMain;
            Frag_Fault_BasicMain.Idiff.Value = MagneticCursor.Position.Y;
            // Idiff takes the cursor's Y value and the harmonic percent its X value.
            Frag_Fault_BasicMain.IxfIdiffPercent.Value = MagneticCursor.Position.X;
            // The base implementation runs after Idiff and the harmonic percent have been written.
            base.LoadMagneticCursorToFaultFrag();
        }


        #endregion Update
        #region CheckSearch

        #region Check
        /// <summary>
        /// Builds a point for check or search line calculations at tpe's position, fault type and
        /// test type. Unlike InsertShotTest, it assigns the line's IxfIdiffAngle object itself
        /// rather than a clone. tle must be a DifferentialHarmonicTestLineElement.
        /// </summary>
        protected override BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
        {
            DifferentialHarmonicTestPointElement pointElement = new DifferentialHarmonicTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, tpe.FaultType, tpe.TestType);
            pointElement.IxfIdiffAngle = (tle as DifferentialHarmonicTestLineElement).IxfIdiffAngle;
            return pointElement;
        }
        #region AddCheckTest
        /// <summary>
        /// Builds a check line from newTLE's start point and tle's angle, length and Ignore value,
        /// computes it and appends its row to DtblCheck. The row is appended rather than inserted
        /// at a position.
        /// </summary>
        protected override void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            DifferentialHarmonicTestLineElement newTLE = tle as DifferentialHarmonicTestLineElement;
            DifferentialHarmonicTestLineElement insertTLE = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting, newTLE.LineElement.StartPoint, tle.LineElement.Angle, tle.LineElement.Length, tle.Ignore.Value, faultType, QuareLia.TestTypes.Check);
            // As in InsertShotTest, the constructor's angle and percent objects are disposed and
            // replaced with clones of the source line's values.
            insertTLE.IxfIdiffAngle?.Dispose();
            insertTLE.IxfIdiffAngle = newTLE.IxfIdiffAngle.Clone();
            insertTLE.IxfIdiffPercent?.Dispose();
            insertTLE.IxfIdiffPercent = newTLE.IxfIdiffPercent.Clone();
            // Check lines are drawn gray with size 2 circle symbols that do not scale.
            insertTLE.LineElement.LineItem.Color = System.Drawing.Color.Gray;
            insertTLE.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            insertTLE.LineElement.LineItem.Symbol.Size = 2;
            insertTLE.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
            // Line values are computed before the row is filled, so the state, Idiff and IxfIdiff
            // come from this call.
            CalcCheckLineValues(test, insertTLE);
            insertTLE.IsVisible = true;
            System.Data.DataRow row = DtblCheck[insertTLE.FaultType].NewRow();
            // Unlike the shot row, only Out_Of_Range gets the outOfRange image here, and every
            // other state gets notTested.
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] =
                insertTLE.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
            // The assessment is a new Content built from the state's description, not from a
            // StateContent.
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(insertTLE.State.GetDescription(), XRioData, true);
            row[CheckSearchTableColumnNames.colIdiff.ToString()] = insertTLE.Idiff;
            row[CheckSearchTableColumnNames.colIxfIdiff.ToString()] = insertTLE.IxfIdiff;
            row[CheckSearchTableColumnNames.colIxfIdiffPercent.ToString()] = insertTLE.IxfIdiffPercent;
            row[CheckSearchTableColumnNames.colIxfIdiffAngle.ToString()] = insertTLE.IxfIdiffAngle;

            row[MutualCheckSearchTableColumns.colAngle.ToString()] = insertTLE.Angle;
            row[MutualCheckSearchTableColumns.colLength.ToString()] = insertTLE.Length;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = insertTLE.UserComment;
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = insertTLE;
            CharacteristicViewCurveListAddAndAntiAlias(insertTLE.LineElement.LineItem);
            // The label is set from the line's ToString after the curve is added to the view.
            insertTLE.LineElement.LineItem.Label.Text = insertTLE.ToString();
            // The table is indexed by the new line's FaultType.
            DtblCheck[insertTLE.FaultType].Rows.Add(row);
        }
        #endregion AddCheckTest
        #region CalculateMagneticCheckLine
        /// <summary>
        /// Check-line placement is delegated to the InRoom helper.
        /// </summary>
        public override void CalculateMagneticCheckLine()
        {
            CalculateMagneticCheckLineInRoom();
        }
        protected override void RefreshCheckDTBL()
        {
            // The check table refresh is delegated to RefreshDTBLCheck.
            RefreshDTBLCheck();
        }
        #endregion CalculateMagneticCheckLine
        #endregion Check

        #region Search
        #region CalculateMagneticSearchLine
        public override void CalculateMagneticSearchLine()
        {
            // Search-line placement is delegated to the InRoom helper.
            CalculateMagneticSearchLineInRoom();
        }
        public override void RefreshSearchDTBL(bool onlyNotResult)
        {
            // onlyNotResult is passed unchanged to RefreshDTBLSearch.
            RefreshDTBLSearch(onlyNotResult);
        }

        #endregion CalculateMagneticSearchLine
        #endregion Search
        #endregion CheckSearch
    }
}
