/*
 * Defines the step identifiers of a calibration sequence as one int-backed enum whose values run
 * without gaps from 0 to 271. The first two values are control steps. The rest are grouped by
 * channel label, quantity (volts or amps) and DC or AC, with magnitudes rising inside each group.
 * All but one member carry an EnumDescription attribute from QuareLia.ComponentModel holding
 * display text. Every value is assigned explicitly, so a number stored as or cast to this type
 * keeps its meaning only while these assignments stay unchanged.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// The underlying type is the default int. A cast such as (TestCalibrationSteps)6 yields
    /// VA1_P_10V_DC. A cast of a number with no member, such as 300, still succeeds and gives a
    /// value that matches no name below; Enum.IsDefined can tell the two cases apart.
    /// </summary>
    public enum TestCalibrationSteps
    {
        /// <summary>
        /// Value 0 is also default(TestCalibrationSteps), so a field or array element of this type
        /// that was never assigned reads as Suspend rather than as a measurement step.
        /// </summary>
        [EnumDescription("Suspend")]
        Suspend                                      = 0,
        /// <summary>
        /// CheckValidation at 1 comes before every measurement step. All signal steps start at 2,
        /// so with the numbers as they stand, a test of value &gt;= 2 separates them from the two
        /// control steps.
        /// </summary>
        [EnumDescription("Check Validation")]
        CheckValidation                              = 1,

        /// <summary>
        /// The VA1 DC block covers 2 to 13. It has six magnitudes, each a positive step at an even
        /// value followed by its negative at the next odd value. Example: 10V is the third
        /// magnitude, so P = 2 + 2×2 = 6 and N = 7. After +100mV the positive descriptions here
        /// have no plus sign, so text matching must not expect a leading +.
        /// </summary>
        [EnumDescription("VA1 +100mV DC")]
        VA1_P_100mV_DC                               = 2,
        [EnumDescription("VA1 -100mV DC")]
        VA1_N_100mV_DC                               = 3,
        [EnumDescription("VA1 1V DC")]
        VA1_P_1V_DC                                  = 4,
        [EnumDescription("VA1 -1V DC")]
        VA1_N_1V_DC                                  = 5,
        [EnumDescription("VA1 10V DC")]
        VA1_P_10V_DC                                 = 6,
        [EnumDescription("VA1 -10V DC")]
        VA1_N_10V_DC                                 = 7,
        /// <summary>
        /// The ladder 100mV, 1V, 10V, 50V, 100V, 150V is repeated in the same order by the VA2, VA3
        /// and VB3 DC blocks, so a magnitude sits at the same offset in each.
        /// </summary>
        [EnumDescription("VA1 50V DC")]
        VA1_P_50V_DC                                 = 8,
        [EnumDescription("VA1 -50V DC")]
        VA1_N_50V_DC                                 = 9,
        [EnumDescription("VA1 100V DC")]
        VA1_P_100V_DC                                = 10,
        [EnumDescription("VA1 -100V DC")]
        VA1_N_100V_DC                                = 11,
        /// <summary>
        /// The 150V pair at 12 and 13 closes the VA1 DC block, and the next block begins at 14.
        /// Adding a magnitude here would need new numbers, either by renumbering everything after
        /// it or by using a value above the current maximum.
        /// </summary>
        [EnumDescription("VA1 150V DC")]
        VA1_P_150V_DC                                = 12,
        [EnumDescription("VA1 -150V DC")]
        VA1_N_150V_DC                                = 13,

        /// <summary>
        /// The VA2 DC block covers 14 to 25 and is the VA1 layout shifted by 12, so VA2_P_10V_DC =
        /// 6 + 12 = 18. None of this block's positive descriptions carry a plus sign.
        /// </summary>
        [EnumDescription("VA2 100mV DC")]
        VA2_P_100mV_DC                               = 14,
        [EnumDescription("VA2 -100mV DC")]
        VA2_N_100mV_DC                               = 15,
        [EnumDescription("VA2 1V DC")]
        VA2_P_1V_DC                                  = 16,
        [EnumDescription("VA2 -1V DC")]
        VA2_N_1V_DC                                  = 17,
        [EnumDescription("VA2 10V DC")]
        VA2_P_10V_DC                                 = 18,
        [EnumDescription("VA2 -10V DC")]
        VA2_N_10V_DC                                 = 19,
        [EnumDescription("VA2 50V DC")]
        VA2_P_50V_DC                                 = 20,
        [EnumDescription("VA2 -50V DC")]
        VA2_N_50V_DC                                 = 21,
        [EnumDescription("VA2 100V DC")]
        VA2_P_100V_DC                                = 22,
        [EnumDescription("VA2 -100V DC")]
        VA2_N_100V_DC                                = 23,
        [EnumDescription("VA2 150V DC")]
        VA2_P_150V_DC                                = 24,
        [EnumDescription("VA2 -150V DC")]
        VA2_N_150V_DC                                = 25,

        /// <summary>
        /// The VA3 DC block covers 26 to 37, again shifted by 12 from VA2. For example,
        /// VA3_N_50V_DC = 21 + 12 = 33.
        /// </summary>
        [EnumDescription("VA3 100mV DC")]
        VA3_P_100mV_DC                               = 26,
        [EnumDescription("VA3 -100mV DC")]
        VA3_N_100mV_DC                               = 27,
        [EnumDescription("VA3 1V DC")]
        VA3_P_1V_DC                                  = 28,
        [EnumDescription("VA3 -1V DC")]
        VA3_N_1V_DC                                  = 29,
        [EnumDescription("VA3 10V DC")]
        VA3_P_10V_DC                                 = 30,
        [EnumDescription("VA3 -10V DC")]
        VA3_N_10V_DC                                 = 31,
        [EnumDescription("VA3 50V DC")]
        VA3_P_50V_DC                                 = 32,
        [EnumDescription("VA3 -50V DC")]
        VA3_N_50V_DC                                 = 33,
        [EnumDescription("VA3 100V DC")]
        VA3_P_100V_DC                                = 34,
        [EnumDescription("VA3 -100V DC")]
        VA3_N_100V_DC                                = 35,
        [EnumDescription("VA3 150V DC")]
        VA3_P_150V_DC                                = 36,
        [EnumDescription("VA3 -150V DC")]
        VA3_N_150V_DC                                = 37,

        /// <summary>
        /// The VB3 DC block, 38 to 49, follows the VA blocks with the same twelve-value layout:
        /// VB3_P_100mV_DC = 26 + 12 = 38.
        /// </summary>
        [EnumDescription("VB3 100mV DC")]
        VB3_P_100mV_DC                               = 38,
        [EnumDescription("VB3 -100mV DC")]
        VB3_N_100mV_DC                               = 39,
        [EnumDescription("VB3 1V DC")]
        VB3_P_1V_DC                                  = 40,
        [EnumDescription("VB3 -1V DC")]
        VB3_N_1V_DC                                  = 41,
        [EnumDescription("VB3 10V DC")]
        VB3_P_10V_DC                                 = 42,
        [EnumDescription("VB3 -10V DC")]
        VB3_N_10V_DC                                 = 43,
        [EnumDescription("VB3 50V DC")]
        VB3_P_50V_DC                                 = 44,
        [EnumDescription("VB3 -50V DC")]
        VB3_N_50V_DC                                 = 45,
        [EnumDescription("VB3 100V DC")]
        VB3_P_100V_DC                                = 46,
        [EnumDescription("VB3 -100V DC")]
        VB3_N_100V_DC                                = 47,
        [EnumDescription("VB3 150V DC")]
        VB3_P_150V_DC                                = 48,
        [EnumDescription("VB3 -150V DC")]
        VB3_N_150V_DC                                = 49,

        /// <summary>
        /// The VB1 DC block, 50 to 58, has a different shape. It has nine magnitudes from 1V to
        /// 200V, no P_ or N_ prefix and no negative steps, so the even/odd sign pairing of the
        /// earlier blocks does not hold here.
        /// </summary>
        [EnumDescription("VB1 1V DC")]
        VB1_1V_DC                                    = 50,
        [EnumDescription("VB1 10V DC")]
        VB1_10V_DC                                   = 51,
        [EnumDescription("VB1 20V DC")]
        VB1_20V_DC                                   = 52,
        [EnumDescription("VB1 30V DC")]
        VB1_30V_DC                                   = 53,
        [EnumDescription("VB1 50V DC")]
        VB1_50V_DC                                   = 54,
        /// <summary>
        /// 60V and 200V appear only in this block; no other voltage channel lists either magnitude.
        /// </summary>
        [EnumDescription("VB1 60V DC")]
        VB1_60V_DC                                   = 55,
        [EnumDescription("VB1 100V DC")]
        VB1_100V_DC                                  = 56,
        [EnumDescription("VB1 150V DC")]
        VB1_150V_DC                                  = 57,
        [EnumDescription("VB1 200V DC")]
        VB1_200V_DC                                  = 58,

        /// <summary>
        /// The VA1 AC block, 59 to 64, holds one step per magnitude and no sign pairs. It uses the
        /// same six magnitudes as VA1 DC, and since there is no negative step, the P_ prefix is
        /// dropped.
        /// </summary>
        [EnumDescription("VA1 100mV AC")]
        VA1_100mV_AC                                 = 59,
        [EnumDescription("VA1 1V AC")]
        VA1_1V_AC                                    = 60,
        [EnumDescription("VA1 10V AC")]
        VA1_10V_AC                                   = 61,
        [EnumDescription("VA1 50V AC")]
        VA1_50V_AC                                   = 62,
        [EnumDescription("VA1 100V AC")]
        VA1_100V_AC                                  = 63,
        [EnumDescription("VA1 150V AC")]
        VA1_150V_AC                                  = 64,

        /// <summary>
        /// The VA2 AC block covers 65 to 70, six values after VA1 AC, so VA2_10V_AC = 61 + 6 = 67.
        /// </summary>
        [EnumDescription("VA2 100mV AC")]
        VA2_100mV_AC                                 = 65,
        [EnumDescription("VA2 1V AC")]
        VA2_1V_AC                                    = 66,
        [EnumDescription("VA2 10V AC")]
        VA2_10V_AC                                   = 67,
        [EnumDescription("VA2 50V AC")]
        VA2_50V_AC                                   = 68,
        [EnumDescription("VA2 100V AC")]
        VA2_100V_AC                                  = 69,
        [EnumDescription("VA2 150V AC")]
        VA2_150V_AC                                  = 70,

        /// <summary>
        /// The VA3 AC block, 71 to 76, keeps the stride of six per channel: VA3_100mV_AC = 65 + 6 =
        /// 71.
        /// </summary>
        [EnumDescription("VA3 100mV AC")]
        VA3_100mV_AC                                 = 71,
        [EnumDescription("VA3 1V AC")]
        VA3_1V_AC                                    = 72,
        [EnumDescription("VA3 10V AC")]
        VA3_10V_AC                                   = 73,
        [EnumDescription("VA3 50V AC")]
        VA3_50V_AC                                   = 74,
        [EnumDescription("VA3 100V AC")]
        VA3_100V_AC                                  = 75,
        [EnumDescription("VA3 150V AC")]
        VA3_150V_AC                                  = 76,

        /// <summary>
        /// The VB3 AC block, 77 to 82, is the last voltage AC group; VB1 has no AC steps among
        /// these values.
        /// </summary>
        [EnumDescription("VB3 100mV AC")]
        VB3_100mV_AC                                 = 77,
        [EnumDescription("VB3 1V AC")]
        VB3_1V_AC                                    = 78,
        [EnumDescription("VB3 10V AC")]
        VB3_10V_AC                                   = 79,
        [EnumDescription("VB3 50V AC")]
        VB3_50V_AC                                   = 80,
        [EnumDescription("VB3 100V AC")]
        VB3_100V_AC                                  = 81,
        [EnumDescription("VB3 150V AC")]
        VB3_150V_AC                                  = 82,

        /// <summary>
        /// The IA1 DC block, 83 to 96, switches to current. It has seven magnitudes from 10mA to
        /// 10A, each a positive step at an odd value followed by its negative at the next even
        /// value. Example: 1A is the fourth magnitude, so P = 83 + 2×3 = 89 and N = 90. Parity
        /// therefore does not mark the sign across all blocks. Here the positive descriptions keep
        /// the plus sign.
        /// </summary>
        [EnumDescription("IA1 +10mA DC")]
        IA1_P_10mA_DC                                = 83,
        [EnumDescription("IA1 -10mA DC")]
        IA1_N_10mA_DC                                = 84,
        [EnumDescription("IA1 +50mA DC")]
        IA1_P_50mA_DC                                = 85,
        [EnumDescription("IA1 -50mA DC")]
        IA1_N_50mA_DC                                = 86,
        [EnumDescription("IA1 +100mA DC")]
        IA1_P_100mA_DC                               = 87,
        [EnumDescription("IA1 -100mA DC")]
        IA1_N_100mA_DC                               = 88,
        [EnumDescription("IA1 +1A DC")]
        IA1_P_1A_DC                                  = 89,
        [EnumDescription("IA1 -1A DC")]
        IA1_N_1A_DC                                  = 90,
        /// <summary>
        /// The ladder 10mA, 50mA, 100mA, 1A, 3A, 5A, 10A is shared by the DC and AC blocks of every
        /// IA and IB channel, in this order.
        /// </summary>
        [EnumDescription("IA1 +3A DC")]
        IA1_P_3A_DC                                  = 91,
        [EnumDescription("IA1 -3A DC")]
        IA1_N_3A_DC                                  = 92,
        [EnumDescription("IA1 +5A DC")]
        IA1_P_5A_DC                                  = 93,
        [EnumDescription("IA1 -5A DC")]
        IA1_N_5A_DC                                  = 94,
        [EnumDescription("IA1 +10A DC")]
        IA1_P_10A_DC                                 = 95,
        [EnumDescription("IA1 -10A DC")]
        IA1_N_10A_DC                                 = 96,

        /// <summary>
        /// The IA2 DC block, 97 to 110, repeats IA1 with a stride of 14: IA2_P_1A_DC = 89 + 14 =
        /// 103.
        /// </summary>
        [EnumDescription("IA2 +10mA DC")]
        IA2_P_10mA_DC                                = 97,
        [EnumDescription("IA2 -10mA DC")]
        IA2_N_10mA_DC                                = 98,
        [EnumDescription("IA2 +50mA DC")]
        IA2_P_50mA_DC                                = 99,
        [EnumDescription("IA2 -50mA DC")]
        IA2_N_50mA_DC                                = 100,
        [EnumDescription("IA2 +100mA DC")]
        IA2_P_100mA_DC                               = 101,
        [EnumDescription("IA2 -100mA DC")]
        IA2_N_100mA_DC                               = 102,
        [EnumDescription("IA2 +1A DC")]
        IA2_P_1A_DC                                  = 103,
        [EnumDescription("IA2 -1A DC")]
        IA2_N_1A_DC                                  = 104,
        [EnumDescription("IA2 +3A DC")]
        IA2_P_3A_DC                                  = 105,
        [EnumDescription("IA2 -3A DC")]
        IA2_N_3A_DC                                  = 106,
        [EnumDescription("IA2 +5A DC")]
        IA2_P_5A_DC                                  = 107,
        [EnumDescription("IA2 -5A DC")]
        IA2_N_5A_DC                                  = 108,
        [EnumDescription("IA2 +10A DC")]
        IA2_P_10A_DC                                 = 109,
        [EnumDescription("IA2 -10A DC")]
        IA2_N_10A_DC                                 = 110,

        /// <summary>
        /// The IA3 DC block, 111 to 124, again sits 14 after IA2, so IA3_N_10A_DC = 110 + 14 = 124.
        /// </summary>
        [EnumDescription("IA3 +10mA DC")]
        IA3_P_10mA_DC                                = 111,
        [EnumDescription("IA3 -10mA DC")]
        IA3_N_10mA_DC                                = 112,
        [EnumDescription("IA3 +50mA DC")]
        IA3_P_50mA_DC                                = 113,
        [EnumDescription("IA3 -50mA DC")]
        IA3_N_50mA_DC                                = 114,
        [EnumDescription("IA3 +100mA DC")]
        IA3_P_100mA_DC                               = 115,
        [EnumDescription("IA3 -100mA DC")]
        IA3_N_100mA_DC                               = 116,
        [EnumDescription("IA3 +1A DC")]
        IA3_P_1A_DC                                  = 117,
        [EnumDescription("IA3 -1A DC")]
        IA3_N_1A_DC                                  = 118,
        [EnumDescription("IA3 +3A DC")]
        IA3_P_3A_DC                                  = 119,
        [EnumDescription("IA3 -3A DC")]
        IA3_N_3A_DC                                  = 120,
        [EnumDescription("IA3 +5A DC")]
        IA3_P_5A_DC                                  = 121,
        [EnumDescription("IA3 -5A DC")]
        IA3_N_5A_DC                                  = 122,
        [EnumDescription("IA3 +10A DC")]
        IA3_P_10A_DC                                 = 123,
        [EnumDescription("IA3 -10A DC")]
        IA3_N_10A_DC                                 = 124,

        /// <summary>
        /// The IB1 DC block covers 125 to 138. The B current channels use the same seven-pair
        /// layout, so IB1_P_10mA_DC = 111 + 14 = 125.
        /// </summary>
        [EnumDescription("IB1 +10mA DC")]
        IB1_P_10mA_DC                                = 125,
        [EnumDescription("IB1 -10mA DC")]
        IB1_N_10mA_DC                                = 126,
        [EnumDescription("IB1 +50mA DC")]
        IB1_P_50mA_DC                                = 127,
        [EnumDescription("IB1 -50mA DC")]
        IB1_N_50mA_DC                                = 128,
        [EnumDescription("IB1 +100mA DC")]
        IB1_P_100mA_DC                               = 129,
        [EnumDescription("IB1 -100mA DC")]
        IB1_N_100mA_DC                               = 130,
        [EnumDescription("IB1 +1A DC")]
        IB1_P_1A_DC                                  = 131,
        [EnumDescription("IB1 -1A DC")]
        IB1_N_1A_DC                                  = 132,
        [EnumDescription("IB1 +3A DC")]
        IB1_P_3A_DC                                  = 133,
        [EnumDescription("IB1 -3A DC")]
        IB1_N_3A_DC                                  = 134,
        [EnumDescription("IB1 +5A DC")]
        IB1_P_5A_DC                                  = 135,
        [EnumDescription("IB1 -5A DC")]
        IB1_N_5A_DC                                  = 136,
        [EnumDescription("IB1 +10A DC")]
        IB1_P_10A_DC                                 = 137,
        [EnumDescription("IB1 -10A DC")]
        IB1_N_10A_DC                                 = 138,

        /// <summary>
        /// The IB2 DC block, 139 to 152, keeps the stride of 14: IB2_N_5A_DC = 136 + 14 = 150.
        /// </summary>
        [EnumDescription("IB2 +10mA DC")]
        IB2_P_10mA_DC                                = 139,
        [EnumDescription("IB2 -10mA DC")]
        IB2_N_10mA_DC                                = 140,
        [EnumDescription("IB2 +50mA DC")]
        IB2_P_50mA_DC                                = 141,
        [EnumDescription("IB2 -50mA DC")]
        IB2_N_50mA_DC                                = 142,
        [EnumDescription("IB2 +100mA DC")]
        IB2_P_100mA_DC                               = 143,
        [EnumDescription("IB2 -100mA DC")]
        IB2_N_100mA_DC                               = 144,
        [EnumDescription("IB2 +1A DC")]
        IB2_P_1A_DC                                  = 145,
        [EnumDescription("IB2 -1A DC")]
        IB2_N_1A_DC                                  = 146,
        [EnumDescription("IB2 +3A DC")]
        IB2_P_3A_DC                                  = 147,
        [EnumDescription("IB2 -3A DC")]
        IB2_N_3A_DC                                  = 148,
        [EnumDescription("IB2 +5A DC")]
        IB2_P_5A_DC                                  = 149,
        [EnumDescription("IB2 -5A DC")]
        IB2_N_5A_DC                                  = 150,
        [EnumDescription("IB2 +10A DC")]
        IB2_P_10A_DC                                 = 151,
        [EnumDescription("IB2 -10A DC")]
        IB2_N_10A_DC                                 = 152,

        /// <summary>
        /// The IB3 DC block, 153 to 166, is the last current DC group. Six current channels of 14
        /// steps each fill 83 to 166 without gaps.
        /// </summary>
        [EnumDescription("IB3 +10mA DC")]
        IB3_P_10mA_DC                                = 153,
        [EnumDescription("IB3 -10mA DC")]
        IB3_N_10mA_DC                                = 154,
        [EnumDescription("IB3 +50mA DC")]
        IB3_P_50mA_DC                                = 155,
        [EnumDescription("IB3 -50mA DC")]
        IB3_N_50mA_DC                                = 156,
        [EnumDescription("IB3 +100mA DC")]
        IB3_P_100mA_DC                               = 157,
        [EnumDescription("IB3 -100mA DC")]
        IB3_N_100mA_DC                               = 158,
        [EnumDescription("IB3 +1A DC")]
        IB3_P_1A_DC                                  = 159,
        [EnumDescription("IB3 -1A DC")]
        IB3_N_1A_DC                                  = 160,
        [EnumDescription("IB3 +3A DC")]
        IB3_P_3A_DC                                  = 161,
        [EnumDescription("IB3 -3A DC")]
        IB3_N_3A_DC                                  = 162,
        [EnumDescription("IB3 +5A DC")]
        IB3_P_5A_DC                                  = 163,
        [EnumDescription("IB3 -5A DC")]
        IB3_N_5A_DC                                  = 164,
        [EnumDescription("IB3 +10A DC")]
        IB3_P_10A_DC                                 = 165,
        [EnumDescription("IB3 -10A DC")]
        IB3_N_10A_DC                                 = 166,

        /// <summary>
        /// The IA1 AC block, 167 to 173, has seven positive-only steps with no P_ prefix. Its
        /// descriptions still start each magnitude with a plus sign, unlike the voltage AC
        /// descriptions.
        /// </summary>
        [EnumDescription("IA1 +10mA AC")]
        IA1_10mA_AC                                  = 167,
        [EnumDescription("IA1 +50mA AC")]
        IA1_50mA_AC                                  = 168,
        [EnumDescription("IA1 +100mA AC")]
        IA1_100mA_AC                                 = 169,
        [EnumDescription("IA1 +1A AC")]
        IA1_1A_AC                                    = 170,
        [EnumDescription("IA1 +3A AC")]
        IA1_3A_AC                                    = 171,
        [EnumDescription("IA1 +5A AC")]
        IA1_5A_AC                                    = 172,
        [EnumDescription("IA1 +10A AC")]
        IA1_10A_AC                                   = 173,

        /// <summary>
        /// The IA2 AC block, 174 to 180, sits seven after IA1 AC, so IA2_1A_AC = 170 + 7 = 177.
        /// </summary>
        [EnumDescription("IA2 +10mA AC")]
        IA2_10mA_AC                                  = 174,
        [EnumDescription("IA2 +50mA AC")]
        IA2_50mA_AC                                  = 175,
        [EnumDescription("IA2 +100mA AC")]
        IA2_100mA_AC                                 = 176,
        [EnumDescription("IA2 +1A AC")]
        IA2_1A_AC                                    = 177,
        [EnumDescription("IA2 +3A AC")]
        IA2_3A_AC                                    = 178,
        [EnumDescription("IA2 +5A AC")]
        IA2_5A_AC                                    = 179,
        [EnumDescription("IA2 +10A AC")]
        IA2_10A_AC                                   = 180,

        /// <summary>
        /// The IA3 AC block covers 181 to 187, so IA3_10A_AC = 180 + 7 = 187.
        /// </summary>
        [EnumDescription("IA3 +10mA AC")]
        IA3_10mA_AC                                  = 181,
        [EnumDescription("IA3 +50mA AC")]
        IA3_50mA_AC                                  = 182,
        [EnumDescription("IA3 +100mA AC")]
        IA3_100mA_AC                                 = 183,
        [EnumDescription("IA3 +1A AC")]
        IA3_1A_AC                                    = 184,
        [EnumDescription("IA3 +3A AC")]
        IA3_3A_AC                                    = 185,
        [EnumDescription("IA3 +5A AC")]
        IA3_5A_AC                                    = 186,
        [EnumDescription("IA3 +10A AC")]
        IA3_10A_AC                                   = 187,

        /// <summary>
        /// The IB1 AC block, 188 to 194, carries the stride of seven on through the B channels.
        /// </summary>
        [EnumDescription("IB1 +10mA AC")]
        IB1_10mA_AC                                  = 188,
        [EnumDescription("IB1 +50mA AC")]
        IB1_50mA_AC                                  = 189,
        [EnumDescription("IB1 +100mA AC")]
        IB1_100mA_AC                                 = 190,
        [EnumDescription("IB1 +1A AC")]
        IB1_1A_AC                                    = 191,
        [EnumDescription("IB1 +3A AC")]
        IB1_3A_AC                                    = 192,
        [EnumDescription("IB1 +5A AC")]
        IB1_5A_AC                                    = 193,
        [EnumDescription("IB1 +10A AC")]
        IB1_10A_AC                                   = 194,

        /// <summary>
        /// The IB2 AC block covers 195 to 201, so IB2_3A_AC = 192 + 7 = 199.
        /// </summary>
        [EnumDescription("IB2 +10mA AC")]
        IB2_10mA_AC                                  = 195,
        [EnumDescription("IB2 +50mA AC")]
        IB2_50mA_AC                                  = 196,
        [EnumDescription("IB2 +100mA AC")]
        IB2_100mA_AC                                 = 197,
        [EnumDescription("IB2 +1A AC")]
        IB2_1A_AC                                    = 198,
        [EnumDescription("IB2 +3A AC")]
        IB2_3A_AC                                    = 199,
        [EnumDescription("IB2 +5A AC")]
        IB2_5A_AC                                    = 200,
        [EnumDescription("IB2 +10A AC")]
        IB2_10A_AC                                   = 201,

        /// <summary>
        /// The IB3 AC block, 202 to 208, closes the current AC range. Six channels of 7 steps each
        /// fill 167 to 208.
        /// </summary>
        [EnumDescription("IB3 +10mA AC")]
        IB3_10mA_AC                                  = 202,
        [EnumDescription("IB3 +50mA AC")]
        IB3_50mA_AC                                  = 203,
        [EnumDescription("IB3 +100mA AC")]
        IB3_100mA_AC                                 = 204,
        [EnumDescription("IB3 +1A AC")]
        IB3_1A_AC                                    = 205,
        [EnumDescription("IB3 +3A AC")]
        IB3_3A_AC                                    = 206,
        [EnumDescription("IB3 +5A AC")]
        IB3_5A_AC                                    = 207,
        [EnumDescription("IB3 +10A AC")]
        IB3_10A_AC                                   = 208,

        /// <summary>
        /// The Wet4.5 DC block, 209 to 220, pairs each magnitude as a positive step at an odd value
        /// and its negative at the next even value, like the current blocks. C# identifiers cannot
        /// contain a dot, so the description's 4.5 appears in names as 4_5.
        /// </summary>
        [EnumDescription("Wet4.5 +5mV DC")]
        Wet4_5_P_5mV_DC                              = 209,
        [EnumDescription("Wet4.5 -5mV DC")]
        Wet4_5_N_5mV_DC                              = 210,
        [EnumDescription("Wet4.5 +10mV DC")]
        Wet4_5_P_10mV_DC                             = 211,
        [EnumDescription("Wet4.5 -10mV DC")]
        Wet4_5_N_10mV_DC                             = 212,
        [EnumDescription("Wet4.5 +100mV DC")]
        Wet4_5_P_100mV_DC                            = 213,
        [EnumDescription("Wet4.5 -100mV DC")]
        Wet4_5_N_100mV_DC                            = 214,
        [EnumDescription("Wet4.5 +1V DC")]
        Wet4_5_P_1V_DC                               = 215,
        [EnumDescription("Wet4.5 -1V DC")]
        Wet4_5_N_1V_DC                               = 216,
        [EnumDescription("Wet4.5 +3V DC")]
        Wet4_5_P_3V_DC                               = 217,
        [EnumDescription("Wet4.5 -3V DC")]
        Wet4_5_N_3V_DC                               = 218,
        /// <summary>
        /// 4.3V is the top magnitude, and its name writes the decimal as 4_3V for the same reason.
        /// Wet4_5_P_4_3V_DC reads as channel Wet4.5, +4.3V, DC. It is the sixth magnitude, so P =
        /// 209 + 2×5 = 219.
        /// </summary>
        [EnumDescription("Wet4.5 +4.3V DC")]
        Wet4_5_P_4_3V_DC                             = 219,
        [EnumDescription("Wet4.5 -4.3V DC")]
        Wet4_5_N_4_3V_DC                             = 220,

        /// <summary>
        /// The Wet30 DC block, 221 to 232, has six pairs from 100mV to 28V. 10V is the fourth
        /// magnitude, so Wet30_P_10V_DC = 221 + 2×3 = 227.
        /// </summary>
        [EnumDescription("Wet30 +100mV DC")]
        Wet30_P_100mV_DC                             = 221,
        [EnumDescription("Wet30 -100mV DC")]
        Wet30_N_100mV_DC                             = 222,
        [EnumDescription("Wet30 +1V DC")]
        Wet30_P_1V_DC                                = 223,
        [EnumDescription("Wet30 -1V DC")]
        Wet30_N_1V_DC                                = 224,
        [EnumDescription("Wet30 +5V DC")]
        Wet30_P_5V_DC                                = 225,
        [EnumDescription("Wet30 -5V DC")]
        Wet30_N_5V_DC                                = 226,
        [EnumDescription("Wet30 +10V DC")]
        Wet30_P_10V_DC                               = 227,
        [EnumDescription("Wet30 -10V DC")]
        Wet30_N_10V_DC                               = 228,
        [EnumDescription("Wet30 +20V DC")]
        Wet30_P_20V_DC                               = 229,
        [EnumDescription("Wet30 -20V DC")]
        Wet30_N_20V_DC                               = 230,
        [EnumDescription("Wet30 +28V DC")]
        Wet30_P_28V_DC                               = 231,
        [EnumDescription("Wet30 -28V DC")]
        Wet30_N_28V_DC                               = 232,

        /// <summary>
        /// The Wet188 DC block, 233 to 240, has only four pairs, 1V to 100V. Its positive step for
        /// magnitude index k is 233 + 2k; for example, 50V at k = 2 gives 237.
        /// </summary>
        [EnumDescription("Wet188 +1V DC")]
        Wet188_P_1V_DC                               = 233,
        [EnumDescription("Wet188 -1V DC")]
        Wet188_N_1V_DC                               = 234,
        [EnumDescription("Wet188 +10V DC")]
        Wet188_P_10V_DC                              = 235,
        [EnumDescription("Wet188 -10V DC")]
        Wet188_N_10V_DC                              = 236,
        [EnumDescription("Wet188 +50V DC")]
        Wet188_P_50V_DC                              = 237,
        [EnumDescription("Wet188 -50V DC")]
        Wet188_N_50V_DC                              = 238,
        [EnumDescription("Wet188 +100V DC")]
        Wet188_P_100V_DC                             = 239,
        [EnumDescription("Wet188 -100V DC")]
        Wet188_N_100V_DC                             = 240,

        /// <summary>
        /// The Wet4.5 AC block, 241 to 245, has five positive-only steps. 4.3V has no AC step here,
        /// so this channel's DC and AC ladders differ in length.
        /// </summary>
        [EnumDescription("Wet4.5 5mV AC")]
        Wet4_5_5mV_AC                                = 241,
        [EnumDescription("Wet4.5 10mV AC")]
        Wet4_5_10mV_AC                               = 242,
        [EnumDescription("Wet4.5 100mV AC")]
        Wet4_5_100mV_AC                              = 243,
        [EnumDescription("Wet4.5 1V AC")]
        Wet4_5_1V_AC                                 = 244,
        [EnumDescription("Wet4.5 3V AC")]
        Wet4_5_3V_AC                                 = 245,

        /// <summary>
        /// The Wet30 AC block covers 246 to 250, and its ladder tops out at 21V rather than the 28V
        /// of the Wet30 DC block.
        /// </summary>
        [EnumDescription("Wet30 100mV AC")]
        Wet30_100mV_AC                               = 246,
        [EnumDescription("Wet30 1V AC")]
        Wet30_1V_AC                                  = 247,
        [EnumDescription("Wet30 5V AC")]
        Wet30_5V_AC                                  = 248,
        [EnumDescription("Wet30 10V AC")]
        Wet30_10V_AC                                 = 249,
        [EnumDescription("Wet30 21V AC")]
        Wet30_21V_AC                                 = 250,

        /// <summary>
        /// The Wet188 AC block, 251 to 255, adds a 120V step that has no counterpart in the Wet188
        /// DC block.
        /// </summary>
        [EnumDescription("Wet188 1V AC")]
        Wet188_1V_AC                                 = 251,
        [EnumDescription("Wet188 10V AC")]
        Wet188_10V_AC                                = 252,
        [EnumDescription("Wet188 50V AC")]
        Wet188_50V_AC                                = 253,
        [EnumDescription("Wet188 100V AC")]
        Wet188_100V_AC                               = 254,
        [EnumDescription("Wet188 120V AC")]
        Wet188_120V_AC                               = 255,

        /// <summary>
        /// The Bin9 DC block, 256 to 261, has three current magnitudes in positive/negative pairs,
        /// with the positive step at the even value: Bin9_P_100mA_DC = 256 + 2×1 = 258. Its
        /// positive descriptions carry no plus sign.
        /// </summary>
        [EnumDescription("Bin9 10mA DC")]
        Bin9_P_10mA_DC                               = 256,
        [EnumDescription("Bin9 -10mA DC")]
        Bin9_N_10mA_DC                               = 257,
        [EnumDescription("Bin9 100mA DC")]
        Bin9_P_100mA_DC                              = 258,
        [EnumDescription("Bin9 -100mA DC")]
        Bin9_N_100mA_DC                              = 259,
        [EnumDescription("Bin9 500mA DC")]
        Bin9_P_500mA_DC                              = 260,
        [EnumDescription("Bin9 -500mA DC")]
        Bin9_N_500mA_DC                              = 261,

        /// <summary>
        /// The Bin10 DC block, 262 to 265, has two millivolt magnitudes, paired the same way as
        /// Bin9, with the positive step at the even value.
        /// </summary>
        [EnumDescription("Bin10 10mV DC")]
        Bin10_P_10mV_DC                              = 262,
        [EnumDescription("Bin10 -10mV DC")]
        Bin10_N_10mV_DC                              = 263,
        [EnumDescription("Bin10 100mV DC")]
        Bin10_P_100mV_DC                             = 264,
        [EnumDescription("Bin10 -100mV DC")]
        Bin10_N_100mV_DC                             = 265,

        /// <summary>
        /// The Bin9 AC block covers 266 to 268. Its top step is 300mA, while the top Bin9 DC step
        /// is 500mA.
        /// </summary>
        [EnumDescription("Bin9 10mA AC")]
        Bin9_10mA_AC                                 = 266,
        [EnumDescription("Bin9 100mA AC")]
        Bin9_100mA_AC                                = 267,
        [EnumDescription("Bin9 300mA AC")]
        Bin9_300mA_AC                                = 268,

        /// <summary>
        /// The Bin10 AC block, 269 to 270, has the same two magnitudes as Bin10 DC, without sign
        /// pairs or a P_ prefix.
        /// </summary>
        [EnumDescription("Bin10 10mV AC")]
        Bin10_10mV_AC                                = 269,
        [EnumDescription("Bin10 100mV AC")]
        Bin10_100mV_AC                               = 270,

        Wet4_5_P_4                                   = 271
    }
}
