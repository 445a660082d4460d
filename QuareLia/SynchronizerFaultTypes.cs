/*
 * Synchronizer fault types with a single member, Test, valued 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum SynchronizerFaultTypes
    {
        [EnumDescription("Test")]
        Test = 0
    }
