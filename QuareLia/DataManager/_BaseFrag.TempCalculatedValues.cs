/*
 * Declares on _BaseFrag a long set of Temp_-prefixed public auto-properties, each typed
 * QuareLia.Arithmetic.Content and initialized with new Content(0). That initializer runs for every
 * new _BaseFrag, so each instance starts with its own value in every slot and none is null before
 * first use. Nothing here computes, validates or signals a change: a slot changes only through its
 * setter or through the Content object it holds. Slots are grouped by a shared name stem plus a
 * suffix such as _SignalName, _Amplitude, _Phase, _Real, _Imaginary or _Harmonic1. The class keeps
 * no link between members of a group, so code that writes one form of a quantity must also write
 * any other form it wants kept in step.
 */
namespace QuareLia.DataManager
{
    public partial class _BaseFrag
    {
        #region 临时变量成员

        /// <summary>
        /// V1基波电流
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb1_Harmonic1_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// V2基波电流
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb2_Harmonic1_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// V3基波电流
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb3_Harmonic1_Current { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Ia1相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va1_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia2相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va2_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia3相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va3_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib1相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb1_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib2相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb2_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib3相角
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb3_Phase_Current { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Ia1实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va1_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia2实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va2_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia3实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va3_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib1实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb1_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib2实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb2_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib3实部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb3_Real_Current { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Ia1虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va1_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia2虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va2_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ia3虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Va3_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib1虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb1_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib2虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb2_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Ib3虚部
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Vb3_Imaginary_Current { get; set; } = new QuareLia.Arithmetic.Content(0);

        #endregion

        #region 临时变量计算值

        /// <summary>
        /// Real parts for V0, V1, V2 and V12; the matching Imaginary parts are separate slots
        /// declared just after these four. No code here derives one part from the other, so a
        /// writer that updates only the Real slot leaves readers with a new real part beside an old
        /// imaginary part.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_V0_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V1_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V2_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V12_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Imaginary parts for the same four stems. Each is paired with its Real slot only by the
        /// shared V0/V1/V2/V12 stem, since no type groups the two.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_V0_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V1_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V2_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V12_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Amplitude slots for the three L-pair stems. Before any assignment a reader gets the
        /// value built from Content(0), not null, so an unset slot cannot be told apart from one
        /// that was explicitly given that same value.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VL1L2_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL2L3_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL3L1_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Real parts for the three L-pair stems. Their Imaginary and Phase slots are declared
        /// further down. Writing these does not update the Amplitude slots above, or the reverse.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VL1L2_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL2L3_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL3L1_Real { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Real parts for I0, I1, I2 and I2PerI1. I2PerI1 is stored on its own and is not
        /// recomputed here when I1 or I2 change, so it keeps whatever value was last assigned to
        /// it.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_I0_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I1_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2PerI1_Real { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Imaginary parts for the three L-pair stems, matched by stem with the Real slots above.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VL1L2_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL2L3_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL3L1_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Imaginary parts for I0, I1, I2 and I2PerI1, matched by stem with their Real slots. The
        /// same rule applies: I2PerI1 here is not derived from the I1 and I2 slots.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_I0_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I1_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2PerI1_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Phase slots complete the Amplitude, Real, Imaginary and Phase set for each L-pair stem.
        /// Because the polar and rectangular forms are separate storage, both must be written for
        /// them to agree.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VL1L2_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL2L3_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL3L1_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slots for S1, S2, S3 and Sv. Although named for names, they have the same Content
        /// type and 0 constructor argument as the numeric slots, so an unassigned name slot holds
        /// the same kind of starting value as an unassigned amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_S1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S2_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S3_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Sv_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// VFault has a name slot and, below it, a Real and an Imaginary slot. It has no Amplitude
        /// or Phase slot here, so anything needing those must compute them from the pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VFault_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Rectangular pair for VFault. Both start from Content(0) and are written independently.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VFault_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VFault_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// IFault follows the same layout as VFault: one name slot, then a Real and an Imaginary
        /// slot.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IFault_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Rectangular pair for IFault, with no polar form stored alongside it.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IFault_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IFault_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// ZFault, its phase and ZPercent appear here only as name slots; this class declares no
        /// value slot with those stems.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZFault_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZFault_Phase_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZPercent_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// SIR has only a name slot in this class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_SIR_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// VE has Amplitude, Real, Imaginary and Phase slots here, while its name slot,
        /// VE_SignalName, is declared further down. None of the four is kept in step with the
        /// others by code here.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VE_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VE_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VE_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VE_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// IE_Phase and AngleVI_Phase sit between IE's members. AngleVI_Phase is its own slot with
        /// its own stem and is not updated when any IE slot changes.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IE_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AngleVI_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        /// <summary>
        /// Remaining IE slots: amplitude plus the rectangular pair. Like VE, all four forms are
        /// stored separately.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IE_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// PFv, PFa and PFc each have a single Amplitude slot and no Phase or rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_PFv_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// PFa amplitude; its name slot, PFa_SignalName, appears with the other name slots below.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_PFa_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// PFc amplitude; PFc_SignalName is declared further down.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_PFc_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Sa and Sc amplitudes, with their name slots declared later next to PFa and PFc.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Sa_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Sc_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// The three _Self slots for the LE, LL and LLL analog-output stems. They are the only
        /// value slots in this class for those stems; the others with these stems are name slots.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LE_Self { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LL_Self { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LLL_Self { get; set; } = new QuareLia.Arithmetic.Content(0);



        /// <summary>
        /// Rectangular pair for ZFaultRX; its name slot is ZFaultRX_SignalName below.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZFaultRX_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZFaultRX_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slot for the VE value group declared above.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Name slots for the three L-pair stems, matched by stem with their Amplitude, Real,
        /// Imaginary and Phase slots.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VL1L2_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL2L3_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_VL3L1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slots for V1, V2, V12 and V0. They are listed in a different order from the Real
        /// slots; order of declaration plays no part in how they are read or written.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_V1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V2_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V12_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_V0_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slot for the IE value group.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// IE_B has a full five-slot group: name, Amplitude, Phase, Real and Imaginary. It is
        /// distinct from IE, and the two groups share no storage.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_IE_B_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_B_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_B_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_B_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_IE_B_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slots for I1, I2, I2PerI1 and I0, matched by stem with the Real and Imaginary slots
        /// above.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_I1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I2PerI1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_I0_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slot for PFv.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_PFv_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Name slots for Sa and PFa, declared as a pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Sa_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_PFa_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Name slots for Sc and PFc, the same pairing as for Sa and PFa.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Sc_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_PFc_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);



        /// <summary>
        /// Name slot for the AngleVI_Phase value.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AngleVI_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);



        /// <summary>
        /// Name slot for the ZFaultRX rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZFaultRX_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ITest has only a name slot in this class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ITest_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// VTest has only a name slot in this class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_VTest_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);






        /// <summary>
        /// Name slots for the LE, LL and LLL analog-output stems, whose only value slots are the
        /// _Self slots above, plus an SIR analog-output name with no value slot of its own.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_LLL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_SIR_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// ZS amplitude and ZS phase each get their own name slot rather than sharing one, unlike
        /// the grouped values above.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS_Amplitude_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS_Phase_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// KS and ZS0 follow the same pattern as ZS: separate name slots for amplitude and for
        /// phase.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_KS_Amplitude_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_KS_Phase_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS0_Amplitude_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS0_Phase_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// ZS also has name slots for its real and imaginary parts. Further name slots cover the
        /// RSERS and XSEXS stems; none of these six name slots has a value slot in this class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS_Real_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ZS_Imaginary_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_RSERS_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_XSEXS_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Name slots for the LLL and LE sets of the SSC, IC and ISC stems and their XR stems; this
        /// class holds no matching value slots.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_SSCLLL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ICLLL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_SSC_XRLLL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_SSCLE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_ISCLE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_AnalogOutput_SSC_XRLE_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Name slots for the _RI forms of S1, S2, S3 and Sv, kept apart from the plain S1 to Sv
        /// name slots above.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_S1_RI_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S2_RI_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S3_RI_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Sv_RI_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Real and Imaginary slots for each _RI stem, laid out pair by pair. Each pair is written
        /// independently of the name slots.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_S1_RI_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S1_RI_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S2_RI_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S2_RI_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S3_RI_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_S3_RI_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Sv_RI_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Sv_RI_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Bin1 through Bin10 each declare the same six slots: name, Amplitude, Harmonic1, Phase,
        /// Real and Imaginary. Harmonic1 is stored beside Amplitude and is not derived from it
        /// here.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin1_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Bin1 value slots. Like every group here, Amplitude/Phase and Real/Imaginary are separate
        /// forms and must be written together to agree.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin1_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin1_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin1_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin1_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin1_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin2 group, same six-slot layout as Bin1.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin2_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin2_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin2_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin2_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin2_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin2_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin3 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin3_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin3_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin3_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin3_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin3_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin3_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin4 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin4_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin4_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin4_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin4_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin4_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin4_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin5 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin5_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin5_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin5_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin5_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin5_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin5_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin6 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin6_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin6_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin6_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin6_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin6_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin6_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin7 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin7_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin7_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin7_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin7_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin7_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin7_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin8 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin8_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin8_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin8_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin8_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin8_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin8_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin9 group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin9_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin9_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin9_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin9_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin9_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin9_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Bin10 is the last numbered Bin group; a new one would need all six slots declared by
        /// hand, since nothing indexes them.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Bin10_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Bin10_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin10_Harmonic1 { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin10_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin10_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Bin10_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated01 through Calculated20 each have only a name slot and an Amplitude slot, with
        /// no phase or rectangular form. Their two-digit numbering is part of the property names
        /// and is not used as an index here.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated01_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated01_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated02 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated02_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated02_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated03 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated03_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated03_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated04 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated04_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated04_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated05 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated05_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated05_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated06 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated06_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated06_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated07 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated07_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated07_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated08 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated08_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated08_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated09 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated09_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated09_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated10 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated10_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated10_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated11 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated11_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated11_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated12 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated12_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated12_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated13 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated13_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated13_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated14 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated14_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated14_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated15 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated15_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated15_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated16 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated16_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated16_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated17 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated17_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated17_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated18 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated18_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated18_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated19 name and amplitude.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated19_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated19_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// Calculated20 is the last Calculated pair in this class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Calculated20_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Calculated20_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Six Ibias_Idiff groups, A, B and C for both LN and LL, each with a name slot and a
        /// Real/Imaginary pair but no Amplitude or Phase slot.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// Rectangular pair for the A LN group.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// B LN group: name slot and rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// C LN group: name slot and rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// A LL group. The LL groups are declared apart from the LN groups and share no storage
        /// with them.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LL_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_A_LL_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// B LL group: name slot and rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LL_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_B_LL_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// C LL group, the last of the six Ibias_Idiff groups.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LL_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LL_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_Ibias_Idiff_C_LL_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ZAN, ZBN, ZCN, ZAB and ZBC each declare five slots: name, Amplitude, Phase, Real and
        /// Imaginary. Here the polar pair is listed before the rectangular pair.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZAN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// ZAN polar form, not recomputed from the rectangular slots below.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZAN_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZAN_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        /// <summary>
        /// ZAN rectangular form, written independently of Amplitude and Phase.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZAN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZAN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ZBN group, same five-slot layout as ZAN.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZBN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZBN_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZBN_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZBN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZBN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ZCN group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZCN_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZCN_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZCN_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZCN_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZCN_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ZAB group, same layout.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZAB_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZAB_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZAB_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZAB_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZAB_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0);


        /// <summary>
        /// ZBC group, same five-slot layout and the last group in the class.
        /// </summary>
        public QuareLia.Arithmetic.Content Temp_ZBC_SignalName { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZBC_Amplitude { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZBC_Phase { get; set; } = new QuareLia.Arithmetic.Content(0);

        public QuareLia.Arithmetic.Content Temp_ZBC_Real { get; set; } = new QuareLia.Arithmetic.Content(0);
        public QuareLia.Arithmetic.Content Temp_ZBC_Imaginary { get; set; } = new QuareLia.Arithmetic.Content(0); 
        #endregion

    }
}
