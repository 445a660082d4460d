/*
 * Lists the ways two or four signals can be combined or plotted, as constants the compiler numbers
 * in declaration order. The first 22 members, None through
 * Signal1_Plus_Signal2_Plus_Signal3_Plus_Signal4, carry an EnumDescription text that shows the
 * formula or plot. The 30 members after them carry no text.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
/// <summary>
/// Values after None run on implicitly from 0 in declaration order, so inserting or reordering a
/// member renumbers every later one and changes any stored integer.
/// </summary>
public enum SignalViewOperation
    {
        [EnumDescription("<<none>>")]
        None = 0,
        /// <summary>
        /// Numbered 1, the first member after None. Each Dev member's description shows a "/"
        /// between the two signals.
        /// </summary>
        [EnumDescription("Signal1 Inst. / Signal2 Inst.")]
        Signal1_InstDev_Signal2,
        [EnumDescription("Signal1 RMS / Signal2 RMS")]
        Signal1_RMSDev_Signal2,
        [EnumDescription("Signal1 Phase / Signal2 Phase")]
        Signal1_PhaseDev_Signal2,
        [EnumDescription("Real Signal1 / Signal2")]
        Signal1_RealDev_Signal2,
        [EnumDescription("Imaginary Signal1 / Signal2")]
        Signal1_ImagDev_Signal2,
        [EnumDescription("Signal1 Inst. + Signal2 Inst.")]
        Signal1_InstPlus_Signal2,
        [EnumDescription("Signal1 RMS + Signal2 RMS")]
        Signal1_RMSPlus_Signal2,
        [EnumDescription("Signal1 Phase + Signal2 Phase")]
        Signal1_PhasePlus_Signal2,
        [EnumDescription("Signal1 Inst. - Signal2 Inst.")]
        Signal1_InstMinus_Signal2,
        [EnumDescription("Signal1 RMS - Signal2 RMS")]
        Signal1_RMSMinus_Signal2,
        [EnumDescription("Signal1 Phase - Signal2 Phase")]
        Signal1_PhaseMinus_Signal2,
        [EnumDescription("Signal1 Inst. * Signal2 Inst.")]
        Signal1_InstMultiply_Signal2,
        [EnumDescription("Signal1 RMS * Signal2 RMS")] 
        Signal1_RMSMultiply_Signal2,
        [EnumDescription("Signal1 Phase * Signal2 Phase")]
        Signal1_PhaseMultiply_Signal2,
        /// <summary>
        /// Lissajous_Inst is 15, and the four Lissajous members run from 15 to 18. Unlike the
        /// arithmetic members before them, their text names no operator.
        /// </summary>
        [EnumDescription("Lissajous Inst.")]
        Lissajous_Inst,
        [EnumDescription("Lissajous RMS")]
        Lissajous_RMS,
        [EnumDescription("Lissajous Hysteresis")]
        LissajousHysteresis,
        [EnumDescription("Lissajous RMS For Step Ramp")]
        Lissajous_RMS_For_Step_Ramp,
        /// <summary>
        /// Only these last three options use Signal3 and Signal4; the description text shows the
        /// formula the option stands for.
        /// </summary>
        [EnumDescription("((Signal2 - Signal1) / (Signal4 - Signal3 )) Mag.")]
        Signal2_Minus_Signal1_MagDev_Signal4_Minus_Signal3,
        [EnumDescription("((Signal2 - Signal1) / (Signal4 - Signal3 )) Phase.")]
        Signal2_Minus_Signal1_PhaseDev_Signal4_Minus_Signal3,
        /// <summary>
        /// Numbered 21, this is the last member that carries a description.
        /// </summary>
        [EnumDescription("Signal1 + Signal2 + Signal3 + Signal4")]
        Signal1_Plus_Signal2_Plus_Signal3_Plus_Signal4,
        /// <summary>
        /// DivideMagnitude is 22. From here to noiseLissajous, which is 51, no member has an
        /// EnumDescription, so none of them has display text attached.
        /// </summary>
        DivideMagnitude,
        DividePart_Im,
        DividePart_RMS,
        DividePhase,
        DivideRMS,
        MultipleMagnitude,
        MultiplePhase,
        MultipleRMS,
        /// <summary>
        /// NO is 30 and is a separate value from None, which is 0.
        /// </summary>
        NO,
        PlusMagnitude,
        PlusPhase,
        PlusRMS,
        SEC_ANGLE,
        SubtractMagnitude,
        SubtractPhase,
        SubtractRMS,
        ZERO_Angle,
        ZERO_Mag,
        /// <summary>
        /// _1B, numbered 40, starts with an underscore because a C# identifier cannot start with a
        /// digit.
        /// </summary>
        _1B,
        DIFFERENTIAL,
        PEAK,
        RMSToneForLissajousEnergy,
        SimpleLissajousOrXYPlane,
        ALIVOPERATION,
        Custom,
        Division,
        Ratio,
        Subtraction,
        XYMagNet,
        noiseLissajous
    }
