/*
 * Two transformer labels, AB as 0 and An as 1, each described.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransLabel
    {
        [ EnumDescription("AB")]
        AB = 0,
        [EnumDescription("An")]
        An = 1
    }
