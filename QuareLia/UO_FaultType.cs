/*
 * Names fault types. Members 0 to 10 are numbered explicitly, and each carries display text
 * listing the faulted phases. P_NPhase_InnUrelay through L3E3 take 11 to 33 in declaration order
 * and carry no text.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
/// <summary>
/// Members 0 to 6 are earth faults and 7 to 10 are phase-to-phase faults.
/// </summary>
public enum UO_FaultType
    {
        [EnumDescription("L1E")]
        L1E = 0,
        [EnumDescription("L2E")]
        L2E = 1,
        [EnumDescription("L3E")]
        L3E = 2,
        /// <summary>
        /// The text for a combined earth fault lists each faulted phase separated by a comma, as
        /// "L1E, L2E" for L1EL2E, which is 3.
        /// </summary>
        [EnumDescription("L1E, L2E")]
        L1EL2E = 3,
        [EnumDescription("L2E, L3E")]
        L2EL3E = 4,
        [EnumDescription("L3E, L1E")]
        L3EL1E = 5,
        [EnumDescription("L1E, L2E, L3E")]
        L1EL2EL3E = 6,
        [EnumDescription("L1L2")]
        L1L2 = 7,
        [EnumDescription("L2L3")]
        L2L3 = 8,
        [EnumDescription("L3L1")]
        L3L1 = 9,
        [EnumDescription("L1L2L3")]
        L1L2L3 = 10,
        P_NPhase_InnUrelay,
        P_PhaseElement_AgainstUOVoltage,
        P_PhaseElements_AgainstPhaseFault,
        P_PhaseElements_AgainstPhaseToN,
        P_PhaseElements_AgainstSingle_and_DoublePhase,
        P_PhaseElements_AgainstcrossFault,
        P_PhaseElemet_AgainstBalanceFault,
        Fault_OneFaultedAllOthersHealthy,
        P_3Phase_ABC,
        P_AB2F,
        P_AC2F,
        P_BC2F,
        Fault_L1,
        Fault_L1Earth,
        Fault_L1_L2,
        Fault_L1_L2Earth,
        Fault_L1_L2_L3,
        Fault_L1_L2_LEarth,
        Fault_L1_L3,
        /// <summary>
        /// L1E1 is 30, a separate value from L1E, which is 0. Likewise L2E2 is 32 and L3E3 is 33.
        /// </summary>
        L1E1,
        L1L2E,
        L2E2,
        L3E3
    }
