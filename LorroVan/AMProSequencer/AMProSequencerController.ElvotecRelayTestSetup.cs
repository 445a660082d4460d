/*
 * Builds a relay test sequence from the settings in TestTemplate.elvotecRelay.
 * InsertElvotecRelayTest first clears earlier tables, then picks one test kind from RelayTestType
 * and from the selected IEC_60255_151 or IEC_60255_127 value. Each kind rewires the analog output
 * channels and the binary contacts on HardwareData and refreshes the diagrams and channel mapping.
 * Only then does it loop over setting, injection and phase points, adding operator pause prompts
 * and test rows through the Insert methods. Each per-point setting is written into a
 * TestTemplate.elvotecRelay field just before the prompt and rows that use it. Every path ends
 * with the same three refresh calls.
 */
using System;
using QuareLia;
using QuareLia.ComponentModel;
using static QuareLia.DataManager.Trigger;
using System.Threading;
using MySystem;
using ZedGraph;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Its input is the TestTemplate.elvotecRelay
        /// settings. Its effects are changes to HardwareData channels and contacts, the XRio
        /// voltage limit, the pauses and rows added by the Insert methods, and overwritten
        /// TestTemplate.elvotecRelay fields such as Isetting, TimeSettingStartAndOperateTime and
        /// the Vsetting values, which keep the last loop value after the method returns. If
        /// RelayTestType or the selected test kind matches no block, only the initial clear and the
        /// three closing calls run.
        /// </summary>
        public void InsertElvotecRelayTest()
        {
            // Local nominal setting used only by the time-varying-value test. There it becomes 1
            // or 5 and appears in the pause prompt and in each row. It is separate from
            // TestTemplate.elvotecRelay.Isetting, which the start-and-operate, reset-time and
            // overshoot tests overwrite instead.
            double Isetting=0;
            int nTMS;
            double TMS = 0;
            // Phase index shared by every phase loop below. Each loop resets it to 1 and runs
            // while it is below a bound of 4 or 2, so it takes the values 1, 2, 3 or only 1. The
            // value is passed to the Insert methods and built into row labels such as "phase2".
            int n = 1;

            int pickupPoint;
            int settingPoint;
            int K;
            int nIsetting;
            // InjectI, InjectV and relation are filled by the curve switches of the time-varying,
            // reset-time and overshoot step-1 tests, and are then passed to the Insert calls. A
            // curve index that matches no case leaves them at the 0 they start with here. relation
            // is never set in the reset-time block, so InsertResetTime always receives 0 for it.
            double InjectI = 0;
            double InjectV = 0;
            double relation = 0;
            int nInjectI;
            // T is never changed from 0. It is passed as the same argument position to every
            // InsertStartAndOperateTime and InsertResetTime call.
            int T = 0;
            // Main, Fault and R1 are set only by the reset-time curve switch and are passed only
            // to InsertResetTime. In every other block they stay 0.
            double Main = 0;
            double Fault = 0;
            double R1 = 0;
            int repetition;
            // parallel is set only by the VoltageInfluence switch, to 5 or 2. Any other
            // VoltageInfluence value leaves it at 0, so the voltage-influence loops run zero times
            // and no pause is added either.
            int parallel = 0;
            int r;
            int voltagePoint;
            int injectionPoint;
            int nTimeSetting;


            // These locals copy template values once, before any block runs. Later writes to the
            // same template properties inside the loops do not update the copies.
            int CurveResponseToTimeVaryingValue = TestTemplate.elvotecRelay.CurveResponseToTimeVaryingValue;
            int NominalCurrentResponseToTimeVaryingValue = TestTemplate.elvotecRelay.NominalCurrentResponseToTimeVaryingValue;
            double G1ResponseToTimeVaryingValue = TestTemplate.elvotecRelay.G1ResponseToTimeVaryingValue;
            double G2ResponseToTimeVaryingValue = TestTemplate.elvotecRelay.G2ResponseToTimeVaryingValue;

            double PickupRangeStartAccuracyOfSettingValue = TestTemplate.elvotecRelay.PickupRangeStartAccuracyOfSettingValue;
            double PickupRangeEndAccuracyOfSettingValue = TestTemplate.elvotecRelay.PickupRangeEndAccuracyOfSettingValue;
            double PickupRangeStartResetRatioDetermination = TestTemplate.elvotecRelay.PickupRangeStartResetRatioDetermination;
            double PickupRangeEndResetRatioDetermination = TestTemplate.elvotecRelay.PickupRangeEndResetRatioDetermination;
            double ResetCharacteristicResetRatioDetermination = TestTemplate.elvotecRelay.ResetCharacteristicResetRatioDetermination;
            double OperateCurrenrStartStartAndOperateTime = TestTemplate.elvotecRelay.OperateCurrenrStartStartAndOperateTime;
            double OperateCurrentEndStartAndOperateTime = TestTemplate.elvotecRelay.OperateCurrentEndStartAndOperateTime;
            double OperateTimeStartStartAndOperateTime = TestTemplate.elvotecRelay.OperateTimeStartStartAndOperateTime;
            double OperateTimeEndStartAndOperateTime = TestTemplate.elvotecRelay.OperateTimeEndStartAndOperateTime;
            int CurveStartAndOperateTime = TestTemplate.elvotecRelay.CurveStartAndOperateTime;
            // Starts at 4, but each block that uses it as a loop bound assigns it again to 4 or 2
            // just before its phase loop, based on that block's ProtectionType field. With n
            // starting at 1, a bound of 4 gives phases 1 to 3 and a bound of 2 gives phase 1 only.
            int MiscorSchneiderStartAndOperateTime = 4;
            double RelativeCurrentTolStartAndOperate = TestTemplate.elvotecRelay.RelativeCurrentTolStartAndOperate;
            double AbsoluteCurrentTolStartAndOperate = TestTemplate.elvotecRelay.AbsoluteCurrentTolStartAndOperate;
            double RelativeTimeTolStartAndOperate = TestTemplate.elvotecRelay.RelativeTimeTolStartAndOperate;
            double AbsoluteTimeTolStartAndOperate = TestTemplate.elvotecRelay.AbsoluteTimeTolStartAndOperate;
            double StartTimeStartAndOperateTime = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime;
            // Local copy taken before the loop at the start-and-operate block. That loop
            // overwrites TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime on each pass,
            // but this local keeps the value from before the method ran.
            double TimeSettingStartAndOperateTime = TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime;
            int CurveResetTime = TestTemplate.elvotecRelay.CurveResetTime;
            // Phase-loop bound for the reset-time test. It is set to 4 or 2 from
            // ProtectionType_ResetTime_151 right before each use, so the initial 4 is always
            // replaced.
            int MiscorSchneiderResetTime = 4;
            double StartTimeRangeResetTime = TestTemplate.elvotecRelay.StartTimeRangeResetTime;
            double EndTimeRangeResetTime = TestTemplate.elvotecRelay.EndTimeRangeResetTime;
            double StartCurrentRangeResetTime = TestTemplate.elvotecRelay.StartCurrentRangeResetTime;
            double EndCurrentRangeResetTime = TestTemplate.elvotecRelay.EndCurrentRangeResetTime;
            double RelCurrentTolResetTime = TestTemplate.elvotecRelay.RelCurrentTolResetTime;
            double AbsCurrentTolResetTime = TestTemplate.elvotecRelay.AbsCurrentTolResetTime;
            double RelTimeTolResetTime = TestTemplate.elvotecRelay.RelTimeTolResetTime;
            double AbsTimeTolResetTime = TestTemplate.elvotecRelay.AbsTimeTolResetTime;
            // MiscOvershootTime is the phase-loop bound for both overshoot branches, and it is
            // reassigned to 4 or 2 before use. The three doubles after it start at 0 and are
            // filled only by the start-and-operate-time curve switch, even though their names
            // mention overshoot. Curve 0 there explicitly keeps all three at 0.
            int MiscOvershootTime = 4;
            double InjectedCurrentOvershootTime = 0;
            double StartTimeRangeOvershootTime = 0;
            double EndTimeRangeOvershootTime = 0;


            // Passed only to InsertOvershootTimeStep2 in the branch taken when
            // Step1OvershootTimechk is false. The step-1 branch gets its values from the curve
            // switch instead.
            double injectionCurrentTimeOvershootTime = TestTemplate.elvotecRelay.InjectionCurrentTimeOvershootTime;
            int CurveStep1OvershootTime = TestTemplate.elvotecRelay.CurveStep1OvershootTime;
            int NominalCurrentStep1OvershootTime = TestTemplate.elvotecRelay.NominalCurrentStep1OvershootTime;
            double NominalVoltageVoltageInfluence = TestTemplate.elvotecRelay.NominalVoltageVoltageInfluence;
            double CurrentSettingVoltageInfluence = TestTemplate.elvotecRelay.CurrentSettingVoltageInfluence;
            double AccuracyOfPickupVoltageInfluence = TestTemplate.elvotecRelay.AccuracyOfPickupVoltageInfluence;
            int VoltageInfluence = TestTemplate.elvotecRelay.VoltageInfluence;
            // Has no initial value. Every Miscellaneous branch assigns it 2 or 4 before its phase
            // loop, which C# definite assignment requires before the loop condition can read it.
            int MisorScheider;

            // Called once, before the test type is checked. It therefore runs even when no block
            // below matches, and the method then only clears and runs the closing refresh calls.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();

            // The Elvotec and Miscellaneous blocks are separate ifs tested against the same
            // RelayTestType, so only the block that matches runs. Inside each block, every test
            // kind is its own if on the selected method, so one call builds only the selected
            // test.
            if (TestTemplate.elvotecRelay.RelayTestType == RelayTestTypes.Elvotec)
            {

                // Response to a time-varying value: only the trip contact on input 0 is watched,
                // and the current output type is Normal rather than the Semi used by the other
                // current tests. Every row receives the curve triple chosen by the switch below.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.ResponseToTimeVaryingValue)
                {
                    // All six voltage channel targets become Null, so this test drives current
                    // channels only. The matching labels follow in the next group.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;

                    // Each label is taken from GetDescription of the same enum value assigned as
                    // the target, so the label text stays in step with the target. A change to one
                    // of the targets above needs the same change here.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();



                    // Current channels 3 to 5 are cleared. Channels 0 to 2 depend on the
                    // protection type just below.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();

                    // ProtectionType 0 maps three current channels (Signal_I, Measuerd_I,
                    // Measured_V), and any other value maps only channel 0. This matches nTMS
                    // further down: type 0 runs phases 1 to 3 and other types run phase 1 only.
                    if (TestTemplate.elvotecRelay.ProtectionType_ResponseToTimeVaryingValue_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();

                    }
                    else
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }

                    // The voltage output type is set to Current and the current output type to
                    // Normal. The other current-based Elvotec tests use Semi for the current
                    // output type instead.
                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Normal;

                    // Input 0 becomes the Trigger contact and inputs 1 to 9 are cleared. This and
                    // the groups below index ContactDataList from 0 to 9 and the binary outputs
                    // from 0 to 3, so those lists must hold at least ten and four entries.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;

                    // Turns off ShowActual for current channels 0 to 2 only. Channels 3 to 5 keep
                    // whatever ShowActual setting they had before this call.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;

                    // Input 0 is labelled "Trip" to match its Trigger target. Every cleared input
                    // is labelled "Not Used".
                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    // All ten binary inputs are set to the Wet contact type, whatever their
                    // target.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    // All four binary outputs are cleared and labelled "Not Used". No test in this
                    // method drives a binary output.
                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    // All ten inputs use the Normal actual-signal type. The next group turns
                    // inversion off for each of them.
                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;

                    // Runs after every channel and contact write of the block and before any pause
                    // or row is inserted. Every block in this method keeps that order.
                    UpdateShowActualSignalsInDiagrams();


                    // Comes right after the diagram update and still before the first
                    // InsertPauseState. This is the same order the other blocks use.
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();


                    // Maps the curve index 0 to 10 to the (InjectI, InjectV, relation) triple
                    // passed with every row. For example, curve 4 gives 8.9341, 2.0938 and
                    // 0.17966. Curves 0 to 3 all have relation 0. An index outside 0 to 10 matches
                    // no case and leaves all three at 0.
                    switch (CurveResponseToTimeVaryingValue)
                    {
                        case 0:

                            InjectI = 0.14;
                            InjectV = 0.02;
                            relation = 0;


                            break;
                        case 1:

                            InjectI = 13.5;
                            InjectV = 1;
                            relation = 0;

                            break;


                        case 2:

                            InjectI = 80;
                            InjectV = 2;
                            relation = 0;


                            break;

                        case 3:

                            InjectI = 120;
                            InjectV = 1;
                            relation = 0;


                            break;
                        case 4:

                            InjectI = 8.9341;
                            InjectV = 2.0938;
                            relation = 0.17966;

                            break;
                        case 5:


                            InjectI = 3.922;
                            InjectV = 2;
                            relation = 0.0982;

                            break;

                        case 6:

                            InjectI = 5.64;
                            InjectV = 2;
                            relation = 0.02434;

                            break;


                        case 7:

                            InjectI = 0.0103;
                            InjectV = 0.02;
                            relation = 0.0228;

                            break;

                        case 8:

                            InjectI = 0.2663;
                            InjectV = 1.2969;
                            relation = 0.03393;

                            break;

                        case 9:

                            InjectI = 5.6143;
                            InjectV = 1;
                            relation = 2.18592;

                            break;

                        case 10:

                            InjectI = 0.4797;
                            InjectV = 1.5625;
                            relation = 0.21359;
                            break;
                    }

                    // Curves 0 to 3 use TMS 1 and every higher index uses TMS 5, including indices
                    // above 10 that the switch ignored. Negative indices also fall on the TMS 1
                    // side. TMS only appears in the pause text.
                    if (CurveResponseToTimeVaryingValue <= 3)
                    {
                        TMS = 1;

                    }
                    else
                    {

                        TMS = 5;
                    }

                    // A nominal-current choice of 0 means 1 A, and any other value means 5 A.
                    if (NominalCurrentResponseToTimeVaryingValue == 0)
                    {

                        Isetting = 1;
                    }
                    else
                    {


                        Isetting = 5;
                    }


                    // One prompt for the whole test. For example, curve 2 with nominal choice 1
                    // gives "set Current to 5A and TMS to 1".
                    InsertPauseState("set Current to " + Isetting.ToString() + "A and TMS to " + TMS.ToString());

                    // nTMS is a loop bound, not a count. A value of 4 gives phases 1 to 3 and a
                    // value of 2 gives phase 1 only, matching the channel wiring chosen above.
                    if (TestTemplate.elvotecRelay.ProtectionType_ResponseToTimeVaryingValue_151 == 0)
                    {
                        nTMS = 4;
                    }
                    else
                    {
                        nTMS = 2;
                    }

                    // Each phase gets five identical rows, so protection type 0 yields 15 rows and
                    // any other type yields 5.
                    for (n = 1; n < nTMS; n++)
                    {
                        for (repetition = 0; repetition < 5; repetition++)
                        {
                            // All five repetitions per phase pass the same arguments: the local
                            // Isetting, the phase n, G1 and G2 from the template, and the curve
                            // triple.
                            InsertResponseToTimeVaryingValue("Time varying value", CurveResponseToTimeVaryingValue, Isetting, n, G1ResponseToTimeVaryingValue, G2ResponseToTimeVaryingValue, InjectI, InjectV, relation);
                        }
                    }



                }



                // Accuracy of the setting value: the start contact on input 0 is watched and the
                // current output type is Semi. The block walks ten pickup points, with a prompt
                // before each one.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.AccuracyOfSettingValue)
                {
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();



                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();


                    // Same protection-type rule as the other current tests. Type 0 uses three
                    // phase channels, and any other type uses channel 0 only and runs phase 1
                    // only.
                    if (TestTemplate.elvotecRelay.ProtectionType_AccuracyOfSetting_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;


                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    }
                    else
                    {

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }



                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    // Semi current output. The reset-ratio, start-and-operate, reset-time and
                    // overshoot blocks use this setting too.
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Semi;

                    // In this test input 0 is the Start contact rather than the Trigger used by
                    // the trip-based tests. Its label below is "Start" to match.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Start;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;

                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;


                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // r indexes TestPoints from 0 to 9, so TestPoints must hold at least ten
                    // percentages. r is also passed to each row.
                    for (r = 0; r < 10; r++)
                    {

                        // Linear interpolation across the pickup range, rounded to two decimals.
                        // For example, start 1, end 11 and TestPoints[r] = 25 give 1 + 10 × 25 /
                        // 100 = 3.5. The value is written into the template field, and that field
                        // keeps the last point's value after the loop.
                        TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue = Math.Round(PickupRangeStartAccuracyOfSettingValue + (PickupRangeEndAccuracyOfSettingValue - PickupRangeStartAccuracyOfSettingValue) * TestTemplate.elvotecRelay.TestPoints[r] / 100, 2);

                        // Settings of 64 A or more get no prompt. The same test repeats inside the
                        // phase loop, so such points also get no rows. For example, start 10, end
                        // 100 and a point of 70 give 73, and that point is skipped entirely.
                        if (TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue < 64)
                        {
                            InsertPauseState("Change Setting to " + TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue.ToString() + "A");
                        }

                        // Same phase rule as the channel wiring: type 0 runs phases 1 to 3 and any
                        // other type runs phase 1 only.
                        if (TestTemplate.elvotecRelay.ProtectionType_AccuracyOfSetting_151 == 0)
                        {
                            MiscorSchneiderStartAndOperateTime = 4;
                        }
                        else
                        {
                            MiscorSchneiderStartAndOperateTime = 2;
                        }
                        for (n = 1; n < MiscorSchneiderStartAndOperateTime; n++)
                        {
                            for (repetition = 0; repetition < 5; repetition++)
                            {
                                // Repeats the 64 A check from the prompt. The value does not
                                // change inside these loops, so either all rows for the point are
                                // added or none are.
                                if (TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue < 64)
                                {
                                    // The label carries phase and setting, for example "Accuracy
                                    // Of Pickup, Phase2, 3.5A". The call receives the range ends,
                                    // n and r rather than the computed setting, which sits in
                                    // TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue at
                                    // that moment. The trigger condition is _10.
                                    InsertAccuracyOfSettingValue("Accuracy Of Pickup, Phase" + n.ToString() + ", " + TestTemplate.elvotecRelay.IsettingAccuracyOfSettingValue.ToString() + "A", TriggerConditions._10, PickupRangeStartAccuracyOfSettingValue, PickupRangeEndAccuracyOfSettingValue, n, r);

                                }
                            }
                        }
                    }

                }





                // Reset ratio determination: the trip trigger is on input 0 and an optional start
                // contact is on input 1. The current channels are wired first, but the resulting
                // targets match the other current tests.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.ResetRatioDetermination)
                {


                    // Type 0 wires three current channels and any other type wires only channel 0.
                    // The phase loop below uses the same test.
                    if (TestTemplate.elvotecRelay.ProtectionType_ResetRatioDetermination_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    }
                    else
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }


                    // The voltage channels are cleared after the current channels here. The order
                    // of these writes does not change the final targets, because all of them are
                    // set before the refresh calls.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;



                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();






                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();

                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Semi;

                    // Index 1 is left out of this group because the
                    // Trigger_ResetRatioDetermination_151 check below sets both its target and its
                    // label.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;



                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";

                    // Only a value of exactly 1 turns input 1 into a Start contact labelled "Is
                    // Dropping". Any other value clears it. The reset-time block tests for 0
                    // instead, so a value of 2 clears the input here but enables it there.
                    if (TestTemplate.elvotecRelay.Trigger_ResetRatioDetermination_151 == 1)
                    {
                        HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;
                        HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Is Dropping";
                    }
                    else
                    {
                        HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Null;
                        HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Not Used";
                    }
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;


                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // Ten pickup points as in the accuracy test, but with no 64 A limit. Every
                    // point gets a prompt and its rows.
                    for (r = 0; r < 10; r++)
                    {

                        // Same interpolation as the accuracy test, over the reset-ratio range. For
                        // example, start 2, end 4 and a point of 50 give 3.
                        TestTemplate.elvotecRelay.IsettingResetRatioDetermination = Math.Round(PickupRangeStartResetRatioDetermination + (PickupRangeEndResetRatioDetermination - PickupRangeStartResetRatioDetermination) * TestTemplate.elvotecRelay.TestPoints[r] / 100, 2);


                        // Prompts before every point, for example "Change Setting to 3A". The
                        // operator changes the relay setting before the rows that follow run.
                        InsertPauseState("Change Setting to " + TestTemplate.elvotecRelay.IsettingResetRatioDetermination.ToString() + "A");


                        // The phase bound comes from the reset-ratio protection type: 4 for type
                        // 0, otherwise 2.
                        if (TestTemplate.elvotecRelay.ProtectionType_ResetRatioDetermination_151 == 0)
                        {
                            MiscorSchneiderStartAndOperateTime = 4;
                        }
                        else
                        {
                            MiscorSchneiderStartAndOperateTime = 2;
                        }
                        for (n = 1; n < MiscorSchneiderStartAndOperateTime; n++)
                        {
                            for (repetition = 0; repetition < 5; repetition++)
                            {

                                // Five rows per phase. The call passes a short title, a label with
                                // phase and setting, the range ends, n and r. The computed setting
                                // is not an argument; it is in
                                // TestTemplate.elvotecRelay.IsettingResetRatioDetermination.
                                InsertResetRatioDetermination("Reset Ratio Deter.", "Reset Ratio Deter. , phase" + n.ToString() + "," + TestTemplate.elvotecRelay.IsettingResetRatioDetermination.ToString() + "A", PickupRangeStartResetRatioDetermination, PickupRangeEndResetRatioDetermination, n, r);
                            }
                        }

                    }




                }


                // Start and operate time: trip on input 0 and start on input 1. The block loops
                // over three time settings, three current settings, five injection multipliers and
                // the phases.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.StartAndOperateTime)
                {
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();



                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();

                    // Type 0 wires three current channels and any other type wires only channel 0.
                    // The phase loop inside the injection loop uses the same test.
                    if (TestTemplate.elvotecRelay.ProtectionType_StartAndOperateTime_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    }
                    else
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }

                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Semi;

                    // Two contacts are watched here: the Trigger on input 0 and the Start on input
                    // 1. Their labels below are "Trip" and "Start".
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;

                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;

                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // Curve indices run from 0 to 11 here. Index 0 gives all zeros, and indices 1
                    // to 11 hold the same triples as indices 0 to 10 of the time-varying switch,
                    // one place higher. For example, curve 5 gives 8.9341, 2.0938 and 0.17966.
                    // Indices outside 0 to 11 keep the zeros.
                    switch (CurveStartAndOperateTime)
                    {
                        case 0:
                            InjectedCurrentOvershootTime = 0;
                            StartTimeRangeOvershootTime = 0;
                            EndTimeRangeOvershootTime = 0;

                            break;
                        case 1:

                            InjectedCurrentOvershootTime = 0.14;
                            StartTimeRangeOvershootTime = 0.02;
                            EndTimeRangeOvershootTime = 0;

                            break;

                        case 2:

                            InjectedCurrentOvershootTime = 13.5;
                            StartTimeRangeOvershootTime = 1;
                            EndTimeRangeOvershootTime = 0;


                            break;

                        case 3:

                            InjectedCurrentOvershootTime = 80;
                            StartTimeRangeOvershootTime = 2;
                            EndTimeRangeOvershootTime = 0;


                            break;
                        case 4:


                            InjectedCurrentOvershootTime = 120;
                            StartTimeRangeOvershootTime = 1;
                            EndTimeRangeOvershootTime = 0;

                            break;
                        case 5:


                            InjectedCurrentOvershootTime = 8.9341;
                            StartTimeRangeOvershootTime = 2.0938;
                            EndTimeRangeOvershootTime = 0.17966;

                            break;

                        case 6:

                            InjectedCurrentOvershootTime = 3.922;
                            StartTimeRangeOvershootTime = 2;
                            EndTimeRangeOvershootTime = 0.0982;

                            break;


                        case 7:

                            InjectedCurrentOvershootTime = 5.64;
                            StartTimeRangeOvershootTime = 2;
                            EndTimeRangeOvershootTime = 0.02434;


                            break;

                        case 8:

                            InjectedCurrentOvershootTime = 0.0103;
                            StartTimeRangeOvershootTime = 0.02;
                            EndTimeRangeOvershootTime = 0.0228;
                            break;

                        case 9:

                            InjectedCurrentOvershootTime = 0.2663;
                            StartTimeRangeOvershootTime = 1.2969;
                            EndTimeRangeOvershootTime = 0.03393;

                            break;

                        case 10:

                            InjectedCurrentOvershootTime = 5.6143;
                            StartTimeRangeOvershootTime = 1;
                            EndTimeRangeOvershootTime = 2.18592;


                            break;

                        case 11:

                            InjectedCurrentOvershootTime = 0.4797;
                            StartTimeRangeOvershootTime = 1.5625;
                            EndTimeRangeOvershootTime = 0.21359;

                            break;
                    }


                    // Three time settings from TimeSettingTestPoints, each with three current
                    // settings nested inside. That makes nine prompts in total.
                    for (nTimeSetting = 0; nTimeSetting < 3; nTimeSetting++)
                    {
                        // Interpolates the time setting from a percentage and rounds it to two
                        // decimals. For example, start 0.1, end 1.1 and a point of 50 give 0.6.
                        // This overwrites the template property but not the local copied before
                        // the loop.
                        TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime = Math.Round(OperateTimeStartStartAndOperateTime + (OperateTimeEndStartAndOperateTime - OperateTimeStartStartAndOperateTime) * TestTemplate.elvotecRelay.TimeSettingTestPoints[nTimeSetting] / 100, 2);


                        for (nIsetting = 0; nIsetting < 3; nIsetting++)
                        {
                            // Same interpolation over the operate-current range using
                            // CurrentSettingTestPoints. It is written to
                            // TestTemplate.elvotecRelay.Isetting, which the 64 A check and the
                            // labels below read.
                            TestTemplate.elvotecRelay.Isetting = Math.Round(OperateCurrenrStartStartAndOperateTime + (OperateCurrentEndStartAndOperateTime - OperateCurrenrStartStartAndOperateTime) * TestTemplate.elvotecRelay.CurrentSettingTestPoints[nIsetting] / 100, 2);



                            // One prompt per time and current pair. The text joins "set Time to"
                            // directly to the number with no space between them.
                            InsertPauseState("Set Cerrent to " + TestTemplate.elvotecRelay.Isetting.ToString() + "A, and set Time to" + TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime.ToString());



                            // nInjectI selects one of five entries in
                            // InjectedCurrentTestPointsStartANdOperateTime. Each entry is a
                            // multiplier of Isetting, so the array must hold at least five values.
                            for (nInjectI = 0; nInjectI < 5; nInjectI++)
                            {
                                // The bound is recomputed on every injection pass, but the result
                                // only depends on the protection type, so it is the same on each
                                // pass.
                                if (TestTemplate.elvotecRelay.ProtectionType_StartAndOperateTime_151 == 0)
                                {
                                    MiscorSchneiderStartAndOperateTime = 4;
                                }
                                else
                                {
                                    MiscorSchneiderStartAndOperateTime = 2;
                                }
                                for (n = 1; n < MiscorSchneiderStartAndOperateTime; n++)
                                {
                                    // Skips a row when Isetting times the multiplier exceeds 64.
                                    // For example, Isetting 20 with multiplier 2 gives 40 and the
                                    // row is added, while multiplier 5 gives 100 and it is
                                    // skipped. Exactly 64 is allowed here, whereas the accuracy
                                    // test skips 64.
                                    if (TestTemplate.elvotecRelay.Isetting * TestTemplate.elvotecRelay.InjectedCurrentTestPointsStartANdOperateTime[nInjectI] <= 64)
                                    {

                                        // The row is identified by phase, time index, current
                                        // index and injection index, with T always 0. It also gets
                                        // the ranges, the tolerances, the start time and the curve
                                        // triple from the switch. At most 3 × 3 × 5 × 3 = 135 rows
                                        // are added.
                                        InsertStartAndOperateTime("phase" + n.ToString() + ", " + TestTemplate.elvotecRelay.Isetting.ToString() + "A Time settinig: " + TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime.ToString(), "Initial test current", TriggerConditions._10, OperateCurrenrStartStartAndOperateTime, OperateCurrentEndStartAndOperateTime, OperateTimeStartStartAndOperateTime, OperateTimeEndStartAndOperateTime, RelativeCurrentTolStartAndOperate, AbsoluteCurrentTolStartAndOperate, RelativeTimeTolStartAndOperate, AbsoluteTimeTolStartAndOperate, StartTimeStartAndOperateTime, CurveStartAndOperateTime, n, nTimeSetting, T, nIsetting, nInjectI, InjectedCurrentOvershootTime, StartTimeRangeOvershootTime, EndTimeRangeOvershootTime);


                                    }


                                }
                            }
                        }

                    }


                }




                // Reset time: trip on input 0 and an optional start contact on input 1, with
                // triggers _01 and then _10 on each row. There is no current limit check in this
                // block.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.ResetTime)
                {
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();



                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();

                    // Type 0 wires three current channels and any other type wires only channel 0.
                    // MiscorSchneiderResetTime follows the same rule inside the loops.
                    if (TestTemplate.elvotecRelay.ProtectionType_ResetTime_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    }
                    else
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }

                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Semi;

                    // Input 1 is left out here because the Trigger_ResetTime_151 check below sets
                    // its target and label.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;


                    // A value of 0 clears input 1 and any other value makes it a Start contact
                    // labelled "Dropping". This is the reverse test from the reset-ratio block,
                    // which enables the input only for 1.
                    if (TestTemplate.elvotecRelay.Trigger_ResetTime_151 == 0)
                    {

                        HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Null;
                        HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Not Used";
                    }
                    else
                    {
                        HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;
                        HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Dropping";
                    }

                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;

                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // Each curve index from 0 to 10 sets five values. Main, Fault and R1 repeat
                    // the time-varying triple for the same index, and InjectI and InjectV have
                    // their own values. For example, curve 1 gives InjectI 43.2, InjectV 2, Main
                    // 13.5, Fault 1 and R1 0. An unmatched index leaves all five at 0.
                    switch (CurveResetTime)
                    {
                        case 0:

                            InjectI = 9.7;
                            InjectV = 2;
                            Main = 0.14;
                            Fault = 0.02;
                            R1 = 0;

                            break;

                        case 1:

                            InjectI = 43.2;
                            InjectV = 2;
                            Main = 13.5;
                            Fault = 1;
                            R1 = 0;

                            break;

                        case 2:

                            InjectI = 58.2;
                            InjectV = 2;
                            Main = 80;
                            Fault = 2;
                            R1 = 0;


                            break;

                        case 3:

                            InjectI = 80;
                            InjectV = 2;
                            Main = 120;
                            Fault = 1;
                            R1 = 0;


                            break;

                        case 4:


                            InjectI = 8.8;
                            InjectV = 2.0938;
                            Main = 8.9341;
                            Fault = 2.0938;
                            R1 = 0.17966;


                            break;

                        case 5:

                            InjectI = 4.32;
                            InjectV = 2;
                            Main = 3.922;
                            Fault = 2;
                            R1 = 0.0982;


                            break;

                        case 6:

                            InjectI = 5.82;
                            InjectV = 2;
                            Main = 5.64;
                            Fault = 2;
                            R1 = 0.02434;

                            break;

                        case 7:

                            InjectI = 0.97;
                            InjectV = 2;
                            Main = 0.0103;
                            Fault = 0.02;
                            R1 = 0.0228;

                            break;

                        case 8:

                            InjectI = 0.831;
                            InjectV = 1.2969;
                            Main = 0.2663;
                            Fault = 1.2969;
                            R1 = 0.03393;


                            break;
                        case 9:

                            InjectI = 12.9;
                            InjectV = 1;
                            Main = 5.6143;
                            Fault = 1;
                            R1 = 2.18592;

                            break;
                        case 10:


                            InjectI = 1.0394;
                            InjectV = 1.5625;
                            Main = 0.4797;
                            Fault = 1.5625;
                            R1 = 0.21359;

                            break;
                    }


                    // Same three-by-three grid of time and current settings as the
                    // start-and-operate test, but over the reset-time ranges.
                    for (nTimeSetting = 0; nTimeSetting < 3; nTimeSetting++)
                    {
                        // Interpolates between the reset-time start and end using
                        // TimeSettingTestPoints and rounds to two decimals. The result is written
                        // to TimeSettingResetTime.
                        TestTemplate.elvotecRelay.TimeSettingResetTime = Math.Round(StartTimeRangeResetTime + (EndTimeRangeResetTime - StartTimeRangeResetTime) * TestTemplate.elvotecRelay.TimeSettingTestPoints[nTimeSetting] / 100, 2);


                        for (nIsetting = 0; nIsetting < 3; nIsetting++)
                        {
                            // Overwrites the shared TestTemplate.elvotecRelay.Isetting with the
                            // reset-time current range. The start-and-operate and overshoot blocks
                            // write the same field.
                            TestTemplate.elvotecRelay.Isetting = Math.Round(StartCurrentRangeResetTime + (EndCurrentRangeResetTime - StartCurrentRangeResetTime) * TestTemplate.elvotecRelay.CurrentSettingTestPoints[nIsetting] / 100, 2);

                            // One prompt per time and current pair, which makes nine in all. The
                            // wording matches the start-and-operate prompt.
                            InsertPauseState("Set Cerrent to " + TestTemplate.elvotecRelay.Isetting.ToString() + "A, and set Time to" + TestTemplate.elvotecRelay.TimeSettingResetTime.ToString());

                            // Five injection indices per pair. Unlike the start-and-operate test,
                            // there is no check against 64 A, so every index produces rows.
                            for (nInjectI = 0; nInjectI < 5; nInjectI++)
                            {

                                // The phase bound is 4 for type 0 and 2 otherwise, recomputed on
                                // each injection pass with the same result.
                                if (TestTemplate.elvotecRelay.ProtectionType_ResetTime_151 == 0)
                                {
                                    MiscorSchneiderResetTime = 4;
                                }
                                else
                                {
                                    MiscorSchneiderResetTime = 2;
                                }
                                for (n = 1; n < MiscorSchneiderResetTime; n++)
                                {
                                    // Each row has an empty first string, the "2*Isetting" text
                                    // and a phase/setting label. It gets trigger conditions _01
                                    // then _10, the ranges and tolerances, the indices with T = 0,
                                    // and the curve values. relation is still 0 here. The block
                                    // adds 3 × 3 × 5 × phases rows, for example 135 for type 0.
                                    InsertResetTime("", "2*Isetting", "phase" + n.ToString() + ", " + TestTemplate.elvotecRelay.Isetting.ToString() + "A Time settinig: " + TestTemplate.elvotecRelay.TimeSettingResetTime.ToString(), TriggerConditions._01, TriggerConditions._10, StartTimeRangeResetTime, EndTimeRangeResetTime, StartCurrentRangeResetTime, EndCurrentRangeResetTime, RelCurrentTolResetTime, AbsCurrentTolResetTime, RelTimeTolResetTime, AbsTimeTolResetTime, CurveResetTime, n, nTimeSetting, T, nIsetting, nInjectI, InjectI, InjectV, relation, Main, Fault, R1);

                                }
                            }
                        }

                    }


                }




                // Overshoot time: trip on input 0 only. Step1OvershootTimechk picks either the
                // step-1 rows or the step-2 rows, and both branches share the same setting and
                // prompt.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.OvershootTime)
                {
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();



                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();


                    // Type 0 wires three current channels and any other type wires only channel 0.
                    // MiscOvershootTime follows the same rule.
                    if (TestTemplate.elvotecRelay.ProtectionType_OvershootTime_151 == 0)
                    {
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;


                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    }
                    else
                    {

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Null.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Null.GetDescription();
                    }



                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Current;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Semi;

                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.Null;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Null;

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;

                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[3].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[4].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[5].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[6].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[7].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[8].Label = "Not Used";
                    HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Not Used";


                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Wet;


                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Null;
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Null;

                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "Not Used";
                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "Not Used";

                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal;
                    HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal;

                    HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[8].IsReverse = false;
                    HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;

                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();



                    // True runs the step-1 branch with a curve triple. False runs the step-2
                    // branch, which uses the injection-current-time value and skips the switch.
                    if (TestTemplate.elvotecRelay.Step1OvershootTimechk == true)
                    {

                        // Indices 1 to 11 give the same triples as indices 0 to 10 of the
                        // time-varying switch. Index 0 and any unmatched index leave InjectI,
                        // InjectV and relation at 0.
                        switch (CurveStep1OvershootTime)
                        {
                            case 1:

                                InjectI = 0.14;
                                InjectV = 0.02;
                                relation = 0;

                                break;

                            case 2:

                                InjectI = 13.5;
                                InjectV = 1;
                                relation = 0;

                                break;

                            case 3:

                                InjectI = 80;
                                InjectV = 2;
                                relation = 0;
                                break;

                            case 4:
                                InjectI = 120;
                                InjectV = 1;
                                relation = 0;

                                break;

                            case 5:

                                InjectI = 8.9341;
                                InjectV = 2.0938;
                                relation = 0.17966;

                                break;

                            case 6:

                                InjectI = 3.922;
                                InjectV = 2;
                                relation = 0.0982;

                                break;

                            case 7:

                                InjectI = 5.64;
                                InjectV = 2;
                                relation = 0.02434;
                                break;
                            case 8:

                                InjectI = 0.0103;
                                InjectV = 0.02;
                                relation = 0.0228;

                                break;

                            case 9:

                                InjectI = 0.2663;
                                InjectV = 1.2969;
                                relation = 0.03393;

                                break;

                            case 10:

                                InjectI = 5.6143;
                                InjectV = 1;
                                relation = 2.18592;

                                break;

                            case 11:

                                InjectI = 0.4797;
                                InjectV = 1.5625;
                                relation = 0.21359;

                                break;



                            case 0:
                                break;
                        }


                        // The nominal choice 0 writes 1 A into the shared template Isetting, and
                        // any other value writes 5 A.
                        if (NominalCurrentStep1OvershootTime == 0)
                        {
                            TestTemplate.elvotecRelay.Isetting = 1;
                        }
                        else
                        {
                            TestTemplate.elvotecRelay.Isetting = 5;
                        }

                        // The time setting in the prompt is read straight from
                        // TimeSetting_OvershootTime_151; nothing in this method computes it.
                        InsertPauseState("Set Current to: " + TestTemplate.elvotecRelay.Isetting.ToString() + "A and time setting to: " + TestTemplate.elvotecRelay.TimeSetting_OvershootTime_151.ToString());

                        if (TestTemplate.elvotecRelay.ProtectionType_OvershootTime_151 == 0)
                        {
                            MiscOvershootTime = 4;
                        }
                        else
                        {
                            MiscOvershootTime = 2;
                        }
                        // Up to three phases with five identical rows each, giving 15 or 5 rows.
                        for (n = 1; n < MiscOvershootTime; n++)
                        {

                            for (repetition = 0; repetition < 5; repetition++)
                            {

                                // Every step-1 row gets trigger _10, the nominal-current choice,
                                // the curve index, the phase and the triple from the switch.
                                InsertOvershootTimeStep1("", "OvershootStep1", TriggerConditions._10, NominalCurrentStep1OvershootTime, CurveStep1OvershootTime, n, InjectI, InjectV, relation);


                            }
                        }

                    }
                    else
                    {

                        // Same 1 A or 5 A rule as the step-1 branch, written to the same template
                        // field.
                        if (NominalCurrentStep1OvershootTime == 0)
                        {
                            TestTemplate.elvotecRelay.Isetting = 1;
                        }
                        else
                        {
                            TestTemplate.elvotecRelay.Isetting = 5;
                        }

                        InsertPauseState("Set Current to: " + TestTemplate.elvotecRelay.Isetting.ToString() + "A and time setting to: " + TestTemplate.elvotecRelay.TimeSetting_OvershootTime_151.ToString());

                        // The phase bound is 4 for type 0 and 2 otherwise, as in step 1.
                        if (TestTemplate.elvotecRelay.ProtectionType_OvershootTime_151 == 0)
                        {
                            MiscOvershootTime = 4;
                        }
                        else
                        {
                            MiscOvershootTime = 2;
                        }
                        for (n = 1; n < MiscOvershootTime; n++)
                        {

                            for (repetition = 0; repetition < 5; repetition++)
                            {

                                // Step-2 rows pass the injection-current-time value, the step-1
                                // curve index, the nominal choice and the phase. The curve triple
                                // is not computed on this path.
                                InsertOvershootTimeStep2("Max Trip Time - 5ms", "Zero injection", TriggerConditions._10, injectionCurrentTimeOvershootTime, CurveStep1OvershootTime, NominalCurrentStep1OvershootTime, n);


                            }
                        }

                    }


                }




                // Voltage influence: this is the only Elvotec test that drives voltage channels.
                // Both output types are Normal, the start contact is on input 1, and it always
                // runs three phases, whatever the protection type.
                if (TestTemplate.elvotecRelay.IEC60255151 == IEC_60255_151.VoltageInfluence)
                {

                    // Voltage channels 0 to 2 carry Signal_V, Measured_V and Signal_I. The labels
                    // set below match these targets.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Signal_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Measured_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Signal_I;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;


                    // Current channels 0 to 2 are wired here without any protection-type check,
                    // unlike the current-only tests.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Signal_I;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Measuerd_I;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Measured_V;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Signal_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();

                    // Both output types are set to Normal. The Miscellaneous block instead uses
                    // Volt for the current output type.
                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Normal;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Normal;

                    // Only input 1 is set in this block. Input 0, inputs 2 to 9 and the binary
                    // outputs keep whatever settings they had before this method ran.
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;


                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    // The device voltage limit is set to 300. Every block that drives voltage
                    // channels sets this same value.
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;


                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // Case 0 gives five passes and a prompt with the current setting. Case 1 gives
                    // two passes, and its prompt also asks for the voltage threshold. Any other
                    // value adds neither a prompt nor rows.
                    switch (VoltageInfluence)
                    {
                        case 0:
                            parallel = 5;
                            InsertPauseState("Enable " + TestTemplate.elvotecRelay.VoltageInfluenceText + ", Set current to" + TestTemplate.elvotecRelay.CurrentSettingVoltageInfluence.ToString() + " A");
                            break;

                        case 1:
                            parallel = 2;
                            InsertPauseState("Enable " + TestTemplate.elvotecRelay.VoltageInfluenceText + ", set Volt. Thrshold to" + TestTemplate.elvotecRelay.VoltThreshVoltageInfluence.ToString() + ", Set current to" + TestTemplate.elvotecRelay.CurrentSettingVoltageInfluence.ToString() + "A");
                            break;
                    }

                    // r from 0 to parallel − 1, phases 1 to 3 and five repetitions give 75 rows
                    // for case 0 and 30 rows for case 1.
                    for (r = 0; r < parallel; r++)
                    {
                        for (n = 1; n < 4; n++)
                        {

                            for (K = 0; K < 5; K++)
                            {
                                // r is passed as the point index together with the mode and the
                                // phase. The nominal voltage, current setting and accuracy come
                                // from the copies taken at the start.
                                InsertVoltageInfluence(TestTemplate.elvotecRelay.VoltageInfluenceText, NominalVoltageVoltageInfluence, CurrentSettingVoltageInfluence, AccuracyOfPickupVoltageInfluence, r, VoltageInfluence, n);
                            }
                        }
                    }
                }
            }



            if (TestTemplate.elvotecRelay.RelayTestType == RelayTestTypes.Miscellaneous)
            {

                // Accuracy of the setting value for voltage protection: up to ten pickup points.
                // VoltageProtectionAccuracyOfSettingValue_127 picks the branch that writes
                // Vsetting_59_127 or the branch that writes Vsetting_27_127.
                if (TestTemplate.elvotecRelay.IEC60255127 == IEC_60255_127.AccuracyOfSettingValue_127)
                {

                    // Voltage channels 0 to 2 carry the signals here, as in the voltage-influence
                    // test.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Signal_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Measured_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Signal_I;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;


                    // All current channel targets are cleared for the voltage-based tests of this
                    // block.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Signal_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();


                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Normal;
                    // Current output type Volt is used by all three Miscellaneous test kinds.
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Volt;

                    // Only input 1 is configured, as a Start contact labelled "Start". The other
                    // contacts are left as they were.
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;

                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    // The device voltage limit is set to 300, as in the voltage-influence test.
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;
                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    // Only the value 1 selects the branch that writes Vsetting_59_127. Every other
                    // value runs the branch that writes Vsetting_27_127.
                    if (TestTemplate.elvotecRelay.VoltageProtectionAccuracyOfSettingValue_127 == 1)
                    {


                        // Ten pickup points, using the same TestPoints percentages as the current
                        // tests.
                        for (pickupPoint = 0; pickupPoint < 10; pickupPoint++)
                        {

                            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 1)
                            {
                                // For operation quantity 1, the value is interpolated and rounded
                                // up, and anything above 259 becomes 255. For example, start 100,
                                // end 300 and a point of 80 give 260, which becomes 255, while a
                                // point of 70 gives 240 unchanged.
                                TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + (TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100) > 259) ? 255 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + (TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100));

                            }
                            else
                            {
                                // For every other operation quantity, a value of 150 or more
                                // becomes 145. With the same example, 260 becomes 145.
                                TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + (TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100) >= 150) ? 145 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + (TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100));

                            }


                            // Quantity 1 allows up to 260 and quantities 0, 2 and 3 allow up to
                            // 150. With the clamping just above, any numeric value passes for
                            // quantities 0 to 3, so only other quantity codes skip the prompt here
                            // and the rows below.
                            if ((TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 3) ||
                                (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 2) ||
                                (TestTemplate.elvotecRelay.Vsetting_59_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 1) ||
                                (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 0))
                            {

                                InsertPauseState("Set Voltage to :" + TestTemplate.elvotecRelay.Vsetting_59_127.ToString());
                            }


                            // Quantities 2 and 3 run phase 1 only, and every other quantity runs
                            // phases 1 to 3.
                            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 2 || TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 3)
                            {
                                MisorScheider = 2;
                            }
                            else
                            {
                                MisorScheider = 4;
                            }



                            for (n = 1; n < MisorScheider; n++)
                            {

                                // Same limit test as the prompt. Vsetting does not change inside
                                // the phase loop, so the result is the same for every phase.
                                if ((TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 3) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 2) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 1) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59 == 0))
                                {
                                    // Only the phase and the point index are passed. The clamped
                                    // voltage is in TestTemplate.elvotecRelay.Vsetting_59_127 when
                                    // the call is made.
                                    InsertAccuracyOfSettingValue_59_127(n, pickupPoint);
                                }

                            }

                        }
                    }
                    else
                    {

                        // The Vsetting_27_127 branch: ten points again, but with no clamping of
                        // the computed setting.
                        for (settingPoint = 0; settingPoint < 10; settingPoint++)
                        {

                            // Interpolated and rounded up, with no upper clamp. For example, start
                            // 20, end 200 and a point of 90 give 182.
                            TestTemplate.elvotecRelay.Vsetting_27_127 = Math.Ceiling(TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + (TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[settingPoint] / 100);

                            // Quantity 1 allows up to 260 and quantities 0 and 2 allow up to 150.
                            // Quantity 3 is not listed, so it never gets a prompt. With the 182
                            // example, quantity 1 gets a prompt and quantity 0 is skipped.
                            if ((TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 2) ||
                                (TestTemplate.elvotecRelay.Vsetting_27_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 1) ||
                                (TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 0))
                            {

                                InsertPauseState("Set Voltage to :" + TestTemplate.elvotecRelay.Vsetting_27_127.ToString());
                            }


                            // Only quantity 2 runs a single phase here. Quantity 3 is not
                            // included, unlike in the Vsetting_59_127 branch.
                            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 2)
                            {
                                MisorScheider = 2;
                            }
                            else
                            {
                                MisorScheider = 4;
                            }



                            for (n = 1; n < MisorScheider; n++)
                            {

                                if ((TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 2) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 1) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 0))
                                {

                                    // Runs under the same check as the prompt. Points that failed
                                    // the prompt check therefore get no rows either.
                                    InsertAccuracyOfSettingValue_27_127(n, settingPoint);
                                }

                            }

                        }

                    }


                }




                // Reset ratio for voltage protection: three reset-ratio settings, each with ten
                // pickup points. VoltageProtectionResetTime_127 picks the branch that writes
                // Vsetting_59_127 or the one that writes Vsetting_27_127.
                if (TestTemplate.elvotecRelay.IEC60255127 == IEC_60255_127.ResetRatio_127)
                {




                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Signal_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Measured_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Signal_I;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;


                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Signal_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();


                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Normal;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Volt;

                    // Input 1 becomes the Start contact, as in the accuracy test of this block.
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;

                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;
                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // Only the value 1 runs the Vsetting_59_127 branch. Any other value runs the
                    // Vsetting_27_127 branch.
                    if (TestTemplate.elvotecRelay.VoltageProtectionResetTime_127 == 1)
                    {
                        // Three settings times ten points give up to 30 prompts.
                        for (settingPoint = 0; settingPoint < 3; settingPoint++)
                        {
                            // Interpolates the reset ratio from ResetRatioTestPoints_127 and
                            // rounds to two decimals. For example, start 0.9, end 1.1 and a point
                            // of 50 give 1.0.
                            TestTemplate.elvotecRelay.ResetRatioSetting_127 = Math.Round(TestTemplate.elvotecRelay.StartResetRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndResetRangeResetRatio_127 - TestTemplate.elvotecRelay.StartResetRangeResetRatio_127) * TestTemplate.elvotecRelay.ResetRatioTestPoints_127[settingPoint] / 100, 2);

                            for (pickupPoint = 0; pickupPoint < 10; pickupPoint++)
                            {

                                // Uses the same clamping rule as the accuracy test, but keyed on
                                // OperationQuantityResetTime_59_127: above 259 becomes 255 for
                                // quantity 1, and 150 or more becomes 145 otherwise.
                                if (TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 1)
                                {
                                    TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndPickupRangeResetRatio_127 - TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100) > 259) ? 255 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndPickupRangeResetRatio_127 - TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100));

                                }
                                else
                                {
                                    TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndPickupRangeResetRatio_127 - TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100) >= 150) ? 145 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndPickupRangeResetRatio_127 - TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100));

                                }

                                // For quantities 0 to 3 the clamp always keeps the value inside
                                // its limit, so only other quantity codes skip the prompt and
                                // rows.
                                if ((TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 3) ||
                                  (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 2) ||
                                  (TestTemplate.elvotecRelay.Vsetting_59_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 1) ||
                                  (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 0))
                                {

                                    // The prompt asks for both the voltage and the drop ratio, for
                                    // example "Set Voltage to: 120V & Set Drop Ratio to: 1".
                                    InsertPauseState("Set Voltage to: " + TestTemplate.elvotecRelay.Vsetting_59_127.ToString() + "V & Set Drop Ratio to: " + TestTemplate.elvotecRelay.ResetRatioSetting_127.ToString());
                                }

                                // Quantities 2 and 3 run phase 1 only, and every other quantity
                                // runs phases 1 to 3.
                                if (TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 2 || TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 3)
                                {
                                    MisorScheider = 2;
                                }
                                else
                                {
                                    MisorScheider = 4;
                                }

                                for (n = 1; n < MisorScheider; n++)
                                {
                                    if ((TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 3) ||
                                      (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 2) ||
                                      (TestTemplate.elvotecRelay.Vsetting_59_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 1) ||
                                      (TestTemplate.elvotecRelay.Vsetting_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 0))
                                    {
                                        // Receives only the phase and the pickup index. The
                                        // reset-ratio setting index is not passed; the current
                                        // ratio is in ResetRatioSetting_127.
                                        InsertResetRatio_59_127(n, pickupPoint);

                                    }

                                }


                            }
                        }
                    }
                    else
                    {
                        // The Vsetting_27_127 branch has the same three-by-ten grid, with no
                        // clamping of the voltage.
                        for (settingPoint = 0; settingPoint < 3; settingPoint++)
                        {
                            TestTemplate.elvotecRelay.ResetRatioSetting_127 = Math.Round(TestTemplate.elvotecRelay.StartResetRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndResetRangeResetRatio_127 - TestTemplate.elvotecRelay.StartResetRangeResetRatio_127) * TestTemplate.elvotecRelay.ResetRatioTestPoints_127[settingPoint] / 100, 2);

                            for (pickupPoint = 0; pickupPoint < 10; pickupPoint++)
                            {

                                // Interpolated and rounded up, with no upper clamp.
                                TestTemplate.elvotecRelay.Vsetting_27_127 = Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127 + (TestTemplate.elvotecRelay.EndPickupRangeResetRatio_127 - TestTemplate.elvotecRelay.StartPickupRangeResetRatio_127) * TestTemplate.elvotecRelay.TestPoints[pickupPoint] / 100);

                                // Limits the product of voltage and ratio rather than the voltage
                                // alone. For example, 100 × 1.05 = 105 passes for quantity 0,
                                // while 200 × 1.05 = 210 passes only for quantity 1.
                                if ((TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 2) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 1) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 0))
                                {

                                    InsertPauseState("Set Voltage to :" + TestTemplate.elvotecRelay.Vsetting_27_127.ToString() + "V & Set Drop Ratio to: " + TestTemplate.elvotecRelay.ResetRatioSetting_127.ToString());
                                }

                                // Only quantity 2 runs a single phase.
                                if (TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 2)
                                {
                                    MisorScheider = 2;
                                }
                                else
                                {
                                    MisorScheider = 4;
                                }

                                for (n = 1; n < MisorScheider; n++)
                                {
                                    if ((TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 2) ||
                                        (TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 1) ||
                                        (TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 0))
                                    {
                                        // Runs under the same product check as the prompt, so a
                                        // point without a prompt also gets no rows.
                                        InsertResetRatio_27_127(n, pickupPoint);

                                    }

                                }


                            }
                        }

                    }









                }




                // Start and operate time for voltage protection: three time settings × three
                // voltage settings × three injection multipliers × phases. Trip is on input 0 and
                // Start is on input 1.
                if (TestTemplate.elvotecRelay.IEC60255127 == IEC_60255_127.StartAndOperateTime_127)
                {


                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Signal_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Measured_V;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Signal_I;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Null;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Null;


                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Null;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Null;

                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Signal_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Null.GetDescription();

                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Signal_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Measuerd_I.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Measured_V.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Null.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Null.GetDescription();


                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Normal;
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Volt;

                    // Inputs 0 and 1 are set here, and inputs 2 to 9 keep their earlier settings.
                    HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trigger;
                    HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Wet;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;
                    HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Start";
                    HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Wet;
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;
                    UpdateShowActualSignalsInDiagrams();
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                    // The value 1 runs the branch that writes Vsetting_59_127 and
                    // InjectVoltage_59_127. Any other value runs the branch that writes
                    // Vsetting_27_127 and InjectVoltage_27_127.
                    if (TestTemplate.elvotecRelay.VoltageProtectionStartAndOperateTime_127 == 1)
                    {


                        // Three time settings, each with three voltage settings, which can give up
                        // to nine prompts.
                        for (settingPoint = 0; settingPoint < 3; settingPoint++)
                        {
                            // Interpolates the time setting from
                            // TimeSettingOverUnderVoltageTestPoints_127 and rounds to two
                            // decimals.
                            TestTemplate.elvotecRelay.TimeSetting_127 = Math.Round(TestTemplate.elvotecRelay.StartstartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartstartAndOperateTime_127) * TestTemplate.elvotecRelay.TimeSettingOverUnderVoltageTestPoints_127[settingPoint] / 100, 2);


                            for (voltagePoint = 0; voltagePoint < 3; voltagePoint++)
                            {

                                if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 1)
                                {
                                    // This test uses 259 or more as its clamp point, so exactly
                                    // 259 becomes 255 here. The accuracy and reset-ratio tests
                                    // keep 259.
                                    TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100) >= 259) ? 255 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100));

                                }
                                else
                                {
                                    // Quantities other than 1 clamp 150 or more down to 145.
                                    TestTemplate.elvotecRelay.Vsetting_59_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100) >= 150) ? 145 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100));

                                }



                                // Checks 1.2 times the setting against the limit, so a clamped
                                // value can still fail. For example, 200 × 1.2 = 240 passes for
                                // quantity 1, 220 × 1.2 = 264 fails, and for quantity 0, 130 × 1.2
                                // = 156 fails.
                                if ((TestTemplate.elvotecRelay.Vsetting_59_127 * 1.2 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 3) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 * 1.2 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 2) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 * 1.2 <= 260 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 1) ||
                                    (TestTemplate.elvotecRelay.Vsetting_59_127 * 1.2 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 0))
                                {
                                    // A failed check only skips the prompt. The injection loop
                                    // below still runs, with its own check on each injection
                                    // voltage.
                                    InsertPauseState("Set Voltage to : " + TestTemplate.elvotecRelay.Vsetting_59_127.ToString() + ", Set Time to : " + TestTemplate.elvotecRelay.TimeSetting_127.ToString());

                                }

                                // Three injection multipliers for each voltage setting.
                                for (injectionPoint = 0; injectionPoint < 3; injectionPoint++)
                                {

                                    // The multiplier is used as a factor, not divided by 100. For
                                    // example, 100 × 1.1 = 110.
                                    TestTemplate.elvotecRelay.InjectVoltage_59_127 = TestTemplate.elvotecRelay.Vsetting_59_127 * TestTemplate.elvotecRelay.InjectVoltageOverVoltageTestPoints_59[injectionPoint];

                                    // Quantities 2 and 3 run phase 1 only, and every other
                                    // quantity runs phases 1 to 3.
                                    if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 2 || TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 3)
                                    {
                                        MisorScheider = 2;
                                    }
                                    else
                                    {
                                        MisorScheider = 4;
                                    }
                                    for (n = 1; n < MisorScheider; n++)
                                    {
                                        // Each row is checked on the injected voltage, not the
                                        // setting. For example, 140 × 1.2 = 168 exceeds 150 and is
                                        // skipped for quantities 0, 2 and 3.
                                        if ((TestTemplate.elvotecRelay.InjectVoltage_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 3) ||
                                            (TestTemplate.elvotecRelay.InjectVoltage_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 2) ||
                                            (TestTemplate.elvotecRelay.InjectVoltage_59_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 1) ||
                                            (TestTemplate.elvotecRelay.InjectVoltage_59_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 0))
                                        {
                                            // Only the phase is passed. The time setting, voltage
                                            // setting and injection voltage for the point are in
                                            // TestTemplate.elvotecRelay fields when the call is
                                            // made.
                                            InsertStartAndOpetateTime_59_127(n);
                                        }


                                    }
                                }

                            }
                        }
                    }
                    else
                    {


                        // The Vsetting_27_127 branch: the same three-by-three-by-three grid, but
                        // rows are added without any voltage check.
                        for (settingPoint = 0; settingPoint < 3; settingPoint++)
                        {
                            TestTemplate.elvotecRelay.TimeSetting_127 = Math.Round(TestTemplate.elvotecRelay.StartstartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartstartAndOperateTime_127) * TestTemplate.elvotecRelay.TimeSettingOverUnderVoltageTestPoints_127[settingPoint] / 100, 2);


                            for (voltagePoint = 0; voltagePoint < 3; voltagePoint++)
                            {

                                // Clamps on OperationQuantityStartAndOperateTime_27_127: 259 or
                                // more becomes 255 for quantity 1, and 150 or more becomes 145
                                // otherwise.
                                if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 1)
                                {
                                    TestTemplate.elvotecRelay.Vsetting_27_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100) >= 259) ? 255 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100));

                                }
                                else
                                {
                                    TestTemplate.elvotecRelay.Vsetting_27_127 = (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100) >= 150) ? 145 : (Math.Ceiling(TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127 + (TestTemplate.elvotecRelay.EndPickupRangeStartAndOperateTime_127 - TestTemplate.elvotecRelay.StartPickupRangeStartAndOperateTime_127) * TestTemplate.elvotecRelay.VoltageSettingOverUnderVoltageTestPoints_127[voltagePoint] / 100));

                                }



                                // No 1.2 factor here. After the clamp above, quantities 0 to 3
                                // always pass, so only other quantity codes lose the prompt.
                                if ((TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 3) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 2) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 <= 260 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 1) ||
                                    (TestTemplate.elvotecRelay.Vsetting_27_127 <= 150 && TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 0))
                                {
                                    InsertPauseState("Set Voltage to : " + TestTemplate.elvotecRelay.Vsetting_27_127.ToString() + ", Set Time to : " + TestTemplate.elvotecRelay.TimeSetting_127.ToString());

                                }

                                for (injectionPoint = 0; injectionPoint < 3; injectionPoint++)
                                {

                                    // The setting times the under-voltage multiplier. For example,
                                    // 100 × 0.9 = 90.
                                    TestTemplate.elvotecRelay.InjectVoltage_27_127 = TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.InjectVoltageUnderVoltageTestPoints_27[injectionPoint];


                                    // Here any non-zero quantity runs phase 1 only and quantity 0
                                    // runs phases 1 to 3. This differs from the other
                                    // Vsetting_27_127 branches, where only quantity 2 runs a
                                    // single phase.
                                    if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 != 0)
                                    {
                                        MisorScheider = 2;
                                    }
                                    else
                                    {
                                        MisorScheider = 4;
                                    }

                                    for (n = 1; n < MisorScheider; n++)
                                    {

                                        // Every injection point gets a row for each phase, even
                                        // when its prompt was skipped above.
                                        InsertStartAndOpetateTime_27_127(n);

                                    }

                                }

                            }
                        }

                    }


                }






            }


            // These three calls run on every path, including when no test block matched. They come
            // after all Insert calls.
            UpdateOldInputTarget();
            // Loads FinalTestInfo from controller members. None of those members is changed by
            // this method.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // Runs last, after FinalTestInfo has been loaded.
            UpdateGraphVisibility();
        }


    }
}
