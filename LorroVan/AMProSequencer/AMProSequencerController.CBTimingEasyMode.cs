/*
 * Sets HardwareData.ExtraSettingConfig.BinaryLinkeSerial for the CB timing test in easy mode. It
 * picks one of four values from the timing test's power supply and binary-out type.
 */
using QuareLia;
using QuareLia.DataManager;


namespace LorroVan.AMProSequencer {
    public partial class AMProSequencerController : LorroVan.Master.MasterController {      

        /// <summary>
        /// Writes a value only when EasyMode is on and the pair matches one of the four branches.
        /// Any other pair, or easy mode off, leaves BinaryLinkeSerial as it was.
        /// </summary>
        private void TimingTest_Command_EasyMode(_Frame frame)
        {
            if (TestTemplate.CBtest.TestObject.EasyMode)
            {
                // The mapping is External with Test giving 5, External with Commissioned giving 6,
                // BMS with Test giving 7, and BMS with Commissioned giving 8.
                if (TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.External && TestTemplate.CBtest.TimingTest.CB_Binout_BinType == InprogressBinaryType.Test)
                {
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 5;
                    return;
                }
                else if (TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.External && TestTemplate.CBtest.TimingTest.CB_Binout_BinType == InprogressBinaryType.Commissioned)
                {
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 6;
                    return;
                }
                else if (TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.BMS && TestTemplate.CBtest.TimingTest.CB_Binout_BinType == InprogressBinaryType.Test)
                {
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 7;
                    return;
                }
                else if (TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.BMS && TestTemplate.CBtest.TimingTest.CB_Binout_BinType == InprogressBinaryType.Commissioned)
                {
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 8;
                    return;
                }
            }
        }

    }
}
