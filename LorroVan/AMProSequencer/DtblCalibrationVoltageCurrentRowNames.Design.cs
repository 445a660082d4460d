/*
 * Names the twelve rows of a voltage calibration table; each description is the label shown for
 * its row, and the rows run in plus/minus pairs for the three a phases, then the three b phases.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// Descriptions are the row labels; the Vl*b rows carry "(1)" in the label.
    /// </summary>
    public enum DtblCalibrationVoltageCurrentRowNames
    {
        /// <summary>
        /// Each (+) row is directly followed by its (-) row, so Vl2a_Plus has value 2 and Vl1b_Plus
        /// has value 6.
        /// </summary>
        [EnumDescription("VL1-E (+)")]
        Vl1a_Plus,
        [EnumDescription("VL1-E (-)")]
        Vl1a_Minus,
        [EnumDescription("VL2-E (+)")]
        Vl2a_Plus,
        [EnumDescription("VL2-E (-)")]
        Vl2a_Minus,
        [EnumDescription("VL3-E (+)")]
        Vl3a_Plus,
        [EnumDescription("VL3-E (-)")]
        Vl3a_Minus,
        /// <summary>
        /// The b rows here are labelled "(1)", while DtblCalibrationAnalogOutputRowNames labels its
        /// b rows "(2)".
        /// </summary>
        [EnumDescription("VL1-E(1) (+)")]
        Vl1b_Plus,
        [EnumDescription("VL1-E(1) (-)")]
        Vl1b_Minus,
        [EnumDescription("VL2-E(1) (+)")]
        Vl2b_Plus,
        [EnumDescription("VL2-E(1) (-)")]
        Vl2b_Minus,
        [EnumDescription("VL3-E(1) (+)")]
        Vl3b_Plus,
        [EnumDescription("VL3-E(1) (-)")]
        Vl3b_Minus
    }
}
