/*
 * Column identifiers, 114 members with values 0 to 113 in declaration order. Three leading columns
 * are followed by four blocks of 27 (S1, S2, S1 Relative and S1 abs), each ordered A1 to A9, B1 to
 * B9, then C1 to C9. colNextTap, colObject and U2 close the list. A block member's value is 3 + 27
 * × block + 9 × letter + (digit − 1), with block and letter counted from 0. For example,
 * colTrans_MB_S2_B4 is 3 + 27 + 9 + 3 = 42.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colTransMBDataTable
    {
        colTapNo,
        colTapVoltage,
        colVcalc1,
        colTrans_MB_S1_A1,
        colTrans_MB_S1_A2,
        colTrans_MB_S1_A3,
        colTrans_MB_S1_A4,
        colTrans_MB_S1_A5,
        colTrans_MB_S1_A6,
        colTrans_MB_S1_A7,
        colTrans_MB_S1_A8,
        colTrans_MB_S1_A9,
        colTrans_MB_S1_B1,
        colTrans_MB_S1_B2,
        colTrans_MB_S1_B3,
        colTrans_MB_S1_B4,
        colTrans_MB_S1_B5,
        colTrans_MB_S1_B6,
        colTrans_MB_S1_B7,
        colTrans_MB_S1_B8,
        colTrans_MB_S1_B9,
        colTrans_MB_S1_C1,
        colTrans_MB_S1_C2,
        colTrans_MB_S1_C3,
        colTrans_MB_S1_C4,
        colTrans_MB_S1_C5,
        colTrans_MB_S1_C6,
        colTrans_MB_S1_C7,
        colTrans_MB_S1_C8,
        colTrans_MB_S1_C9,

        /// <summary>
        /// The S2 block starts at 30, right after colTrans_MB_S1_C9 at 29.
        /// </summary>
        colTrans_MB_S2_A1,
        colTrans_MB_S2_A2,
        colTrans_MB_S2_A3,
        colTrans_MB_S2_A4,
        colTrans_MB_S2_A5,
        colTrans_MB_S2_A6,
        colTrans_MB_S2_A7,
        colTrans_MB_S2_A8,
        colTrans_MB_S2_A9,
        colTrans_MB_S2_B1,
        colTrans_MB_S2_B2,
        colTrans_MB_S2_B3,
        colTrans_MB_S2_B4,
        colTrans_MB_S2_B5,
        colTrans_MB_S2_B6,
        colTrans_MB_S2_B7,
        colTrans_MB_S2_B8,
        colTrans_MB_S2_B9,
        colTrans_MB_S2_C1,
        colTrans_MB_S2_C2,
        colTrans_MB_S2_C3,
        colTrans_MB_S2_C4,
        colTrans_MB_S2_C5,
        colTrans_MB_S2_C6,
        colTrans_MB_S2_C7,
        colTrans_MB_S2_C8,
        colTrans_MB_S2_C9,


        /// <summary>
        /// Relative columns exist only for S1, starting at 57.
        /// </summary>
        colTrans_MB_S1_A1_Relative,
        colTrans_MB_S1_A2_Relative,
        colTrans_MB_S1_A3_Relative,
        colTrans_MB_S1_A4_Relative,
        colTrans_MB_S1_A5_Relative,
        colTrans_MB_S1_A6_Relative,
        colTrans_MB_S1_A7_Relative,
        colTrans_MB_S1_A8_Relative,
        colTrans_MB_S1_A9_Relative,
        colTrans_MB_S1_B1_Relative,
        colTrans_MB_S1_B2_Relative,
        colTrans_MB_S1_B3_Relative,
        colTrans_MB_S1_B4_Relative,
        colTrans_MB_S1_B5_Relative,
        colTrans_MB_S1_B6_Relative,
        colTrans_MB_S1_B7_Relative,
        colTrans_MB_S1_B8_Relative,
        colTrans_MB_S1_B9_Relative,
        colTrans_MB_S1_C1_Relative,
        colTrans_MB_S1_C2_Relative,
        colTrans_MB_S1_C3_Relative,
        colTrans_MB_S1_C4_Relative,
        colTrans_MB_S1_C5_Relative,
        colTrans_MB_S1_C6_Relative,
        colTrans_MB_S1_C7_Relative,
        colTrans_MB_S1_C8_Relative,
        colTrans_MB_S1_C9_Relative,

        /// <summary>
        /// The abs block runs from 84 to 110, ending with colTrans_MB_S1_C9_abs.
        /// </summary>
        colTrans_MB_S1_A1_abs,
        colTrans_MB_S1_A2_abs,
        colTrans_MB_S1_A3_abs,
        colTrans_MB_S1_A4_abs,
        colTrans_MB_S1_A5_abs,
        colTrans_MB_S1_A6_abs,
        colTrans_MB_S1_A7_abs,
        colTrans_MB_S1_A8_abs,
        colTrans_MB_S1_A9_abs,
        colTrans_MB_S1_B1_abs,
        colTrans_MB_S1_B2_abs,
        colTrans_MB_S1_B3_abs,
        colTrans_MB_S1_B4_abs,
        colTrans_MB_S1_B5_abs,
        colTrans_MB_S1_B6_abs,
        colTrans_MB_S1_B7_abs,
        colTrans_MB_S1_B8_abs,
        colTrans_MB_S1_B9_abs,
        colTrans_MB_S1_C1_abs,
        colTrans_MB_S1_C2_abs,
        colTrans_MB_S1_C3_abs,
        colTrans_MB_S1_C4_abs,
        colTrans_MB_S1_C5_abs,
        colTrans_MB_S1_C6_abs,
        colTrans_MB_S1_C7_abs,
        colTrans_MB_S1_C8_abs,
        colTrans_MB_S1_C9_abs,

        /// <summary>
        /// These three are now 111, 112 and 113. Inserting a member anywhere above shifts them,
        /// along with every later block value.
        /// </summary>
        colNextTap,
        colObject,
        U2
    }
}
