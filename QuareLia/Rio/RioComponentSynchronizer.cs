/*
 * Choices for a synchronizer component: phase sequence, voltage phase selection for each sequence,
 * trip type and starting signal type.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public enum SynchronizerPhaseSequence
    {
        L1L2L3, L1L3L2
    }
    /// <summary>
    /// Values 0 to 2 are phase to earth, 3 to 5 are phase to phase, and 6 and 7 are the three-phase
    /// forms.
    /// </summary>
    public enum SynchronizerVoltagePhasesL1L2L3
    {
        [EnumDescription("L1-E")]
        L1E,
        [EnumDescription("L2-E")]
        L2E,
        [EnumDescription("L3-E")]
        L3E,
        [EnumDescription("L1-L2")]
        L1L2,
        [EnumDescription("L2-L3")]
        L2L3,
        [EnumDescription("L3-L1")]
        L3L1,
        [EnumDescription("L1-L2-L3")]
        L1L2L3,
        [EnumDescription("L1L2-L2L3-L3L1")]
        L1L2_L2L3_L3L1
    }
    /// <summary>
    /// Matches the previous enum position by position for the reversed sequence; for example, L1L3
    /// is 3 here where L1L2 is 3 there.
    /// </summary>
    public enum SynchronizerVoltagePhasesL1L3L2
    {
        [EnumDescription("L1-E")]
        L1E,
        [EnumDescription("L2-E")]
        L2E,
        [EnumDescription("L3-E")]
        L3E,
        [EnumDescription("L1-L3")]
        L1L3,
        [EnumDescription("L3-L2")]
        L3L2,
        [EnumDescription("L2-L1")]
        L2L1,
        [EnumDescription("L1-L3-L2")]
        L1L3L2,
        [EnumDescription("L1L3-L3L2-L2L1")]
        L1L3_L3L2_L2L1
    }
    public enum SynchronizerTripTypes
    {
        [EnumDescription("Tripping")]
        TRIPPING,
        [EnumDescription("Any")]
        ANY,
        [EnumDescription("Non-Tripping")]
        NONTRIPPING
    }
    public enum SynchronizerStartingSignalTypes
    {
        /// <summary>
        /// PULSE is 0 and NONE is last at 2, so the default value is not NONE.
        /// </summary>
        PULSE, CONTINIUOUS, NONE
    }

}
