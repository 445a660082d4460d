/*
 * Names 131 quantities, all but the last labelled through an EnumDescription text. Members carry
 * no explicit values, so the compiler numbers them from 0 in declaration order: VL1E is 0, Bin1 is
 * 71, Calculated_20 is 100 and ResistancePower is 130. Inserting or moving a member shifts every
 * later number, so code that stores or compares these numbers would have to move with them.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum PowerTypes
    {
        /// <summary>
        /// Voltage labels for L1, L2 and L3 to earth, values 0 to 2.
        /// </summary>
        [EnumDescription("V L1-E")] VL1E,
        [EnumDescription("V L2-E")] VL2E,
        [EnumDescription("V L3-E")] VL3E,

        /// <summary>
        /// A second voltage set, values 3 to 5, told apart by the _1 suffix.
        /// </summary>
        [EnumDescription("V L1(1)-E")] VL1E_1,
        [EnumDescription("XXXXX")] VL2E_1,
        [EnumDescription("XXXXX")] VL3E_1,

        [EnumDescription("VE")] VE,
        /// <summary>
        /// Line-to-line voltages take 7 to 9; VE at 6 sits between the two groups.
        /// </summary>
        [EnumDescription("V L1-L2")] VL1L2,
        [EnumDescription("V L2-L3")] VL2L3,
        [EnumDescription("V L3-L1")] VL3L1,

        /// <summary>
        /// V1, V2, V12 and V0 take 10 to 13.
        /// </summary>
        [EnumDescription("V 1")] V1,
        [EnumDescription("V 2")] V2,
        [EnumDescription("V 12")] V12,
        [EnumDescription("V 0")] V0,

        /// <summary>
        /// Current labels start at 14; IL1_1 to IL3_1 (17 to 19) parallel the _1 voltage set by
        /// name.
        /// </summary>
        [EnumDescription("I L1")] IL1,
        [EnumDescription("I L2")] IL2,
        [EnumDescription("I L3")] IL3,

        [EnumDescription("I L1(1)")] IL1_1,
        [EnumDescription("I L2(1)")] IL2_1,
        [EnumDescription("I L3(1)")] IL3_1,

        /// <summary>
        /// I2PerI1 is labelled as the ratio "I 2 / I 1" and has value 24.
        /// </summary>
        [EnumDescription("IE")] IE,
        [EnumDescription("IE_B")] IE_B,
        [EnumDescription("I 1")] I1,
        [EnumDescription("I 2")] I2,
        [EnumDescription("I 2 / I 1")] I2PerI1,
        [EnumDescription("I 0")] I0,


        /// <summary>
        /// Each angle label names its voltage and current pair in parentheses; these four take 26
        /// to 29.
        /// </summary>
        [EnumDescription("Angle (VE, IE)")] Angle_VE_IE,
        [EnumDescription("Angle (VBC, IA)")] Angle_VBC_IA,
        [EnumDescription("Angle (VAB, IC)")] Angle_VAB_IC,
        [EnumDescription("Angle (VCA, IB)")] Angle_VCA_IB,

        /// <summary>
        /// S1 to Sv (30 to 33) each label a pair of values in parentheses, separate from the P, Q
        /// pairs S1_RI to Sv_RI at 49 to 52.
        /// </summary>
        [EnumDescription("S1 (|S1|, <ph1)")] S1,
        [EnumDescription("S2 (|S2|, <ph2)")] S2,
        [EnumDescription("S3 (|S3|, <ph3)")] S3,
        [EnumDescription("Sv (|Sv|, <phv)")] Sv,

        [EnumDescription("PFv")] PFv,
        [EnumDescription("Sa")] Sa,
        [EnumDescription("PFa")] PFa,
        [EnumDescription("Sc")] Sc,
        [EnumDescription("PFc")] PFc,

        /// <summary>
        /// Fault quantities take 39 to 45; ZFaultRX shares the ZFault label and adds the "(R-X)"
        /// suffix.
        /// </summary>
        [EnumDescription("V Fault")] VFault,
        [EnumDescription("I Fault")] IFault,
        [EnumDescription("ZFault")] ZFault,
        [EnumDescription("Angle(V-I)")] AngleVI,
        [EnumDescription("ZFault (R-X)")] ZFaultRX,
        [EnumDescription("Z%")] ZPercent,
        [EnumDescription("Phi Z")] PhiZ,

        /// <summary>
        /// ITest, VTest and SIR take 46 to 48.
        /// </summary>
        [EnumDescription("ITest")] ITest,
        [EnumDescription("VTest")] VTest,
        [EnumDescription("SIR(ZS/ZL)")] SIR,

        [EnumDescription("P1, Q1")] S1_RI,
        [EnumDescription("P2, Q2")] S2_RI,
        [EnumDescription("P3, Q3")] S3_RI,
        [EnumDescription("Pv, Qv")] Sv_RI,

        /// <summary>
        /// Actual_ members reuse the base voltage labels with the prefix "Actual: ", values 53 to
        /// 58.
        /// </summary>
        [EnumDescription("Actual: V L1-E")] Actual_VL1E,
        [EnumDescription("Actual: V L2-E")] Actual_VL2E,
        [EnumDescription("Actual: V L3-E")] Actual_VL3E,

        [EnumDescription("Actual: V L1(1)-E")] Actual_VL1E_1,
        [EnumDescription("Actual: XXXXX")] Actual_VL2E_1,
        [EnumDescription("Actual: XXXXX")] Actual_VL3E_1,


        /// <summary>
        /// Despite the Current_ prefix, these six members carry voltage labels prefixed "Current:
        /// ", values 59 to 64; the prefixed current quantities are the Actual_IL members below.
        /// </summary>
        [EnumDescription("Current: V L1-E")] Current_VL1E,
        [EnumDescription("Current: V L2-E")] Current_VL2E,
        [EnumDescription("Current: V L3-E")] Current_VL3E,

        [EnumDescription("Current: V L1(1)-E")]
        Current_VL1E_1,
        [EnumDescription("Current: XXXXXX")] Current_VL2E_1,
        [EnumDescription("Current: XXXXXX")] Current_VL3E_1,

        /// <summary>
        /// Actual_IL1 to Actual_IL3_1 take 65 to 70.
        /// </summary>
        [EnumDescription("Actual: I L1")] Actual_IL1,
        [EnumDescription("Actual: I L2")] Actual_IL2,
        [EnumDescription("Actual: I L3")] Actual_IL3,

        [EnumDescription("Actual: I L1(1)")] Actual_IL1_1,
        [EnumDescription("Actual: I L2(1)")] Actual_IL2_1,
        [EnumDescription("Actual: I L3(1)")] Actual_IL3_1,

        /// <summary>
        /// Ten numbered Bin members, 71 to 80, whose label text equals the identifier.
        /// </summary>
        [EnumDescription("Bin1")] Bin1,
        [EnumDescription("Bin2")] Bin2,
        [EnumDescription("Bin3")] Bin3,
        [EnumDescription("Bin4")] Bin4,
        [EnumDescription("Bin5")] Bin5,
        [EnumDescription("Bin6")] Bin6,
        [EnumDescription("Bin7")] Bin7,
        [EnumDescription("Bin8")] Bin8,
        [EnumDescription("Bin9")] Bin9,
        [EnumDescription("Bin10")] Bin10,

        /// <summary>
        /// Twenty numbered members, 81 to 100, whose labels differ from the identifier only by a
        /// space in place of the underscore.
        /// </summary>
        [EnumDescription("Calculated 01")] Calculated_01,
        [EnumDescription("Calculated 02")] Calculated_02,
        [EnumDescription("Calculated 03")] Calculated_03,
        [EnumDescription("Calculated 04")] Calculated_04,
        [EnumDescription("Calculated 05")] Calculated_05,
        [EnumDescription("Calculated 06")] Calculated_06,
        [EnumDescription("Calculated 07")] Calculated_07,
        [EnumDescription("Calculated 08")] Calculated_08,
        [EnumDescription("Calculated 09")] Calculated_09,
        [EnumDescription("Calculated 10")] Calculated_10,
        [EnumDescription("Calculated 11")] Calculated_11,
        [EnumDescription("Calculated 12")] Calculated_12,
        [EnumDescription("Calculated 13")] Calculated_13,
        [EnumDescription("Calculated 14")] Calculated_14,
        [EnumDescription("Calculated 15")] Calculated_15,
        [EnumDescription("Calculated 16")] Calculated_16,
        [EnumDescription("Calculated 17")] Calculated_17,
        [EnumDescription("Calculated 18")] Calculated_18,
        [EnumDescription("Calculated 19")] Calculated_19,
        [EnumDescription("Calculated 20")] Calculated_20,

        /// <summary>
        /// Six (Ibias, Idiff) pair labels, 101 to 106, one per letter A, B and C in LN and LL form.
        /// </summary>
        [EnumDescription("(Ibias, Idiff)A_LN")]
        IbiasIdiffALN,
        [EnumDescription("(Ibias, Idiff)A_LL")]
        IbiasIdiffALL,
        [EnumDescription("(Ibias, Idiff)B_LN")]
        IbiasIdiffBLN,
        [EnumDescription("(Ibias, Idiff)B_LL")]
        IbiasIdiffBLL,
        [EnumDescription("(Ibias, Idiff)C_LN")]
        IbiasIdiffCLN,
        [EnumDescription("(Ibias, Idiff)C_LL")]
        IbiasIdiffCLL,

        /// <summary>
        /// ZAN to ZCA take 107 to 112, and each label equals its identifier.
        /// </summary>
        [EnumDescription("ZAN")] ZAN,
        [EnumDescription("ZBN")] ZBN,
        [EnumDescription("ZCN")] ZCN,
        [EnumDescription("ZAB")] ZAB,
        [EnumDescription("ZBC")] ZBC,
        [EnumDescription("ZCA")] ZCA,

        /// <summary>
        /// IBias is 113 and Idiff is 114; the identifier Idiff is labelled "IDiff" with a capital
        /// D.
        /// </summary>
        [EnumDescription("IBias")] IBias,
        [EnumDescription("IDiff")] Idiff,

        /// <summary>
        /// These labels drop part of the identifier: DirectionalAngle reads just "Angle" and
        /// VoltageOvercurrent just "Voltage"; values 115 to 119.
        /// </summary>
        [EnumDescription("ITest Overcurrent")] ITestOvercurrent,
        [EnumDescription("Angle")] DirectionalAngle,
        [EnumDescription("Voltage")] VoltageOvercurrent,
        [EnumDescription("Knee Point Voltage")] KneePointVoltage,
        [EnumDescription("Knee Point Current")] KneePointCurrent,


        /// <summary>
        /// S1_Bi to Sv_Bi take 120 to 123; the PF variants at 124 to 126 have no Sv entry.
        /// </summary>
        [EnumDescription("S1 Bi")] S1_Bi,
        [EnumDescription("S2 Bi")] S2_Bi,
        [EnumDescription("S3 Bi")] S3_Bi,
        [EnumDescription("Sv Bi")] Sv_Bi,

        [EnumDescription("S1 Bi PF")] S1_Bi_PF,
        [EnumDescription("S2 Bi PF")] S2_Bi_PF,
        [EnumDescription("S3 Bi PF")] S3_Bi_PF,

        /// <summary>
        /// Energy labels take 127 to 129; the Erms_Meter label does not repeat its identifier.
        /// </summary>
        [EnumDescription("Energy from Binary")] Erms_Meter,
        [EnumDescription("Energy from Pulse")] E_Pulse,
        [EnumDescription("Injected Energy")] E_Injected,
        /// <summary>
        /// ResistancePower, value 130, is the only member here without an EnumDescription, so
        /// reflection finds no label attribute on it.
        /// </summary>
        ResistancePower
    }
}
