/*
 * Sixteen transducer measurement kinds numbered 0 to 15 without gaps. Each is paired with display
 * text that differs from its upper-case member name; for example, ACT_PWR shows "Active Power".
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum TransducerFaultTypes
    {
        [EnumDescription("Active Power")]
        ACT_PWR = 0,
        [EnumDescription("Reactive Power")]
        REACT_PWR = 1,
        [EnumDescription("Apparent Power")]
        APP_PWR = 2,
        [EnumDescription("Frequency")]
        FREQUENCY = 3,
        [EnumDescription("Current")]
        AC_CURRENT = 4,
        [EnumDescription("Voltage")]
        AC_VOLTAGE = 5,
        [EnumDescription("Power Factor")]
        PWR_FACTOR = 6,
        /// <summary>
        /// The label spells out the quantity; with P = 80, S = 100 and negative Q it reads (1 −
        /// 0.8) × −1 = −0.2.
        /// </summary>
        [EnumDescription("LF[(1 - P / S) * sgn Q]")]
        LF_TRDCR = 7,
        [EnumDescription("Phase[V - V]")]
        VV_PHASE = 8,
        [EnumDescription("Phase[V - I]")]
        VI_PHASE = 9,
        [EnumDescription("Phase[I - I]")]
        II_PHASE = 10,
        [EnumDescription("Signed Avg.I")]
        I_AVG_SIGNED = 11,
        [EnumDescription("DC Current")]
        DC_CURRENT = 12,
        [EnumDescription("DC Voltage")]
        DC_VOLTAGE = 13,
        [EnumDescription("DC Power")]
        DC_PWR = 14,
        [EnumDescription("L-L Voltage")]
        LL_VOLTAGE = 15
    }
