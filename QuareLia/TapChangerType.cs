/*
 * Tap changer kinds; Contactable and TapChanger follow implicitly as 2 and 3.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TapChangerType
    {
        [EnumDescription("OLTC")]
        OLTC = 0,
        [EnumDescription("DETC")]
        DETC = 1,
        Contactable,
        TapChanger
    }
