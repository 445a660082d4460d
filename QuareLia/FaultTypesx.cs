/*
 * Twenty-three fault selectors; the first twelve carry descriptions, and the first seven match
 * DistanceFaultTypes in names and values 0 to 6.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum FaultTypesx
    {
        [EnumDescription("L1-E")] L1E,
        [EnumDescription("L2-E")] L2E,
        [EnumDescription("L3-E")] L3E,
        [EnumDescription("L1-L2")] L1L2,
        [EnumDescription("L2-L3")] L2L3,
        [EnumDescription("L3-L1")] L3L1,
        [EnumDescription("L1-L2-L3")] L1L2L3,
        [EnumDescription("L1")] L1,
        [EnumDescription("L2")] L2,
        [EnumDescription("L3")] L3,
        [EnumDescription("I2")] I2,
        /// <summary>
        /// The leading underscore is needed because identifiers cannot start with a digit; the
        /// description restores "3I0".
        /// </summary>
        [EnumDescription("3I0")] _3I0,
        Phase,
        PhaseToPhase,
        PhaseToPhaseToG,
        ABCG,
        AG,
        BG,
        CG,
        A_G_Sym,
        A_G_Z0_Adaptation,
        L1L2L3E,
        ThreePhaseLoad
    }


}
