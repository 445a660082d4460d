/*
 * Ramp state kinds; RampingMethod and StationaryMethod follow undescribed as 2 and 3.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_StateType
    {
        [EnumDescription("Continuous Ramp")]
        ContinuousRamp = 0,
        [EnumDescription("Step Ramp")]
        StepRamp = 1,
        RampingMethod,
        StationaryMethod
    }
