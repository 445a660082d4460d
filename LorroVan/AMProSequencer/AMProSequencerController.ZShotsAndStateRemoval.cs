/*
 * Builds and removes test states for the sequencer, and keeps the magnetic cursor and the
 * impedance points on the graph in step with the current state. InsertZShotAfter adds a prefault,
 * a fault and a postfault frame after CurrentFrameIndex. Each frame goes into TestNear,
 * FinalTestInfo.FrameInfoList and the level-assessment items at the same index, so the three stay
 * parallel. RemoveState takes entries out of the same collections by the same index.
 * UpdateStateHeaders renumbers automatic headers after each change. The graph methods read the
 * frame at CurrentFrameIndex, and the points they add to GraphCurveList are also kept in
 * ImpedanceRampCurve so ClearGraphAndImpedanceCurve can remove them.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using MySystem;
namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        //Insert Z For Shot
        public void InsertZShotAfter(ImpedanceShotData impedanceShotData)
        {
            //***************************** PostFault *****************************

            var FramePost = new _Frame("", XRioData, HardwareData, GlobalSetting);

            // All three frames are inserted at CurrentFrameIndex + 1, so each later insert pushes
            // the earlier ones down. The postfault frame is built first and ends up last, giving
            // the order prefault, fault, postfault.
            TestNear.InsertFrame(CurrentFrameIndex + 1, FramePost);

            InitialFrame(FramePost, "Postfault");

            FramePost.HaveUserHeader = true;
            _BaseFrag fragPost = FramePost.FragMain;

            // Zero and then Equal Magnitudes are applied in this order to the Va1 and Ia1
            // amplitudes of the postfault fragment.
            fragPost.RightClick(fragPost.Va1_Amplitude, "Zero");
            fragPost.RightClick(fragPost.Va1_Amplitude, "Equal Magnitudes");

            fragPost.RightClick(fragPost.Ia1_Amplitude, "Zero");
            fragPost.RightClick(fragPost.Ia1_Amplitude, "Equal Magnitudes");

            // The postfault state always ends on its timeout, which is taken from the shot's
            // PostFaultTime.
            FramePost.TriggerSetting.TimeOut.Value = impedanceShotData.PostFaultTime;
            FramePost.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;

            fragPost.Va1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPost.Va2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPost.Va3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");

            fragPost.Ia1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPost.Ia2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPost.Ia3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");

            // Inserting at the same index as TestNear.InsertFrame keeps FrameInfoList aligned with
            // the frame list. RemoveState relies on this alignment when it removes by index.
            FinalTestInfo.FrameInfoList.Insert(CurrentFrameIndex + 1, new FrameInfo(FramePost, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));

            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = FramePost.Header
            }, CurrentFrameIndex + 1);

            //***************************** Fault *****************************

            var FrameFault = new _Frame("", XRioData, HardwareData, GlobalSetting);

            TestNear.InsertFrame(CurrentFrameIndex + 1, FrameFault);

            // The header joins the fault type's description and the location as a percentage, for
            // example "<description>,80%" for a Location of 80.
            InitialFrame(FrameFault, EnumExtentions.GetDescription((FaultTypesx)impedanceShotData.FaultType) + "," + impedanceShotData.Location + "" + "%");

            FrameFault.HaveUserHeader = true;
            _BaseFrag fragFault1 = FrameFault.FragMain;

            FrameFault.TriggerSetting.TimeOut.Value = impedanceShotData.MaxFaultTime;
            fragFault1.FaultType = impedanceShotData.FaultType;
            fragFault1.ZPercent.Value = impedanceShotData.Location;
            // The fault impedance angle follows the protected line's angle.
            fragFault1.ZFault_Phase.Value = this.RioData.Distance.ProtectedObject.LineAngle;
            // ITest is given in multiples of nominal current. For example, 2 with an INom of 5
            // gives 10.
            fragFault1.ITest.Value = impedanceShotData.ITest * RioData.Device.NominalValues.INom;
            fragFault1.AnalogeOutputMode = AnalogOutputModes.ShotImpedance;
            fragFault1.UpdateValue(fragFault1.ZPercent, false);
            fragFault1.ITest.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/INOM/Value", 2, 0);
            fragFault1.Va1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragFault1.Va2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragFault1.Va3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragFault1.Ia1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragFault1.Ia2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragFault1.Ia3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");

            // A TriggerIndex of -1 means no binary input is set as a trigger, and the fault frame
            // keeps only its MaxFaultTime timeout value.
            if (impedanceShotData.TriggerIndex != -1)
            {
                // TriggerIndex counts only contacts whose Target is not _None_, so it is mapped
                // back to a position in the full contact list. With targets [None, A, None, B],
                // index 1 selects B, and FindIndex returns 3. If two contacts share a target,
                // FindIndex returns the first one.
                var triggerItems = HardwareData.BinaryInputConfig.ContactDataList.Where(contact => (contact.Target != BinaryInputContactTargets._None_)).Select(contact => contact.Target).ToList();
                var triggerIndex = HardwareData.BinaryInputConfig.ContactDataList.FindIndex(c => c.Target == triggerItems[impedanceShotData.TriggerIndex]);

                // Conditions is indexed by the position in the full contact list, which is why the
                // mapped triggerIndex is used here and not TriggerIndex.
                FrameFault.TriggerSetting.Conditions[triggerIndex] = Trigger.TriggerConditions._1;
                FrameFault.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
                FrameFault.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME/Value");
            }

            FinalTestInfo.FrameInfoList.Insert(CurrentFrameIndex + 1, new FrameInfo(FrameFault, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));

            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = FrameFault.Header
            }, CurrentFrameIndex + 1);

            //***************************** Prefault *****************************

            var FramePre = new _Frame("", XRioData, HardwareData, GlobalSetting);

            // After this insert the prefault frame sits directly after the current frame.
            TestNear.InsertFrame(CurrentFrameIndex + 1, FramePre);

            // Only the prefault frame gets an added fragment before InitialFrame runs.
            FramePre.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting));

            InitialFrame(FramePre, "Prefault");

            FramePre.HaveUserHeader = true;
            _BaseFrag fragPre = FramePre.FragMain;

            // Prefault is a healthy state: nominal line-to-neutral voltage on all three phases and
            // no current.
            fragPre.Va1AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            fragPre.Va2AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            fragPre.Va3AmplitudeDoub = RioData.Device.NominalValues.VNomLN;
            fragPre.Ia1AmplitudeDoub = 0;
            fragPre.Ia2AmplitudeDoub = 0;
            fragPre.Ia3AmplitudeDoub = 0;

            // The phases are rotated by the line angle minus the fault type's entry in
            // Constants.PhaseShifting. Phases 2 and 3 sit 120 degrees behind and ahead. For a line
            // angle of 75 and a shift of 30, this gives 45, -75 and 165.
            fragPre.Va1PhaseDoub = RioData.Distance.ProtectedObject.LineAngle - Constants.PhaseShifting[impedanceShotData.FaultType];
            fragPre.Va2PhaseDoub = (RioData.Distance.ProtectedObject.LineAngle - Constants.PhaseShifting[impedanceShotData.FaultType]) - 120;
            fragPre.Va3PhaseDoub = (RioData.Distance.ProtectedObject.LineAngle - Constants.PhaseShifting[impedanceShotData.FaultType]) + 120;
            fragPre.Ia1PhaseDoub = 0;
            fragPre.Ia2PhaseDoub = 0;
            fragPre.Ia3PhaseDoub = 0;

            FramePre.TriggerSetting.TimeOut.Value = impedanceShotData.PrefaultTime;
            FramePre.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;

            // The voltage amplitudes are linked to VNOM scaled by 1/√3, so a VNOM of 100 gives
            // about 57.7.
            fragPre.Va1_Amplitude.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1 / Constants.Sqrt3);
            fragPre.Va2_Amplitude.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1 / Constants.Sqrt3);
            fragPre.Va3_Amplitude.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1 / Constants.Sqrt3);

            fragPre.Va1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPre.Va2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPre.Va3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPre.Ia1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPre.Ia2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");
            fragPre.Ia3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value");

            FinalTestInfo.FrameInfoList.Insert(CurrentFrameIndex + 1, new FrameInfo(FramePre, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));

            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = FramePre.Header
            }, CurrentFrameIndex + 1);

            //***************************** Time Assessment *****************************

            if (impedanceShotData.TriggerIndex != -1)
            {
                // Finds the first trip name that contains the selected contact's label, using the
                // same filtered indexing as above, together with "0>1". First throws if no name
                // matches.
                var triggerTripTimeLabel = TripNamesNonTransientTimeAssessment.First(name => name.Contains(HardwareData.BinaryInputConfig.ContactDataList.Where(contact => (contact.Target != BinaryInputContactTargets._None_)).Select(contact => contact.Label).ToList()[impedanceShotData.TriggerIndex]) && name.Contains("0>1"));


                // At this point the prefault frame is at CurrentFrameIndex + 1 and the fault frame
                // at + 2, so the assessment is named after the fault state.
                var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = TestNear.FrameList[CurrentFrameIndex + 2].Header,
                    IgnoreBefore = AllStateNames[CurrentFrameIndex + 3],
                    IgnoreAfter = AllStateNames[CurrentFrameIndex + 3],
                    Start = AllStateNames[CurrentFrameIndex + 3],
                    Stop = triggerTripTimeLabel
                };
                // TNom and the two deviations are copied from the shot data.
                timeAssessmentData.TNom.Value = impedanceShotData.TNom;
                timeAssessmentData.DevPlus.Value = impedanceShotData.TDevMinus;
                timeAssessmentData.DevMinus.Value = impedanceShotData.TDevPlus;

                AddTimeAssessmentItem(timeAssessmentData);
            }

            UpdateStateHeaders();

            // Moves the current index onto the postfault frame, the last of the three inserted.
            // For example, an index of 2 becomes 5.
            CurrentFrameIndex += 3;
            UpdateMeaserment(StateOperations.Append, CurrentFrameIndex);
            UpdateGraphVisibility();
            ValidationSignalViewData();
        }

        /// <summary>
        /// Removes from TestNear, FrameInfoList, the level-assessment rows and the measurements at
        /// the same index, so that all of them stay aligned.
        /// </summary>
        public void RemoveState(SelectModeOfStates selectMode)
        {
            //Select by CurrentFrameIndex
            if (selectMode == SelectModeOfStates.ByCurrentFrameIndex)
            {
                // A negative index means no state is current, and nothing happens.
                if (CurrentFrameIndex >= 0)
                {
                    // The last remaining state is never removed. It is reset through
                    // DefaultValueAndCalculateTestInfo.
                    if (FrameCount > 1)
                    {
                        TestNear.RemoveAt(CurrentFrameIndex);
                        FinalTestInfo.FrameInfoList.RemoveAt(CurrentFrameIndex);
                        UpdateStateHeaders();
                        Utilities.DisposeRemoveAt(DtblLevelAssessment.Rows, CurrentFrameIndex);
                        UpdateMeaserment(StateOperations.Remove, CurrentFrameIndex);

                        // If the removed state was the last one, the index now points past the end
                        // and steps back. For example, with 3 frames and index 2, removal leaves 2
                        // frames and the index becomes 1.
                        if (CurrentFrameIndex == FrameCount)
                        {
                            CurrentFrameIndex -= 1;
                        }
                    }
                    else
                    {
                        DefaultValueAndCalculateTestInfo();
                    }
                    UpdateGraphVisibility();
                    ValidationSignalViewData();
                }
            }
            //Select by IsSelected(s)
            else
            {
                // The loop walks backwards so that a removal does not shift the frames still to be
                // visited.
                for (int frameIndex = FrameCount - 1; frameIndex >= 0; frameIndex--)
                {
                    if ((selectMode == SelectModeOfStates.SelectedStates && TestNear.FrameList[frameIndex].IsSelected == true)
                        || (selectMode == SelectModeOfStates.UnSelectedStates && TestNear.FrameList[frameIndex].IsSelected == false))
                    {
                        TestNear.RemoveAt(frameIndex);
                        FinalTestInfo.FrameInfoList.RemoveAt(frameIndex);
                        UpdateStateHeaders();
                        Utilities.DisposeRemoveAt(DtblLevelAssessment.Rows, frameIndex);
                        UpdateMeaserment(StateOperations.Remove, frameIndex);

                        // The current index is only corrected when it now points one past the end.
                        if (CurrentFrameIndex == FrameCount)
                        {
                            CurrentFrameIndex -= 1;
                        }
                    }
                }

                //اگر فشرده ژرف آزمون 0 باشد ، فشرده یک افزوده شود.
                if (FrameCount < 1)
                {
                    AddState();
                }

                UpdateGraphVisibility();
                ValidationSignalViewData();
            }
        }
        /// <summary>
        /// Marks the first frame as selected and removes all selected frames. Any other frame whose
        /// IsSelected is already true is removed in the same pass.
        /// </summary>
        public void RemovePrefultState()
        {
            TestNear.FrameList[0].IsSelected = true;
            RemoveState(SelectModeOfStates.SelectedStates);
        }

        //Update state header(s) if don't have user header
        private void UpdateStateHeaders()
        {
            // Headers follow position, not the count of automatic frames. With frames [user
            // header, auto, auto], the automatic ones become "State 2" and "State 3".
            for (int stateIndex = 0; stateIndex < TestNear.FrameList.Count; stateIndex++)
            {
                if (!TestNear.FrameList[stateIndex].HaveUserHeader)
                {
                    TestNear.FrameList[stateIndex].Header = "State " + (stateIndex + 1);
                }
            }
        }

        //'فرمان به روز رسانی شکل شاخص مغناطيسی در نمايشگر
        public void SetMagneticCursorPosition(ZedGraph.PointPair point)
        {
            // Both positions are compared as complex numbers within ImpedancePrecision, and
            // Position is only assigned when they differ.
            if (Mathematics.IsEqual((Complex)MagneticCursor.Position, (Complex)point, Constants.ImpedancePrecision))
            {
                return;
            }
            MagneticCursor.Position = point;
        }

        public void LoadMagneticCursor()
        {
            // The method returns without changes when the index is out of range, which includes
            // the -1 used when no state is current.
            if (CurrentFrameIndex < 0 || CurrentFrameIndex >= FrameCount)
            {
                return;
            }
            _BaseFrag fragStd = TestNear.FrameList[CurrentFrameIndex].FragMain;
            // The cursor's coordinates depend on the output mode: Polar uses bias and differential
            // current, Linear uses overcurrent time and test current, and any other mode uses the
            // fault impedance amplitude and phase.
            if (fragStd.AnalogeOutputMode == AnalogOutputModes.Polar)
            {
                SetMagneticCursorPosition((ZedGraph.PointPair)new Complex(fragStd.IBias.Value, fragStd.Idiff.Value));
            }
            else if (fragStd.AnalogeOutputMode == AnalogOutputModes.Linear)
            {
                SetMagneticCursorPosition((ZedGraph.PointPair)new Complex(fragStd.TnomOvercurrent.Value, fragStd.ITestOvercurrent.Value));
            }
            else
            {
                SetMagneticCursorPosition((ZedGraph.PointPair)new Complex(fragStd.ZFault_Amplitude.Value, fragStd.ZFault_Phase.Value, 0));
            }

            fragStd = null;

            //دریافت مشخصه ي شکل موج نمايش داده شده در فريم جاری
            CharacteristicViewData = TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData;

        }

        /// <summary>
        /// The parameters shadow the controller's own TestNear, MagneticCursor and
        /// CurrentFrameIndex. An index of -1 falls back to this.CurrentFrameIndex.
        /// </summary>
        public void CalculateMagneticCursorShape_Normal(_Test TestNear, DistanceTestPointElement MagneticCursor, int CurrentFrameIndex = -1)
        {
            // A fragment without an error shows a plus sign with a thin border. A fragment with an
            // error shows a hollow circle with a wider border. Both are magenta and size 12.
            if (FragFromFrameByIndex(TestNear, CurrentFrameIndex == -1 ? this.CurrentFrameIndex : CurrentFrameIndex).HaveError == false)
            {
                //'شکل برجسته
                MagneticCursor.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                MagneticCursor.LineItem.Symbol.Size = 12f;
                MagneticCursor.LineItem.Symbol.Border.Width = 1f;
                MagneticCursor.LineItem.Symbol.Border.Color = Color.Magenta;
            }
            else
            {
                //'شکل توخالی
                MagneticCursor.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                MagneticCursor.LineItem.Symbol.Size = 12f;
                MagneticCursor.LineItem.Symbol.Border.Width = 3f;
                MagneticCursor.LineItem.Symbol.Border.Color = Color.Magenta;
            }
        }
        //پاک کردن همه نقاط رسم شده بر روي نمودار Z
        public void ClearGraphAndImpedanceCurve()
        {
            // Removes only the curves this controller added for ramps and tracking from the shared
            // graph list.
            foreach (var item in ImpedanceRampCurve)
            {
                this.GraphCurveList.Remove(item);
            }

            // The sweep curve is optional. Its points are cleared after it is removed from the
            // graph.
            if (SweepImpedanceRampCurve != null)
            {
                this.GraphCurveList.Remove(SweepImpedanceRampCurve);
                SweepImpedanceRampCurve.Clear();
            }

            // ImpedanceRampCurve is cleared only after the loop, because the loop is enumerating
            // it.
            ImpedanceRampCurve.Clear();
        }

        public void UpdateGraphVisibilityForStepRamp()
        {
            // This only applies to step-ramp frames with a fault type set. FaultType -1 means no
            // fault type is set.
            if (FrameTypeFromFrameByIndex(TestNear, CurrentFrameIndex) == FrameType.StepRamp && FaultType != -1)
            {
                // ZError is read at the same index as ZPoints, so both lists must have the same
                // length.
                for (int i = 0; i < FinalTestInfo.FrameInfoList[CurrentFrameIndex].ZPoints.Count; i++)
                {
                    var z = FinalTestInfo.FrameInfoList[CurrentFrameIndex].ZPoints[i];
                    // Each point is drawn magenta when its ZError flag is true and gray otherwise.
                    var lineItemImpedance = new ZedGraph.LineItem($"Ramp Z Number {i}", new double[1] { z.Real }, new double[1] { z.Imaginary }, FinalTestInfo.FrameInfoList[CurrentFrameIndex].ZError[i] == true ? System.Drawing.Color.Magenta : System.Drawing.Color.Gray, ZedGraph.SymbolType.Circle);
                    lineItemImpedance.Symbol.Size = 12;
                    lineItemImpedance.Symbol.Border.Width = 2f;
                    lineItemImpedance.Symbol.DoChangeSizeScale = false;
                    // Adding the item to ImpedanceRampCurve as well lets
                    // ClearGraphAndImpedanceCurve take it off the graph later.
                    ImpedanceRampCurve.Add(lineItemImpedance);
                    GraphCurveList.Add(lineItemImpedance);
                }
            }
        }

        public void UpdateGraphVisibilityForZ_Tracking()
        {
            // The method needs a tracking frame, a fault type and at least one tracking row.
            if ((FrameTypeFromFrameByIndex(TestNear, CurrentFrameIndex) == FrameType.Tracking) && (FaultType != -1) && FrameByIndex(TestNear, CurrentFrameIndex).Dtbl_Tracking.Rows.Count > 0)
            {
                // The loop counts FragInfoList entries but reads Dtbl_Tracking rows with the same
                // index.
                for (int i = 0 ; i < FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoList.Count ; i++)
                {
                    Complex impedance;
                    // Differential characteristics plot bias against differential current.
                    // Otherwise the point is R against X from the row's Z_TrackingData.
                    if (FrameByIndex(TestNear, CurrentFrameIndex).CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
                    {
                        var diffTrackingData = (FrameByIndex(TestNear, CurrentFrameIndex).Dtbl_Tracking.Rows[i][TrackingTableColumns.Fault_Impedance.ToString()] as Diff_TrackingData);
                        impedance = new Complex(diffTrackingData.Ibias.Value, diffTrackingData.Idiff.Value);
                    }
                    else
                    {
                        var z_TrackingData = (FrameByIndex(TestNear, CurrentFrameIndex).Dtbl_Tracking.Rows[i][TrackingTableColumns.Fault_Impedance.ToString()] as Z_TrackingData);
                        impedance = new Complex(z_TrackingData.R.Value, z_TrackingData.X.Value);
                    }

                    // The point is magenta when haveErrorForZ_Tracking is true for that fragment
                    // and gray otherwise. These points use size 8, smaller than the step-ramp
                    // points.
                    var lineItem = new ZedGraph.LineItem("Z Tracking", new double[1] { impedance.Real }, new double[1] { impedance.Imaginary }, FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoList[i].haveErrorForZ_Tracking == true ? System.Drawing.Color.Magenta : Color.Gray, ZedGraph.SymbolType.Circle);
                    lineItem.Symbol.Size = 8;
                    lineItem.Symbol.Border.Width = 2f;
                    lineItem.Symbol.DoChangeSizeScale = false;
                    ImpedanceRampCurve.Add(lineItem);
                    GraphCurveList.Add(lineItem);

                    // The Complex is disposed only after its real and imaginary parts have been
                    // copied into the point arrays.
                    impedance?.Dispose();
                    impedance = null;
                }
            }
        }

        public void UpdateGraphVisibilityForContinuousRamp()
        {
        }

        public void UpdateGraphVisibilityForTransient()
        {
            // The work is passed on only when the current frame is a transient current-state frame
            // and a fault type is set.
            if (CurrentFrameIsTransientAndStateTypeIsCurrentState && FaultType != -1)
            {
                UpdateGraphVisibilityForTransientExtraData();
            }
        }
    }
}
