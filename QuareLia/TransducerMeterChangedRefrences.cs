/*
 * Sources of a transducer meter change; values 0 to 14 are explicit. Power entries run per phase
 * L1, L2, L3 and then total, for apparent, active and reactive in turn.
 */
namespace QuareLia;
public enum TransducerMeterChangedRefrences
    {
        TestValues = 0,
        GeneratorSetting_VI = 1,
        Powers_PhaseL1_Apperant = 2,
        Powers_PhaseL2_Apperant = 3,
        Powers_PhaseL3_Apperant = 4,
        Powers_TotalPhase_Apperant = 5,
        Powers_PhaseL1_Active = 6,
        Powers_PhaseL2_Active = 7,
        Powers_PhaseL3_Active = 8,
        Powers_TotalPhase_Active = 9,
        Powers_PhaseL1_Reactive = 10,
        Powers_PhaseL2_Reactive = 11,
        Powers_PhaseL3_Reactive = 12,
        Powers_TotalPhase_Reactive = 13,
        WaveForm = 14,
        /// <summary>
        /// Implicit members start at 15 after WaveForm and end with ApplyToSign at 28.
        /// </summary>
        Harmonic1,
        manual,
        FragmentValueChange,
        Model,
        XRIO,
        None,
        SET,
        TransducerMeterTemplateField,
        TransducerValueChange,
        User,
        CurrentFrag,
        HardwareChange,
        All,
        ApplyToSign
    }
