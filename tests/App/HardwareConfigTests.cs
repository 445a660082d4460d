/*
 * Tests for the hardware configuration screen check that the settings picked on it end up in the
 * controller's hardware configuration. Each test calls Open, which starts a new controller through
 * AppScreens.Start, launches the screen and returns that controller's HardwareData. The tests then
 * use the screen through the Tap and Pick helpers. Each helper fails the test, naming the view, if
 * that view is not shown. It then runs the main loop's pending work, so the screen's handlers have
 * stored the choice before the next step or assertion reads it. The tests run one at a time in the
 * "App screens" collection.
 */
using System.Linq;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using PelsaTro.SRC.Activities.Navigation;
using PelsaTro.SRC.Activities.Splash;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The hardware configuration screen (drawer: Hardware config) over the app's sequencer controller:
    /// what the person picks in its spinners is what the controller's HardwareConfiguration holds and
    /// sends to the test set.
    /// </summary>
    [Collection("App screens")]
    public class HardwareConfigTests
    {
        private static HardwareConfiguration Open()
        {
            // Start sets a new controller as SplashActivity.OwnerController, so no test sees
            // configuration changes left by an earlier one.
            AppScreens.Start(SequencerTestTypes.Normal);
            Host.Launch(typeof(HardWareConfigActivity));
            // The launch is handled on the main loop, so the loop must run before the current
            // activity can be checked.
            MainLoop.RunPending();
            Assert.IsType<HardWareConfigActivity>(Host.CurrentActivity);
            // The screen edits this same object, so later assertions read the picks without
            // reloading anything.
            return SplashActivity.OwnerController.HardwareData;
        }

        private static T View<T>(string id) where T : View => (T)Host.FindView(id);

        private static void Tap(string id)
        {
            Assert.True(Host.Tap(Host.FindView(id)), id + " not shown");
            MainLoop.RunPending();
        }

        private static void Pick(string id, int position)
        {
            // Pick returns false when the spinner is not shown, and the message then names its id.
            Assert.True(Host.Pick(View<Spinner>(id), position), id + " not shown");
            MainLoop.RunPending();
        }

        [Fact]
        public void PickedOutputTypesAndChannelsAreStoredAndRoutedToTheOutputs()
        {
            HardwareConfiguration hardware = Open();

            Tap("btnVoltageOutput");
            // Spinner positions do not match the enum's numbering: position 4 maps to _6_NotUsed,
            // as the next line asserts.
            Pick("spVoltageType", 4);
            Assert.Equal(AnalogVoltageOutputTypes._6_NotUsed, hardware.AnalogOutputConfig.Voltage.AnalogVoltageOutputType);
            Pick("spVoltageType", 0);
            // 4 x 150 V starts with L1-L3 on X1-X3; a channel may be on one output only, so X3 gives up L3.
            Pick("spVoltageX2", 3);
            Tap("btnCurrentOutput");
            Pick("spCurrentType", 1);

            Assert.Equal(AnalogVoltageOutputTypes._0_4x150V_60VA, hardware.AnalogOutputConfig.Voltage.AnalogVoltageOutputType);
            Assert.Equal(new[] { AnalogOutputV.VL1E, AnalogOutputV.VL3E, AnalogOutputV.Not_Used, AnalogOutputV.Not_Used },
                hardware.AnalogOutputConfig.Voltage.ChannelsForDTBL.Take(4).Select(c => (AnalogOutputV)c.Target).ToArray());
            Assert.Equal(AnalogCurrentOutputTypes._1_3x64A_200VA, hardware.AnalogOutputConfig.Current.AnalogCurrentOutputType);

            // The active-channel mask is checked only after Back and a loop run, once the screen
            // has been left.
            Host.Back();
            MainLoop.RunPending();
            // Only the used channels drive outputs (1 and 2 here), the test set is told so.
            Assert.Equal(0b000011, hardware.AnalogOutputConfig.Voltage.ActiveChanelsForSendToDevice);
        }

        [Fact]
        public void PickedBinaryInputUsesAreStoredForTheTappedInput()
        {
            HardwareConfiguration hardware = Open();

            Tap("btnBinaryInput");
            Tap("lnBinary3");
            Pick("spBinaryInputTarget", 3);
            Pick("spBinaryInputType", 2);
            Pick("spBinaryInputShowActual", 2);
            Tap("btnBinaryInputMeasure");
            // These picks land on the ninth contact (index 8): its target, and with type position
            // 0, RelayForCurrentBinary9 set to Relay1. Tapping lnBinary10 then moves the next
            // target pick to index 9.
            Pick("spBinaryInputTargetMeas", 1);
            Pick("spBinaryInputTypeMeas", 0);
            Tap("lnBinary10");
            Pick("spBinaryInputTargetMeas", 1);

            BinaryInputContactData third = hardware.BinaryInputConfig.ContactDataList[2];
            Assert.Equal(BinaryInputContactTargets.Input3, third.Target);
            Assert.Equal(BinaryInputContactTypes.Wet28v, third.Type);
            Assert.Equal(BinaryInputActualType.Level, third.ShowActualBinaryType);
            Assert.Equal(BinaryInputContactTargets.BinaryInput_100_Analog_Input_Select, hardware.BinaryInputConfig.ContactDataList[8].Target);
            Assert.Equal(BinaryInputContactTypesForCurrentBinary9.Relay1, hardware.BinaryInputConfig.RelayForCurrentBinary9);
            Assert.Equal(BinaryInputContactTargets.BinaryInput_Analog_Input_Select, hardware.BinaryInputConfig.ContactDataList[9].Target);
            // The other contacts keep what they had: the sequencer's default on input 1, none elsewhere.
            Assert.Equal(new[] { BinaryInputContactTargets.Input1, BinaryInputContactTargets.Not_Used },
                hardware.BinaryInputConfig.ContactDataList.Where((c, i) => i != 2 && i < 8).Select(c => c.Target).Distinct().ToArray());
        }

        [Fact]
        public void AZeroThresholdTypedForAWetInputIsStoredInVolts()
        {
            HardwareConfiguration hardware = Open();

            Tap("btnBinaryInput");
            Tap("lnBinary1");
            Pick("spBinaryInputType", 1);
            // The threshold typed after the wet type is picked is checked twice below: the unit
            // spinner still reads "V", and the stored value is 0.
            TestSetSession.Type("edtBinaryThreshold", "0");

            Assert.Equal("V", View<Spinner>("spBinaryThresholdUnit").SelectedItem.ToString());
            Assert.Equal(0, hardware.BinaryInputConfig.ContactDataList[0].Threshold);
        }

        [Fact]
        public void Output4TakingAnotherOutputsTargetTakesItsLabelToo()
        {
            HardwareConfiguration hardware = Open();

            Tap("btnBinaryOutput");
            // Output 1 holds Bin. Out 1 at the start; output 4 takes it, output 1 is freed.
            Pick("spBinaryOutputTarget4", 1);

            // Index 3 is output 4. The picked target brings along that target's label, "Bin. Out
            // 1".
            BinaryOutputContactData fourth = hardware.BinaryOutputConfig.ContactDataList[3];
            Assert.Equal(BinaryOutputContactTargets.BinOut1, fourth.Target);
            Assert.Equal("Bin. Out 1", fourth.Label);
        }
    }
}
