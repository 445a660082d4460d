/*
 * Test kinds with display labels on values 0 to 3.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CBTestTypes
    {
        [EnumDescription("Timing Test")]
        TimeTest = 0,
        [EnumDescription("Contact Resistance")]
        ContactResistance = 1,
        [EnumDescription("Minimum voltage to operate CB")]
        MinVoltageCB = 2,
        [EnumDescription("Megger")]
        Megger = 3,
        /// <summary>
        /// The four unlabeled members take 4 to 7 in order, so NarmalCBTest is 7.
        /// </summary>
        AutoUpDownCBSW100,
        ColdLoad,
        On,
        NarmalCBTest
    }
}
