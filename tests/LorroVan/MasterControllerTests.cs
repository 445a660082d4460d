using System;
using System.Reflection;
using LorroVan.AMProOvercurrent;
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    // What every room does through MasterController: the test end the test set reports, the
    // operations of the signal view and the signals of the states.
    [Collection("Constants.Path_Rooming")]
    public class MasterControllerTests
    {
        static AMProOvercurrentController NewOvercurrent()
        {
            return new AMProOvercurrentController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        static AMProSequencerController NewSequencer()
        {
            return new AMProSequencerController(SequencerTestTypes.Normal, null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        // A test end on the sync with no package list (TestPackages null) ends the run.
        [Fact]
        public void TestEndOnSyncWithoutPackagesEndsTheRun()
        {
            AMProOvercurrentController room = NewOvercurrent();
            room.TestPackages = null;
            byte[] data = new byte[4096];
            BitConverter.GetBytes((int)SendAndRecievePacketTypes.Sync).CopyTo(data, 0);
            var sync = new AMProRecievePacket(data, data.Length);
            sync.Data[sync.offset_Sync_TestEnd] = 1;

            typeof(MasterController).GetMethod("SyncAnalyze", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(room, new object[] { sync });

            Assert.Equal(CommunicationStates.TestEnd, room.CommunicationState);
        }

        // An operation of a voltage over a current, with no unit set on its signals, is in ohm.
        [Fact]
        public void VoltageOverCurrentOperationIsAnImpedance()
        {
            AMProSequencerController room = NewSequencer();
            SaveAndLoadOperationParameters operation = room.SignalViewData.OperationList[0];
            operation.OperationType = SignalViewOperation.DivideRMS;
            operation.Signals[0].Operation_CalcType = SignalViewCalculateType.Analog;
            operation.Signals[0].Operation_Signal_Analog = 0;
            operation.Signals[1].Operation_CalcType = SignalViewCalculateType.Analog;
            operation.Signals[1].Operation_Signal_Analog = Constants.AnalogVoltageOutputCount;

            SignalResult result = room.CalculatePointByTimeAnySignal(SignalViewCalculateType.Operation, -1, -1, BothRMSINS.all, false, 0.05, 0, 0);

            Assert.Equal(FormatTypes.Impedance, result.FormatType);
        }

        // A pulse ramp (reset time between the steps) with continuous frequency: in the reset
        // part of a period the signal is worked out from the reset values.
        [Fact]
        public void ContinuousFrequencyPulseRampHasASignalInItsResetTime()
        {
            AMProSequencerController room = NewSequencer();
            _Frame ramp = room.TestNear.FrameList[0];
            ramp.ChangeType(FrameType.StepRamp);
            ramp.ContinuesFrequency = true;
            ramp.FragReset.EnableResetTime = true;
            ramp.FragReset.RampTime.Value = 0.1;
            ramp.FragDelta.RampTime.Value = 0.2;
            room.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            room.CalculateTimeArrayAndStartTimeForCurrentState(false, true);
            room.CreatePhaseAddedForContinuseFrequency(0);

            // 0.25 s into the ramp: past the 0.2 s step, within the 0.1 s reset.
            SignalResult result = room.CalculatePointByTimeAnySignal(SignalViewCalculateType.FL, 0, -1, BothRMSINS.all, false, 0.25, 0, -1, true);

            Assert.Equal(0, result.FrameNumber);
        }
    }
}
