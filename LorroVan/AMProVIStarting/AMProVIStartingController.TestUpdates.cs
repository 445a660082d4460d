/*
 * Maintains the shot points, check lines and search lines of a voltage/current/angle starting
 * characteristic, and fills test frames from a chosen point. Each element lives in a row of a
 * per-fault-type DataTable (DtblShot, DtblCheck, DtblSearch), stored in the colObject column, and
 * its curve is added to the characteristic view. UpdateAllPointAndCurve reads those stored objects
 * back to find the largest X (current) for redrawing the trip characteristic, and UpdateTest calls
 * it before writing a point's voltage, current and angle into the test frames. Search points are
 * given a zone index and output limits, and the tables plus magnetic elements are written to XML
 * or disposed.
 */
using System;
using System.Linq;
using QuareLia.DataManager;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System.Xml.Linq;
using System.Data;
using LorroVan.Medium;
using LorroVan.Properties;
using ZedGraph;
using System.Drawing;

namespace LorroVan.AMProVIStarting
{
    public partial class AMProVIStartingController : MediumController, IDisposable
    {
        /// <summary>
        /// Builds a new shot element at tpe's position for faultType and appends it as the last row
        /// of DtblShot[faultType]. tpe must be a VIStartingTestPointElement: the as cast gives null
        /// otherwise, and Point.Phi is then dereferenced.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            VIStartingTestPointElement Point = tpe as VIStartingTestPointElement;

            VIStartingTestPointElement TestPointElement = new VIStartingTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);

            // Only Phi is carried over from tpe. Position comes through the constructor, and every
            // other value comes from the constructor and CalcShotPointValues.
            TestPointElement.Phi.Value = Point.Phi.Value;

            CalcShotPointValues(test, TestPointElement);

            DataRow DTBLRow = DtblShot[faultType].NewRow();

            // Only Not_Tested shows the notTested icon. Every other state, Passed included, gets
            // the outOfRange icon.
            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (TestPointElement.State == TestState.Not_Tested) ?
                                                                       Resources.notTested : Resources.outOfRange;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = TestPointElement.StateContent;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = TestPointElement.Voltage;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = TestPointElement.Current;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = TestPointElement.Phi;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = TestPointElement.UserComment;

            // The element itself is kept in colObject. UpdateAllPointAndCurve and GetXml find it
            // by this column name and cast it back to VIStartingTestPointElement.
            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = TestPointElement;

            // The curve is drawn and the cursor extra data set before the row joins the table. The
            // row is therefore only visible in DtblShot once its element is fully prepared.
            CharacteristicViewCurveListAddAndAntiAlias(TestPointElement.LineItem);

            SetMagneticCursorExtraData(TestPointElement);

            DtblShot[faultType].Rows.Add(DTBLRow);
        }

        /// <summary>
        /// Identical to AddShotTest except for the last step, which places the row at index with
        /// Rows.InsertAt instead of appending it.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            VIStartingTestPointElement Point = tpe as VIStartingTestPointElement;

            VIStartingTestPointElement TestPointElement = new VIStartingTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);

            TestPointElement.Phi.Value = Point.Phi.Value;

            CalcShotPointValues(test, TestPointElement);

            DataRow DTBLRow = DtblShot[faultType].NewRow();

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (TestPointElement.State == TestState.Not_Tested) ?
                                                                       Resources.notTested : Resources.outOfRange;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = TestPointElement.StateContent;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = TestPointElement.Voltage;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = TestPointElement.Current;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = TestPointElement.Phi;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = TestPointElement.UserComment;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = TestPointElement;

            CharacteristicViewCurveListAddAndAntiAlias(TestPointElement.LineItem);

            SetMagneticCursorExtraData(TestPointElement);

            DtblShot[faultType].Rows.InsertAt(DTBLRow, index);
        }

        /// <summary>
        /// Collects every relevant X coordinate and takes the largest as MaxX. Example: shot points
        /// at X 2 and 5, a check line from 1 to 7, the cursor at 3 and ImpXmax 4 sort to
        /// 1,2,3,4,5,7, so MaxX is 7.
        /// </summary>
        public override void UpdateAllPointAndCurve(bool ConsiderImpedance = true)
        {
            // AllPoints is a member, so clearing it first stops values from earlier calls or
            // deleted rows from raising MaxX.
            AllPoints.Clear();

            // Visits fault types 0 to FaultTypeCount-1, so each of the three table arrays needs at
            // least FaultTypeCount tables. Lines add both endpoints because either may hold the
            // larger X.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                {
                    VIStartingTestPointElement TestPointElement = (VIStartingTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];

                    AllPoints.Add(TestPointElement.Position.X);
                }

                for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                {
                    VIStartingTestLineElement TestLineElement = (VIStartingTestLineElement)(DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);

                    AllPoints.Add(TestLineElement.LineElement.StartPoint.X);

                    AllPoints.Add(TestLineElement.LineElement.EndPoint.X);
                }

                for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                {
                    VIStartingTestLineElement TestLineElement = (VIStartingTestLineElement)(DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);

                    AllPoints.Add(TestLineElement.LineElement.StartPoint.X);

                    AllPoints.Add(TestLineElement.LineElement.EndPoint.X);
                }
            }

            // The magnetic cursor and check line are always included and dereferenced without a
            // null check. They must still exist, and Dispose sets them to null.
            AllPoints.Add(MagneticCursor.Position.X);
            AllPoints.Add(MagneticCheckLine.LineElement.StartPoint.X);
            AllPoints.Add(MagneticCheckLine.LineElement.EndPoint.X);

            // With ConsiderImpedance false, ImpXmax is left out and the range follows the test
            // elements and magnetic items alone.
            if (ConsiderImpedance)
            {
                AllPoints.Add(CharacteristicViewData.ImpXmax);
            }

            // After the ascending sort, Last() is the maximum.
            AllPoints.Sort();

            if (AllPoints.Count > 0)
            {
                MaxX = AllPoints.Last();
            }
            else
            {
                MaxX = 0;
            }

            // MaxX is passed by ref, so after this call it holds whatever GenerateTripCharGraphics
            // leaves there.
            RioData.VIStarting.GenerateTripCharGraphics(MainCharacteristicLLLineItem, MainCharacteristicLNLineItem, LowBandToleranceLLLineItem,
                                            LowBandToleranceLNLineItem, UpBandToleranceLLLineItem, UpBandToleranceLNLineItem, ref MaxX);

        }



        /// <summary>
        /// Turns bPoint into a test. The point's Y (voltage), X (current) and Phi go into frame 1's
        /// main fragment. Frame 0's main fragment receives load currents derived from a scaled copy
        /// of it, frame 2's main fragment gets zero currents, and phases in all three main
        /// fragments are normalised before the result is loaded into bPoint.TestInfo.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            UpdateAllPointAndCurve();

            // The test must have at least three frames, and frame 1 needs at least three entries
            // in FragList, because indices 1 and 2 are read.
            _BaseFrag FragPre = test.FrameList[0].FragMain;
            _BaseFrag FragFault = test.FrameList[2].FragMain;
            _BaseFrag FragPost = test.FrameList[1].FragMain;

            _BaseFrag FragPostPre = test.FrameList[1].FragList[1];
            _BaseFrag FragPostPost = test.FrameList[1].FragList[2];

            // The axis mapping matches UpdateAllPointAndCurve: Y is voltage and X is current.
            FragPost.Voltage_VIStarting.Value = bPoint.Position.Y;

            FragPost.Current_VIStarting.Value = bPoint.Position.X;

            // Requires bPoint to be a VIStartingTestPointElement, since the as cast is
            // dereferenced directly.
            FragPost.Phi_VIStarting.Value = (bPoint as VIStartingTestPointElement).Phi.Value;

            FragPost.FaultType = bPoint.FaultType;

            FragPost.AnalogeOutputMode = AnalogOutputModes.VIStarting;

            // UpdateValue runs only after voltage, current, Phi, fault type and output mode are
            // all set, so it works on the complete VIStarting input.
            FragPost.UpdateValue(null, false);

            CalculateMaxFaultTime(test, bPoint);

            // The A and B voltage phases are overwritten with a balanced 0, -120, 120 set after
            // UpdateValue has run.
            FragPost.Va1_Phase.Value = 0;
            FragPost.Va2_Phase.Value = -120;
            FragPost.Va3_Phase.Value = 120;

            FragPost.Vb1_Phase.Value = 0;
            FragPost.Vb2_Phase.Value = -120;
            FragPost.Vb3_Phase.Value = 120;

            // The nominal frequency is applied to these three fragments. FragPostPost is treated
            // separately below by zeroing everything.
            SetFerquencyAndAmplitudeToNominalValue(FragPre, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(FragFault, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(FragPostPre, RioData.Device.NominalValues.FNom);

            // All twelve voltage and current amplitudes of FragPostPre are then set to 0,
            // replacing what the nominal call left in them.
            FragPostPre.Va1_Amplitude.Value = 0;
            FragPostPre.Va2_Amplitude.Value = 0;
            FragPostPre.Va3_Amplitude.Value = 0;

            FragPostPre.Vb1_Amplitude.Value = 0;
            FragPostPre.Vb2_Amplitude.Value = 0;
            FragPostPre.Vb3_Amplitude.Value = 0;

            FragPostPre.Ia1_Amplitude.Value = 0;
            FragPostPre.Ia2_Amplitude.Value = 0;
            FragPostPre.Ia3_Amplitude.Value = 0;

            FragPostPre.Ib1_Amplitude.Value = 0;
            FragPostPre.Ib2_Amplitude.Value = 0;
            FragPostPre.Ib3_Amplitude.Value = 0;

            FragPostPost.SetToZero_Amplitude_Phase_Frequency_Channels();
            FragPostPost.SetMinMAxOfContet();

            // A clone of FragPost serves as scratch space, so the load-current calculation does
            // not disturb FragPost. It is disposed once its currents have been copied.
            _BaseFrag FragPreTemp = (_BaseFrag)FragPost.Clone();

            FragPreTemp.Idiff.Value = 0;
            // A fixed pre-fault current uses ILoadAmplitude directly; otherwise ILoadAmplitude
            // scales the fault current. Example: ILoadAmplitude 0.5 and a post current of 4 give
            // 2.
            if (PreFaultCurrentAmplitudeIsFixedCurrent)
            {
                FragPreTemp.Current_VIStarting.Value = ILoadAmplitude.Value;
            }
            else
            {
                FragPreTemp.Current_VIStarting.Value = ILoadAmplitude.Value * FragPost.Current_VIStarting.Value;
            }
            // Only the current amplitudes and phases are copied to FragPre, and each phase is
            // shifted by ILoadAngle. Example: a clone phase of -30 with ILoadAngle 20 becomes -10.
            FragPreTemp.UpdateValue(null, false);

            FragPre.Ia1AmplitudeDoub = FragPreTemp.Ia1AmplitudeDoub;
            FragPre.Ia1PhaseDoub = FragPreTemp.Ia1PhaseDoub + ILoadAngle.Value;
            FragPre.Ia2AmplitudeDoub = FragPreTemp.Ia2AmplitudeDoub;
            FragPre.Ia2PhaseDoub = FragPreTemp.Ia2PhaseDoub + ILoadAngle.Value;
            FragPre.Ia3AmplitudeDoub = FragPreTemp.Ia3AmplitudeDoub;
            FragPre.Ia3PhaseDoub = FragPreTemp.Ia3PhaseDoub + ILoadAngle.Value;
            FragPre.Ib1AmplitudeDoub = FragPreTemp.Ib1AmplitudeDoub;
            FragPre.Ib1PhaseDoub = FragPreTemp.Ib1PhaseDoub + ILoadAngle.Value;
            FragPre.Ib2AmplitudeDoub = FragPreTemp.Ib2AmplitudeDoub;
            FragPre.Ib2PhaseDoub = FragPreTemp.Ib2PhaseDoub + ILoadAngle.Value;
            FragPre.Ib3AmplitudeDoub = FragPreTemp.Ib3AmplitudeDoub;
            FragPre.Ib3PhaseDoub = FragPreTemp.Ib3PhaseDoub + ILoadAngle.Value;
            FragPreTemp.Dispose();

            // Every current amplitude and phase in the fault frame's main fragment is zero.
            FragFault.Ia1AmplitudeDoub = 0;
            FragFault.Ia1PhaseDoub = 0;
            FragFault.Ia2AmplitudeDoub = 0;
            FragFault.Ia2PhaseDoub = 0;
            FragFault.Ia3AmplitudeDoub = 0;
            FragFault.Ia3PhaseDoub = 0;
            FragFault.Ib1AmplitudeDoub = 0;
            FragFault.Ib1PhaseDoub = 0;
            FragFault.Ib2AmplitudeDoub = 0;
            FragFault.Ib2PhaseDoub = 0;
            FragFault.Ib3AmplitudeDoub = 0;
            FragFault.Ib3PhaseDoub = 0;

            // SetMinMAxOfContet runs only after the current values of FragPre and FragFault are
            // final.
            FragPre.SetMinMAxOfContet();
            FragFault.SetMinMAxOfContet();

            // Runs over the main fragments of frames 0 to 2, so phases shifted above, such as by
            // ILoadAngle, pass through AngleFullSimplify in every frame.
            for (int i = 0; i < 3; i++)
            {
                test.FrameList[i].FragMain.Va1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va1_Phase.Value);
                test.FrameList[i].FragMain.Va2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va2_Phase.Value);
                test.FrameList[i].FragMain.Va3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va3_Phase.Value);

                test.FrameList[i].FragMain.Ia1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia1_Phase.Value);
                test.FrameList[i].FragMain.Ia2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia2_Phase.Value);
                test.FrameList[i].FragMain.Ia3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia3_Phase.Value);

                test.FrameList[i].FragMain.Ib1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib1_Phase.Value);
                test.FrameList[i].FragMain.Ib2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib2_Phase.Value);
                test.FrameList[i].FragMain.Ib3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ib3_Phase.Value);
            }

            // Runs last, so bPoint.TestInfo is loaded from the fully prepared frames together with
            // the controller's new, delta and final fragments and tester settings.
            bPoint.TestInfo.Load(test, this.FragNew, this.FragDelta, FragFinal, this.Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Recalculates the magnetic cursor against TestNear and reloads FinalTestInfo from it. It
        /// does nothing while TestNear is null.
        /// </summary>
        public override void UpdateTestNear()
        {
            if (TestNear == null)
            {
                return;
            }

            CalcShotPointValues(TestNear, MagneticCursor);

            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);

            // When TestNear or FinalTestInfo reports an error, " : " followed by
            // TestNear.ErrorString and FinalTestInfo.HaveError is appended to the cursor text.
            // Otherwise nothing is added.
            MagneticCursor.StateContent.SText += (TestNear.HaveError || FinalTestInfo.HaveError) ? " : " + TestNear.ErrorString + FinalTestInfo.HaveError : "";

        }

        /// <summary>
        /// The point is built from tpe alone, with its position, fault type and test type. The tle
        /// argument plays no part in it.
        /// </summary>
        protected override BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
        {
            return new VIStartingTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, tpe.FaultType, tpe.TestType);
        }

        /// <summary>
        /// Builds a gray check line from tle's start point, angle and length, computes it with
        /// CalcCheckLineValues, and appends its row to the DtblCheck table for the new line's fault
        /// type.
        /// </summary>
        protected override void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            VIStartingTestLineElement Line = tle as VIStartingTestLineElement;

            // The seventh constructor argument is 0 here, where AddSearchTest passes
            // Line.Ignore.Value.
            VIStartingTestLineElement TestLineElement = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting, Line.LineElement.StartPoint, Line.LineElement.Angle, Line.LineElement.Length, 0, faultType, TestTypes.Check);

            TestLineElement.LineElement.LineItem.Color = Color.Gray;

            TestLineElement.LineElement.LineItem.Symbol.Type = SymbolType.TriangleDown;

            TestLineElement.LineElement.LineItem.Symbol.Size = 2f;

            TestLineElement.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            CalcCheckLineValues(test, TestLineElement);

            // Check lines are marked visible explicitly after calculation. AddSearchTest does not
            // set IsVisible.
            TestLineElement.IsVisible = true;

            DataRow DTBLRow = DtblCheck[TestLineElement.FaultType].NewRow();

            // Line rows show the out-of-range icon only for Out_Of_Range, the reverse of the
            // shot-row test.
            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (TestLineElement.State == TestState.Out_Of_Range) ?
                                                                       Resources.outOfRange : Resources.notTested;

            // Unlike shot rows, which use StateContent, the assessment here is the description
            // text of the State enum value, wrapped in a new Content.
            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(EnumExtentions.GetDescription(TestLineElement.State));
            DTBLRow[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = TestLineElement.Voltage;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = TestLineElement.Current;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = TestLineElement.Phi;

            DTBLRow[MutualCheckSearchTableColumns.colAngle.ToString()] = TestLineElement.Angle;
            DTBLRow[MutualCheckSearchTableColumns.colLength.ToString()] = TestLineElement.Length;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = TestLineElement.UserComment;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = TestLineElement;

            CharacteristicViewCurveListAddAndAntiAlias(TestLineElement.LineElement.LineItem);

            // The curve label is set from the line element's ToString after the curve is added to
            // the view.
            TestLineElement.LineElement.LineItem.Label.Text = TestLineElement.ToString();

            DtblCheck[TestLineElement.FaultType].Rows.Add(DTBLRow);
        }

        public override void CalculateMagneticCheckLine()
        {
            CalculateMagneticCheckLineInRoom();
        }

        protected override void RefreshCheckDTBL()
        {
            RefreshDTBLCheck();
        }

        /// <summary>
        /// Like AddCheckTest, but it keeps tle's Ignore value and calculates with
        /// CalcSearchLineValues. Its row also gets pickup, deviation, drop-off, reset ratio, ignore
        /// and reach columns, and is appended to DtblSearch[faultType].
        /// </summary>
        public override void AddSearchTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            VIStartingTestLineElement Line = tle as VIStartingTestLineElement;

            VIStartingTestLineElement TestLineElement = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting, Line.LineElement.StartPoint, Line.LineElement.Angle, Line.LineElement.Length, Line.Ignore.Value, faultType, TestTypes.Search);

            TestLineElement.LineElement.LineItem.Color = Color.Gray;

            TestLineElement.LineElement.LineItem.Symbol.Type = SymbolType.TriangleDown;

            TestLineElement.LineElement.LineItem.Symbol.Size = 2f;

            TestLineElement.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            CalcSearchLineValues(test, TestLineElement);

            DataRow DTBLRow = DtblSearch[faultType].NewRow();

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (TestLineElement.State == TestState.Out_Of_Range) ?
                                                                       Resources.outOfRange : Resources.notTested;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(EnumExtentions.GetDescription(TestLineElement.State));
            DTBLRow[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = TestLineElement.Voltage;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = TestLineElement.Current;

            DTBLRow[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = TestLineElement.Phi;

            DTBLRow[MutualCheckSearchTableColumns.colAngle.ToString()] = TestLineElement.Angle;
            DTBLRow[MutualCheckSearchTableColumns.colLength.ToString()] = TestLineElement.Length;

            DTBLRow[SearchTableColumnNames.colPickup.ToString()] = TestLineElement.Pickup;
            DTBLRow[SearchTableColumnNames.colDeviation.ToString()] = TestLineElement.Deviation;
            DTBLRow[SearchTableColumnNames.colDropOff.ToString()] = TestLineElement.DropOff;
            DTBLRow[SearchTableColumnNames.colResetRatio.ToString()] = TestLineElement.ResetRatio;

            DTBLRow[MutualCheckSearchTableColumns.colIgnore.ToString()] = TestLineElement.Ignore;
            DTBLRow[MutualCheckSearchTableColumns.colReach.ToString()] = TestLineElement.Reach;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = TestLineElement.UserComment;

            DTBLRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = TestLineElement;

            CharacteristicViewCurveListAddAndAntiAlias(TestLineElement.LineElement.LineItem);

            TestLineElement.LineElement.LineItem.Label.Text = TestLineElement.ToString();

            DtblSearch[faultType].Rows.Add(DTBLRow);
        }

        /// <summary>
        /// Sets a point's output limits from its zone index. Zone 1 gets min 0, max 100 and nominal
        /// 0. Zones 0 and -1 get 1e16 for all three. Any other index leaves the fields unchanged.
        /// </summary>
        public override void SetPointTimesByZoneIndex(BaseTestPointElement tpe)
        {
            if (tpe.ZoneIndex == 1)
            {
                tpe.OutputMinDouble = 0;
                tpe.OutputMaxDouble = 100;
                tpe.OutputNomDouble = 0;
            }
            else if (tpe.ZoneIndex == 0)
            {
                tpe.OutputMinDouble = 1e16;
                tpe.OutputMaxDouble = 1e16;
                tpe.OutputNomDouble = 1e16;
            }
            else if (tpe.ZoneIndex == -1)
            {
                tpe.OutputMinDouble = 1e16;
                tpe.OutputMaxDouble = 1e16;
                tpe.OutputNomDouble = 1e16;
            }
        }

        /// <summary>
        /// The nominal position is the midpoint of the first two points, so at least two must
        /// exist. Example: (2,10) and (4,14) give (3,12).
        /// </summary>
        protected override void CalcSearchFolkNominalPosition(TestFolkElement tfe)
        {
            BaseTestPointElement tpe1 = tfe.TestPointElements[0];
            BaseTestPointElement tpe2 = tfe.TestPointElements[1];
            tfe.NominalPosition = (PointPair)(((Complex)tpe1.Position + (Complex)tpe2.Position) / 2);
        }
        public override void CalculateMagneticSearchLine()
        {
            CalculateMagneticSearchLineInRoom();
        }

        public override void RefreshSearchDTBL(bool onlyNotResult)
        {
            RefreshDTBLSearch(onlyNotResult);
        }

        /// <summary>
        /// Compares the magnitude of the nominal position with the last point's Current through
        /// CalculateDev. Example: a nominal position of (3,4) gives magnitude 5. Any exception,
        /// such as Last() on an empty list or a last point of another type, is swallowed and the
        /// method returns.
        /// </summary>
        protected override void CalcSearchFolkDev(TestFolkElement tfe)
        {
            try
            {
                CalculateDev(((Complex)tfe.NominalPosition).Magnitude, (tfe.TestPointElements.Last() as VIStartingTestPointElement).Current.Value,
                                                            tfe.DevMagnitude);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Classifies a point against its fault type's trip characteristic, sets its output limits
        /// and computes its state. With no characteristic points the zone is -1.
        /// </summary>
        protected override bool ProcessPreSearchForPoint(TestInfo Test, BaseTestPointElement tpe, bool isOnlineTestResult)
        {
            ZedGraph.PointPairList Points = RioData.VIStarting.GetTripCharacteristicPoints(tpe.FaultType);

            if (Points == null)
            {
                tpe.ZoneIndex = -1;
                SetPointTimesByZoneIndex(tpe);

            }
            else if (Mathematics.CalcCrossCurveWithPoint(tpe.Position, new ZedGraph.PointPair(-1, 1000), Points) == null)
            {
                tpe.ZoneIndex = 0;
            }
            else
            {
                tpe.ZoneIndex = 1;
            }

            // Limits are applied for whichever zone was chosen before
            // CalculateShotCheckSearchStabilityState runs, so the state sees them.
            SetPointTimesByZoneIndex(tpe);

            CalculateShotCheckSearchStabilityState(tpe, isOnlineTestResult);

            // Returns true only when the state computed above is Passed.
            return tpe.State == TestState.Passed;
        }

        /// <summary>
        /// Disposes each magnetic element and ITest that is present, nulls it, then disposes the
        /// base. Nulling means a second call skips them. A throw anywhere is swallowed, and the
        /// steps after it, base.Dispose included, are skipped.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (MagneticCursor != null)
                {
                    MagneticCursor.Dispose();
                    MagneticCursor = null;
                }

                if (MagneticCheckLine != null)
                {
                    MagneticCheckLine.Dispose();
                    MagneticCheckLine = null;
                }

                if (MagneticSearchLine != null)
                {
                    MagneticSearchLine.Dispose();
                    MagneticSearchLine = null;
                }

                if (MagneticTempLine != null)
                {
                    MagneticTempLine.Dispose();
                    MagneticTempLine = null;
                }

                if (ITest != null)
                {
                    ITest.Dispose();
                    ITest = null;
                }
                base.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps the base XML, the magnetic cursor, check and search lines, ITest and the three
        /// table arrays in one element. The tables are keyed by the colObject column. The four
        /// members are dereferenced without checks, so this must not run after Dispose has nulled
        /// them.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("AMProVIStartingController"));

            element.Add(base.GetXml(false));
            element.Add(new XElement(XName.Get("MagneticCursor"), this.MagneticCursor.GetXml(false)));
            element.Add(new XElement(XName.Get("MagneticCheckLine"), this.MagneticCheckLine.GetXml(false)));
            element.Add(new XElement(XName.Get("MagneticSearchLine"), this.MagneticSearchLine.GetXml(false)));
            element.Add(new XElement(XName.Get("ITest"), this.ITest.GetXml(false)));
            element.Add(this.DtblShot.GetXml("DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            element.Add(this.DtblCheck.GetXml("DTBLCheck", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            element.Add(this.DtblSearch.GetXml("DTBLSearch", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));

            return element;
        }

    }
}
