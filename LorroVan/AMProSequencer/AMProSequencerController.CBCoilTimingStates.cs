/*
 * Appends to TestNear the frames of one CB coil timing test, shaped by the template's Situation
 * and its binary output mode. InsertTimeTestCB_Coil first turns CB_Binout_BinMode into zero-based
 * output indexes. Then, for the chosen Situation, it creates each _Frame, adds it to TestNear,
 * names it with InitialFrame, and sets the Va1 source, the trigger and the output change times
 * from TestTemplate.CBtest.TimingTest. Each named Situation ends with a trailing frame whose Va1
 * amplitude is zero. Every template time is divided by 1000 before it is written into a frame.
 */
namespace LorroVan.AMProSequencer {
    using QuareLia;
    using QuareLia.DataManager;
    using static QuareLia.DataManager.Trigger;
    using System;

    public partial class AMProSequencerController : LorroVan.Master.MasterController {

        /// <summary>
        /// Returns nothing; its result is the frames appended to TestNear. The header parameter
        /// names the first frame for Close and Open_Close and the close-and-open frame of
        /// Open_Close_Open_2. The header1 parameter names the first frame for Open, Close_Open,
        /// Open_Close_Open and Open_Close_Open_2. VoltageValue, isDC and Freq drive Va1 only in
        /// frames that carry a command, and isDC forces their frequency to 0.
        /// </summary>
        private void InsertTimeTestCB_Coil(string header, string header1, double VoltageValue, bool isDC, double Freq) {

            // Output indexes are zero-based. Within this method, CB1 and CB3 carry the close
            // command, and CB2 and CB4 carry the open command. CB3 and CB4 stay at -1 unless all
            // four outputs are used. They are indexed only in the branches for Series. If
            // the default branch is hit, every index stays at -1, and indexing the contacts with
            // it would fail.
            int binOutputIndexCB1 = -1;
            int binOutputIndexCB2 = -1;
            int binOutputIndexCB3 = -1;
            int binOutputIndexCB4 = -1;
            // Each two-output mode picks one index for CB1 and one for CB2. For example, bin2_bin4
            // gives CB1 = 1 and CB2 = 3, the second and fourth outputs. Series is the only mode
            // that also fills CB3 and CB4.
            switch (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode) {
                case CBBinaryoutputMode.bin1_bin2:
                    binOutputIndexCB1 = 0;
                    binOutputIndexCB2 = 1;
                    break;
                case CBBinaryoutputMode.bin1_bin3:
                    binOutputIndexCB1 = 0;
                    binOutputIndexCB2 = 2;
                    break;
                case CBBinaryoutputMode.bin1_bin4:
                    binOutputIndexCB1 = 0;
                    binOutputIndexCB2 = 3;
                    break;
                case CBBinaryoutputMode.bin2_bin3:
                    binOutputIndexCB1 = 1;
                    binOutputIndexCB2 = 2;
                    break;
                case CBBinaryoutputMode.bin2_bin4:
                    binOutputIndexCB1 = 1;
                    binOutputIndexCB2 = 3;
                    break;
                case CBBinaryoutputMode.bin3_bin4:
                    binOutputIndexCB1 = 2;
                    binOutputIndexCB2 = 3;
                    break;
                // Series, the four-output mode, wires two outputs to each coil. Every command is therefore
                // written twice, once to the first output of the pair and once to its twin.
                case CBBinaryoutputMode.Series:
                    binOutputIndexCB1 = 0;
                    binOutputIndexCB2 = 1;
                    binOutputIndexCB3 = 2;
                    binOutputIndexCB4 = 3;
                    break;
                default:
                    break;
            }

            // Situation is read once, and only the matching case adds frames. The default case
            // adds none, so an unrecognised Situation leaves TestNear as it was, even though the
            // index mapping above has already run.
            CBTimingSituation CBTimingSituationInst = TestTemplate.CBtest.TimingTest.Situation;
            switch (CBTimingSituationInst) {
                // open command                
                case CBTimingSituation.Open:
                    // Every frame in this method follows one pattern. It is created with an empty
                    // name and the controller's XRioData, HardwareData and GlobalSetting, it is
                    // added to TestNear, and only then is it passed to InitialFrame with its
                    // header and marked HaveUserHeader.
                    _Frame CB_O = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_O);
                    InitialFrame(CB_O, header1);
                    CB_O.HaveUserHeader = true;
                    // The command frame drives Va1 at VoltageValue with phase 0. For AC, say Freq
                    // = 50, the frequency is 50, and for DC it is 0.
                    CB_O.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_O.FragMain.Va1PhaseDoub = 0;
                    CB_O.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    // The timeout leaves room for the trailing frame, so the two frames together
                    // span StateTime. With StateTime = 1000 and CB_O_PostTime = 300, this frame
                    // gets (1000 - 300) / 1000 and the Dead Time frame gets 300 / 1000.
                    CB_O.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.StateTime - TestTemplate.CBtest.TimingTest.CB_O_PostTime) / 1000;
                    // The state ends on a timeout, a space key press or a binary input, combined
                    // with IO1234 logic. Only conditions 0 to 2 are set to _X here, and any others
                    // keep whatever the frame already held after InitialFrame.
                    CB_O.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_O.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_O.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_O.TriggerSetting.Conditions[1] = TriggerConditions._X;
                    CB_O.TriggerSetting.Conditions[2] = TriggerConditions._X;
                    // The open output gets two changes: ChangeState1 from CB_O_PreTime, then
                    // ChangeState2 from CB_O_OpenTime. With PreTime 100 and OpenTime 50, the
                    // values written are 100 / 1000 and 50 / 1000. Series writes the same pair to
                    // CB4 as well.
                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_PreTime / 1000;
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_OpenTime / 1000;
                    } else {
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_OpenTime / 1000;
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_PreTime / 1000;
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_PreTime / 1000;
                        CB_O.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_OpenTime / 1000;
                    }
                    CB_O.FragMain.UpdateRowVisiblity();
                    // Only the command frame goes through TimingTest_Command_EasyMode, and it is
                    // called after its outputs and source are set. The Dead Time frame that
                    // follows is never passed to it.
                    TimingTest_Command_EasyMode(CB_O);

                    _Frame CB_O1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_O1);
                    // The trailing frame has zero Va1 amplitude and frequency whatever isDC is.
                    // Only its timeout is set, from CB_O_PostTime. Its trigger mode and outputs
                    // stay as InitialFrame left them.
                    InitialFrame(CB_O1, "Dead Time");
                    CB_O1.HaveUserHeader = true;
                    CB_O1.FragMain.Va1AmplitudeDoub = isDC ? 0 : 0;
                    CB_O1.FragMain.Va1PhaseDoub = 0;
                    CB_O1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_O1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_O_PostTime / 1000;
                    break;
                // close command
                case CBTimingSituation.Close:

                    _Frame CB_C = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_C);
                    // Close uses header, not header1, for its command frame. Its timeout is set
                    // after the outputs rather than before, but with the same formula, built on
                    // CB_C_PostTime.
                    InitialFrame(CB_C, header);
                    CB_C.HaveUserHeader = true;
                    CB_C.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_C.FragMain.Va1PhaseDoub = 0;
                    CB_C.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    CB_C.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_C.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_C.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_C.TriggerSetting.Conditions[1] = TriggerConditions._X;
                    CB_C.TriggerSetting.Conditions[2] = TriggerConditions._X;
                    // The close output CB1 changes at CB_C_PreTime and again after CB_C_CloseTime.
                    // In Series, CB3 receives the identical pair, so both outputs of the close
                    // pair switch together.
                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_C_PreTime / 1000; ;
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_C_CloseTime / 1000; ;
                    } else {
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_C_PreTime / 1000; ;
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_C_CloseTime / 1000; ;
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_C_PreTime / 1000; ;
                        CB_C.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_C_CloseTime / 1000; ;
                    }
                    CB_C.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.StateTime - TestTemplate.CBtest.TimingTest.CB_C_PostTime) / 1000;
                    CB_C.FragMain.UpdateRowVisiblity();
                    TimingTest_Command_EasyMode(CB_C);

                    // This trailing frame mirrors the Open case's, but its timeout is
                    // CB_C_PostTime, the same value subtracted from StateTime for CB_C above.
                    _Frame CB_C1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_C1);
                    InitialFrame(CB_C1, "Dead Time");
                    CB_C1.HaveUserHeader = true;
                    CB_C1.FragMain.Va1AmplitudeDoub = 0;
                    CB_C1.FragMain.Va1PhaseDoub = 0;
                    CB_C1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_C1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_C_PostTime / 1000;
                    break;
                // open-close command
                case CBTimingSituation.Open_Close:

                    _Frame CB_OC = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OC);
                    InitialFrame(CB_OC, header);
                    CB_OC.HaveUserHeader = true;
                    CB_OC.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_OC.FragMain.Va1PhaseDoub = 0;
                    CB_OC.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    // As in Open, this timeout is StateTime less CB_OC_PostTime, and the trailing
                    // frame below supplies the remainder.
                    CB_OC.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.StateTime - TestTemplate.CBtest.TimingTest.CB_OC_PostTime) / 1000;
                    CB_OC.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_OC.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_OC.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_OC.TriggerSetting.Conditions[1] = TriggerConditions._X;
                    CB_OC.TriggerSetting.Conditions[2] = TriggerConditions._X;

                    // The open output starts at CB_OC_PreTime, and the close output starts
                    // CB_OC_DeadTime later. With PreTime 100 and DeadTime 300, CB2 changes at 100
                    // and CB1 at 400, both divided by 1000. Each output then holds for its own
                    // OpenTime or CloseTime.
                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_OC_PreTime + TestTemplate.CBtest.TimingTest.CB_OC_DeadTime) / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_CloseTime / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_OC_PreTime / 1000;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_OpenTime / 1000; ;
                    } else {
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_OC_PreTime + TestTemplate.CBtest.TimingTest.CB_OC_DeadTime) / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_CloseTime / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_OC_PreTime + TestTemplate.CBtest.TimingTest.CB_OC_DeadTime) / 1000;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_CloseTime / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_OC_PreTime / 1000;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_OpenTime / 1000; ;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_OC_PreTime / 1000;
                        CB_OC.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_OC_OpenTime / 1000; ;
                    }
                    CB_OC.FragMain.UpdateRowVisiblity();
                    TimingTest_Command_EasyMode(CB_OC);

                    _Frame CB_OC1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OC1);
                    InitialFrame(CB_OC1, "Dead Time");
                    CB_OC1.HaveUserHeader = true;
                    CB_OC1.FragMain.Va1AmplitudeDoub = isDC ? 0 : 0;
                    CB_OC1.FragMain.Va1PhaseDoub = 0;
                    CB_OC1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_OC1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_OC_PostTime / 1000;
                    break;
                // close-open command
                case CBTimingSituation.Close_Open:

                    _Frame CB_CO = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_CO);
                    InitialFrame(CB_CO, header1);
                    CB_CO.HaveUserHeader = true;
                    CB_CO.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_CO.FragMain.Va1PhaseDoub = 0;
                    CB_CO.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    CB_CO.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_CO.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_CO.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_CO.TriggerSetting.Conditions[1] = TriggerConditions._X;
                    CB_CO.TriggerSetting.Conditions[2] = TriggerConditions._X;

                    // Close_Open reverses the order of Open_Close. The close output changes at
                    // CB_CO_PreTime, and the open output waits PreTime + DeadTime, e.g. 100 + 300
                    // = 400. The close output runs CloseTime and the open output runs OpenTime.
                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_CO_PreTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_CloseTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_CO_DeadTime) / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_OpenTime / 1000; ;
                    } else {
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_CO_PreTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_CloseTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_CO_PreTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_CloseTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_CO_DeadTime) / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_OpenTime / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_CO_DeadTime) / 1000; ;
                        CB_CO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_CO_OpenTime / 1000; ;

                    }
                    // The timeout is StateTime less CB_CO_PostTime, leaving CB_CO_PostTime for the
                    // Dead Time frame below.
                    CB_CO.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.StateTime - TestTemplate.CBtest.TimingTest.CB_CO_PostTime) / 1000;
                    CB_CO.FragMain.UpdateRowVisiblity();
                    TimingTest_Command_EasyMode(CB_CO);

                    _Frame CB_CO1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_CO1);
                    InitialFrame(CB_CO1, "Dead Time");
                    CB_CO1.HaveUserHeader = true;
                    CB_CO1.FragMain.Va1AmplitudeDoub = 0;
                    CB_CO1.FragMain.Va1PhaseDoub = 0;
                    CB_CO1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_CO1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_CO_PostTime / 1000;
                    break;
                // open-close-open command
                case CBTimingSituation.Open_Close_Open:
                    _Frame CB_OCO = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OCO);
                    InitialFrame(CB_OCO, header1);
                    CB_OCO.HaveUserHeader = true;
                    CB_OCO.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_OCO.FragMain.Va1PhaseDoub = 0;
                    CB_OCO.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    // The timeout uses the CB_O_CO fields, with CB_O_CO_PostTime given to the
                    // trailing frame.
                    CB_OCO.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.StateTime - TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime) / 1000;
                    CB_OCO.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_OCO.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_OCO.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_OCO.TriggerSetting.Conditions[1] = TriggerConditions._X;
                    CB_OCO.TriggerSetting.Conditions[2] = TriggerConditions._X;

                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        // The close output starts at CB_O_CO_PreTime + CB_O_CO_DeadTime1 and lasts
                        // CB_O_CO_CloseTime. With PreTime 100 and DeadTime1 300, it changes at
                        // 400.
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1) / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 / 1000; ;
                        // The open output uses four changes. It changes at PreTime, again after
                        // OpenTime1, then after the gap DeadTime1 - OpenTime1 + DeadTime2, then
                        // lasts OpenTime2. With PreTime 100, OpenTime1 50, DeadTime1 300 and
                        // DeadTime2 200, the gap is 450, so the second open starts at 100 + 50 +
                        // 450 = 600. That is DeadTime2 after the close starts at 400. The gap
                        // stays non-negative only while OpenTime1 <= DeadTime1 + DeadTime2.
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState3.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 - TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2) / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState4.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 / 1000; ;
                    } else {
                        // Series repeats on CB3 exactly what CB1 gets, and on CB4 exactly what CB2
                        // gets, including the four-change open sequence.
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1) / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState1.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1) / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState3.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 - TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2) / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState4.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 / 1000; ;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState3.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 - TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 + TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2) / 1000;
                        CB_OCO.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState4.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 / 1000; ;

                    }
                    CB_OCO.FragMain.UpdateRowVisiblity();
                    TimingTest_Command_EasyMode(CB_OCO);

                    _Frame CB_OCO1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OCO1);
                    InitialFrame(CB_OCO1, "Dead Time");
                    CB_OCO1.HaveUserHeader = true;
                    CB_OCO1.FragMain.Va1AmplitudeDoub = 0;
                    CB_OCO1.FragMain.Va1PhaseDoub = 0;
                    CB_OCO1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_OCO1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime / 1000;
                    break;
                // first open command, then close and then open command after dead time 1
                case CBTimingSituation.Open_Close_Open_2:
                    // This case spreads the cycle over four frames, in order: the first open, a
                    // dead time, close with the second open, then a post time. It does not draw on
                    // StateTime.
                    _Frame CB_OCCO_1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OCCO_1);
                    InitialFrame(CB_OCCO_1, header1);
                    CB_OCCO_1.HaveUserHeader = true;
                    CB_OCCO_1.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_OCCO_1.FragMain.Va1PhaseDoub = 0;
                    CB_OCCO_1.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    // The first frame lasts CB_O_CO_2_PreTime + CB_O_CO_2_OpenTime1. With 100 + 50
                    // it times out at 150 / 1000, when the open output's second change is due.
                    CB_OCCO_1.TriggerSetting.TimeOut.Value = (TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime + TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1) / 1000;
                    CB_OCCO_1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_OCCO_1.TriggerSetting.Logic = TriggerLogics.IO1234;
                    // Here conditions 0, 2 and 4 are set to _0, unlike the other cases, which set
                    // 0 to 2. The two frames that follow set the same three indexes to _X.
                    CB_OCCO_1.TriggerSetting.Conditions[0] = TriggerConditions._0;
                    CB_OCCO_1.TriggerSetting.Conditions[2] = TriggerConditions._0;
                    CB_OCCO_1.TriggerSetting.Conditions[4] = TriggerConditions._0;

                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        // The open output gets only PreTime then OpenTime1 in this frame. In
                        // Series, CB4 gets the same pair. The second open pulse is set up two
                        // frames later.
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime / 1000;
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 / 1000;
                    } else {
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime / 1000;
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 / 1000;
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime / 1000;
                        CB_OCCO_1.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 / 1000;
                    }
                    CB_OCCO_1.FragMain.UpdateRowVisiblity();
                    TimingTest_Command_EasyMode(CB_OCCO_1);

                    // dead time
                    _Frame CB_OCCO_0 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    // The dead frame keeps Va1 at VoltageValue only when the template's
                    // PowerSupply is DC, and otherwise sets amplitude 0. The frequency still
                    // follows isDC and Freq. It lasts CB_O_CO_2_DeadTime1, sets no output times
                    // and is not passed to TimingTest_Command_EasyMode.
                    TestNear.AddFrame(CB_OCCO_0);
                    InitialFrame(CB_OCCO_0, "Dead Time");
                    CB_OCCO_0.HaveUserHeader = true;
                    CB_OCCO_0.FragMain.Va1AmplitudeDoub = TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.DC ? VoltageValue : 0;
                    CB_OCCO_0.FragMain.Va1PhaseDoub = 0;
                    CB_OCCO_0.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    CB_OCCO_0.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1 / 1000;
                    CB_OCCO_0.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_OCCO_0.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_OCCO_0.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_OCCO_0.TriggerSetting.Conditions[2] = TriggerConditions._X;
                    CB_OCCO_0.TriggerSetting.Conditions[4] = TriggerConditions._X;
                    CB_OCCO_0.FragMain.UpdateRowVisiblity();

                    // close and open command
                    _Frame CB_OCCO_2 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OCCO_2);
                    InitialFrame(CB_OCCO_2, header);
                    CB_OCCO_2.HaveUserHeader = true;
                    CB_OCCO_2.FragMain.Va1AmplitudeDoub = VoltageValue;
                    CB_OCCO_2.FragMain.Va1PhaseDoub = 0;
                    CB_OCCO_2.FragMain.Va1FrequencyDoub = isDC ? 0 : Freq;
                    // The frame must cover both the close pulse and the delayed second open. With
                    // OpenTime2 50, DeadTime2 200 and CloseTime 80, it lasts max(250, 80) = 250 /
                    // 1000.
                    CB_OCCO_2.TriggerSetting.TimeOut.Value = Math.Max(TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 + TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2, TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime) / 1000;
                    CB_OCCO_2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
                    CB_OCCO_2.TriggerSetting.Logic = TriggerLogics.IO1234;
                    CB_OCCO_2.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    CB_OCCO_2.TriggerSetting.Conditions[2] = TriggerConditions._X;
                    CB_OCCO_2.TriggerSetting.Conditions[4] = TriggerConditions._X;

                    if (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode != CBBinaryoutputMode.Series) {
                        // The close output starts ShortCircuit from the frame's start and has one
                        // change, after CB_O_CO_2_CloseTime. The non-Series open output gets
                        // DeadTime2 then OpenTime2 and no Status here.
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].Status = BinaryOutputContactStatus.ShortCircuit;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime / 1000;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 / 1000;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000;
                    } else {
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].Status = BinaryOutputContactStatus.ShortCircuit;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].Status = BinaryOutputContactStatus.ShortCircuit;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB1].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime / 1000;
                        CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB3].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime / 1000;
                        // In Series, the open pair's start depends on DeadTime2. At 0, CB2 and CB4
                        // start ShortCircuit and change once after OpenTime2. Otherwise they start
                        // OpenCircuit, change after DeadTime2, e.g. 200, and again after
                        // OpenTime2, e.g. 50.
                        if (TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 == 0) {
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].Status = BinaryOutputContactStatus.ShortCircuit;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].Status = BinaryOutputContactStatus.ShortCircuit;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000;
                        } else {
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].Status = BinaryOutputContactStatus.OpenCircuit;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].Status = BinaryOutputContactStatus.OpenCircuit;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 / 1000;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState1.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 / 1000;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB2].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000;
                            CB_OCCO_2.BinOutConfig.BinaryOutputContacts[binOutputIndexCB4].ChangeState2.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000;
                        }
                    }

                    // In this case only CB_OCCO_1 goes through TimingTest_Command_EasyMode. This
                    // close-and-open frame and the dead frame only refresh their rows.
                    CB_OCCO_2.FragMain.UpdateRowVisiblity();

                    // The trailing frame has zero source and lasts CB_O_CO_2_PostTime. Its length
                    // adds to the others rather than being taken from StateTime, e.g. 150 + 300 +
                    // 250 + 200 = 900.
                    _Frame CB_OCCO_1P1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                    TestNear.AddFrame(CB_OCCO_1P1);
                    InitialFrame(CB_OCCO_1P1, "Post Time");
                    CB_OCCO_1P1.HaveUserHeader = true;
                    CB_OCCO_1P1.FragMain.Va1AmplitudeDoub = isDC ? 0 : 0;
                    CB_OCCO_1P1.FragMain.Va1PhaseDoub = 0;
                    CB_OCCO_1P1.FragMain.Va1FrequencyDoub = isDC ? 0 : 0;
                    CB_OCCO_1P1.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime / 1000;
                    break;
                // Any other Situation adds no frames.
                default:
                    break;
            }
        }
    }
}
