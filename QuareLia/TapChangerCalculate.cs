/*
 * Tap changer calculation choices numbered 0 to 3, each labelled; FML shows as "First / Middle /
 * Last".
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TapChangerCalculate
    {
        [EnumDescription("First / Middle / Last")]
        FML = 0,
        [EnumDescription("Middle")]
        Middle = 1,
        [EnumDescription("First / Second")]
        FS = 2,
        [EnumDescription("Custom")]
        Custom = 3
    }
