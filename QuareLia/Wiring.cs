/*
 * Each description lists ratings as text. The leading digit of each name matches its implicit
 * value, so _0_6x32A_100VA is 0 and _3_1x32A_400VA is 3.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum Wiring
    {
        [EnumDescription("6x32A, 100VA @ 32A, 3Vrms, 5A, 12Vrms")]
        _0_6x32A_100VA,
        [EnumDescription("3x64A, 200VA @ 64A, 3Vrms, 10A, 12Vrms")]
        _1_3x64A_200VA,
        [EnumDescription("2*32A, 200VA @ 32A, 6Vrms, 5A, 24Vrms")]
        _2_2x32A_200VA,
        [EnumDescription("1*32A, 400VA @ 32A, 12Vrms, 5A, 48Vrms")]
        _3_1x32A_400VA,
        [EnumDescription("1*128A, 400VA @ 128A, 3Vrms, 30A, 12Vrms")]
        _4_1x128A_400VA
    }
}
