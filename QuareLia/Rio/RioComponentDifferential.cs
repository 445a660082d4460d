/*
 * Choices for a differential protection component: reference current, fault and supply winding
 * pairs, reference winding, time reference, tested phase and protected object type.
 */
using QuareLia.ComponentModel;
using System;

namespace QuareLia.Rio
{
    public enum DifferentialRefrenceCurrent
    {
        [EnumDescription("Protected object nominal current")]
        INOM_PO,
        [EnumDescription("CT nominal current ")]
        INOM_CT
    }
    public enum DifferentialSupplyDirrection
    {
        /// <summary>
        /// Each member names the faulted winding first and the supplying winding second; tertiary
        /// appears only paired with primary.
        /// </summary>
        Fault_Primary_Supply_Secondary,
        Fault_Secondary_Supply_Primary,
        Fault_Primary_Supply_Tertiary,
        Fault_Tertiary_Supply_Primary
    }
    public enum DifferentialRefrenceWindings_PRIMARY
    {
        [EnumDescription(@"Primary")]
        PRIMARY,
        [EnumDescription(@"Secondary")]
        SECONDARY,
        [EnumDescription(@"Tertiary")]
        TERTIARY,
    }
    public enum DifferentialTimeRefrence
    {
        FAULT,
        GSTART
    }
    public enum DifferentialTestPhase
    {
        L1, L2, L3, L1L2L3
    }
    [Serializable]
    public enum DifferentialObjectType
    {
        [EnumDescription(@"Transformer")]
        TRANSFORMER,
        [EnumDescription(@"Generator")]
        GENERATOR,
        [EnumDescription(@"Motor")]
        MOTOR,
        [EnumDescription(@"Busbar")]
        BUSBAR,
        /// <summary>
        /// LINE has no EnumDescription, unlike the other four object types.
        /// </summary>
        LINE
    }
}
