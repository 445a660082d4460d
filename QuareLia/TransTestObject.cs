/*
 * Single member _08 valued 7; the default value 0 matches no member.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransTestObject
    {
        [EnumDescription("8")]
        _08 = 7
    }
