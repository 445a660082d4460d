/*
 * Shared choices for relay components: bias current formulas, grounding factor and lens shape
 * modes, and star point, vector group and zero sequence settings. It also holds small selectors
 * for relay type, node kind, arc direction, reset, phase count, characteristic and shape elements.
 */
using QuareLia.ComponentModel;
using System;

namespace QuareLia.Rio
{
    #region Enums
    [Serializable]
    public enum IBiasCalculationFormula 
    {
        /// <summary>
        /// Each description spells out a formula in terms of Ip, Is, K1, K2, a and Idiff; the enum
        /// itself performs no calculation.
        /// </summary>
        [EnumDescription(@"( | Ip | + | Is | ) / K1")]
        IPIS_SUM_ABS,
        [EnumDescription(@"( Ip - Is ) / K1")]
        IPIS_SUM,
        [EnumDescription(@"( | Ip | + | Is | * K2 ) / K1")]
        IPIS_SUM_ABS_K2,
        [EnumDescription(@"max ( Ip , Is )")]
        IPIS_MAX,
        [EnumDescription(@"min ( Ip , Is )")]
        IPIS_MIN,
        [EnumDescription(@"sqrt ( Ip * Is * cos ( a ) )")]
        IPIS_SQRT,
        [EnumDescription(@"( | Ip | + | Is | - |Idiff| ) / K1")]
        IPIS_SUM_ABS_MINUS_IDIFF
    }
    [Serializable]
    public enum GroundingFactorModes
    {
        [EnumDescription(@"KL")]
        KL,
        [EnumDescription(@"RE/RL and XE/XL")]
        ZNR_ZNX,
        [EnumDescription(@"Z0/Z1")]
        Z0Z1,
        /// <summary>
        /// RXE has no description, unlike the other three modes.
        /// </summary>
        RXE
    }
    [Serializable]
    public enum LensShapeModes
    {
        [EnumDescription(@"A/B")]
        RATIO_AB,
        [EnumDescription(@"Width")]
        RATIO_WIDTH
    }
    public enum DifferentialStarPointTypes
    {
        /// <summary>
        /// BUS is shown as towards Line and TRANSFORMER as tow. Prot. Obj., so the stored names and
        /// the shown texts differ.
        /// </summary>
        [EnumDescription(@"towards Line")]
        BUS,
        [EnumDescription(@"tow. Prot. Obj.")]
        TRANSFORMER
    }
    public enum DifferentialVectorGroup
    {
        Y, D, Z,
        YN,
        NONE
    }
    public enum DifferentialZeroSequenceElimination
    {
        [EnumDescription(@"None")]
        NONE,
        [EnumDescription(@"IL-I0")]
        IL_I0,
        [EnumDescription(@"YD interposing transformer.")]
        YD,
        [EnumDescription(@"YDY interposing transformer.")]
        YDY
    }
    public enum PTConnectionTypes
    {
        [EnumDescription(@"at line")]
        LINE,
        [EnumDescription(@"at busbar")]
        BUS
    }
    public enum RelayTypes
    {
        A, B, C
    }
    public enum NodeTypes
    {
        Folder,
        Characteristic
    }
    public enum ArcDirection
    {
        CCW, CW
    }
    public enum ResetTypes
    {
        RCT_NONE, RCT_DEFINITE, RCT_INVERSE
    }
    public enum Phases
    {
        /// <summary>
        /// Values equal the phase count, two = 2 and three = 3, so 0 and 1 have no member and
        /// default(Phases) is unnamed.
        /// </summary>
        two = 2, three = 3
    }
    public enum CharTypes
    {
        /// <summary>
        /// Eleven curve kinds, numbered from DEFINITE = 0 to FORMULA = 10, with no descriptions.
        /// </summary>
        DEFINITE, IECNI, IECVI, IECEI, IECLTI, CHAR, CHARI2T, CHARIAC, CHAROVERLOAD, POINT, FORMULA
    }
    /// <summary>
    /// Shares the member names LINE and BUS with CTStarPointTypes_Towards; only the texts differ.
    /// </summary>
    public enum CTStarPointTypes_Dir
    {
        [EnumDescription(@"Dir. line")]
        LINE, 
        [EnumDescription(@"Dir. busbar")]
        BUS
    }
    public enum CTStarPointTypes_Towards
    {
        [EnumDescription(@"Towards Line")]
        LINE,
        [EnumDescription(@"Towards Busbar")]
        BUS
    }
    public enum MeterEnergyMode
    {
        PRIMARY_VA, SECONDARY
    }
    public enum ShapeElementTypes
    {
        Line, Arc
    }
    public enum ShapeElementInsideType
    {
        [EnumDescription(@"Left")]
        LEFT,
        [EnumDescription(@"Right")]
        RIGHT,
        [EnumDescription(@"Start")]
        Start
    }
    #endregion
}
