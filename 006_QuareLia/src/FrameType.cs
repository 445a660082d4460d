namespace QuareLia
{
    /// <summary>
    /// Normal has the value 0 and is the default.
    /// </summary>
    public enum FrameType
    {
        Normal,
        StepRamp,
        Quick,
        Harmonic,
        Transient,
        ContinuousRamp,
        Tracking,
        General,
        PreFault,
        Distance_Step,
        Main,
        Distance_Continuous,
        Distance_Simple,
        Fault,
        IbiasAndIdiff,
        diff,
        interpolation,
        lbickFreeze,
        Arccos,
        Automatic,
        ContineousWithHormonic,
        DisStepWave,
        Machine,
        ManualChangeFunction,
        PreFaultToFinalFault,
        Ramp,
        Sif,
        SignalStudyWithHarmonic,
        SignalStudy,
        Sof,
        SpecialSOEWithHarmonic,
        SpecialSOE,
        SteadyState,
        Load,
        Pickup,
        DropOff
    }
}
