
/*
 * Only enumerations are defined here, with no executable logic: transformer sides, signal error
 * kinds, diagram and view identifiers, calculation kinds and grid column keys. Every member
 * outside the two transformer-side enums takes its value from its position, counting from zero.
 * Inserting, removing or reordering a member therefore renumbers every member after it and changes
 * any value that was stored, sent or compared as a number. Many members carry a
 * ComponentModel.EnumDescription attribute with one or two string arguments, and that text is
 * independent of the member name. Several names recur across these enums with different numbers,
 * so a numeric cast from one enum to another does not keep the name.
 */
using System;

namespace QuareLia
{
    /// <summary>
    /// Values are fixed explicitly at 0, 1 and 2, so they stay the same even if the members are
    /// reordered. The default value of a field of this type is 0, which is S1. Each member carries
    /// a single description string: "HV" on S1, "LV" on S2 and "TV" on S3.
    /// </summary>
    public enum SideOfTransformer
    {
        [ComponentModel.EnumDescription("HV")]
        S1 = 0,
        [ComponentModel.EnumDescription("LV")]
        S2 = 1,
        [ComponentModel.EnumDescription("TV")]
        S3 = 2
    }

    /// <summary>
    /// This enum has the same member names, explicit values and description strings as
    /// SideOfTransformer, but it is a distinct type. C# allows no implicit conversion between the
    /// two, so code must cast through the number. That cast maps S1 to S1, S2 to S2 and S3 to S3
    /// only while both enums keep these explicit values.
    /// </summary>
    public enum SideOfTransformer3W
    {
        [ComponentModel.EnumDescription("HV")]
        S1 = 0,
        [ComponentModel.EnumDescription("LV")]
        S2 = 1,
        [ComponentModel.EnumDescription("TV")]
        S3 = 2
    }

    /// <summary>
    /// Values are implicit and consecutive from None = 0. The members are laid out as four blocks
    /// of twelve, then single members, then a fifth block of twelve. Within the first four blocks,
    /// value = 1 + 12 × block + channel. The blocks are Amplitude 0, Harmonic1 1, Phase 2 and
    /// Frequency 3. The channels are Va1..Vb3 as 0..5, then Ia1..Ib3 as 6..11. Example: Ib2_Phase
    /// is 1 + 12×2 + 10 = 35. The arithmetic holds only while every block keeps twelve members in
    /// the same channel order.
    /// </summary>
    public enum SignalAnalogsError
    {
        /// <summary>
        /// None is 0, so it is also the value of any unassigned field or array element of this
        /// type. If another member were placed first, that default would become a real error kind.
        /// </summary>
        None,
        Va1_Amplitude,
        Va2_Amplitude,
        Va3_Amplitude,
        Vb1_Amplitude,
        Vb2_Amplitude,
        Vb3_Amplitude,
        Ia1_Amplitude,
        Ia2_Amplitude,
        Ia3_Amplitude,
        Ib1_Amplitude,
        Ib2_Amplitude,
        Ib3_Amplitude,

        /// <summary>
        /// Harmonic1 block: 13 (Va1) through 24 (Ib3).
        /// </summary>
        Va1_Harmonic1,
        Va2_Harmonic1,
        Va3_Harmonic1,
        Vb1_Harmonic1,
        Vb2_Harmonic1,
        Vb3_Harmonic1,
        Ia1_Harmonic1,
        Ia2_Harmonic1,
        Ia3_Harmonic1,
        Ib1_Harmonic1,
        Ib2_Harmonic1,
        Ib3_Harmonic1,

        /// <summary>
        /// Phase block: 25 through 36.
        /// </summary>
        Va1_Phase,
        Va2_Phase,
        Va3_Phase,
        Vb1_Phase,
        Vb2_Phase,
        Vb3_Phase,
        Ia1_Phase,
        Ia2_Phase,
        Ia3_Phase,
        Ib1_Phase,
        Ib2_Phase,
        Ib3_Phase,

        /// <summary>
        /// Frequency block: 37 through 48, the last of the four leading twelve-member blocks.
        /// </summary>
        Va1_Frequency,
        Va2_Frequency,
        Va3_Frequency,
        Vb1_Frequency,
        Vb2_Frequency,
        Vb3_Frequency,
        Ia1_Frequency,
        Ia2_Frequency,
        Ia3_Frequency,
        Ib1_Frequency,
        Ib2_Frequency,
        Ib3_Frequency,

        /// <summary>
        /// From here the members are single, not in blocks of twelve: ITest is 49 and VTest is 50.
        /// </summary>
        ITest,
        VTest,

        SIR,
        Number_Of_StepRamp,

        /// <summary>
        /// VL1L2_Phase is 53. The Phase-named members from here to V2_Phase (66) lie outside the
        /// Phase block, so a range test on 25..36 does not include them.
        /// </summary>
        VL1L2_Phase,
        V0_Phase,
        ZFault_Phase,
        IFault_Phase,
        VFault_Phase,

        Sv_Phase,
        S3_Phase,
        S2_Phase,
        S1_Phase,

        I0_Phase,
        I2_Phase,
        I1_Phase,

        V1_Phase,
        V2_Phase,

        /// <summary>
        /// ILoad is 67, Ip is 68 and Is is 69.
        /// </summary>
        ILoad,

        Ip,
        Is,

        /// <summary>
        /// The Value block repeats the channel order of the leading blocks, with upper-case group
        /// letters. VA1_Value is 70, and IB3_Value, the last member, is 81. Appending new members
        /// after it leaves all earlier values unchanged.
        /// </summary>
        VA1_Value,
        VA2_Value,
        VA3_Value,
        VB1_Value,
        VB2_Value,
        VB3_Value,
        IA1_Value,
        IA2_Value,
        IA3_Value,
        IB1_Value,
        IB2_Value,
        IB3_Value
    };

    /// <summary>
    /// Members are numbered by position, from ZgcAnalogVa = 0 to Misc = 250. The members up to
    /// ZgcSignals_CurrentDifferential carry a two-argument description: display text, then a second
    /// string shared among related members, such as "Voltage", "Current", "None" or "Angle".
    /// Members from EXTRAAG1 on carry no attribute.
    /// </summary>
    public enum SignalViewDiagrams
    {
        [ComponentModel.EnumDescription("Voltage GroupA", "Voltage")]
        ZgcAnalogVa,
        /// <summary>
        /// The "\n" sits in a regular string literal, so this description holds a real line break.
        /// It reads as two lines, "Magnitude Harmonic" and "Voltage GroupA", wherever the text is
        /// shown.
        /// </summary>
        [ComponentModel.EnumDescription("Magnitude Harmonic\nVoltage GroupA", "Voltage")]
        ZgcHarmonicVA,
        [ComponentModel.EnumDescription("Voltage GroupB", "Voltage")]
        ZgcAnalogVb,
        [ComponentModel.EnumDescription("Magnitude Harmonic\nVoltage GroupB", "Voltage")]
        ZgcHarmonicVB,
        /// <summary>
        /// This member has value 4 and sits between the group B voltage members (0 to 3) and the
        /// group A current members (5 to 8). Its second argument is "Current", so the members
        /// tagged "Voltage" do not form one contiguous range of values.
        /// </summary>
        [ComponentModel.EnumDescription("Actual Current of Voltage", "Current")]
        ZgcActualAnalogCurrentVoltage,
        [ComponentModel.EnumDescription("Current GroupA", "Current")]
        ZgcAnalogIa,
        [ComponentModel.EnumDescription("Magnitude Harmonic\nCurrent GroupA", "Current")]
        ZgcHarmonicIA,
        [ComponentModel.EnumDescription("Current GroupB", "Current")]
        ZgcAnalogIb,
        [ComponentModel.EnumDescription("Magnitude Harmonic\nCurrent GroupB", "Current")]
        ZgcHarmonicIB,

        /// <summary>
        /// Transient members run from 9 to 107: ZgcTransient_NN has the value NN + 8. For example,
        /// ZgcTransient_01 is 9 and ZgcTransient_99 is 107. All 99 of them carry "None" as the
        /// second argument.
        /// </summary>
        [ComponentModel.EnumDescription("Transient 01", "None")]
        ZgcTransient_01,
        [ComponentModel.EnumDescription("Transient 02", "None")]
        ZgcTransient_02,
        [ComponentModel.EnumDescription("Transient 03", "None")]
        ZgcTransient_03,
        [ComponentModel.EnumDescription("Transient 04", "None")]
        ZgcTransient_04,
        [ComponentModel.EnumDescription("Transient 05", "None")]
        ZgcTransient_05,
        [ComponentModel.EnumDescription("Transient 06", "None")]
        ZgcTransient_06,
        [ComponentModel.EnumDescription("Transient 07", "None")]
        ZgcTransient_07,
        [ComponentModel.EnumDescription("Transient 08", "None")]
        ZgcTransient_08,
        [ComponentModel.EnumDescription("Transient 09", "None")]
        ZgcTransient_09,
        [ComponentModel.EnumDescription("Transient 10", "None")]
        ZgcTransient_10,
        [ComponentModel.EnumDescription("Transient 11", "None")]
        ZgcTransient_11,
        [ComponentModel.EnumDescription("Transient 12", "None")]
        ZgcTransient_12,
        [ComponentModel.EnumDescription("Transient 13", "None")]
        ZgcTransient_13,
        [ComponentModel.EnumDescription("Transient 14", "None")]
        ZgcTransient_14,
        [ComponentModel.EnumDescription("Transient 15", "None")]
        ZgcTransient_15,
        [ComponentModel.EnumDescription("Transient 16", "None")]
        ZgcTransient_16,
        [ComponentModel.EnumDescription("Transient 17", "None")]
        ZgcTransient_17,
        [ComponentModel.EnumDescription("Transient 18", "None")]
        ZgcTransient_18,
        [ComponentModel.EnumDescription("Transient 19", "None")]
        ZgcTransient_19,
        [ComponentModel.EnumDescription("Transient 20", "None")]
        ZgcTransient_20,
        [ComponentModel.EnumDescription("Transient 21", "None")]
        ZgcTransient_21,
        [ComponentModel.EnumDescription("Transient 22", "None")]
        ZgcTransient_22,
        [ComponentModel.EnumDescription("Transient 23", "None")]
        ZgcTransient_23,
        [ComponentModel.EnumDescription("Transient 24", "None")]
        ZgcTransient_24,
        [ComponentModel.EnumDescription("Transient 25", "None")]
        ZgcTransient_25,
        [ComponentModel.EnumDescription("Transient 26", "None")]
        ZgcTransient_26,
        [ComponentModel.EnumDescription("Transient 27", "None")]
        ZgcTransient_27,
        [ComponentModel.EnumDescription("Transient 28", "None")]
        ZgcTransient_28,
        [ComponentModel.EnumDescription("Transient 29", "None")]
        ZgcTransient_29,
        [ComponentModel.EnumDescription("Transient 30", "None")]
        ZgcTransient_30,
        [ComponentModel.EnumDescription("Transient 31", "None")]
        ZgcTransient_31,
        [ComponentModel.EnumDescription("Transient 32", "None")]
        ZgcTransient_32,
        [ComponentModel.EnumDescription("Transient 33", "None")]
        ZgcTransient_33,
        [ComponentModel.EnumDescription("Transient 34", "None")]
        ZgcTransient_34,
        [ComponentModel.EnumDescription("Transient 35", "None")]
        ZgcTransient_35,
        [ComponentModel.EnumDescription("Transient 36", "None")]
        ZgcTransient_36,
        [ComponentModel.EnumDescription("Transient 37", "None")]
        ZgcTransient_37,
        [ComponentModel.EnumDescription("Transient 38", "None")]
        ZgcTransient_38,
        [ComponentModel.EnumDescription("Transient 39", "None")]
        ZgcTransient_39,
        [ComponentModel.EnumDescription("Transient 40", "None")]
        ZgcTransient_40,
        [ComponentModel.EnumDescription("Transient 41", "None")]
        ZgcTransient_41,
        [ComponentModel.EnumDescription("Transient 42", "None")]
        ZgcTransient_42,
        [ComponentModel.EnumDescription("Transient 43", "None")]
        ZgcTransient_43,
        [ComponentModel.EnumDescription("Transient 44", "None")]
        ZgcTransient_44,
        [ComponentModel.EnumDescription("Transient 45", "None")]
        ZgcTransient_45,
        [ComponentModel.EnumDescription("Transient 46", "None")]
        ZgcTransient_46,
        [ComponentModel.EnumDescription("Transient 47", "None")]
        ZgcTransient_47,
        [ComponentModel.EnumDescription("Transient 48", "None")]
        ZgcTransient_48,
        [ComponentModel.EnumDescription("Transient 49", "None")]
        ZgcTransient_49,
        [ComponentModel.EnumDescription("Transient 50", "None")]
        ZgcTransient_50,
        [ComponentModel.EnumDescription("Transient 51", "None")]
        ZgcTransient_51,
        [ComponentModel.EnumDescription("Transient 52", "None")]
        ZgcTransient_52,
        [ComponentModel.EnumDescription("Transient 53", "None")]
        ZgcTransient_53,
        [ComponentModel.EnumDescription("Transient 54", "None")]
        ZgcTransient_54,
        [ComponentModel.EnumDescription("Transient 55", "None")]
        ZgcTransient_55,
        [ComponentModel.EnumDescription("Transient 56", "None")]
        ZgcTransient_56,
        [ComponentModel.EnumDescription("Transient 57", "None")]
        ZgcTransient_57,
        [ComponentModel.EnumDescription("Transient 58", "None")]
        ZgcTransient_58,
        [ComponentModel.EnumDescription("Transient 59", "None")]
        ZgcTransient_59,
        [ComponentModel.EnumDescription("Transient 60", "None")]
        ZgcTransient_60,
        [ComponentModel.EnumDescription("Transient 61", "None")]
        ZgcTransient_61,
        [ComponentModel.EnumDescription("Transient 62", "None")]
        ZgcTransient_62,
        [ComponentModel.EnumDescription("Transient 63", "None")]
        ZgcTransient_63,
        [ComponentModel.EnumDescription("Transient 64", "None")]
        ZgcTransient_64,
        [ComponentModel.EnumDescription("Transient 65", "None")]
        ZgcTransient_65,
        [ComponentModel.EnumDescription("Transient 66", "None")]
        ZgcTransient_66,
        [ComponentModel.EnumDescription("Transient 67", "None")]
        ZgcTransient_67,
        [ComponentModel.EnumDescription("Transient 68", "None")]
        ZgcTransient_68,
        [ComponentModel.EnumDescription("Transient 69", "None")]
        ZgcTransient_69,
        [ComponentModel.EnumDescription("Transient 70", "None")]
        ZgcTransient_70,
        [ComponentModel.EnumDescription("Transient 71", "None")]
        ZgcTransient_71,
        [ComponentModel.EnumDescription("Transient 72", "None")]
        ZgcTransient_72,
        [ComponentModel.EnumDescription("Transient 73", "None")]
        ZgcTransient_73,
        [ComponentModel.EnumDescription("Transient 74", "None")]
        ZgcTransient_74,
        [ComponentModel.EnumDescription("Transient 75", "None")]
        ZgcTransient_75,
        [ComponentModel.EnumDescription("Transient 76", "None")]
        ZgcTransient_76,
        [ComponentModel.EnumDescription("Transient 77", "None")]
        ZgcTransient_77,
        [ComponentModel.EnumDescription("Transient 78", "None")]
        ZgcTransient_78,
        [ComponentModel.EnumDescription("Transient 79", "None")]
        ZgcTransient_79,
        [ComponentModel.EnumDescription("Transient 80", "None")]
        ZgcTransient_80,
        [ComponentModel.EnumDescription("Transient 81", "None")]
        ZgcTransient_81,
        [ComponentModel.EnumDescription("Transient 82", "None")]
        ZgcTransient_82,
        [ComponentModel.EnumDescription("Transient 83", "None")]
        ZgcTransient_83,
        [ComponentModel.EnumDescription("Transient 84", "None")]
        ZgcTransient_84,
        [ComponentModel.EnumDescription("Transient 85", "None")]
        ZgcTransient_85,
        [ComponentModel.EnumDescription("Transient 86", "None")]
        ZgcTransient_86,
        [ComponentModel.EnumDescription("Transient 87", "None")]
        ZgcTransient_87,
        [ComponentModel.EnumDescription("Transient 88", "None")]
        ZgcTransient_88,
        [ComponentModel.EnumDescription("Transient 89", "None")]
        ZgcTransient_89,
        [ComponentModel.EnumDescription("Transient 90", "None")]
        ZgcTransient_90,
        [ComponentModel.EnumDescription("Transient 91", "None")]
        ZgcTransient_91,
        [ComponentModel.EnumDescription("Transient 92", "None")]
        ZgcTransient_92,
        [ComponentModel.EnumDescription("Transient 93", "None")]
        ZgcTransient_93,
        [ComponentModel.EnumDescription("Transient 94", "None")]
        ZgcTransient_94,
        [ComponentModel.EnumDescription("Transient 95", "None")]
        ZgcTransient_95,
        [ComponentModel.EnumDescription("Transient 96", "None")]
        ZgcTransient_96,
        [ComponentModel.EnumDescription("Transient 97", "None")]
        ZgcTransient_97,
        [ComponentModel.EnumDescription("Transient 98", "None")]
        ZgcTransient_98,
        [ComponentModel.EnumDescription("Transient 99", "None")]
        ZgcTransient_99,

        /// <summary>
        /// Calculated members run from 108 to 127: ZgcCalculated_NN has the value NN + 107. For
        /// example, ZgcCalculated_20 is 127. Adding a transient member before this point would
        /// shift all of them by one.
        /// </summary>
        [ComponentModel.EnumDescription("Calculated 01", "None")]
        ZgcCalculated_01,
        [ComponentModel.EnumDescription("Calculated 02", "None")]
        ZgcCalculated_02,
        [ComponentModel.EnumDescription("Calculated 03", "None")]
        ZgcCalculated_03,
        [ComponentModel.EnumDescription("Calculated 04", "None")]
        ZgcCalculated_04,
        [ComponentModel.EnumDescription("Calculated 05", "None")]
        ZgcCalculated_05,
        [ComponentModel.EnumDescription("Calculated 06", "None")]
        ZgcCalculated_06,
        [ComponentModel.EnumDescription("Calculated 07", "None")]
        ZgcCalculated_07,
        [ComponentModel.EnumDescription("Calculated 08", "None")]
        ZgcCalculated_08,
        [ComponentModel.EnumDescription("Calculated 09", "None")]
        ZgcCalculated_09,
        [ComponentModel.EnumDescription("Calculated 10", "None")]
        ZgcCalculated_10,
        [ComponentModel.EnumDescription("Calculated 11", "None")]
        ZgcCalculated_11,
        [ComponentModel.EnumDescription("Calculated 12", "None")]
        ZgcCalculated_12,
        [ComponentModel.EnumDescription("Calculated 13", "None")]
        ZgcCalculated_13,
        [ComponentModel.EnumDescription("Calculated 14", "None")]
        ZgcCalculated_14,
        [ComponentModel.EnumDescription("Calculated 15", "None")]
        ZgcCalculated_15,
        [ComponentModel.EnumDescription("Calculated 16", "None")]
        ZgcCalculated_16,
        [ComponentModel.EnumDescription("Calculated 17", "None")]
        ZgcCalculated_17,
        [ComponentModel.EnumDescription("Calculated 18", "None")]
        ZgcCalculated_18,
        [ComponentModel.EnumDescription("Calculated 19", "None")]
        ZgcCalculated_19,
        [ComponentModel.EnumDescription("Calculated 20", "None")]
        ZgcCalculated_20,

        /// <summary>
        /// ZgcDigital is 128 and ZgcDigitalAll is 129. ZgcBinaryInputN is N + 129, so
        /// ZgcBinaryInput1 is 130 and ZgcBinaryInput10 is 139.
        /// </summary>
        [ComponentModel.EnumDescription("Digital", "Voltage")]
        ZgcDigital,
        [ComponentModel.EnumDescription("Digital All", "Voltage")]
        ZgcDigitalAll,
        [ComponentModel.EnumDescription("Binary Input 1", "Voltage")]
        ZgcBinaryInput1,
        [ComponentModel.EnumDescription("Binary Input 2", "Voltage")]
        ZgcBinaryInput2,
        [ComponentModel.EnumDescription("Binary Input 3", "Voltage")]
        ZgcBinaryInput3,
        [ComponentModel.EnumDescription("Binary Input 4", "Voltage")]
        ZgcBinaryInput4,
        [ComponentModel.EnumDescription("Binary Input 5", "Voltage")]
        ZgcBinaryInput5,
        [ComponentModel.EnumDescription("Binary Input 6", "Voltage")]
        ZgcBinaryInput6,
        [ComponentModel.EnumDescription("Binary Input 7", "Voltage")]
        ZgcBinaryInput7,
        [ComponentModel.EnumDescription("Binary Input 8", "Voltage")]
        ZgcBinaryInput8,
        /// <summary>
        /// Unlike inputs 1 to 8, the ninth and tenth inputs carry measurement text instead of
        /// "Binary Input N". The ninth also has "Current" as its second argument, where the others
        /// have "Voltage".
        /// </summary>
        [ComponentModel.EnumDescription("Current Meas.", "Current")]
        ZgcBinaryInput9,
        [ComponentModel.EnumDescription("Voltage. Meas.", "Voltage")]
        ZgcBinaryInput10,

        /// <summary>
        /// ZgcVAll is 140, ZgcCurAll is 141 and ZgcDiffBiassAll is 142.
        /// </summary>
        [ComponentModel.EnumDescription("Voltage All", "Voltage")]
        ZgcVAll,
        [ComponentModel.EnumDescription("Current All", "Current")]
        ZgcCurAll,
        [ComponentModel.EnumDescription("Diff Biass All", "Current_Differential")]
        ZgcDiffBiassAll,

        /// <summary>
        /// ZgcV1 to ZgcV8 are 143 to 150; ZgcVN is N + 142.
        /// </summary>
        [ComponentModel.EnumDescription("V1", "Voltage")]
        ZgcV1,
        [ComponentModel.EnumDescription("V2", "Voltage")]
        ZgcV2,
        [ComponentModel.EnumDescription("V3", "Voltage")]
        ZgcV3,
        [ComponentModel.EnumDescription("V4", "Voltage")]
        ZgcV4,
        [ComponentModel.EnumDescription("V5", "Voltage")]
        ZgcV5,
        [ComponentModel.EnumDescription("V6", "Voltage")]
        ZgcV6,
        [ComponentModel.EnumDescription("V7", "Voltage")]
        ZgcV7,
        [ComponentModel.EnumDescription("V8", "Voltage")]
        ZgcV8,

        /// <summary>
        /// ZgcIN is N + 150, so ZgcI1 is 151 and ZgcI15 is 165. The descriptions pad the number to
        /// two digits ("I01"), while the member names do not.
        /// </summary>
        [ComponentModel.EnumDescription("I01", "Current")]
        ZgcI1,
        [ComponentModel.EnumDescription("I02", "Current")]
        ZgcI2,
        [ComponentModel.EnumDescription("I03", "Current")]
        ZgcI3,
        [ComponentModel.EnumDescription("I04", "Current")]
        ZgcI4,
        [ComponentModel.EnumDescription("I05", "Current")]
        ZgcI5,
        [ComponentModel.EnumDescription("I06", "Current")]
        ZgcI6,
        [ComponentModel.EnumDescription("I07", "Current")]
        ZgcI7,
        [ComponentModel.EnumDescription("I08", "Current")]
        ZgcI8,
        [ComponentModel.EnumDescription("I09", "Current")]
        ZgcI9,
        /// <summary>
        /// From ZgcI10 up, the second argument changes from "Current" to "Current_Differential".
        /// I10 to I15 therefore share it with ZgcDiffBiassAll and ZgcSignals_CurrentDifferential
        /// rather than with I1 to I9.
        /// </summary>
        [ComponentModel.EnumDescription("I10", "Current_Differential")]
        ZgcI10,
        [ComponentModel.EnumDescription("I11", "Current_Differential")]
        ZgcI11,
        [ComponentModel.EnumDescription("I12", "Current_Differential")]
        ZgcI12,
        [ComponentModel.EnumDescription("I13", "Current_Differential")]
        ZgcI13,
        [ComponentModel.EnumDescription("I14", "Current_Differential")]
        ZgcI14,
        [ComponentModel.EnumDescription("I15", "Current_Differential")]
        ZgcI15,

        /// <summary>
        /// The eleven signal-group members run from 166 (ZgcSignals_Voltage) to 176
        /// (ZgcSignals_CurrentDifferential). Within this group, every second argument differs from
        /// the others.
        /// </summary>
        [ComponentModel.EnumDescription("Voltage Signals", "Voltage")]
        ZgcSignals_Voltage,
        [ComponentModel.EnumDescription("Current Signals", "Current")]
        ZgcSignals_Current,
        [ComponentModel.EnumDescription("Phase Signals", "Angle")]
        ZgcSignals_Phase,
        [ComponentModel.EnumDescription("Frequency Signals", "Frequency")]
        ZgcSignals_Frequency,
        [ComponentModel.EnumDescription("No Unit Signals", "NoUnit_Double")]
        ZgcSignals_NoUnit,
        [ComponentModel.EnumDescription("S Signals", "Power_S")]
        ZgcSignals_S,
        [ComponentModel.EnumDescription("P Signals", "Power_P")]
        ZgcSignals_P,
        [ComponentModel.EnumDescription("Q Signals", "Power_Q")]
        ZgcSignals_Q,
        [ComponentModel.EnumDescription("Power Factor Signals", "NoUnit_PF")]
        ZgcSignals_PowerFactor,
        [ComponentModel.EnumDescription("Z Signals", "Impedance")]
        ZgcSignals_Z,
        [ComponentModel.EnumDescription("Current Differential Signals", "Current_Differential")]
        ZgcSignals_CurrentDifferential,
        /// <summary>
        /// From here on, no member has a description attribute. EXTRAAG1 to EXTRAAG9 are 177 to
        /// 185.
        /// </summary>
        EXTRAAG1,
        EXTRAAG2,
        EXTRAAG3,
        EXTRAAG4,
        EXTRAAG5,
        EXTRAAG6,
        EXTRAAG7,
        EXTRAAG8,
        EXTRAAG9,
        /// <summary>
        /// The remaining 65 members are plain positional values from 186 (FirstMainLineGraphForI)
        /// to 250 (Misc). They are not grouped by name, so a value can be found only by counting;
        /// for example, BinaryOutput is 246 and BinaryInput is 247.
        /// </summary>
        FirstMainLineGraphForI,
        FirstMainLineGraphForU,
        MainLineAmountForBinaryInput,
        MainLineAmountForBinaryOutput,
        MainLineAmountTransientCurrent,
        MainLineAmountTransientCurrentU,
        MainLineAmountTransientVoltage,
        MainLineAmountTransientVoltageU,
        SecondMainLineGraphForI,
        SecondMainLineGraphForU,
        ThirdMainLineGraphForU,
        ActVolPriBin1Analog,
        TTR,
        ActVolPriBin10Analog,
        Binary,
        Grr_Ifault,
        LoadCurrents,
        Main,
        TTRU1,
        TTRVR,
        Grr_Resistance,
        Ia1,
        TRWCurrent,
        TTRU2,
        TTRU3,
        TTRU4,
        TTRU5,
        TTRU6,
        v123a,
        ActCurrentCLAMPMETERBin9Analog,
        CalSecRecv,
        DI_dt,
        LB_Current,
        ResistanceValue,
        Times,
        TransitionVoltages,
        Va1,
        VoltageAnalogAndCurrentAnalog,
        i123,
        ActSecondaryVoltage,
        CalibrationAnalogI123RMSbyCirclsec,
        CalibrationAnalogV123RMSbyCirclsec,
        Coil1_Current_Voltage,
        Coil2_Current_Voltage,
        Coil3_Current_Voltage,
        Coil4_Current_Voltage,
        Current_Analog,
        Grr_ResistanceWithVoltage,
        Id1Id2,
        Iout_Vout,
        NameBtNo,
        Output_Iout_Iset_I_VLX,
        PowerSupply,
        ResistanceInValueAssessment,
        TRWCurrentADC,
        TRWVoltage,
        Vr,
        i456,
        v123b,
        IvAm_DI_BU,
        BinaryOutput,
        BinaryInput,
        Amp,
        AmpInput,
        /// <summary>
        /// Misc is the last member, at 250. Appending after it is the only change to this enum that
        /// leaves every existing value as it is.
        /// </summary>
        Misc
    }

    /// <summary>
    /// Values are positional, from 0 (ActualAnalog) to 38 (MaxAbs), and the default value of a
    /// field of this type is ActualAnalog. Names such as BinaryInput also exist in
    /// SignalViewDiagrams with other numbers (12 here, 247 there), so a cast between the two enums
    /// does not carry the name across.
    /// </summary>
    public enum SignalViewCalculateType
    {
        ActualAnalog,
        ActualBinary,
        Calculated,
        Normal,
        Transient,
        Signal,
        ActualData,
        Analog,
        AnalogActualValue,
        AnalogOutputSignal,
        AnalogSignal,
        Binaries,
        BinaryInput,
        CalculateSignalValueByTime,
        CalculatedByFormula,
        Comtrade,
        Digital,
        DigitalActualData,
        DigitalSignal,
        FL,
        Frequency,
        Graph,
        InMiddleOfOperation,
        MeasuredValue,
        NCycleP2P,
        Operation,
        Power,
        RMS,
        Voltage,
        VoltageVSLocation,
        NMode_GenDC,
        NMode_MeasDC,
        U1U2U3,
        TwoMeasurement,
        BaseOnSetup,
        InA,
        InV,
        InstantAnyIndex,
        MaxAbs
    }

    /// <summary>
    /// Column keys take values from 0 (colCalculated) to 7 (Data); colObject here is 6.
    /// </summary>
    public enum SignalViewCalculatedColumns
    {
        colCalculated,
        colTime,
        colValueFinal,
        colSlope,
        colValueSig1,
        colValueSig2,
        colObject,
        Data
    }

    /// <summary>
    /// colC1 to colC8 take values 0 to 7, and colObject comes last at 8. The same name colObject is
    /// 6 in SignalViewCalculatedColumns, so the two enums are not interchangeable by number.
    /// </summary>
    public enum SignalViewByDryValueColumns
    {
        colC1,
        colC2,
        colC3,
        colC4,
        colC5,
        colC6,
        colC7,
        colC8,
        colObject
    }
}
