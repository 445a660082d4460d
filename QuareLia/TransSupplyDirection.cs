/*
 * Two supply arrangements; each label names the injecting and the measuring winding connection.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransSupplyDirection
    {
        [EnumDescription("Star: Injection, Delat: Measuring")]
        Yinj_Dmea = 0,
        [EnumDescription("Star: Injection, Star: Measuring")]
        Yinj_Ymea = 1
    }
