/*
 * Declares thirty-six members, and each one carries an EnumDescription text that writes out its
 * identifier, such as "Bin I 9(+): G1" for BinI9Plus_G1. The members come in three blocks of
 * twelve: Bin I 9, Bin V 9 and Bin V 10. Each block steps through G1, G10, G100 and G1000, and
 * each of those lists (+), (-) and (AC) in that order. A value therefore equals 12 times the block
 * index, plus 3 times the G index, plus the sign index. For example, BinV9AC_G100 is 12 + 3×2 + 2
 * = 20.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationAnalogInputRowNames
    {
        [EnumDescription("Bin I 9(+): G1")]
        BinI9Plus_G1,
        [EnumDescription("Bin I 9(-): G1")]
        BinI9Minus_G1,
        [EnumDescription("Bin I 9(AC): G1")]
        BinI9AC_G1,
        [EnumDescription("Bin I 9(+): G10")]
        BinI9Plus_G10,
        [EnumDescription("Bin I 9(-): G10")]
        BinI9Minus_G10,
        [EnumDescription("Bin I 9(AC): G10")]
        BinI9AC_G10,
        [EnumDescription("Bin I 9(+): G100")]
        BinI9Plus_G100,
        [EnumDescription("Bin I 9(-): G100")]
        BinI9Minus_G100,
        [EnumDescription("Bin I 9(AC): G100")]
        BinI9AC_G100,
        [EnumDescription("Bin I 9(+): G1000")]
        BinI9Plus_G1000,
        [EnumDescription("Bin I 9(-): G1000")]
        BinI9Minus_G1000,
        [EnumDescription("Bin I 9(AC): G1000")]
        BinI9AC_G1000,
        /// <summary>
        /// The Bin V 9 block starts here at 12, so BinV9Plus_G1 through BinV9AC_G1000 hold 12 to
        /// 23.
        /// </summary>
        [EnumDescription("Bin V 9(+): G1")]
        BinV9Plus_G1,
        [EnumDescription("Bin V 9(-): G1")]
        BinV9Minus_G1,
        [EnumDescription("Bin V 9(AC): G1")]
        BinV9AC_G1,
        [EnumDescription("Bin V 9(+): G10")]
        BinV9Plus_G10,
        [EnumDescription("Bin V 9(-): G10")]
        BinV9Minus_G10,
        [EnumDescription("Bin V 9(AC): G10")]
        BinV9AC_G10,
        [EnumDescription("Bin V 9(+): G100")]
        BinV9Plus_G100,
        [EnumDescription("Bin V 9(-): G100")]
        BinV9Minus_G100,
        [EnumDescription("Bin V 9(AC): G100")]
        BinV9AC_G100,
        [EnumDescription("Bin V 9(+): G1000")]
        BinV9Plus_G1000,
        [EnumDescription("Bin V 9(-): G1000")]
        BinV9Minus_G1000,
        [EnumDescription("Bin V 9(AC): G1000")]
        BinV9AC_G1000,
        /// <summary>
        /// The Bin V 10 block holds 24 to 35, which makes BinV10AC_G1000 the last value, 35.
        /// </summary>
        [EnumDescription("Bin V 10(+): G1")]
        BinV10Plus_G1,
        [EnumDescription("Bin V 10(-): G1")]
        BinV10Minus_G1,
        [EnumDescription("Bin V 10(AC): G1")]
        BinV10AC_G1,
        [EnumDescription("Bin V 10(+): G10")]
        BinV10Plus_G10,
        [EnumDescription("Bin V 10(-): G10")]
        BinV10Minus_G10,
        [EnumDescription("Bin V 10(AC): G10")]
        BinV10AC_G10,
        [EnumDescription("Bin V 10(+): G100")]
        BinV10Plus_G100,
        [EnumDescription("Bin V 10(-): G100")]
        BinV10Minus_G100,
        [EnumDescription("Bin V 10(AC): G100")]
        BinV10AC_G100,
        [EnumDescription("Bin V 10(+): G1000")]
        BinV10Plus_G1000,
        [EnumDescription("Bin V 10(-): G1000")]
        BinV10Minus_G1000,
        [EnumDescription("Bin V 10(AC): G1000")]
        BinV10AC_G1000
    }
}
