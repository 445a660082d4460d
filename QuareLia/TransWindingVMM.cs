/*
 * Winding voltage measurement ranges, valued 0 to 3, with labels.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransWindingVMM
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
        /// DC through U3 have no description and take values 4 to 11 in declaration order.
        /// </summary>
        DC,
        DCPowerSupply,
        DCPowerSupplyExternalSensor,
        ExternalSensor,
        HVing,
        U1,
        U2,
        U3
    }
