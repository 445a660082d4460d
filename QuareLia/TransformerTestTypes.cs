/*
 * Names the transformer tests. Members 0 to 7 have explicit values and display texts;
 * Magnetization through TapChanger take 8 to 12 and carry no text.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
/// <summary>
/// UkPercent is shown as "Leakage Reactance".
/// </summary>
public enum TransformerTestTypes
    {
        [EnumDescription("Winding Resistance Test")]
        WindingResistance = 0,
        [EnumDescription("Turns Ratio and Vector Group Test")]
        TurnsRatioAndVectorGroup = 1,
        [EnumDescription("Magnetic Balance")]
        MagneticBalance = 2,
        [EnumDescription("Leakage Reactance")]
        UkPercent = 3,
        [EnumDescription("Demagnetize")]
        Demagnetize = 4,
        [EnumDescription("Continuity TapChanger")]
        ContinuityTapChanger = 5,
        [EnumDescription("Megger")]
        Megger = 6,
        /// <summary>
        /// VectorGroupCheck, 7, is its own value apart from TurnsRatioAndVectorGroup, which is 1.
        /// </summary>
        [EnumDescription("VectorGroupCheck")]
        VectorGroupCheck = 7,
        Magnetization,
        SinglePhase,
        /// <summary>
        /// ManualWindingResistance, 10, and BatchWindingResistance, 11, differ from
        /// WindingResistance, which is 0.
        /// </summary>
        ManualWindingResistance,
        BatchWindingResistance,
        TapChanger
    }
