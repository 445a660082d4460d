/*
 * Voltage test types with the single labelled member UOVoltageTest, valued 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UOVoltageTestTypes
    {
        [EnumDescription("U/O Voltage")]
        UOVoltageTest = 0
    }
