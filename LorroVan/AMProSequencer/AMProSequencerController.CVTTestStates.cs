/*
 * Builds the states of a CVT test by appending preset frames to the TestNear sequence. Each frame
 * is created with the controller's XRio, hardware and global settings, added with AddFrame, then
 * set up by InitialFrame and configured from TestTemplate.CVTtest. Every frame ends on a timeout.
 * The resistance and UK methods add a measuring state and a follow-up state. The excitation method
 * adds ramp, reset and saturation states, then refreshes test info, hardware config and graphs,
 * and raises a controller change event.
 */
using System;
using System.Linq;
using QuareLia;
using QuareLia.DataManager;
using System.Xml.Serialization;
using LorroVan.Master;
using LorroVan.General;
using static QuareLia.DataManager.Trigger;
using System.Drawing.Imaging;
using QuareLia.ComponentModel;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {

        /// <summary>
        /// Appends two frames that drive the test current on Ia1. The first lasts
        /// Resistance.StateTime and the second lasts 1. Unlike InsertStateCVTUK, both frames set
        /// Ia1 frequency to 0, not to the test object frequency.
        /// </summary>
        public void InsertStateCVTResistance()
        {
            // An empty name is passed here, so the title shown for the frame comes from
            // InitialFrame, which receives the CVT test type description.
            _Frame _Frame1 = new _Frame("",this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame1);
            this.InitialFrame(_Frame1, TestTemplate.CVTtest.CVTTestType.GetDescription());
            _Frame1.HaveUserHeader = true;
            _Frame1.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame1.ChangeType(FrameType.Normal);
            _Frame1.FragMain.Ia1_Amplitude.Value = TestTemplate.CVTtest.Resistance.Itest.Value;
            _Frame1.FragMain.Ia1_Phase.Value = 0;
            _Frame1.FragMain.Ia1_Frequency.Value = 0;
            // The first frame's length comes from the template, so the measuring time is set by
            // the user. The second frame always runs for a timeout of 1.
            _Frame1.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.Resistance.StateTime.Value;
            // Only the first frame has DisableErrorOther set to true. The second frame sets it to
            // false at the end of this method.
            _Frame1.DisableErrorOther = true;


            _Frame _Frame2 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame2);
            this.InitialFrame(_Frame2, TestTemplate.CVTtest.CVTTestType.GetDescription());
            _Frame2.HaveUserHeader = true;
            _Frame2.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame2.ChangeType(FrameType.Normal);
            _Frame2.FragMain.Ia1_Amplitude.Value = TestTemplate.CVTtest.Resistance.Itest.Value;
            _Frame2.FragMain.Ia1_Phase.Value = 0;
            _Frame2.FragMain.Ia1_Frequency.Value = 0;
            _Frame2.TriggerSetting.TimeOut.Value = 1;
            _Frame2.DisableErrorOther = false;


        }
        /// <summary>
        /// Same two-frame pattern as the resistance states, but the current amplitude and state
        /// time come from the UK settings. Ia1 runs at the test object frequency rather than 0.
        /// </summary>
        public void InsertStateCVTUK()
        {
            _Frame _Frame1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame1);
            this.InitialFrame(_Frame1, TestTemplate.CVTtest.CVTTestType.GetDescription());
            _Frame1.HaveUserHeader = true;
            _Frame1.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame1.ChangeType(FrameType.Normal);
            _Frame1.FragMain.Ia1_Amplitude.Value = TestTemplate.CVTtest.UK.Itest.Value;
            _Frame1.FragMain.Ia1_Phase.Value = 0;
            _Frame1.FragMain.Ia1_Frequency.Value = TestTemplate.CVTtest.TestObject.Frequency.Value;
            _Frame1.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.UK.StateTime.Value;
            _Frame1.DisableErrorOther = true;

            _Frame _Frame2 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame2);
            this.InitialFrame(_Frame2, TestTemplate.CVTtest.CVTTestType.GetDescription());
            _Frame2.HaveUserHeader = true;
            _Frame2.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame2.ChangeType(FrameType.Normal);
            _Frame2.FragMain.Ia1_Amplitude.Value = TestTemplate.CVTtest.UK.Itest.Value;
            _Frame2.FragMain.Ia1_Phase.Value = 0;
            _Frame2.FragMain.Ia1_Frequency.Value = TestTemplate.CVTtest.TestObject.Frequency.Value;
            _Frame2.TriggerSetting.TimeOut.Value = 1;
            _Frame2.DisableErrorOther = false;
        }
        /// <summary>
        /// Appends four frames in order: demagnetize up, demagnetize down, reset and a saturation
        /// ramp. Once they are in TestNear, the method reloads FinalTestInfo from the full sequence
        /// and notifies listeners.
        /// </summary>
        public void InsertStateCVTExcitation()
        {
            _Frame _Frame1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame1);
            // In this method HaveUserHeader is set before InitialFrame, while the other two
            // methods set it after.
            _Frame1.HaveUserHeader = true;
            this.InitialFrame(_Frame1, "Demagnetize +");
            _Frame1.ChangeType(FrameType.StepRamp);
            _Frame1.FragMain.Va1_Amplitude.Value = 0;
            _Frame1.FragMain.Va1_Phase.Value = 90;
            // The demagnetizing ramps run at the device nominal frequency FNom. Only the
            // saturation state uses Excitation.Frequency.
            _Frame1.FragMain.Va1_Frequency.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            // The ramp peak is a percentage of Vtest. For example, Vtest 200 with DeMagVol 50
            // gives 200 × 0.5 = 100.
            _Frame1.FragFinal.Va1_Amplitude.Value = TestTemplate.CVTtest.Excitation.Vtest.Value * (TestTemplate.CVTtest.Excitation.DeMagVol.Value / 100.0);
            // Phase is 90 at both ends of the ramp, so only the amplitude changes across the
            // state.
            _Frame1.FragFinal.Va1_Phase.Value = 90;
            _Frame1.FragFinal.Va1_Frequency.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                                       
            _Frame1.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.Excitation.DeMagTime.Value;
            _Frame1.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame1.TriggerSetting.Logic = Trigger.TriggerLogics.Or;
            _Frame1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            _Frame1.DisableErrorOther = true;
            _Frame1.TriggerSetting.EnableOvercurrentError = true;
            // Each stage has its own overcurrent limit: 10 here, 50 on the downward ramp and 80 on
            // saturation.
            _Frame1.TriggerSetting.OvercurrentError.Value = 10;
            _Frame1.FragMain.UpdateRowVisiblity();

            // The variable is reused for a new frame. The previous frame stays in the sequence
            // because it was already added to TestNear.
            _Frame1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame1);
            _Frame1.HaveUserHeader = true;
            this.InitialFrame(_Frame1, "Demagnetize -");
            _Frame1.ChangeType(FrameType.StepRamp);
            // This ramp starts at the same peak the previous frame ended on and falls back to 0,
            // mirroring the upward ramp.
            _Frame1.FragMain.Va1_Amplitude.Value = TestTemplate.CVTtest.Excitation.Vtest.Value * (TestTemplate.CVTtest.Excitation.DeMagVol.Value / 100.0);
            _Frame1.FragMain.Va1_Phase.Value = 90;
            _Frame1.FragMain.Va1_Frequency.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame1.FragFinal.Va1_Amplitude.Value = 0;
            _Frame1.FragFinal.Va1_Phase.Value = 90;
            _Frame1.FragFinal.Va1_Frequency.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame1.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.Excitation.DeMagTime.Value;
            _Frame1.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame1.TriggerSetting.Logic = Trigger.TriggerLogics.Or;
            _Frame1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            _Frame1.DisableErrorOther = true;
            _Frame1.TriggerSetting.EnableOvercurrentError = true;
            _Frame1.TriggerSetting.OvercurrentError.Value = 50;
            // This frame is marked to continue from the previous state's amplitude.
            // CalculateDeltaForContinueRamp is then called only after the start and end values
            // have been set.
            _Frame1.ContinueLastStateAmplitudeStatus = true;
            _Frame1.FragMain.UpdateRowVisiblity();
            _Frame1.CalculateDeltaForContinueRamp();

            _Frame _Frame2 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame2);
            _Frame2.HaveUserHeader = true;
            this.InitialFrame(_Frame2, "Reset");
            _Frame2.ChangeType(FrameType.Normal);
            // All channels are zeroed first. The loop of assignments below then restores the
            // frequency of all twelve voltage and current channels to FNom, so amplitudes stay at
            // zero while the frequency is not zero.
            _Frame2.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
            _Frame2.FragMain.Va1FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Va2FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Va3FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Vb1FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Vb2FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Vb3FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ia1FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ia2FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ia3FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ib1FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ib2FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.FragMain.Ib3FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            _Frame2.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            // The timeout is ten periods of the excitation frequency, but never less than 2. For
            // example, 50 Hz gives 10 × 0.02 = 0.2, which becomes 2; 2 Hz gives 10 × 0.5 = 5.
            _Frame2.TriggerSetting.TimeOut.Value = Math.Max(10.0 * (1.0 / TestTemplate.CVTtest.Excitation.Frequency.Value), 2);

            _Frame _Frame3 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            this.TestNear.AddFrame(_Frame3);
            _Frame3.HaveUserHeader = true;
            this.InitialFrame(_Frame3, "Saturation");
            // The saturation state ramps Va1 from 0 up to the full Vtest at the excitation
            // frequency, over Excitation.StateTime.
            _Frame3.ChangeType(FrameType.StepRamp);
            _Frame3.FragMain.Va1_Amplitude.Value = 0;
            _Frame3.FragMain.Va1_Phase.Value = 90;
            _Frame3.FragMain.Va1_Frequency.Value = TestTemplate.CVTtest.Excitation.Frequency.Value;
            _Frame3.FragFinal.Va1_Amplitude.Value = TestTemplate.CVTtest.Excitation.Vtest.Value;
            _Frame3.FragFinal.Va1_Phase.Value = 90;
            _Frame3.FragFinal.Va1_Frequency.Value = TestTemplate.CVTtest.Excitation.Frequency.Value;
            _Frame3.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.Excitation.StateTime.Value;
            _Frame3.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            _Frame3.TriggerSetting.Logic = Trigger.TriggerLogics.Or;
            _Frame3.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            _Frame3.DisableErrorOther = true;
            _Frame3.TriggerSetting.EnableOvercurrentError = true;
            _Frame3.TriggerSetting.OvercurrentError.Value = 80;
            _Frame3.FragMain.UpdateRowVisiblity();
            // As with the downward demagnetizing ramp, the ramp deltas are computed after both
            // endpoints are set.
            _Frame3.CalculateDeltaForContinueRamp();


            // FinalTestInfo is loaded only after all four frames are in TestNear, so it reflects
            // the complete excitation sequence. Of the three methods, only this one reloads test
            // info and raises the change event.
            this.FinalTestInfo.Load(this.TestNear, this.FragNew, this.FragDelta, this.FragFinal, ControllerRoomTypes.Abstract, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);
            this.UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            // The hardware config is updated with graph visibility left out, and then graph
            // visibility is refreshed as a separate step.
            this.UpdateGraphVisibility();
            // Listeners receive the change type f01_Abstract_InserCTTest.
            this.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });

        }
    }
}
