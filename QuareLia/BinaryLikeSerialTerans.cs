/*
 * Maps named relay setups for transformer measurements to fixed integer codes: turn ratio, winding
 * resistance, magnetic balance, leakage reactance and demagnetize. Each family is declared as a
 * plain block and then repeated as a With_TAP block (With_Tap in the leakage reactance names). A
 * member's code can therefore be worked out from its block start plus its position in the block.
 * Every member has an explicit value, so the code for a name does not depend on where it sits in
 * the list.
 */
namespace QuareLia
{
    /// <summary>
    /// Values are 0, then 5 through 132 without gaps. No member has 1 to 4, so casting one of those
    /// integers gives a value that Enum.IsDefined rejects and ToString prints as a bare number.
    /// </summary>
    public enum BinaryLikeSerialTerans
    {
        /// <summary>
        /// Zero is also default(BinaryLikeSerialTerans), so an unset field or a new array element
        /// reads as ALL_Relay_OFF.
        /// </summary>
        ALL_Relay_OFF                       = 0,
        /// <summary>
        /// The five turn ratio codes 5 to 9 go in the order Ynyn, Ynd, Dyn, Dy, Ii, and the tap
        /// block below repeats that order.
        /// </summary>
        TRANS_Turn_Ratio_Ynyn               = 5,
        TRANS_Turn_Ratio_Ynd                = 6,
        TRANS_Turn_Ratio_Dyn                = 7,
        TRANS_Turn_Ratio_Dy                 = 8,
        TRANS_Turn_Ratio_Ii                 = 9,
        /// <summary>
        /// A With_TAP turn ratio code is the plain code plus 5: Dyn is 7 and Dyn_With_TAP is 12.
        /// </summary>
        TRANS_Turn_Ratio_Ynyn_With_TAP      = 10,
        TRANS_Turn_Ratio_Ynd_With_TAP       = 11,
        TRANS_Turn_Ratio_Dyn_With_TAP       = 12,
        TRANS_Turn_Ratio_Dy_With_TAP        = 13,
        TRANS_Turn_Ratio_Ii_With_TAP        = 14,
        /// <summary>
        /// Winding resistance codes come in blocks of twelve, each in the order AN, BN, CN, AB, BC,
        /// CA, an, bn, cn, ab, bc, ca. For a block that starts at S, bc is S + 10; for example,
        /// this block starts at 15, so bc is 25.
        /// </summary>
        Winding_Resistance_AN_Actual_Current_Binary_10              = 15,
        Winding_Resistance_BN_Actual_Current_Binary_10              = 16,
        Winding_Resistance_CN_Actual_Current_Binary_10              = 17,
        Winding_Resistance_AB_Actual_Current_Binary_10              = 18,
        Winding_Resistance_BC_Actual_Current_Binary_10              = 19,
        Winding_Resistance_CA_Actual_Current_Binary_10              = 20,
        Winding_Resistance_an_Actual_Current_Binary_10              = 21,
        Winding_Resistance_bn_Actual_Current_Binary_10              = 22,
        Winding_Resistance_cn_Actual_Current_Binary_10              = 23,
        Winding_Resistance_ab_Actual_Current_Binary_10              = 24,
        Winding_Resistance_bc_Actual_Current_Binary_10              = 25,
        Winding_Resistance_ca_Actual_Current_Binary_10              = 26,
        /// <summary>
        /// The Binary_01 block sits exactly 12 above the Binary_10 block before it, so AN goes from
        /// 15 to 27.
        /// </summary>
        Winding_Resistance_AN_Actual_Current_Binary_01              = 27,
        Winding_Resistance_BN_Actual_Current_Binary_01              = 28,
        Winding_Resistance_CN_Actual_Current_Binary_01              = 29,
        Winding_Resistance_AB_Actual_Current_Binary_01              = 30,
        Winding_Resistance_BC_Actual_Current_Binary_01              = 31,
        Winding_Resistance_CA_Actual_Current_Binary_01              = 32,
        Winding_Resistance_an_Actual_Current_Binary_01              = 33,
        Winding_Resistance_bn_Actual_Current_Binary_01              = 34,
        Winding_Resistance_cn_Actual_Current_Binary_01              = 35,
        Winding_Resistance_ab_Actual_Current_Binary_01              = 36,
        Winding_Resistance_bc_Actual_Current_Binary_01              = 37,
        Winding_Resistance_ca_Actual_Current_Binary_01              = 38,
        /// <summary>
        /// The Analog_Input blocks follow the two Actual_Current blocks: Binary_10 is 39 to 50 and
        /// Binary_01 is 51 to 62.
        /// </summary>
        Winding_Resistance_AN_Analog_Input_Binary_10                = 39,
        Winding_Resistance_BN_Analog_Input_Binary_10                = 40,
        Winding_Resistance_CN_Analog_Input_Binary_10                = 41,
        Winding_Resistance_AB_Analog_Input_Binary_10                = 42,
        Winding_Resistance_BC_Analog_Input_Binary_10                = 43,
        Winding_Resistance_CA_Analog_Input_Binary_10                = 44,
        Winding_Resistance_an_Analog_Input_Binary_10                = 45,
        Winding_Resistance_bn_Analog_Input_Binary_10                = 46,
        Winding_Resistance_cn_Analog_Input_Binary_10                = 47,
        Winding_Resistance_ab_Analog_Input_Binary_10                = 48,
        Winding_Resistance_bc_Analog_Input_Binary_10                = 49,
        Winding_Resistance_ca_Analog_Input_Binary_10                = 50,
        Winding_Resistance_AN_Analog_Input_Binary_01                = 51,
        Winding_Resistance_BN_Analog_Input_Binary_01                = 52,
        Winding_Resistance_CN_Analog_Input_Binary_01                = 53,
        Winding_Resistance_AB_Analog_Input_Binary_01                = 54,
        Winding_Resistance_BC_Analog_Input_Binary_01                = 55,
        Winding_Resistance_CA_Analog_Input_Binary_01                = 56,
        Winding_Resistance_an_Analog_Input_Binary_01                = 57,
        Winding_Resistance_bn_Analog_Input_Binary_01                = 58,
        Winding_Resistance_cn_Analog_Input_Binary_01                = 59,
        Winding_Resistance_ab_Analog_Input_Binary_01                = 60,
        Winding_Resistance_bc_Analog_Input_Binary_01                = 61,
        Winding_Resistance_ca_Analog_Input_Binary_01                = 62,
        /// <summary>
        /// The four With_TAP winding resistance blocks repeat the four plain blocks in the same
        /// order, each code 48 higher. For example, ca_Analog_Input_Binary_01 is 62 and its
        /// With_TAP twin is 110.
        /// </summary>
        Winding_Resistance_AN_Actual_Current_Binary_10_With_TAP     = 63,
        Winding_Resistance_BN_Actual_Current_Binary_10_With_TAP     = 64,
        Winding_Resistance_CN_Actual_Current_Binary_10_With_TAP     = 65,
        Winding_Resistance_AB_Actual_Current_Binary_10_With_TAP     = 66,
        Winding_Resistance_BC_Actual_Current_Binary_10_With_TAP     = 67,
        Winding_Resistance_CA_Actual_Current_Binary_10_With_TAP     = 68,
        Winding_Resistance_an_Actual_Current_Binary_10_With_TAP     = 69,
        Winding_Resistance_bn_Actual_Current_Binary_10_With_TAP     = 70,
        Winding_Resistance_cn_Actual_Current_Binary_10_With_TAP     = 71,
        Winding_Resistance_ab_Actual_Current_Binary_10_With_TAP     = 72,
        Winding_Resistance_bc_Actual_Current_Binary_10_With_TAP     = 73,
        Winding_Resistance_ca_Actual_Current_Binary_10_With_TAP     = 74,
        Winding_Resistance_AN_Actual_Current_Binary_01_With_TAP     = 75,
        Winding_Resistance_BN_Actual_Current_Binary_01_With_TAP     = 76,
        Winding_Resistance_CN_Actual_Current_Binary_01_With_TAP     = 77,
        Winding_Resistance_AB_Actual_Current_Binary_01_With_TAP     = 78,
        Winding_Resistance_BC_Actual_Current_Binary_01_With_TAP     = 79,
        Winding_Resistance_CA_Actual_Current_Binary_01_With_TAP     = 80,
        Winding_Resistance_an_Actual_Current_Binary_01_With_TAP     = 81,
        Winding_Resistance_bn_Actual_Current_Binary_01_With_TAP     = 82,
        Winding_Resistance_cn_Actual_Current_Binary_01_With_TAP     = 83,
        Winding_Resistance_ab_Actual_Current_Binary_01_With_TAP     = 84,
        Winding_Resistance_bc_Actual_Current_Binary_01_With_TAP     = 85,
        Winding_Resistance_ca_Actual_Current_Binary_01_With_TAP     = 86,
        /// <summary>
        /// The same offset holds here: AN_Analog_Input_Binary_10 is 39, so
        /// AN_Analog_Input_Binary_10_With_TAP is 39 + 48 = 87.
        /// </summary>
        Winding_Resistance_AN_Analog_Input_Binary_10_With_TAP       = 87,
        Winding_Resistance_BN_Analog_Input_Binary_10_With_TAP       = 88,
        Winding_Resistance_CN_Analog_Input_Binary_10_With_TAP       = 89,
        Winding_Resistance_AB_Analog_Input_Binary_10_With_TAP       = 90,
        Winding_Resistance_BC_Analog_Input_Binary_10_With_TAP       = 91,
        Winding_Resistance_CA_Analog_Input_Binary_10_With_TAP       = 92,
        Winding_Resistance_an_Analog_Input_Binary_10_With_TAP       = 93,
        Winding_Resistance_bn_Analog_Input_Binary_10_With_TAP       = 94,
        Winding_Resistance_cn_Analog_Input_Binary_10_With_TAP       = 95,
        Winding_Resistance_ab_Analog_Input_Binary_10_With_TAP       = 96,
        Winding_Resistance_bc_Analog_Input_Binary_10_With_TAP       = 97,
        Winding_Resistance_ca_Analog_Input_Binary_10_With_TAP       = 98,
        Winding_Resistance_AN_Analog_Input_Binary_01_With_TAP       = 99,
        Winding_Resistance_BN_Analog_Input_Binary_01_With_TAP       = 100,
        Winding_Resistance_CN_Analog_Input_Binary_01_With_TAP       = 101,
        Winding_Resistance_AB_Analog_Input_Binary_01_With_TAP       = 102,
        Winding_Resistance_BC_Analog_Input_Binary_01_With_TAP       = 103,
        Winding_Resistance_CA_Analog_Input_Binary_01_With_TAP       = 104,
        Winding_Resistance_an_Analog_Input_Binary_01_With_TAP       = 105,
        Winding_Resistance_bn_Analog_Input_Binary_01_With_TAP       = 106,
        Winding_Resistance_cn_Analog_Input_Binary_01_With_TAP       = 107,
        Winding_Resistance_ab_Analog_Input_Binary_01_With_TAP       = 108,
        Winding_Resistance_bc_Analog_Input_Binary_01_With_TAP       = 109,
        Winding_Resistance_ca_Analog_Input_Binary_01_With_TAP       = 110,
        /// <summary>
        /// Magnetic balance codes 111 to 113 cover the HV/LV wire pairs 4/4, 4/3 and 3/4, and the
        /// With_TAP set repeats them 3 higher.
        /// </summary>
        Magnetic_Balance_HV_4_wire_And_LV_4_wire                    = 111,
        Magnetic_Balance_HV_4_wire_And_LV_3_wire                    = 112,
        Magnetic_Balance_HV_3_wire_And_LV_4_wire                    = 113,
        Magnetic_Balance_HV_4_wire_And_LV_4_wire_With_TAP           = 114,
        Magnetic_Balance_HV_4_wire_And_LV_3_wire_With_TAP           = 115,
        Magnetic_Balance_HV_3_wire_And_LV_4_wire_With_TAP           = 116,
        /// <summary>
        /// Leakage reactance lists 4_wire and then 3_wire, with each _With_Tap code 2 higher:
        /// 3_wire is 118 and 3_wire_With_Tap is 120.
        /// </summary>
        TRANS_Leakage_Reactance_4_wire                              = 117,
        TRANS_Leakage_Reactance_3_wire                              = 118,
        /// <summary>
        /// Demagnetize codes 121 to 132 come in four groups of three: HV delta (AB, BC, CA), HV
        /// star (AN, BN, CN), then the LV side in lowercase. Each LV member is 6 above its HV
        /// counterpart, so AN is 124 and an is 130.
        /// </summary>
        TRANS_Leakage_Reactance_4_wire_With_Tap                     = 119,
        TRANS_Leakage_Reactance_3_wire_With_Tap                     = 120,
        Demagnetize_1_phase_HV_Side_Delta_Connection_AB             = 121,
        Demagnetize_1_phase_HV_Side_Delta_Connection_BC             = 122,
        Demagnetize_1_phase_HV_Side_Delta_Connection_CA             = 123,
        Demagnetize_1_phase_HV_Side_Star_Connection_AN              = 124,
        Demagnetize_1_phase_HV_Side_Star_Connection_BN              = 125,
        Demagnetize_1_phase_HV_Side_Star_Connection_CN              = 126,
        Demagnetize_1_phase_LV_Side_Delta_Connection_ab             = 127,
        Demagnetize_1_phase_LV_Side_Delta_Connection_bc             = 128,
        Demagnetize_1_phase_LV_Side_Delta_Connection_ca             = 129,
        Demagnetize_1_phase_LV_Side_Star_Connection_an              = 130,
        Demagnetize_1_phase_LV_Side_Star_Connection_bn              = 131,
        Demagnetize_1_phase_LV_Side_Star_Connection_cn              = 132,

    }
}
