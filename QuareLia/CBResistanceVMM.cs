/*
 * Voltmeter ranges and input modes, with labels on values 0 to 3; the eight unlabeled members
 * after them take 4 to 11 in declaration order.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CBResistanceVMM
    {
        [EnumDescription("Bin 01_4.5V")]
        Bin1_4V = 0,
        [EnumDescription("Bin 01_30V")]
        Bin1_30V = 1,
        [EnumDescription("Bin 01_188V")]
        Bin1_188V = 2,
        [EnumDescription("Bin 10_200mV")]
        Bin10_200mV = 3,
        /// <summary>
        /// e02_1000mV is declared last, so it is 11 while e03_Ext is 6.
        /// </summary>
        e00_150mV,
        e01_450mV,
        e03_Ext,
        Differentialy_Input_CBVoltmeter,
        OneSingalEndedCBVoltmeter,
        SeparateVoltmeter,
        Voltage10VDC,
        e02_1000mV
    }
}
